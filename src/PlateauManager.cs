/*
 * Sets up and drives the game board, whose stations are grouped under a child named Stations into
 * day groups named JourneeN_TokyoAido, and whose per-day logic always finds the current day's
 * group by building that name from PlayerManager.pmscript.idJourney. SetPlateau fixes the call
 * order. When GameManager.gm.isAidoToTokyo is set, relay stations are first moved between day
 * groups, then the groups are renamed and the stations renumbered so the route runs the other way.
 * After that, station capacities follow the player count, and colliders, colours and UI are set
 * for the current day. Awake publishes the instance in the static pm so other scripts can reach
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlateauManager : MonoBehaviour
{

    /// <summary>
    /// Singleton reference assigned in Awake; it is null until this object has awoken.
    /// </summary>
    public static PlateauManager pm;

    /// <summary>
    /// Every station on the board; ResetStations, SetEmplacementsStations, SetEmplacementsRelais
    /// and FindStationByID walk this list, and each entry is expected to carry a StationClass.
    /// </summary>
    public List<GameObject> stations;
    /// <summary>
    /// Day containers indexed 0 to 3; InitializeRelais reparents relay stations from one index to
    /// the next.
    /// </summary>
    public List<GameObject> days;

    /// <summary>
    /// Signs that SetPlacesStations hides when more than three players play.
    /// </summary>
    public List<GameObject> panneaux;


    public GameObject startRelais;
    public GameObject endRelais;
    public GameObject startRelais_AidoTokyo;
    public GameObject endRelais_AidoTokyo;
    public bool batimentStayColored;

    /// <summary>
    /// Scratch references reused by the colouring methods instead of new locals; they hold no state
    /// between calls that other code relies on.
    /// </summary>
    StationClass childStationClass3;
    StationClass[] childStationClass;
    StationClass childStationClass2;
    Mesh meshColorIt;
    int verticesColorIt;
    Color[] colorsColorIt;

    /// <summary>
    /// One cached one-second wait, reused by SetColorsJourneyWithTime so no new wait object is made
    /// for that pause.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(1.0f);

    private void Awake()
    {
        pm = this;
    }

    /// <summary>
    /// Clears the occupants of every station and re-enables its box collider. TrimExcess also drops
    /// the list's spare capacity, and stations without a StationClass or a BoxCollider are skipped
    /// for that part.
    /// </summary>
    public void ResetStations()
    {
        foreach (GameObject s in stations)
        {
            StationClass scrpt = s.GetComponent<StationClass>();
            BoxCollider col = s.GetComponent<BoxCollider>();
            if (scrpt && scrpt.occupants.Count > 0)
            {
                scrpt.occupants.Clear();
                scrpt.occupants.TrimExcess();
            }
            if (col)
            {
                col.enabled = true;
            }
        }
    }

    /// <summary>
    /// For the reversed route, each boundary relay is moved one day group later: Station_14 from
    /// day 0 to day 1, Station_27 from 1 to 2, and Station_41 from 2 to 3. Stations are found by
    /// their current names, so this must run before ChoiceSensParcours renames them, as SetPlateau
    /// does.
    /// </summary>
    public void InitializeRelais()
    {
        if (GameManager.gm.isAidoToTokyo)
        {
            days[2].transform.Find("Station_41").transform.SetParent(days[3].transform);
            days[1].transform.Find("Station_27").transform.SetParent(days[2].transform);
            days[0].transform.Find("Station_14").transform.SetParent(days[1].transform);
        }
    }

    /// <summary>
    /// The order matters: reparenting uses the old station names, renaming the groups changes which
    /// group each day lookup hits, and capacities and colliders must be set on the final layout.
    /// </summary>
    public void SetPlateau()
    {
        InitializeRelais();
        ChoiceSensParcours();
        SetEmplacementsStations();
        SetStationsJourney();
    }

    /// <summary>
    /// Sets how many places each station holds. A relay takes the player count, but at least 3: 2
    /// players give 3 places and 5 players give 5. Any other station gets 1 place at up to three
    /// players. With four or more players, a station flagged doubleemplacement gets 2, and any
    /// other station keeps its current value.
    /// </summary>
    public void SetEmplacementsStations()
    {
        foreach (GameObject s in stations)
        {
            StationClass scrpt = s.GetComponent<StationClass>();
            if (scrpt.type == StationClass.Stations.Relais)
            {
                if (PlayerManager.pmscript.howManyPlayers > 2)
                {
                    scrpt.emplacements = PlayerManager.pmscript.howManyPlayers;
                }
                else
                {
                    scrpt.emplacements = 3;
                }
            }
            else if (PlayerManager.pmscript.howManyPlayers <= 3)
            {
                scrpt.emplacements = 1;
            }
            else if (scrpt.doubleemplacement)
            {
                scrpt.emplacements = 2;
            }
        }

        // Capacity and visible places go together, so the place markers are updated right after
        // the counts.
        SetPlacesStations();
    }

    /// <summary>
    /// Applies only the relay rule of SetEmplacementsStations, and skips stations without a
    /// StationClass.
    /// </summary>
    public void SetEmplacementsRelais()
    {
        foreach (GameObject station in stations)
        {
            StationClass stationScript = station.GetComponent<StationClass>();
            if (stationScript && stationScript.type == StationClass.Stations.Relais)
            {
                if (PlayerManager.pmscript.howManyPlayers > 2)
                {
                    stationScript.emplacements = PlayerManager.pmscript.howManyPlayers;
                }
                else
                {
                    stationScript.emplacements = 3;
                }
            }
        }
    }

    /// <summary>
    /// Only days 1 to 4 are handled, and larger values do nothing. The current day's group is
    /// switched on and all of its station and building colliders are enabled. In every other group
    /// those colliders are disabled, but the day's start station (Station_0, 14, 27 or 41 for days
    /// 1 to 4) gets its collider back, because after reparenting it may live in another group. Each
    /// station must have a Batiment child to walk.
    /// </summary>
    public void SetStationsJourney()
    {
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            foreach (Transform st in transform.Find("Stations"))
            {
                if (st.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
                {
                    st.gameObject.SetActive(true);
                    foreach (Transform s in st)
                    {
                        SphereCollider col = s.GetComponent<SphereCollider>();
                        if (col)
                        {
                            col.enabled = true;
                        }

                        foreach (Transform b in s.Find("Batiment"))
                        {
                            SphereCollider bcol = b.GetComponent<SphereCollider>();
                            if (bcol)
                            {
                                bcol.enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    foreach (Transform s in st)
                    {
                        SphereCollider col = s.GetComponent<SphereCollider>();
                        if (col)
                        {
                            col.enabled = false;
                        }

                        foreach (Transform b in s.Find("Batiment"))
                        {
                            SphereCollider bcol = b.GetComponent<SphereCollider>();
                            if (bcol)
                            {
                                bcol.enabled = false;
                            }
                        }

                        switch (PlayerManager.pmscript.idJourney)
                        {
                            case 1:
                                if (s.name == "Station_0")
                                {
                                    col.enabled = true;
                                }
                                break;
                            case 2:
                                if (s.name == "Station_14")
                                {
                                    col.enabled = true;
                                }
                                break;
                            case 3:
                                if (s.name == "Station_27")
                                {
                                    col.enabled = true;
                                }
                                break;
                            case 4:
                                if (s.name == "Station_41")
                                {
                                    col.enabled = true;
                                }
                                break;
                        }
                    }
                }
            }
            // From day 2 onward the day counter shows, for example, " 2/4", and the previous day's
            // group is uncoloured. With the isTutorial pref at 1, the current day is coloured at
            // once rather than over time.
            SetPontsJourney();
            UIManager.uim.SetJourneeMap();

            if (PlayerManager.pmscript.idJourney > 1)
            {
                UIManager.uim.portraitJoueur_Panel.transform.Find("DayJourney_Image/Text").GetComponent<Text>().text = " " + PlayerManager.pmscript.idJourney + "/4";
                SetWhiteJourney(PlayerManager.pmscript.idJourney - 1);
                if (PlayerPrefs.GetInt("isTutorial") == 1)
                {
                    SetColorsJourney();
                }
            }
        }
    }

    public void SetRoutesJourney()
    {
    }

    public void SetPontsJourney()
    {
    }

    /// <summary>
    /// Keeps only the route collider group named JourneeN for the current day active and hides all
    /// the others; days above 4 leave them untouched.
    /// </summary>
    public void SetRouteColliderJourney()
    {
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            foreach (Transform rc in transform.Find("Continent/RouteColliders"))
            {
                if (rc.name == "Journee" + PlayerManager.pmscript.idJourney)
                {
                    rc.gameObject.SetActive(true);
                }
                else
                {
                    rc.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// With more than three players every sign is hidden. Otherwise each object tagged Place2 has
    /// both its interaction and its optimisation scripts disabled, but only when it carries both.
    /// FindGameObjectsWithTag only returns active objects.
    /// </summary>
    public void SetPlacesStations()
    {
        if (PlayerManager.pmscript.howManyPlayers > 3)
        {
            foreach (GameObject p in panneaux)
            {
                p.SetActive(false);
            }
        }
        else
        {
            GameObject[] places2 = GameObject.FindGameObjectsWithTag("Place2");

            foreach (GameObject p in places2)
            {
                InteractiveItemScript interactiveItem = p.GetComponent<InteractiveItemScript>();
                PlaceOptimizationScript placeOptimization = p.GetComponent<PlaceOptimizationScript>();
                if (interactiveItem && placeOptimization)
                {
                    interactiveItem.enabled = false;
                    placeOptimization.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Calls ColorStation on every direct child of the current day's group, so each child must
    /// carry a StationClass.
    /// </summary>
    public void SetColorsJourney()
    {
        foreach (Transform st in transform.Find("Stations"))
        {
            if (st.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
            {
                foreach (Transform s in st)
                {
                    s.GetComponent<StationClass>().ColorStation();
                }
            }
        }
    }

    /// <summary>
    /// Uncolours the stations of the given day's group, which is found by name; a day number with
    /// no such group makes the loop throw.
    /// </summary>
    public void SetWhiteJourney(int journey)
    {
        foreach (Transform s in transform.Find("Stations/Journee" + journey + "_TokyoAido"))
        {
            childStationClass3 = s.GetComponent<StationClass>();
            childStationClass3.UnColorStation();
        }
    }

    /// <summary>
    /// Removes the halo child from every station tagged Station in the current day; Unity destroys
    /// it at the end of the frame, not immediately.
    /// </summary>
    public void SetOutlineColorBatiment()
    {
        foreach (Transform st in transform.Find("Stations"))
        {
            if (st.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
            {
                foreach (Transform s in st)
                {
                    if (s.CompareTag("Station") && s.Find("halo"))
                    {
                        Destroy(s.Find("halo").gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the current day's stations for painting one after another while the camera is flagged
    /// as travelling. After a one-second pause, the time is split by the group's direct child
    /// count: 6 seconds over 12 stations gives 0.5 seconds between stations. The loop itself walks
    /// every StationClass under the group. Ordinary stations also get needToSetColor and isPopped
    /// cleared, but relays keep theirs.
    /// </summary>
    public IEnumerator SetColorsJourneyWithTime(float time)
    {
        CameraNewControlsScript.ccs.cameraTravelling = true;

        yield return wait;
        
        float delay = time / this.transform.Find("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido").childCount;

        childStationClass = this.transform.Find("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido").GetComponentsInChildren<StationClass>();

        for (int s = 0; s < childStationClass.Length; s++)
        {
            childStationClass[s].needToPaint = true;
            if (childStationClass[s].type != StationClass.Stations.Relais)
            {
                childStationClass[s].needToSetColor = false;
                childStationClass[s].isPopped = false;
            }
            yield return new WaitForSeconds(delay);
        }
        // Only reached when the loop ends normally; ColorAllJourneyWithoutTime clears the flag
        // when it stops this coroutine early.
        CameraNewControlsScript.ccs.cameraTravelling = false;
    }

    public void ColorAllJourneyWithoutTime()
    {
        // Cancels a running SetColorsJourneyWithTime, which then never clears cameraTravelling
        // itself, so the flag is cleared here.
        StopAllCoroutines();
        CameraNewControlsScript.ccs.cameraTravelling = false;

        // Marks the whole current day at once with the same flags the timed version sets one by
        // one.
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            childStationClass = transform.Find("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido").GetComponentsInChildren<StationClass>();

            for (int s = 0; s < childStationClass.Length; s++)
            {
                childStationClass[s].needToPaint = true;
                if (childStationClass[s].type != StationClass.Stations.Relais)
                {
                    childStationClass[s].needToSetColor = false;
                    childStationClass[s].isPopped = false;
                }
            }
        }
    }




    /// <summary>
    /// Resets needToSetColor and isPopped on the ordinary stations of the current day without
    /// marking them for painting; relays are left unchanged.
    /// </summary>
    public void SetIsPopped()
    {
        foreach (Transform s in this.transform.Find("Stations/Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido"))
        {
            childStationClass2 = s.GetComponent<StationClass>();
            if (childStationClass2.type != StationClass.Stations.Relais)
            {
                childStationClass2.needToSetColor = false;
                childStationClass2.isPopped = false;
            }
        }
    }

    /// <summary>
    /// Day 1 has no previous day, so nothing happens then.
    /// </summary>
    public void SetWhiteJourneyWithTime()
    {
        if (PlayerManager.pmscript.idJourney > 1)
        {
            foreach (Transform s in this.transform.Find("Stations/Journee" + (PlayerManager.pmscript.idJourney - 1) + "_TokyoAido"))
            {
                childStationClass2 = s.GetComponent<StationClass>();
                if (childStationClass2.type != StationClass.Stations.Relais)
                {
                    childStationClass2.isPopped = false;
                    childStationClass2.needToSetColor = true;
                    // Each ordinary station of the previous day runs its own 2-second colour
                    // change, started on the station, so this manager's StopAllCoroutines leaves it.
                    childStationClass2.StartCoroutine(childStationClass2.ToSetColor(2.0f));
                }
            }
        }
    }

    /// <summary>
    /// Uses the same collider rules as SetStationsJourney, but leaves the day group's active state
    /// and the UI alone, so triggers can be restored after DeactivateStationsTriggers.
    /// </summary>
    public void ActivateStationsTrigers()
    {
        if (PlayerManager.pmscript.idJourney <= 4)
        {
            foreach (Transform st in transform.Find("Stations"))
            {
                if (st.name == "Journee" + PlayerManager.pmscript.idJourney + "_TokyoAido")
                {
                    foreach (Transform s in st)
                    {
                        SphereCollider col = s.GetComponent<SphereCollider>();
                        if (col)
                        {
                            col.enabled = true;
                        }

                        foreach (Transform b in s.Find("Batiment"))
                        {
                            SphereCollider bcol = b.GetComponent<SphereCollider>();
                            if (bcol)
                            {
                                bcol.enabled = true;
                            }
                        }
                    }
                }
                else
                {
                    foreach (Transform s in st)
                    {
                        SphereCollider col = s.GetComponent<SphereCollider>();
                        if (col)
                        {
                            col.enabled = false;
                        }

                        foreach (Transform b in s.Find("Batiment"))
                        {
                            SphereCollider bcol = b.GetComponent<SphereCollider>();
                            if (bcol)
                            {
                                bcol.enabled = false;
                            }
                        }

                        switch (PlayerManager.pmscript.idJourney)
                        {
                            case 1:
                                if (s.name == "Station_0")
                                {
                                    col.enabled = true;
                                }
                                break;
                            case 2:
                                if (s.name == "Station_14")
                                {
                                    col.enabled = true;
                                }
                                break;
                            case 3:
                                if (s.name == "Station_27")
                                {
                                    col.enabled = true;
                                }
                                break;
                            case 4:
                                if (s.name == "Station_41")
                                {
                                    col.enabled = true;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Disables every station and building collider in every day group, including the start
    /// stations that the activation methods re-enable.
    /// </summary>
    public void DeactivateStationsTriggers()
    {
        foreach (Transform st in transform.Find("Stations"))
        {
            foreach (Transform s in st)
            {
                SphereCollider col = s.GetComponent<SphereCollider>();
                if (col)
                {
                    col.enabled = false;
                }

                foreach (Transform b in s.Find("Batiment"))
                {
                    SphereCollider bcol = b.GetComponent<SphereCollider>();
                    if (bcol)
                    {
                        bcol.enabled = false;
                    }
                }
            }
        }
    }

    private void ColorIt(GameObject g, int value)
    {
        if (!g.CompareTag("IgnoreAlphaModification") && g.GetComponent<MeshFilter>())
        {
            meshColorIt = g.GetComponent<MeshFilter>().mesh;
            verticesColorIt = meshColorIt.vertices.Length;

            colorsColorIt = meshColorIt.colors;
            if (verticesColorIt > 0 && colorsColorIt.Length > 0)
            {
                for (int i = 0; i < verticesColorIt; i++) { colorsColorIt[i] = new Color(colorsColorIt[i].r, colorsColorIt[i].g, colorsColorIt[i].b, value); }
                meshColorIt.colors = colorsColorIt;
            }
        }
    }

    /// <summary>
    /// Reverses the route: the day groups are renamed 1 and 4, and 2 and 3, with each other in a
    /// single pass. Each group is visited once, so a renamed group is not matched again. Then every
    /// station in the four groups gets id and name 54 minus its id: id 14 becomes 40, 41 becomes
    /// 13, and 27 stays 27. Running the method twice would undo it, so it must run only once per
    /// board.
    /// </summary>
    public void ChoiceSensParcours()
    {
        if (GameManager.gm.isAidoToTokyo) 
        {
            foreach (Transform st in transform.Find("Stations"))
            {
                if (st.name == "Journee1_TokyoAido")
                {
                    st.name = "Journee4_TokyoAido";
                }
                else if (st.name == "Journee2_TokyoAido")
                {
                    st.name = "Journee3_TokyoAido";
                }
                else if (st.name == "Journee3_TokyoAido")
                {
                    st.name = "Journee2_TokyoAido";
                }
                else if (st.name == "Journee4_TokyoAido")
                {
                    st.name = "Journee1_TokyoAido";
                }
            }

            foreach (Transform s in transform.Find("Stations/Journee4_TokyoAido"))
            {
                StationClass scrpt = s.GetComponent<StationClass>();
                int result = 54 - scrpt.id;
                s.name = "Station_" + result;
                scrpt.id = result;
            }

            foreach (Transform s in transform.Find("Stations/Journee3_TokyoAido"))
            {
                StationClass scrpt = s.GetComponent<StationClass>();
                int result = 54 - scrpt.id;
                s.name = "Station_" + result;
                scrpt.id = result;
            }

            foreach (Transform s in transform.Find("Stations/Journee2_TokyoAido"))
            {
                StationClass scrpt = s.GetComponent<StationClass>();
                int result = 54 - scrpt.id;
                s.name = "Station_" + result;
                scrpt.id = result;
            }

            foreach (Transform s in transform.Find("Stations/Journee1_TokyoAido"))
            {
                StationClass scrpt = s.GetComponent<StationClass>();
                int result = 54 - scrpt.id;
                s.name = "Station_" + result;
                scrpt.id = result;
            }
        }
    }

    /// <summary>
    /// Returns the last station in the list whose id matches, or null when none does; an entry
    /// without a StationClass throws.
    /// </summary>
    public GameObject FindStationByID(int id)
    {
        GameObject found = null;
        foreach (GameObject s in stations)
        {
            if (s.GetComponent<StationClass>().id == id)
                found = s;
        }

        return found;
    }
}
