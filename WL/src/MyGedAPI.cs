using System;

using WLangage.Runtime;

namespace WL {
	/// <summary>
	/// Holds the single runtime context handle for MyGedAPI.WDL. It is internal and hidden from COM
	/// because only the generated wrappers should read or change it.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class MyGedAPIContexte {
		internal static void InitContexte() {
			// Sentinel -1 means no WDL context has been loaded yet; the check keeps the library
			// from being initialised twice. It is not locked, so two threads entering at once
			// could both see -1 and both call nInitWDL.
			if (m_nContexte==-1) {
				// The returned handle identifies the loaded MyGedAPI.WDL library and is passed as
				// the first argument of every later Get/Set/Appel call. Any call made while it is
				// still -1 has no valid context.
				m_nContexte = LiaisonInstance.nInitWDL(@"","MyGedAPI.WDL", 0 ,-1);
			}
		}
		/// <summary>
		/// Kept as a static field so that one WDL context is shared by every member of PG_DLL for
		/// the whole process.
		/// </summary>
		internal static int m_nContexte=-1;
	}


	/// <summary>
	/// Static facade over the WLangage procedures and global variables of the PG_DLL collection.
	/// Each member follows the same order: PrepareAppel, then AddParam in declaration order, then
	/// the call, then reading the returned value. Swapping or skipping a step would pass the wrong
	/// argument list to the runtime.
	/// </summary>
	public class PG_DLL {

		/// <summary>
		/// The static constructor runs before the first member access, so the context is always
		/// initialised before any property or method below touches m_nContexte.
		/// </summary>
		static PG_DLL()	{ MyGedAPIContexte.InitContexte();	}


		public static System.Int64 gentPosXFenetre {
			get	{
				// PrepareAppel must come first to reset the call state; otherwise parameters left
				// over from an earlier call could leak into this read.
				LiaisonInstance.PrepareAppel();
				// The variable is addressed by its WLangage collection and variable name as
				// strings, so renaming the WLangage global breaks this accessor at run time rather
				// than at compile time.
				LiaisonInstance.GetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentPosXFenetre");
				// The value is fetched as an object and then converted with Convert.ChangeType. If
				// the runtime hands back something that cannot be converted to Int64, the
				// conversion throws.
				object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Int64));
				return (System.Int64)Convert.ChangeType(_v,typeof(System.Int64));
			}
			set	{
				LiaisonInstance.PrepareAppel();
				// The value must be queued with AddParam before SetVariableCollection, because the
				// setter writes whatever parameter is pending.
				LiaisonInstance.AddParam(value);
				LiaisonInstance.SetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentPosXFenetre");
			}
		}


		/// <summary>
		/// Same pattern as gentPosXFenetre, applied to the global that holds the window Y position.
		/// </summary>
		public static System.Int64 gentPosYFenetre {
			get	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.GetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentPosYFenetre");
				object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Int64));
				return (System.Int64)Convert.ChangeType(_v,typeof(System.Int64));
			}
			set	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.AddParam(value);
				LiaisonInstance.SetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentPosYFenetre");
			}
		}


		/// <summary>
		/// Same pattern, applied to the global that holds the window width.
		/// </summary>
		public static System.Int64 gentLargeurFenetre {
			get	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.GetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentLargeurFenetre");
				object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Int64));
				return (System.Int64)Convert.ChangeType(_v,typeof(System.Int64));
			}
			set	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.AddParam(value);
				LiaisonInstance.SetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentLargeurFenetre");
			}
		}


		/// <summary>
		/// Same pattern, applied to the global that holds the window height.
		/// </summary>
		public static System.Int64 gentHauteurFenetre {
			get	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.GetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentHauteurFenetre");
				object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Int64));
				return (System.Int64)Convert.ChangeType(_v,typeof(System.Int64));
			}
			set	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.AddParam(value);
				LiaisonInstance.SetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gentHauteurFenetre");
			}
		}


		/// <summary>
		/// Reads and writes the WLangage connection flag directly. Setting it from .NET changes
		/// only the flag and calls no sign-in procedure.
		/// </summary>
		public static System.Boolean gbooConnecté {
			get	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.GetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gbooConnecté");
				object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
				return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
			}
			set	{
				LiaisonInstance.PrepareAppel();
				LiaisonInstance.AddParam(value);
				LiaisonInstance.SetVariableCollection(MyGedAPIContexte.m_nContexte,"PG_DLL","gbooConnecté");
			}
		}


		/// <summary>
		///  Connexion pour un utilisateur externe sans affichage de la fenêtre de connexion.
		///  <br/> Si deux dossiers portent le même nom et un login identique, la fonction retourne faux (false).
		///  <br/> 
		///  <br/> <u><b>Attention :</b></u> Si le dossier n'existe pas, il sera créé.
		/// </summary>
		/// <param name="chaBaseDonnées">Adresse du serveur, une chaîne vide fait apparaî­tre la fenêtre de paramétrage de la connexion</param>
		/// <param name="chaLogin">Login de connexion à l'aide de l'annuaire MyGed</param>
		/// <param name="chaPassWd">Mot de passe de connexion à l'aide de l'annuaire MyGed</param>
		public static System.Boolean fctConnexionDossier_boo(System.String chaBaseDonnées, System.String chaLogin, System.String chaPassWd) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(chaBaseDonnées);
			LiaisonInstance.AddParam(chaLogin);
			LiaisonInstance.AddParam(chaPassWd);
			// The long constant identifies the WLangage procedure to call, and the last argument
			// is 1 when a return value is expected and 0 when it is not. The parameters must
			// already be queued in the order of the procedure's signature.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792003963906442446L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Cette procédure ouvre le dossier dont l'identifiant est passé en paramètre.
		///  <br/> Les classes de stockage associées aux fichiers seront recherchées.
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="chaIdDossier">Identifiant unique du dossier</param>
		public static void pcdOuvreDossier(System.Int32 chaIdDossier) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(chaIdDossier);
			// The one-argument and two-argument overloads call the same procedure identifier. Only
			// the number of queued parameters differs, so the runtime's optional parameter
			// supplies the parent handle when it is omitted.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792006184410032808L, 0x70000, 0);
		}


		/// <summary>
		///  Cette procédure ouvre le dossier dont l'identifiant est passé en paramètre.
		///  <br/> Les classes de stockage associées aux fichiers seront recherchées.
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="chaIdDossier">Identifiant unique du dossier</param>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreDossier(System.Int32 chaIdDossier, System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(chaIdDossier);
			LiaisonInstance.AddParam(entIdHandleParent);
			// The parent handle is queued after the folder id; that order must match the WLangage
			// procedure signature.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792006184410032808L, 0x70000, 0);
		}


		/// <summary>
		///  Cette procédure ouvre le module de consultation pour le dossier indexe actif.
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		public static void pcdOuvreConsultation() {
			LiaisonInstance.PrepareAppel();
			// Takes no parameters, so the call goes straight after PrepareAppel.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792008641619289383L, 0x70000, 0);
		}


		/// <summary>
		///  Cette procédure ouvre le module de consultation pour le dossier indexe actif.
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreConsultation(System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdHandleParent);
			// Shares its procedure identifier with the parameterless overload above.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792008641619289383L, 0x70000, 0);
		}


		public static void pcdModeConnexion() {
			LiaisonInstance.PrepareAppel();
			// Passes no parameters and reads no return value, because the trailing 0 declares that
			// nothing comes back.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792617593326359510L, 0x70000, 0);
		}


		public static void pcdDeconnexion() {
			LiaisonInstance.PrepareAppel();
			// Fire-and-forget call; any outcome can only be seen through gbooConnecté or later
			// calls.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792628006382293392L, 0x70000, 0);
		}


		/// <summary>
		/// The return type is Object and not Boolean despite the _boo suffix. Callers have to cast
		/// the result themselves, since ChangeType to Object keeps whatever type the runtime
		/// produced.
		/// </summary>
		public static System.Object fctClasseFichier_boo(System.String chaFichier, System.Int32 entIDDS) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(chaFichier);
			LiaisonInstance.AddParam(entIDDS);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792629857539777566L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Object));
			// Converting to Object leaves the value as returned, with no typing or validation
			// applied here.
			return Convert.ChangeType(_v,typeof(System.Object));
		}


		/// <summary>
		/// Overload without an id: the WLangage procedure's default is used for the missing second
		/// parameter.
		/// </summary>
		public static System.Object fctClassementPourIDSD_boo(System.String chaFichier) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(chaFichier);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792635372330843383L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Object));
			return Convert.ChangeType(_v,typeof(System.Object));
		}


		/// <summary>
		/// Same procedure identifier as the one-argument overload, with the id queued second.
		/// </summary>
		public static System.Object fctClassementPourIDSD_boo(System.String chaFichier, System.Int32 entIDSD) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(chaFichier);
			LiaisonInstance.AddParam(entIDSD);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792635372330843383L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Object));
			return Convert.ChangeType(_v,typeof(System.Object));
		}


		/// <summary>
		///  Ouvre la boite de classement interactif pour permettre le classement 
		///  <br/> de plusieurs fichiers en même temps
		///  <br/> 
		/// </summary>
		/// <param name="tblFichier">Tableau des fichiers à classer</param>
		/// <returns>Retourne vrai si le classement est realisé</returns>
		public static System.Boolean fctClassementInteractif_boo(System.String[] tblFichier) {
			LiaisonInstance.PrepareAppel();
			// The whole string array is queued as a single parameter; the runtime is responsible
			// for marshalling it into a WLangage array.
			LiaisonInstance.AddParam(tblFichier);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792635771762894551L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Ouvre la boite de classement interactif pour permettre le classement 
		///  <br/> de plusieurs fichiers en même temps
		///  <br/> 
		/// </summary>
		/// <param name="tblFichier">Tableau des fichiers à classer</param>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		/// <returns>Retourne vrai si le classement est realisé</returns>
		public static System.Boolean fctClassementInteractif_boo(System.String[] tblFichier, System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(tblFichier);
			// The handle follows the array, matching the procedure's parameter order.
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792635771762894551L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Options de recherche
		///  <br/>   : Tout contenu - recherche plein texte sur documents textes (TXT/LOG/INI...) et Microsoft Word/Excel (97-2003)
		///  <br/> - Tous les contenus - recherche dans IDDD et fichiers textes
		///  <br/> - Tous les contenus avec des mots différents
		///  <br/> - Dans le nom de fichier
		///  <br/> - Dans le nom de chemise
		///  <br/> 
		///  <br/> Séparateurs
		///  <br/> = recherche le mot exact avec un espace a gauche et a droite
		///  <br/> "recherche mot exact dans une phrase"
		///  <br/> ET pour rechercher le mot ET
		///  <br/> OU pour rechercher le mot OU
		///  <br/> + pour rechercher un mot obligatoire auquel sera associé un autre mot facultatif
		///  <br/> *pour indiquer une troncature
		///  <br/> 123..789 rechercher les nombres compris entre 123 et 789
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		public static System.Boolean fctRechercheFichier_boo() {
			LiaisonInstance.PrepareAppel();
			// Opens an interactive search, so it takes no search text; the Boolean result comes
			// from the WLangage procedure.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792636463253052758L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Options de recherche
		///  <br/>   : Tout contenu - recherche plein texte sur documents textes (TXT/LOG/INI...) et Microsoft Word/Excel (97-2003)
		///  <br/> - Tous les contenus - recherche dans IDDD et fichiers textes
		///  <br/> - Tous les contenus avec des mots différents
		///  <br/> - Dans le nom de fichier
		///  <br/> - Dans le nom de chemise
		///  <br/> 
		///  <br/> Séparateurs
		///  <br/> = recherche le mot exact avec un espace a gauche et a droite
		///  <br/> "recherche mot exact dans une phrase"
		///  <br/> ET pour rechercher le mot ET
		///  <br/> OU pour rechercher le mot OU
		///  <br/> + pour rechercher un mot obligatoire auquel sera associé un autre mot facultatif
		///  <br/> *pour indiquer une troncature
		///  <br/> 123..789 rechercher les nombres compris entre 123 et 789
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static System.Boolean fctRechercheFichier_boo(System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdHandleParent);
			// Same procedure identifier as the parameterless overload, with the parent handle
			// added.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792636463253052758L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Ouvre le module de suivi du travail pour lequel l'utilisateur connecté a les droits
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		public static void pcdOuvreListeChemise() {
			LiaisonInstance.PrepareAppel();
			// Called with 0 because no return value is read.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792664535193031229L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre le module de suivi du travail pour lequel l'utilisateur connecté a les droits
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreListeChemise(System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792664535193031229L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la fenêtre de classement pour un fichier dont le chemin complet sera passé en paramètre
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		public static void pcdOuvreFenetreClassement() {
			LiaisonInstance.PrepareAppel();
			// Although the summary speaks of a full path being passed, no path parameter is queued
			// here. Only the overload below adds anything, and what it adds is a window handle.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665467255480398L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la fenêtre de classement pour un fichier dont le chemin complet sera passé en paramètre
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreFenetreClassement(System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665467255480398L, 0x70000, 0);
		}


		public static void pcdOuvreParamArmoire() {
			LiaisonInstance.PrepareAppel();
			// No return value is expected.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665578924721755L, 0x70000, 0);
		}


		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreParamArmoire(System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665578924721755L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la fenêtre de classement pour un dossier dont l'Id ar est passé en paramètre
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIDAR">Id DDAR</param>
		public static void pcdOuvreParamDossierPourIDAR(System.Int32 entIDAR) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDAR);
			// The entIDAR value is the only parameter, so the procedure's default parent handle
			// applies.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665656234150927L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la fenêtre de classement pour un dossier dont l'Id ar est passé en paramètre
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIDAR">Id DDAR</param>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreParamDossierPourIDAR(System.Int32 entIDAR, System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDAR);
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665656234150927L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la boite de d'annuaire sur la position demandée
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdDT">Identifiant du choix du répertoire</param>
		public static void pcdOuvreFenetreAnnuaire(System.Int32 entIdDT) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdDT);
			// The directory choice id is forwarded unchanged; valid values are defined on the
			// WLangage side.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665888165191704L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la boite de d'annuaire sur la position demandée
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdDT">Identifiant du choix du répertoire</param>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreFenetreAnnuaire(System.Int32 entIdDT, System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdDT);
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792665888165191704L, 0x70000, 0);
		}


		/// <summary>
		/// All three fctCodeBarreDossier_cha overloads call the same procedure and differ only in
		/// how many trailing parameters are queued. The WLangage defaults fill in the rest.
		/// </summary>
		public static System.String fctCodeBarreDossier_cha(System.Int32 entIDDS) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDDS);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792701257769584360L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.String));
			// A null returned by the runtime stays null after ChangeType to String, so callers
			// should expect null as well as text.
			return (System.String)Convert.ChangeType(_v,typeof(System.String));
		}


		/// <summary>
		/// Queues the deletion flag after the folder id.
		/// </summary>
		public static System.String fctCodeBarreDossier_cha(System.Int32 entIDDS, System.Boolean booAvecSuppressionPage) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDDS);
			LiaisonInstance.AddParam(booAvecSuppressionPage);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792701257769584360L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.String));
			return (System.String)Convert.ChangeType(_v,typeof(System.String));
		}


		/// <summary>
		/// Queues the JPG file path as the third parameter, after the folder id and the flag.
		/// </summary>
		public static System.String fctCodeBarreDossier_cha(System.Int32 entIDDS, System.Boolean booAvecSuppressionPage, System.String chafichierJPG) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDDS);
			LiaisonInstance.AddParam(booAvecSuppressionPage);
			LiaisonInstance.AddParam(chafichierJPG);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1792701257769584360L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.String));
			return (System.String)Convert.ChangeType(_v,typeof(System.String));
		}


		/// <summary>
		///  Retourne Vrai si le dossier est présent dans l'armoire et la base en cours, si son nom est valide et s'il ne contient pas de caractère interdit.
		///  <br/> Si le nom du dossier est vide, son nom sera nommé par défaut "Dossier".
		///  <br/> Si le dossier n'est pas créé dans l'armoire, il sera créé à la fin de la fonction.
		///  <br/> - Seul le champ texte narratif du dossier ai été créé nativement par « MyGed »
		///  <br/> A l’aide de la méthode « MyLaunchMenu.API() » ouvrir le module de rubrique pour ajouter ces champs sur le dossier.
		///  <br/> Une fois la fenêtre fermée et la méthode « MyLaunchMenu » fermée, les champs sont configurés sur le dossier et utilisables.
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIDSD">Identifiant unique du dossier</param>
		/// <param name="entIDDSParent">Identifiant unique du dossier</param>
		public static System.Boolean fctAjouteDossier_boo(System.Int32 entIDSD, System.Int32 entIDDSParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDSD);
			LiaisonInstance.AddParam(entIDDSParent);
			// With the two-argument form, the name is left to the WLangage default; the summary
			// says an empty name becomes "Dossier".
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1845408331126304179L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Retourne Vrai si le dossier est présent dans l'armoire et la base en cours, si son nom est valide et s'il ne contient pas de caractère interdit.
		///  <br/> Si le nom du dossier est vide, son nom sera nommé par défaut "Dossier".
		///  <br/> Si le dossier n'est pas créé dans l'armoire, il sera créé à la fin de la fonction.
		///  <br/> - Seul le champ texte narratif du dossier ai été créé nativement par « MyGed »
		///  <br/> A l’aide de la méthode « MyLaunchMenu.API() » ouvrir le module de rubrique pour ajouter ces champs sur le dossier.
		///  <br/> Une fois la fenêtre fermée et la méthode « MyLaunchMenu » fermée, les champs sont configurés sur le dossier et utilisables.
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIDSD">Identifiant unique du dossier</param>
		/// <param name="entIDDSParent">Identifiant unique du dossier</param>
		/// <param name="chaNomDossier">Nom du dossier</param>
		public static System.Boolean fctAjouteDossier_boo(System.Int32 entIDSD, System.Int32 entIDDSParent, System.String chaNomDossier) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDSD);
			LiaisonInstance.AddParam(entIDDSParent);
			LiaisonInstance.AddParam(chaNomDossier);
			// Same procedure identifier as the two-argument overload, with the name queued third.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1845408331126304179L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Retourne vrai si le statut est modifié
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIDFI">Identifiant unique du dossier</param>
		/// <param name="entIDFS">Identifiant du statut à appliquer</param>
		public static System.Boolean fctModifierStatutFichier_boo(System.Int32 entIDFI, System.Int32 entIDFS) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIDFI);
			LiaisonInstance.AddParam(entIDFS);
			// The file id is queued before the status id; the procedure reads them in that order.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1845410049592625734L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Boolean));
			return (System.Boolean)Convert.ChangeType(_v,typeof(System.Boolean));
		}


		/// <summary>
		///  Ouvre la fenêtre de classement pour un Email dans Outlook
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		public static void pcdOuvreFenetreClassementEmailOutlook() {
			LiaisonInstance.PrepareAppel();
			// Takes no parameters and returns nothing.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1862055417317189026L, 0x70000, 0);
		}


		/// <summary>
		///  Ouvre la fenêtre de classement pour un Email dans Outlook
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <param name="entIdHandleParent">Handle de la fenêtre parent (0 = active window + window parent)</param>
		public static void pcdOuvreFenetreClassementEmailOutlook(System.Int32 entIdHandleParent) {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AddParam(entIdHandleParent);
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1862055417317189026L, 0x70000, 0);
		}


		/// <summary>
		///  Retourne l'IDDS du dossier aau moment du classement interactif du fichier
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <returns>Retourne l'IDDS du dossier aau moment du classement interactif du fichier</returns>
		public static System.Object fctDossierIDDSSelectionné_ent() {
			LiaisonInstance.PrepareAppel();
			// Returned as Object, so the caller must convert it to an integer id. The value
			// reflects the folder chosen during the last interactive filing.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1862058338905868324L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Object));
			return Convert.ChangeType(_v,typeof(System.Object));
		}


		/// <summary>
		///  Retourne l'IDFI du fichier classé dernièrement
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		/// <returns>Retourne l'iDFI du fichier classé dernièrement</returns>
		public static System.Object fctDossierIDFISelectionné_ent() {
			LiaisonInstance.PrepareAppel();
			// Also returned untyped; it reflects the file filed most recently, so it is meaningful
			// only after a filing call.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1862058729747917599L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Object));
			return Convert.ChangeType(_v,typeof(System.Object));
		}


		/// <summary>
		/// Returns an untyped value that the caller must convert to a string path.
		/// </summary>
		public static System.Object fctFichierCheminCompletSelectionné_cha() {
			LiaisonInstance.PrepareAppel();
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1869497881305232623L, 0x70000, 1);
			object _v = LiaisonInstance.pGetReturnedValue(typeof(System.Object));
			return Convert.ChangeType(_v,typeof(System.Object));
		}


		/// <summary>
		///  Ferme le dossier
		///  <br/> 
		///  <br/> Attention, avant tout usage la méthode  fctConnexionDossier_boo doit être utilisée.
		///  <br/> 
		/// </summary>
		public static void pcdFermeDossier() {
			LiaisonInstance.PrepareAppel();
			// Closes the open folder and reads no return value.
			LiaisonInstance.AppelMethodeStatique(MyGedAPIContexte.m_nContexte, 1873602483234994093L, 0x70000, 0);
		}


	}
}
