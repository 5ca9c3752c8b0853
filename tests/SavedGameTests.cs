using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// A local game kept at each turn, continued from the menu in a new scene, and deleted at its end.
public class SavedGameTests : GameScene
{
	// The traveller goes to the inn, stays at the table and leaves; the next turn comes.
	static void StayAtInn(int stationId)
	{
		StayAtInnAndLeave(MoveByTwoTaps(stationId));
	}

	// The device leaves the game (its scene is gone, its data folder stays) and comes back.
	static void NewScene()
	{
		EngineHost.Reset();
		iTween.Stop();
	}

	// The menu's continue button as the menu scene holds it.
	static GameObject BuildMenu()
	{
		GameObject button = new GameObject("Continue_Button");
		new GameObject("SaveManager").AddComponent<SaveManager>().continueButton = button;
		EngineHost.RunFrames(1);
		return button;
	}

	static string Cards(IEnumerable<CardClass> cards)
	{
		return string.Join(",", cards.Select(c => c.nom + "#" + c.id));
	}

	// What a saved game holds: the players and their travellers, coins, points, collections (which
	// come back in the order of allcards) and stations, the stations' occupants, the day and the
	// decks in their order.
	static List<string> GameState()
	{
		List<string> state = new List<string>();
		PlayerManager pm = PlayerManager.pmscript;
		state.Add("day " + pm.idJourney + ", " + pm.howManyPlayers + " players, " + pm.howManyIAPlayers + " AI");
		foreach (GameObject g in pm.players)
		{
			PlayerClass p = g.GetComponent<PlayerClass>();
			Vector3 at = g.transform.position;
			state.Add(g.name + " id " + p.id + " " + (p.isNeutre ? "neutre" : p.personnage.nom.ToString()) + " ia " + p.isIA
				+ " colour " + p.couleur.r + "/" + p.couleur.g + "/" + p.couleur.b + " coins " + p.piece + " ordre " + p.ordre + "/" + p.ordreRelais
				+ " first " + p.isFirst + " points " + p.pointDeVictoire + "/" + p.pointDeVictoireNonCollection + " temple " + p.offrandeTemple
				+ " panoramas " + p.niveauPanoramaRiziere + p.niveauPanoramaMontagne + p.niveauPanoramaMer
				+ " at " + p.stationActuelle.name + "/" + p.idStationOccupied + " last " + p.isLastArrived + " pos " + at.x + "," + at.y + "," + at.z
				+ " cards " + Cards(p.collection.OrderBy(c => c.id)));
		}
		foreach (GameObject s in PlateauManager.pm.stations)
		{
			List<GameObject> occupants = s.GetComponent<StationClass>().occupants;
			if (occupants.Count > 0)
			{
				state.Add(s.name + ": " + string.Join(",", occupants.Select(o => o.name).OrderBy(n => n)));
			}
		}
		GameManager gm = GameManager.gm;
		foreach (List<CardClass> deck in new[] { gm.rencontres, gm.sourceschaudes, gm.souvenirs, gm.repas, gm.accomplissements, gm.savedRepas })
		{
			state.Add(Cards(deck));
		}
		return state;
	}

	[Fact]
	public void AGameSavedOnItsSecondDayGoesOnInANewScene()
	{
		StartGame(3, 0);
		WaitForNextTurn();
		MoveByTwoTaps(13);
		WaitForNextTurn();
		StayAtInn(14);
		WaitForNextTurn();
		StayAtInn(14);
		WaitForNextTurn();
		StayAtInn(14);
		Assert.True(EngineHost.RunUntil(() => PlayerManager.pmscript.idJourney == 2, 5f));
		WaitForNextTurn();
		MoveByTwoTaps(20);
		WaitForNextTurn();
		// The first at the day's inn draws the meals, which stay on the table for the others.
		StayAtInn(27);
		WaitForNextTurn();
		Assert.Equal(4, GameManager.gm.savedRepas.Count);
		List<string> saved = GameState();
		string next = Current().name;

		NewScene();
		PlayerPrefs.SetInt("isLoadingResumeGame", 1);
		MainScene.Build();
		EngineHost.RunFrames(1);

		Assert.Equal(saved, GameState());
		Assert.False(GameObject.Find("Player4").activeSelf);
		WaitForNextTurn();
		Assert.Equal(next, Current().name);
		// The day ends when the last two reach its inn; the meals left go under the pile.
		StayAtInn(27);
		WaitForNextTurn();
		StayAtInn(27);
		Assert.True(EngineHost.RunUntil(() => PlayerManager.pmscript.idJourney == 3, 5f));
		Assert.Empty(GameManager.gm.savedRepas);
		NoErrorLogged();
	}

