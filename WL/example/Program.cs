/*
 * Fills PG_DLL's window position, size and connection flag from the first five arguments and
 * prints them back. It then connects with the server, login and password arguments and opens the
 * folder whose id is the ninth. Finally it lists every procedure call LiaisonInstance has
 * recorded.
 */
using System;

using WL;
using WLangage.Runtime;

// Usage: PosX PosY Largeur Hauteur Connecté(true|false) Serveur Login MotDePasse IdDossier
class Program {
	static void Main(string[] args) {
		// long.Parse and bool.Parse throw FormatException on text they cannot read, so a malformed
		// argument stops the run before anything is printed.
		PG_DLL.gentPosXFenetre = long.Parse(args[0]);
		PG_DLL.gentPosYFenetre = long.Parse(args[1]);
		PG_DLL.gentLargeurFenetre = long.Parse(args[2]);
		PG_DLL.gentHauteurFenetre = long.Parse(args[3]);
		PG_DLL.gbooConnecté = bool.Parse(args[4]);
		Console.WriteLine($"Fenêtre : X={PG_DLL.gentPosXFenetre} Y={PG_DLL.gentPosYFenetre} L={PG_DLL.gentLargeurFenetre} H={PG_DLL.gentHauteurFenetre}");
		Console.WriteLine($"Connecté : {PG_DLL.gbooConnecté}");
		Console.WriteLine($"fctConnexionDossier_boo : {PG_DLL.fctConnexionDossier_boo(args[5], args[6], args[7])}");
		PG_DLL.pcdOuvreDossier(int.Parse(args[8]));
		// Appels holds every recorded call in order, so the connection call is listed before the
		// folder opening.
		foreach (AppelEnregistre appel in LiaisonInstance.Appels) {
			Console.WriteLine($"Appel contexte {appel.Contexte}, procédure {appel.Procedure} ({string.Join(", ", appel.Parametres)})");
		}
	}
}
