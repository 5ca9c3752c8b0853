/*
 * Shows and edits the player's name, stored in PlayerPrefs under "PlayerName", by switching
 * between a display panel and an edit panel. Init has to run before the display shows a name: it
 * loads the saved name, writing "Player" as the default when none exists, and then shows the
 * display panel. ValidName saves the input field's text and returns to the display panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanelScript : MonoBehaviour
{
	public GameObject modifyNamePanel;
	public GameObject currentNamePanel;
	private string playerName;

	void Start()
	{
	}

	public void Init()
	{
		GetPlayerName();
		ShowCurrentNamePanel();
	}

	public void HideMenuPanel()
	{
        this.gameObject.SetActive(false);
	}

	public void ShowModifyNamePanel()
	{
		currentNamePanel.SetActive(false);
		modifyNamePanel.SetActive(true);
	}

	private void ShowCurrentNamePanel()
	{
		currentNamePanel.SetActive(true);
		currentNamePanel.transform.Find("CurrentName_Text").GetComponent<Text>().text = playerName;
		modifyNamePanel.SetActive(false);
	}

	private void GetPlayerName()
	{
		if (PlayerPrefs.HasKey("PlayerName"))
		{
			playerName = PlayerPrefs.GetString("PlayerName");
		}
		else
		{
			PlayerPrefs.SetString("PlayerName", "Player");
			playerName = PlayerPrefs.GetString("PlayerName");
		}
	}

	private void SaveCurrentName()
	{
		string nameToPut = modifyNamePanel.transform.Find("InputField").GetComponent<InputField>().text;
		// An empty input keeps the current name instead of saving an empty string.
		if (nameToPut == string.Empty)
		{
			nameToPut = playerName;
		}
		PlayerPrefs.SetString("PlayerName", nameToPut);
		playerName = PlayerPrefs.GetString("PlayerName");
	}

	public void ValidName()
	{
		SaveCurrentName();
		ShowCurrentNamePanel();
	}
}
