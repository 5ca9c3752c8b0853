/*
 * Provides helper calls for tutorial steps that move or zoom the camera, reached through the
 * static tuto reference set in Awake. Stations and players are found by scanning the manager lists
 * for a matching id, and the object found drives CameraNewControlsScript.ccs.
 */
using UnityEngine;

public class TutorialScriptingScript : MonoBehaviour {

    public static TutorialScriptingScript tuto;

    void Awake() {
        tuto = this;
    }

    public void MoveCameraToStationByID(int id) {
        GameObject station = GetStationByID(id);
        // Nothing moves when no station has that id.
        if(station) {
            CameraNewControlsScript.ccs.MoveCameraToStation(station);
        }
    }

    public void MoveCameraToPlayerByID(int id) {
        GameObject player = GetPlayerByID(id);
        Vector3 playerPosition = player.transform.position;
        // pathPosition is the id of the player's current station divided by 55, e.g. station 11
        // gives 0.2. The camera character then takes the player's x and z and keeps its own
        // height.
        CameraNewControlsScript.ccs.pathPosition = (player.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().id) / 55f;
        CameraNewControlsScript.ccs.character.position = new Vector3(playerPosition.x, CameraNewControlsScript.ccs.character.position.y, playerPosition.z);
    }

    public void ZoomCamera() {
        // Tweens this object's local position over one second to y -6.21 and z 0, keeping x;
        // iTween passes each step to ZoomAutoOnUpdateCallBack, which applies it.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.transform.localPosition, "to", new Vector3(this.transform.localPosition.x, -6.21f, 0f), "time", 1.0f, "easetype", "easeInOutQuad", "onupdate", "ZoomAutoOnUpdateCallBack"));
    }

    public GameObject GetStationByID(int id) {
        GameObject station = null;
        int count = PlateauManager.pm.stations.Count;

        for (int i = 0; i < count; i++) {
            GameObject stationToTest = PlateauManager.pm.stations[i];
            if(id == stationToTest.GetComponent<StationClass>().id) {
                station = stationToTest;
                // Setting i to count ends the loop, so the first station with the id is returned,
                // or null if none matches.
                i = count;
            }
        }
        return station;
    }

    public GameObject GetPlayerByID(int id) {
        GameObject player = null;
        int count = PlayerManager.pmscript.players.Count;

        for (int i = 0; i < count; i++) {
            GameObject playerToTest = PlayerManager.pmscript.players[i];
            if (id == playerToTest.GetComponent<PlayerClass>().id) {
                player = playerToTest;
                // Same early exit: the first player with the id, or null.
                i = count;
            }
        }
        return player;
    }

    void ZoomAutoOnUpdateCallBack(Vector3 newValue) {
        this.transform.localPosition = newValue;
    }
}
