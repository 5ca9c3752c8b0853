// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. A player of a room.
public class PhotonPlayer
{
	// The actor number in the room (-1 outside a room for the local player).
	public int ID;
	public string NickName;
	public readonly bool IsLocal;

	public PhotonPlayer(bool isLocal, int id, string nickName)
	{
		IsLocal = isLocal;
		ID = id;
		NickName = nickName;
	}

	public bool IsMasterClient
	{
		get { return PhotonNetwork.room != null && PhotonNetwork.room.masterClient == this; }
	}

	public override string ToString()
	{
		return "#" + ID + " '" + NickName + "'";
	}
}
