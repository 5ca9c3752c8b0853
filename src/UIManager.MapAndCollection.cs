/*
 * Lays out the in-game map panel for the current journey and the markers that follow players
 * across it, plus several small pop-up UI actions. SetJourneeMap shows the active journey's
 * station panel (normal or Aido variant), hides or makes room for each station's second slot, and
 * stacks player medallions and logos at the relay points. MoveMedaillonOnMap reparents a player's
 * medallion onto a station or relay point and raises that point's logo; LeaveMedaillonOnMap lowers
 * the logo by the same amounts, so a logo returns to place only when each arrival is matched by a
 * leave. These methods share the fields med, stationPoint, sp and playerClass, which keep whatever
 * the last call left in them. The remaining methods are coroutines that spawn coin and
 * victory-point prefabs over time, toggles for zoomed card views, and openers for the collection
 * and achievements panels that depend on online, AI and tutorial state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilds the map for PlayerManager.pmscript.idJourney. Every shift made with += or -= is
    /// relative, so the final positions depend on where each logo stood before the call. An
    /// idJourney with no matching panel makes Find return null, and the chained .gameObject then
    /// throws.
    /// </summary>
    public void SetJourneeMap()
    {
        // All eight journey panels are hidden first, so only the one switched on below stays
        // visible, whichever journey was shown before.
        map_Panel.transform.Find("Points_Panel/Journee1_Panel").gameObject.SetActive(false);
        map_Panel.transform.Find("Points_Panel/Journee2_Panel").gameObject.SetActive(false);
        map_Panel.transform.Find("Points_Panel/Journee3_Panel").gameObject.SetActive(false);
        map_Panel.transform.Find("Points_Panel/Journee4_Panel").gameObject.SetActive(false);

        map_Panel.transform.Find("Points_Panel/Journee1_Aido_Panel").gameObject.SetActive(false);
        map_Panel.transform.Find("Points_Panel/Journee2_Aido_Panel").gameObject.SetActive(false);
        map_Panel.transform.Find("Points_Panel/Journee3_Aido_Panel").gameObject.SetActive(false);
        map_Panel.transform.Find("Points_Panel/Journee4_Aido_Panel").gameObject.SetActive(false);

        // The Aido game uses the _Aido_Panel variants and swaps the roles of Relais_Start_Point
        // and Relais_End_Point compared with this branch.
        if (!GameManager.gm.isAidoToTokyo)
        {
            map_Panel.transform.Find("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Panel").gameObject.SetActive(true);
            // Walks each station under the active panel and then each child of that station; only
            // a child named Emplacement2_Point is acted on.
            foreach (Transform stati in map_Panel.transform.Find("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Panel"))
            {
                foreach (Transform emp in stati)
                {
                    if (emp.name == "Emplacement2_Point")
                    {
                        // With three players or fewer the second slot is hidden. With four or more
                        // it stays, and the station's logo rises 20 to sit above both slots, once
                        // for each matching child.
                        if (PlayerManager.pmscript.howManyPlayers <= 3)
                        {
                            emp.gameObject.SetActive(false);
                        }
                        else
                        {
                            stati.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 20);
                        }
                    }
                }
            }


            // From the second journey on, every player starts at a relay point. The outer loop
            // over order values 1..howManyPlayers, with the inner scan, places players in ordre
            // sequence. A player whose ordre lies outside that range is never placed.
            if (PlayerManager.pmscript.idJourney > 1)
            {
                for (int i = 1; i <= PlayerManager.pmscript.howManyPlayers; i++)
                {
                    // Players are matched by ordre against i rather than sorted, so the list is
                    // scanned once per order value.
                    foreach (GameObject pl in PlayerManager.pmscript.players)
                    {
                        playerClass = pl.GetComponent<PlayerClass>();
                        if (playerClass.ordre == i)
                        {
                            // The medallion is found by name, so it must exist and be active for
                            // GameObject.Find. After reparenting, anchoredPosition is reset and
                            // then stacked 20 per place: ordre 1 at y 0, ordre 2 at 20, ordre 3 at
                            // 40. SetParent with true changes local scale to keep world scale,
                            // which is why scale is forced back to 1.
                            med = GameObject.Find(pl.name + "_Infos");
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
                            med.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                            med.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, playerClass.ordre*20-20);
                            med.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                            // For each placed player the end logo drops 20 and the start logo
                            // rises 20; with three players the start logo ends 60 higher. The end
                            // logo's drops are overwritten just after the loop.
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                            stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 20);

                            stationStartPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                            stationStartPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 20);
                        }
                    }
                }

                // Sets the end logo to an absolute y of 20, discarding the per-player shifts made
                // in the loop.
                sp = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                sp.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition =new Vector2(0, 20);

                // Journey 4 finishes the race, so its end point shows the arrival icon. Other
                // journeys after the first show the intermediate icon at both ends, and the start
                // point no longer shows the departure icon.
                switch (PlayerManager.pmscript.idJourney)
                {
                    case 4://arrivée
                        map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo/intermediaire").GetComponent<Image>().enabled = true;

                        map_Panel.transform.Find("Points_Panel/Relais_End_Point/logo/intermediaire").GetComponent<Image>().enabled = false;
                        map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo/depart").GetComponent<Image>().enabled = false;
                        map_Panel.transform.Find("Points_Panel/Relais_End_Point/logo/arrivee").GetComponent<Image>().enabled = true;

                        break;

                    default://classique
                        map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo/intermediaire").GetComponent<Image>().enabled = true;
                        map_Panel.transform.Find("Points_Panel/Relais_End_Point/logo/intermediaire").GetComponent<Image>().enabled = true;
                        map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo/depart").GetComponent<Image>().enabled = false;
                        map_Panel.transform.Find("Points_Panel/Relais_End_Point/logo/arrivee").GetComponent<Image>().enabled = false;
                        break;
                }

            }
            else // Premier relais
            {
                // On the first journey the start point is the departure and the end point an
                // intermediate relay; medallions are not moved here.
                map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo/intermediaire").GetComponent<Image>().enabled = false;
                map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo/depart").GetComponent<Image>().enabled = true;
                map_Panel.transform.Find("Points_Panel/Relais_End_Point/logo/intermediaire").GetComponent<Image>().enabled = true;
                map_Panel.transform.Find("Points_Panel/Relais_End_Point/logo/arrivee").GetComponent<Image>().enabled = false;

                // Offline, the start logo sits above all stacked medallions at y = 10 + 20 ×
                // players, for example 90 with four players.
                if (GameManager.gm.offlineGame)
                {
                    map_Panel.transform.Find("Points_Panel/Relais_Start_Point/logo").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10+20* PlayerManager.pmscript.howManyPlayers);
                }
            }


        }
        else
        {
            // Same slot handling as the normal branch, applied to the Aido panel of the current
            // journey.
            map_Panel.transform.Find("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Aido_Panel").gameObject.SetActive(true);
            foreach (Transform stati in map_Panel.transform.Find("Points_Panel/Journee" + PlayerManager.pmscript.idJourney + "_Aido_Panel"))
            {
                foreach (Transform emp in stati)
                {
                    if (emp.name == "Emplacement2_Point")
                    {
                        if (PlayerManager.pmscript.howManyPlayers <= 3)
                        {
                            emp.gameObject.SetActive(false);
                        }
                        else
                        {
                            stati.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 20);
                        }
                    }
                }
            }

            if (PlayerManager.pmscript.idJourney > 1)
            {
                for (int i = 1; i <= PlayerManager.pmscript.howManyPlayers; i++)
                {
                    foreach (GameObject pl in PlayerManager.pmscript.players)
                    {
                        playerClass = pl.GetComponent<PlayerClass>();
                        if (playerClass.ordre == i)
                        {
                            med = GameObject.Find(pl.name + "_Infos");
                            // Here medallions stack on Relais_End_Point, and the per-player shifts
                            // are swapped: the start logo drops 20 and the end logo rises 20. The
                            // end point is also labelled with the current journey number.
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform, true);
                            med.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                            med.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, playerClass.ordre * 20 - 20);
                            med.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                            stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 20);

                            stationStartPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                            stationStartPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 20);

                            stationStartPoint.transform.Find("NumberDay_Text").GetComponent<Text>().text = " " + PlayerManager.pmscript.idJourney;
                        }
                    }
                }

                // The start point's logo is then set to y 20 and labelled with the next journey
                // number, for example " 4" on journey 3. From journey 4 on, the label is "End".
                sp = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                sp.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20);
                if (PlayerManager.pmscript.idJourney<4)
                    sp.transform.Find("NumberDay_Text").GetComponent<Text>().text = " " + (PlayerManager.pmscript.idJourney+1);
                else
                    sp.transform.Find("NumberDay_Text").GetComponent<Text>().text = "End";
            }
            else // Premier relais
            {
                // idJourney is 1 here, so the end point shows " 1" and the start point " 2", with
                // the same leading space as the other labels.
                map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform.Find("NumberDay_Text").GetComponent<Text>().text = " " + PlayerManager.pmscript.idJourney;
                map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform.Find("NumberDay_Text").GetComponent<Text>().text = " " + (PlayerManager.pmscript.idJourney+1);

                // Offline, the end point's logo is lifted above the stacked medallions with the
                // same formula as the normal branch.
                if (GameManager.gm.offlineGame)
                {
                    map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform.Find("logo").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10 + 20 * PlayerManager.pmscript.howManyPlayers);
                }

            }
        }
    }

    /// <summary>
    /// Moves a player's medallion onto the point for station within journey journeeid and lifts
    /// that point's logo to make room. Ordinary stations use their own points, while relay stations
    /// use the shared start and end relay points. LeaveMedaillonOnMap reverses the logo shifts made
    /// here for ordinary stations.
    /// </summary>
    public void MoveMedaillonOnMap(StationClass station, int journeeid, GameObject player)
    {
        med = GameObject.Find(player.name + "_Infos").gameObject;
        if (station.type != StationClass.Stations.Relais)
        {
            if (!GameManager.gm.isAidoToTokyo)
            {
                // The path is built from journeeid and station.id; for example, journey 2 and
                // station 17 give "Points_Panel/Journee2_Panel/Station_17_Point".
                stationPoint = map_Panel.transform.Find("Points_Panel/Journee" + journeeid + "_Panel/Station_" + station.id + "_Point").gameObject;
            }
            else
            {
                stationPoint = map_Panel.transform.Find("Points_Panel/Journee" + journeeid + "_Aido_Panel/Station_" + station.id + "_Point").gameObject;
            }

            // The true flag keeps the world position, but anchoredPosition is set right after, so
            // the new parent alone decides where the medallion ends up.
            med.transform.SetParent(stationPoint.transform, true);

            // When a saved game is being resumed, the first or second place is taken from the
            // player's isLastArrived flag and the station's slot count, not from occupants.Count.
            // A missing key reads as 0 and takes the live branch below.
            if (PlayerPrefs.GetInt("isLoadingResumeGame") == 1)
            {
                // The first token, or the only one at a one-slot station, goes to the point's
                // origin. A last arrival at a station with more slots goes 45 higher.
                if (!player.GetComponent<PlayerClass>().isLastArrived || (player.GetComponent<PlayerClass>().isLastArrived && station.GetComponent<StationClass>().emplacements == 1))
                {
                    med.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                    // onFind records whether the point has an Emplacement2_Point child. Transform
                    // enumeration includes inactive children, so a slot hidden by SetJourneeMap
                    // still counts. For this first token the logo rises 10 in every case, and with
                    // four or more players the slot also rises 10.
                    bool onFind = false;
                    foreach (Transform emP in stationPoint.transform)
                    {
                        if (emP.name == "Emplacement2_Point")
                        {
                            if (PlayerManager.pmscript.howManyPlayers <= 3)
                            {
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                onFind = true;
                            }
                            else
                            {
                                emP.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                onFind = true;
                            }
                        }
                    }
                    if (!onFind)
                    {
                        stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                    }
                }
                else //last player who go in WON station
                {
                    // The second token sits 45 above the origin. With four or more players the
                    // logo rises 30 instead of 10, so it clears both tokens.
                    med.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    med.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 45);

                    bool onFind = false;
                    foreach (Transform emP in stationPoint.transform)
                    {
                        if (emP.name == "Emplacement2_Point")
                        {
                            if (PlayerManager.pmscript.howManyPlayers <= 3)
                            {
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                onFind = true;
                            }
                            else
                            {
                                emP.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 30);
                                onFind = true;
                            }
                        }
                    }
                    if (!onFind)
                    {
                        stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                    }
                }
            }
            else
            {
                // In live play, an occupants.Count of 1 is taken as the first arrival and any
                // other count as a later one. The offsets mirror the resumed-game branch step for
                // step.
                if (station.occupants.Count == 1)
                {
                    med.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                    bool onFind = false;
                    foreach (Transform emP in stationPoint.transform)
                    {
                        if (emP.name == "Emplacement2_Point")
                        {
                            if (PlayerManager.pmscript.howManyPlayers <= 3)
                            {
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                onFind = true;
                            }
                            else
                            {
                                emP.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                onFind = true;
                            }
                        }
                    }
                    if (!onFind)
                    {
                        stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                    }
                }
                else
                {
                    // Same 45 offset, and the same 30-unit logo raise for four or more players, as
                    // the resumed-game second-arrival case.
                    med.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                    med.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 45);

                    bool onFind = false;
                    foreach (Transform emP in stationPoint.transform)
                    {
                        if (emP.name == "Emplacement2_Point")
                        {
                            if (PlayerManager.pmscript.howManyPlayers <= 3)
                            {
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                onFind = true;
                            }
                            else
                            {
                                emP.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                                stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 30);
                                onFind = true;
                            }
                        }
                    }
                    if (!onFind)
                    {
                        stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 10);
                    }
                }
            }
        }
        else
        {
            // For relay stations in the normal game, the journey id decides which relay station
            // ids are its start and end: 0→14, 14→27, 27→41 and 41→54 for journeys 1 to 4. An id
            // that is the end of one journey is the start of the next. A station id that matches
            // neither leaves the medallion under its current parent.
            if (!GameManager.gm.isAidoToTokyo)
            {
                switch (PlayerManager.pmscript.idJourney)
                {
                    case 1:
                        if (station.id == 0)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
                        }
                        else if (station.id == 14)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform, true);
                        }
                        break;

                    case 2:
                        if (station.id == 14)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
                        }
                        else if (station.id == 27)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform, true);
                        }
                        break;

                    case 3:
                        if (station.id == 27)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
                        }
                        else if (station.id == 41)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform, true);
                        }
                        break;

                    case 4:
                        if (station.id == 41)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
                        }
                        else if (station.id == 54)
                        {
                            med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_End_Point").transform, true);
                        }
                        break;
                }
            }
            else
            {
                // In the Aido game every relay arrival goes to Relais_Start_Point.
                med.transform.SetParent(map_Panel.transform.Find("Points_Panel/Relais_Start_Point").transform, true);
            }


                // Tokens stack 20 apart. In live play the nth occupant sits at 20(n−1), so the
                // third is at 40. When resuming, y = (players − ordreRelais) × 20, and the same
                // value becomes the sibling index; four players with ordreRelais 1 give y 60 and
                // index 3, so draw order follows relay order.
                med.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            if (PlayerPrefs.GetInt("isLoadingResumeGame") == 0)
                med.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, station.occupants.Count * 20 - 20);
            else
            {
                med.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, (PlayerManager.pmscript.howManyPlayers - player.GetComponent<PlayerClass>().ordreRelais) * 20);
                med.transform.SetSiblingIndex(PlayerManager.pmscript.howManyPlayers - player.GetComponent<PlayerClass>().ordreRelais);
            }

            // In the Aido game the logo line below acts on Relais_Start_Point, where the token went.
            if (!GameManager.gm.isAidoToTokyo)
            {
                // The same station-id table picks which relay logo to raise. If no case matches,
                // stationPoint keeps the value an earlier call left in it.
                switch (PlayerManager.pmscript.idJourney)
                {
                    case 1:
                        if (station.id == 0)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                        }
                        else if (station.id == 14)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                        }
                        break;

                    case 2:
                        if (station.id == 14)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                        }
                        else if (station.id == 27)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                        }
                        break;

                    case 3:
                        if (station.id == 27)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                        }
                        else if (station.id == 41)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                        }
                        break;

                    case 4:
                        if (station.id == 41)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
                        }
                        else if (station.id == 54)
                        {
                            stationPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
                        }
                        break;
                }
            }
            else
            {
                stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
            }
            // The logo is set rather than shifted, one step above the stack: occupants × 20 + 20,
            // which is 60 with two occupants.
            stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, station.occupants.Count * 20 + 20);
        }
    }

    /// <summary>
    /// Lowers the logos and slots raised by MoveMedaillonOnMap when a player leaves; the medallion
    /// itself is not moved. For ordinary stations, an occupants.Count of 1 reverses the
    /// first-arrival raise and any other count reverses the later-arrival one. Whether occupants
    /// still includes the leaving player is left to the caller.
    /// </summary>
    public void LeaveMedaillonOnMap(StationClass station, int journeeid, GameObject player)
    {
        if (station.type != StationClass.Stations.Relais)
        {
            // st is a local, unlike stationPoint, and is built from the same path
            // MoveMedaillonOnMap uses.
            GameObject st = null;
            if (!GameManager.gm.isAidoToTokyo)
            {
                st = map_Panel.transform.Find("Points_Panel/Journee" + journeeid + "_Panel/Station_" + station.id + "_Point").gameObject;
            }
            else
            {
                st = map_Panel.transform.Find("Points_Panel/Journee" + journeeid + "_Aido_Panel/Station_" + station.id + "_Point").gameObject;
            }

            if (station.occupants.Count == 1)
            {
                bool onFind = false;
                // With three players or fewer, or when the point has no second slot, only the logo
                // drops 10.
                foreach (Transform emP in st.transform)
                {
                    if (emP.name == "Emplacement2_Point")
                    {
                        if (PlayerManager.pmscript.howManyPlayers <= 3)
                        {
                            st.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                            onFind = true;
                        }
                        else
                        {
                            emP.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                            // With four or more players, the last token to leave lowers the logo
                            // and the slot by 10, as the first arrival in MoveMedaillonOnMap
                            // raised them.
                            st.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                            onFind = true;
                        }
                    }
                }
                if (!onFind)
                {
                    st.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                }
            }
            else
            {
                // Reverses the later-arrival case: with four or more players the logo comes down
                // 30 and the slot 10; otherwise the logo comes down 10.
                bool onFind = false;
                foreach (Transform emP in st.transform)
                {
                    if (emP.name == "Emplacement2_Point")
                    {
                        if (PlayerManager.pmscript.howManyPlayers <= 3)
                        {
                            st.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                            onFind = true;
                        }
                        else
                        {
                            emP.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                            // The second occupant's arrival raised the logo by 30.
                            st.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 30);
                            onFind = true;
                        }
                    }
                }
                if (!onFind)
                {
                    st.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 10);
                }
            }
        }
        else
        {
            // For relay stations the logo drops a fixed 20 whatever the station id:
            // Relais_Start_Point in the normal game, Relais_End_Point in the Aido game.
            if (!GameManager.gm.isAidoToTokyo)
            {
                stationPoint = map_Panel.transform.Find("Points_Panel/Relais_Start_Point").gameObject;
            }
            else
            {
                stationPoint = map_Panel.transform.Find("Points_Panel/Relais_End_Point").gameObject;
            }
            stationPoint.transform.Find("logo").GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 20);
        }
    }

    /// <summary>
    /// A coroutine, so it must be run with StartCoroutine. It spawns |nb| coin prefabs at from's
    /// position, one every time seconds: the plus prefab for positive nb and the minus prefab for
    /// negative. With nb 0 it spawns nothing and ends at once; with nb −3 it spawns three minus
    /// coins across three waits. Spawned coins are neither parented nor kept.
    /// </summary>
    public IEnumerator PopCoin(int nb, Transform from, Transform to, float time)
    {
        for (int i=0; i < Mathf.Abs(nb); i++)
        {
            // The position is read inside the loop, so a source that moves is followed at each
            // step.
            Vector3 fromVector = from.position;

            if (nb>0)
            {
               Instantiate(coinPrefab_Plus, fromVector,coinPrefab_Plus.transform.rotation);
            }
            else if(nb<0)
            {
                Instantiate(coinPrefab_Minus, fromVector, coinPrefab_Minus.transform.rotation);
            }

            yield return new WaitForSeconds(time);
        }
    }

    /// <summary>
    /// Works like PopCoin but spawns one world unit to the right of from. Only a positive nb spawns
    /// anything; a negative nb still loops |nb| times and waits without spawning.
    /// </summary>
    public IEnumerator PopVictoryPoint(int nb, Transform from, Transform to, float time)
    {
        for (int i = 0; i < Mathf.Abs(nb); i++)
        {
            Vector3 fromVector = new Vector3(from.position.x + 1, from.position.y, from.position.z);

            if (nb > 0)
            {
                Instantiate(victoryPointPrefab, fromVector, victoryPointPrefab.transform.rotation);
            }

            yield return new WaitForSeconds(time);
        }
    }


    /// <summary>
    /// Copies the tapped card's sprite into the shared zoom image and sets the Animator's isZoomed
    /// flag to play the zoom. The zoom image must be active for GameObject.Find to return it.
    /// </summary>
    public void ZoomOnCollectionCard(GameObject gb)
    {
        GameObject.Find("ZoomCard_Image").GetComponent<Image>().sprite = gb.GetComponent<Image>().sprite;
        GameObject.Find("ZoomCard_Image").GetComponent<Animator>().SetBool("isZoomed", true);
    }

    /// <summary>
    /// Does the same for achievement cards, using their own zoom image.
    /// </summary>
    public void ZoomOnAchievementsCard(GameObject gb)
    {
        GameObject.Find("ZoomAchievementsCard_Image").GetComponent<Image>().sprite = gb.GetComponent<Image>().sprite;
        GameObject.Find("ZoomAchievementsCard_Image").GetComponent<Animator>().SetBool("isZoomed", true);
    }

    /// <summary>
    /// Clearing isZoomed leaves the sprite in place, and the next zoom overwrites it.
    /// </summary>
    public void CloseZoomCard()
    {
        GameObject.Find("ZoomCard_Image").GetComponent<Animator>().SetBool("isZoomed", false);
    }

    public void CloseZoomAchievementsCard()
    {
        GameObject.Find("ZoomAchievementsCard_Image").GetComponent<Animator>().SetBool("isZoomed", false);
    }

    /// <summary>
    /// Opens the card collection for the players who play on this device. Online, only the player
    /// whose id equals the local network id gets it, unless that player is neutral.
    /// </summary>
    public void OpenCollection()
    {
        if (GameManager.gm.onlineGame)
        {
            foreach (GameObject pl in PlayerManager.pmscript.players)
            {
                if (pl.GetComponent<PlayerClass>().id == GameManager.gm.yourPlayerIdOnNetwork && !pl.GetComponent<PlayerClass>().isNeutre)
                    GameObject.Find(pl.name + "_Infos").GetComponent<PlayerInfosScript>().OpenCollectionDirectly();
            }
        }
        else
        {
            // Offline, the collection stays shut during the tutorial until the shop step is done.
            // An isTutorial value other than 0 or 1 also keeps it shut.
            if (PlayerPrefs.GetInt("isTutorial") == 0 || (PlayerPrefs.GetInt("isTutorial") == 1 && CameraNewControlsScript.ccs.tutoShopDone))
            {
                // With AI opponents, the collection opens for every human, non-neutral player.
                // With no AI, only the current player's collection opens, if a current player is
                // set.
                if (PlayerManager.pmscript.howManyIAPlayers > 0)
                {
                    foreach (GameObject pl in PlayerManager.pmscript.players)
                    {
                        if (!pl.GetComponent<PlayerClass>().isIA && !pl.GetComponent<PlayerClass>().isNeutre)
                            GameObject.Find(pl.name + "_Infos").GetComponent<PlayerInfosScript>().OpenCollectionDirectly();
                    }
                }
                else
                {   if(currentPlayer && !currentPlayer.GetComponent<PlayerClass>().isNeutre)
                        GameObject.Find(currentPlayer.name + "_Infos").GetComponent<PlayerInfosScript>().OpenCollectionDirectly();
                }

                // While the tutorial's collection step is not done, opening the collection moves
                // the guide from the collection prompt to the enter-collection dialogue.
                if (PlayerPrefs.GetInt("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoCollectionDone)
                {
                    guideFirstInn_Panel.transform.Find("DialogueBox_Collection").gameObject.SetActive(false);
                    guideFirstInn_Panel.transform.Find("DialogueBox_EnterCollection").gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// The two gates exclude each other, since one needs tutoAchievements false and the other needs
    /// it true or no tutorial. The tutorial gate opens only after the relay step, and overlays the
    /// two masks and the dialogue. When isTutorial is 1 and neither gate holds, nothing opens.
    /// </summary>
    public void OpenLeaderboardAchievement()
    {
        if (PlayerPrefs.GetInt("isTutorial") == 1 && !CameraNewControlsScript.ccs.tutoAchievements && CameraNewControlsScript.ccs.tutoRelaisDone)
        {
            guideFirstInn_Panel.transform.Find("DialogueBox_BonusMenu2").gameObject.SetActive(true);
            achievements_Panel.transform.Find("Mask_TutoBonus").gameObject.SetActive(true);
            achievements_Panel.transform.Find("Mask_TutoBonus2").gameObject.SetActive(true);
            achievements_Panel.SetActive(true);
            SetLeaderboardAchievement();
        }

        // This is the normal opening, also used once the tutorial's achievements step is done;
        // SetLeaderboardAchievement runs after the panel is made active.
        if (PlayerPrefs.GetInt("isTutorial") == 0 || (PlayerPrefs.GetInt("isTutorial") == 1 && CameraNewControlsScript.ccs.tutoAchievements))
        {
            achievements_Panel.SetActive(true);
            SetLeaderboardAchievement();
        }
    }
}
