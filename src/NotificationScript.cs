/*
 * A plain data component holding an integer id and a shown flag, with no behaviour.
 */
using UnityEngine;

public class NotificationScript : MonoBehaviour {

	public int id;
	public bool isShowed;
	
}
