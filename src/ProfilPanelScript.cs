/*
 * Fills a Text with the name saved under the PlayerName preference, or with "Player" when none is
 * stored; InitInfosProfil can be called again to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfilPanelScript : MonoBehaviour
{
    public Text playerName;

	// Use this for initialization
	void Start ()
    {
        InitInfosProfil();
	}
	
    public void InitInfosProfil()
    {
        if(PlayerPrefs.HasKey("PlayerName"))
        {
            playerName.text = PlayerPrefs.GetString("PlayerName");
        }
        else
        {
            playerName.text = "Player";
        }
    }
}
