/*
 * A UI script attached to each PlayerN_Infos object that opens or closes the shared collection
 * panel for its player and finds that player's current station. Each infos object is matched to
 * its player by name: PlayerN_Infos goes with PlayerN. During a cinematic the panel is always
 * reopened for this player. Otherwise it toggles: closing clears currentSelected on every player's
 * infos, and opening is refused for a neutral player.
 */
using UnityEngine;

public class PlayerInfosScript : MonoBehaviour {
    public bool isSelected;
    public bool isOpen;
    public GameObject currentSelected;

    /// <summary>
    /// Outside a cinematic this acts as a toggle; during one it always shows this player's
    /// collection, reopening it if needed.
    /// </summary>
    public void OpenCollection() 
    {
        if (!CameraNewControlsScript.ccs.isOnCinematic)
        {
            if (UIManager.uim.collection_Panel.activeSelf)
            {
                ClosePanel();
                // Relies on objects named Player1_Infos up to PlayerN_Infos, for the current
                // player count, being active; GameObject.Find skips inactive ones.
                for (int i = 0; i < PlayerManager.pmscript.howManyPlayers; i++)
                {
                    GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().currentSelected = null;
                }
            }
            else
            {
                bool bloque = false;
                // This player is blocked when its PlayerClass is marked isNeutre, found by
                // matching the player's name plus _Infos to this object's name.
                foreach (GameObject g in PlayerManager.pmscript.players)
                {
                    if (g.GetComponent<PlayerClass>().isNeutre  && this.gameObject.name == g.name + "_Infos")
                    {
                        bloque = true;
                    }
                }
                if (!bloque)
                {
                    OpenPanel(this.gameObject.name);
                }
            }
        }
        else
        {
            if (UIManager.uim.collection_Panel.activeSelf)
            {
                ClosePanel();
                OpenPanel(this.gameObject.name);
            }
            else
            {
                OpenPanel(this.gameObject.name);
            }
        }
    }

    /// <summary>
    /// Opens the panel with no cinematic or neutral check.
    /// </summary>
    public void OpenCollectionDirectly()
    {
        OpenPanel(this.gameObject.name);
    }

    /// <summary>
    /// Hides the panel before UIManager rebuilds it and its crossroads for the named player.
    /// </summary>
    public void OpenPanel(string nom)
    {
        UIManager.uim.collection_Panel.SetActive(false);
        UIManager.uim.SetCollectionPanel(nom);
        UIManager.uim.SetCollectionCrossroads(nom);
    }

    public void ClosePanel()
    {
        UIManager.uim.CloseCollectionPanel();
    }

    public void ZoomOnPlayer(string nom)
    {
        GameObject player = null;
        // Only Player1 to Player5 are mapped; any other name leaves player null and the camera call
        // throws.
        switch (nom)
        {
            case "Player1_Infos":
                player = GameObject.Find("Player1");
                break;
            case "Player2_Infos":
                player = GameObject.Find("Player2");
                break;
            case "Player3_Infos":
                player = GameObject.Find("Player3");
                break;
            case "Player4_Infos":
                player = GameObject.Find("Player4");
                break;
            case "Player5_Infos":
                player = GameObject.Find("Player5");
                break;
        }
        CameraNewControlsScript.ccs.MoveCameraToStation(player.GetComponent<PlayerClass>().stationActuelle);
    }

    /// <summary>
    /// Uses the same name mapping as ZoomOnPlayer, so the same five names are the only ones that
    /// work, and returns the player's stationActuelle.
    /// </summary>
    public GameObject WhichStation(string nom)
    {
        GameObject player = null;
        switch (nom)
        {
            case "Player1_Infos":
                player = GameObject.Find("Player1");
                break;
            case "Player2_Infos":
                player = GameObject.Find("Player2");
                break;
            case "Player3_Infos":
                player = GameObject.Find("Player3");
                break;
            case "Player4_Infos":
                player = GameObject.Find("Player4");
                break;
            case "Player5_Infos":
                player = GameObject.Find("Player5");
                break;
        }

        return player.GetComponent<PlayerClass>().stationActuelle;
    }

    /// <summary>
    /// Clears isSelected on every player's infos, this one included, so a caller that selects one
    /// must do so after this runs.
    /// </summary>
    public void UnselectOther()
    {
        for (int i = 0;i< 
            PlayerManager.pmscript.howManyPlayers; i++)
        {
            GameObject.Find("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript>().isSelected = false;
        }
    }
}
