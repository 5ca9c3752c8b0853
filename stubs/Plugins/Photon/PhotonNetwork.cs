// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. The server is a room list
// held here: the rooms this process made, and those a test adds. Operations are answered on the next frame
// (through PhotonHandler), with Photon's callbacks sent by name to every live MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public static class PhotonNetwork
{
	// An RPC sent by this client (PhotonView.RPC), recorded so a test can replay it on another view.
	public class SentRpc
	{
		public readonly PhotonView view;
		public readonly string methodName;
		public readonly PhotonTargets target;
		public readonly object[] parameters;

		public SentRpc(PhotonView view, string methodName, PhotonTargets target, object[] parameters)
		{
			this.view = view;
			this.methodName = methodName;
			this.target = target;
			this.parameters = parameters;
		}

		public override string ToString()
		{
			return methodName + "(" + string.Join(", ", Array.ConvertAll(parameters ?? new object[0], p => p == null ? "null" : p.ToString())) + ") to " + target;
		}
	}

	// Photon's error codes for the failed joins and creations.
	const short GameIdAlreadyExists = 32766;
	const short GameFull = 32765;
	const short GameClosed = 32764;
	const short NoRandomMatchFound = 32760;
	const short GameDoesNotExist = 32758;

	public static readonly List<SentRpc> sentRpcs = new List<SentRpc>();

	// The server's rooms.
	static readonly List<Room> rooms = new List<Room>();
	// Friends' states as the server knows them (only a test sets them); anyone else is offline.
	static readonly Dictionary<string, FriendInfo> friendStates = new Dictionary<string, FriendInfo>();

	static readonly PhotonPlayer localPlayer = new PhotonPlayer(true, -1, "");
	static bool isConnected;
	static bool isInLobby;
	static Room currentRoom;
	static List<FriendInfo> friends;

	public static bool connected { get { return isConnected; } }
	public static bool connectedAndReady { get { return isConnected; } }
	public static bool insideLobby { get { return isInLobby; } }
	public static bool inRoom { get { return currentRoom != null; } }
	public static Room room { get { return currentRoom; } }
	public static PhotonPlayer player { get { return localPlayer; } }

	public static string playerName
	{
		get { return localPlayer.NickName; }
		set { localPlayer.NickName = value; }
	}

	public static bool isMasterClient
	{
		get { return currentRoom != null && currentRoom.masterClient == localPlayer; }
	}

	public static PhotonPlayer[] playerList
	{
		get { return currentRoom != null ? currentRoom.players.ToArray() : new PhotonPlayer[0]; }
	}

	public static PhotonPlayer[] otherPlayers
	{
		get { return currentRoom != null ? currentRoom.players.FindAll(p => p != localPlayer).ToArray() : new PhotonPlayer[0]; }
	}

	// The answer of the last FindFriends, in the order asked; null before any.
	public static List<FriendInfo> Friends { get { return friends; } }

	// Players connected to the server: this client, and everybody in the rooms.
	public static int countOfPlayers
	{
		get
		{
			int count = isConnected ? 1 : 0;
			foreach (Room r in rooms)
			{
				foreach (PhotonPlayer p in r.players)
				{
					if (p != localPlayer) count++;
				}
			}
			return count;
		}
	}

	public static int countOfRooms { get { return rooms.Count; } }

	// Connects to the server and joins the default lobby.
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (isConnected) return false;
		PhotonHandler.Enqueue(() =>
		{
			isConnected = true;
			SendMonoMessage("OnConnectedToPhoton");
			isInLobby = true;
			SendMonoMessage("OnJoinedLobby");
		});
		return true;
	}

	public static void Disconnect()
	{
		PhotonHandler.Enqueue(() =>
		{
			if (!isConnected) return;
			if (currentRoom != null)
			{
				LeaveCurrentRoom();
				SendMonoMessage("OnLeftRoom");
			}
			isConnected = false;
			isInLobby = false;
			SendMonoMessage("OnDisconnectedFromPhoton");
		});
	}

	public static bool JoinLobby()
	{
		if (!isConnected || currentRoom != null) return false;
		PhotonHandler.Enqueue(() =>
		{
			isInLobby = true;
			SendMonoMessage("OnJoinedLobby");
		});
		return true;
	}

	// The server's visible rooms, as the lobby lists them.
	public static RoomInfo[] GetRoomList()
	{
		if (!isInLobby) return new RoomInfo[0];
		return rooms.FindAll(r => r.IsVisible).ToArray();
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!ReadyForRoomOperation("CreateRoom")) return false;
		PhotonHandler.Enqueue(() => DoCreateRoom(roomName, roomOptions));
		return true;
	}

	public static bool JoinRoom(string roomName)
	{
		if (!ReadyForRoomOperation("JoinRoom")) return false;
		PhotonHandler.Enqueue(() =>
		{
			Room target = rooms.Find(r => r.Name == roomName);
			if (target == null) SendMonoMessage("OnPhotonJoinRoomFailed", (object)new object[] { GameDoesNotExist, "Game does not exist" });
			else if (!target.IsOpen) SendMonoMessage("OnPhotonJoinRoomFailed", (object)new object[] { GameClosed, "Game closed" });
			else if (target.IsFull) SendMonoMessage("OnPhotonJoinRoomFailed", (object)new object[] { GameFull, "Game full" });
			else EnterRoom(target, false);
		});
		return true;
	}

	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!ReadyForRoomOperation("JoinOrCreateRoom")) return false;
		PhotonHandler.Enqueue(() =>
		{
			Room target = rooms.Find(r => r.Name == roomName);
			if (target == null) DoCreateRoom(roomName, roomOptions);
			else if (!target.IsOpen) SendMonoMessage("OnPhotonJoinRoomFailed", (object)new object[] { GameClosed, "Game closed" });
			else if (target.IsFull) SendMonoMessage("OnPhotonJoinRoomFailed", (object)new object[] { GameFull, "Game full" });
			else EnterRoom(target, false);
		});
		return true;
	}

	// Joins the first open, visible room that has a free place.
	public static bool JoinRandomRoom()
	{
		if (!ReadyForRoomOperation("JoinRandomRoom")) return false;
		PhotonHandler.Enqueue(() =>
		{
			Room target = rooms.Find(r => r.IsOpen && r.IsVisible && !r.IsFull);
			if (target == null) SendMonoMessage("OnPhotonRandomJoinFailed", (object)new object[] { NoRandomMatchFound, "No match found" });
			else EnterRoom(target, false);
		});
		return true;
	}

	// Leaves the room (an empty room is gone from the server) and goes back to the lobby.
	public static bool LeaveRoom(bool becomeInactive = true)
	{
		if (currentRoom == null) return false;
		PhotonHandler.Enqueue(() =>
		{
			if (currentRoom == null) return;
			LeaveCurrentRoom();
			SendMonoMessage("OnLeftRoom");
			isInLobby = true;
			SendMonoMessage("OnJoinedLobby");
		});
		return true;
	}

	// Only the master client may hand the master role to another player of the room.
	public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
	{
		if (!isMasterClient || masterClientPlayer == null || !currentRoom.players.Contains(masterClientPlayer)) return false;
		Room target = currentRoom;
		PhotonHandler.Enqueue(() =>
		{
			if (!target.players.Contains(masterClientPlayer)) return;
			target.masterClient = masterClientPlayer;
			if (target == currentRoom) SendMonoMessage("OnMasterClientSwitched", masterClientPlayer);
		});
		return true;
	}

	// Asks the server for these users' states; the answer fills Friends and calls OnUpdatedFriendList.
	public static bool FindFriends(string[] friendsToFind)
	{
		if (!isConnected || currentRoom != null || friendsToFind == null || friendsToFind.Length == 0) return false;
		string[] names = (string[])friendsToFind.Clone();
		PhotonHandler.Enqueue(() =>
		{
			List<FriendInfo> answer = new List<FriendInfo>();
			foreach (string friendName in names)
			{
				FriendInfo known;
				friendStates.TryGetValue(friendName, out known);
				answer.Add(new FriendInfo
				{
					Name = friendName,
					IsOnline = known != null && known.IsOnline,
					Room = known != null && known.IsOnline ? known.Room : ""
				});
			}
			friends = answer;
			SendMonoMessage("OnUpdatedFriendList");
		});
		return true;
	}

	// --- The test's side: what other devices would do on the server.

	// Another device's room on the server, with playerCount players in it (the first is its master).
	public static Room AddRoomForTest(string roomName, int playerCount, byte maxPlayers, bool isOpen = true)
	{
		Room added = new Room(roomName, maxPlayers, isOpen, true);
		for (int i = 0; i < playerCount; i++)
		{
			added.AddPlayer(new PhotonPlayer(false, 0, i == 0 ? roomName : ""));
		}
		rooms.Add(added);
		return added;
	}

	// A user's state as the server knows it, for FindFriends (room null or "" when not in a room).
	public static void SetFriendStateForTest(string friendName, bool isOnline, string roomName)
	{
		friendStates[friendName] = new FriendInfo { Name = friendName, IsOnline = isOnline, Room = roomName };
	}

	// Another device joins the room this client is in: OnPhotonPlayerConnected on the next frame.
	public static PhotonPlayer ConnectRemotePlayerForTest(string nickName)
	{
		if (currentRoom == null) return null;
		PhotonPlayer joined = currentRoom.AddPlayer(new PhotonPlayer(false, 0, nickName));
		Room target = currentRoom;
		PhotonHandler.Enqueue(() =>
		{
			if (target == currentRoom) SendMonoMessage("OnPhotonPlayerConnected", joined);
		});
		return joined;
	}

	// Another device leaves the room this client is in: OnPhotonPlayerDisconnected (and
	// OnMasterClientSwitched when it was the master) on the next frame.
	public static void DisconnectRemotePlayerForTest(PhotonPlayer remote)
	{
		if (currentRoom == null || remote == localPlayer || !currentRoom.players.Contains(remote)) return;
		bool masterChanged = currentRoom.RemovePlayer(remote);
		Room target = currentRoom;
		PhotonHandler.Enqueue(() =>
		{
			if (target != currentRoom) return;
			SendMonoMessage("OnPhotonPlayerDisconnected", remote);
			if (masterChanged) SendMonoMessage("OnMasterClientSwitched", target.masterClient);
		});
	}

	// Between tests: disconnected, no rooms, no friends, no recorded RPCs, nothing pending.
	public static void ResetForTest()
	{
		PhotonHandler.ClearPending();
		sentRpcs.Clear();
		rooms.Clear();
		friendStates.Clear();
		friends = null;
		currentRoom = null;
		isConnected = false;
		isInLobby = false;
		localPlayer.ID = -1;
		localPlayer.NickName = "";
	}

	// --- The server's side.

	static bool ReadyForRoomOperation(string operation)
	{
		if (isConnected && currentRoom == null) return true;
		Debug.LogWarning("PhotonNetwork." + operation + " failed: the client is not connected, or is already in a room.");
		return false;
	}

	static void DoCreateRoom(string roomName, RoomOptions roomOptions)
	{
		if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
		if (rooms.Exists(r => r.Name == roomName))
		{
			SendMonoMessage("OnPhotonCreateRoomFailed", (object)new object[] { GameIdAlreadyExists, "A game with the specified id already exists" });
			return;
		}
		if (roomOptions == null) roomOptions = new RoomOptions();
		Room created = new Room(roomName, roomOptions.MaxPlayers, roomOptions.IsOpen, roomOptions.IsVisible);
		rooms.Add(created);
		EnterRoom(created, true);
	}

	static void EnterRoom(Room target, bool created)
	{
		target.AddPlayer(localPlayer);
		currentRoom = target;
		isInLobby = false;
		if (created) SendMonoMessage("OnCreatedRoom");
		SendMonoMessage("OnJoinedRoom");
	}

	static void LeaveCurrentRoom()
	{
		currentRoom.RemovePlayer(localPlayer);
		if (currentRoom.players.Count == 0) rooms.Remove(currentRoom);
		currentRoom = null;
		localPlayer.ID = -1;
	}

	// Calls the callback by name, with these arguments, on every live MonoBehaviour that has it.
	static void SendMonoMessage(string methodName, params object[] args)
	{
		foreach (UnityEngine.MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
		{
			MethodInfo method = FindCallback(behaviour.GetType(), methodName, args.Length);
			if (method == null) continue;
			try
			{
				method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	static MethodInfo FindCallback(Type type, string methodName, int parameterCount)
	{
		for (; type != null && type != typeof(UnityEngine.MonoBehaviour); type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (method.Name == methodName && method.GetParameters().Length == parameterCount) return method;
			}
		}
		return null;
	}
}
