/*
 * Makes a camera trail a player along a CameraPath. Start places the camera once at the path point
 * nearest the player. After that, LateUpdate finds that point every frame, eases toward it, sets
 * the camera back along the path by pathLag, and turns it according to the orientation mode.
 * lastPercent is the only state kept between frames, and every LateUpdate eases from it.
 */
using UnityEngine;

public class CPEPlayerPathFollow : MonoBehaviour 
{
	public enum OrientationModes {none,lookAtTarget,lookAtPathDirection};
	
	[SerializeField] private Transform player;
	[SerializeField] private Transform cam;
	[SerializeField] private CameraPath path;

    /// <summary>
    /// Path percent the camera used on the previous frame. LateUpdate eases from this value and
    /// then overwrites it.
    /// </summary>
    private float lastPercent;
    private bool ignoreNormalise;
    private int accuracy = 3;

    [SerializeField]
    public float pathLag;

    [SerializeField]
	private OrientationModes _orientationMode = OrientationModes.lookAtTarget;

	void Start () 
	{
        // Start uses accuracy 5 for a one-off precise placement; LateUpdate frames use 3 to
        // save cost.
        float playerPercent = path.GetNearestPoint(player.position, ignoreNormalise, 5);
        lastPercent = playerPercent;

        Vector3 playerTargetPosition = path.GetPathPosition(playerPercent, ignoreNormalise);

        cam.position = playerTargetPosition;

        switch (_orientationMode)
		{
		case OrientationModes.none:
			break;
			
		case OrientationModes.lookAtTarget:
			cam.rotation = Quaternion.LookRotation(player.position-cam.position);
			break;
			
			case OrientationModes.lookAtPathDirection:
			cam.rotation = Quaternion.LookRotation(path.GetPathDirection(playerPercent));			
			break;
		}
			
	}
	
	void LateUpdate () 
	{
        float playerPercent = path.GetNearestPoint(player.position, ignoreNormalise, accuracy);
        float percentDif = playerPercent - lastPercent;
        // If the percent jumps by more than half the path, lastPercent is shifted by one whole
        // path so the lerp crosses the 0/1 join the short way. For example, last 0.95 and new 0.05
        // give a difference of -0.9, so last becomes -0.05 and the lerp runs from -0.05 to 0.05.
        if (percentDif > 0.5f) lastPercent ++;
        else if (percentDif < -0.5f) lastPercent += -1;
        // With t = deltaTime*10 the percent closes about a sixth of the gap per frame at 60 fps.
        // Mathf.Lerp clamps t to 1, so a long frame snaps it to the target.
        float lagPercent = Mathf.Lerp(lastPercent, playerPercent, Time.deltaTime*10);
        lastPercent = lagPercent;

        Vector3 playerTargetPosition = path.GetPathPosition(lagPercent, ignoreNormalise);
        // The path direction is negated so that adding pathLag times it moves the target backwards
        // along the path.
        Vector3 playerTargetDirection = -path.GetPathDirection(lagPercent, !ignoreNormalise);

        // Position eases more slowly (deltaTime*2) than the percent, which adds a second layer of
        // smoothing.
        cam.position = Vector3.Lerp(cam.position, playerTargetPosition + playerTargetDirection * pathLag, Time.deltaTime*2);

        switch (_orientationMode)
		{
		case OrientationModes.none:
			break;
			
		case OrientationModes.lookAtTarget:
			Quaternion cameraRotation = Quaternion.Lerp(cam.rotation,Quaternion.LookRotation(player.position-cam.position),Time.deltaTime*2);
			// Only the eased x and w parts are kept, scaled back to unit length, so the camera
			// pitches but does not yaw or roll.
			float pitchLength = new Vector2(cameraRotation.x, cameraRotation.w).magnitude;
			cam.rotation = new Quaternion(cameraRotation.x / pitchLength, 0, 0, cameraRotation.w / pitchLength);
			break;
			
			case OrientationModes.lookAtPathDirection:
			cam.rotation = Quaternion.LookRotation(path.GetPathDirection(lagPercent));			
			break;
		}
			
	}
}
