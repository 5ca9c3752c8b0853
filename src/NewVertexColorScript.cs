/*
 * Each frame, for a non-AI player that is moving, casts a ray straight down. If the ray hits an
 * object named "Route" that has a mesh collider, vertices within radius of the hit point have
 * their color alpha eased toward 0. The edited color array is then handed to that object's
 * InteractiveItemScript. The items list holds the road object currently under the player and is
 * emptied on every hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewVertexColorScript : MonoBehaviour {

	public List<GameObject> items = new List<GameObject>();

	public float raycastLength;

	public float radius;

	public float speedFade;

	PlayerClass pclass;

	Ray ray;
	RaycastHit hit;
	MeshCollider meshCollider;
	Mesh mesh;
	Vector3[] vertices;
	Color[] colors;
	float dist;
	Transform hitTransform;
	
	void Awake()
	{
		pclass = GetComponent<PlayerClass> ();
		// The direction is fixed once; only the origin changes each frame.
		ray.direction = -Vector3.up;
	}

	void Update () {

		if (pclass && !pclass.isIA && pclass.isMoving) {
			ray.origin = transform.position;
			if (Physics.Raycast (ray, out hit, raycastLength)) {

				items.Clear ();
				items.TrimExcess ();

				if (hit.transform.gameObject.name == "Route") {
					if (!items.Contains(hit.collider.gameObject))
						items.Add (hit.collider.gameObject);
					meshCollider = hit.collider as MeshCollider;
					if (meshCollider == null)
						return;

					mesh = meshCollider.GetComponent<MeshFilter> ().mesh;
					if (mesh == null)
						return;

					vertices = mesh.vertices;
					// mesh.colors returns a copy, so these edits reach only that copy, which is
					// passed on below.
					colors = mesh.colors;
					if (vertices.Length > 0 && colors.Length > 0) {
						for (int i = 0; i < vertices.Length; i++) {


							hitTransform = hit.collider.transform;

							// Vertices are local, so each is moved into world space before its
							// distance to the world-space hit point is measured.
							dist = Mathf.Abs (Vector3.Distance (hitTransform.TransformPoint (vertices [i]), hit.point));
							if (dist <= radius) {
								colors [i] = Color.Lerp (colors [i], new Color (colors [i].r, colors [i].g, colors [i].b, 0), speedFade * Time.deltaTime);
							}
						}
						// The road object must carry an InteractiveItemScript.
						hit.collider.gameObject.GetComponent<InteractiveItemScript> ().vertexcolors = colors;
					}
				} else {
					items.Clear ();
					items.TrimExcess();
				}

			}				
		}
	}
}