	[Fact]
	public void AGameLeftAfterAnInnMealContinuesWithIt()
	{
		StartHumanGame(3);
		MoveByTwoTaps(1);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneShop.activeSelf, 5f));
		UIManager.uim.QuitEchoppe(null);
		// The next traveller goes to the farm while the board's camera still comes back, the
		// third to the inn, where he eats.
		WaitForNextTurn();
		MoveByTwoTaps(2);
		WaitForNextTurn();
		PlayerClass p = MoveByTwoTaps(14);
		Assert.True(EngineHost.RunUntil(() => !p.isMoving, 5f));
		EngineHost.RunSeconds(1.5f);
		GameObject slot = GameObject.Find("CameraMenuRelais/Table/PositionRepas1");
		CardClass meal = slot.GetComponent<PositionRepasScript>().cardLinked;
		UIManager.uim.SelectRepasRelais(slot);
		UIManager.uim.SelectRepasRelais(slot);
		Assert.Equal(new[] { meal }, p.collection);
		UIManager.uim.QuitRelais(null);
		UIManager.uim.QuitRelais(null);
		WaitForNextTurn();
		List<string> saved = GameState();

		NewScene();
		PlayerPrefs.SetInt("isLoadingResumeGame", 1);
		MainScene.Build();
		EngineHost.RunFrames(1);

		Assert.Equal(saved, GameState());
		Assert.Equal(new[] { meal.nom }, MainScene.Player(p.id).collection.ConvertAll(c => c.nom));
		NoErrorLogged();
	}

	[Fact]
	public void AComputerTravellersProfilesComeBack()
	{
		StartGame(3, 1);
		IAScript ai = MainScene.Player(1).GetComponent<IAScript>();
		object[] profiles = { ai.voyageur, ai.primaryProfil, ai.secondaryProfil, ai.economyProfil, ai.indiceCollectionAccessoire,
			ai.indiceCollectionComplete, ai.indiceCollectionCulture, ai.indiceCollectionNourriture, ai.indiceCollectionVetement };
		Assert.Equal(MainScene.Player(1).personnage.nom.ToString(), ai.voyageur.ToString());

		NewScene();
		PlayerPrefs.SetInt("isLoadingResumeGame", 1);
		MainScene.Build();
		EngineHost.RunFrames(1);

		ai = MainScene.Player(1).GetComponent<IAScript>();
		Assert.True(MainScene.Player(1).isIA);
		Assert.Equal(profiles, new object[] { ai.voyageur, ai.primaryProfil, ai.secondaryProfil, ai.economyProfil, ai.indiceCollectionAccessoire,
			ai.indiceCollectionComplete, ai.indiceCollectionCulture, ai.indiceCollectionNourriture, ai.indiceCollectionVetement });
		NoErrorLogged();
	}

	[Fact]
	public void AGameOnTheReversedRouteContinuesFromItsInn()
	{
		StartGame(2, 0, reversedRoute: true);
		string next = Current().name;

		NewScene();
		PlayerPrefs.SetInt("isLoadingResumeGame", 1);
		MainScene.Build();
		EngineHost.RunFrames(1);

		WaitForNextTurn();
		Assert.Equal(next, Current().name);
		NoErrorLogged();
	}

	[Fact]
	public void TheContinueButtonShowsOnlyWhenAGameIsSaved()
	{
		Assert.False(BuildMenu().activeSelf);

		// The game is kept from its first turn on.
		StartGame(3, 0);
		NewScene();

		Assert.True(BuildMenu().activeSelf);
	}

	[Fact]
	public void TheSaveIsGoneOnceTheGameIsOver()
	{
		StartGame(3, 0);
		Assert.True(SaveManager.sm.CheckIfSaveExists());
		for (int day = 1; day <= 4; day++)
		{
			for (int i = 0; i < 3; i++)
			{
				WaitForNextTurn();
				StayAtInn(MainScene.Relais[day]);
			}
		}
		Assert.True(EngineHost.RunUntil(() => GameManager.gm.isGameOver, 5f));

		Assert.False(SaveManager.sm.CheckIfSaveExists());
		NewScene();
		Assert.False(BuildMenu().activeSelf);
		NoErrorLogged();
	}
}
