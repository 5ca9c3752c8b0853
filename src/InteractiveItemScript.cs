/*
 * Fades the vertex-colour alpha of this mesh, or of a hierarchy of meshes, depending on whether a
 * collider tagged Player is inside a detection sphere. Awake caches this object's own mesh
 * instance and its colours. Once the game is launched, Update runs an OverlapSphere each frame and
 * picks a behaviour from the DetectionMod. In the close-detection modes, a change in player
 * presence flips isColored and opens a 4-second window. During that window the alpha is lerped
 * each frame, and ToSetColor closes the window by clearing needToSetColor.
 */
using UnityEngine;
using System.Collections;

public class InteractiveItemScript : MonoBehaviour
{

	public enum DetectionMod
	{
		Default,
		CloseDetection,
		WalkOnDetection,
		CloseDetectionParent,
		Mixed
	}

	/// <summary>
	/// Selects the branch taken in Update; WalkOnDetection runs nothing in this script.
	/// </summary>
	public DetectionMod detection;
	public float radius;
	/// <summary>
	/// Both speeds are multiplied by Time.deltaTime to give the Lerp factor; fadeColorSpeed moves
	/// alpha toward 1 in CloseDetection and drives every PeindreEnfants fade, while fadeWhiteSpeed
	/// moves alpha toward 0 in CloseDetection and toward 1 in Mixed.
	/// </summary>
	public float fadeColorSpeed;
	public float fadeWhiteSpeed;
	public bool showRadius;
	public bool isDetected;
	/// <summary>
	/// Only the fade-window check and the gizmo use this offset; the presence check that opens the
	/// window does not.
	/// </summary>
	public Vector3 offsetSphereDetection;
	/// <summary>
	/// True for the 4 seconds after a toggle; while set, no new toggle can start.
	/// </summary>
	bool needToSetColor;
	bool isColored;

	MeshFilter meshFilter;
	Mesh myMesh;
	Mesh childMesh;
	public Color[] vertexcolors;
	public int verticesLength;

	public Collider[] hitColliders;
	public Transform[] allChildren;

	InteractiveChildrenItemScript childscript;

	bool presencePlayer;

	int layerMask;

	void Awake(){
		useGUILayout = false;
		// Only bit 11 is set, so OverlapSphere returns colliders on layer 11 alone.
		layerMask = 1 << 11;

		meshFilter = GetComponent<MeshFilter> ();
		if (meshFilter) {
			// MeshFilter.mesh gives this object its own mesh instance, so later colour writes
			// affect only this renderer.
			myMesh = meshFilter.mesh;
		} else {
			myMesh = null;
		}
		if (myMesh) {
			verticesLength = myMesh.vertices.Length;
			vertexcolors = myMesh.colors;
		}

	}

