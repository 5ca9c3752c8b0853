using System;
using UnityEngine;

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

	public void LaunchMultiOnlineGame()
	{
		throw new NotImplementedException("Issue 9 (online play over the Photon stand-in): LaunchMultiOnlineGame joins or makes the room and starts the online game.");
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
