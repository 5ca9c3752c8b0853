/*
 * Holds a friend entry's name, online and room state, and toggles the entry's delete button when
 * the entry is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendClass : MonoBehaviour
{
    public string _Name;
    public bool _IsOnline;
    private bool setIconOnline;
    public string _Room;
    public bool _IsInRoom;
    private bool setIconRoom;

    public GameObject deleteButton;

    public void SelectFriend()
    {
        //Disable delete button for contact added/click on Room Button
        if(!transform.Find("NameRoom_Text"))
        {
            // Only entries without a NameRoom_Text child reach this point; each call flips the
            // button between shown and hidden.
            if (!deleteButton.activeSelf)
            {
                deleteButton.SetActive(true);
            }
            else
            {
                deleteButton.SetActive(false);
            }
        }
    }
}
