using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The online game in the example's main scene: its start from the room, the RPCs of the other
// devices applied on this one, and the turn timer.
public class OnlineGameTests : GameScene
{
	static void Connect(string playerName)
	{
		PhotonNetwork.playerName = playerName;
		PhotonNetwork.ConnectUsingSettings("1.0");
		EngineHost.RunFrames(1);
	}

	// The main scene of an online game for two, loaded once the device is in the room; its first
	// frame starts the game.
	static void BuildOnlineScene()
	{
		MainScene.SetLocalGamePrefs(2, 0);
		PlayerPrefs.SetInt("isOnline", 1);
		MainScene.Build();
		// The turn's time, as the Inspector sets it.
		GameManager.gm.minuteTimer = 0;
		GameManager.gm.secondeTimer = 20;
		EngineHost.RunFrames(1);
	}

	// The master's device, Hana, made a room of that size and waits in the main scene.
	static void BuildMasterScene(byte maxPlayers)
	{
		Connect("Hana");
		PhotonNetwork.CreateRoom("Hana", new RoomOptions { MaxPlayers = maxPlayers }, TypedLobby.Default);
		EngineHost.RunFrames(1);
		BuildOnlineScene();
	}

	// This device, Aki, joins Hana's room for two and loads the main scene; afterDevice: the
	// engine and the server's state of the device played before are gone first.
	static void BuildOtherDeviceScene(bool afterDevice)
	{
		if (afterDevice)
		{
			EngineHost.Reset();
			iTween.Stop();
			PhotonNetwork.ResetForTest();
		}
		Connect("Aki");
		PhotonNetwork.AddRoomForTest("Hana", 1, 2);
		PhotonNetwork.JoinRoom("Hana");
		EngineHost.RunFrames(1);
		BuildOnlineScene();
	}

	static PhotonNetwork.SentRpc Sent(string methodName)
	{
		return PhotonNetwork.sentRpcs.FindLast(r => r.methodName == methodName);
	}

	static int[] Ids(List<CardClass> pile)
	{
		return pile.ConvertAll(c => c.id).ToArray();
	}

	// The Crossroads decks, each as its cards' names and ids in order.
	static List<string> CrossroadsDecks()
	{
		GameManager gm = GameManager.gm;
		return new List<List<CardClass>> { gm.calligraphies, gm.souvenirslegendaires, gm.amulets, gm.cerisier, gm.bathouses }
			.ConvertAll(pile => string.Join(", ", pile.ConvertAll(c => c.nom + " " + c.id)));
	}

	// This device joins the room of the master, Hana, as the second player. The master deals
	// (seats in their order at the first inn; Kinko, Kita to Hana, Chuubei, Umegae here), Hana
	// takes Kinko, this device's player Umegae, and the master starts the first day.
	static void StartAsSecondDevice(int[] placement)
	{
		BuildOtherDeviceScene(false);
		PhotonView master = GameManager.gm.photonView;
		master.ReceiveRpcForTest("NouvellePartieEnLigne", placement, new[] { "Kinko", "Kita", "Chuubei", "Umegae" });
		UIManager.uim.ValiderChoixPersonnage(1);
		master.ReceiveRpcForTest("ChoisirVoyageurEnLigne", 1, "Kinko");
		Assert.False(UIManager.uim.sceneChoixPersonnage.activeSelf);
		master.ReceiveRpcForTest("LancerJournee");
		Assert.True(EngineHost.RunUntil(() => !CameraNewControlsScript.ccs.isScripted, 10f));
		Assert.Equal(CharacterClass.CharacterName.Umegae, MainScene.Player(2).personnage.nom);
		Assert.Equal(CharacterClass.CharacterName.Kinko, MainScene.Player(1).personnage.nom);
	}

