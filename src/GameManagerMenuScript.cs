using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu scene's manager: the connection to the Photon server and its lobby, the lobby's
/// counts, the start of an online game, and the panels of the local-network connection.
/// </summary>
public class GameManagerMenuScript : MonoBehaviour
{
	public static GameManagerMenuScript gm;

	public string gameVersion = "1.0";
	// One avatar index per entry of PhotonNetwork.Friends, in the same order.
	public int[] friendListAvatars = new int[0];

	public GameObject succeedConnection_Panel;
	public GameObject errorConnection_Panel;
	public GameObject loadingConnection_Panel;

	void Awake()
	{
		gm = this;
	}

	public void ConnectToPhotonAndLobby()
	{
		if (!PhotonNetwork.connected)
		{
			// Friends find the player, and the room it makes, by its name.
			PhotonNetwork.playerName = PlayerPrefs.GetString("PlayerName");
			PhotonNetwork.ConnectUsingSettings(gameVersion);
		}
		else if (!PhotonNetwork.insideLobby && !PhotonNetwork.inRoom)
		{
			PhotonNetwork.JoinLobby();
		}
	}

	public int HowManyPlayersConnected()
	{
		return PhotonNetwork.countOfPlayers;
	}

	public int HowManyRoomsRunning()
	{
		return PhotonNetwork.countOfRooms;
	}

	/// <summary>
	/// Joins the room stored in "FriendRoom" when "isJoining" is set, else makes a room named after
	/// the player for "nbJoueurs" players; the game starts once in the room (OnJoinedRoom).
	/// </summary>
	public void LaunchMultiOnlineGame()
	{
		if (PlayerPrefs.GetInt("isJoining") == 1)
		{
			PhotonNetwork.JoinRoom(PlayerPrefs.GetString("FriendRoom"));
		}
		else
		{
			RoomOptions roomOptions = new RoomOptions();
			roomOptions.MaxPlayers = (byte)PlayerPrefs.GetInt("nbJoueurs");
			PhotonNetwork.CreateRoom(PhotonNetwork.playerName, roomOptions, TypedLobby.Default);
		}
	}

	// Photon: in the room, the online game starts in the main scene.
	void OnJoinedRoom()
	{
		SceneManager.LoadScene("main");
	}

	public void ShowSucceedConnectionPanel()
	{
		loadingConnection_Panel.SetActive(false);
		errorConnection_Panel.SetActive(false);
		succeedConnection_Panel.SetActive(true);
	}

	public void ShowErrorConnectionPanel()
	{
		loadingConnection_Panel.SetActive(false);
		succeedConnection_Panel.SetActive(false);
		errorConnection_Panel.SetActive(true);
	}

	public void ShowLoadingConnectionPanel()
	{
		succeedConnection_Panel.SetActive(false);
		errorConnection_Panel.SetActive(false);
		loadingConnection_Panel.SetActive(true);
	}
}
