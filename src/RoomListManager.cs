/*
 * Polls Photon's room list every three seconds and rebuilds a scrollable list of slot objects,
 * optionally keeping only rooms whose name equals a friend's name. Update starts the SetCheckRooms
 * coroutine whenever checkrooms is set. That coroutine refreshes, waits three seconds and sets the
 * flag again, so the cycle repeats until PauseRefresh clears the flag and stops coroutines. A
 * clicked slot is stored by SetCurrentJoinRoom, and JoinRoom maps its label back to a room by
 * rebuilding each room's localized label. On a match, it writes the join settings and launches the
 * online game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using SmartLocalization;

public class RoomListManager : MonoBehaviour
{

    /// <summary>
    /// Template cloned for each listed room. Clones are renamed "Room" so CleanRoomList can find
    /// and destroy them.
    /// </summary>
    public GameObject roomSlot;
    public bool onlyFriends;

    public GameObject currentJoinRoom;
    /// <summary>
    /// Read once per frame by Update. It is set by FindRooms and StartRefresh, and cleared when a
    /// cycle starts or on pause.
    /// </summary>
    private bool checkrooms;
    /// <summary>
    /// Confirmation text built from the chosen slot's label and a localized question, later copied
    /// out by SetText.
    /// </summary>
    string currentNameRoom;

    void Update()
    {
        if (checkrooms)
        {
            // Cleared before starting the coroutine, so each request starts exactly one cycle.
            checkrooms = false;
            StartCoroutine("SetCheckRooms");
        }
    }

    public void FindRooms()
    {
        checkrooms = true;
    }

    private IEnumerator SetCheckRooms()
    {
        RefreshRoomList();
        // If PauseRefresh runs during this wait, StopAllCoroutines ends the coroutine here and
        // FindRooms never re-arms the flag.
        yield return new WaitForSeconds(3);
        FindRooms();
    }

    private void CleanRoomList()
    {
        // Scrolls the content back to the top. Only children named "Room" are destroyed, so other
        // content children stay.
        transform.Find("RoomList_Mask/RoomList_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        foreach (Transform child in transform.Find("RoomList_Mask/RoomList_Content"))
        {
            if (child.name == "Room")
            {
                Destroy(child.gameObject);
            }
        }
    }

    public void RefreshRoomList()
    {
        CleanRoomList();
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        int nbRoomUsed = 0;
        if (rooms.Length > 0)
        {
            for (int i = 0; i < rooms.Length; i++)
            {
                // Outside friends mode, every open room gets a slot and closed rooms are skipped.
                if (onlyFriends == false)
                {
                    if (rooms[i].IsOpen)
                    {
                        nbRoomUsed += 1;
                        GameObject currentRoom = Object.Instantiate(roomSlot, transform.position, transform.rotation);
                        currentRoom.name = "Room";
                        currentRoom.transform.SetParent(transform.Find("RoomList_Mask/RoomList_Content"));
                        currentRoom.transform.localScale = new Vector3(1, 1, 1);
                        // For these three language codes the localized text follows the room name,
                        // and for others it comes first. JoinRoom builds labels the same way so
                        // that they compare equal.
                        if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "en" || LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "de" || LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ja-JP")
                        {
                            currentRoom.transform.Find("NameRoom_Text").GetComponent<Text>().text = rooms[i].Name + LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.PlayerNameRoom");
                        }
                        else
                        {
                            currentRoom.transform.Find("NameRoom_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.PlayerNameRoom") + rooms[i].Name;
                        }
                        // Shows occupancy as players over capacity, for example "3/4".
                        currentRoom.transform.Find("NumberRoom_Text").GetComponent<Text>().text = "" + rooms[i].PlayerCount + "/" + rooms[i].MaxPlayers;
                        currentRoom.SetActive(true);
                        // The loading image is hidden as soon as one slot is shown.
                        if (transform.Find("Loading_Image").gameObject.activeSelf)
                        {
                            transform.Find("Loading_Image").gameObject.SetActive(false);
                        }
                    }
                }
                else
                {

                    // In friends mode, an open room gets one slot per friend whose name equals the
                    // room name. If the friend list is null, a friend list request is made
                    // instead, once for each room in this pass.
                    if (PhotonNetwork.Friends != null)
                    {
                        for (int a = 0; a < PhotonNetwork.Friends.Count; a++)
                        {

                            if (rooms[i].Name == PhotonNetwork.Friends[a].Name && rooms[i].IsOpen)
                            {
                                nbRoomUsed += 1;
                                GameObject currentRoom = Object.Instantiate(roomSlot, transform.position, transform.rotation);
                                currentRoom.name = "Room";
                                currentRoom.transform.SetParent(transform.Find("RoomList_Mask/RoomList_Content"));
                                currentRoom.transform.localScale = new Vector3(1, 1, 1);
                                if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "en" || LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "de" || LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ja-JP")
                                {
                                    currentRoom.transform.Find("NameRoom_Text").GetComponent<Text>().text = rooms[i].Name + LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.PlayerNameRoom");
                                }
                                else
                                {
                                    currentRoom.transform.Find("NameRoom_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.PlayerNameRoom") + rooms[i].Name;
                                }
                                currentRoom.transform.Find("NumberRoom_Text").GetComponent<Text>().text ="" + rooms[i].PlayerCount + "/" + rooms[i].MaxPlayers;
                                currentRoom.SetActive(true);
                                if (transform.Find("Loading_Image").gameObject.activeSelf)
                                {
                                    transform.Find("Loading_Image").gameObject.SetActive(false);
                                }
                            }
                        }
                    }
                    else
                    {
                        DatabaseServerAPI.api.GetFriendlist();
                    }
                }
            }
            // Arrow and cover become opaque only when more than four rooms are returned, counting
            // closed and filtered ones too. Otherwise alpha 0 hides them.
            if (transform.Find("Fleche_Image") && rooms.Length > 4)
            {
                transform.Find("Cache_Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
                transform.Find("Fleche_Image").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                transform.Find("Cache_Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                transform.Find("Fleche_Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
            // When rooms exist but none produced a slot, the loading image is shown again.
            if (nbRoomUsed == 0 && transform.Find("Loading_Image").gameObject.activeSelf == false)
            {
                transform.Find("Loading_Image").gameObject.SetActive(true);
            }
        }
        else
        {
            if (transform.Find("Loading_Image").gameObject.activeSelf == false)
            {
                transform.Find("Loading_Image").gameObject.SetActive(true);
            }
        }
    }

    public void JoinRoom()
    {
        // Does nothing until a slot has been chosen. StartRefresh clears the choice.
        if (currentJoinRoom)
        {
        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        string roomName = string.Empty;
        for (int i = 0; i < rooms.Length; i++)
        {
            if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "en" || LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "de" || LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ja-JP")
            {
                roomName = rooms[i].Name + LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.PlayerNameRoom");
            }
            else
            {
                roomName = LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.PlayerNameRoom") + rooms[i].Name;
            }
            // Matching uses the label rebuilt with the language loaded now, and the room must
            // still be open. A match sets zero AI, the joining and online flags and the room name
            // before launching.
            if (roomName == currentJoinRoom.transform.Find("NameRoom_Text").GetComponent<Text>().text && rooms[i].IsOpen)
            {
                PlayerPrefsScript.pps.Set_nbIA(0);
                PlayerPrefsScript.pps.Set_isJoining(1);
                PlayerPrefsScript.pps.Set_isJoiningFriend(1);
                PlayerPrefsScript.pps.Set_isOnline(1);
                PlayerPrefsScript.pps.Set_FriendRoom(rooms[i].Name);
                GameManagerMenuScript.gm.LaunchMultiOnlineGame();
                    }
                }
        }
    }

    public void SetCurrentJoinRoom(GameObject button)
    {
        currentJoinRoom = button;
        // For example, a slot labelled "Room1" yields "Room1." followed by the localized question.
        currentNameRoom = currentJoinRoom.transform.Find("NameRoom_Text").GetComponent<Text>().text + "." + LanguageManager.Instance.GetTextValue("SmartLocalization.Zz.3.AreYouSure");
    }
    public void PauseRefresh()
    {
        checkrooms = false;
        // Stopping coroutines cancels any pending three-second wait, so the cycle cannot re-arm
        // itself.
        StopAllCoroutines();
    }
    public void StartRefresh()
    {
        checkrooms = true;
        // Also forgets the selected slot, so JoinRoom stays inactive until a new slot is picked.
        currentJoinRoom = null;
    }
    public void SetText(Text message)
    {
        // Copies the confirmation text into the given Text. It holds nothing until
        // SetCurrentJoinRoom has run.
        message.text = currentNameRoom;
    }
}
