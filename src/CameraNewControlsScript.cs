/*
 * Drives the main board camera of a turn-based board game and routes every EasyTouch gesture made
 * on the board. Each frame, Update moves the `character` marker along an iTween path: for a human
 * it follows swipe speed (DetectKeys, then FindFloorAndRotation, then MoveCharacter), and for an
 * AI it follows the AI's piece. The camera's parent then lerps toward that marker plus `offset`.
 * Taps select a station on the first touch and confirm the move through PlayerManager on the
 * second, while pinches move the camera along its local axis between zoomMin and zoomMax.
 * Coroutines swap cameras, canvases and scene roots to enter and leave station scenes, with the
 * flags isScripted, isOnCinematic and isOnDrag gating motion and isInStationEffect marking a
 * station visit in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HedgehogTeam.EasyTouch;
using SmartLocalization;
using UnityEngine.UI;
using AmplifyColor;
using AmplifyMotion;
using AmplifyBloom;
using UnityEngine.SceneManagement;

public class CameraNewControlsScript : MonoBehaviour
{
	/// <summary>
	/// Static handle assigned in Awake, so other scripts reach the camera as
	/// CameraNewControlsScript.ccs; if several instances exist, the last one to awake is the one
	/// stored.
	/// </summary>
	public static CameraNewControlsScript ccs;
	public GameObject taptapCloudsEffect;
	public GameObject cursor_Prefab;
	public GameObject dottedTrail_Prefab;
	public GameObject groundImpactEffect;
	public GameObject waterImpactEffect;
	public GameObject forestImpactEffect;

	/// <summary>
	/// Base sensitivity used by SetJoystickSpeedWithZoom; the joystick axes get this value plus a
	/// share of it that scales with the current zoom.
	/// </summary>
	public float speedTranslationMax;

	/// <summary>
	/// Bounds on the camera's local z. Every clamp in this file pairs zoomMax with a local y of
	/// -6.18 and zoomMin with a local y of 3.56, so the two values move together.
	/// </summary>
	public float zoomMax;
	public float zoomMin;
	public float speedZoom;
	public bool isCenterCamera;
	/// <summary>
	/// While true, Update skips all path and camera motion. CenterCamera and BackToNormalZoom set
	/// it; the iTween completion callbacks EndScriptedCamera or FinishZoom clear it, as does
	/// HideEchoppe.
	/// </summary>
	public bool isScripted;
	/// <summary>
	/// Blocks Update motion and station taps just like isScripted, but only EndCinematicCamera
	/// clears it, and StartIAGame is what calls that.
	/// </summary>
	public bool isOnCinematic;
	/// <summary>
	/// Set by On_DragStart and cleared by LerpCamera one gesture delta after the drag ends. While
	/// it is true, the human player's swipe drives pathPosition and the panorama camera's z clamp
	/// in Update is paused.
	/// </summary>
	public bool isOnDrag;
	public bool isOnPinch;
	/// <summary>
	/// Cleared in FinishMoveToPath.
	/// </summary>
	public bool isBetweenJourney;
	public GameObject haloPrefab;
	public enum Direction
	{
		Forward,
		Reverse,
	}
	/// <summary>
	/// Each station scene has its own camera. Transitions enable one of these and disable this
	/// object's Camera through ActivateCamera and DeactivateCamera, so each object must carry a
	/// Camera component.
	/// </summary>
	public GameObject cameraPanoramas;
	public GameObject cameraEchoppe;
	public GameObject cameraLegendaryShop;
	public GameObject cameraShopCrossroads;
	public GameObject cameraTemple;
	public GameObject cameraTempleCrossroads;
	public GameObject cameraAmulets;
	public GameObject cameraRelais;
	public GameObject cameraRencontre;
	public GameObject cameraRencontreCrossroads;
	public GameObject cameraCalligraphy;
	/// <summary>
	/// Canvas groups shown or hidden with their camera; every element must carry a Canvas
	/// component, because the Show and Hide loops toggle Canvas.enabled directly.
	/// </summary>
	public GameObject[] canvasMainCamera;
	public GameObject[] canvasCameraPanoramas;
	public GameObject[] canvasCameraTemple;
	public GameObject[] canvasCameraRelais;
	public GameObject[] canvasCameraRencontre;
	/// <summary>
	/// Scene roots switched on by ShowSceneStations. HideSceneStations turns off only the Relais,
	/// Rencontre, Shop, Temple and Panoramas roots; the other roots are closed explicitly by the
	/// Quit and Hide coroutines.
	/// </summary>
	public GameObject sceneStations;
	public GameObject sceneRelais;
	public GameObject sceneTemple;
	public GameObject sceneTempleCrossroads;
	public GameObject sceneAmulets;
	public GameObject sceneShop;
	public GameObject sceneShopCrossroads;
	public GameObject sceneLegendaryShop;
	public GameObject sceneRencontre;
	public GameObject sceneRencontreCrossroads;
	public GameObject sceneCalligraphy;
	public GameObject scenePanoramas;
	/// <summary>
	/// Parent position stored by SaveOriginPoint and tweened back to by BackToOriginPoint.
	/// </summary>
	private Vector3 originPoint;
	private int currentTutorial;
	private GameObject cursor;
	/// <summary>
	/// The single dotted-trail instance running from the current piece to the selected station.
	/// Each new selection destroys the old instance first, and a non-null value is what tells the
	/// tap handlers that a selection is currently on screen.
	/// </summary>
	private GameObject dottedTrail;
	public bool hdGraphics;
	private Vector3 localPos;
	public MonoBehaviour depthOfField;
	/// <summary>
	/// None while no drag is active. On the usual board Right advances pathPosition and Left moves
	/// it back; on the isAidoToTokyo board the meaning is reversed. On_Drag stores the opposite of
	/// the finger's direction, so dragging left moves the view forward.
	/// </summary>
	public EasyTouch.SwipeDirection directionSwipe = EasyTouch.SwipeDirection.None;
	/// <summary>
	/// Path nodes for iTween.PointOnPath. GameManager.gm.isAidoToTokyo selects
	/// controlPathAlternative instead of controlPath.
	/// </summary>
	public Transform[] controlPath;
	public Transform[] controlPathAlternative;
	/// <summary>
	/// The point the camera's parent follows. MoveCameraToStation, MoveCameraToBatiment and
	/// CenterCameraOnPlayer move it without touching any player piece.
	/// </summary>
	public Transform character;
	/// <summary>
	/// Path parameter fed to iTween.PointOnPath after `% 1`. DetectKeys keeps it in [0, 0.98], and
	/// MoveCameraToStation sets it to the station id divided by 55.
	/// </summary>
	public float pathPosition;
	private RaycastHit hit;
	/// <summary>
	/// Downward raycast length from the path point in FindFloorAndRotation; when nothing is hit
	/// within 5 units, floorPosition keeps its previous value.
	/// </summary>
	private float rayLength = 5f;
	public float speedStart;
	/// <summary>
	/// Path speed from the current drag, recomputed in On_Drag and reset to 0 at drag start and on
	/// a direction change. DetectKeys multiplies it by Time.deltaTime each frame.
	/// </summary>
	private float speed;
	public float speedMax;
	/// <summary>
	/// The x and z of the camera parent's target are the marker's x and z plus this offset; the y
	/// target is the parent's current y plus offset.y.
	/// </summary>
	public Vector3 offset = Vector3.zero;
	private Direction characterDirection;
	private Vector3 floorPosition;
	/// <summary>
	/// This object's Camera. Its enabled flag is how Update, On_Pinch and the drag handlers tell
	/// whether the board view is the one on screen.
	/// </summary>
	private Camera camera;
	private Vector3 vPos;
	/// <summary>
	/// Refreshed from UIManager.uim.currentPlayer on each unscripted Update of the board view. The
	/// Hide coroutines and ShowSceneStations read it, so it holds the player seen by the last such
	/// frame.
	/// </summary>
	private PlayerClass currentPlayerClass;
	/// <summary>
	/// Set when a move onto a station is confirmed and cleared when that station's scene hands
	/// control back to the board; HidePanorama reads it to decide how a collection panorama ends.
	/// </summary>
	public bool isInStationEffect;
	/// <summary>
	/// During the tutorial, while this is true Update moves the marker along the path every frame
	/// regardless of drag; StopTutoTravelling clears it.
	/// </summary>
	public bool cameraTravelling;

	public bool isConnectedToInternet;
	/// <summary>
	/// Tutorial progress. While isTutorial is 1, tutoShopDone gates swiping, station camera jumps
	/// and the shop dialogues; HideEchoppe sets it.
	/// </summary>
	public bool tutoShopDone;
	public bool tutoCollectionDone;
	public bool tutoRelaisDone;
	public bool tutoAchievements;
	/// <summary>
	/// Each flag stops its tutorial help popup from showing more than once while this component
	/// lives.
	/// </summary>
	public bool firstTimeRelais = false;
	public bool firstTimeTemple = false;
	public bool firstTimeRencontre = false;
	public bool firstTimeRiziere = false;
	public bool firstTimeMontagne = false;
	public bool firstTimeMer = false;
	public bool firstTimeSourceChaude = false;
	public bool firstTimeFerme = false;
	public bool firstSouvenirBought = false;

	/// <summary>
	/// Reference point for drag speed; it is reset at drag start and whenever the mapped swipe
	/// direction changes.
	/// </summary>
	private Vector2 startDragPosition;
	/// <summary>
	/// The temple coin under the finger when the drag began. It is cleared after a throw or at drag
	/// end, so a coin is thrown at most once per drag.
	/// </summary>
	private GameObject coinToSwipe;
	private float temp;
	private float pathPercent;
	private Vector3 coordinateOnPath;
	private Animator anim;
	/// <summary>
	/// True while a panorama opened from the collection is on screen; HidePanorama uses it to
	/// choose the return path and then clears it.
	/// </summary>
	private bool isPanoramaFromCollection;

	/// <summary>
	/// Runs before every Start, so other scripts can use ccs from their own Start.
	/// </summary>
	void Awake()
	{
		ccs = this;
	}

	/// <summary>
	/// Start caches the Camera and the initial speed; Update depends on `camera`, so the object
	/// must carry a Camera component.
	/// </summary>
	void Start ()
	{ 
		camera = GetComponent<Camera>();       
		speed = speedStart;
	}
	
	/// <summary>
	/// Per-frame motion: refresh the current player, turn swipes or AI movement into marker moves,
	/// then lerp the camera toward the marker, and finally clamp the panorama camera's depth.
	/// </summary>
	void Update ()
	{
		// Any station scene disables this camera, which freezes board motion until the scene
		// returns.
		if (camera.enabled) 
		{
			if (!isScripted && !isOnCinematic)
			{
				// When currentPlayer is missing, the previous currentPlayerClass stays in use.
				if (UIManager.uim.currentPlayer) 
				{
					currentPlayerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
				}

				if (currentPlayerClass)
				{
					if (isOnDrag)
					{
						// Only single-finger drags move along the path, because two fingers are a
						// pinch; an AI's turn ignores human swipes.
						if (EasyTouch.GetTouchCount () <= 1 && !currentPlayerClass.isIA) 
						{
							// Offline, the marker can be swiped only while the piece stands still;
							// online, swiping is also allowed while it moves.
							if (!currentPlayerClass.isMoving || (GameManager.gm.onlineGame && currentPlayerClass.isMoving))
							{
								// With isTutorial at 1, swiping stays locked until the shop step
								// is done and the tutorial travelling has stopped.
								if (PlayerPrefs.GetInt ("isTutorial") == 0 || (PlayerPrefs.GetInt ("isTutorial") == 1 && !cameraTravelling && tutoShopDone))
								{
									// iTween.Stop() with no arguments stops every tween in the
									// scene, so a CenterCamera or zoom tween cannot fight the
									// swipe.
									if (iTween.tweens.Count > 0) 
									{
										iTween.Stop ();
									}
									// The order matters: DetectKeys advances pathPosition,
									// FindFloorAndRotation turns it into a ground point, and
									// MoveCharacter places the marker there.
									DetectKeys ();
									FindFloorAndRotation ();
									MoveCharacter ();
								}
							}

						}
					}
					else if (!isOnDrag && PlayerManager.pmscript.howManyIAPlayers > 0 && currentPlayerClass.isIA)
					{
						// The marker tracks an AI piece while it moves, or even while it stands
						// still when skipAnimAI is set.
						if (currentPlayerClass.isMoving || (!currentPlayerClass.isMoving && PlayerManager.pmscript.skipAnimAI))
						{
							if (PlayerPrefs.GetInt ("isTutorial") == 0 || (PlayerPrefs.GetInt ("isTutorial") == 1 && !cameraTravelling && tutoShopDone))
							{
								MoveCharacter ();
							}
						}
					}
					// Tutorial travelling: the marker is pushed along the path every frame,
					// because FindFloorAndRotation adds 0.01 per second to pathPosition in
					// tutorial mode.
					if (PlayerPrefs.GetInt ("isTutorial") == 1 && cameraTravelling)
					{
						if (iTween.tweens.Count > 0)
						{
							iTween.Stop ();
						}
						FindFloorAndRotation ();
						MoveCharacter ();
					}
				}		

				// The camera moves only when x is more than 0.01 off; a difference in z alone does
				// not trigger a move. Example: a parent x of 10.005 against a target of 10.0 gives
				// no move.
				if (Mathf.Abs (transform.parent.position.x - (character.position.x + offset.x)) > 0.01f) 
				{
					// For an AI player, MoveCharacter already calls MoveCamera, so here the AI
					// case moves the camera only during a multi-finger touch.
					if (EasyTouch.GetTouchCount() > 1 ||  !currentPlayerClass || !currentPlayerClass.isIA)
					{
						MoveCamera ();
					}
				}
			}
		} 

		// Keeps the panorama camera's local z in [-0.1, 0] whenever no drag is active. Values
		// outside the range snap to the nearer bound: z 0.3 becomes 0 and z -0.4 becomes -0.1.
		if (cameraPanoramas && cameraPanoramas.activeSelf && !isOnDrag) 
		{
			vPos = cameraPanoramas.transform.localPosition;
			if (vPos.z < 0 && vPos.z > -0.1f)
			{
				if (vPos.z > 0) 
				{
					vPos.z = 0;
					cameraPanoramas.transform.localPosition = vPos;
				} 
				else if (vPos.z < -0.1f) 
				{
					vPos.z = -0.1f;
					cameraPanoramas.transform.localPosition = vPos;
				}
			} 
			else if (vPos.z > 0) 
			{
				vPos.z = 0;
				cameraPanoramas.transform.localPosition = vPos;
			} 
			else if (vPos.z < -0.1f) 
			{
				vPos.z = -0.1f;
				cameraPanoramas.transform.localPosition = vPos;
			}
		}
	}
	

	/// <summary>
	/// EasyTouch events are static, so the handlers must be removed on disable; otherwise they
	/// would keep firing into an inactive component.
	/// </summary>
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += On_SimpleTap;
		EasyTouch.On_Pinch += On_Pinch;
		EasyTouch.On_PinchEnd += On_PinchEnd;	
		EasyTouch.On_DragStart += On_DragStart;					
		EasyTouch.On_Drag += On_Drag;	
		EasyTouch.On_DragEnd += On_DragEnd;				
	}

	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		EasyTouch.On_Pinch -= On_Pinch;
		EasyTouch.On_PinchEnd -= On_PinchEnd;	
		EasyTouch.On_DragStart -= On_DragStart;		
		EasyTouch.On_Drag -= On_Drag;	
		EasyTouch.On_DragEnd -= On_DragEnd;				
	}

	/// <summary>
	/// Removing a handler that is already gone does nothing in C#, so repeating the unsubscription
	/// here after OnDisable has no effect beyond covering destruction.
	/// </summary>
	void OnDestroy()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		EasyTouch.On_Pinch -= On_Pinch;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_DragStart -= On_DragStart;					
		EasyTouch.On_Drag -= On_Drag;	
		EasyTouch.On_DragEnd -= On_DragEnd;						
	}

	/// <summary>
	/// Dispatches on the tapped object's tag. A Station tap selects the station on the first touch
	/// and confirms the move on the second, an Annexe tap picks the crossroads variant of the
	/// selected station, and any other tap clears the selection. After that, independent checks
	/// handle help boxes, items, coins, meals and ground effects.
	/// </summary>
	public void On_SimpleTap( Gesture gesture )
	{
		if (gesture.pickedObject)
		{
			// Acts only on a human turn with the minimap shown, read from the map panel's animator
			// bool "isShow", which HideMiniMap turns off during station scenes.
			if (gesture.pickedObject.CompareTag("Station") && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA && UIManager.uim.map_Panel.GetComponent<Animator>().GetBool("isShow"))
			{
				if (!isScripted && !isOnCinematic && !gesture.isOverGui)
				{
					StationClass stationClass = gesture.pickedObject.GetComponent<StationClass> ();					
					PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
					// The tapped collider can sit two levels below the StationClass, so the lookup
					// falls back to the grandparent.
					if (!stationClass)
					{
						stationClass = gesture.pickedObject.transform.parent.parent.GetComponent<StationClass> ();
					}
					// First tap on this station: select it and show it. The confirming second tap
					// is the branch further down, reached once isSelected is true.
					if (!stationClass.isSelected) 
					{
						// The touch effect spawns 0.25 above the sphere collider's centre in world
						// space.
						Vector3 posStation = stationClass.gameObject.transform.TransformPoint (stationClass.gameObject.GetComponent<SphereCollider> ().center) + new Vector3 (0, 0.25f, 0);
						GameObject cloudEffect = Instantiate (stationClass.touchParticlesEffect, posStation, taptapCloudsEffect.transform.rotation);
						// During the tutorial the camera jumps to the tapped station only after
						// the shop step is done.
						if (PlayerPrefs.GetInt ("isTutorial") == 0 || (PlayerPrefs.GetInt ("isTutorial") == 1 && tutoShopDone)) 
						{
							MoveCameraToStation (stationClass.gameObject);
						}

						// Tutorial dialogues: every station dialogue is hidden first, then at most
						// one matching the station type, or the panorama name for panoramas, is
						// shown.
						if (PlayerPrefs.GetInt ("isTutorial") == 1) 
						{
							if (tutoCollectionDone) 
							{
								UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Show");
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (false);

								if (stationClass.type == StationClass.Stations.Echoppe) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Rencontre) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Riziere") 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Montagne") 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Mer") 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Ferme) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.SourceChaude) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Temple) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Relais) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (true);
								}
							}

							// Before the shop step, only station id 1 is an accepted target;
							// tapping any other station shows the redirect dialogue.
							if (!tutoShopDone)
							{
								if (stationClass.id != 1) 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
									UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Show");
								} 
								else 
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (true);
								}
							}
						}

						// Keeps a single selection: every other selected station is deselected,
						// and every station's help box is hidden, this one included.
						for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
						{
							if (PlateauManager.pm.stations [i] != stationClass.gameObject && PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected) 
							{
								PlateauManager.pm.stations [i].GetComponent<StationClass> ().DeselectStation ();
								PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected = false;
							}

							if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox != null) 
							{
								PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox.SetActive (false);
							}
						}
						// Online, only the device whose network id owns the current player, or
						// owns the neutral piece being played, may select.
						if (!GameManager.gm.onlineGame || GameManager.gm.yourPlayerIdOnNetwork == playerClass.id || (playerClass.isNeutre && playerClass.online_id == GameManager.gm.yourPlayerIdOnNetwork)) 
						{
							// Moves go only forward: the target's id must be greater than the id
							// of the station the player stands on.
							if (!playerClass.isIA && playerClass.stationActuelle != stationClass.gameObject && playerClass.stationActuelle.GetComponent<StationClass> ().id < stationClass.id) 
							{
								for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
								{
									if (PlateauManager.pm.stations [i] == stationClass.gameObject) 
									{
										// A station is selectable when it has room, or when it is
										// exactly full and the friendship amulet is active.
										// Example: with 2 emplacements and 2 occupants it is
										// selected only with the amulet; otherwise isSelected
										// stays false, so the next tap runs this first-tap branch
										// again instead of confirming.
										if (stationClass.occupants.Count < stationClass.emplacements || (stationClass.occupants.Count == stationClass.emplacements && playerClass.isFriendshipAmuletActivated)) 
										{
											stationClass.isSelected = true;
										}
									}
								}

								// The previous trail is removed and the cursor is parked far
								// off-screen at (-1000, -1000, 0) before being placed on the new
								// station.
								if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
								{
									ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
									Destroy (dottedTrail);
								}
									
								ObjectsPoolScript.op.curseur.GetComponent<CurseurDetectionScript> ().SetCurseur ();
								ObjectsPoolScript.op.curseur.transform.Find ("IconSprite").GetComponent<SpriteRenderer> ().sprite = stationClass.iconMap;

								// The cursor gets a refusal mark and the NOPE sound when the
								// station is full without the amulet, when a non-neutral player
								// has 0 coins at a Temple or Echoppe, or when a panorama level
								// equals the checked value (3 for Riziere, 4 for Montagne, 5 for
								// Mer). In classic mode that panorama case applies to non-neutral
								// players; in crossroads mode it applies only when the cerisier
								// deck is empty.
								if ((stationClass.occupants.Count == stationClass.emplacements && !playerClass.isFriendshipAmuletActivated) || 
									(stationClass.type == StationClass.Stations.Temple && playerClass.piece == 0 && !playerClass.isNeutre) || 
									(stationClass.type == StationClass.Stations.Echoppe && playerClass.piece == 0 && !playerClass.isNeutre) || 
									(PlayerPrefs.GetInt("PlayWithCrossroads") == 0 && stationClass.type == StationClass.Stations.Panorama && 
										((stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
											(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
												stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5)) && 
											!playerClass.isNeutre)) ||
									(PlayerPrefs.GetInt("PlayWithCrossroads") == 1 && stationClass.type == StationClass.Stations.Panorama && 
										(stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
											(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
												stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5)) &&
										GameManager.gm.cerisier.Count == 0)) 
								{
									GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().soundSelection = AudioButtonSoundsScript.ButtonSounds.NOPE;
									GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().SetButtonSound ();
									ObjectsPoolScript.op.curseur.transform.Find ("CloseSprite").gameObject.SetActive (true);
									// Only the first matching reason is reported: tutorial mode
									// uses the guide dialogue, and otherwise the panel under
									// restrictionsPanel that names the reason is shown.
									if (PlayerPrefs.GetInt ("isTutorial") == 1) 
									{
										if (stationClass.occupants.Count == stationClass.emplacements && !playerClass.isFriendshipAmuletActivated) 
										{
											UIManager.uim.guideFirstInn_Panel.SetActive (true);
											UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (true);
											UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SelectStation").gameObject.SetActive (false);
											UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
										} 
										else 
										{
											UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (false);
										}
									} 
									else 
									{
										if (stationClass.occupants.Count == stationClass.emplacements && !playerClass.isFriendshipAmuletActivated) 
										{
											UIManager.uim.restrictionsPanel.transform.Find ("NoPlace_Panel").gameObject.SetActive (true);
										} 
										else if (stationClass.type == StationClass.Stations.Temple && playerClass.piece == 0 && !playerClass.isNeutre) 
										{
											UIManager.uim.restrictionsPanel.transform.Find ("NoMoney_Panel").gameObject.SetActive (true);
										} 
										else if (stationClass.type == StationClass.Stations.Echoppe && playerClass.piece == 0 && !playerClass.isNeutre) 
										{
											UIManager.uim.restrictionsPanel.transform.Find ("NoMoney_Panel").gameObject.SetActive (true);
										}
										else
										{
											if (PlayerPrefs.GetInt("PlayWithCrossroads") == 1 && stationClass.type == StationClass.Stations.Panorama) 
											{
												if ((stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
													(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
														stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5)) &&
													GameManager.gm.cerisier.Count == 0)
												{
													UIManager.uim.restrictionsPanel.transform.Find ("CompleteAndNoCherryTrees_Panel").gameObject.SetActive (true);
												}
											}

											if (PlayerPrefs.GetInt ("PlayWithCrossroads") == 0 && stationClass.type == StationClass.Stations.Panorama)
											{
												if (((stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
													(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
														(stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5 )))) 
													&& !playerClass.isNeutre) 
												{
													UIManager.uim.restrictionsPanel.transform.Find ("CompletePanorama_Panel").gameObject.SetActive (true);
												}
											}
										}
									}								
								} 
								else 
								{
									// No refusal: the OK sound plays and the refusal mark is
									// hidden.
									GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().soundSelection = AudioButtonSoundsScript.ButtonSounds.OK;
									GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().SetButtonSound ();
									ObjectsPoolScript.op.curseur.transform.Find ("CloseSprite").gameObject.SetActive (false);
								}

								// The cursor sits on the station, and a new trail links the
								// current piece to it through PointilletsScript's start and
								// station transforms.
								ObjectsPoolScript.op.curseur.transform.position = stationClass.gameObject.transform.position;
										
								dottedTrail = Instantiate (dottedTrail_Prefab, UIManager.uim.currentPlayer.transform.position, dottedTrail_Prefab.transform.rotation);
								dottedTrail.GetComponent<PointilletsScript> ().startPlayer = UIManager.uim.currentPlayer.transform;
								dottedTrail.GetComponent<PointilletsScript> ().stationPlayer = stationClass.gameObject.transform;
								// Outside the tutorial, the station's help box is shown together
								// with the selection.
								if (PlayerPrefs.GetInt ("isTutorial") == 0 && stationClass.helpbox != null) 
								{
									stationClass.helpbox.SetActive (true);
								}
								stationClass.SelectStation ();
							}
						}
					} 
					else if (!tutoShopDone && PlayerPrefs.GetInt("isTutorial") == 1)
					{
						// Second tap during the tutorial before the shop step: only station id 1
						// is confirmed, and any other id re-shows the redirect dialogue.
						if (stationClass.id == 1)
						{
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.SetActive (false);
							stationClass.isSelected = false;
								// Short-circuit order matters: DeplacerJoueurSurStation runs only
								// when every player has a character and the turn is human, and its
								// result decides whether the move took place.
								if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !playerClass.isIA && PlayerManager.pmscript.DeplacerJoueurSurStation(stationClass.gameObject)) 
								{									
									isInStationEffect = true;
									if (GameManager.gm.onlineGame) 
									{
										// Online, the turn is flagged as new and the other clients
										// replay the move by station id.
										PlayerManager.pmscript.isNewTurn = true;
										PlayerManager.pmscript.photonView.RPC ("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationClass.id);
									}

									// Selection visuals are cleared only when a trail exists;
									// SetOutlineColorBatiment restores the building outlines.
									if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
									{
										PlateauManager.pm.SetOutlineColorBatiment();
										ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
										Destroy (dottedTrail);
									}

									if (stationClass.helpbox != null) 
									{
										stationClass.helpbox.SetActive (false);
									}

									// Relais moves and neutral-piece moves keep the camera where
									// it is. Ferme and SourceChaude also start
									// ZoomCameraToBatimentCoroutine, which ends the turn after 3
									// seconds.
									if (stationClass.type != StationClass.Stations.Relais && !playerClass.isNeutre) 
									{
										MoveCameraToBatiment (stationClass.gameObject.transform.Find ("Batiment").gameObject);
										if (stationClass.type == StationClass.Stations.Ferme || stationClass.type == StationClass.Stations.SourceChaude) 
										{
											StartCoroutine (ZoomCameraToBatimentCoroutine ());	
										} 
									}
								}
						} 
						else 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);

							// A tap on a help box keeps the selection; anything else clears the
							// cursor, the trail and every selected station.
							if (!gesture.pickedObject.CompareTag("Helpbox") && ObjectsPoolScript.op.curseur != null && dottedTrail != null && !gesture.isOverGui) 
							{
								ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
								Destroy (dottedTrail);
								for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
								{
									if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected) 
									{
										PlateauManager.pm.stations [i].GetComponent<StationClass> ().DeselectStation ();
										PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected = false;
										if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox != null) 
										{
											PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox.SetActive (false);
										}
									}
								}
							}
						}
					}
					else 
					{
						// Confirming tap: the flag is cleared before the move is attempted, so if
						// DeplacerJoueurSurStation refuses, the next tap starts a fresh selection.
						stationClass.isSelected = false;
						if (PlayerManager.pmscript.AllPlayersHaveCharacter () && !playerClass.isIA && PlayerManager.pmscript.DeplacerJoueurSurStation (stationClass.gameObject)) 
						{
							isInStationEffect = true;

							if (GameManager.gm.onlineGame) 
							{
								PlayerManager.pmscript.isNewTurn = true;
								PlayerManager.pmscript.photonView.RPC ("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationClass.id);
							}

							// The two-player tutorial panel appears on the first neutral move
							// only, and the stored pref is set to 0 so it never returns.
							if (playerClass.isNeutre && PlayerPrefs.GetInt("isTutorial2Players") == 1 && !UIManager.uim.firstNeutralMove)
							{
								UIManager.uim.tuto2players.SetActive(true);
								UIManager.uim.firstNeutralMove = true;
								PlayerPrefs.SetInt("isTutorial2Players",0);
							}

							if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
							{
								PlateauManager.pm.SetOutlineColorBatiment();
								ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
								Destroy (dottedTrail);
							}
							if (stationClass.helpbox != null) 
							{
								stationClass.helpbox.SetActive (false);
							}
							if (stationClass.type != StationClass.Stations.Relais && !playerClass.isNeutre) 
							{
								MoveCameraToBatiment (stationClass.gameObject.transform.Find ("Batiment").gameObject);
								if (stationClass.type == StationClass.Stations.Ferme || stationClass.type == StationClass.Stations.SourceChaude) 
								{
									StartCoroutine (ZoomCameraToBatimentCoroutine ());	
								} 
							}
							// Tutorial cleanup after a confirmed move: the guide hides, every help
							// popup is turned off, and then at most one first-time popup for this
							// station type is shown.
							if (PlayerPrefs.GetInt ("isTutorial") == 1) 
							{
								UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Hide");
								if (tutoCollectionDone)
								{
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (false);
								}
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SelectStation").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.SetActive (false);
								UIManager.uim.helpTuto_Temple.SetActive (false);
								UIManager.uim.helpTuto_SourceChaude.SetActive (false);
								UIManager.uim.helpTuto_Ferme.SetActive (false);
								UIManager.uim.helpTuto_Rencontre.SetActive (false);
								UIManager.uim.helpTuto_Relais.SetActive (false);
								UIManager.uim.helpTuto_Riziere.SetActive (false);
								UIManager.uim.helpTuto_Montagne.SetActive (false);
								UIManager.uim.helpTuto_Mer.SetActive (false);

								// The else-if chain shows at most one popup per move, and each
								// firstTime flag makes its popup one-shot.
								if (stationClass.type == StationClass.Stations.Temple && !firstTimeTemple) 
								{
									firstTimeTemple = true;
									UIManager.uim.helpTuto_Temple.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.SourceChaude && !firstTimeSourceChaude) 
								{
									firstTimeSourceChaude = true;
									UIManager.uim.helpTuto_SourceChaude.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Ferme && !firstTimeFerme) 
								{
									firstTimeFerme = true;
									UIManager.uim.helpTuto_Ferme.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Rencontre && !firstTimeRencontre) 
								{
									firstTimeRencontre = true;
									UIManager.uim.helpTuto_Rencontre.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Relais && !firstTimeRelais) 
								{
									firstTimeRelais = true;
									UIManager.uim.helpTuto_Relais.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Riziere" && !firstTimeRiziere) 
								{
									firstTimeRiziere = true;
									UIManager.uim.helpTuto_Riziere.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Montagne" && !firstTimeMontagne) 
								{
									firstTimeMontagne = true;
									UIManager.uim.helpTuto_Montagne.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Mer" && !firstTimeMer) 
								{
									firstTimeMer = true;
									UIManager.uim.helpTuto_Mer.SetActive (true);
								}
							}
						}
					}
				}
			}
			/// Tap sur une annexe Crossroads
			else if (gesture.pickedObject.CompareTag("Annexe") && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA && UIManager.uim.map_Panel.GetComponent<Animator>().GetBool("isShow"))
			{
				// An annex tap acts only if its station is already selected. It clears the
				// selection and sets annexeCrossroadsChosen before the entry checks run, so the
				// flag stays set even when the checks refuse entry.
				if (!isScripted && !isOnCinematic && !gesture.isOverGui)
				{
					StationClass stationClass = gesture.pickedObject.GetComponent<StationClass> ();					
					PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
					if (!stationClass)
					{
						stationClass = gesture.pickedObject.transform.parent.parent.GetComponent<StationClass> ();
					}
					if (stationClass.isSelected)
					{
						Debug.Log ("J'ai sélectionné l'annexe Crossroads de la station.");
						stationClass.isSelected = false;
						stationClass.annexeCrossroadsChosen = true;
						if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !playerClass.isIA)
						{
							// Entry rules: a Panorama annex needs cerisier cards left, a
							// SourceChaude annex needs bathouse cards and at least 1 coin, a Ferme
							// annex needs at least 2 coins, and any other type goes straight
							// through. A refusal clears the selection through
							// PressOutsideCollider.
							if (stationClass.type == StationClass.Stations.Panorama) 
							{
								if (GameManager.gm.cerisier.Count > 0) 
								{
									/// Confirm Cerisier boat choice
									ConfirmCrossroadsAnnexeChoice (playerClass, stationClass);		
								} 
								else 
								{
									Debug.Log ("Plus de cartes Cerisier disponibles !");
									PressOutsideCollider (gesture);
								}
							} 
							else if (stationClass.type == StationClass.Stations.SourceChaude) 
							{
								if (GameManager.gm.bathouses.Count > 0) 
								{
									/// Confirm BatHouse boat choice
									if (playerClass.piece >= 1) 
									{
										ConfirmCrossroadsAnnexeChoice (playerClass, stationClass);
									} 
									else 
									{
										Debug.Log ("Pas assez de pièce pour aller au Bathouse !");
										PressOutsideCollider (gesture);
									}
								} 
								else 
								{
									Debug.Log ("Plus de cartes Bathouses disponibles !");
									PressOutsideCollider (gesture);
								}
							}
							else if (stationClass.type == StationClass.Stations.Ferme) 
							{
								/// Confirm Games boat choice
								if (playerClass.piece >= 2) 
								{
									ConfirmCrossroadsAnnexeChoice (playerClass, stationClass);
								} 
								else 
								{
									Debug.Log ("Pas assez de pièce pour aller à la salle de jeux !");
									PressOutsideCollider (gesture);
								}
							}
							else
							{
								ConfirmCrossroadsAnnexeChoice (playerClass, stationClass);
							}									
						}
					}
				}
			}
			else if (!gesture.pickedObject.CompareTag("Helpbox")) 
			{
				// A tap on empty board clears the selection only when a trail is shown and the tap
				// is not over the GUI.
				if (ObjectsPoolScript.op.curseur != null && dottedTrail != null && !gesture.isOverGui) 
				{
					ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
					Destroy (dottedTrail);
					for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
					{
						if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected) 
						{
							PlateauManager.pm.stations [i].GetComponent<StationClass> ().DeselectStation ();
							PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected = false;
							if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox != null) 
							{
								PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox.SetActive (false);
							}
						}
					}
					// During the tutorial before the shop step, clearing the selection brings back
					// the "enter shop" prompt.
					if (PlayerPrefs.GetInt ("isTutorial") == 1 && !tutoShopDone) 
					{
						UIManager.uim.guideFirstInn_Panel.SetActive (true);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (true);
						UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Show");
					}
				}
				// With the collection step done, a tap on empty board hides every station dialogue
				// of the tutorial guide.
				if (PlayerPrefs.GetInt ("isTutorial") == 1 && !gesture.isOverGui && tutoCollectionDone)
				{
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (false);
				}
			}			
			// Help boxes open their popup outside the tutorial only; HelpBoxScript sits on the
			// tapped object's parent.
			if (gesture.pickedObject.CompareTag("Helpbox") && !gesture.isOverGui)
			{
				if (PlayerPrefs.GetInt ("isTutorial") == 0)
				{
					gesture.pickedObject.transform.parent.GetComponent<HelpBoxScript> ().ShowPopUp ();
				}
			}
			if (gesture.pickedObject.CompareTag("Item"))
			{
				gesture.pickedObject.GetComponent <ItemPrefabScript>().PickIt();
			}

			if (gesture.pickedObject.CompareTag("Item_Recompense"))
			{
				gesture.pickedObject.SetActive (false);
			}

			if (gesture.pickedObject.CompareTag("Item_CarteSouvenir"))
			{
				UIManager.uim.AddEchoppeItemToCollection ();
			}
			// Souvenir items are selected on the shop bench; a tap on the object named "Etablis"
			// refreshes the bench animators instead.
			if (gesture.pickedObject.CompareTag("Item_Souvenir") && !gesture.isOverGui)
			{
				UIManager.uim.SelectEchoppeItem (gesture.pickedObject);
			}
			else if (gesture.pickedObject.name == "Etablis")
			{
				UIManager.uim.SetItemsAnimatorsEtablit ();
			}

			// Tapping a temple coin throws it, adds 1 coin for the current player, recomputes the
			// ranking and refreshes the temple score; the upward swipes in On_Drag do the same.
			if (!gesture.isOverGui && gesture.pickedObject.CompareTag("Item_Coin"))
			{				
				StartCoroutine(UIManager.uim.LaunchPieceToTemple (gesture.pickedObject));
				PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
				PlayerManager.pmscript.AddCoinsToTemple (playerClass, 1);
				List<GameObject> playerRank = new List<GameObject> ();
				playerRank = PlayerManager.pmscript.ClassementTemple ();
				UIManager.uim.SetTempleScore (playerRank);
				gesture.pickedObject.GetComponent<RandomSoundScript>().PlaySound();
			}

			// A meal slot counts its child transforms: a filled slot is selected, while an empty
			// slot clears the table and resets the cook's welcome line.
			if (gesture.pickedObject.CompareTag("PositionRepasRelais") && !gesture.isOverGui)
			{
				int compteur = 0;
				foreach (Transform child in gesture.pickedObject.transform)
				{
					if (child)
					{
						compteur++;
					}
				}
				if (compteur > 0)
				{
					UIManager.uim.SelectRepasRelais(gesture.pickedObject);
				}
				else
				{
					UIManager.uim.CleanRepasTable ();
					cameraRelais.transform.Find ("Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.CuistotWelcome");
					UIManager.uim.sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive (false);
				}
			}
			else if (gesture.pickedObject.name == "TableRepas" && !gesture.isOverGui)
			{
				UIManager.uim.CleanRepasTable ();
				cameraRelais.transform.Find ("Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.CuistotWelcome");
				UIManager.uim.sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive (false);
			}

			// Ground effects raycast 100 units from the main camera through Input.mousePosition
			// rather than the gesture position, and spawn the effect at the hit; the ocean effect
			// is raised 0.25.
			if (gesture.pickedObject.CompareTag("Foret") && !gesture.isOverGui) 
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 100))
				{
					Instantiate (forestImpactEffect, hit.point + new Vector3(0,0f,0), forestImpactEffect.transform.rotation);
				}	
				gesture.pickedObject.GetComponent<RandomSoundScript>().PlaySound();
			}

			if (gesture.pickedObject.CompareTag("Continent") && !gesture.isOverGui) 
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 100))
				{
					Instantiate (groundImpactEffect, hit.point, groundImpactEffect.transform.rotation);
				}	 
				// The continent's sound component sits on its parent, unlike the forest and ocean
				// ones.
				gesture.pickedObject.transform.parent.GetComponent<RandomSoundScript>().PlaySound();
			}

			if (gesture.pickedObject.CompareTag("Ocean") && !gesture.isOverGui)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 100))
				{
					Instantiate (waterImpactEffect, hit.point + new Vector3(0,0.25f,0), waterImpactEffect.transform.rotation);
				}
				gesture.pickedObject.GetComponent<RandomSoundScript>().PlaySound();
			}
		}
	}

	/// <summary>
	/// The minimap counterpart of a board tap: it resolves the board station, then runs the same
	/// select-then-confirm flow as the Station branch of On_SimpleTap.
	/// </summary>
	public void SimpleTapOnStationMap (GameObject station)
	{
		if (!isScripted && !isOnCinematic && !UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA && UIManager.uim.map_Panel.GetComponent<Animator>().GetBool("isShow"))
		{

			GameObject stationRelais = null;

			// An ordinary minimap entry names its station with 6 extra trailing characters, which
			// are cut off: a 13-character name looks up the object named by its first 7.
			if (station.name != "Relais_Start_Point" && station.name != "Relais_End_Point")
			{
				stationRelais = GameObject.Find (station.name.Substring (0, station.name.Length - 6));
			}
			else if (!GameManager.gm.isAidoToTokyo)
			{
				// Relais endpoints map to indices of PlateauManager.pm.stations by journey:
				// journey 1 uses 0 and 14, journey 2 uses 14 and 27, journey 3 uses 27 and 41, and
				// journey 4 uses 41 and 54.
				switch (PlayerManager.pmscript.idJourney)
				{
				case 1:
					if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [0];
					} 
					else if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [14];
					}
					break;
				case 2:
					if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [14];
					} 
					else if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [27];
					}
					break;
				case 3:
					if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [27];
					} 
					else if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [41];
					}
					break;
				case 4:
					if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [41];
					} 
					else if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [54];
					}
					break;
				}
			}
			else 
			{
				// On the isAidoToTokyo board the journeys run the legs in reverse: journey 1 uses
				// start 41 and end 54, and journey 4 uses start 0 and end 14.
				switch (PlayerManager.pmscript.idJourney)
				{
				case 1:
					if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [54];
					} 
					else if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [41];
					}
					break;
				case 2:
					if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [41];
					} 
					else if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [27];
					}
					break;
				case 3:
					if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [27];
					} 
					else if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [14];
					}
					break;
				case 4:
					if (station.name == "Relais_End_Point") 
					{
						stationRelais = PlateauManager.pm.stations [14];
					} 
					else if (station.name == "Relais_Start_Point") 
					{
						stationRelais = PlateauManager.pm.stations [0];
					}
					break;
				}
			}

			StationClass stationClass = stationRelais.GetComponent<StationClass> ();					
			PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
			// First tap on this station: the same selection flow as the board tap, including the
			// camera jump, the tutorial dialogues and the single-selection loop.
			if (!stationClass.isSelected) 
			{
				Vector3 posStation = stationRelais.transform.TransformPoint(stationRelais.GetComponent<SphereCollider>().center) + new Vector3(0,0.25f,0);
				GameObject cloudEffect = Instantiate (stationClass.touchParticlesEffect, posStation, taptapCloudsEffect.transform.rotation); 
				if (PlayerPrefs.GetInt ("isTutorial") == 0 || (PlayerPrefs.GetInt ("isTutorial") == 1 && tutoShopDone)) 
				{
					MoveCameraToStation (stationRelais);
				}

				if (PlayerPrefs.GetInt ("isTutorial") == 1) 
				{
					if (tutoCollectionDone) 
					{
						UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Show");
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (false);

						if (stationClass.type == StationClass.Stations.Echoppe) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Rencontre) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Riziere") 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Montagne") 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Mer") 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Ferme) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.SourceChaude) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Temple) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (true);
						} 
						else if (stationClass.type == StationClass.Stations.Relais) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (true);
						}
					}

					if (!tutoShopDone)
					{
						if (stationClass.id != 1) 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
							UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Show");
						} 
						else 
						{
							UIManager.uim.guideFirstInn_Panel.SetActive (true);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (true);
						}
					}
				}

				for (int i = 0; i < PlateauManager.pm.stations.Count; i++)
				{
					if (PlateauManager.pm.stations [i] != stationClass.gameObject && PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected) 
					{
						PlateauManager.pm.stations [i].GetComponent<StationClass> ().DeselectStation ();
						PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected = false;
					}
				}
				if (!GameManager.gm.onlineGame || GameManager.gm.yourPlayerIdOnNetwork == playerClass.id || (playerClass.isNeutre && playerClass.online_id == GameManager.gm.yourPlayerIdOnNetwork)) 
				{
					if (!playerClass.isIA && playerClass.stationActuelle != stationClass.gameObject && playerClass.stationActuelle.GetComponent<StationClass> ().id < stationClass.id) 
					{
						for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
						{
							// As on the map tap, a full station is selected with the friendship
							// amulet.
							if (PlateauManager.pm.stations [i] == stationClass.gameObject && (stationClass.occupants.Count < stationClass.emplacements || playerClass.isFriendshipAmuletActivated))
							{
								stationClass.isSelected = true;
							}
						}
						// When a trail was already shown, it is removed together with every
						// station's help box before the new selection appears.
						if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
						{
							ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
							Destroy (dottedTrail);
							for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
							{
								if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox != null) 
								{
									PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox.SetActive (false);
								}
							}
						}
						ObjectsPoolScript.op.curseur.GetComponent<CurseurDetectionScript> ().SetCurseur ();
						ObjectsPoolScript.op.curseur.transform.Find ("IconSprite").GetComponent<SpriteRenderer> ().sprite = stationClass.iconMap;
						// Same refusal test as the board tap: full without amulet, no coins at
						// Temple or Echoppe, or a panorama at its checked level.
						if ((stationClass.occupants.Count == stationClass.emplacements && !playerClass.isFriendshipAmuletActivated) || 
							(stationClass.type == StationClass.Stations.Temple && playerClass.piece == 0 && !playerClass.isNeutre) || 
							(stationClass.type == StationClass.Stations.Echoppe && playerClass.piece == 0 && !playerClass.isNeutre) || 
							(PlayerPrefs.GetInt("PlayWithCrossroads") == 0 && stationClass.type == StationClass.Stations.Panorama && 
								((stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
									(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
										stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5)) && 
									!playerClass.isNeutre)) ||
							(PlayerPrefs.GetInt("PlayWithCrossroads") == 1 && stationClass.type == StationClass.Stations.Panorama && 
								(stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
									(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
										stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5)) &&
								GameManager.gm.cerisier.Count == 0)) 
						{
							GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().soundSelection = AudioButtonSoundsScript.ButtonSounds.NOPE;
							GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().SetButtonSound ();
							ObjectsPoolScript.op.curseur.transform.Find ("CloseSprite").gameObject.SetActive (true);
							if (PlayerPrefs.GetInt ("isTutorial") == 1) 
							{
								// The full-station messages in this branch compare only occupants
								// with emplacements.
								if (stationClass.occupants.Count == stationClass.emplacements)
								{
									UIManager.uim.guideFirstInn_Panel.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (true);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SelectStation").gameObject.SetActive (false);
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
								} 
								else 
								{
									UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (false);
								}
							} 
							else 
							{
								if (stationClass.occupants.Count == stationClass.emplacements) 
								{
									UIManager.uim.restrictionsPanel.transform.Find ("NoPlace_Panel").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Temple && playerClass.piece == 0 && !playerClass.isNeutre) 
								{
									UIManager.uim.restrictionsPanel.transform.Find ("NoMoney_Panel").gameObject.SetActive (true);
								} 
								else if (stationClass.type == StationClass.Stations.Echoppe && playerClass.piece == 0 && !playerClass.isNeutre) 
								{
									UIManager.uim.restrictionsPanel.transform.Find ("NoMoney_Panel").gameObject.SetActive (true);
								}
								else
								{
									if (PlayerPrefs.GetInt("PlayWithCrossroads") == 1 && stationClass.type == StationClass.Stations.Panorama) 
									{
										if ((stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
											(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
												stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5)) &&
											GameManager.gm.cerisier.Count == 0)
										{
											UIManager.uim.restrictionsPanel.transform.Find ("CompleteAndNoCherryTrees_Panel").gameObject.SetActive (true);
										}
									}

									if (PlayerPrefs.GetInt ("PlayWithCrossroads") == 0 && stationClass.type == StationClass.Stations.Panorama)
									{
										if (((stationClass.nom == "Panorama Riziere" && playerClass.niveauPanoramaRiziere == 3 || 
											(stationClass.nom == "Panorama Montagne" && playerClass.niveauPanoramaMontagne == 4 || 
												(stationClass.nom == "Panorama Mer" && playerClass.niveauPanoramaMer == 5 )))) 
											&& !playerClass.isNeutre) 
										{
											UIManager.uim.restrictionsPanel.transform.Find ("CompletePanorama_Panel").gameObject.SetActive (true);
										}
									}
								}
							}								
						} 
						else 
						{
							GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().soundSelection = AudioButtonSoundsScript.ButtonSounds.OK;
							GameManager.gm.audioManager.transform.Find ("Sfx/Select_Station").GetComponent<AudioButtonSoundsScript> ().SetButtonSound ();
							ObjectsPoolScript.op.curseur.transform.Find ("CloseSprite").gameObject.SetActive (false);
						}
						ObjectsPoolScript.op.curseur.transform.position = stationClass.gameObject.transform.position;
								
						dottedTrail = Instantiate (dottedTrail_Prefab, UIManager.uim.currentPlayer.transform.position, dottedTrail_Prefab.transform.rotation);
						dottedTrail.GetComponent<PointilletsScript> ().startPlayer = UIManager.uim.currentPlayer.transform;
						dottedTrail.GetComponent<PointilletsScript> ().stationPlayer = stationClass.gameObject.transform;
						if (PlayerPrefs.GetInt ("isTutorial") == 0 && stationClass.helpbox != null) 
						{
							stationClass.helpbox.SetActive (true);
						}
						stationClass.SelectStation ();
					}
				}
			} 
			else if (PlayerPrefs.GetInt("PlayWithCrossroads") == 0)
			{
				// Confirming from the minimap happens only in classic mode; with crossroads on, a
				// second minimap tap on a selected station does nothing, and the annex is chosen
				// on the board instead.
				if (!tutoShopDone && PlayerPrefs.GetInt("isTutorial") == 1)
				{
					if (stationClass.id == 1)
					{
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
						UIManager.uim.guideFirstInn_Panel.SetActive (false);
						stationClass.isSelected = false;
							if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !playerClass.isIA && PlayerManager.pmscript.DeplacerJoueurSurStation(stationClass.gameObject))
							{
								isInStationEffect = true;
								if (GameManager.gm.onlineGame) 
								{
									PlayerManager.pmscript.isNewTurn = true;
									PlayerManager.pmscript.photonView.RPC ("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationClass.id);
								}
								if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
								{
									PlateauManager.pm.SetOutlineColorBatiment();
									ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
									Destroy (dottedTrail);
								}
								if (stationClass.helpbox != null) 
								{
									stationClass.helpbox.SetActive (false);
								}
								if (stationClass.type != StationClass.Stations.Relais && !playerClass.isNeutre) 
								{
									MoveCameraToBatiment (stationClass.gameObject.transform.Find ("Batiment").gameObject);
									if (stationClass.type == StationClass.Stations.Ferme || stationClass.type == StationClass.Stations.SourceChaude) 
									{
										StartCoroutine (ZoomCameraToBatimentCoroutine ());	
									} 
								}
							}
					} 
					else 
					{
						UIManager.uim.guideFirstInn_Panel.SetActive (true);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (true);
						UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
						if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) {
							ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
							Destroy (dottedTrail);
							for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
							{
								if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected) 
								{
									PlateauManager.pm.stations [i].GetComponent<StationClass> ().DeselectStation ();
									PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected = false;
									if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox != null) 
									{
										PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox.SetActive (false);
									}
								}
							}
						}
					}
				}
				else 
				{
					// Classic confirm: the flag is cleared first, then the move is attempted,
					// mirroring the board tap's confirm branch.
					stationClass.isSelected = false;
					if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !playerClass.isIA && PlayerManager.pmscript.DeplacerJoueurSurStation(stationClass.gameObject))
					{
						isInStationEffect = true;

						if (playerClass.isNeutre && PlayerPrefs.GetInt("isTutorial2Players") == 1 && !UIManager.uim.firstNeutralMove)
						{
							UIManager.uim.tuto2players.SetActive(true);
							UIManager.uim.firstNeutralMove = true;
							PlayerPrefs.SetInt("isTutorial2Players",0);
						}

						if (GameManager.gm.onlineGame) 
						{
							PlayerManager.pmscript.isNewTurn = true;
							PlayerManager.pmscript.photonView.RPC ("DeplacerJoueurSurStation_Online", PhotonTargets.Others, stationClass.id);
						}
						if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
						{
							PlateauManager.pm.SetOutlineColorBatiment();
							ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
							Destroy (dottedTrail);
						}
						if (stationClass.helpbox != null) 
						{
							stationClass.helpbox.SetActive (false);
						}
						if (stationClass.type != StationClass.Stations.Relais && !playerClass.isNeutre) 
						{
							MoveCameraToBatiment (stationClass.gameObject.transform.Find ("Batiment").gameObject);
							if (stationClass.type == StationClass.Stations.Ferme || stationClass.type == StationClass.Stations.SourceChaude) 
							{
								StartCoroutine (ZoomCameraToBatimentCoroutine ());	
							} 
						}
						if (PlayerPrefs.GetInt ("isTutorial") == 1) 
						{
							UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Hide");
							if (tutoCollectionDone)
							{
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (false);
								UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (false);
							}
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SelectStation").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_ValidateShop").gameObject.SetActive (false);
							UIManager.uim.guideFirstInn_Panel.SetActive (false);						
							UIManager.uim.helpTuto_Temple.SetActive (false);
							UIManager.uim.helpTuto_SourceChaude.SetActive (false);
							UIManager.uim.helpTuto_Ferme.SetActive (false);
							UIManager.uim.helpTuto_Rencontre.SetActive (false);
							UIManager.uim.helpTuto_Relais.SetActive (false);
							UIManager.uim.helpTuto_Riziere.SetActive (false);
							UIManager.uim.helpTuto_Montagne.SetActive (false);
							UIManager.uim.helpTuto_Mer.SetActive (false);

							if (stationClass.type == StationClass.Stations.Temple && !firstTimeTemple) 
							{
								firstTimeTemple = true;
								UIManager.uim.helpTuto_Temple.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.SourceChaude && !firstTimeSourceChaude) 
							{
								firstTimeSourceChaude = true;
								UIManager.uim.helpTuto_SourceChaude.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.Ferme && !firstTimeFerme) 
							{
								firstTimeFerme = true;
								UIManager.uim.helpTuto_Ferme.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.Rencontre && !firstTimeRencontre) 
							{
								firstTimeRencontre = true;
								UIManager.uim.helpTuto_Rencontre.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.Relais && !firstTimeRelais) 
							{
								firstTimeRelais = true;
								UIManager.uim.helpTuto_Relais.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Riziere" && !firstTimeRiziere) 
							{
								firstTimeRiziere = true;
								UIManager.uim.helpTuto_Riziere.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Montagne" && !firstTimeMontagne) 
							{
								firstTimeMontagne = true;
								UIManager.uim.helpTuto_Montagne.SetActive (true);
							} 
							else if (stationClass.type == StationClass.Stations.Panorama && stationClass.nom == "Panorama Mer" && !firstTimeMer) 
							{
								firstTimeMer = true;
								UIManager.uim.helpTuto_Mer.SetActive (true);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Carries out a crossroads annex move after On_SimpleTap's checks. The camera jumps to the
	/// "Annexe_Crossroads" child and zooms only for SourceChaude with at least 1 coin or Ferme with
	/// at least 2; the coin counts are read again after the move.
	/// </summary>
	public void ConfirmCrossroadsAnnexeChoice (PlayerClass pclass, StationClass sclass)
	{		
		if (PlayerManager.pmscript.DeplacerJoueurSurStation(sclass.gameObject)) 
		{									
			isInStationEffect = true;
			if (GameManager.gm.onlineGame) 
			{
				PlayerManager.pmscript.isNewTurn = true;
				PlayerManager.pmscript.photonView.RPC ("DeplacerJoueurSurStation_Online", PhotonTargets.Others, sclass.id);
			}

			if (pclass.isNeutre && PlayerPrefs.GetInt("isTutorial2Players") == 1 && !UIManager.uim.firstNeutralMove)
			{
				UIManager.uim.tuto2players.SetActive(true);
				UIManager.uim.firstNeutralMove = true;
				PlayerPrefs.SetInt("isTutorial2Players",0);
			}

			if (ObjectsPoolScript.op.curseur != null && dottedTrail != null) 
			{
				PlateauManager.pm.SetOutlineColorBatiment();
				ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
				Destroy (dottedTrail);
			}

			if (sclass.helpbox != null) 
			{
				sclass.helpbox.SetActive (false);
			}

			if (sclass.type != StationClass.Stations.Relais && !pclass.isNeutre) 
			{
				// Source chaude : camera zoom pour bathouse
				if (sclass.type == StationClass.Stations.SourceChaude) 
				{
					if (pclass.piece >= 1) 
					{
						MoveCameraToBatiment (sclass.gameObject.transform.Find ("Annexe_Crossroads").gameObject);
						StartCoroutine (ZoomCameraToBatimentCoroutine ());
					}
				}
				// Ferme : camera zoom pour salle de jeux
				else if (sclass.type == StationClass.Stations.Ferme) 
				{
					if (pclass.piece >= 2)
					{
						MoveCameraToBatiment (sclass.gameObject.transform.Find ("Annexe_Crossroads").gameObject);
						StartCoroutine (ZoomCameraToBatimentCoroutine ());
					}
				}										
			}
		}
	}

	/// <summary>
	/// Clears the selection, the trail and the help boxes the same way a tap on empty board does;
	/// the annex branch calls it when entry is refused.
	/// </summary>
	public void PressOutsideCollider (Gesture gesture)
	{
		if (!gesture.pickedObject.CompareTag("Helpbox")) 
		{
			if (ObjectsPoolScript.op.curseur != null && dottedTrail != null && !gesture.isOverGui) 
			{
				ObjectsPoolScript.op.curseur.transform.position = new Vector3 (-1000, -1000, 0);
				Destroy (dottedTrail);
				for (int i = 0; i < PlateauManager.pm.stations.Count; i++) 
				{
					if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected) 
					{
						PlateauManager.pm.stations [i].GetComponent<StationClass> ().DeselectStation ();
						PlateauManager.pm.stations [i].GetComponent<StationClass> ().isSelected = false;
						if (PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox != null) 
						{
							PlateauManager.pm.stations [i].GetComponent<StationClass> ().helpbox.SetActive (false);
						}
					}
				}
				if (PlayerPrefs.GetInt ("isTutorial") == 1 && !tutoShopDone) 
				{
					UIManager.uim.guideFirstInn_Panel.SetActive (true);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop2").gameObject.SetActive (false);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (true);
					UIManager.uim.guideIntro_Panel.GetComponent<Animator> ().SetTrigger ("Show");
				}
			}
			if (PlayerPrefs.GetInt ("isTutorial") == 1 && !gesture.isOverGui && tutoCollectionDone)
			{
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Shop").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Rencontre").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Riziere").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Montagne").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Mer").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Ferme").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_SourceChaude").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Temple").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_Relais").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_StationFull").gameObject.SetActive (false);
			}
		}
	}
		
	/// <summary>
	/// Averages the world positions of the given objects and returns zero for an empty list.
	/// Example: (0,0,0) and (4,2,6) give (2,1,3).
	/// </summary>
	private Vector3 GetMeanVector(List<GameObject> positions)
	{
		if (positions.Count == 0)
			return Vector3.zero;

		float x = 0f;
		float y = 0f;
		float z = 0f;
		foreach (GameObject pos in positions)
		{
			x += pos.transform.position.x;
			y += pos.transform.position.y;
			z += pos.transform.position.z;
		}
		return new Vector3(x / positions.Count, y / positions.Count, z / positions.Count);
	}

	/// <summary>
	/// Pinch zoom moves the camera along its own forward axis by speedZoom × deltaPinch ×
	/// deltaTime. Example: 10 × 3 × 0.02 gives 0.6 units. Strictly inside the range it moves
	/// freely; at a bound it moves only back inward, and every crossing snaps to the bound's fixed
	/// y and z.
	/// </summary>
	public void On_Pinch( Gesture gesture )
	{
		// Ignored when more than two fingers touch or when the board camera is off.
		if (gesture.touchCount <= 2 && camera.enabled)
		{
			isOnPinch = true; 
			// On calcule le zoom                                     
			if (transform.localPosition.z < zoomMax && (transform.localPosition.z > zoomMin))
			{
				transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);
				if (transform.localPosition.z >= zoomMax)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, -6.18f, zoomMax);
				}

				if (transform.localPosition.z <= zoomMin)
				{
					transform.localPosition = new Vector3 (transform.localPosition.x, 3.56f, zoomMin);
				}
			}
			else
			{
				/// Gestion du zoom max
				if (transform.localPosition.z >= zoomMax)
				{
					// At zoomMax only a negative deltaPinch moves the camera; a positive one just
					// re-snaps it to the bound.
					if (gesture.deltaPinch < 0)
					{
						transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);
						if (transform.localPosition.z >= zoomMax)
						{
							transform.localPosition = new Vector3 (transform.localPosition.x, -6.18f, zoomMax);
						}

						if (transform.localPosition.z <= zoomMin)
						{
							transform.localPosition = new Vector3 (transform.localPosition.x, 3.56f, zoomMin);
						}
					}
					else
					{
						transform.localPosition = new Vector3 (transform.localPosition.x, -6.18f, zoomMax);
					}
				}
				/// Gestion du zoom min
				if (transform.localPosition.z <= zoomMin)
				{
					// At zoomMin only a positive deltaPinch moves the camera back inward.
					if (gesture.deltaPinch > 0)
					{
						transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);
						if (transform.localPosition.z >= zoomMax)
						{
							transform.localPosition = new Vector3 (transform.localPosition.x, -6.18f, zoomMax);
						}

						if (transform.localPosition.z <= zoomMin)
						{
							transform.localPosition = new Vector3 (transform.localPosition.x, 3.56f, zoomMin);
						}
					}
					else
					{
						transform.localPosition = new Vector3 (transform.localPosition.x, 3.56f, zoomMin);
					}
				}
			}
		}
	}

	/// <summary>
	/// A final clamp after the pinch ends, since the last Translate could overshoot a bound.
	/// </summary>
	public void On_PinchEnd( Gesture gesture )
	{
		// Gestion du zoom max
		if (transform.localPosition.z >= zoomMax)
		{
			transform.localPosition = new Vector3 (transform.localPosition.x, -6.18f, zoomMax);
		}

		if (transform.localPosition.z <= zoomMin)
		{
			transform.localPosition = new Vector3 (transform.localPosition.x, 3.56f, zoomMin);
		}
		isOnPinch = false; 
	}

	/// <summary>
	/// A new drag cancels the pending LerpCamera from the previous drag. Stopping by name works
	/// only because LerpCamera is started by name. Speed restarts at 0, and a coin under the finger
	/// is remembered for a throw.
	/// </summary>
	public void On_DragStart( Gesture gesture)
	{
		if ((camera.enabled || cameraTemple.activeSelf) && UIManager.uim.currentPlayer && !UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().isIA && !gesture.isOverGui) 
		{
			StopCoroutine ("LerpCamera");
			isOnDrag = true;
			startDragPosition = gesture.position;
			speed = 0f;
			if (gesture.pickedObject) 
			{
				if (gesture.pickedObject.CompareTag ("Item_Coin")) 
				{
					coinToSwipe = gesture.pickedObject;
				}
			}
		}
	}

	/// <summary>
	/// Maps each swipe to the opposite path direction and turns drag distance over drag time into
	/// path speed. Upward swipes that began on a temple coin throw the coin instead of moving.
	/// </summary>
	public void On_Drag(Gesture gesture)
	{
		if ((camera.enabled || cameraTemple.activeSelf) && UIManager.uim.currentPlayer && !UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().isIA && !gesture.isOverGui) 
		{
			EasyTouch.SwipeDirection previousSwipe = directionSwipe;
			switch (gesture.swipe) 
			{
			case EasyTouch.SwipeDirection.Left:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			case EasyTouch.SwipeDirection.DownLeft:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			case EasyTouch.SwipeDirection.UpLeft:
				if (coinToSwipe != null && coinToSwipe.CompareTag ("Item_Coin")) {
					// The coin's collider is disabled at once, so the same coin cannot be tapped
					// or thrown again while it flies to the temple.
					gesture.pickedObject.GetComponent<SphereCollider> ().enabled = false;
					StartCoroutine (UIManager.uim.LaunchPieceToTemple (gesture.pickedObject));
					PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
					PlayerManager.pmscript.AddCoinsToTemple (playerClass, 1);
					List<GameObject> playerRank = new List<GameObject> ();
					playerRank = PlayerManager.pmscript.ClassementTemple ();
					UIManager.uim.SetTempleScore (playerRank);
					coinToSwipe = null;
				} 
				else 
				{
					directionSwipe = EasyTouch.SwipeDirection.Right;
				}
				break;
			case EasyTouch.SwipeDirection.Up:
				if (coinToSwipe != null && coinToSwipe.CompareTag ("Item_Coin")) 
				{
					gesture.pickedObject.GetComponent<SphereCollider> ().enabled = false;
					StartCoroutine (UIManager.uim.LaunchPieceToTemple (gesture.pickedObject));
					PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
					PlayerManager.pmscript.AddCoinsToTemple (playerClass, 1);
					List<GameObject> playerRank = new List<GameObject> ();
					playerRank = PlayerManager.pmscript.ClassementTemple ();
					UIManager.uim.SetTempleScore (playerRank);
					coinToSwipe = null;
				} 
				else 
				{
					directionSwipe = EasyTouch.SwipeDirection.Left;
				}
				break;
			case EasyTouch.SwipeDirection.Right:
				directionSwipe = EasyTouch.SwipeDirection.Left;
				break;
			case EasyTouch.SwipeDirection.DownRight:
				directionSwipe = EasyTouch.SwipeDirection.Left;
				break;
			case EasyTouch.SwipeDirection.UpRight:
				if (coinToSwipe != null && coinToSwipe.CompareTag ("Item_Coin")) 
				{
					gesture.pickedObject.GetComponent<SphereCollider> ().enabled = false;
					StartCoroutine (UIManager.uim.LaunchPieceToTemple (gesture.pickedObject));
					PlayerClass playerClass = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ();
					PlayerManager.pmscript.AddCoinsToTemple (playerClass, 1);
					List<GameObject> playerRank = new List<GameObject> ();
					playerRank = PlayerManager.pmscript.ClassementTemple ();
					UIManager.uim.SetTempleScore (playerRank);
					coinToSwipe = null;
				} 
				else 
				{
					directionSwipe = EasyTouch.SwipeDirection.Left;
				}
				break;
			case EasyTouch.SwipeDirection.Down:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			}

			// On a change of direction, the distance baseline and the gesture's own timer restart,
			// so the speed is not inflated by travel in the old direction.
			if (previousSwipe != EasyTouch.SwipeDirection.None && previousSwipe != directionSwipe)
			{
				startDragPosition = gesture.position;
				gesture.actionTime = 0.01f;
				speed = 0f;
			}

			if (Mathf.Abs (gesture.deltaPosition.x) > 0f || Mathf.Abs (gesture.deltaPosition.y) > 0f) 
			{
				// Example: 400 px from the start in 0.5 s at deltaTime 0.016 gives 800 × 0.016 ×
				// 0.005 = 0.064; DetectKeys then adds about 0.001 to pathPosition that frame.
				speed = (Vector2.Distance (startDragPosition, gesture.position) / gesture.actionTime) * Time.deltaTime * 0.005f;
			}
			
			else
			{
				speed = 0;
			}	
		} 

		// Panorama scrolling runs even when the board camera is off: the panorama camera shifts in
		// x by the drag's x delta × 0.01 × deltaTime.
		if (cameraPanoramas.activeSelf) 
		{
			switch (gesture.swipe) 
			{
			case EasyTouch.SwipeDirection.Left:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			case EasyTouch.SwipeDirection.DownLeft:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			case EasyTouch.SwipeDirection.UpLeft:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			case EasyTouch.SwipeDirection.Down:
				directionSwipe = EasyTouch.SwipeDirection.Right;
				break;
			case EasyTouch.SwipeDirection.Right:
				directionSwipe = EasyTouch.SwipeDirection.Left;
				break;
			case EasyTouch.SwipeDirection.DownRight:
				directionSwipe = EasyTouch.SwipeDirection.Left;
				break;
			case EasyTouch.SwipeDirection.UpRight:
				directionSwipe = EasyTouch.SwipeDirection.Left;
				break;
			case EasyTouch.SwipeDirection.Up:
				directionSwipe = EasyTouch.SwipeDirection.Left;
				break;
			}
			cameraPanoramas.transform.localPosition += new Vector3 (gesture.deltaPosition.x * 0.01f, 0, 0) * Time.deltaTime;
		}
	}	

	/// <summary>
	/// isOnDrag is cleared one gesture delta later, so Update keeps applying the last speed briefly
	/// after the finger lifts. The coin reference is dropped right away.
	/// </summary>
	public void On_DragEnd(Gesture gesture)
	{
		// On met à jour le fait qu'on ne bouge plus
		if (camera.enabled || cameraTemple.activeSelf) 
		{
			StartCoroutine ("LerpCamera", gesture.deltaTime);
		}
		coinToSwipe = null;
	}

	IEnumerator LerpCamera (float time)
	{
		yield return new WaitForSeconds (time);
		directionSwipe = EasyTouch.SwipeDirection.None;
		isOnDrag = false;
	}
	
	/// <summary>
	/// Sets the joystick sensitivity to max + max × z / zoomMin, with z clamped to the zoom range.
	/// Example: with a max of 2, a zoomMin of -10 and z at -5, the sensitivity is 2 + 2 × 0.5 = 3;
	/// at z equal to zoomMin it is 4.
	/// </summary>
	private void SetJoystickSpeedWithZoom()
	{
		float zoomStoringSpeed = transform.localPosition.z;
		if (zoomStoringSpeed < zoomMin)
		{
			zoomStoringSpeed = zoomMin;
		}
		if (zoomStoringSpeed > zoomMax)
		{
			zoomStoringSpeed = zoomMax;
		}
		float newSpeed = speedTranslationMax + speedTranslationMax * zoomStoringSpeed / zoomMin;
		ETCInput.SetAxisSensitivity("Horizontal", newSpeed);
		ETCInput.SetAxisSensitivity("Vertical", newSpeed);
	}

	/// <summary>
	/// Centering is allowed only while the camera is not scripted.
	/// </summary>
	public void SetIsCenterCamera()
	{
		if (!isScripted)
		{
			isCenterCamera = true;
		}
		else
		{
			isCenterCamera = false;
		}
	}

	/// <summary>
	/// Snaps the marker to the current path position and the camera parent straight onto it without
	/// a lerp; the isAidoToTokyo board first sets a fixed starting position for the marker.
	/// </summary>
	public void InitializeCamera()
	{
		if (GameManager.gm.isAidoToTokyo) 
		{
			character.transform.position = new Vector3(366.77f, 0f, 14.95f);
		}
		DetectKeys();
		FindFloorAndRotation();
		transform.parent.position = new Vector3(character.position.x + offset.x, transform.parent.transform.position.y + offset.y, character.position.z + offset.z);
	}

	/// <summary>
	/// Advances or rewinds pathPosition by deltaTime × speed within [0, 0.98]. A step may overshoot
	/// 0.98 as long as it stays below 1, and is brought back to 0.98 on the next frame. Example:
	/// 0.975 + 0.02 × 0.5 = 0.985.
	/// </summary>
	public void DetectKeys()
	{
		if (!GameManager.gm.isAidoToTokyo) 
		{
			if(directionSwipe == EasyTouch.SwipeDirection.Right){
				if (pathPosition < 0.98f)
				{
					pathPosition += Time.deltaTime * speed;
					if(pathPosition >= 1.00f){
						pathPosition = 0.98f;
					}
				} 
				else
				{
					pathPosition = 0.98f;
				}
			}

			if(directionSwipe == EasyTouch.SwipeDirection.Left){
				if (pathPosition > 0)
				{
					pathPosition -= Time.deltaTime * speed;
					if(pathPosition <= 0){
						pathPosition = 0;
					}
				}
				else
				{
					pathPosition = 0;
				}

			}
		}
		else
		{
			// The isAidoToTokyo board swaps the directions: Left increases pathPosition and Right
			// decreases it.
			if(directionSwipe == EasyTouch.SwipeDirection.Left){
				if (pathPosition < 0.98f)
				{
					pathPosition += Time.deltaTime * speed;
					if(pathPosition >= 1.00f){
						pathPosition = 0.98f;
					}
				} 
				else
				{
					pathPosition = 0.98f;
				}
			}

			if(directionSwipe == EasyTouch.SwipeDirection.Right){
				if (pathPosition > 0)
				{
					pathPosition -= Time.deltaTime * speed;
					if(pathPosition <= 0){
						pathPosition = 0;
					}
				}
				else
				{
					pathPosition = 0;
				}
			}
		}
	}

	/// <summary>
	/// Turns pathPosition into a ground point: its fractional part selects a point on the chosen
	/// path, and a downward ray finds the floor there. In tutorial mode pathPosition also grows by
	/// 0.01 per second and wraps through `% 1`. Example: 1.2 gives 0.2.
	/// </summary>
	public void FindFloorAndRotation()
	{
		if (PlayerPrefs.GetInt ("isTutorial") == 0) 
		{
			pathPercent = pathPosition % 1;
		} 
		else 
		{
			pathPosition = pathPosition + 0.01f * Time.deltaTime;
			pathPercent = pathPosition % 1;
		}
		if(!GameManager.gm.isAidoToTokyo)
		{
			coordinateOnPath =  iTween.PointOnPath(controlPath, pathPercent);
		}
		else
		{
			coordinateOnPath =  iTween.PointOnPath(controlPathAlternative, pathPercent);
		}
		// When the ray misses, floorPosition keeps its last hit, so the marker stays put instead
		// of dropping.
		if (Physics.Raycast (coordinateOnPath, new Vector3(0,-1,0), out hit, rayLength)) 
		{
			floorPosition = hit.point;
		}
	}
	/// <summary>
	/// For an AI, the marker copies the piece's position and the camera follows at once. For a
	/// human, the marker takes the floor's x and z, and its y is raised only if it is below the
	/// floor, never lowered.
	/// </summary>
	public void MoveCharacter()
	{
		if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().isIA)
		{
			character.position = UIManager.uim.currentPlayer.transform.position;
			MoveCamera();
		}
		else
		{
			character.position = new Vector3(floorPosition.x, character.position.y, floorPosition.z);
			if (character.position.y < floorPosition.y) 
			{
				character.position = new Vector3(floorPosition.x, floorPosition.y, floorPosition.z); 
			}
		}		
	}

	/// <summary>
	/// Closes 4 × deltaTime of the remaining gap each call. Example: at 60 fps that is about 6.7 %
	/// per frame, an ease-out approach.
	/// </summary>
	private void MoveCamera()
	{
		transform.parent.position = Vector3.Lerp(transform.parent.position, new Vector3(character.position.x + offset.x, transform.parent.transform.position.y + offset.y, character.position.z + offset.z), 4 * Time.deltaTime);
	}

	/// <summary>
	/// Tweens the parent onto the marker in 0.8 s and clears isScripted on completion.
	/// </summary>
	private void MoveCameraWithInterface() {
		iTween.MoveTo(transform.parent.gameObject, iTween.Hash(
			"position", new Vector3(character.position.x + offset.x, transform.parent.transform.position.y + offset.y, character.position.z + offset.z),
			"easeType", "easeOutQuad",
			"time", 0.8f,
			"oncompletetarget", gameObject,
			"oncomplete", "EndScriptedCamera"));
	}

	/// <summary>
	/// Scripted centering: the parent tweens in 2 s to the players' mean x minus 12 with z -5, and
	/// the tween's completion clears isScripted.
	/// </summary>
	public void CenterCamera()
	{
		if (PlayerManager.pmscript.players.Count > 0)
		{
			isCenterCamera = false;
			isScripted = true;
			Vector3 meanPosition = GetMeanVector (PlayerManager.pmscript.players);
			iTween.MoveTo(transform.parent.gameObject, iTween.Hash("name", "CenterCamera", "x", meanPosition.x-12, "z", - 5, "time", 2f, "oncompletetarget", gameObject, "oncomplete","EndScriptedCamera"));	
		}
	}

	/// <summary>
	/// Moves only the marker; Update's lerp then brings the camera over the player.
	/// </summary>
	public void CenterCameraOnPlayer(GameObject player)
	{
		if (PlayerManager.pmscript.players.Count > 0)
		{
			Vector3 playerPosition = player.transform.position;
			character.position = new Vector3(playerPosition.x, character.position.y, playerPosition.z);
		}
	}

	/// <summary>
	/// The id is divided by the float 55f, so the result is not integer division. Example: id 22
	/// gives pathPosition 0.4, which keeps later swipes continuing from the station.
	/// </summary>
	public void MoveCameraToStation(GameObject station)
	{
		Vector3 stationPos = station.transform.position;
		pathPosition = station.GetComponent<StationClass> ().id / 55f;
		character.position = new Vector3(stationPos.x, character.position.y, stationPos.z);
	}

	public void MoveCameraToBatiment(GameObject batiment)
	{
		Vector3 batimentPos = batiment.transform.position;
		character.position = new Vector3(batimentPos.x, character.position.y, batimentPos.z);
	}

	/// <summary>
	/// Tweens the camera's local position over 1 s through ZoomAutoOnUpdateCallBack. For "Panorama
	/// Montagne" the target z is 0 and completion clears isScripted through EndScriptedCamera;
	/// otherwise the target z is zoomMax and completion clears it through FinishZoom.
	/// </summary>
	public void ZoomAuto()
	{
		if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().nom == "Panorama Montagne") 
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition, "to", new Vector3(transform.localPosition.x, -6.21f, 0), "time", 1f,  "easetype", "easeInOutQuad","onupdate", "ZoomAutoOnUpdateCallBack", "oncompletetarget", gameObject, "oncomplete", "EndScriptedCamera"));
		}
		else
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition, "to", new Vector3(transform.localPosition.x, -6.21f, zoomMax), "time", 1f,  "easetype", "easeInOutQuad", "onupdate", "ZoomAutoOnUpdateCallBack", "oncompletetarget", gameObject, "oncomplete", "FinishZoom"));
		}
	}

	/// <summary>
	/// Zooms in, plays the station audio, then after 3 s restores the general ambience, zooms back
	/// out, deselects the station, closes the action panel and, online, tells the others the turn
	/// ended.
	/// </summary>
	public IEnumerator ZoomCameraToBatimentCoroutine()
	{		
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (3f);
		GameManager.gm.MuteAudioStationAmbiance ();
		GameManager.gm.StartAmbianceGeneraleSound ();
		BackToNormalZoom ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().DeselectStation ();
		UIManager.uim.CloseActionPanel ();
		if (GameManager.gm.onlineGame) 
		{
			GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);
		}
	}

	/// <summary>
	/// isScripted stays true until the 1 s tween completes, pausing board motion meanwhile.
	/// </summary>
	public void BackToNormalZoom()
	{
		isScripted = true; 
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition, "to", new Vector3(transform.localPosition.x, 3.56f, zoomMin), "time", 1f,  "easetype", "easeInOutQuad", "onupdate", "ZoomAutoOnUpdateCallBack", "oncompletetarget", gameObject, "oncomplete", "EndScriptedCamera"));		
	}

	/// <summary>
	/// From journey 4 down, it recolours the journeys outside the tutorial, clears the scripted
	/// state, zooms out, and lets only an offline game or the online master client start the next
	/// game after 2 s.
	/// </summary>
	public void MoveToPathJourney(int nb)
	{
		if(PlayerManager.pmscript.idJourney <= 4)
		{
			if (PlayerPrefs.GetInt ("isTutorial") == 0) 
			{
				PlateauManager.pm.ColorAllJourneyWithoutTime ();
			}
			FinishMoveToPath ();
			BackToNormalZoom ();
			if (!GameManager.gm.onlineGame || (GameManager.gm.onlineGame && PhotonNetwork.isMasterClient))
			{
				StartCoroutine (GameManager.gm.WaitUntillaunchGame (2f));
			}
		}
	}

	public void LaunchTutoTravelling ()
	{
		StartCoroutine(PlateauManager.pm.SetColorsJourneyWithTime(24f));
	}

	public void StopTutoTravelling ()
	{
		cameraTravelling = false;
	}

	/// <summary>
	/// Stores the transition animator in `anim`; callers later set isTransition back to false
	/// through `anim`, so nothing may reassign `anim` in between.
	/// </summary>
	public void TransitionCameraWhite ()
	{
		anim = GameObject.Find ("Transition_Layer").GetComponent<Animator> ();
		anim.SetBool ("isTransition", true);
	}

	public void TransitionCameraBlack ()
	{
		anim = GameObject.Find ("Black_Background").GetComponent<Animator> ();
		anim.SetBool ("isTransition", true);
	}

	/// <summary>
	/// Chooses by which encounter character is active: with Annaibito, a sound indexed by the card
	/// name (0 Mer, 1 Montagne, 2 Riziere) plays and the panorama pan starts; otherwise the leave
	/// button appears, and without Miko the last collection card's family sprite is shown.
	/// </summary>
	public void LaunchPanRencontre (GameObject g)
	{
		GameObject annaibito = sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito").gameObject;
		GameObject miko = sceneRencontre.transform.Find ("set_up_rencontres GFX/Miko").gameObject;
		if (annaibito != null && annaibito.activeSelf) 
		{
			Transform cardrencontre = annaibito.transform.Find ("EffetRencontre");
			switch (g.name) 
			{
			case "Mer":
				cardrencontre.GetComponent<AudioSource> ().PlayOneShot (cardrencontre.GetComponent<RandomSoundScript> ().sounds [0]);
				break;
			case "Montagne":
				cardrencontre.GetComponent<AudioSource> ().PlayOneShot (cardrencontre.GetComponent<RandomSoundScript> ().sounds [1]);
				break;
			case "Riziere":
				cardrencontre.GetComponent<AudioSource> ().PlayOneShot (cardrencontre.GetComponent<RandomSoundScript> ().sounds [2]);
				break;
			}
			StartCoroutine(LaunchPanFromRencontre (g));
			sceneRencontre.transform.Find ("set_up_rencontres GFX/Canvas/Dialogue_Panel/CloseDialogueMaleSound").GetComponent<RandomSoundScript> ().PlaySound ();
		}
		else if (miko != null && miko.activeSelf) 
		{
			sceneRencontre.transform.Find ("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive (true);
			sceneRencontre.transform.Find ("set_up_rencontres GFX/Canvas/Dialogue_Panel/CloseDialogueFemaleSound").GetComponent<RandomSoundScript> ().PlaySound ();
		}
		else
		{
			sceneRencontre.transform.Find ("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive (true);
			sceneRencontre.transform.Find ("set_up_rencontres GFX/Canvas/Dialogue_Panel/CloseDialogueMaleSound").GetComponent<RandomSoundScript> ().PlaySound ();
			if (UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().collection.Count > 0)
			{
				sceneRencontre.transform.Find ("set_up_rencontres GFX/Shokunin/EffetRencontre/Coin1/Famille_Sprite").GetComponent<SpriteRenderer> ().sprite = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().collection [UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().collection.Count - 1].familleSprite;
			}
		}
	}

	/// <summary>
	/// After 1.5 s, opens the panorama for the card at the player's current level for that
	/// panorama, behind a white fade, without rewards.
	/// </summary>
	IEnumerator LaunchPanFromRencontre (GameObject card)
	{
		yield return new WaitForSeconds (1.5f);
		int indice = 0;
		switch (card.name) 
		{
		case "Mer":
			indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().niveauPanoramaMer;
			break;
		case "Montagne":
			indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().niveauPanoramaMontagne;
			break;
		case "Riziere":
			indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().niveauPanoramaRiziere;
			break;
		}
		ShowSceneStations ("Panoramas");
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		sceneRencontre.transform.Find ("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive (true);
		ShowCanvasCameraPanoramas ();
		ActivateCamera (cameraPanoramas);
		anim.SetBool ("isTransition", false);
		if (scenePanoramas.transform.Find ("Panoramas")) 
		{
			scenePanoramas.transform.Find ("Panoramas").GetComponent<PanoramaViewScript> ().LaunchAnimationWithoutRewards (card.name, indice);
		}
	}

	/// <summary>
	/// Zoom-in and station audio, a white fade after 0.8 s, and 0.5 s later the panorama camera
	/// replaces the board camera and the rewarded animation runs.
	/// </summary>
	public IEnumerator LaunchCameraPanoramaTransition (string name, int indice)
	{
		ShowSceneStations ("Panoramas");
		ZoomAuto ();
		HideMiniMap ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		ShowCanvasCameraPanoramas ();
		DeactivateCamera (gameObject);
		ActivateCamera (cameraPanoramas);
		anim.SetBool ("isTransition", false);
		scenePanoramas.transform.Find ("Panoramas").GetComponent<PanoramaViewScript> ().LaunchAnimation (name, indice);
	}

	/// <summary>
	/// Reads the number shown on the panel's icon and maps 1, 3, 6, 10 and 15 to levels 1 to 5; any
	/// other value, or text that fails to parse, leaves level 0. The panel name "Riziere_Panel",
	/// "Montagne_Panel" or "Mer_Panel" gives the panorama type, and any other name leaves it empty.
	/// </summary>
	public void LaunchPan (Transform viewButton)
	{
		GameObject player = null;
		int pano = 0;
		int.TryParse(viewButton.parent.Find("Icon/Image/Text").GetComponent<Text>().text, out pano);
		int indice = 0;
		if (pano == 1)
		{
			indice = 1;
		} 
		else if (pano == 3)
		{
			indice = 2;
		} 
		else if (pano == 6)
		{
			indice = 3;
		} 
		else if (pano == 10)
		{
			indice = 4;
		}
		else if (pano == 15)
		{
			indice = 5;
		}
		if (!GameManager.gm.onlineGame && PlayerManager.pmscript.howManyIAPlayers == 0)
		{
			for (int i = 0; i < PlayerManager.pmscript.howManyPlayers; i++) 
			{
				if (GameObject.Find ("Player" + (i + 1) + "_Infos").GetComponent<PlayerInfosScript> ().isOpen) 
				{
					player = PlayerManager.pmscript.players [i];
				}
			}
		}
		else if (!GameManager.gm.onlineGame && PlayerManager.pmscript.howManyIAPlayers > 0)
		{
			foreach (GameObject p in PlayerManager.pmscript.players) 
			{
				if (!p.GetComponent<PlayerClass> ().isIA) 
				{
					player = p;
				}
			}
		}	
		else if (GameManager.gm.onlineGame)
		{
			foreach (GameObject p in PlayerManager.pmscript.players)
			{
				if (p.GetComponent<PlayerClass> ().id == GameManager.gm.yourPlayerIdOnNetwork) 
				{
					player = p;
				}
			}
		}
		string type = string.Empty;
		switch (viewButton.parent.name) 
		{
		case "Riziere_Panel":
			type = "Riziere";
			break;
		case "Montagne_Panel":
			type = "Montagne";
			break;
		case "Mer_Panel":
			type = "Mer";
			break;
		}
		UIManager.uim.CloseCollectionPanel ();
		StartCoroutine (LaunchCameraPanoramaFromCollection (type, indice));
	}

	/// <summary>
	/// Flags the panorama as coming from the collection so HidePanorama takes the collection
	/// branch, then opens it without rewards behind a 0.5 s white fade.
	/// </summary>
	public IEnumerator LaunchCameraPanoramaFromCollection (string name, int indice)
	{
		isPanoramaFromCollection = true;
		ShowSceneStations ("Panoramas");
		TransitionCameraWhite ();
		HideMiniMap ();
		yield return new WaitForSeconds (0.5f);
		ShowCanvasCameraPanoramas ();
		DeactivateCamera (gameObject);
		ActivateCamera (cameraPanoramas);
		anim.SetBool ("isTransition", false);
		scenePanoramas.transform.Find ("Panoramas").GetComponent<PanoramaViewScript> ().LaunchAnimationWithoutRewards (name, indice);
	}

	public IEnumerator LaunchCameraMainTransition ()
	{
		// The turn this transition ends is the one of that traveller at that station: the scenes that
		// end the turn themselves (shop, encounter...) pass it before this ends, and a traveller back
		// from a panorama of his collection may have moved on since.
		GameObject joueur = UIManager.uim.currentPlayer;
		GameObject station = joueur.GetComponent<PlayerClass> ().stationActuelle;
		// After a 0.7 s fade the panorama camera gives way to the board, and 1.2 s later the
		// station is deselected and the camera zooms back out.
		anim = GameObject.Find ("Transition_Layer").GetComponent<Animator> ();
		anim.SetBool ("isTransition", true);
		yield return new WaitForSeconds (0.7f);
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().StopAudioStation ();
		ShowCanvasMainCamera ();
		HideCanvasCameraPanoramas ();
		DeactivateCamera (cameraPanoramas);
		ActivateCamera (gameObject);
		GameManager.gm.StartAmbianceGeneraleSound ();
		anim.SetBool ("isTransition", false);
		yield return new WaitForSeconds (1.2f);
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().DeselectStation ();
		bool memeTour = UIManager.uim.currentPlayer == joueur && joueur.GetComponent<PlayerClass> ().stationActuelle == station;
		if (memeTour && UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().type == StationClass.Stations.Panorama) 
		{
			UIManager.uim.CloseActionPanel ();
		}
		BackToNormalZoom ();
		if (memeTour)
		{
			isInStationEffect = false;
		}
	}

	/// <summary>
	/// Opens the classic shop: zoom, audio and a white fade, then the three souvenir spots take
	/// cards[0] to cards[2], so `cards` must hold at least three entries. The Black_Background mesh
	/// collider stays enabled until HideEchoppe disables it.
	/// </summary>
	public IEnumerator LaunchEchoppeTransition (List<CardClass> cards)
	{
		MeshCollider meshColl = GameObject.Find ("Black_Background").GetComponent<MeshCollider> ();
		meshColl.enabled = true;
		ZoomAuto ();
		HideMiniMap ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("Echoppe");
		for (int i = 0; i < 3; i++) 
		{
			sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit/Souvenir" + (i+1)).GetComponent<ItemSouvenirEchoppeScript> ().SetSpotItem (cards [i]);
		}
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		ActivateCamera (cameraEchoppe);
		DeactivateCamera (gameObject);
		anim = sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe").gameObject.GetComponent<Animator> ();
		anim.SetBool ("isShow", true);
		Transform echoppepanel = UIManager.uim.portraitJoueur_Panel.transform.Find ("EchoppeInfos_Panel");
		echoppepanel.gameObject.SetActive (true);
		UIManager.uim.CalculFamilyCollectionWhenEchoppe ();
		// Each visit starts with an empty shopping list.
		sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript> ().shoppingList.Clear ();
		sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript> ().shoppingList.TrimExcess ();
		if (PlayerPrefs.GetInt ("isTutorial") == 1 && !tutoShopDone) 
		{
			UIManager.uim.guideFirstInn_Panel.SetActive (true);
			UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
			UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_InsideShop").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Same timing as the other entrances (0.8 s, then 0.5 s); the temple chest animator is shown
	/// and UIManager builds the temple menu.
	/// </summary>
	public IEnumerator LaunchTempleTransition ()
	{
		ShowSceneStations ("Temple");
		HideMiniMap ();
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("isTransition", false);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		DeactivateCamera (gameObject);
		ActivateCamera (cameraTemple);
		ShowCanvasCameraTemple ();
		anim = cameraTemple.transform.Find ("Coffre").gameObject.GetComponent<Animator> ();
		anim.SetBool ("isShow", true);
		UIManager.uim.SetTempleMenu ();
	}

	/// <summary>
	/// Relais entrance: after the fade, the table animator shows and the "already eaten" button
	/// appears until HideRelais hides it.
	/// </summary>
	public IEnumerator LaunchRelaisTransition ()
	{
		ShowSceneStations("Relais");
		HideMiniMap ();
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame)
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool("isTransition", false);
		DeactivateCamera (gameObject);
		ActivateCamera (cameraRelais);
		ShowCanvasCameraRelais();
		anim = cameraRelais.transform.Find("Table").gameObject.GetComponent<Animator>();
		anim.SetBool("isShow", true);
		UIManager.uim.repasAlreadyeatenButton.SetActive(true);
	}

	/// <summary>
	/// The encounter scene is switched on only after the fade, and its menu is filled with the
	/// cards returned by the station action.
	/// </summary>
	public IEnumerator LaunchRencontreTransition(List<CardClass> cards)
	{
		HideMiniMap ();
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool("isTransition", false);
		ShowSceneStations ("Rencontre");
		UIManager.uim.SetRencontreMenu (cards);
		DeactivateCamera (gameObject);
		ActivateCamera (cameraRencontre);
		ShowCanvasCameraRencontre ();
	}



	/// <summary>
	/// Only closes the panorama camera and its canvases, leaving the station scene that opened it
	/// on screen.
	/// </summary>
	public IEnumerator LaunchReturnFromPanCollectionInStation ()
	{
		anim = GameObject.Find ("Transition_Layer").GetComponent<Animator> ();
		anim.SetBool ("isTransition", true);
		yield return new WaitForSeconds (0.7f);
		HideCanvasCameraPanoramas ();
		DeactivateCamera (cameraPanoramas);
		anim.SetBool ("isTransition", false);
	}

	/// <summary>
	/// Crossroads entrances like this one skip the zoom and minimap steps; they start from a hub
	/// scene whose camera is already active.
	/// </summary>
	public IEnumerator LaunchCalligraphyTransition ()
	{
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("Calligraphy");
		DeactivateCamera (gameObject);
		ActivateCamera (cameraCalligraphy);
	}

	/// <summary>
	/// Returns from calligraphy to the crossroads encounter hub and switches the calligraphy scene
	/// off.
	/// </summary>
	public IEnumerator QuitCalligraphyTransition ()
	{
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("RencontreCrossroads");
		DeactivateCamera (cameraCalligraphy);
		sceneCalligraphy.SetActive (false);
		ActivateCamera (cameraRencontreCrossroads);
		ShowCanvasCameraRencontre ();
	}

	public IEnumerator LaunchEncounterCrossroadsTransition ()
	{
		HideMiniMap ();
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("RencontreCrossroads");
		DeactivateCamera (gameObject);
		ActivateCamera (cameraRencontreCrossroads);
	}

	public IEnumerator LaunchLegendaryShopTransition ()
	{
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("LegendaryShop");
		DeactivateCamera (gameObject);
		ActivateCamera (cameraLegendaryShop);
	}

	public IEnumerator QuitLegendaryShopTransition ()
	{
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("ShopCrossroads");
		DeactivateCamera (cameraLegendaryShop);
		sceneLegendaryShop.SetActive (false);
		ActivateCamera (cameraShopCrossroads);
	}

	public IEnumerator LaunchShopCrossroadsTransition ()
	{
		HideMiniMap ();
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("ShopCrossroads");
		DeactivateCamera (gameObject);
		ActivateCamera (cameraShopCrossroads);
	}

	public IEnumerator LaunchTempleCrossroadsTransition ()
	{
		HideMiniMap ();
		ZoomAuto ();
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("TempleCrossroads");
		DeactivateCamera (gameObject);
		ActivateCamera (cameraTempleCrossroads);
	}

	public IEnumerator LaunchAmuletTransition ()
	{
		UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
		yield return new WaitForSeconds (0.8f);
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		if (GameManager.gm.onlineGame) 
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("Amulets");
		DeactivateCamera (gameObject);
		ActivateCamera (cameraAmulets);
	}

	public IEnumerator QuitAmuletTransition ()
	{
		TransitionCameraWhite ();
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("isTransition", false);
		ShowSceneStations ("TempleCrossroads");
		DeactivateCamera (cameraAmulets);
		sceneAmulets.SetActive (false);
		ActivateCamera (cameraTempleCrossroads);
	}

	/// <summary>
	/// Opens calligraphy only while the calligraphy deck still has cards; otherwise it logs and
	/// stays in the hub.
	/// </summary>
	public void LaunchCrossroadsEncounter ()
	{
		if (GameManager.gm.calligraphies.Count > 0) 
		{
			StartCoroutine (LaunchCalligraphyTransition ());
		}
		else
		{
			Debug.Log ("No more calligraphy is available to buy.");
		}
	}

	public void QuitCrossroadsEncounter ()
	{
		StartCoroutine (QuitCalligraphyTransition ());
	}

	/// <summary>
	/// The station action runs before the transition, and the cards it returns fill the encounter
	/// menu.
	/// </summary>
	public void LaunchClassicEncounter ()
	{
		List<CardClass> cards = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().ExecuterActionStation (UIManager.uim.currentPlayer);						
		StartCoroutine (LaunchRencontreTransition (cards));
	}

	/// <summary>
	/// Legendary shop entry requires cards left in souvenirslegendaires.
	/// </summary>
	public void LaunchCrossroadsShop () 
	{
		if (GameManager.gm.souvenirslegendaires.Count > 0) // s'il reste des souvenirs legendaires à acheter
		{
			StartCoroutine (LaunchLegendaryShopTransition ());
		} 
		else 
		{
			Debug.Log ("No more legendary souvenir is available to buy.");
		}							
	}

	public void QuitCrossroadsShop ()
	{
		StartCoroutine (QuitLegendaryShopTransition ());
	}

	/// <summary>
	/// The station action runs first; its cards become the three souvenirs offered in the shop.
	/// </summary>
	public void LaunchClassicShop () 
	{
		List<CardClass> cards = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().ExecuterActionStation (UIManager.uim.currentPlayer); // On recupère les cartes souvenirs pour les faire apparaître dans la boutique						
		StartCoroutine (LaunchEchoppeTransition (cards));
	}

	public void LaunchClassicTemple () 
	{													
		StartCoroutine (LaunchTempleTransition ());
	}

	/// <summary>
	/// Amulet scene entry requires amulets left to buy.
	/// </summary>
	public void LaunchCrossroadsTemple ()
	{
		if (GameManager.gm.amulets.Count > 0) 
		{
			StartCoroutine (LaunchAmuletTransition ());
		}
		else
		{
			Debug.Log ("No more amulet is available to buy.");
		}
	}

	public void QuitCrossroadsTemple ()
	{
		StartCoroutine (QuitAmuletTransition ());
	}

	/// <summary>
	/// Leaving a panorama. When it was opened from a station, an active health amulet replays the
	/// panorama (the cherry-tree view, or the station's own panorama at the current level) instead
	/// of ending the turn. Otherwise the view returns to the board, and online the other devices
	/// are told the turn ended. Panoramas opened from the collection only end the turn when reached through
	/// a station effect.
	/// </summary>
	public void HidePanorama (GameObject bouton)
	{
		// The animator that plays "LeaveStation" sits three levels above the button.
		bouton.transform.parent.parent.parent.GetComponent<Animator> ().SetTrigger ("LeaveStation");
		if (!isPanoramaFromCollection)
		{
			if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().nom != "Rencontre") 
			{
				if (UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().isHealthAmuletActivated) 
				{
					UIManager.uim.HealthAmuletAction (UIManager.uim.currentPlayer.GetComponent<PlayerClass> ());		
					// With the health amulet, the choice depends on what is on screen: if the
					// cherry-tree panorama is showing, the station's own panorama replays at the
					// player's current level, falling back to level 1 for an unmatched name;
					// otherwise the cherry-tree panorama plays at level 1.
					if (scenePanoramas.transform.Find ("Panoramas").GetComponent<PanoramaViewScript>().panoramaCerisier.activeSelf) 
					{
						TransitionCameraWhite ();
						if (GameManager.gm.onlineGame) 
						{
							TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
						}
						anim.SetBool ("isTransition", false);

						int indice = 1;
						switch (UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().nom) 
						{
						case "Panorama Mer" :
							indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().niveauPanoramaMer;
							break;
						case "Panorama Montagne" :
							indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().niveauPanoramaMontagne;
							break;
						case "Panorama Riziere" :
							indice = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().niveauPanoramaRiziere;
							break;
						}
						scenePanoramas.transform.Find ("Panoramas").GetComponent<PanoramaViewScript> ().LaunchAnimation (UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().nom, indice);
					} 
					else
					{
						TransitionCameraWhite ();
						if (GameManager.gm.onlineGame) 
						{
							TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
						}
						anim.SetBool ("isTransition", false);
						scenePanoramas.transform.Find ("Panoramas").GetComponent<PanoramaViewScript> ().LaunchAnimation ("Cerisier", 1);
					}
				} 
				else 
				{							
					ShowMiniMap ();
					StartCoroutine (LaunchCameraMainTransition ());
					if (GameManager.gm.onlineGame) 
					{
						TimerScript.tm.ResetTurnTimer ();
						GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);
					}
				}
			} 
			else 
			{
				// A panorama reached from an encounter also closes the encounter scene, and online
				// it reports the end of turn to the master client only.
				StartCoroutine (LaunchCameraMainTransition ());
				StartCoroutine (HideRencontre ());
				if (GameManager.gm.onlineGame) 
				{
					TimerScript.tm.ResetTurnTimer ();
					GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.MasterClient);
				}
			}
		} 
		else 
		{
			// The view from the collection ends here.
			isPanoramaFromCollection = false;
			// A collection panorama ends the turn only during a station visit: in a non-panorama
			// station for a human it simply returns to that station's scene, and otherwise it goes
			// back to the board.
			if (isInStationEffect)
			{
				if (!UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().isIA && UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().type != StationClass.Stations.Panorama) 
				{
					StartCoroutine (LaunchReturnFromPanCollectionInStation ());
				}
				else
				{
					ShowMiniMap ();
					StartCoroutine (LaunchCameraMainTransition ());
					if (GameManager.gm.onlineGame) 
					{
						TimerScript.tm.ResetTurnTimer ();
						GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);
					}
				}
			}
			else
			{
				ShowMiniMap ();
				StartCoroutine (LaunchCameraMainTransition ());
			}
		}
	}

	/// <summary>
	/// With the health amulet, leaving the shop goes on to the legendary shop. Otherwise the shop
	/// step counts as done, the view returns to the board after 1.7 s, the shop's blocking collider
	/// turns off, and the turn ends outside the tutorial or after the collection step.
	/// </summary>
	public IEnumerator HideEchoppe ()
	{
		if (currentPlayerClass.isHealthAmuletActivated) 
		{
			UIManager.uim.HealthAmuletAction (currentPlayerClass);
			TransitionCameraWhite ();
			Transform echoppepanel = UIManager.uim.portraitJoueur_Panel.transform.Find ("EchoppeInfos_Panel");
			echoppepanel.gameObject.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			if (GameManager.gm.onlineGame) 
			{
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
			anim.SetBool ("isTransition", false);
			ShowSceneStations ("LegendaryShop");
			HideSceneStations ();
			DeactivateCamera (cameraEchoppe);
			ActivateCamera (cameraLegendaryShop);
		}
		else 
		{
			tutoShopDone = true;
			// The souvenir card animation is reset so it plays again on the next visit.
			GameObject.Find ("Etablis/Carte_Souvenir").GetComponent<Animator>().SetBool("isAppeared", false);
			anim = GameObject.Find ("Black_Background").GetComponent<Animator> ();
			anim.SetBool ("isTransition", false);
			Transform echoppepanel = UIManager.uim.portraitJoueur_Panel.transform.Find ("EchoppeInfos_Panel");
			echoppepanel.gameObject.SetActive (false);
			ShowMiniMap ();
			StartCoroutine (LaunchCameraMainTransition ());
			GameManager.gm.MuteAudioStationAmbiance ();
			yield return new WaitForSeconds (1.7f);
			ShowCanvasMainCamera ();
			DeactivateCamera (cameraEchoppe);
			ActivateCamera (gameObject);
			GameManager.gm.StartAmbianceGeneraleSound ();
			MeshCollider echoppeColl = GameObject.Find ("Black_Background").GetComponent<MeshCollider> ();
			echoppeColl.enabled = false;
			isScripted = false;
			HideSceneStations();
			if (PlayerPrefs.GetInt ("isTutorial") == 0) 
			{
				UIManager.uim.MaskActionPanel ();
				if (GameManager.gm.onlineGame) 
				{
					GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);
				}
			}
			else 
			{
				// In the tutorial before the collection step, the end-of-shop dialogue is shown
				// instead of ending the turn.
				if (!tutoCollectionDone) 
				{
					UIManager.uim.guideFirstInn_Panel.SetActive (true);
					UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EndShop").gameObject.SetActive (true);
				} 
				else 
				{
					UIManager.uim.MaskActionPanel ();
				}
			}
			isInStationEffect = false;
		}
	}

	/// <summary>
	/// Leaving the temple. With the health amulet, or once a turn when the character is Miyataka, the amulet
	/// scene opens next. Otherwise the view returns to the board, the coin index resets for the
	/// next visit and the turn ends.
	/// </summary>
	public IEnumerator HideTemple ()
	{
		anim = GameObject.Find ("Black_Background").GetComponent<Animator> ();
		anim.SetBool ("isTransition", false);
		if (currentPlayerClass.isHealthAmuletActivated || (currentPlayerClass.personnage.nom == CharacterClass.CharacterName.Miyataka && !currentPlayerClass.abilityUsedThisTurn)) 
		{
			UIManager.uim.HealthAmuletAction (currentPlayerClass);
			// Marking the ability as used limits the free amulet scene to once per turn when no
			// health amulet is active.
			currentPlayerClass.abilityUsedThisTurn = true;
			TransitionCameraWhite ();
			yield return new WaitForSeconds (0.5f);
			HideCanvasCameraTemple ();
			if (GameManager.gm.onlineGame) 
			{
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
			anim.SetBool ("isTransition", false);
			ShowSceneStations ("Amulets");
			HideSceneStations ();
			DeactivateCamera (cameraTemple);
			ActivateCamera (cameraAmulets);
		} 
		else 
		{			
			ShowMiniMap ();
			TransitionCameraWhite ();
			GameManager.gm.MuteAudioStationAmbiance ();
			yield return new WaitForSeconds (0.8f);
			HideCanvasCameraTemple ();
			ShowCanvasMainCamera ();
			DeactivateCamera (cameraTemple);
			ActivateCamera (gameObject);
			GameManager.gm.StartAmbianceGeneraleSound ();
			anim.SetBool ("isTransition", false);
			yield return new WaitForSeconds (0.8f);
			BackToNormalZoom ();
			// The coin index restarts so the next temple visit begins from the first coin.
			UIManager.uim.indexCoin = 0;
			UIManager.uim.CloseActionPanel ();
			if (GameManager.gm.onlineGame) 
			{
				GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);
			}
			isInStationEffect = false;
		}
	}

	/// <summary>
	/// Returns from the relais to the board in two 0.8 s steps. Outside the tutorial the turn ends
	/// by CloseActionPanel offline and by IfGameOver online; in the tutorial the first exit shows
	/// the end dialogue instead.
	/// </summary>
	public IEnumerator HideRelais()
	{
		anim = GameObject.Find("Black_Background").GetComponent<Animator>();
		anim.SetBool("isTransition", false);
		anim = cameraRelais.transform.Find("Table").gameObject.GetComponent<Animator>();
		anim.SetBool("isShow", false);
		// TransitionCameraWhite reassigns `anim`, so the later SetBool call targets the transition
		// layer rather than the table.
		TransitionCameraWhite ();
		ShowMiniMap ();
		GameManager.gm.MuteAudioStationAmbiance ();
		UIManager.uim.repasAlreadyeatenButton.SetActive(false);
		yield return new WaitForSeconds (0.8f);
		anim.SetBool ("isTransition", false);
		HideCanvasCameraRelais ();
		ShowCanvasMainCamera();
		DeactivateCamera(cameraRelais);
		ActivateCamera(gameObject);
		GameManager.gm.StartAmbianceGeneraleSound ();
		yield return new WaitForSeconds (0.8f);
		if (PlayerPrefs.GetInt ("isTutorial") == 0) 
		{
			if (!GameManager.gm.onlineGame) 
			{
				UIManager.uim.CloseActionPanel ();
			} 
			else 
			{
				UIManager.uim.IfGameOver ();
			}
		} 
		else if (!tutoRelaisDone)
		{
			tutoRelaisDone = true;
			UIManager.uim.guideFirstInn_Panel.SetActive (true);
			UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EndTuto").gameObject.SetActive (true);
		} 
		else 
		{
			UIManager.uim.CloseActionPanel ();
		}
		BackToNormalZoom ();
		isInStationEffect = false;
	}

	/// <summary>
	/// Leaving an encounter. With the health amulet, or once a turn when the character is Kita, the calligraphy
	/// scene opens next. In both branches the revealed panorama card (sea, mountain or rice field,
	/// whichever exists) is renamed and its holder hidden, so the next encounter starts from a
	/// clean slot.
	/// </summary>
	public IEnumerator HideRencontre ()
	{
		anim = GameObject.Find("Black_Background").GetComponent<Animator>();
		anim.SetBool("isTransition", false);
		if (currentPlayerClass.isHealthAmuletActivated || (currentPlayerClass.personnage.nom == CharacterClass.CharacterName.Kita && !currentPlayerClass.abilityUsedThisTurn)) 
		{
			UIManager.uim.HealthAmuletAction (currentPlayerClass);
			currentPlayerClass.abilityUsedThisTurn = true;
			TransitionCameraWhite ();
			/// Utilisation de l'amulette santé de Kita pour vider l'animation du coin détecté par une des deux méthodes
			Transform cardtoset = sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Mer") ?? sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Montagne") ?? sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Riziere");
			if(cardtoset)
			{
				cardtoset.name = "New Sprite";
				cardtoset.parent.parent.gameObject.SetActive (false);
			}
			yield return new WaitForSeconds (0.5f);
			if (GameManager.gm.onlineGame) 
			{
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
			anim.SetBool ("isTransition", false);
			sceneRencontre.transform.Find ("set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive (true);
			HideCanvasCameraRencontre ();
			ShowSceneStations ("Calligraphy");
			HideSceneStations ();
			DeactivateCamera (cameraRencontre);
			ActivateCamera (cameraCalligraphy);
		}
		else 
		{
			ShowMiniMap ();
			StartCoroutine (LaunchCameraMainTransition ());
			Transform cardtoset = sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Mer") ?? sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Montagne") ?? sceneRencontre.transform.Find ("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/Riziere");
			if(cardtoset)
			{
				cardtoset.name = "New Sprite";
				cardtoset.parent.parent.gameObject.SetActive (false);
			}
			GameManager.gm.MuteAudioStationAmbiance ();
			yield return new WaitForSeconds (1.7f);
			sceneRencontre.transform.Find ("set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive (true);
			HideCanvasCameraRencontre ();
			ShowCanvasMainCamera ();
			DeactivateCamera (cameraRencontre);
			ActivateCamera (gameObject);
			GameManager.gm.StartAmbianceGeneraleSound ();
			UIManager.uim.CloseActionPanel ();
			if (GameManager.gm.onlineGame) 
			{
				GameManager.gm.photonView.RPC ("SendFinDeTourToPlayers", PhotonTargets.Others);
			}
			isInStationEffect = false;
		}
	}

	/// <summary>
	/// Leaving calligraphy. With the health amulet, or once a turn when the character is Kita, the station
	/// action runs again and the classic encounter opens with the new cards. Otherwise the view
	/// returns to the board.
	/// </summary>
	public IEnumerator HideCalligraphy ()
	{
		anim = GameObject.Find("Black_Background").GetComponent<Animator>();
		anim.SetBool("isTransition", false);
		if (currentPlayerClass.isHealthAmuletActivated || (currentPlayerClass.personnage.nom == CharacterClass.CharacterName.Kita && !currentPlayerClass.abilityUsedThisTurn)) 
		{
			UIManager.uim.HealthAmuletAction (currentPlayerClass);
			currentPlayerClass.abilityUsedThisTurn = true;
			// The station action runs again, and its new cards fill the classic encounter that
			// replaces calligraphy.
			List<CardClass> cards = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().ExecuterActionStation (UIManager.uim.currentPlayer);
			UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
			yield return new WaitForSeconds (0.8f);
			TransitionCameraWhite ();
			yield return new WaitForSeconds (0.5f);
			if (GameManager.gm.onlineGame) 
			{
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
			anim.SetBool ("isTransition", false);
			ShowSceneStations ("Rencontre");
			UIManager.uim.SetRencontreMenu (cards);
			DeactivateCamera (cameraCalligraphy);
			ActivateCamera (cameraRencontre);
			sceneCalligraphy.SetActive (false);
			ShowCanvasCameraRencontre ();
		} 
		else 
		{
			ShowMiniMap ();
			StartCoroutine (LaunchCameraMainTransition ());
			GameManager.gm.MuteAudioStationAmbiance ();
			yield return new WaitForSeconds (1.7f);
			sceneCalligraphy.SetActive (false);
			ShowCanvasMainCamera ();
			DeactivateCamera (cameraCalligraphy);
			ActivateCamera (gameObject);
			GameManager.gm.StartAmbianceGeneraleSound ();
			UIManager.uim.CloseActionPanel ();
			isInStationEffect = false;
		}
	}

	/// <summary>
	/// With the health amulet, leaving the legendary shop re-runs the station action and opens the
	/// classic shop with the new cards, set up as in LaunchEchoppeTransition; otherwise the view
	/// returns to the board after 1.7 s.
	/// </summary>
	public IEnumerator HideLegendaryShop ()
	{
		anim = GameObject.Find ("Black_Background").GetComponent<Animator> ();
		anim.SetBool ("isTransition", false);
		if (currentPlayerClass.isHealthAmuletActivated) 
		{
			UIManager.uim.HealthAmuletAction (currentPlayerClass);
			List<CardClass> cards = UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().ExecuterActionStation (UIManager.uim.currentPlayer);
			MeshCollider meshColl = GameObject.Find ("Black_Background").GetComponent<MeshCollider> ();
			meshColl.enabled = true;
			UIManager.uim.currentPlayer.GetComponent<PlayerClass> ().stationActuelle.GetComponent<StationClass> ().LaunchStartAudio ();
			TransitionCameraWhite ();
			yield return new WaitForSeconds (0.5f);
			anim.SetBool ("isTransition", false);
			ShowSceneStations ("Echoppe");
			for (int i = 0; i < 3; i++) 
			{
				sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit/Souvenir" + (i+1)).GetComponent<ItemSouvenirEchoppeScript> ().SetSpotItem (cards [i]);
			}

			if (GameManager.gm.onlineGame) 
			{
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
			ActivateCamera (cameraEchoppe);
			DeactivateCamera (cameraLegendaryShop);
			sceneLegendaryShop.SetActive (false);
			anim = sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe").gameObject.GetComponent<Animator> ();
			anim.SetBool ("isShow", true);
			Transform echoppepanel = UIManager.uim.portraitJoueur_Panel.transform.Find ("EchoppeInfos_Panel");
			echoppepanel.gameObject.SetActive (true);
			UIManager.uim.CalculFamilyCollectionWhenEchoppe ();
			sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript> ().shoppingList.Clear ();
			sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit").GetComponent<EtablitEchoppeScript> ().shoppingList.TrimExcess ();
			if (PlayerPrefs.GetInt ("isTutorial") == 1 && !tutoShopDone) 
			{
				UIManager.uim.guideFirstInn_Panel.SetActive (true);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_EnterShop").gameObject.SetActive (false);
				UIManager.uim.guideFirstInn_Panel.transform.Find ("DialogueBox_InsideShop").gameObject.SetActive (true);
			}
		} 
		else 
		{
			ShowMiniMap ();
			StartCoroutine (LaunchCameraMainTransition ());
			GameManager.gm.MuteAudioStationAmbiance ();
			yield return new WaitForSeconds (1.7f);
			sceneLegendaryShop.SetActive (false);
			ShowCanvasMainCamera ();
			DeactivateCamera (cameraLegendaryShop);
			ActivateCamera (gameObject);
			GameManager.gm.StartAmbianceGeneraleSound ();
			UIManager.uim.CloseActionPanel ();
			isInStationEffect = false;
		}
	}

	/// <summary>
	/// With the health amulet, or for Miyataka once a turn, the temple scene reopens with its chest
	/// and menu; otherwise the view returns to the board after 1.7 s.
	/// </summary>
	public IEnumerator HideAmulets ()
	{
		anim = GameObject.Find("Black_Background").GetComponent<Animator>();
		anim.SetBool("isTransition", false);
		if (currentPlayerClass.isHealthAmuletActivated || (currentPlayerClass.personnage.nom == CharacterClass.CharacterName.Miyataka && !currentPlayerClass.abilityUsedThisTurn)) 
		{
			UIManager.uim.HealthAmuletAction (currentPlayerClass);
			currentPlayerClass.abilityUsedThisTurn = true;
			TransitionCameraWhite ();
			yield return new WaitForSeconds (0.5f);
			anim.SetBool ("isTransition", false);
			if (GameManager.gm.onlineGame) 
			{
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
			DeactivateCamera (cameraAmulets);
			sceneAmulets.SetActive (false);
			ActivateCamera (cameraTemple);
			ShowCanvasCameraTemple ();
			anim = cameraTemple.transform.Find ("Coffre").gameObject.GetComponent<Animator> ();
			anim.SetBool ("isShow", true);
			UIManager.uim.SetTempleMenu ();
		} 
		else 
		{
			ShowMiniMap ();
			StartCoroutine (LaunchCameraMainTransition ());
			GameManager.gm.MuteAudioStationAmbiance ();
			yield return new WaitForSeconds (1.7f);
			sceneAmulets.SetActive (false);
			ShowCanvasMainCamera ();
			DeactivateCamera (cameraAmulets);
			ActivateCamera (gameObject);
			GameManager.gm.StartAmbianceGeneraleSound ();
			UIManager.uim.CloseActionPanel ();
			isInStationEffect = false;
		}
	}


	/// <summary>
	/// Switches on the scene root named by `stationName` and prepares it; an unknown name does
	/// nothing. Entering a classic or detail scene switches its crossroads hub scene off and
	/// disables that hub's camera.
	/// </summary>
	public void ShowSceneStations (string stationName)
	{
		switch (stationName) 
		{
		case "Relais":
			sceneRelais.SetActive (true);
			sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.CuistotWelcome");
			sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().enabled = true;
			StartCoroutine (sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().LaunchSounds ());
			break;
		case "Rencontre":
			sceneRencontreCrossroads.SetActive (false);
			cameraRencontreCrossroads.GetComponent<Camera>().enabled = false;
			sceneRencontre.SetActive (true);
			sceneRencontre.transform.Find ("CanvasSceneRencontre/ButtonLeaveStation_PanelNEW").gameObject.SetActive (false);
			break;
		case "RencontreCrossroads":
			sceneRencontreCrossroads.SetActive (true);
			// With crossroads on, entering the encounter hub as Umegae runs the character's power
			// once a turn. Only the owning device, or the master client for an AI, runs it, but
			// every device marks the ability as used.
			if (PlayerPrefsScript.pps._playWithCrossroads == 1 && currentPlayerClass.personnage.nom == CharacterClass.CharacterName.Umegae && !currentPlayerClass.abilityUsedThisTurn) 
			{
				if (!GameManager.gm.onlineGame || (GameManager.gm.onlineGame && currentPlayerClass.id == GameManager.gm.yourPlayerIdOnNetwork) || (GameManager.gm.onlineGame && currentPlayerClass.isIA && PhotonNetwork.isMasterClient)) 
				{
					currentPlayerClass.personnage.PouvoirCallMethod (currentPlayerClass);
				}
				currentPlayerClass.abilityUsedThisTurn = true;
			}
			break;
		case "Calligraphy":
			sceneRencontreCrossroads.SetActive (false);
			cameraRencontreCrossroads.GetComponent<Camera>().enabled = false;
			sceneCalligraphy.SetActive (true);
			UIManager.uim.InitCalligraphyPanel ();
			break;
		case "Echoppe":
			sceneShopCrossroads.SetActive (false);
			cameraShopCrossroads.GetComponent<Camera>().enabled = false;
			sceneShop.SetActive (true);
			sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue ("SmartLocalization.MainScene.MarchandWelcome");
			sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().enabled = true;
			StartCoroutine (sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().LaunchSounds ());
			UIManager.uim.SetItemsAnimators ();
			break;
		case "LegendaryShop":
			sceneShopCrossroads.SetActive (false);
			cameraShopCrossroads.GetComponent<Camera>().enabled = false;
			sceneLegendaryShop.SetActive (true);
			UIManager.uim.InitLegendaryShopPanel ();
			break;
		case "ShopCrossroads":
			sceneShopCrossroads.SetActive (true);
			break;
		case "Temple":
			sceneTempleCrossroads.SetActive (false);
			cameraTempleCrossroads.GetComponent<Camera>().enabled = false;
			sceneTemple.SetActive (true);
			sceneTemple.transform.Find ("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().enabled = true;
			StartCoroutine (sceneTemple.transform.Find ("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().LaunchSounds ());
			break;
		case "TempleCrossroads":
			sceneTempleCrossroads.SetActive (true);
			break;
		case "Amulets":
			sceneTempleCrossroads.SetActive (false);
			cameraTempleCrossroads.GetComponent<Camera>().enabled = false;
			sceneAmulets.SetActive (true);
			UIManager.uim.InitAmuletsPanel ();
			break;
		case "Panoramas":
			scenePanoramas.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Restoring the board canvases also shuts every classic station scene.
	/// </summary>
	public void ShowCanvasMainCamera ()
	{
		for (int i = 0; i < canvasMainCamera.Length; i++) 
		{		
			canvasMainCamera [i].GetComponent<Canvas>().enabled = true;
		}
		HideSceneStations ();
	}

	/// <summary>
	/// Each panorama canvas's leave-button animator is reset to hidden.
	/// </summary>
	public void ShowCanvasCameraPanoramas ()
	{
		for (int i = 0; i < canvasCameraPanoramas.Length; i++) 
		{		
			canvasCameraPanoramas [i].GetComponent<Canvas>().enabled = true;
			if (canvasCameraPanoramas [i].transform.Find ("ButtonLeaveStation_Panel")) 
			{
				canvasCameraPanoramas [i].transform.Find ("ButtonLeaveStation_Panel").GetComponent<Animator> ().SetBool ("isShow", false);
			}
		}
	}

	public void ShowCanvasCameraTemple ()
	{
		for (int i = 0; i < canvasCameraTemple.Length; i++) 
		{		
			canvasCameraTemple [i].GetComponent<Canvas>().enabled = true;
		}
	}

	public void ShowCanvasCameraRelais ()
	{
		for (int i = 0; i < canvasCameraRelais.Length; i++) 
		{		
			canvasCameraRelais [i].GetComponent<Canvas>().enabled = true;
		}
	}

	public void ShowCanvasCameraRencontre ()
	{
		for (int i = 0; i < canvasCameraRencontre.Length; i++) 
		{		
			canvasCameraRencontre[i].GetComponent<Canvas>().enabled = true;
		}
	}

	public void HideMiniMap()
	{
		UIManager.uim.map_Panel.GetComponent <Animator> ().SetBool ("isShow", false);
	}

	public void ShowMiniMap()
	{
		UIManager.uim.map_Panel.GetComponent <Animator> ().SetBool ("isShow", true);
	}

	/// <summary>
	/// The ambient sound scripts are stopped and disabled before their scenes go inactive; the
	/// crossroads and calligraphy scenes are not touched here.
	/// </summary>
	public void HideSceneStations ()
	{
		sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().StopSounds ();
		sceneRelais.transform.Find ("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().enabled = false;
		sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().StopSounds ();
		sceneShop.transform.Find ("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().enabled = false;
		sceneTemple.transform.Find ("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().StopSounds ();
		sceneTemple.transform.Find ("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer").GetComponent<ShuffleFXAmbScript> ().enabled = false;
		sceneRelais.SetActive (false);
		sceneRencontre.SetActive (false);
		sceneShop.SetActive (false);
		sceneTemple.SetActive (false);
		scenePanoramas.SetActive (false);
	}

	public void HideCanvasMainCamera ()
	{
		for (int i = 0; i < canvasMainCamera.Length; i++) 
		{		
			canvasMainCamera [i].GetComponent<Canvas>().enabled = false;
		}
	}

	public void HideCanvasCameraPanoramas ()
	{
		for (int i = 0; i < canvasCameraPanoramas.Length; i++) 
		{		
			canvasCameraPanoramas [i].GetComponent<Canvas>().enabled = false;
		}
	}

	public void HideCanvasCameraTemple ()
	{
		for (int i = 0; i < canvasCameraTemple.Length; i++) 
		{		
			canvasCameraTemple [i].GetComponent<Canvas>().enabled = false;
		}
	}

	public void HideCanvasCameraRelais ()
	{
		for (int i = 0; i < canvasCameraRelais.Length; i++) 
		{		
			canvasCameraRelais [i].GetComponent<Canvas>().enabled = false;
		}
	}

	public void HideCanvasCameraRencontre ()
	{
		for (int i = 0; i < canvasCameraRencontre.Length; i++) 
		{		
			canvasCameraRencontre [i].GetComponent<Canvas>().enabled = false;
		}
	}

	/// <summary>
	/// The object must carry a Camera component, or GetComponent returns null here.
	/// </summary>
	public void ActivateCamera (GameObject cam)
	{
		cam.GetComponent<Camera>().enabled = true;	
	}

	public void DeactivateCamera (GameObject cam)
	{
		cam.GetComponent<Camera>().enabled = false;
	}

	private void SaveOriginPoint ()
	{
		originPoint = transform.parent.position;
	}

	/// <summary>
	/// Tweens the parent back to the saved point in 4 s, then calls StartIAGame.
	/// </summary>
	private void BackToOriginPoint ()
	{
		iTween.MoveTo(transform.parent.gameObject, iTween.Hash("name", "BackToOrigin", "position", originPoint, "delay", 0f ,"time", 4f, "oncompletetarget", gameObject, "oncomplete", "StartIAGame"));
	}

	/// <summary>
	/// Ends the cinematic. With AI players, an AI that plays first starts moving, which happens
	/// offline or on the master client only; online, the turn timer starts on the device whose
	/// player is current.
	/// </summary>
	public void StartIAGame ()
	{
		EndCinematicCamera();
		if (PlayerManager.pmscript.howManyIAPlayers > 0)
		{
			GameObject firstPlayer = PlayerManager.pmscript.WhoIsFirst ();
			if (!GameManager.gm.onlineGame || (GameManager.gm.onlineGame && PhotonNetwork.isMasterClient))
			{
				if (firstPlayer.GetComponent<PlayerClass> ().isIA) 
				{
					firstPlayer.GetComponent<IAScript> ().SeDeplacer ();
				}
			}
			if (GameManager.gm.onlineGame && GameManager.gm.yourPlayerIdOnNetwork == UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id) {
				TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
			}
		}
		else if (GameManager.gm.onlineGame && GameManager.gm.yourPlayerIdOnNetwork == UIManager.uim.currentPlayer.GetComponent<PlayerClass>().id)
		{
			TimerScript.tm.SetTurnTimer (GameManager.gm.minuteTimer, GameManager.gm.secondeTimer);
		}
	}

	/// <summary>
	/// iTween calls this by name on every tween step and passes the interpolated local position.
	/// </summary>
	private void ZoomAutoOnUpdateCallBack(Vector3 newValue)
	{
		transform.localPosition = newValue;
	}

	/// <summary>
	/// A 2 s local tween to the zoomMax pose with an empty completion callback, so isScripted is
	/// left unchanged.
	/// </summary>
	public void ZoomMax()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (transform.localPosition.x, -6.18f, zoomMax), "islocal", true, "delay",0f, "time", 2f, "oncompletetarget", gameObject, "oncomplete", string.Empty));
	}

	public void ZoomMin()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (transform.localPosition.x, 3.56f, zoomMin), "islocal", true, "delay",0f, "time", 2f, "oncompletetarget", gameObject, "oncomplete", string.Empty));
	}

	/// <summary>
	/// Ends the between-journeys state and the scripted state together.
	/// </summary>
	public void FinishMoveToPath ()
	{
		isBetweenJourney = false;
		EndScriptedCamera();
	}

	private void FinishZoom() 
	{
		isScripted = false;
	}

	private void EndScriptedCamera ()
	{
		isScripted = false;
	}

	private void EndCinematicCamera ()
	{
		isOnCinematic = false;
	}

	/// <summary>
	/// Toggles the Amplify colour, motion and bloom effects together with depthOfField, and stores
	/// the choice in the "EnhancedGraphics" pref as 1 or 0.
	/// </summary>
	public void SetEnhancedGraphics()
	{
		if (!hdGraphics)
		{
			hdGraphics = true;
			GetComponent<AmplifyColorEffect> ().enabled = true;
			GetComponent<AmplifyMotionEffect> ().enabled = true;
			GetComponent<AmplifyBloomEffect> ().enabled = true;
			depthOfField.enabled = true;
			PlayerPrefs.SetInt("EnhancedGraphics", 1);
		}
		else
		{
			hdGraphics = false;
			GetComponent<AmplifyColorEffect> ().enabled = false;
			GetComponent<AmplifyMotionEffect> ().enabled = false;
			GetComponent<AmplifyBloomEffect> ().enabled = false;
			depthOfField.enabled = false;
			PlayerPrefs.SetInt("EnhancedGraphics", 0);
		}
	}
}
