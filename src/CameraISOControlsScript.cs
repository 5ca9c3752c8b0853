using UnityEngine;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using System;

/// <summary>
/// Orthographic variant: zoom is the camera's orthographicSize rather than its local z. A larger
/// size shows more, so the pinch sign is reversed compared with the perspective script.
/// </summary>
public class CameraISOControlsScript : MonoBehaviour
{
    public static CameraISOControlsScript ccs;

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

    // Indique si l'utilisateur est en train de zoomer
    [HideInInspector]
    public bool isPinching;

    // Indique si on doit centrer la caméra
    public bool isCenterCamera;

    /* -------------------- UNITY -------------------- */
    // - Lors du lancement de l'application
    void Awake()
    {
		// Set in Awake; the last instance to wake wins.
		ccs = this;
    }
    // - A chaque frame
    void Update()
    {
        // Si aucun doigt n'est sur l'écran
        if (EasyTouch.GetTouchCount() == 0)
        {
			isPinching = false;
			touchPad.GetComponent<ETCTouchPad>().activated = true;

            // Si il faut centrer la caméra (isCenterCamera == true)
            // Après chaque action lié au déplacement du perso, on centre la caméra automatiquement
            if (isCenterCamera)
                CenterCamera();
        }
        // Au moins un doigt touche l'écran
        else
        {
            // Any touch stops the named centring tween so manual panning takes over.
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
				// Two or more fingers disable the pad so pinching does not pan.
				touchPad.GetComponent<ETCTouchPad>().activated = false;
            }
        }
        // Limite l'emplacament de la caméra
        // Récupère la position de la caméra
        Vector3 positionCam = transform.parent.localPosition;

        // Test sur l'abscisse
        // Si abscisse comprise entre les 2 bornes, ne pas toucher
        if ((positionCam.x >= -70 && positionCam.x <= 375) || (positionCam.x >= -70 && positionCam.x <= 375))
        {
        }
        // Si abscisse inférieure à la borne min, bloquer sur borne min
        else if ((positionCam.x < -70 && positionCam.x < 375) || (positionCam.x >= -70 && positionCam.x < 375))
            positionCam = new Vector3(-70, positionCam.y, positionCam.z);
        // Si abscisse supérieure à la borne max, bloquer sur borne max
        else if ((positionCam.x > -70 && positionCam.x > 375) || (positionCam.x > -70 && positionCam.x > 375))
            positionCam = new Vector3(375, positionCam.y, positionCam.z);

        // Test sur l'ordonnée
        // Si ordonnée comprise entre les 2 bornes, ne pas toucher
        if (positionCam.z >= -30 && positionCam.z <= 30)
        {
        }
        // Si ordonnée inférieure à la borne min, bloquer sur borne min
        else if ((positionCam.z < -30 && positionCam.z < 30))
            positionCam = new Vector3(positionCam.x, positionCam.y, -30);
        // Si ordonnée supérieure à la borne max, bloquer sur borne max
        else if ((positionCam.z > -30 && positionCam.z > 30))
            positionCam = new Vector3(positionCam.x, positionCam.y, 30);
        // Modifie la position de la caméra
        transform.parent.localPosition = positionCam;

