using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Starts a local game (by default 3 travellers, all played by the computer; the arguments give
	/// the number of travellers and of computer players) and runs the player loop until the game is
	/// over, pressing the lineup's button for the device's user.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int travellers = args.Length > 0 ? int.Parse(args[0]) : 3;
			int aiTravellers = args.Length > 1 ? int.Parse(args[1]) : travellers;

			EngineHost.Reset();
			MainScene.SetLocalGamePrefs(travellers, aiTravellers);
			MainScene.Build();
			EngineHost.RunFrames(1);

			if (!PlayerManager.pmscript.AllPlayersHaveCharacter())
			{
				Console.WriteLine("The human travellers choose in the selection scene: this start plays computer travellers only.");
				return 1;
			}
			UIManager.uim.LancerPartie();
			Dictionary<PlayerClass, GameObject> stations = new Dictionary<PlayerClass, GameObject>();
			foreach (GameObject g in PlayerManager.pmscript.players)
			{
				stations[g.GetComponent<PlayerClass>()] = g.GetComponent<PlayerClass>().stationActuelle;
			}
			bool over = EngineHost.RunUntil(() =>
			{
				PrintMove(stations);
				return GameManager.gm.isGameOver;
			}, 3600f);
			if (!over)
			{
				Console.WriteLine("The game did not end within an hour of play.");
				return 2;
			}
			Console.WriteLine("The game is over. Ranking:");
			int rank = 1;
			foreach (GameObject g in PlayerManager.pmscript.ClassementPointsDeVictoire())
			{
				PlayerClass pc = g.GetComponent<PlayerClass>();
				if (!pc.isNeutre)
				{
					Console.WriteLine(rank++ + ". " + g.name + " (" + pc.personnage.nom + "): " + pc.pointDeVictoire + " points, " + pc.piece + " coins");
				}
			}
			return 0;
		}

		// Read each frame: the current traveller standing on another station has made its move.
		static void PrintMove(Dictionary<PlayerClass, GameObject> stations)
		{
			PlayerClass pc = MainScene.CurrentPlayer();
			if (pc == null || stations[pc] == pc.stationActuelle)
			{
				return;
			}
			stations[pc] = pc.stationActuelle;
			StationClass s = pc.stationActuelle.GetComponent<StationClass>();
			Console.WriteLine("Move: " + pc.name + " (" + (pc.isNeutre ? "neutral traveller" : pc.personnage.nom.ToString()) + ") to station " + s.id + ", " + s.nom);
		}
	}
}
