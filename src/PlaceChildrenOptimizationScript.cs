/*
 * Once the game is launched, turns the sibling InteractiveChildrenItemScript on only while its
 * mesh is visible to a camera and the camera is not between journeys. Otherwise it turns the
 * script off, but only when neither paint flag is set, so a fade in progress can finish. The
 * script starts disabled.
 */
using UnityEngine;

public class PlaceChildrenOptimizationScript : MonoBehaviour {

	InteractiveChildrenItemScript itemscript;
	MeshRenderer mesh;

	void Awake(){
		itemscript = GetComponent<InteractiveChildrenItemScript>();
		itemscript.enabled = false;
		mesh = GetComponent<MeshRenderer>();
	}

	void FixedUpdate()
    {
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
                    if (!itemscript.paintColor && !itemscript.paintWhite)
                    {
                        itemscript.enabled = false;
                    }
                }
            }
        }
	}
}