        // Limite le zoom de la caméra
        // Si le zoom est supérieur à la borne max, on bloque à la borne max
        if (transform.GetComponent<Camera>().orthographicSize > zoomMax) {
            // Clamps orthographicSize to [zoomMin, zoomMax] every frame, after On_Pinch may have
            // overshot by one step.
            transform.GetComponent<Camera>().orthographicSize = zoomMax;
        }
        // Si le zoom est inférieur à la borne min, on bloque à la borne min
        else if (transform.GetComponent<Camera>().orthographicSize < zoomMin) {
            transform.GetComponent<Camera>().orthographicSize = zoomMin;
        }
    }
    // - Lors du lancement du jeu
	void OnEnable()
	{
		// S'abonne aux events de EasyTouch
        EasyTouch.On_SimpleTap += On_SimpleTap;
        // No TouchStart subscription here, so a tap needs no matching start object.
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_Pinch += On_Pinch;
	}
    // - Lors de la pause du jeu
	void OnDisable()
	{
		// Ne plus s'abonner aux events de EasyTouch
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_Pinch -= On_Pinch;
		EasyTouch.On_PinchOut -= On_PinchOut;
	}
    // - Lors de la destruction du jeu
	void OnDestroy()
	{ 
        // Se désabonner aux events de EasyTouch lors de la destruction du jeu
		EasyTouch.On_SimpleTap -= On_SimpleTap;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_Pinch -= On_Pinch;
	}
    /* -------------------- EVENTS -------------------- */
    // Simple Tap event
    public void On_SimpleTap(Gesture gesture)
    {
        // Unlike the perspective script, this does not check gameLaunched.
        if (gesture.pickedObject && gesture.pickedObject.CompareTag("Station"))
        {
            StationClass script_station = gesture.pickedObject.GetComponent<StationClass>();
            if (!script_station.isSelected)
            {
                Vector3 coords = gesture.pickedObject.transform.TransformPoint(gesture.pickedObject.GetComponent<SphereCollider>().center) + new Vector3(0.0f, 0.25f, 0.0f);
                Instantiate(script_station.touchParticlesEffect, coords, taptapCloudsEffect.transform.rotation);

                if (!script_station.isPopped)
                    MoveCameraToStation(gesture.pickedObject);
                else
                    MoveCameraToBatiment(gesture.pickedObject.transform.Find("Batiment").gameObject);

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
                script_station.isSelected = false;

                if (GameManager.gm.offlineGame) // Offline
                // Offline
                {
                    if (GameManager.gm.isMyTurn && PlayerManager.pmscript.AllPlayersHaveCharacter() && PlayerManager.pmscript.DeplacerJoueurSurStation(gesture.pickedObject))
                        MoveCameraToBatiment(gesture.pickedObject.transform.Find("Batiment").gameObject);
                }
                // Online
                // Vérifier que  c'est notre tour de jouer
                else
                {
                    // WhoIsFirst is called with no player-count guard, so it runs even when the
                    // players list is empty.
                    if (PlayerManager.pmscript.AllPlayersHaveCharacter() && !PlayerManager.pmscript.WhoIsFirst().GetComponent<PlayerClass>().isIA && PlayerManager.pmscript.DeplacerJoueurSurStation(gesture.pickedObject))
                        MoveCameraToBatiment(gesture.pickedObject.transform.Find("Batiment").gameObject);
                }
            }
        }
    }
	public void On_PinchIn(Gesture gesture)
	{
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
        // At zoomMax only a positive deltaPinch (shrinking the size) is applied; at zoomMin only a
        // negative one. For example, with speedZoom 2, deltaPinch 5 and deltaTime 0.02, the size
        // drops by 0.2.
        if (GetComponent<Camera>().orthographicSize >= zoomMax)
        {
            if (gesture.deltaPinch > 0)
            {
                GetComponent<Camera>().orthographicSize += -speedZoom * gesture.deltaPinch * Time.deltaTime;
            }
        }
        else if (GetComponent<Camera>().orthographicSize <= zoomMin)
        {
            if (gesture.deltaPinch < 0)
            {
                GetComponent<Camera>().orthographicSize += -speedZoom * gesture.deltaPinch * Time.deltaTime;
            }
        }
        else
        {
            GetComponent<Camera>().orthographicSize += -speedZoom * gesture.deltaPinch * Time.deltaTime;
        }
    }

    /* -------------------- MEANVECTOR -------------------- */
    // Retourne le vecteur qui pondère un GameObject par rapport à une liste de GameObject
    private Vector3 GetMeanVector(List<GameObject> positions)
    {
        // Empty list returns the origin instead of dividing by zero.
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

        return new Vector3(x / positions.Count, y / positions.Count, z / positions.Count);
    }

    /* -------------------- PUBLIC -------------------- */
    // Métohde de modification de la vitesse de rotation de la caméra
    // La vitesse augmente au fur et à mesure que l'on se dézoome
    private void SetJoystickSpeedWithZoom() {
        // Reads local z, which this class never changes, and nothing shown here calls this method.
        float speed = 5+speedTranslationMax * transform.localPosition.z / zoomMin;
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
            isCenterCamera = false;
            Vector3 vect = GetMeanVector(PlayerManager.pmscript.players);
            // x is offset by -18 and z fixed at -12 to suit the iso angle. The tween is named so a
            // touch can stop it.
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("name", "CenterCamera", "x", vect.x - 18, "z", -12, "time", 2f));
        }
    }

    public void CenterCameraOnPlayer(GameObject player)
    {
        if (PlayerManager.pmscript.players.Count > 0)
        {
            isCenterCamera = false;
            Vector3 vect = player.transform.position;
            iTween.MoveTo(transform.parent.gameObject, iTween.Hash("x", vect.x, "z", -5, "time", 2f));
        }
    }

    public void MoveCameraToStation(GameObject station)
	{
        // Uses localPosition, while MoveCameraToBatiment uses world position; both feed the same
        // world-space MoveTo.
        Vector3 vect = station.transform.localPosition + new Vector3(-25, 0, -15);
		iTween.MoveTo(Camera.main.transform.parent.gameObject, iTween.Hash("x", vect.x, "z", vect.z, "time", 1f));
	}

	public void MoveCameraToBatiment(GameObject batiment)
	{
		Vector3 vect = batiment.transform.position + new Vector3(-18, 0, -20);
        iTween.MoveTo(Camera.main.transform.parent.gameObject, iTween.Hash("x", vect.x, "z", vect.z, "time", 1f));
    }
}
