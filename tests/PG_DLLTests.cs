/*
 * Checks PG_DLL against LiaisonInstance, which records each procedure call instead of running it.
 * One test writes the window globals and connection flag and reads them back. A theory calls each
 * public method, once per overload, and compares the result, procedure number and parameters with
 * the last call recorded.
 */
using System;
using System.Linq;

using WL;
using WLangage.Runtime;
using Xunit;

namespace Tests {
	public class PG_DLLTests {
		[Fact]
		public void WindowGlobalsAndConnectionFlagRoundTrip() {
			PG_DLL.gentPosXFenetre = 12;
			PG_DLL.gentPosYFenetre = 34;
			PG_DLL.gentLargeurFenetre = 1024;
			PG_DLL.gentHauteurFenetre = 768;
			PG_DLL.gbooConnecté = true;
			Assert.Equal(12, PG_DLL.gentPosXFenetre);
			Assert.Equal(34, PG_DLL.gentPosYFenetre);
			Assert.Equal(1024, PG_DLL.gentLargeurFenetre);
			Assert.Equal(768, PG_DLL.gentHauteurFenetre);
			Assert.True(PG_DLL.gbooConnecté);
		}

		/// <summary>
		/// Wraps a void procedure as a Func&lt;object&gt; that returns null, so procedures share
		/// one row shape with functions and expect null.
		/// </summary>
		static Func<object> Proc(Action a) => () => { a(); return null; };
		/// <summary>
		/// One array instance is both passed to the call and listed as the expected first
		/// parameter.
		/// </summary>
		static readonly string[] Fichiers = { "a.pdf", "b.pdf" };

