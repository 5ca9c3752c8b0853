/*
 * Tests drive the menu scene's online scripts inside the engine host: each test builds the menu
 * manager object with MakeMenu, adds the panel it checks, advances frames or engine seconds
 * through EngineHost, and asserts on the texts, slots and PhotonNetwork state the scripts leave
 * behind. MakePanel, MakeSlot and Slots work as one pipeline: a panel is configured as in the
 * Inspector and handed an inactive slot template, and the copies it lays out under its content
 * path are read back keyed by one child's text. ConnectMenu goes through the static
 * GameManagerMenuScript.gm, so a test creates the menu before calling it. The Photon test hooks
 * (AddRoomForTest, SetFriendStateForTest) set the lobby and friend data the scripts then report.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu's online side: the lobby's counts, the room list, friends, and the local-network game.
public class OnlineMenuTests : EngineScene
{
	// The menu scene's managers on one object, their panels scene placeholders.
	static GameManagerMenuScript MakeMenu()
	{
		// The name is stored before the components are added, and the lobby test later expects
		// PhotonNetwork.playerName to come out as "Aki".
		PlayerPrefs.SetString("PlayerName", "Aki");
		GameObject go = new GameObject("GameManagerMenu");
		GameManagerMenuScript menu = go.AddComponent<GameManagerMenuScript>();
		go.AddComponent<PlayerPrefsScript>();
		go.AddComponent<DatabaseServerAPI>().avatars = new Sprite[] { NewSprite() };
		EngineHost.MakePlaceholder(go);
		return menu;
	}

	static Sprite NewSprite()
	{
		// Each call returns a new sprite object, so the friends test can use Assert.Same to tell
		// the online sprite from the offline one even though both are built alike.
		return Sprite.Create(null, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
	}

	// A list panel of the scene with its script, set as in the Inspector.
	static T MakePanel<T>(string name, System.Action<T> inspector) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		T script = go.AddComponent<T>();
		inspector(script);
		EngineHost.MakePlaceholder(go);
		return script;
	}

	// A slot prefab holding these texts and images, kept off the scene.
	static GameObject MakeSlot(string[] texts, string[] images)
	{
		GameObject slot = new GameObject("Slot");
		// The template is inactive before its children are added, so it never shows; the lists'
		// copies are found under the names "Room" or "Friend", never "Slot".
		slot.SetActive(false);
		foreach (string t in texts) Make<Text>(t, slot.transform);
		foreach (string i in images) Make<Image>(i, slot.transform);
		return slot;
	}

	// The live slots a list shows, by the text of the named child.
	static Dictionary<string, GameObject> Slots(MonoBehaviour list, string content, string slotName, string textName)
	{
		Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();
		// Enumerating a Transform visits its direct children only, and the content path has to
		// exist under the panel, because foreach over a null Find result throws.
		foreach (Transform child in list.transform.Find(content))
		{
			// Unity's bool conversion is false for a destroyed object, so slots removed in the
			// last frame are skipped; two slots with the same text collapse into one entry because
			// the indexer overwrites.
			if (child && child.name == slotName) shown[child.Find(textName).GetComponent<Text>().text] = child.gameObject;
		}
		return shown;
	}

	static void ConnectMenu()
	{
		GameManagerMenuScript.gm.ConnectToPhotonAndLobby();
		// RunUntil reports whether insideLobby turned true within one second of engine time, and
		// the assert fails the test if it did not.
		Assert.True(EngineHost.RunUntil(() => PhotonNetwork.insideLobby, 1f));
	}

	[Fact]
	public void LobbyCountsAreShownAndTheMenuReconnectsWhenDisconnected()
	{
		MakeMenu();
		// Hana's room has 2 players out of 4; together with this client that makes the "3 players
		// connected." expected below.
		PhotonNetwork.AddRoomForTest("Hana", 2, 4);
		GameObject lobby = new GameObject("Lobby_Panel");
		CheckPlayersConnectedScript players = lobby.AddComponent<CheckPlayersConnectedScript>();
		players.playerConnectedText = Make<Text>("Players_Text", lobby.transform);
		CheckRoomsAvailableScript rooms = lobby.AddComponent<CheckRoomsAvailableScript>();
		rooms.roomAvailableText = Make<Text>("Rooms_Text", lobby.transform);

		Assert.True(EngineHost.RunUntil(() => players.playerConnectedText.text == "3 players connected.", 7f));
		// The room count uses the singular for one room and "rooms" from two on, as the later "2
		// rooms available" shows.
		Assert.True(EngineHost.RunUntil(() => rooms.roomAvailableText.text == "1 room available", 7f));
		Assert.Equal("Aki", PhotonNetwork.playerName);

		// Two frames after Disconnect the client must be offline, and Ken's room is added only
		// then, so "4 players" (2 + 1 + this client) can only appear once the menu has reconnected
		// by itself.
		PhotonNetwork.Disconnect();
		EngineHost.RunFrames(2);
		Assert.False(PhotonNetwork.connected);
		PhotonNetwork.AddRoomForTest("Ken", 1, 3);

		Assert.True(EngineHost.RunUntil(() => players.playerConnectedText.text == "4 players connected.", 7f));
		Assert.True(EngineHost.RunUntil(() => rooms.roomAvailableText.text == "2 rooms available", 7f));
		Assert.True(PhotonNetwork.connected && PhotonNetwork.insideLobby);
	}

	[Fact]
	public void AnOpenRoomIsListedRefreshedUntilPausedChosenAndJoined()
	{
		MakeMenu();
		ConnectMenu();
		PhotonNetwork.AddRoomForTest("Hana", 2, 4);
		// The trailing false makes Ken's room one that is not open, so only Hana's room may be
		// listed.
		PhotonNetwork.AddRoomForTest("Ken", 2, 4, false);
		GameObject roomSlot = MakeSlot(new[] { "NameRoom_Text", "NumberRoom_Text" }, new string[0]);
		RoomListManager list = MakePanel<RoomListManager>("RoomList_Panel", l => l.roomSlot = roomSlot);
		const string content = "RoomList_Mask/RoomList_Content";

		list.StartRefresh();
		EngineHost.RunFrames(2);
		Dictionary<string, GameObject> shown = Slots(list, content, "Room", "NameRoom_Text");
		// A room's slot is named after its room as "<name>'s room", and its count text reads
		// players/maximum, here "2/4".
		Assert.Equal(new[] { "Hana's room" }, shown.Keys);
		Assert.Equal("2/4", shown["Hana's room"].transform.Find("NumberRoom_Text").GetComponent<Text>().text);

		PhotonNetwork.AddRoomForTest("Mai", 1, 3);
		// Just over three engine seconds is enough for a refresh to pick up Mai's room, bringing
		// the list to two slots.
		EngineHost.RunSeconds(3.1f);
		Assert.Equal(2, Slots(list, content, "Room", "NameRoom_Text").Count);

		list.PauseRefresh();
		PhotonNetwork.AddRoomForTest("Jun", 1, 3);
		// Four seconds after PauseRefresh, Jun's room is still missing: a paused list does not
		// refresh.
		EngineHost.RunSeconds(4f);
		shown = Slots(list, content, "Room", "NameRoom_Text");
		Assert.Equal(2, shown.Count);

		// The room to join is chosen by its slot object, and SetText then writes the confirmation
		// question built from that slot's room name.
		list.SetCurrentJoinRoom(shown["Hana's room"]);
		Text question = Make<Text>("Question_Text");
		list.SetText(question);
		Assert.Equal("Hana's room. Do you want to join this room?", question.text);
		list.JoinRoom();
		Assert.True(EngineHost.RunUntil(() => PhotonNetwork.inRoom, 1f));
		Assert.Equal("Hana", PhotonNetwork.room.Name);
		// Three players: Hana's two plus this client, who has just joined.
		Assert.Equal(3, PhotonNetwork.room.PlayerCount);
		// Joining from the list stores isOnline = 1 and loads the "main" scene.
		Assert.Equal(1, PlayerPrefs.GetInt("isOnline"));
		Assert.Equal("main", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void FriendsAreAddedListedWithTheirStateDeletedAndJoinedInTheirRoom()
	{
		MakeMenu();
		ConnectMenu();
		PhotonNetwork.AddRoomForTest("Hana", 1, 4);
		// Hana is marked online and inside the room named "Hana", which lets the rooms panel list
		// her room and join it.
		PhotonNetwork.SetFriendStateForTest("Hana", true, "Hana");
		Sprite online = NewSprite();
		Sprite offline = NewSprite();
		GameObject friendSlot = MakeSlot(new[] { "Name_Text" }, new[] { "Avatar_Image", "Connect_Image" });
		friendSlot.AddComponent<FriendClass>();
		FriendListManager friends = MakePanel<FriendListManager>("FriendList_Panel", f =>
		{
			f.friendSlot = friendSlot;
			f.connectedSprite = online;
			f.notConnectedSprite = offline;
		});
		GameObject roomSlot = MakeSlot(new[] { "NameRoom_Text" }, new[] { "AvatarRoom_Image" });
		roomSlot.AddComponent<FriendClass>();
		// The same FriendListManager script, given a room slot and no sprites, acts as the
		// friends' rooms panel; both panels share the content path below.
		FriendListManager friendRooms = MakePanel<FriendListManager>("FriendRooms_Panel", f => f.friendSlot = roomSlot);
		const string content = "FriendList_Mask/FriendList_Content";

		foreach (string name in new[] { "Hana", "Ken" })
		{
			// AddFriend reads the name from newfriendname, which the test fills in without
			// assigning the field itself.
			friends.newfriendname.text = name;
			friends.AddFriend();
			EngineHost.RunFrames(2);
		}
		Dictionary<string, GameObject> shown = Slots(friends, content, "Friend", "Name_Text");
		Assert.Equal(new[] { "Hana", "Ken" }, shown.Keys);
		Assert.Same(online, shown["Hana"].transform.Find("Connect_Image").GetComponent<Image>().sprite);
		Assert.Same(offline, shown["Ken"].transform.Find("Connect_Image").GetComponent<Image>().sprite);
		// The panel hides its loading image once the friends are listed.
		Assert.False(friends.transform.Find("Loading_Image").gameObject.activeSelf);
		Dictionary<string, GameObject> rooms = Slots(friendRooms, content, "Friend", "NameRoom_Text");
		// An offline friend still gets a slot on the rooms panel, named "<name>'s room" without a
		// count and left inactive; an online friend's slot carries the count, here "1/4".
		Assert.True(rooms["Hana's room - 1/4"].activeSelf);
		Assert.False(rooms["Ken's room"].activeSelf);

		// The friend to delete is picked through the Text of the slot's name, and DeleteFriend
		// removes that friend.
		friends.SetFriendToDelete(shown["Ken"].transform.Find("Name_Text").GetComponent<Text>());
		friends.DeleteFriend();
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { "Hana" }, Slots(friends, content, "Friend", "Name_Text").Keys);

		rooms = Slots(friendRooms, content, "Friend", "NameRoom_Text");
		// Deleting Ken from the friends panel also removes his slot from the rooms panel.
		Assert.Equal(new[] { "Hana's room - 1/4" }, rooms.Keys);
		// Joining goes through the slot's FriendClass, which puts this client in Hana's room and
		// loads "main".
		friendRooms.JoinFriend(rooms["Hana's room - 1/4"].GetComponent<FriendClass>());
		Assert.True(EngineHost.RunUntil(() => PhotonNetwork.inRoom, 1f));
		Assert.Equal("Hana", PhotonNetwork.room.Name);
		Assert.Equal("main", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AFriendAddedWhileTheRoomsPanelWaitsToRefreshStillGetsItsRoomListed()
	{
		MakeMenu();
		ConnectMenu();
		GameObject roomSlot = MakeSlot(new[] { "NameRoom_Text" }, new[] { "AvatarRoom_Image" });
		roomSlot.AddComponent<FriendClass>();
		FriendListManager friendRooms = MakePanel<FriendListManager>("FriendRooms_Panel", f => f.friendSlot = roomSlot);
		// FindFriends starts the rooms panel's refresh; Hana is added five seconds later, while
		// the panel waits for its next pass.
		friendRooms.FindFriends();
		EngineHost.RunSeconds(5f);
		friendRooms.newfriendname.text = "Hana";
		friendRooms.AddFriend();
		EngineHost.RunFrames(2);

		PhotonNetwork.AddRoomForTest("Hana", 1, 4);
		PhotonNetwork.SetFriendStateForTest("Hana", true, "Hana");
		// Hana's room only exists after she was added, so her slot can only come from a refresh
		// that runs within these 16 seconds and includes the friend added during the wait.
		EngineHost.RunSeconds(16f);
		Assert.Contains("Hana's room - 1/4", Slots(friendRooms, "FriendList_Mask/FriendList_Content", "Friend", "NameRoom_Text").Keys);
	}

	// A rooms panel whose scene holds no arrow image: its refresh goes on past the scroll hint.
	[Fact]
	public void ARoomsPanelWithoutTheArrowImageHidesItsLoadingImageOnceAFriendsRoomIsListed()
	{
		MakeMenu();
		ConnectMenu();
		PhotonNetwork.AddRoomForTest("Hana", 1, 4);
		PhotonNetwork.SetFriendStateForTest("Hana", true, "Hana");
		GameObject panel = new GameObject("FriendRooms_Panel");
		// The panel is built by hand: the content path, a cache image and a loading image, but no
		// arrow image.
		Make<RectTransform>("FriendList_Content", Make<Transform>("FriendList_Mask", panel.transform));
		Make<Image>("Cache_Image", panel.transform);
		GameObject loading = Make<Image>("Loading_Image", panel.transform).gameObject;
		GameObject roomSlot = MakeSlot(new[] { "NameRoom_Text" }, new[] { "AvatarRoom_Image" });
		roomSlot.AddComponent<FriendClass>();
		panel.AddComponent<FriendListManager>().friendSlot = roomSlot;

		// The friend is added straight through DatabaseServerAPI.api rather than the panel's
		// AddFriend, and two frames later the panel must have listed her room and hidden its
		// loading image.
		DatabaseServerAPI.api.AddFriend("Hana");
		EngineHost.RunFrames(2);
		Assert.False(loading.activeSelf);
	}

	[Fact]
	public void ALocalNetworkServerIsHostedJoinedAndAPlayerKicked()
	{
		GameManagerMenuScript menu = MakeMenu();
		UnityRPCScript rpc = new GameObject("NetworkManager").AddComponent<UnityRPCScript>();
		UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
		// The player-count text is looked up by its path in the scene, not created by this test.
		Text count = GameObject.Find("AttenteJoueurs_Panel/NombreDeJoueurs_Text").GetComponent<Text>();

		// Joining with no server on this machine fails.
		rpc.ConnectToServer(rpc.ipadress);
		// The loading panel shows as soon as the connection is attempted; two frames later it has
		// been replaced by the error panel.
		Assert.True(menu.loadingConnection_Panel.activeSelf);
		EngineHost.RunFrames(2);
		Assert.True(menu.errorConnection_Panel.activeSelf);
		Assert.False(menu.loadingConnection_Panel.activeSelf);

		rpc.LaunchServer();
		EngineHost.RunFrames(2);
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
		// Launching the server loads the "mainlocal" scene and makes this process the server.
		Assert.Equal("mainlocal", SceneManager.GetActiveScene().name);
		ui.ShowHowManyPlayerInTheGame();
		// The count is connected players over a maximum of five; the host alone counts as one.
		Assert.Equal("Nombre de joueurs connectés: 1/5max.", count.text);

		// The joining device's connection (ConnectToServer's own call, to the address setting),
		// whose end of the line is in this process too.
		Network.Connect(rpc.ipadress, rpc.port);
		EngineHost.RunFrames(2);
		Assert.True(menu.succeedConnection_Panel.activeSelf);
		ui.ShowHowManyPlayerInTheGame();
		// The second connection, made from this same process, brings the count to 2/5.
		Assert.Equal("Nombre de joueurs connectés: 2/5max.", count.text);

		// The kicked player is found by the address it connected from; one player remains
		// afterwards.
		rpc.KickPlayer(rpc.FindPlayerByIP(rpc.ipadress), true);
		EngineHost.RunFrames(2);
		ui.ShowHowManyPlayerInTheGame();
		Assert.Equal("Nombre de joueurs connectés: 1/5max.", count.text);

		rpc.DisconnectToServer();
		// DisconnectToServer takes effect at once: the peer type is Disconnected without running
		// any frames.
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}
}