	[Fact]
	public void TheMasterDealsOnceTheRoomIsFullAndTheOtherDeviceSetsUpTheSameGame()
	{
		BuildMasterScene(2);
		Assert.Empty(PlayerManager.pmscript.players);
		PhotonNetwork.ConnectRemotePlayerForTest("Aki");
		EngineHost.RunFrames(1);

		Assert.False(PhotonNetwork.room.IsOpen);
		Assert.Equal(1, GameManager.gm.yourPlayerIdOnNetwork);
		Assert.Equal(3, PlayerManager.pmscript.players.Count);
		Assert.True(MainScene.Player(3).isNeutre);
		Assert.Equal(1, MainScene.Player(3).online_id);
		string[] dealt = (string[])Sent("NouvellePartieEnLigne").parameters[1];
		Assert.Equal(4, new HashSet<string>(dealt).Count);
		Assert.Equal(new[] { dealt[0], dealt[1] }, UIManager.uim.saveCharacter.ConvertAll(c => c.nom.ToString()));
		PhotonNetwork.SentRpc decks = Sent("SetCardsDecks");
		Assert.Equal(PhotonTargets.Others, decks.target);
		int[] souvenirs = Ids(GameManager.gm.souvenirs);
		int[] repas = Ids(GameManager.gm.repas);
		int[] ordres = PlayerManager.pmscript.players.ConvertAll(p => p.GetComponent<PlayerClass>().ordre).ToArray();
		object[][] messages = { decks.parameters, Sent("NouvellePartieEnLigne").parameters };

		// The other device, in the same room, gets the master's messages.
		BuildOtherDeviceScene(true);
		Assert.Empty(PlayerManager.pmscript.players);
		GameManager.gm.photonView.ReceiveRpcForTest("SetCardsDecks", messages[0]);
		GameManager.gm.photonView.ReceiveRpcForTest("NouvellePartieEnLigne", messages[1]);

		Assert.Equal(2, GameManager.gm.yourPlayerIdOnNetwork);
		Assert.Equal(souvenirs, Ids(GameManager.gm.souvenirs));
		Assert.Equal(repas, Ids(GameManager.gm.repas));
		Assert.Equal(ordres, PlayerManager.pmscript.players.ConvertAll(p => p.GetComponent<PlayerClass>().ordre).ToArray());
		Assert.Equal(1, MainScene.Player(3).online_id);
		Assert.Equal(new[] { dealt[2], dealt[3] }, UIManager.uim.saveCharacter.ConvertAll(c => c.nom.ToString()));
		Assert.True(UIManager.uim.sceneChoixPersonnage.activeSelf);
		NoErrorLogged();
	}

	[Fact]
	public void AMoveFromTheOtherDeviceIsReplayedWithoutItsSceneItsCoinsForcedAndItsEndOfTurnPassesTheTurnHere()
	{
		// Hana was placed last at the inn: she moves first.
		StartAsSecondDevice(new[] { 3, 2, 1 });
		PlayerClass hana = MainScene.Player(1);
		PlayerClass aki = MainScene.Player(2);
		Assert.Same(hana, Current());
		Assert.False(GameManager.gm.isMyTurn);
		Assert.False(TimerScript.tm.startTurnTimer);

		PhotonView players = PlayerManager.pmscript.photonView;
		players.ReceiveRpcForTest("DeplacerJoueurSurStation_Online", 5);
		Assert.Same(MainScene.Station(5), hana.stationActuelle);
		Assert.Contains(hana.gameObject, MainScene.Station(5).GetComponent<StationClass>().occupants);
		Assert.DoesNotContain(hana.gameObject, MainScene.Station(0).GetComponent<StationClass>().occupants);
		Assert.True(EngineHost.RunUntil(() => !hana.isMoving, 5f));
		Assert.Equal(MainScene.Station(5).transform.position, hana.transform.position);

		// Her encounter plays on her device: this one stays on the board.
		EngineHost.RunSeconds(2f);
		Assert.False(CameraNewControlsScript.ccs.sceneRencontre.activeSelf);
		Assert.True(UIManager.uim.map_Panel.GetComponent<Animator>().GetBool("isShow"));
		Assert.False(TimerScript.tm.startTurnTimer);
		players.ReceiveRpcForTest("ForcedSetPlayerCoins", 1, 9);
		Assert.Equal(9, hana.piece);

		// A turn of a whole minute, as the Inspector may set it, counts down from 0:59.
		GameManager.gm.minuteTimer = 1;
		GameManager.gm.secondeTimer = 0;
		GameManager.gm.photonView.ReceiveRpcForTest("SendFinDeTourToPlayers");
		Assert.Same(aki, Current());
		Assert.True(GameManager.gm.isMyTurn);
		Assert.True(TimerScript.tm.startTurnTimer);
		Assert.True(EngineHost.RunUntil(() => TimerScript.tm.timerText.text == "0:59", 1.5f));
		Assert.True(EngineHost.RunUntil(() => !CameraNewControlsScript.ccs.isScripted, 5f));
		MainScene.Tap(MainScene.Station(1));
		MainScene.Tap(MainScene.Station(1));
		Assert.Same(MainScene.Station(1), aki.stationActuelle);
		NoErrorLogged();
	}

