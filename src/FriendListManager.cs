/*
 * Drives a friends panel on top of Photon's friend list. Friends are added or removed through
 * DatabaseServerAPI, and the names involved come from an input field or from UI Text labels set
 * before the call. FindFriends sets a flag, and Update then starts a 15-second coroutine that
 * calls FindFriends again, so the request repeats until the component is disabled. Each time
 * Photon reports an updated friend list, the slot children are rebuilt, and a slot's stored state
 * lets JoinFriend launch an online game in that friend's open room.
 */
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FriendListManager : Photon.PunBehaviour {
    public GameObject friendSlot;
    public InputField newfriendname;

    public Sprite connectedSprite;
    public Sprite notConnectedSprite;

    private bool checkfriends = false;
    private string friendToDelete;
    private string playerToAdd;

    // Update is called once per frame
    public void Update() {
        // The flag is cleared before the coroutine starts, so only one timer is pending at a time.
        // An object named "FriendList_Panel" never schedules repeats.
        if (checkfriends && gameObject.name != "FriendList_Panel") {
            checkfriends = false;
            StartCoroutine("SetCheckFriends");
        }
    }

    // --- Ajoute un nouvel Amis à partir d'un nom dans l'inputfield ---
    public void AddFriend() {
        // The input text is sent as typed. The list is then rebuilt at once from whatever
        // PhotonNetwork.Friends holds now.
        DatabaseServerAPI.api.AddFriend(newfriendname.text);
        // Any pending 15-second timer is stopped before the list is rebuilt right away; the flag
        // starts a new one at the next Update, so the refresh loop goes on.
        StopAllCoroutines();
        checkfriends = true;
        RefreshFriendList();
    }

    // --- Ajoute le joueur sélectionné en Amis ---
    public void AddPlayer() {
        // Uses the name stored by SetPlayerToAdd. Unlike AddFriend, it does not stop the timer or
        // rebuild the list.
        DatabaseServerAPI.api.AddFriend(playerToAdd);
    }

    public void SetPlayerToAdd(Text name) {
        playerToAdd = name.text;
    }

    // --- Affiche la liste d'amis ---
    public void FindFriends() {
        // The flag is set even when offline, so the next Update still schedules another attempt 15
        // seconds later.
        checkfriends = true;
        if (PhotonNetwork.connected) {
            DatabaseServerAPI.api.GetFriendlist();
        } else {
            // When offline, this only connects. The friend list is requested on a later tick, once
            // PhotonNetwork.connected is true.
            GameManagerMenuScript.gm.ConnectToPhotonAndLobby();
        }
    }

    // --- Supprime un Amis ---
    public void DeleteFriend() {
        DatabaseServerAPI.api.DeleteFriend(friendToDelete);
        // Cleared after sending, so a repeated call without a new SetFriendToDelete does not
        // resend the same name.
        friendToDelete = string.Empty;
    }

    private IEnumerator SetCheckFriends() {
        // After the wait, FindFriends sets the flag again, which keeps the loop going.
        yield return new WaitForSeconds(15);
        FindFriends();
    }

    // --- Clique sur "rejoindre" pour rejoindre la room de l'ami ---
    public void JoinFriend(FriendClass fc) {
        if (fc._IsOnline && fc._IsInRoom) {
            RoomInfo[] ri = PhotonNetwork.GetRoomList();
            for (int i = 0; i < ri.Length; i++) {
                // A friend's room is found by its room name matching the friend's name, and it
                // must still be open.
                if (ri[i].Name == fc._Name && ri[i].IsOpen) {
                    // These preferences set up the launch: no AI players, joining mode, joining a
                    // friend, online play, and the target room name.
                    PlayerPrefsScript.pps.Set_nbIA(0);
                    PlayerPrefsScript.pps.Set_isJoining(1);
                    PlayerPrefsScript.pps.Set_isJoiningFriend(1);
                    PlayerPrefsScript.pps.Set_isOnline(1);
                    PlayerPrefsScript.pps.Set_FriendRoom(ri[i].Name);
                    GameManagerMenuScript.gm.LaunchMultiOnlineGame();
                }
            }
        }
    }

    // --- Nettoie la liste d'Amis à l'affichage ---
    void CleanFriendList() {
        // Scrolls the content back to its origin before the old slots are removed.
        transform.Find("FriendList_Mask/FriendList_Content").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        foreach (Transform child in transform.Find("FriendList_Mask/FriendList_Content")) {
            // Only children named "Friend" are removed, which is the name RefreshFriendList gives
            // each slot. Other children of the content stay.
            if (child.name == "Friend") {
                Destroy(child.gameObject);
            }
        }
    }

    // --- Réactualise La fenêtre de list d'amis ---
    void RefreshFriendList() {
        CleanFriendList();

        // When the list is null or empty, the old slots are still cleared, but the arrow, cover
        // and loading images keep their previous state.
        if (PhotonNetwork.Friends != null && PhotonNetwork.Friends.Count > 0) {
            bool refreshLoadingImage = false;
            int nbFriendsToShow = 0;
            for (int i = 0; i < PhotonNetwork.Friends.Count; i++) {
                // The slot prefab picks the layout. One with Name_Text is a plain friend row, and
                // one with NameRoom_Text is a room row.
                GameObject inst_friendSlot = Instantiate(friendSlot, transform.position, transform.rotation);
                inst_friendSlot.name = "Friend";
                inst_friendSlot.transform.SetParent(transform.Find("FriendList_Mask/FriendList_Content"));
                inst_friendSlot.transform.localScale = new Vector3(1, 1, 1);

                if (inst_friendSlot.transform.Find("Name_Text")) {
                    inst_friendSlot.transform.Find("Name_Text").GetComponent<Text>().text = PhotonNetwork.Friends[i].Name;
                } else if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "en" ||
                           LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "de" ||
                           LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ja-JP") {
                    inst_friendSlot.transform.Find("NameRoom_Text").GetComponent<Text>().text = PhotonNetwork.Friends[i].Name +
                                                                                                LanguageManager.Instance.GetTextValue(
                                                                                                    "SmartLocalization.Zz.3.PlayerNameRoom");
                } else {
                    inst_friendSlot.transform.Find("NameRoom_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(
                                                                                                     "SmartLocalization.Zz.3.PlayerNameRoom") +
                                                                                                 PhotonNetwork.Friends[i].Name;
                }

                if (inst_friendSlot.transform.Find("Avatar_Image")) {
                    // friendListAvatars is read by the same index i as PhotonNetwork.Friends, so
                    // it must have at least as many entries. Its value selects the sprite from the
                    // avatars array.
                    inst_friendSlot.transform.Find("Avatar_Image").GetComponent<Image>().sprite =
                        DatabaseServerAPI.api.avatars[GameManagerMenuScript.gm.friendListAvatars[i]];
                } else if (inst_friendSlot.transform.Find("AvatarRoom_Image")) {
                    inst_friendSlot.transform.Find("AvatarRoom_Image").GetComponent<Image>().sprite =
                        DatabaseServerAPI.api.avatars[GameManagerMenuScript.gm.friendListAvatars[i]];
                }

                FriendClass classFriend = inst_friendSlot.GetComponent<FriendClass>();
                classFriend._Name = PhotonNetwork.Friends[i].Name;
                classFriend._IsOnline = PhotonNetwork.Friends[i].IsOnline;
                if (inst_friendSlot.transform.Find("Connect_Image")) {
                    if (classFriend._IsOnline) {
                        inst_friendSlot.transform.Find("Connect_Image").GetComponent<Image>().sprite = connectedSprite;
                    } else {
                        inst_friendSlot.transform.Find("Connect_Image").GetComponent<Image>().sprite = notConnectedSprite;
                    }
                }

                classFriend._Room = PhotonNetwork.Friends[i].Room;
                classFriend._IsInRoom = PhotonNetwork.Friends[i].IsInRoom;

                // A room row stays hidden unless the friend is in a room whose name equals theirs
                // and that room is open. For such a friend with 2 of 4 players, the label becomes
                // "Bob's room - 2/4" and the row is shown.
                if (inst_friendSlot.transform.Find("NameRoom_Text")) {
                    if (!classFriend._IsInRoom) {
                        inst_friendSlot.SetActive(false);
                    } else {
                        inst_friendSlot.SetActive(false);
                        for (int j = 0; j < PhotonNetwork.GetRoomList().Length; j++) {
                            if (classFriend._Name == PhotonNetwork.GetRoomList()[j].Name && PhotonNetwork.GetRoomList()[j].IsOpen) {
                                inst_friendSlot.transform.Find("NameRoom_Text").GetComponent<Text>().text = PhotonNetwork.Friends[i].Name + "'s room - "
                                    + PhotonNetwork.GetRoomList()[j].PlayerCount + "/" + PhotonNetwork.GetRoomList()[j].MaxPlayers;
                                inst_friendSlot.SetActive(true);
                                refreshLoadingImage = true;
                                nbFriendsToShow++;
                                // Stops at the first matching room, so each friend is counted
                                // once.
                                break;
                            }
                        }
                    }
                } else {
                    // Plain rows are shown for every friend, online or not.
                    nbFriendsToShow++;
                    inst_friendSlot.SetActive(true);
                    refreshLoadingImage = true;
                }
            }

            // The cover and arrow become opaque only when the arrow exists and 5 or more slots are
            // visible; otherwise they are made transparent. Cache_Image must exist in both cases.
            if (transform.Find("Fleche_Image") && nbFriendsToShow >= 5) {
                transform.Find("Cache_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                transform.Find("Fleche_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            } else {
                transform.Find("Cache_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                if (transform.Find("Fleche_Image")) {
                    transform.Find("Fleche_Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                }
            }

            // The loading image stays visible until at least one slot is listed: an open friend room,
            // or any friend on a list whose slots have no NameRoom_Text.
            if (refreshLoadingImage) {
                // Loading_Image must be a child of this object, or this lookup throws.
                if (transform.Find("Loading_Image").gameObject.activeSelf) {
                    transform.Find("Loading_Image").gameObject.SetActive(false);
                }
            } else {
                if (!transform.Find("Loading_Image").gameObject.activeSelf) {
                    transform.Find("Loading_Image").gameObject.SetActive(true);
                }
            }
        } else {
            Debug.LogWarning("PhotonNetwork.Friends is empty!");
        }
    }

    /// <summary>
    /// Photon calls this when the friend list is updated, and the panel is rebuilt from the new
    /// data.
    /// </summary>
    public override void OnUpdatedFriendList() {
        RefreshFriendList();
    }

    public void SetFriendToDelete(Text friendname) {
        // Stores the label's text for the next DeleteFriend call.
        friendToDelete = friendname.text;
    }
}
