using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// A local game in the example's main scene, played through the handlers and gestures a player uses.
public class LocalGameTests : GameScene
{
	[Fact]
	public void NewGameDealsTwoTravellersToTheHumanThenTheComputerPlayersGetTheirs()
	{
		MainScene.SetLocalGamePrefs(3, 2);
		MainScene.Build();
		EngineHost.RunFrames(1);

		PlayerClass human = MainScene.Player(3);
		Assert.True(MainScene.Player(1).isIA && MainScene.Player(2).isIA && !human.isIA);
		Assert.True(UIManager.uim.sceneChoixPersonnage.activeSelf);
		List<CharacterClass> dealt = new List<CharacterClass>(UIManager.uim.saveCharacter);
		Assert.Equal(2, dealt.Count);
		Assert.NotSame(dealt[0], dealt[1]);
		Assert.Null(human.personnage);

		UIManager.uim.ValiderChoixPersonnage(1);

		Assert.Same(dealt[1], human.personnage);
		Assert.Equal(dealt[1].pieces, human.piece);
		Assert.DoesNotContain(dealt[1], GameManager.gm.voyageurs);
		CharacterClass ai1 = MainScene.Player(1).personnage;
		CharacterClass ai2 = MainScene.Player(2).personnage;
		Assert.NotNull(ai1);
		Assert.NotNull(ai2);
		Assert.Equal(3, new HashSet<CharacterClass> { ai1, ai2, human.personnage }.Count);
		Assert.Equal(ai1.pieces, MainScene.Player(1).piece);
		Assert.False(GameObject.Find("Player4").activeSelf);

		// Three travellers: the inns hold them all, every other station one.
		foreach (GameObject station in PlateauManager.pm.stations)
		{
			StationClass s = station.GetComponent<StationClass>();
			Assert.Equal(s.type == StationClass.Stations.Relais ? 3 : 1, s.emplacements);
		}
		NoErrorLogged();
	}