	void Update ()
	{

		if(GameManager.gm.gameLaunched){
		if (detection == DetectionMod.WalkOnDetection) {

		} else if(detection == DetectionMod.Mixed){
			// Mixed has no timed window. It fades while a player is near, isColored is false (only
			// the close-detection branches set it) and the current player's items list lacks this
			// object.
			hitColliders = Physics.OverlapSphere (transform.position, radius,layerMask);
			if (hitColliders.Length > 0) {
				if (!isColored) {
					bool isClosePlayer = false;
					for (int i = 0; i < hitColliders.Length; i++) {
						if (hitColliders [i].gameObject.CompareTag ("Player")) {
							isClosePlayer = true;
						}
					}
					if (isClosePlayer) {
						if (UIManager.uim.currentPlayer) {
							if (UIManager.uim.currentPlayer.GetComponent<NewVertexColorScript> ()) {
								if (!UIManager.uim.currentPlayer.GetComponent<NewVertexColorScript> ().items.Contains (gameObject)) {
			
									if (myMesh) {
										int length = myMesh.vertices.Length;
										Color[] vertexColorsTemp = myMesh.colors;
										if (length > 0) {
											if (vertexColorsTemp.Length > 0) {
												for (int i = 0; i < length; i++) {
													// Only alpha changes; with fadeWhiteSpeed 5 and
													// deltaTime 0.02 the factor is 0.1, so alpha goes 0
													// → 0.1 → 0.19 → 0.271, nearing 1 geometrically.
													vertexColorsTemp [i] = Color.Lerp (vertexColorsTemp [i], new Color (vertexColorsTemp [i].r, vertexColorsTemp [i].g, vertexColorsTemp [i].b, 1), fadeWhiteSpeed * Time.deltaTime);
												}
												myMesh.colors = vertexColorsTemp;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		} else if (detection == DetectionMod.CloseDetection || detection == DetectionMod.CloseDetectionParent) {

			hitColliders = Physics.OverlapSphere (transform.position, radius, layerMask);
			if (hitColliders.Length > 0) {
				// A toggle happens only when presence differs from isColored and no window is
				// open, so a player standing still fires it once.
				presencePlayer = false;
				for (int i = 0; i < hitColliders.Length; i++) {
					if (hitColliders [i].CompareTag ("Player")) {
						presencePlayer = true;
					}
				}
				if (!presencePlayer) {
					if (!needToSetColor) {
						if (isColored) {
							isColored = false;
							needToSetColor = true;
							// For example, a player entering sets isColored, and the 4-second
							// coroutine keeps the fade below running for that long.
							StartCoroutine (ToSetColor (4));
						}
					}
				} else {
					if (!needToSetColor) {
						if (!isColored) {
							isColored = true;
							needToSetColor = true;
							StartCoroutine (ToSetColor (4));
						}
					}
				}
			} else {
				// An empty hit list counts as the player being absent.
				if (!needToSetColor) {
					if (isColored) {
						isColored = false;
						needToSetColor = true;
						StartCoroutine (ToSetColor (4));
					}
				}
			}
		}

		if (needToSetColor) {
			if (detection == DetectionMod.CloseDetection) {
				hitColliders = Physics.OverlapSphere (transform.position + offsetSphereDetection, radius, layerMask);
				if (hitColliders.Length > 0) {
					presencePlayer = false;
					for (int i = 0; i < hitColliders.Length; i++) {
						if (hitColliders [i].CompareTag ("Player")) {
							presencePlayer = true;
							// Setting i past the end stops the loop at the first Player match.
							i = hitColliders.Length;
						}
					}
					if (!presencePlayer) {
						if (verticesLength > 0) {

							if (vertexcolors.Length > 0) {
								for (int i = 0; i < verticesLength; i++) {
									// No player in the offset sphere means alpha moves back toward
									// 1.
									vertexcolors [i] = Color.Lerp (vertexcolors [i], new Color (vertexcolors [i].r, vertexcolors [i].g, vertexcolors [i].b, 1), fadeColorSpeed * Time.deltaTime);
									
								}
								myMesh.colors = vertexcolors;
							}


						}
					} else {
						if (verticesLength > 0) {

							if (vertexcolors.Length > 0) {
								for (int i = 0; i < verticesLength; i++) {
									vertexcolors [i] = Color.Lerp (vertexcolors [i], new Color (vertexcolors [i].r, vertexcolors [i].g, vertexcolors [i].b, 0), fadeWhiteSpeed * Time.deltaTime);
									
								}
								myMesh.colors = vertexcolors;
							}

						}

					}


				} else {
					if (verticesLength > 0) {

						if (vertexcolors.Length > 0) {
							for (int i = 0; i < verticesLength; i++) {
								vertexcolors [i] = Color.Lerp (vertexcolors [i], new Color (vertexcolors [i].r, vertexcolors [i].g, vertexcolors [i].b, 1), fadeColorSpeed * Time.deltaTime);
								
							}
							myMesh.colors = vertexcolors;
						}

					}
				}
			} else if (detection == DetectionMod.CloseDetectionParent) {

				hitColliders = Physics.OverlapSphere (transform.position + offsetSphereDetection, radius, layerMask);
				if (hitColliders.Length > 0) {
					
					presencePlayer = false;
					for (int i = 0; i < hitColliders.Length; i++) {
						if (hitColliders [i].gameObject.CompareTag ("Player")) {
							presencePlayer = true;
						}
					}
					if (!presencePlayer) {
						
						// PeindreEnfants(1) means absent, so fade toward opaque; 0 means present.
						PeindreEnfants (1);
					} else {
					
						PeindreEnfants (0);
					}
				} else {
					
					PeindreEnfants (1);
				}
			}
		}
		}
	}

	/// <summary>
	/// Sets alpha to 1 at once, with no lerp. In CloseDetectionParent mode it does this for every
	/// MeshFilter in the hierarchy, including this object's, because GetComponentsInChildren
	/// includes the root.
	/// </summary>
	void ResetVertexColor(){
		if (detection != DetectionMod.CloseDetectionParent) {
			if (myMesh) {
				// This local shadows the cached field, so the count is read fresh from the mesh.
				int verticesLength = myMesh.vertices.Length;
				Color[] colorsVertex = myMesh.colors;
				for (int i = 0; i < verticesLength; i++) {
					colorsVertex [i].a = 1;
				}
				myMesh.colors = colorsVertex;
			}
		} else {
			Transform[] children;
			children = GetComponentsInChildren<Transform> ();
			foreach (Transform child in children) {
				if (child.GetComponent<MeshFilter> ()) {
					childMesh = child.GetComponent<MeshFilter> ().mesh;
					Vector3[] vertices = childMesh.vertices;
					Color[] vertexColor = childMesh.colors;
		
					for (int i = 0; i < vertices.Length; i++) {
						vertexColor [i].a = 1;
					}
					childMesh.colors = vertexColor;
				}
			}
		}
	}

	void OnDrawGizmos ()
	{
		if (showRadius) {
			Color col = Gizmos.color;
			col = Color.yellow;
			col.a = 0.2f;
			Gizmos.color = col;

			Gizmos.DrawSphere (transform.position + offsetSphereDetection, radius);
		}
	}

	public IEnumerator ToSetColor (float time)
	{
		// Holding needToSetColor true until this wait ends is what gives the fade its 4-second
		// duration.
		yield return new WaitForSeconds (time);
		needToSetColor = false;
	}


	/// <summary>
	/// Lerps this mesh's cached colours toward alpha, then sets the paint flags on every
	/// InteractiveChildrenItemScript in the hierarchy. Values other than 0 or 1 leave the flags
	/// untouched.
	/// </summary>
	void PeindreEnfants(int alpha){
		if (myMesh) {
			if (verticesLength > 0) {
				if (vertexcolors.Length > 0) {
					for (int i = 0; i < verticesLength; i++) {
						vertexcolors [i] = Color.Lerp (vertexcolors [i], new Color (vertexcolors [i].r, vertexcolors [i].g, vertexcolors [i].b, alpha), fadeColorSpeed * Time.deltaTime);
						
					}
					myMesh.colors = vertexcolors;
				}
			}
		}

		allChildren = GetComponentsInChildren<Transform> ();
		for (int i = 0; i < allChildren.Length; i++) {
			childscript = allChildren [i].GetComponent<InteractiveChildrenItemScript> ();
			if (childscript) {
				if (alpha == 0) {
					childscript.paintColor = true;
					childscript.paintWhite = false;
				} else if (alpha == 1) {
					childscript.paintWhite = true;
					childscript.paintColor = false;
				}
				// The child's coroutine runs on this MonoBehaviour. A new one starts on every
				// call, and during a window that is every frame.
				StartCoroutine (childscript.ToSetColor (4));
			}
		}


	}

}
