/*
 * Records the chosen avatar id both here and in the preferences script, and hides the validation
 * images of the avatars not chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectAvatarScript : MonoBehaviour
{
    public int avatarSelectedId;
    public GameObject[] validationImages;

	public void SetAvatarSelectedId(int id)
    {
        avatarSelectedId = id;
        PlayerPrefsScript.pps.Set_AccountAvatar(id);
    }

    public void HideOtherValidationImages()
    {
        for(int i = 0; i < validationImages.Length; i++)
        {
            // Ids are one-based: id 2 keeps validationImages[1] visible and hides the rest.
            if(i + 1 != avatarSelectedId)
            {
                validationImages[i].SetActive(false);
            }
        }
    }
}
