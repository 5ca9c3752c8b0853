// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. The settings of a room to create, and the lobby.
public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsOpen = true;
	public bool IsVisible = true;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}
