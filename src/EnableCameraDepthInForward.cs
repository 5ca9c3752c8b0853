using UnityEngine;

/*
 * Instructs a camera to always enable the depth texture during the forward rendering path.
 * Attach this script to all cameras in your scene.
 */

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
	void Start()
	{
		Set();
	}
    
	private void Set()
	{
		// Modes already set, such as DepthNormals, are kept; only None becomes Depth.
		if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
		{
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
