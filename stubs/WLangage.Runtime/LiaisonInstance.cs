// Stand-in for the WLangage .NET runtime (WLangage.Runtime.LiaisonInstance), the host that loads
// the compiled library MyGedAPI.WDL and runs its procedures. That host is not available here:
// this class keeps globals and records the procedure calls that PG_DLL makes, and runs none.
using System;
using System.Collections.Generic;

namespace WLangage.Runtime {
	/// <summary>
	/// One procedure call that reached the runtime: context handle, procedure number and the
	/// parameters queued for it, in order.
	/// </summary>
	public class AppelEnregistre {
		public int Contexte;
		public long Procedure;
		public object[] Parametres;
	}

	public static class LiaisonInstance {
		static readonly List<string> m_tabBibliotheques = new List<string>();
		static readonly Dictionary<string, object> m_tabGlobales = new Dictionary<string, object>();
		static readonly List<object> m_tabParametres = new List<object>();
		static object m_oRetour;

		/// <summary>Every procedure call made so far, oldest first.</summary>
		public static readonly List<AppelEnregistre> Appels = new List<AppelEnregistre>();

		/// <summary>Loads a library and returns its context handle, the same one for the same library.</summary>
		public static int nInitWDL(string sChemin, string sBibliotheque, int nOption, int nContexteParent) {
			if (!m_tabBibliotheques.Contains(sBibliotheque)) m_tabBibliotheques.Add(sBibliotheque);
			return m_tabBibliotheques.IndexOf(sBibliotheque) + 1;
		}

		public static void PrepareAppel() {
			m_tabParametres.Clear();
			m_oRetour = null;
		}

		public static void AddParam(object oValeur) {
			m_tabParametres.Add(oValeur);
		}

		public static void SetVariableCollection(int nContexte, string sCollection, string sNom) {
			m_tabGlobales[nContexte + "/" + sCollection + "/" + sNom] = m_tabParametres[0];
		}

		public static void GetVariableCollection(int nContexte, string sCollection, string sNom) {
			m_tabGlobales.TryGetValue(nContexte + "/" + sCollection + "/" + sNom, out m_oRetour);
		}

		public static void AppelMethodeStatique(int nContexte, long nProcedure, int nOption, int nAvecRetour) {
			Appels.Add(new AppelEnregistre { Contexte = nContexte, Procedure = nProcedure, Parametres = m_tabParametres.ToArray() });
		}

		/// <summary>The pending return value, or the default of the type asked for where there is none.</summary>
		public static object pGetReturnedValue(Type typeRetour) {
			if (m_oRetour != null) return m_oRetour;
			return typeRetour.IsValueType ? Activator.CreateInstance(typeRetour) : null;
		}
	}
}
