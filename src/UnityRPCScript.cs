/*
 * Handles hosting and joining games through Unity's legacy Network API. The buttons start a server
 * with up to five connections or connect to a given IP. The Network callbacks then report the
 * result to GameManagerMenuScript.gm and load the "mainlocal" scene. Awake points the static uRPC
 * at the most recently woken instance. Hosting and joining both set the same static offline/online
 * flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class UnityRPCScript : MonoBehaviour
{
    public static UnityRPCScript uRPC;

    public int howManyPlayerOnServer;

    public string ipadress = "127.0.0.1";
    public int port = 25001;

    public static bool gameOffline;
    public static bool gameOnline;

    private void Awake()
    {
        uRPC = this;
    }

    private void Update()
    {
        // Message handling is paused while a level loads and resumed on any frame when none is
        // loading.
        if (Application.isLoadingLevel)
        {
            Network.isMessageQueueRunning = false;
        }
        else
        {
            Network.isMessageQueueRunning = true;
        }
    }

    //CONNECTION AND DECONNECTION IN/TO THE SERVER//
    #region server

    private void OnServerInitialized()
    {
        gameOffline = true;
        gameOnline = false;

        SceneManager.LoadScene("mainlocal");
    }

    private void OnPlayerConnected(NetworkPlayer player)
    {
    }

    private void OnPlayerDisconnected(NetworkPlayer player)
    {
        // Drops the buffered RPCs the departed player had sent.
        Network.RemoveRPCs(player);
    }

    private void OnConnectedToServer()
    {
        // The queue stays paused until Update sees that no level is loading.
        Network.isMessageQueueRunning = false;
        GameManagerMenuScript.gm.ShowSucceedConnectionPanel();

        gameOffline = true;
        gameOnline = false;

        SceneManager.LoadScene("mainlocal");
    }

    private void OnDisconnectedFromServer(NetworkDisconnection info)
    {
    }

    void OnFailedToConnect(NetworkConnectionError error)
    {
        // Only a ConnectionFailed error or a local loopback address shows the error panel; other
        // errors are ignored.
        if (error == NetworkConnectionError.ConnectionFailed || Network.player.ipAddress.ToString() == "127.0.0.1")
        {
            GameManagerMenuScript.gm.ShowErrorConnectionPanel();
        }
    }

    #endregion server

    //CONNECTION AND DECONNECTION TO THE SERVER//
    #region Buttons

    public void LaunchServer()
    {
        if (Network.peerType == NetworkPeerType.Disconnected)
        {
            // NAT punchthrough is requested only when the machine has no public address.
            bool useNat = !Network.HavePublicAddress();
            // Five is the limit on incoming connections, and the port field defaults to 25001.
            NetworkConnectionError CreateServerErreur = Network.InitializeServer(5, port, useNat);

            if (CreateServerErreur != NetworkConnectionError.NoError)
            {
                Debug.Log(CreateServerErreur);
            }
        }
    }

    public void ConnectToServer(string ip)
    {
        if (Network.peerType == NetworkPeerType.Disconnected)
        {
            // The ip argument is used here, not the ipadress field.
            Network.Connect(ip, port);
            GameManagerMenuScript.gm.ShowLoadingConnectionPanel();
        }
    }

    /// <summary>
    /// Both peer types disconnect with a 250 ms timeout; a disconnected peer does nothing.
    /// </summary>
    public void DisconnectToServer()
    {
        if (Network.peerType == NetworkPeerType.Client)
        {
            Network.Disconnect(250);
        }
        if (Network.peerType == NetworkPeerType.Server)
        {
            Network.Disconnect(250);
        }
    }
    #endregion Buttons

    public NetworkPlayer FindPlayerByIP(string ip)
    {
        // If no connection matches, this default player is returned. If several connections share
        // the IP, the last one wins.
        NetworkPlayer returnPlayer = new NetworkPlayer();

        for (int i = 0; i < Network.connections.Length; i++)
        {
            if (Network.connections[i].ipAddress == ip)
            {
                returnPlayer = Network.connections[i];
            }
        }

        return returnPlayer;
    }

    public void KickPlayer(NetworkPlayer player, bool sendNotification)
    {
        // The sendNotification flag decides whether the kicked player is notified.
        Network.CloseConnection(player, sendNotification);
    }

}
