/*
 * Button handler: hides the collection panel, then passes "Player"+id+"_Infos" to both collection
 * setters.
 */
using UnityEngine;

public class PortraitClassementScript : MonoBehaviour {

	public int id;
	
	public void LaunchCollection()
	{
		UIManager.uim.collection_Panel.SetActive(false);
		UIManager.uim.SetCollectionPanel("Player"+id+"_Infos");
		UIManager.uim.SetCollectionCrossroads("Player"+id+"_Infos");
	}
}
