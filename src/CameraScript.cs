/*
 * Keeps this object's x between the anchorLeft and anchorRight x positions each frame. The right
 * check runs second, so if the anchors cross, the right one wins.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    public GameObject anchorLeft, anchorRight;

	void Update() {
        Vector3 tmpPosition;
        tmpPosition = transform.position;
        if(transform.position.x <= anchorLeft.transform.position.x)
        {
            tmpPosition.x = anchorLeft.transform.position.x;
        }
        
        if(transform.position.x >= anchorRight.transform.position.x)
        {
            tmpPosition.x = anchorRight.transform.position.x;
        }

        transform.position = tmpPosition;
    }
}
