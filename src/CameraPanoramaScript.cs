/*
 * Clamps this object's x position each frame between two limits picked by SetCameraLimit from
 * panoramaShowed. posStartX is the upper bound and posStopX the lower. Both are 0 until
 * SetCameraLimit runs, so until then x is pinned to 0. An unmatched name leaves the previous
 * limits in place.
 */
using UnityEngine;

public class CameraPanoramaScript : MonoBehaviour
{
    public string panoramaShowed;
    public Transform startPosRiziere;
    public Transform startPosMontagne;
    public Transform startPosMer;
    public Transform stopPosRiziere;
    public Transform stopPosMontagne;
    public Transform stopPosMer;
    Vector3 localPos;
    float posStartX;
    float posStopX;
    void Update()
    {
        localPos = transform.position;
        if(localPos.x < posStopX || localPos.x > posStartX)
        {
            if (localPos.x > posStartX)
            {
                localPos = new Vector3(posStartX, localPos.y, localPos.z);
            }
            else if (localPos.x < posStopX)
            {
                localPos = new Vector3(posStopX, localPos.y, localPos.z);
            }
        }
        transform.position = localPos;
    }

    public void SetCameraLimit()
    {
        if(panoramaShowed == "Riziere")
        {
            posStartX = startPosRiziere.position.x;
            posStopX = stopPosRiziere.position.x;
        }
        if (panoramaShowed == "Montagne")
        {
            posStartX = startPosMontagne.position.x;
            posStopX = stopPosMontagne.position.x;
        }
        if (panoramaShowed == "Mer")
        {
            posStartX = startPosMer.position.x;
            posStopX = stopPosMer.position.x;
        }
        // "Cerisier" reuses the Riziere start and stop markers.
        if (panoramaShowed == "Cerisier")
        {
            posStartX = startPosRiziere.position.x;
            posStopX = stopPosRiziere.position.x;
        }
    }
}