	[Fact]
	public void WithoutTheExpansionARoomOfFiveIsDealtNeitherKitaNorMiyatakaAndEachPlayerATravellerOfHisOwn()
	{
		BuildMasterScene(5);
		foreach (string name in new[] { "Aki", "Jun", "Mei", "Sora" })
		{
			PhotonNetwork.ConnectRemotePlayerForTest(name);
		}
		EngineHost.RunFrames(1);

		string[] dealt = (string[])Sent("NouvellePartieEnLigne").parameters[1];
		Assert.Equal(10, dealt.Length);
		Assert.DoesNotContain("Kita", dealt);
		Assert.DoesNotContain("Miyataka", dealt);
		List<string> firsts = new List<string>();
		for (int i = 0; i < 10; i += 2)
		{
			firsts.Add(dealt[i]);
		}
		Assert.Equal(5, new HashSet<string>(firsts).Count);
		Assert.Equal(8, new HashSet<string>(dealt).Count);
		NoErrorLogged();
	}

	[Fact]
	public void TheInnsSavedMealsFollowTheOtherDevice()
	{
		StartAsSecondDevice(new[] { 3, 2, 1 });
		GameManager.gm.photonView.ReceiveRpcForTest("UpdateRepasCards", new[] { 7, 2 });
		Assert.Equal(new[] { 7, 2 }, Ids(GameManager.gm.savedRepas));
		Assert.All(GameManager.gm.savedRepas, c => Assert.Equal(CardClass.Categories.Relais, c.categorie));

		GameManager.gm.photonView.ReceiveRpcForTest("ResetSavedRepasCards");
		Assert.Empty(GameManager.gm.savedRepas);
		NoErrorLogged();
	}