	[Fact]
	public void TwoTapsMoveTheTravellerAndRefusedStationsShowWhy()
	{
		StartHumanGame(3);
		PlayerClass first = Current();
		GameObject shop = MainScene.Station(1);

		MainScene.Tap(shop);
		Assert.True(shop.GetComponent<StationClass>().isSelected);
		Assert.Equal(0, first.stationActuelle.GetComponent<StationClass>().id);
		MainScene.Tap(shop);

		Assert.Same(shop, first.stationActuelle);
		Assert.Equal(1, first.idStationOccupied);
		Assert.Contains(first.gameObject, shop.GetComponent<StationClass>().occupants);
		Assert.DoesNotContain(first.gameObject, MainScene.Station(0).GetComponent<StationClass>().occupants);
		Assert.True(first.isMoving);
		Assert.True(EngineHost.RunUntil(() => !first.isMoving, 5f));
		Assert.Equal(shop.transform.position, first.transform.position);
		// The arrival opens the shop with three souvenirs on its stalls.
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneShop.activeSelf, 3f));
		Assert.Equal(3, GameManager.gm.selectedCards.Count);
		UIManager.uim.QuitEchoppe(null);
		WaitForNextTurn();

		// The shop is full: the first tap shows why and selects nothing, the second moves nothing.
		PlayerClass second = Current();
		Assert.NotSame(first, second);
		MainScene.Tap(shop);
		Assert.True(UIManager.uim.restrictionsPanel.transform.Find("NoPlace_Panel").gameObject.activeSelf);
		Assert.False(shop.GetComponent<StationClass>().isSelected);
		MainScene.Tap(shop);
		// Past the inn that ends the day.
		MoveByTwoTaps(15);
		EngineHost.RunSeconds(2f);
		Assert.Same(MainScene.Station(0), second.stationActuelle);
		Assert.Same(second, Current());

		// A double tap moves too.
		MainScene.DoubleTap(MainScene.Station(2));
		Assert.Equal(2, second.idStationOccupied);
		WaitForNextTurn();
		MoveByTwoTaps(6);
		WaitForNextTurn();

		// The first traveller is now furthest behind; a station behind it is refused.
		Assert.Same(first, Current());
		MoveByTwoTaps(0);
		EngineHost.RunSeconds(2f);
		Assert.Same(shop, first.stationActuelle);
		Assert.False(MainScene.Station(0).GetComponent<StationClass>().isSelected);
		NoErrorLogged();
	}

	[Fact]
	public void TheTravellerFurthestBehindMovesNextAndATieGoesToTheLastArrived()
	{
		StartHumanGame(4);
		// At the first inn the last placed moves first.
		PlayerClass a = Current();
		Assert.Equal(4, a.ordre);
		MoveByTwoTaps(13);
		WaitForNextTurn();

		PlayerClass b = Current();
		Assert.Equal(3, b.ordre);
		// With four travellers the hot spring has two slots.
		MoveByTwoTaps(13);
		Assert.Same(MainScene.Station(13), b.stationActuelle);
		WaitForNextTurn();

		PlayerClass c = Current();
		Assert.Equal(2, c.ordre);
		MoveByTwoTaps(2);
		WaitForNextTurn();

		PlayerClass d = Current();
		Assert.Equal(1, d.ordre);
		MoveByTwoTaps(6);
		WaitForNextTurn();

		Assert.Same(c, Current());
		MoveByTwoTaps(14);
		StayAtInnAndLeave(c);
		WaitForNextTurn();

		Assert.Same(d, Current());
		MoveByTwoTaps(14);
		StayAtInnAndLeave(d);
		WaitForNextTurn();

		// a and b share the hot spring; b arrived there last.
		Assert.True(b.isLastArrived);
		Assert.False(a.isLastArrived);
		Assert.Same(b, Current());
		NoErrorLogged();
	}

	[Fact]
	public void ATravellerAloneAtADoubleStationLeavesItsLogoOnTheMapWhereItWas()
	{
		// The map's point of the double hot spring, with its second slot as the scene holds it.
		Transform point = null;
		StartHumanGame(4, sceneContent: () => point = UIManager.uim.map_Panel.transform.Find("Points_Panel/Journee1_Panel/Station_13_Point/Emplacement2_Point").parent);
		RectTransform logo = point.Find("logo").GetComponent<RectTransform>();
		Vector2 before = logo.anchoredPosition;
		PlayerClass alone = MoveByTwoTaps(13);
		WaitForNextTurn();
		Assert.NotEqual(before, logo.anchoredPosition);
		for (int i = 0; i < 3; i++)
		{
			StayAtInnAndLeave(MoveByTwoTaps(14));
			WaitForNextTurn();
		}
		Assert.Same(alone, MoveByTwoTaps(14));
		Assert.Equal(before, logo.anchoredPosition);
		NoErrorLogged();
	}

	[Fact]
	public void ADayEndsWhenEveryTravellerIsAtTheInnAndTheNextDayStarts()
	{
		StartHumanGame(3);
		int meals = GameManager.gm.repas.Count;
		List<PlayerClass> arrivals = new List<PlayerClass>();
		for (int i = 0; i < 3; i++)
		{
			arrivals.Add(MoveByTwoTaps(14));
			StayAtInnAndLeave(arrivals[i]);
			if (i == 0)
			{
				// The first to arrive draws one meal more than the players; they stay for the others.
				Assert.Equal(4, GameManager.gm.savedRepas.Count);
			}
			if (i < 2)
			{
				WaitForNextTurn();
				Assert.Equal(1, PlayerManager.pmscript.idJourney);
			}
		}

		Assert.True(EngineHost.RunUntil(() => PlayerManager.pmscript.idJourney == 2, 5f));
		WaitForNextTurn();
		// The last to arrive at the inn leaves it first; the arrival order is the new day's order.
		Assert.Same(arrivals[2], Current());
		Assert.Equal(new[] { 1, 2, 3 }, new[] { arrivals[0].ordre, arrivals[1].ordre, arrivals[2].ordre });
		// The last arrival put the meals back under the pile.
		Assert.Empty(GameManager.gm.savedRepas);
		Assert.Equal(meals, GameManager.gm.repas.Count);
		Assert.True(MainScene.Station(15).GetComponent<SphereCollider>().enabled);
		Assert.False(MainScene.Station(5).GetComponent<SphereCollider>().enabled);

		PlayerClass mover = MoveByTwoTaps(16);
		Assert.Same(MainScene.Station(16), mover.stationActuelle);
		NoErrorLogged();
	}

	[Fact]
	public void TheLastInnEndsTheGameAndShowsTheAchievements()
	{
		StartHumanGame(3);
		for (int day = 1; day <= 4; day++)
		{
			Assert.Equal(day, PlayerManager.pmscript.idJourney);
			for (int i = 0; i < 3; i++)
			{
				PlayerClass p = MoveByTwoTaps(MainScene.Relais[day]);
				StayAtInnAndLeave(p);
				if (day < 4 || i < 2)
				{
					WaitForNextTurn();
				}
			}
		}
		Assert.True(EngineHost.RunUntil(() => GameManager.gm.isGameOver, 5f));
		Assert.True(UIManager.uim.achievements_Panel.activeSelf);
		foreach (GameObject p in PlayerManager.pmscript.players)
		{
			Assert.Same(MainScene.Station(54), p.GetComponent<PlayerClass>().stationActuelle);
		}
		NoErrorLogged();
	}

	[Fact]
	public void TheReversedRouteMirrorsTheStationIds()
	{
		StartHumanGame(3, reversedRoute: true);
		List<GameObject> stations = PlateauManager.pm.stations;
		Assert.Equal(40, stations[14].GetComponent<StationClass>().id);
		Assert.Equal("Station_40", stations[14].name);
		// The road starts from the other end: the old last inn is inn 0 of day 1.
		Assert.Equal(0, stations[54].GetComponent<StationClass>().id);
		Assert.Equal("Journee1_TokyoAido", stations[54].transform.parent.name);
		foreach (GameObject p in PlayerManager.pmscript.players)
		{
			Assert.Same(stations[54], p.GetComponent<PlayerClass>().stationActuelle);
		}

		// Day 1 ends at the inn that is now 13: station 14 lies past it.
		PlayerClass mover = MoveByTwoTaps(14);
		EngineHost.RunSeconds(2f);
		Assert.Same(stations[54], mover.stationActuelle);
		MoveByTwoTaps(13);
		Assert.Same(stations[41], mover.stationActuelle);
		Assert.Equal(StationClass.Stations.Relais, stations[41].GetComponent<StationClass>().type);
		NoErrorLogged();
	}

	[Fact]
	public void TheOfflineClockTicksOnceTheGameIsLaunched()
	{
		MainScene.SetLocalGamePrefs(2, 0);
		MainScene.Build();
		EngineHost.RunFrames(1);
		UIManager.uim.ValiderChoixPersonnage(0);
		UIManager.uim.ValiderChoixPersonnage(0);
		EngineHost.RunSeconds(2f);
		Assert.Equal(0, TimerScript.tm.secondes);

		UIManager.uim.LancerPartie();
		Assert.True(EngineHost.RunUntil(() => GameManager.gm.gameLaunched, 5f));
		EngineHost.RunSeconds(3.5f);
		Assert.Equal(3, TimerScript.tm.secondes);
		Assert.Equal("0:03", TimerScript.tm.timerText.text);
		NoErrorLogged();
	}
}
