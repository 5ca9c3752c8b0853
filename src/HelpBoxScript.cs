/*
 * Activates the assigned popup object when ShowPopUp is called; this class never hides it.
 */
using UnityEngine;

public class HelpBoxScript : MonoBehaviour {

	public GameObject popup;

	public void ShowPopUp(){
		popup.SetActive (true);
	}
}
