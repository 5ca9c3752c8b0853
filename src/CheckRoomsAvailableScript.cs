using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Check rooms available and warn button Play Network if rooms exist
/// </summary>
public class CheckRoomsAvailableScript : MonoBehaviour
{
    public Text roomAvailableText;

    /// <summary>
    /// True while checks are throttled; cleared by the SetisCheck coroutine or by SetIsCheck.
    /// </summary>
    private bool isCheck;

	// Use this for initialization
	void Start ()
    {
        roomAvailableText.text = LanguageManager.Instance.GetTextValue("SmartLocalization.Menu.Loading");
        CheckRooms();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs at most once every 3 seconds; the coroutine below clears isCheck again.
        if(!isCheck)
        {
            isCheck = true;
            CheckRooms();
            StartCoroutine(SetisCheck(3.0f)); 
        }
    }

    //CHECK IF ROOMS AVAILABLE
    public void CheckRooms()
    {

        //If Photon Connected and in a Lobby
        if (PhotonNetwork.connected)
        {
            if (PhotonNetwork.insideLobby)
            {
                // The count is prefixed to a localized suffix; more than one room uses the plural
                // key, while 0 and 1 use the singular key.
                if (GameManagerMenuScript.gm.HowManyRoomsRunning() > 1)
                {
                    roomAvailableText.text = GameManagerMenuScript.gm.HowManyRoomsRunning() + LanguageManager.Instance.GetTextValue("SmartLocalization.MenuScene.RoomsAvailable");
                }
                else
                {
                    roomAvailableText.text = GameManagerMenuScript.gm.HowManyRoomsRunning() + LanguageManager.Instance.GetTextValue("SmartLocalization.MenuScene.RoomAvailable");
                }
            }
            else
            {
                // Nothing is written this pass, so the loading text stays until a later check
                // finds the lobby joined.
                PhotonNetwork.JoinLobby();
            }
        }
        //Reconnect to photon - rare connections errors
        else
        {
            GameManagerMenuScript.gm.ConnectToPhotonAndLobby();
        }
    }

    //Let Update refresh after the given delay
    public IEnumerator SetisCheck(float time)
    {
        yield return new WaitForSeconds(time);
        isCheck = false;
    }

    public void SetIsCheck()
    {
        isCheck = false;
    }
}
