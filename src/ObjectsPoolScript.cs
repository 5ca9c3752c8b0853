/*
 * Gives access to three inspector-assigned objects through a static instance set in Awake.
 */
using UnityEngine;

public class ObjectsPoolScript : MonoBehaviour {

	public static ObjectsPoolScript op;

	public GameObject pointillets;
	public GameObject curseur;
	public GameObject particles_clouds;

	void Awake () {
		op = this;
	}

}
