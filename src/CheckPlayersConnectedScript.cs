/*
 * Shows in a Text how many players are connected, refreshing about every three seconds. Update
 * runs CheckPlayers and sets isCheck, and the SetisCheck coroutine clears the flag after the
 * delay. When the client is not connected or not in the lobby, a check only asks to reconnect or
 * to join the lobby, so the loading text stays until a later pass succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class CheckPlayersConnectedScript : MonoBehaviour
{
    public Text playerConnectedText;

    /// <summary>
    /// True while a refresh waits out its delay; Update starts a new check only when it is false.
    /// </summary>
    private bool isCheck;

	// Use this for initialization
	void Start ()
    {
        playerConnectedText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Menu.Loading");
        CheckPlayers();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isCheck)
        {
            isCheck = true;
            CheckPlayers();
            StartCoroutine(SetisCheck(3.0f));
        }
    }

    public void CheckPlayers()
    {
        //If Photon Connected and in a Lobby
        if (PhotonNetwork.connected)
        {
            if (PhotonNetwork.insideLobby)
            {
                if (GameManagerMenuScript.gm.HowManyPlayersConnected() > 1)
                {
                    // More than one player gets the plural wording; 0 or 1 use the singular, e.g.
                    // "0 player connected."
                    playerConnectedText.text = GameManagerMenuScript.gm.HowManyPlayersConnected() + " players connected.";
                }
                else
                {
                    playerConnectedText.text = GameManagerMenuScript.gm.HowManyPlayersConnected() + " player connected.";
                }
            }
            else
            {
                PhotonNetwork.JoinLobby();
            }
        }
        //Reconnect to photon - rare connections errors
        else
        {
            GameManagerMenuScript.gm.ConnectToPhotonAndLobby();
        }
    }

    public IEnumerator SetisCheck(float time)
    {
        yield return new WaitForSeconds(time);
        isCheck = false;
    }

    /// <summary>
    /// Clears the flag at once, so the next Update checks without waiting out the delay.
    /// </summary>
    public void SetIsCheck()
    {
        isCheck = false;
    }
}
