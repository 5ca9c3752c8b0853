/*
 * Drives two clock texts that are updated together: a clock counting up in offline games and a
 * per-turn countdown in online games. Update starts one one-second coroutine at a time, guarded by
 * isTicking, which each tick clears when it ends so that a later frame can start the next.
 * SetTurnTimer loads and arms the countdown, while SetPauseTimer only keeps new ticks from
 * starting. When the countdown runs out, EndOfTurnTimer either removes the current player from the
 * Photon room, if no player sits on a lower station id, or closes the current station's screen and
 * signals the end of the turn by RPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reached through TimerScript.tm.
    /// </summary>
    public static TimerScript tm;

    public bool isTicking;
    public bool pause;
    public Text timerText;
    public Text timerCollectionText;
    public int heures, minutes, secondes;
    public bool startTurnTimer;
    /// <summary>
    /// Saved in Start so ResetTurnTimer can undo the red shown in the last seconds.
    /// </summary>
    Color originalColor;

    void Awake()
	{
		tm = this;
	}

    // Use this for initialization
    void Start()
    {
        timerText.text = "0:00";
        originalColor = timerText.color;
    }

    // Update is called once per frame
    void Update()
    {
        // isTicking stays true through the whole one-second wait, so a new tick starts only after
        // the previous one ends; the online branch also needs startTurnTimer from SetTurnTimer and
        // no pause.
        if (GameManager.gm.gameLaunched && !GameManager.gm.onlineGame && !isTicking)
        {
            isTicking = true;
            StartCoroutine(TickClock());
        }

        else if (GameManager.gm.onlineGame && startTurnTimer && !isTicking && !pause)
        {
            isTicking = true;
            StartCoroutine(TurnTimer());

        }
    }

    /// <summary>
    /// Counts up one second per run, and seconds roll into minutes but minutes never roll into
    /// heures, so 75 minutes shows as 75:00.
    /// </summary>
    IEnumerator TickClock()
    {
        yield return new WaitForSeconds(1);
        secondes++;
        if (secondes == 60)
        {
            secondes = 0;
            minutes++;
        }

        // Single-digit seconds are padded: minutes 2 and secondes 7 display as 2:07.
        if (secondes < 10)
        {
            timerText.text = minutes + ":0" + secondes;
            timerCollectionText.text = minutes + ":0" + secondes;
        }
        else
        {
            timerText.text = minutes + ":" + secondes;
            timerCollectionText.text = minutes + ":" + secondes;
        }
        isTicking = false;
    }

    IEnumerator TurnTimer()
    {
        // With the clock already at 0:00, the coroutine ends at once without clearing isTicking,
        // so Update starts no tick until ResetTurnTimer runs.
        if (minutes > 0 || secondes > 0)
        {
            yield return new WaitForSeconds(1);

            secondes--;
            // Zero is reached before display: 1:01 goes to 1:00, then to 0:59, and a whole minute
            // such as 1:00 goes below zero, then to 0:59. At 0:01 the turn ends instead.
            if (secondes <= 0)
            {
                if (minutes == 0)
                {
                    ResetTurnTimer();
                    EndOfTurnTimer();
                }
                else
                {
                    secondes = 59;
                    minutes--;
                }
            }

            if (secondes < 10)
            {
                timerText.text = minutes + ":0" + secondes;
                timerCollectionText.text = minutes + ":0" + secondes;

                // Red covers the last nine seconds, 0:09 down to 0:01; ResetTurnTimer restores the
                // saved color.
                if (secondes > 0 && minutes == 0)
                {
                    timerText.color = Color.red;
                    timerCollectionText.color = Color.red;
                }
            }
            else
            {
                timerText.text = minutes + ":" + secondes;
                timerCollectionText.text = minutes + ":" + secondes;
            }
            isTicking = false;
        }
    }

    /// <summary>
    /// For example, SetTurnTimer(1, 30) counts down from 1:30, and the first tick starts on the
    /// next Update unless paused.
    /// </summary>
    public void SetTurnTimer(int m, int s)
    {
        minutes = m;
        secondes = s;
        startTurnTimer = true;
    }

    /// <summary>
    /// StopAllCoroutines drops any tick still waiting; that tick would have cleared isTicking, so
    /// it is cleared here to let the next countdown start.
    /// </summary>
    public void ResetTurnTimer()
    {
        StopAllCoroutines();
        timerText.color = originalColor;
        timerText.text = "0:00";
        timerCollectionText.color = originalColor;
        timerCollectionText.text = "0:00";
        startTurnTimer = false;
        isTicking = false;
    }

    public void EndOfTurnTimer()
    {
        // A player on a lower station id than the current player counts as behind it; the current
        // player, equal to itself, never does.
        bool someoneBehind = false;
        PlayerClass pc = null;
        foreach (GameObject go in PlayerManager.pmscript.players)
        {
            pc = go.GetComponent<PlayerClass>();
            if (UIManager.uim.currentPlayer.GetComponent<PlayerClass>().idStationOccupied > pc.idStationOccupied)
            {
                someoneBehind = true;
            }
        }
        // Nobody behind: the current player is kicked and leaves the room, first handing on the
        // master role if it holds it.
        if (!someoneBehind)
        {
            GameManager.gm.isKicked = true;

            if (PhotonNetwork.isMasterClient)
            {
                for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
                {
                    // SetMasterClient is called for every other player in list order, all before
                    // LeaveRoom.
                    if (PhotonNetwork.playerList[i] != PhotonNetwork.player) PhotonNetwork.SetMasterClient(PhotonNetwork.playerList[i]);
                }
            }

            PhotonNetwork.LeaveRoom(true);
        }
        else
        {
            // Otherwise the screen of the station the current player stands on is closed according
            // to its type.
            StationClass sc = UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>();
            switch (sc.type)
            {
                case StationClass.Stations.Echoppe:
                    UIManager.uim.QuitEchoppe(null);
                    break;
                case StationClass.Stations.Panorama:
                    CameraNewControlsScript.ccs.HidePanorama(CameraNewControlsScript.ccs.scenePanoramas.transform.Find("Canvas/Panel/Boutons/Quitter").gameObject);
                    break;
                case StationClass.Stations.Relais:
                    if (UIManager.uim.saveRepasToggle != null) UIManager.uim.saveRepasToggle = null;
                    
                    // The saved repas ids are sent to the other clients only in an online game
                    // with at least one saved.
                    int[] repasIds = new int[GameManager.gm.savedRepas.Count];
                    for (int i = 0; i < GameManager.gm.savedRepas.Count; i++) 
                    {
                        repasIds[i] = GameManager.gm.savedRepas[i].id;
                    }

                    if (GameManager.gm.onlineGame && repasIds.Length>0) GameManager.gm.photonView.RPC("UpdateRepasCards", PhotonTargets.Others, repasIds);
                    // Run by the camera script, so that ResetTurnTimer's StopAllCoroutines leaves it.
                    CameraNewControlsScript.ccs.StartCoroutine(CameraNewControlsScript.ccs.HideRelais());

                    if (GameManager.gm.onlineGame)
                    {
                        ResetTurnTimer();
                        UIManager.uim.CloseActionPanel();
                        GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.Others);
                    }
                    // The others, the master among them, have been told: the master is not told twice.
                    return;
                case StationClass.Stations.Rencontre:
                    UIManager.uim.QuitRencontre(null);
                    break;
                case StationClass.Stations.Temple:
                    UIManager.uim.QuitTemple(null);
                    break;
            }
            // The timer is reset and the master client told of the turn end for every station
            // type but the Relais, whose case has already notified the others.
            ResetTurnTimer();
            GameManager.gm.photonView.RPC("SendFinDeTourToPlayers", PhotonTargets.MasterClient);
        }

    }

    /// <summary>
    /// Pause is read only in Update before a tick starts, so a tick already waiting still finishes
    /// its second.
    /// </summary>
    public void SetPauseTimer(bool paused)
    {
        pause = paused;
    }
}
