/*
 * Applies the same gating to InteractiveItemScript: disabled in Awake, then once the game is
 * launched, enabled only while the mesh is visible and the camera is not between journeys.
 * Otherwise it is disabled at once, with no flag check.
 */
using UnityEngine;

public class PlaceOptimizationScript : MonoBehaviour {

	InteractiveItemScript itemscript;
	MeshRenderer mesh;

	void Awake(){
		itemscript = GetComponent<InteractiveItemScript>();
		itemscript.enabled = false;
		mesh = GetComponent<MeshRenderer>();
	}

	void FixedUpdate(){
        if (GameManager.gm.gameLaunched)
        {
            if (itemscript)
            {
                if (mesh && mesh.isVisible && !CameraNewControlsScript.ccs.isBetweenJourney)
                {
                    itemscript.enabled = true;
                }
                else
                {
                    itemscript.enabled = false;
                }
            }
        }

	}
}
