using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's friends as the game's server keeps them; each change ends in a Photon friend
/// request, whose answer reaches FriendListManager.OnUpdatedFriendList.
/// </summary>
public class DatabaseServerAPI : MonoBehaviour
{
	public static DatabaseServerAPI api;

	public Sprite[] avatars;

	void Awake()
	{
		api = this;
	}

	public void AddFriend(string name)
	{
		List<string> friends = LoadFriends();
		if (!friends.Contains(name))
		{
			friends.Add(name);
			SaveFriends(friends);
		}
		GetFriendlist();
	}

	public void DeleteFriend(string name)
	{
		List<string> friends = LoadFriends();
		friends.Remove(name);
		SaveFriends(friends);
		GetFriendlist();
	}

	// Asks Photon for the friends' states, in the order kept. Their avatars are kept by the game's
	// server, which is not here: each friend shows the first avatar.
	public void GetFriendlist()
	{
		string[] friends = LoadFriends().ToArray();
		GameManagerMenuScript.gm.friendListAvatars = new int[friends.Length];
		PhotonNetwork.FindFriends(friends);
	}

	// The friend names, one a line, in PlayerPrefs "FriendList".
	List<string> LoadFriends()
	{
		string stored = PlayerPrefs.GetString("FriendList");
		if (stored == string.Empty)
		{
			return new List<string>();
		}
		return new List<string>(stored.Split('\n'));
	}

	void SaveFriends(List<string> friends)
	{
		PlayerPrefs.SetString("FriendList", string.Join("\n", friends));
		PlayerPrefs.Save();
	}
}
