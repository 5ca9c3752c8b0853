/*
 * Sets the camera's field of view once at start, from the screen's aspect ratio.
 */
using UnityEngine;

public class iPhoneXCameraScript : MonoBehaviour
{
    public float fovFactor;
    public float fovFactorReallyWide;

    private float oldFOV;

	public void Awake ()
    {
        // Saved in Awake so that screens narrower than 16:9 keep the camera's starting field of
        // view.
        oldFOV = GetComponent<Camera>().fieldOfView;
	}

	void Start ()
    {
        RefreshCameraWithResolution();
	}
	
	public void Update ()
    {

	}

    private void RefreshCameraWithResolution()
    {
        // The float cast avoids integer division. Ratios from 16:9 up to just under 2.18 use
        // fovFactor (2340x1080 gives about 2.17). Ratios of 2.18 and above use fovFactorReallyWide
        // (2400x1080 gives 2.22). Narrower ratios such as 4:3 (1.33) restore oldFOV.
        if ((float)Screen.width / Screen.height >= 1.77777777f && (float)Screen.width / Screen.height < 2.18f)
        {
            gameObject.GetComponent<Camera>().fieldOfView = fovFactor;
        }
        else if ((float)Screen.width / Screen.height >= 2.18f)
        {
            gameObject.GetComponent<Camera>().fieldOfView = fovFactorReallyWide;
        }
        else
        {
            gameObject.GetComponent<Camera>().fieldOfView = oldFOV;
        }
    }
}
