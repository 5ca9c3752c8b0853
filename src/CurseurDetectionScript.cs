/*
 * Tints the child "Sprite" with a player's couleur. Online, it uses the UIManager current player.
 * Offline, it uses the player in PlayerManager whose id equals yourPlayerIdOnNetwork.
 */
using UnityEngine;

public class CurseurDetectionScript : MonoBehaviour {

    public GameObject haloPrefab;

    // Use this for initialization
    void Start ()
    {
        SetCurseur();
    }
	
	
    public void SetCurseur()
    {
        if (UIManager.uim.currentPlayer && UIManager.uim.currentPlayer)
        {
            if (!GameManager.gm.offlineGame)
            {
	            transform.Find("Sprite").GetComponent<SpriteRenderer>().color = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().couleur;
            }
            else // Go On Demo
            {
                PlayerClass playerScript = null;
                foreach (GameObject player in PlayerManager.pmscript.players)
                {
                    // If several players share the id, the last match wins.
                    if(player.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork)
                    {
                        playerScript = player.GetComponent<PlayerClass>();
                    }
                }

	            transform.Find("Sprite").GetComponent<SpriteRenderer>().color = playerScript.couleur;
            }
        }

    }
}
