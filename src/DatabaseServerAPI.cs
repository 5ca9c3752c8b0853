using System;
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
		throw new NotImplementedException("Issue 9 (online play over the Photon stand-in): AddFriend keeps the friend and asks Photon for the friend list.");
	}

	public void DeleteFriend(string name)
	{
		throw new NotImplementedException("Issue 9 (online play over the Photon stand-in): DeleteFriend removes the friend and asks Photon for the friend list.");
	}

	public void GetFriendlist()
	{
		throw new NotImplementedException("Issue 9 (online play over the Photon stand-in): GetFriendlist asks Photon for the friends' states and fills GameManagerMenuScript.friendListAvatars.");
	}
}
