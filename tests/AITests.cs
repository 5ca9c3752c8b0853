using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The computer travellers play their turns in the example's main scene, and the start plays a game.
public class AITests : GameScene
{
	static CardClass OnTop(List<CardClass> pile, string nom)
	{
		CardClass card = pile.Find(c => c.nom == nom);
		pile.Remove(card);
		pile.Insert(0, card);
		return card;
	}

	[Fact]
	public void AThriftyCollectorStopsAtTheShopBuysWhatScoresItsPriceAndPassesTheTurn()
	{
		MainScene.SetLocalGamePrefs(3, 3);
		MainScene.Build();
		EngineHost.RunFrames(1);
		UIManager.uim.LancerPartie();
		PlayerClass ai = PlayerManager.pmscript.WhoIsFirst().GetComponent<PlayerClass>();
		PlayerManager.pmscript.ChoseCharacterPlayer(ai, "Umegae");
		IAScript profils = ai.GetComponent<IAScript>();
		profils.DeterminerProfils("Umegae");
		profils.primaryProfil = IAScript.IAProfil.Souvenirs;
		profils.economyProfil = IAScript.IAEconomie.Econome;
		ai.piece = 4;
		CardClass the = OnTop(GameManager.gm.souvenirs, "The");
		CardClass peigne = OnTop(GameManager.gm.souvenirs, "Peigne");
		CardClass kimono = OnTop(GameManager.gm.souvenirs, "Kimono");

		Assert.True(EngineHost.RunUntil(() => ai.isMoving, 5f));
		Assert.Same(MainScene.Station(1), ai.stationActuelle);
		Assert.True(EngineHost.RunUntil(() => Current() != ai, 15f));

		// Each souvenir starting a set scores 1: only the tea is worth its coin; then the comb
		// joins its set for 3, and the kimono (5) is refused for want of coins.
		Assert.Equal(new[] { the, peigne }, ai.collection);
		Assert.Equal(1, ai.piece);
		Assert.Equal(4, ai.pointDeVictoire);
		Assert.Same(kimono, GameManager.gm.souvenirs[GameManager.gm.souvenirs.Count - 1]);
		Assert.Empty(GameManager.gm.selectedCards);
		Assert.NotSame(ai, Current());
		NoErrorLogged();
	}

	[Fact]
	public void AfterTheHumanMovesTheComputerTravellersPlayUntilItIsTheHumansTurnAgain()
	{
		StartGame(3, 2);
		PlayerClass human = MainScene.Player(3);
		Assert.True(EngineHost.RunUntil(() => Current() == human && !PlayerManager.pmscript.DeplacementFait() && !CameraNewControlsScript.ccs.isScripted, 60f));

		// The human goes to the last free hot spring or farm before the inn (13 if free), whose
		// turn ends by itself.
		int target = 13;
		while (MainScene.Station(target).GetComponent<StationClass>().occupants.Count > 0
			|| (MainScene.Station(target).GetComponent<StationClass>().type != StationClass.Stations.SourceChaude
				&& MainScene.Station(target).GetComponent<StationClass>().type != StationClass.Stations.Ferme))
		{
			target--;
		}
		MoveByTwoTaps(target);
		Assert.Equal(target, human.idStationOccupied);

		Assert.True(EngineHost.RunUntil(() => Current() != human, 10f));
		Assert.True(EngineHost.RunUntil(() => Current() == human, 300f));
		Assert.Equal(target, human.idStationOccupied);
		foreach (int n in new[] { 1, 2 })
		{
			PlayerClass ai = MainScene.Player(n);
			Assert.True(ai.idStationOccupied > target && ai.idStationOccupied <= 14);
		}
		Assert.False(PlayerManager.pmscript.DeplacementFait());
		Assert.Equal(1, PlayerManager.pmscript.idJourney);
		NoErrorLogged();
	}

	[Fact]
	public void ComputerTravellersPlayACrossroadsGameToTheEndThroughItsChoiceScenesMiyatakaAtATemple()
	{
		MainScene.SetLocalGamePrefs(3, 3);
		BuyAndTurnOnCrossroads();
		MainScene.Build();
		EngineHost.RunFrames(1);
		PlayerClass miyataka = MainScene.Player(3);
		PlayerManager.pmscript.ChoseCharacterPlayer(miyataka, "Miyataka");
		miyataka.GetComponent<IAScript>().DeterminerProfils("Miyataka");
		UIManager.uim.LancerPartie();

		CameraNewControlsScript ccs = CameraNewControlsScript.ccs;
		HashSet<GameObject> seen = new HashSet<GameObject>();
		bool atTemple = false;
		Assert.True(EngineHost.RunUntil(() =>
		{
			foreach (GameObject scene in new[] { ccs.sceneShopCrossroads, ccs.sceneTempleCrossroads, ccs.sceneRencontreCrossroads, ccs.sceneLegendaryShop, ccs.sceneCalligraphy, ccs.sceneAmulets })
			{
				if (scene.activeSelf)
				{
					seen.Add(scene);
				}
			}
			atTemple |= miyataka.stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Temple;
			return GameManager.gm.isGameOver;
		}, 3600f));

		// Each choice scene led on, the legendary shop and the calligraphy were bought from, Miyataka
		// went from a temple to the amulets, and every traveller reached the last inn.
		Assert.Equal(6, seen.Count);
		Assert.True(atTemple);
		List<CardClass> bought = new List<CardClass>();
		foreach (GameObject g in PlayerManager.pmscript.players)
		{
			PlayerClass pc = g.GetComponent<PlayerClass>();
			Assert.Same(MainScene.Station(54), pc.stationActuelle);
			bought.AddRange(pc.collection.FindAll(c => c.isLegendary || c.callygraphy != CardClass.Callygraphy.None));
		}
		Assert.NotEmpty(bought);
		NoErrorLogged();
	}

	[Fact]
	public void TheStartPlaysAGameOfThreeComputerTravellersToTheEndAndPrintsTheRanking()
	{
		Assert.Equal(0, Program.Main(new string[0]));

		Assert.True(GameManager.gm.isGameOver);
		Assert.True(UIManager.uim.achievements_Panel.activeSelf);
		string output = log.ToString();
		int rank = 1;
		foreach (GameObject g in PlayerManager.pmscript.ClassementPointsDeVictoire())
		{
			PlayerClass pc = g.GetComponent<PlayerClass>();
			Assert.Same(MainScene.Station(54), pc.stationActuelle);
			Assert.True(pc.pointDeVictoire > 0);
			Assert.Contains(rank++ + ". " + g.name + " (" + pc.personnage.nom + "): " + pc.pointDeVictoire + " points", output);
			// Every traveller stopped at each inn on its way.
			foreach (int relais in MainScene.Relais)
			{
				if (relais > 0)
				{
					Assert.Contains("Move: " + g.name + " (" + pc.personnage.nom + ") to station " + relais + ", Relais", output);
				}
			}
		}
		NoErrorLogged();
	}
}
