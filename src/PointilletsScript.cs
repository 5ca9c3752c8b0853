using UnityEngine;

/// <summary>
/// The dotted trail from the current player's pawn to the chosen station. Each frame it stands on
/// the pawn, faces the station and stretches along its forward axis to reach it.
/// </summary>
public class PointilletsScript : MonoBehaviour
{
	public Transform startPlayer;
	public Transform stationPlayer;

	void LateUpdate()
	{
		if (startPlayer && stationPlayer)
		{
			transform.position = startPlayer.position;
			transform.LookAt(stationPlayer);
			Vector3 scale = transform.localScale;
			transform.localScale = new Vector3(scale.x, scale.y, Vector3.Distance(startPlayer.position, stationPlayer.position));
		}
	}
}
