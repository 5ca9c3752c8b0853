using UnityEngine;

/// <summary>
/// Stores the menu's choices in PlayerPrefs, where the game reads them, and keeps a copy of each
/// in its fields.
/// </summary>
public class PlayerPrefsScript : MonoBehaviour
{
	public static PlayerPrefsScript pps;

	public int _nbIA;
	public int _isJoining;
	public int _isJoiningFriend;
	public int _isOnline;
	public string _friendRoom;
	public int _accountAvatar;
	public int _playWithCrossroads;
	// The store's purchaser of the menu scene, which knows whether the expansion is bought.
	public CompleteProject.Purchaser purchaser;

	void Awake()
	{
		pps = this;
		_nbIA = PlayerPrefs.GetInt("nbIA");
		_isJoining = PlayerPrefs.GetInt("isJoining");
		_isJoiningFriend = PlayerPrefs.GetInt("isJoiningFriend");
		_isOnline = PlayerPrefs.GetInt("isOnline");
		_friendRoom = PlayerPrefs.GetString("FriendRoom");
		_accountAvatar = PlayerPrefs.GetInt("AccountAvatar");
		_playWithCrossroads = PlayerPrefs.GetInt("PlayWithCrossroads");
	}

	public void Set_nbIA(int nb)
	{
		_nbIA = nb;
		PlayerPrefs.SetInt("nbIA", nb);
	}

	public void Set_isJoining(int value)
	{
		_isJoining = value;
		PlayerPrefs.SetInt("isJoining", value);
	}

	public void Set_isJoiningFriend(int value)
	{
		_isJoiningFriend = value;
		PlayerPrefs.SetInt("isJoiningFriend", value);
	}

	public void Set_isOnline(int value)
	{
		_isOnline = value;
		PlayerPrefs.SetInt("isOnline", value);
	}

	public void Set_FriendRoom(string roomName)
	{
		_friendRoom = roomName;
		PlayerPrefs.SetString("FriendRoom", roomName);
	}

	public void Set_AccountAvatar(int id)
	{
		_accountAvatar = id;
		PlayerPrefs.SetInt("AccountAvatar", id);
	}

	/// <summary>
	/// The menu's Crossroads switch. Crossroads is bought in the app: it is turned on only when the
	/// store says the expansion is bought; otherwise it stays off.
	/// </summary>
	public void Set_PlayWithCrossroads(int value)
	{
		if (value == 1 && !purchaser.CheckPurchase(CompleteProject.Purchaser.kCrossroadsExpansionNonConsumable))
		{
			value = 0;
		}
		_playWithCrossroads = value;
		PlayerPrefs.SetInt("PlayWithCrossroads", value);
	}
}
