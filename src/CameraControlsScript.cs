/*
 * Drives a touch-controlled camera rig: pinch gestures move the camera along its local forward
 * axis, taps on stations select them or move a player there, and tweens glide the parent rig to
 * stations, buildings or the players' average position. Update runs every frame, turning the touch
 * pad on or off by finger count, stopping the centering tween while a finger is down and clamping
 * both the rig position and the zoom. EasyTouch events are wired in OnEnable and feed the tap and
 * pinch handlers, which share the selection state and the isPinching and isCenterCamera flags with
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using System;

public class CameraControlsScript : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last, so other scripts can reach the camera without a
    /// scene lookup.
    /// </summary>
    public static CameraControlsScript ccs;

    // Touch panel
    public GameObject touchPad;

    // Drag the Particle Prefab you want to spawn here
    public GameObject taptapCloudsEffect;

    // Controls the speed of translation
    public float speedTranslationMax;

    // Controls the speed of zoom
    public float zoomMax;
    public float zoomMin;
    public float speedZoom;

    [HideInInspector]
    public bool isPinching;

    public bool isCenterCamera;

    /// <summary>
    /// Set by On_TouchStart; On_SimpleTap acts only when the tap ends on this same object, so a
    /// touch that starts on one object and lifts over a station is ignored.
    /// </summary>
    private GameObject startPickedObject;

    /* -------------------- UNITY -------------------- */
    void Awake()
    {
		ccs = this;
        // Sets the touch pad axis sensitivity from the starting zoom before any pinch has
        // happened.
        SetJoystickSpeedWithZoom();
    }

    void Update()
    {
        // Si aucun doigt n'est sur l'écran
        if (EasyTouch.GetTouchCount() == 0)
        {
			// With no fingers down the pinch is over, so the flag raised by On_PinchIn or
			// On_PinchOut is cleared here.
			isPinching = false;
			touchPad.GetComponent<ETCTouchPad>().activated = true;
            // Après chaque action lié à déplacement du perso, on centre automatiquement la caméra
			if(isCenterCamera)
				CenterCamera();
        }
        // Au moins un doigt touche l'écran
        else
        {
            // Any finger on screen stops the tween named "CenterCamera", so the user's input wins
            // over automatic centering.
            iTween.StopByName("CenterCamera");
			// Si un seul doit touche l'écran
            if (EasyTouch.GetTouchCount() < 2)
            {
				isPinching = false;
				touchPad.GetComponent<ETCTouchPad>().activated = true;
            }
            // Si supérieur à 2 doigts touchent l'écran
            else
            {
				// Two or more fingers turn off the touch pad so a pinch does not also drag the rig
				// sideways.
				touchPad.GetComponent<ETCTouchPad>().activated = false;
            }
        }

        // Places restrictions on a camera
        // Si dans les bornes, ne pas toucher
        Vector3 tmpVect = transform.parent.localPosition;
        // Together these branches clamp the parent's local x to [-30, 400]; for example x = 420
        // fails the first test, and since 420 is not below 400 it falls to the last branch and
        // becomes 400.
        if ((tmpVect.x >= -30 && tmpVect.x <= 400) || (tmpVect.x >= -30 && tmpVect.x <= 400))
        {
        }
        // Si au-dessous la borne min, bloquer
        else if ((tmpVect.x < -30 && tmpVect.x < 400) || (tmpVect.x >= -30 && tmpVect.x < 400))
            tmpVect = new Vector3(-30, tmpVect.y, tmpVect.z);
        // Si au-dessus de la borne max, bloquer
        else if ((tmpVect.x > -30 && tmpVect.x > 400) || (tmpVect.x > -30 && tmpVect.x > 400))
            tmpVect = new Vector3(400, tmpVect.y, tmpVect.z);

        // Si dans les bornes, ne pas toucher
        if (tmpVect.z >= -30 && tmpVect.z <= 30)
        {
        }
        // Si au-dessous la borne min, bloquer
        else if ((tmpVect.z < -30 && tmpVect.z < 30))
            tmpVect = new Vector3(tmpVect.x, tmpVect.y, -30);
        // Si au-dessus de la borne max, bloquer
        else if ((tmpVect.z > -30 && tmpVect.z > 30))
            tmpVect = new Vector3(tmpVect.x, tmpVect.y, 30);

        // Written back every frame, so a tween that pushes the rig past a bound is pulled back one
        // frame later.
        transform.parent.localPosition = tmpVect;

        // Past either zoom bound the camera's local z is snapped to the bound and y is set to a
        // fixed value for that end.
        if(transform.localPosition.z > zoomMax) {
            transform.localPosition = new Vector3(transform.localPosition.x, -10.12f, zoomMax);
        }
        else if(transform.localPosition.z < zoomMin) {
            transform.localPosition = new Vector3(transform.localPosition.x, 22.82f, zoomMin);
        }
    }

	void OnEnable()
	{
		// Subscribe to events
        EasyTouch.On_SimpleTap += On_SimpleTap;
        // Registering TouchStart lets startPickedObject be recorded before the matching SimpleTap
        // arrives.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_Pinch += On_Pinch;
	}

	void OnDisable()
	{
		// Unsubscribing from events seems like good practice, though the class globals should handle that
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		// Removing a handler that is not subscribed does nothing in C#, so running both OnDisable
		// and OnDestroy causes no error.
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_Pinch -= On_Pinch;
		EasyTouch.On_PinchOut -= On_PinchOut;
	}

	void OnDestroy()
	{ 
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_Pinch -= On_Pinch;
	}

    /* -------------------- EVENTS -------------------- */
    // Simple Tap event
    public void On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickedObject && GameManager.gm.gameLaunched && gesture.pickedObject.tag == "Station" && startPickedObject == gesture.pickedObject)
        {
            StationClass script_station = gesture.pickedObject.GetComponent<StationClass>();
            if (!script_station.isSelected)
            {
                // The effect spawns at the sphere collider's world-space centre, raised 0.25
                // units, using the rotation of the taptapCloudsEffect prefab.
                Vector3 coords = gesture.pickedObject.transform.TransformPoint(gesture.pickedObject.GetComponent<SphereCollider>().center) + new Vector3(0.0f, 0.25f, 0.0f);
                Instantiate(script_station.touchParticlesEffect, coords, taptapCloudsEffect.transform.rotation);

                if (!script_station.isPopped)
                    MoveCameraToStation(gesture.pickedObject);
                else
                    MoveCameraToBatiment(gesture.pickedObject.transform.Find("Batiment").gameObject);

                // Keeps at most one station selected: every other station in the board's list is
                // cleared and the tapped one is marked.
                foreach (GameObject station in PlateauManager.pm.stations)
                {
                    if (station != gesture.pickedObject)
                        station.GetComponent<StationClass>().isSelected = false;
                    else
                        script_station.isSelected = true;
                }
            }
            else
            {
                // A second tap on a selected station clears its selection whether or not the move
                // below succeeds.
                script_station.isSelected = false;

                if (GameManager.gm.offlineGame) // Offline
                // Offline
                {
                    // Offline, the move needs our turn and every player to have a character; the
                    // camera follows only if DeplacerJoueurSurStation returns true.
                    if (GameManager.gm.isMyTurn && PlayerManager.pmscript.AllPlayersHaveCharacter() && PlayerManager.pmscript.DeplacerJoueurSurStation(gesture.pickedObject))
                        MoveCameraToBatiment(gesture.pickedObject.transform.Find("Batiment").gameObject);
                }
                // Online
                // Vérifier que  c'est notre tour de jouer
                else
                {
                    // Online, the move needs at least one player and a first player that is not
                    // AI; the && chain stops before WhoIsFirst when the list is empty.
                    if (PlayerManager.pmscript.players.Count > 0 && PlayerManager.pmscript.AllPlayersHaveCharacter() && !PlayerManager.pmscript.WhoIsFirst().GetComponent<PlayerClass>().isIA && PlayerManager.pmscript.DeplacerJoueurSurStation(gesture.pickedObject))
                        MoveCameraToBatiment(gesture.pickedObject.transform.Find("Batiment").gameObject);
                }
            }

        }
    }

    public void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickedObject)
        {
            startPickedObject = gesture.pickedObject;
        }
    }

	public void On_PinchIn(Gesture gesture)
	{
		// Raised only once players exist, and lowered again by Update when fewer than two fingers
		// remain.
		if(!isPinching && PlayerManager.pmscript.howManyPlayers > 0)
		{
			isPinching = true;
		}
	}

	public void On_PinchOut(Gesture gesture)
	{
		if(!isPinching && PlayerManager.pmscript.howManyPlayers > 0)
		{
			isPinching = true;
		}
	}

	public void On_Pinch(Gesture gesture)
	{
        // At or past zoomMax only a negative deltaPinch is applied, at or past zoomMin only a
        // positive one, so a pinch can move the camera back inside the range but not further out.
        if (transform.localPosition.z >= zoomMax)
        {
            if (gesture.deltaPinch < 0)
            {
                // Distance is speedZoom × deltaPinch × deltaTime along local forward; with
                // speedZoom 10, deltaPinch 2 and a 0.02 s frame the camera moves 0.4 units.
                transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self); 
                SetJoystickSpeedWithZoom();
            }
        }
        else if (transform.localPosition.z <= zoomMin)
        {
            if (gesture.deltaPinch > 0)
            {
                transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);
                SetJoystickSpeedWithZoom();
            }
        }
        else
        {
            transform.Translate(Vector3.forward * speedZoom * gesture.deltaPinch * Time.deltaTime, Space.Self);
            SetJoystickSpeedWithZoom();
        }
    }

    /* -------------------- MEANVECTOR -------------------- */
    // Retourne le vecteur qui pondère un GameObject par rapport à une liste de GameObject
    private Vector3 GetMeanVector(List<GameObject> positions)
    {
        // An empty list returns the origin instead of dividing by zero.
        if (positions.Count == 0)
            return Vector3.zero;

        float x = 0f;
        float y = 0f;
        float z = 0f;

        foreach (GameObject item in positions)
        {
            x += item.transform.position.x;
            y += item.transform.position.y;
            z += item.transform.position.z;
        }

        // Component-wise mean of world positions; players at x = 0 and x = 10 give x = 5.
        return new Vector3(x / positions.Count, y / positions.Count, z / positions.Count);
    }

    /* -------------------- PUBLIC -------------------- */
    // Métohde de modification de la vitesse de rotation de la caméra
    // La vitesse augmente au fur et à mesure que l'on se dézoome
    private void SetJoystickSpeedWithZoom() {
        float posZ = transform.localPosition.z;
        if (posZ < zoomMin) posZ = zoomMin;
        if (posZ > zoomMax) posZ = zoomMax;

        // Uses z clamped to the zoom range; with speedTranslationMax 10 and zoomMin −20, z = −20
        // gives 10 + 10 × 1 = 20 and z = −5 gives 12.5.
        float speed = speedTranslationMax + speedTranslationMax * posZ / zoomMin;

        ETCInput.SetAxisSensitivity("Horizontal", speed);
        ETCInput.SetAxisSensitivity("Vertical", speed);
    }

    public void SetIsCenterCamera()
    {
        isCenterCamera = true;
    }
    
    public void CenterCamera()
    {
		if (PlayerManager.pmscript.players.Count > 0)
		{
            // Cleared before the tween starts so Update does not launch it again on every frame.
            isCenterCamera = false;
            Vector3 vect = GetMeanVector(PlayerManager.pmscript.players);
            // Named so that Update's StopByName can cancel it; only x follows the players' mean
            // while z always goes to −5.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("name", "CenterCamera", "x", vect.x, "z", -5, "time", 2f));
		}
    }

    public void CenterCameraOnPlayer(GameObject player)
    {
        if (PlayerManager.pmscript.players.Count > 0)
        {
            isCenterCamera = false;
            Vector3 vect = player.transform.position;
            // This tween has no name, so a finger on the screen does not stop it the way it stops
            // CenterCamera.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("x", vect.x, "z", -5, "time", 2f));
        }
    }

	public void MoveCameraToStation(GameObject station)
	{
		Vector3 vect = station.transform.position + new Vector3(0, 0, -12);
		// Moves the rig of Camera.main, which may differ from this object's parent, to 12 units
		// behind the station on z.
		iTween.MoveTo(Camera.main.transform.parent.gameObject, iTween.Hash("x", vect.x, "z", vect.z, "time", 1f));
	}

	public void MoveCameraToBatiment(GameObject batiment)
	{
		Vector3 vect = batiment.transform.position + new Vector3(0, 0, -12);
		// Adds small fixed x and z offsets to the same 12-unit pull-back used for stations.
		iTween.MoveTo(Camera.main.transform.parent.gameObject, iTween.Hash("x", vect.x+0.84f, "z", vect.z-0.709f, "time", 1f));
	}
}
