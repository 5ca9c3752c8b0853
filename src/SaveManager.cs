/*
 * Writes the game state to ES2 keys and reads it back onto the players, cards and stations already
 * in the scene. SaveGame wipes the previous save. It then stores each player under a "PlayerID" +
 * id key prefix, each draw pile as a count plus one card id per position, and the board's player
 * counts and journey id. LoadGame goes the other way: board values first, then players matched by
 * their position in the list, then piles rebuilt by picking cards out of the lists GameManager
 * already holds. A "saveGameExists" flag key marks a save as present; it drives the continue
 * button and guards the wipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts reach the manager through it; if a scene holds several
    /// instances, the last one to wake replaces the others.
    /// </summary>
    public static SaveManager sm;

    public GameObject continueButton;
    void Awake()
    {
        sm = this; 
    }

    void Start (){
        // Unity's object test, so when no button is assigned the method does nothing.
        if (continueButton)
        {
            if (CheckIfSaveExists())
            {
                continueButton.SetActive(true);
            }
            else
            {
                continueButton.SetActive(false);
            }
        }
    }

    
    
    /// <summary>
    /// Only the flag key is looked at, not any player, deck or board key, so true means
    /// SavePlayersInfos has written the flag since the last wipe.
    /// </summary>
    public bool CheckIfSaveExists()
    {
        if (ES2.Exists("saveGameExists"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void SaveGame()
    {
        // Card ownership is read back by key existence alone, so old keys have to be wiped first.
        // Without this, cards from an earlier save would reappear in a collection.
        DeleteSave();
 
        SavePlayersInfos();
        SaveCardsPioche();
        SaveBoardInfos();
     
    }
    
    public void SavePlayersInfos()
    {
        // The flag is written before any player key, and it is the only key CheckIfSaveExists and
        // DeleteSave look for.
        ES2.Save("true", "saveGameExists");
        
        PlayerClass player;
        IAScript ia;
        string playerName;

        foreach (GameObject playerObject in PlayerManager.pmscript.players)
        {
            player = playerObject.GetComponent<PlayerClass>();
            ia = playerObject.GetComponent<IAScript>();
            // Every key for this player starts with this prefix; LoadPlayersInfos rebuilds it from
            // the saved id, so the id must be the same at save and at load.
            playerName = "PlayerID" + player.id;

            ES2.Save(player.id, playerName + "_id");
            ES2.Save(player.personnage.nom, playerName + "_personnageNom");
            ES2.Save(player.couleur, playerName + "_couleur");
            ES2.Save(player.piece, playerName + "_pieces");
            ES2.Save(player.ordre, playerName + "_ordre");
            ES2.Save(player.offrandeTemple, playerName + "_offrandeTemple");
            // A relay order of zero or below is stored as the play order reversed: with 4 players,
            // ordre 1 gives 4 and ordre 4 gives 1.
            if (player.ordreRelais > 0)
            {
                ES2.Save(player.ordreRelais, playerName + "_ordreRelais");
            }
            else
            {
                ES2.Save(PlayerManager.pmscript.howManyPlayers - player.ordre + 1, playerName + "_ordreRelais");
            }
            ES2.Save(player.pointDeVictoireNonCollection, playerName + "_pointDeVictoireNonCollection");
            ES2.Save(player.niveauPanoramaMer, playerName + "_niveauPanoramaMer");
            ES2.Save(player.niveauPanoramaMontagne, playerName + "_niveauPanoramaMontagne");
            ES2.Save(player.niveauPanoramaRiziere, playerName + "_niveauPanoramaRiziere");
            
            foreach (CardClass card in player.collection)
            {
                // One key per owned card, named from its id and category; the stored string is
                // never read back, because LoadPlayersInfos only asks whether the key exists.
                ES2.Save("id_" + card.id + "_categorie_" + card.categorie.ToString(), playerName + "_card" + card.id + "_categorie" + card.categorie.ToString());
            }
            
            ES2.Save(player.isFirst, playerName + "_isFirst");
            ES2.Save(player.isNeutre, playerName + "_isNeutre");
            ES2.Save(player.isIA, playerName + "_isIA");
            
            // AI players get their profile fields saved, and their station comes from the
            // occupied-station ids rather than from stationActuelle.
            if (player.isIA)
            {
                ES2.Save(ia.voyageur, playerName + "_voyageur");
                ES2.Save(ia.primaryProfil, playerName + "_primaryProfil");
                ES2.Save(ia.secondaryProfil, playerName + "_secondaryProfil");
                ES2.Save(ia.economyProfil, playerName + "_economyProfil");
                ES2.Save(ia.indiceCollectionAccessoire, playerName + "_indiceCollectionAccessoire");
                ES2.Save(ia.indiceCollectionComplete, playerName + "_indiceCollectionComplete");
                ES2.Save(ia.indiceCollectionCulture, playerName + "_indiceCollectionCulture");
                ES2.Save(ia.indiceCollectionNourriture, playerName + "_indiceCollectionNourriture");
                ES2.Save(ia.indiceCollectionVetement, playerName + "_indiceCollectionVetement");

                // An AI that is standing still saves its current station and its own transform.
                if (!player.isMoving)
                {
                    ES2.Save(player.idStationOccupied, playerName + "_idStationOccupied");
                    ES2.Save(player.isLastArrived, playerName + "_isLastArrived");
                    ES2.Save(GameObject.Find("Station_" + player.idStationOccupied).GetComponent<StationClass>().id, playerName + "_stationActuelleId");
                    ES2.Save(player.transform, playerName + "_transform");
                }
                else
                {
                    // A moving AI is saved as if it were still at the station it left, with the
                    // transform of targetFromMove. isLastArrived is then worked out from that
                    // station instead of being copied from the player.
                    ES2.Save(player.idPreviousStationOccupied, playerName + "_idStationOccupied");
                    ES2.Save(GameObject.Find("Station_" + player.idPreviousStationOccupied).GetComponent<StationClass>().id, playerName + "_stationActuelleId");
                    ES2.Save(player.targetFromMove, playerName + "_transform");
                    
                    // One-slot station: always true. Two slots: true once at least one occupant is
                    // there. Any other size: true only when the occupants equal players minus one,
                    // for example 3 of 4.
                    if (GameObject.Find("Station_" + player.idPreviousStationOccupied).GetComponent<StationClass>()
                        .emplacements == 1)
                    {
                        ES2.Save(true, playerName + "_isLastArrived");
                    }
                    else if (GameObject.Find("Station_" + player.idPreviousStationOccupied)
                                 .GetComponent<StationClass>().emplacements == 2)
                    {
                        if (GameObject.Find("Station_" + player.idPreviousStationOccupied).GetComponent<StationClass>()
                            .occupants.Count >= 1)
                        {
                            ES2.Save(true, playerName + "_isLastArrived");
                        }else if (GameObject.Find("Station_" + player.idPreviousStationOccupied)
                            .GetComponent<StationClass>().occupants.Count == 0)
                        {
                            ES2.Save(false, playerName + "_isLastArrived");
                        }
                        
                    }
                    else
                    {
                        if (GameObject.Find("Station_" + player.idPreviousStationOccupied).GetComponent<StationClass>()
                            .occupants.Count == PlayerManager.pmscript.howManyPlayers-1)
                        {
                            ES2.Save(true, playerName + "_isLastArrived");
                        }
                        else
                        {
                            ES2.Save(false, playerName + "_isLastArrived");
                        }
                    }
                    
                }
                
            }
            else
            {
                // Humans save idStationOccupied and stationActuelle's id whether they are moving
                // or not, so during a move the two can name different stations.
                ES2.Save(player.idStationOccupied, playerName + "_idStationOccupied");
                ES2.Save(player.stationActuelle.GetComponent<StationClass>().id, playerName + "_stationActuelleId");
                if (!player.isMoving)
                {
                    ES2.Save(player.isLastArrived, playerName + "_isLastArrived");
                    ES2.Save(player.transform, playerName + "_transform");
                }
                else
                {
                    // Same shape as the AI branch, but the counts are one higher: a two-slot
                    // station needs 2 occupants, and a larger one needs every player, for example
                    // 4 of 4. With 2 slots and 1 occupant this branch saves false where the AI
                    // branch saves true.
                    if (player.stationActuelle.GetComponent<StationClass>().emplacements == 1)
                    {
                        ES2.Save(true, playerName + "_isLastArrived");
                    }
                    else if (player.stationActuelle.GetComponent<StationClass>().emplacements == 2)
                    {
                        if (player.stationActuelle.GetComponent<StationClass>().occupants.Count >= 2)
                        {
                            ES2.Save(true, playerName + "_isLastArrived");
                        }else if (player.stationActuelle.GetComponent<StationClass>().occupants.Count <= 1)
                        {
                            ES2.Save(false, playerName + "_isLastArrived");
                        }
                        
                    }
                    else
                    {
                        if (player.stationActuelle.GetComponent<StationClass>().occupants.Count ==
                            PlayerManager.pmscript.howManyPlayers)
                        {
                            ES2.Save(true, playerName + "_isLastArrived");
                        }
                        else
                        {
                            ES2.Save(false, playerName + "_isLastArrived");
                        }
                    }

                    // The destination's transform is stored, so a human reloaded mid-move appears
                    // at targetToMove.
                    ES2.Save(player.targetToMove.transform, playerName + "_transform");
                }
                
            }


        }

    }
    
    public void SaveBoardInfos()
    {
        // LoadGame reads these three values back before any player.
        ES2.Save(PlayerManager.pmscript.howManyPlayers, "players_number");
        ES2.Save(PlayerManager.pmscript.howManyIAPlayers, "playersIA_number");
        ES2.Save(PlayerManager.pmscript.idJourney, "journey_id");
    }

    /// <summary>
    /// Each pile is saved as a count key plus one key per position holding a card id, so LoadDeck
    /// can restore both which cards are in the pile and their order.
    /// </summary>
    public void SaveCardsPioche()
    {
        //save the rencontres deck
        ES2.Save(GameManager.gm.rencontres.Count, "rencontres_number");
        for (int i = 0; i < GameManager.gm.rencontres.Count; i++)
        {
            ES2.Save(GameManager.gm.rencontres[i].id, "rencontres_index" + i);
        }

        
        //save the sources deck
        ES2.Save(GameManager.gm.sourceschaudes.Count, "sources_number");
        for (int i = 0; i < GameManager.gm.sourceschaudes.Count; i++)
        {
            ES2.Save(GameManager.gm.sourceschaudes[i].id, "sources_index" + i);
        }
        
        //save the souvenirs deck
        ES2.Save(GameManager.gm.souvenirs.Count, "souvenirs_number");
        for (int i = 0; i < GameManager.gm.souvenirs.Count; i++)
        {
            ES2.Save(GameManager.gm.souvenirs[i].id, "souvenirs_index" + i);
        }
        
        //save the repas deck
        ES2.Save(GameManager.gm.repas.Count, "repas_number");
        for (int i = 0; i < GameManager.gm.repas.Count; i++)
        {
            ES2.Save(GameManager.gm.repas[i].id, "repas_index" + i);
        }
        
        //save the accomplissements deck
        ES2.Save(GameManager.gm.accomplissements.Count, "accomplissements_number");
        
        for (int i = 0; i < GameManager.gm.accomplissements.Count; i++)
        {
            ES2.Save(GameManager.gm.accomplissements[i].id, "accomplissements_index" + i);
        }
        
        //save the savedRepas deck
        ES2.Save(GameManager.gm.savedRepas.Count, "savedRepas_number");
        
        for (int i = 0; i < GameManager.gm.savedRepas.Count; i++)
        {
            // This index key is spelled in lower case, unlike its count key. LoadCardPioche uses
            // the same spelling, and ES2 keys have to match exactly.
            ES2.Save(GameManager.gm.savedRepas[i].id, "savedrepas_index" + i);
        }
    }
    
    /// <summary>
    /// Board values are restored first, then players, then piles; LoadCardPioche has its own
    /// required order inside.
    /// </summary>
    public void LoadGame()
    {
        LoadBoardInfos();
        LoadPlayersInfos();
        LoadCardPioche();
        
        
       
    }

    public void LoadPlayersInfos()
    {

        PlayerClass player;
        IAScript ia;
        string playerName;
        // Players are taken in list order, and the id key is read as "PlayerID" + (i + 1). The
        // list at load must therefore line up with saved ids 1, 2, 3 and so on; later keys then
        // use the loaded id.
        for (int i = 0; i < PlayerManager.pmscript.players.Count; i++)
        {
            player = PlayerManager.pmscript.players[i].GetComponent<PlayerClass>();
            ia = PlayerManager.pmscript.players[i].GetComponent<IAScript>();
            player.id = ES2.Load<int>("PlayerID" +  (i + 1) + "_id");
            playerName = "PlayerID" + player.id;

            // The saved character name is compared against each traveller, and the first match
            // sets the character and its mesh. If nothing matches, the player keeps the personnage
            // it had before loading.
            foreach (CharacterClass character in GameManager.gm.allvoyageurs)
            {
                if (character.nom == ES2.Load<CharacterClass.CharacterName>(playerName + "_personnageNom"))
                {
                    player.personnage = character;
                    UIManager.uim.SetMeshCharacter(player.gameObject);
                    break;
                }
            }
            
            player.couleur = ES2.Load<Color>(playerName + "_couleur");
            player.piece = ES2.Load<int>(playerName + "_pieces");
            player.ordre = ES2.Load<int>(playerName + "_ordre");
            player.offrandeTemple = ES2.Load<int>(playerName + "_offrandeTemple");
            player.ordreRelais = ES2.Load<int>(playerName + "_ordreRelais");
            
            player.pointDeVictoireNonCollection = ES2.Load<int>(playerName + "_pointDeVictoireNonCollection");
            player.niveauPanoramaMer = ES2.Load<int>(playerName + "_niveauPanoramaMer");
            player.niveauPanoramaMontagne = ES2.Load<int>(playerName + "_niveauPanoramaMontagne");
            player.niveauPanoramaRiziere = ES2.Load<int>(playerName + "_niveauPanoramaRiziere");
            
            player.idStationOccupied = ES2.Load<int>(playerName + "_idStationOccupied");
            // The collection is emptied, then rebuilt by scanning allcards for the existence keys
            // written at save. The loaded collection follows allcards order, not the order the
            // cards were saved in.
            player.collection.Clear();
            player.collection.TrimExcess();
            for (int j = 0; j < GameManager.gm.allcards.Count; j++)
            {
                if (ES2.Exists(playerName + "_card" + GameManager.gm.allcards[j].id + "_categorie" + GameManager.gm.allcards[j].categorie.ToString()))
                {
                    player.collection.Add(GameManager.gm.allcards[j]);
                }
                

            }

            // The station is matched by id; if none matches, stationActuelle keeps the value it
            // had before loading.
            for (int j = 0; j < PlateauManager.pm.stations.Count; j++)
            {
                if (PlateauManager.pm.stations[j].GetComponent<StationClass>().id == ES2.Load<int>(playerName + "_stationActuelleId"))
                {
                    player.stationActuelle = PlateauManager.pm.stations[j];
                    break;
                }
            }
            player.isFirst = ES2.Load<bool>(playerName + "_isFirst");
            player.isLastArrived = ES2.Load<bool>(playerName + "_isLastArrived");
            player.isNeutre = ES2.Load<bool>(playerName + "_isNeutre");
            // A neutral player's loaded character and colour are replaced with voyageurneutre and
            // black, so whatever was saved for those two is not used.
            if (player.isNeutre)
            {
                player.personnage = GameManager.gm.voyageurneutre;
                player.couleur = new Color(0, 0, 0);
                UIManager.uim.SetMeshCharacter(PlayerManager.pmscript.players[i]);
            }
            player.isIA = ES2.Load<bool>(playerName + "_isIA");
            // AI fields are restored only for AI players; for the others, IAScript keeps its
            // current values.
            if (player.isIA)
            {
                ia.voyageur = ES2.Load<IAScript.Voyageur>(playerName + "_voyageur");
                ia.primaryProfil = ES2.Load<IAScript.IAProfil>(playerName + "_primaryProfil");
                ia.secondaryProfil = ES2.Load<IAScript.IAProfil>(playerName + "_secondaryProfil");
                ia.economyProfil = ES2.Load<IAScript.IAEconomie>(playerName + "_economyProfil");
                ia.indiceCollectionAccessoire = ES2.Load<int>(playerName + "_indiceCollectionAccessoire");
                ia.indiceCollectionComplete = ES2.Load<int>(playerName + "_indiceCollectionComplete");
                ia.indiceCollectionCulture = ES2.Load<int>(playerName + "_indiceCollectionCulture");
                ia.indiceCollectionNourriture = ES2.Load<int>(playerName + "_indiceCollectionNourriture");
                ia.indiceCollectionVetement = ES2.Load<int>(playerName + "_indiceCollectionVetement");
            }
            
            // The saved transform is written into the player's existing Transform. For a player
            // saved mid-move, this is the target position picked at save time.
            ES2.Load<Transform>(playerName+ "_transform", PlayerManager.pmscript.players[i].transform);
        }
    }
    
    /// <summary>
    /// Overwrites PlayerManager's counts and journey id with the saved ones.
    /// </summary>
    public void LoadBoardInfos()
    {
        PlayerManager.pmscript.howManyPlayers = ES2.Load<int>("players_number");
        PlayerManager.pmscript.howManyIAPlayers = ES2.Load<int>("playersIA_number");
        PlayerManager.pmscript.idJourney = ES2.Load<int>("journey_id");
    }

    public void LoadCardPioche()
    {
        LoadDeck("rencontres_number", "rencontres_index", GameManager.gm.rencontres);
        LoadDeck("sources_number", "sources_index", GameManager.gm.sourceschaudes);
        LoadDeck("souvenirs_number", "souvenirs_index", GameManager.gm.souvenirs);
        // The meals on the inn's table are out of the repas pile: they are looked up among its cards
        // before the pile is cut down to its saved cards.
        GameManager.gm.savedRepas.AddRange(GameManager.gm.repas);
        LoadDeck("repas_number", "repas_index", GameManager.gm.repas);
        LoadDeck("accomplissements_number", "accomplissements_index", GameManager.gm.accomplissements);
        LoadDeck("savedRepas_number", "savedrepas_index", GameManager.gm.savedRepas);

    }

    /// <summary>
    /// Cuts deckcible down to the saved cards in saved order. For example, with a pile holding ids
    /// [3, 5, 7] and a save of count 2 with ids 7 then 3, the pile becomes [7, 3]. Cards are only
    /// picked from deckcible itself, so a saved card must already be in that list when this runs.
    /// </summary>
    void LoadDeck(string number, string index, List<CardClass> deckcible)
    {
        int cardNumberInDeck = ES2.Load<int>(number);
        List<CardClass> templist = new List<CardClass>();
        
        for (int i = 0; i < cardNumberInDeck; i++)
        {
            // The first card with a matching id is taken; a saved id with no match is skipped, so
            // the pile can shrink but can never gain a card it did not already hold.
            for (int j = 0; j < deckcible.Count; j++)
            {
                if (deckcible[j].id == ES2.Load<int>(index + i))
                {
                    templist.Add(deckcible[j]);
                    break;
                }
            }
        }
        // The same list object is cleared and refilled rather than replaced, so the GameManager
        // field passed in sees the restored pile.
        deckcible.Clear();
        deckcible.TrimExcess();
        deckcible.AddRange(templist);
        templist.Clear();
        templist.TrimExcess();
    }
    
    public void DeleteSave()
    {
        // When the flag key is absent the folder is left alone, even if other keys are stored
        // there.
        if (CheckIfSaveExists())
        {
            // The whole default ES2 folder is deleted rather than this manager's keys one by one.
            ES2.DeleteDefaultFolder();
        }
    }



}
