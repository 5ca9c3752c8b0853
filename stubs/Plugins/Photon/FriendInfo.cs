// Stand-in for the Photon PUN plug-in (the game's server): plain, in this process. A friend's state, as FindFriends answers it.
public class FriendInfo
{
	public string Name { get; internal set; }
	public bool IsOnline { get; internal set; }
	public string Room { get; internal set; }

	public bool IsInRoom
	{
		get { return IsOnline && !string.IsNullOrEmpty(Room); }
	}
}