	[Fact]
	public void TheTurnTimerRunsOutInAnOpenShopWhichClosesAndTheTurnPasses()
	{
		// This device's traveller was placed last: it moves first.
		StartAsSecondDevice(new[] { 3, 1, 2 });
		PlayerClass aki = MainScene.Player(2);
		Assert.Same(aki, Current());
		Assert.True(GameManager.gm.isMyTurn);
		GameObject shop = MainScene.Station(1);
		MainScene.Tap(shop);
		MainScene.Tap(shop);
		Assert.Equal(new object[] { 1 }, Sent("DeplacerJoueurSurStation_Online").parameters);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneShop.activeSelf, 5f));

		// The shop restarts the clock; its last seconds are red.
		TimerScript timer = TimerScript.tm;
		Assert.True(EngineHost.RunUntil(() => timer.timerText.text == "0:10", 12f));
		Assert.NotEqual(Color.red, timer.timerText.color);
		Assert.True(EngineHost.RunUntil(() => timer.timerText.text == "0:09", 2f));
		Assert.Equal(Color.red, timer.timerText.color);

		// At zero the shop closes, the decks go to the other device and the turn passes.
		Assert.True(EngineHost.RunUntil(() => Current() != aki, 12f));
		Assert.False(CameraNewControlsScript.ccs.sceneShop.activeSelf);
		Assert.Same(MainScene.Player(1), Current());
		Assert.False(GameManager.gm.isMyTurn);
		Assert.Equal("0:00", timer.timerText.text);
		Assert.NotEqual(Color.red, timer.timerText.color);
		Assert.Equal(PhotonTargets.Others, Sent("SetCardsDecks").target);
		// The master is told at once, the others when the shop has closed.
		Assert.Equal(new[] { PhotonTargets.MasterClient, PhotonTargets.Others },
			PhotonNetwork.sentRpcs.FindAll(r => r.methodName == "SendFinDeTourToPlayers").ConvertAll(r => r.target));
		Assert.True(PhotonNetwork.inRoom);
		Assert.False(GameManager.gm.isKicked);
		NoErrorLogged();
	}

	[Fact]
	public void TheTravellerWhoDoesNotMoveBeforeTheTimerRunsOutLeavesTheRoom()
	{
		StartAsSecondDevice(new[] { 3, 1, 2 });
		PlayerClass aki = MainScene.Player(2);
		Assert.Same(aki, Current());
		Room room = PhotonNetwork.room;

		Assert.True(EngineHost.RunUntil(() => GameManager.gm.isKicked, 25f));
		EngineHost.RunFrames(1);
		Assert.False(PhotonNetwork.inRoom);
		Assert.Equal(1, room.PlayerCount);
		Assert.Same(MainScene.Station(0), aki.stationActuelle);
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		NoErrorLogged();
	}

	[Fact]
	public void WithCrossroadsTheMasterShufflesTheCrossroadsDecksAndTheOtherDeviceDrawsTheSame()
	{
		BuildMasterScene(2);
		BuyAndTurnOnCrossroads();
		List<string> dealt = CrossroadsDecks();
		PhotonNetwork.ConnectRemotePlayerForTest("Aki");
		EngineHost.RunFrames(1);
		List<string> shuffled = CrossroadsDecks();
		Assert.NotEqual(dealt, shuffled);
		object[] decks = Sent("SetCardsDecks").parameters;

		// The other device, its decks as dealt, gets the master's order.
		BuildOtherDeviceScene(true);
		Assert.Equal(dealt, CrossroadsDecks());
		GameManager.gm.photonView.ReceiveRpcForTest("SetCardsDecks", decks);
		Assert.Equal(shuffled, CrossroadsDecks());
		NoErrorLogged();
	}

	[Fact]
	public void TheTurnTimerRunsOutAtTheInnWhichClosesAndTheOtherDevicesAreToldOnce()
	{
		StartAsSecondDevice(new[] { 3, 1, 2 });
		PlayerClass aki = MoveByTwoTaps(14);
		CameraNewControlsScript ccs = CameraNewControlsScript.ccs;
		Assert.True(EngineHost.RunUntil(() => ccs.cameraRelais.GetComponent<Camera>().enabled, 5f));
		Assert.True(EngineHost.RunUntil(() => Current() != aki, 25f));
		// The inn's camera hands back to the board's.
		EngineHost.RunSeconds(2f);
		Assert.False(ccs.cameraRelais.GetComponent<Camera>().enabled);
		Assert.True(ccs.GetComponent<Camera>().enabled);
		Assert.Equal(new[] { PhotonTargets.Others },
			PhotonNetwork.sentRpcs.FindAll(r => r.methodName == "SendFinDeTourToPlayers").ConvertAll(r => r.target));
		NoErrorLogged();
	}

	// This device's traveller, Aki, has the first turn and stops at the panorama; its view opens.
	static PlayerClass StopAtThePanorama()
	{
		StartAsSecondDevice(new[] { 3, 1, 2 });
		GameObject panorama = MainScene.Station(3);
		MainScene.Tap(panorama);
		MainScene.Tap(panorama);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.scenePanoramas.activeSelf, 5f));
		return MainScene.Player(2);
	}

	[Fact]
	public void TheTurnTimerRunsOutAtAPanoramaWhichClosesAndTheTurnPasses()
	{
		PlayerClass aki = StopAtThePanorama();
		Assert.True(EngineHost.RunUntil(() => Current() != aki, 25f));
		Assert.False(CameraNewControlsScript.ccs.scenePanoramas.activeSelf);
		Assert.Same(MainScene.Player(1), Current());
		Assert.False(GameManager.gm.isKicked);
		NoErrorLogged();
	}

	[Fact]
	public void LeavingAPanoramaTellsTheOtherDevicesThatTheTurnEnded()
	{
		PlayerClass aki = StopAtThePanorama();
		LeavePanorama();
		Assert.True(EngineHost.RunUntil(() => Current() != aki, 5f));
		Assert.Equal(new[] { PhotonTargets.Others },
			PhotonNetwork.sentRpcs.FindAll(r => r.methodName == "SendFinDeTourToPlayers").ConvertAll(r => r.target));
		NoErrorLogged();
	}

	[Fact]
	public void TheTravellerOfADeviceThatLeftIsPlayedFromTheNewMastersDevice()
	{
		// Hana, the master, has the turn and leaves the room before moving: this device becomes
		// the master and plays her traveller, and the neutral one, as the neutral traveller.
		StartAsSecondDevice(new[] { 3, 2, 1 });
		PlayerClass hana = MainScene.Player(1);
		Assert.Same(hana, Current());
		PhotonNetwork.DisconnectRemotePlayerForTest(Array.Find(PhotonNetwork.playerList, p => p.NickName == "Hana"));
		EngineHost.RunFrames(1);
		Assert.True(PhotonNetwork.isMasterClient);
		Assert.True(hana.isNeutre);
		Assert.Equal(2, hana.online_id);
		Assert.Equal(2, MainScene.Player(3).online_id);
		Assert.True(GameManager.gm.isMyTurn);
		Assert.True(TimerScript.tm.startTurnTimer);

		// Her traveller only moves; its arrival passes the turn.
		GameObject shop = MainScene.Station(1);
		MainScene.Tap(shop);
		MainScene.Tap(shop);
		Assert.Same(shop, hana.stationActuelle);
		Assert.Equal(new object[] { 1 }, Sent("DeplacerJoueurSurStation_Online").parameters);
		Assert.True(EngineHost.RunUntil(() => Current() != hana, 5f));
		Assert.False(CameraNewControlsScript.ccs.sceneShop.activeSelf);
		NoErrorLogged();
	}
}
