/*
 * Captures the screen into a texture once the frame has finished rendering. It then shows that
 * texture as a sprite on the Image of the object named Snapshot_Image, after freeing the previous
 * capture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SnapshotTestScript : MonoBehaviour
{

	public Texture2D snapshot;


	public void TakeAPic()
	{
		StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
	}

	public IEnumerator TakeSnapshot (int width, int height)
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully drawn screen.
		yield return new WaitForEndOfFrame();

		Texture2D snap = new Texture2D(width, height, TextureFormat.RGB24, true);
		snap.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		snap.Apply();

		// The previous shot and the sprite made of it are released before this one replaces them.
		if(snapshot)
		{
			Destroy(GameObject.Find("Snapshot_Image").GetComponent<Image>().sprite);
			Destroy(snapshot);
		}
		snapshot = snap;

		if(snapshot)
		{
			ApplyShot();
		}
	}

	public void ApplyShot()
	{
		Rect rect = new Rect (0,0,snapshot.width, snapshot.height);

		GameObject.Find("Snapshot_Image").GetComponent<Image>().sprite = Sprite.Create(snapshot, rect, new Vector2(0f, 0f));
	}

}
