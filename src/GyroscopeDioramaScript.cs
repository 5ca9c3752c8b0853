/*
 * Tilts the object from the device's gravity vector each frame. Gravity's y, scaled by offsetX,
 * drives the X angle, and gravity's x, scaled by offsetY, drives the Y angle. Correction adds a
 * fixed base rotation. Start turns the gyroscope on, and Update then writes world or local
 * rotation depending on the two flags.
 */
using UnityEngine;

public class GyroscopeDioramaScript : MonoBehaviour {

	public float offsetX;
	public float offsetY;
	public Vector3 correction;
	public bool isLocal;
	public bool isPanorama;
	void Start ()
	{
		if(Input.gyro != null)
			Input.gyro.enabled = true;
	}

	void Update ()
	{
		if(!isPanorama)
		{
			if (Input.gyro.enabled)
			{
				if(!isLocal)
				{
					// Example: correction.x 10, offsetX 20 and gravity.y -0.5 give an X angle of
					// 10 + 20 × -0.5 = 0.
					transform.rotation = Quaternion.Euler(new Vector3((correction.x + offsetX * Input.gyro.gravity.y),(correction.y + offsetY * Input.gyro.gravity.x),correction.z));
				}
				else
				{ 
					transform.localRotation = Quaternion.Euler(new Vector3((correction.x + offsetX * Input.gyro.gravity.y),(correction.y + offsetY * Input.gyro.gravity.x),correction.z));
				}
			}
		}
		else
		{
			// In panorama mode the object moves only when isLocal is set, and then it writes its
			// local rotation.
			if (Input.gyro.enabled && isLocal)
			{
				transform.localRotation = Quaternion.Euler(new Vector3((correction.x + offsetX * Input.gyro.gravity.y),(correction.y + offsetY * Input.gyro.gravity.x),correction.z));
			}
		}
	}
}