		/// <summary>
		/// Each row holds a label, the call, the expected procedure number, the parameters in order
		/// and the expected return. Each longer overload expects its shorter form's procedure
		/// number, with the extra argument appended to the parameters; 7 becomes { 7, 99 }.
		/// </summary>
		public static TheoryData<string, Func<object>, long, object[], object> Methodes => new TheoryData<string, Func<object>, long, object[], object> {
			{ "fctConnexionDossier_boo(String,String,String)", () => PG_DLL.fctConnexionDossier_boo("srv", "login", "mdp"), 1792003963906442446L, new object[] { "srv", "login", "mdp" }, false },
			{ "pcdOuvreDossier(Int32)", Proc(() => PG_DLL.pcdOuvreDossier(7)), 1792006184410032808L, new object[] { 7 }, null },
			{ "pcdOuvreDossier(Int32,Int32)", Proc(() => PG_DLL.pcdOuvreDossier(7, 99)), 1792006184410032808L, new object[] { 7, 99 }, null },
			{ "pcdOuvreConsultation()", Proc(() => PG_DLL.pcdOuvreConsultation()), 1792008641619289383L, new object[0], null },
			{ "pcdOuvreConsultation(Int32)", Proc(() => PG_DLL.pcdOuvreConsultation(99)), 1792008641619289383L, new object[] { 99 }, null },
			{ "pcdModeConnexion()", Proc(() => PG_DLL.pcdModeConnexion()), 1792617593326359510L, new object[0], null },
			{ "pcdDeconnexion()", Proc(() => PG_DLL.pcdDeconnexion()), 1792628006382293392L, new object[0], null },
			{ "fctClasseFichier_boo(String,Int32)", () => PG_DLL.fctClasseFichier_boo("f.pdf", 3), 1792629857539777566L, new object[] { "f.pdf", 3 }, null },
			{ "fctClassementPourIDSD_boo(String)", () => PG_DLL.fctClassementPourIDSD_boo("f.pdf"), 1792635372330843383L, new object[] { "f.pdf" }, null },
			{ "fctClassementPourIDSD_boo(String,Int32)", () => PG_DLL.fctClassementPourIDSD_boo("f.pdf", 5), 1792635372330843383L, new object[] { "f.pdf", 5 }, null },
			{ "fctClassementInteractif_boo(String[])", () => PG_DLL.fctClassementInteractif_boo(Fichiers), 1792635771762894551L, new object[] { Fichiers }, false },
			{ "fctClassementInteractif_boo(String[],Int32)", () => PG_DLL.fctClassementInteractif_boo(Fichiers, 99), 1792635771762894551L, new object[] { Fichiers, 99 }, false },
			{ "fctRechercheFichier_boo()", () => PG_DLL.fctRechercheFichier_boo(), 1792636463253052758L, new object[0], false },
			{ "fctRechercheFichier_boo(Int32)", () => PG_DLL.fctRechercheFichier_boo(99), 1792636463253052758L, new object[] { 99 }, false },
			{ "pcdOuvreListeChemise()", Proc(() => PG_DLL.pcdOuvreListeChemise()), 1792664535193031229L, new object[0], null },
			{ "pcdOuvreListeChemise(Int32)", Proc(() => PG_DLL.pcdOuvreListeChemise(99)), 1792664535193031229L, new object[] { 99 }, null },
			{ "pcdOuvreFenetreClassement()", Proc(() => PG_DLL.pcdOuvreFenetreClassement()), 1792665467255480398L, new object[0], null },
			{ "pcdOuvreFenetreClassement(Int32)", Proc(() => PG_DLL.pcdOuvreFenetreClassement(99)), 1792665467255480398L, new object[] { 99 }, null },
			{ "pcdOuvreParamArmoire()", Proc(() => PG_DLL.pcdOuvreParamArmoire()), 1792665578924721755L, new object[0], null },
			{ "pcdOuvreParamArmoire(Int32)", Proc(() => PG_DLL.pcdOuvreParamArmoire(99)), 1792665578924721755L, new object[] { 99 }, null },
			{ "pcdOuvreParamDossierPourIDAR(Int32)", Proc(() => PG_DLL.pcdOuvreParamDossierPourIDAR(4)), 1792665656234150927L, new object[] { 4 }, null },
			{ "pcdOuvreParamDossierPourIDAR(Int32,Int32)", Proc(() => PG_DLL.pcdOuvreParamDossierPourIDAR(4, 99)), 1792665656234150927L, new object[] { 4, 99 }, null },
			{ "pcdOuvreFenetreAnnuaire(Int32)", Proc(() => PG_DLL.pcdOuvreFenetreAnnuaire(8)), 1792665888165191704L, new object[] { 8 }, null },
			{ "pcdOuvreFenetreAnnuaire(Int32,Int32)", Proc(() => PG_DLL.pcdOuvreFenetreAnnuaire(8, 99)), 1792665888165191704L, new object[] { 8, 99 }, null },
			{ "fctCodeBarreDossier_cha(Int32)", () => PG_DLL.fctCodeBarreDossier_cha(6), 1792701257769584360L, new object[] { 6 }, null },
			{ "fctCodeBarreDossier_cha(Int32,Boolean)", () => PG_DLL.fctCodeBarreDossier_cha(6, true), 1792701257769584360L, new object[] { 6, true }, null },
			{ "fctCodeBarreDossier_cha(Int32,Boolean,String)", () => PG_DLL.fctCodeBarreDossier_cha(6, true, "cb.jpg"), 1792701257769584360L, new object[] { 6, true, "cb.jpg" }, null },
			{ "fctAjouteDossier_boo(Int32,Int32)", () => PG_DLL.fctAjouteDossier_boo(2, 1), 1845408331126304179L, new object[] { 2, 1 }, false },
			{ "fctAjouteDossier_boo(Int32,Int32,String)", () => PG_DLL.fctAjouteDossier_boo(2, 1, "Factures"), 1845408331126304179L, new object[] { 2, 1, "Factures" }, false },
			{ "fctModifierStatutFichier_boo(Int32,Int32)", () => PG_DLL.fctModifierStatutFichier_boo(11, 2), 1845410049592625734L, new object[] { 11, 2 }, false },
			{ "pcdOuvreFenetreClassementEmailOutlook()", Proc(() => PG_DLL.pcdOuvreFenetreClassementEmailOutlook()), 1862055417317189026L, new object[0], null },
			{ "pcdOuvreFenetreClassementEmailOutlook(Int32)", Proc(() => PG_DLL.pcdOuvreFenetreClassementEmailOutlook(99)), 1862055417317189026L, new object[] { 99 }, null },
			{ "fctDossierIDDSSelectionné_ent()", () => PG_DLL.fctDossierIDDSSelectionné_ent(), 1862058338905868324L, new object[0], null },
			{ "fctDossierIDFISelectionné_ent()", () => PG_DLL.fctDossierIDFISelectionné_ent(), 1862058729747917599L, new object[0], null },
			{ "fctFichierCheminCompletSelectionné_cha()", () => PG_DLL.fctFichierCheminCompletSelectionné_cha(), 1869497881305232623L, new object[0], null },
			{ "pcdFermeDossier()", Proc(() => PG_DLL.pcdFermeDossier()), 1873602483234994093L, new object[0], null },
		};

		[Theory]
		[MemberData(nameof(Methodes))]
		public void EachMethodCallsItsProcedureWithItsParameters(string methode, Func<object> appel, long procedure, object[] parametres, object retour) {
			// No row sets a return value, so each function gets back what pGetReturnedValue gives
			// when nothing is pending: the default of the type asked, false where a bool is asked
			// and null for the rows expecting null.
			Assert.Equal(retour, appel());
			// Appels is static and shared across rows, so only its last entry belongs to this
			// call. This relies on each call adding exactly one entry and on xUnit running the
			// tests of one class one after another.
			AppelEnregistre dernier = LiaisonInstance.Appels.Last();
			// nInitWDL returns a list position plus one, never -1, so the recorded context must
			// differ from -1.
			Assert.NotEqual(-1, dernier.Contexte);
			// Assert.True with the label as message, so a failing row names its method and not
			// only two long numbers.
			Assert.True(procedure == dernier.Procedure, methode);
			// Compares element by element and in order; for the Fichiers rows the nested array is
			// compared by its contents.
			Assert.Equal(parametres, dernier.Parametres);
		}
	}
}
