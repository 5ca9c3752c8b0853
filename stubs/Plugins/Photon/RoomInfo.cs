// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. A room of the server's list, and the room this client is in.
using System.Collections.Generic;

public class RoomInfo
{
	protected string name;
	protected byte maxPlayers;
	protected bool isOpen = true;
	protected bool isVisible = true;
	// Everyone in the room, this client included once it has joined.
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal PhotonPlayer masterClient;
	internal int lastActorId;

	internal RoomInfo(string roomName, byte maxPlayersInRoom, bool open, bool visible)
	{
		name = roomName;
		maxPlayers = maxPlayersInRoom;
		isOpen = open;
		isVisible = visible;
	}

	public string Name { get { return name; } }
	public bool IsOpen { get { return isOpen; } }
	public bool IsVisible { get { return isVisible; } }
	public int PlayerCount { get { return players.Count; } }
	// 0 means no limit.
	public byte MaxPlayers { get { return maxPlayers; } }

	internal bool IsFull
	{
		get { return maxPlayers > 0 && players.Count >= maxPlayers; }
	}

	internal PhotonPlayer AddPlayer(PhotonPlayer player)
	{
		lastActorId++;
		player.ID = lastActorId;
		players.Add(player);
		if (masterClient == null) masterClient = player;
		return player;
	}

	// Removes a player; when it was the master, the player with the lowest actor number takes over.
	// Returns true when the master changed to another player.
	internal bool RemovePlayer(PhotonPlayer player)
	{
		players.Remove(player);
		if (masterClient != player) return false;
		masterClient = null;
		foreach (PhotonPlayer p in players)
		{
			if (masterClient == null || p.ID < masterClient.ID) masterClient = p;
		}
		return masterClient != null;
	}

	public override string ToString()
	{
		return "Room '" + name + "' " + players.Count + "/" + maxPlayers + (isOpen ? " open" : " closed");
	}
}

public class Room : RoomInfo
{
	internal Room(string roomName, byte maxPlayersInRoom, bool open, bool visible)
		: base(roomName, maxPlayersInRoom, open, visible)
	{
	}

	public new bool IsOpen
	{
		get { return isOpen; }
		set { isOpen = value; }
	}

	public new bool IsVisible
	{
		get { return isVisible; }
		set { isVisible = value; }
	}
}
