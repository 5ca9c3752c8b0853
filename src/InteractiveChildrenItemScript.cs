/*
 * Fades the alpha of this object's mesh vertex colors each frame. While only paintWhite is set,
 * alpha eases toward 1; while only paintColor is set, it eases toward 0. Awake caches the mesh and
 * its color array, and Update lerps that array and writes it back to the mesh. ToSetColor, run as
 * a coroutine, clears both flags after a delay, which stops the fade.
 */
using UnityEngine;
using System.Collections;


public class InteractiveChildrenItemScript : MonoBehaviour
{
	public bool paintColor;
	public bool paintWhite;

	public float fadeColorSpeed;
	public float fadeWhiteSpeed;

	MeshFilter meshFilter;

	Mesh myMesh;

	public Color[] vertexcolors;

	public int verticesLength;

	void Awake()
	{
		useGUILayout = false;
		meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		if (meshFilter)
		{

			// Reading mesh (not sharedMesh) gives this object its own mesh instance, so color
			// edits stay on this object.
			myMesh = meshFilter.mesh;
		}
	else
	{
			myMesh = null;
		}
		// Only meshes that already carry vertex colors are cached; otherwise verticesLength stays
		// 0 and Update changes nothing.
		if (myMesh && myMesh.colors.Length > 0)
		{
			verticesLength = myMesh.vertices.Length;
			vertexcolors = myMesh.colors;
		}
	}

	void Update()
	{
		// If both flags are set, or neither, no branch runs.
		if (paintWhite && !paintColor) {
			if (myMesh && verticesLength > 0 && vertexcolors.Length > 0) {
				for (int i = 0; i < verticesLength; i++) {
					// With fadeWhiteSpeed 2 and a 0.016 s frame, each frame closes about 3.2% of
					// the remaining gap to alpha 1; rgb stays as is.
					vertexcolors[i] = Color.Lerp (vertexcolors [i], new Color (vertexcolors [i].r, vertexcolors [i].g, vertexcolors [i].b, 1), fadeWhiteSpeed * Time.deltaTime);
				}
				myMesh.colors = vertexcolors;
			}
		} else
		if (paintColor && !paintWhite) {
			if (myMesh && verticesLength > 0 && vertexcolors.Length > 0) {
				for (int i = 0; i < verticesLength; i++) {
					vertexcolors [i] = Color.Lerp (vertexcolors [i], new Color (vertexcolors [i].r, vertexcolors [i].g, vertexcolors [i].b, 0f), fadeColorSpeed * Time.deltaTime);
				}
				myMesh.colors = vertexcolors;
			}
		}
	}

	public IEnumerator ToSetColor(float time){
		yield return new WaitForSeconds (time);
		paintWhite = false;
		paintColor = false;
	}

}
