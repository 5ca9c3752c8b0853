/*
 * Fills UIManager's in-game menus from player state: the achievements leaderboard, the shop
 * family-count panel, the relay meal table, the temple offering scene and the encounter scene.
 * Every method reads PlayerClass components, mostly through PlayerManager's ranking lists or
 * currentPlayer, and writes into scene objects looked up by hierarchy path, so renaming a child in
 * a scene silently breaks these lookups. The temple works as a sequence: SetTempleMenu resets the
 * three coin objects and shows as many as the player owns (capped at three), LaunchPieceToTemple
 * runs once per thrown coin and advances the shared indexCoin counter, and QuitTemple only lets
 * the player leave once indexCoin is above zero, then resets it. Besides indexCoin, the temple
 * methods share the coinLaunched2, coinLaunched3 and moneybox fields, which LaunchPieceToTemple
 * refreshes on each call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.Serialization;


public partial class UIManager : MonoBehaviour
{
        /// <summary>
        /// Each ranking fills the slot numbered by the player's position in the list, Player(i+1).
        /// Slots are only ever switched on and given cups here and are never switched off or
        /// cleared, so anything shown by an earlier call stays as it was unless something else
        /// hides it.
        /// </summary>
        public void SetLeaderboardAchievement()
    {
        //Classement des points de victoires
        List<GameObject> players = PlayerManager.pmscript.ClassementPointsDeVictoire();
        // Neutral players are skipped but still use up their index, so slot numbers follow list
        // positions and not visible ranks. For the list [A, neutral, B], A fills Player1_Panel,
        // Player2_Panel is left untouched and B fills Player3_Panel.
        for (int i = 0; i < players.Count; i++)
        {
            PlayerClass pc = players[i].GetComponent<PlayerClass>();
            if (pc.isNeutre != true)
            {
                // The path is built from the index, so i = 0 targets Player1_Panel. The panel
                // needs a matching child for every position the ranking can return, otherwise Find
                // returns null and the chained call throws.
                achievements_Panel.transform.Find("Background_Image/Top_Panel/Player"+(i+1)+"_Panel").gameObject.SetActive(true);
                achievements_Panel.transform.Find("Background_Image/Top_Panel/Player"+(i+1)+"_Panel/Medaillon").GetComponent<Image>().sprite = pc.personnage.portrait;
                achievements_Panel.transform.Find("Background_Image/Top_Panel/Player"+(i+1)+"_Panel/Couleur").GetComponent<Image>().color = pc.couleur;
                achievements_Panel.transform.Find("Background_Image/Top_Panel/Player"+(i+1)+"_Panel/Pieces/Text").GetComponent<Text>().text = "" + pc.piece;
                achievements_Panel.transform.Find("Background_Image/Top_Panel/Player"+(i+1)+"_Panel/Points/Text").GetComponent<Text>().text = "" + pc.pointDeVictoire;
                // The player's id is stored on the slot's PortraitClassementScript, which links
                // the portrait back to that player.
                achievements_Panel.transform.Find("Background_Image/Top_Panel/Player"+(i+1)+"_Panel").GetComponent<PortraitClassementScript>().id = pc.id;
            }
        }
        
        // This runs before any of the objective rankings below is requested, so whatever it
        // refreshes is up to date when those rankings are read.
        PlayerManager.pmscript.RefreshHowManyCardTypeForPlayers();
        
        List<GameObject> offrandeLeaderboard = PlayerManager.pmscript.ClassementTemple();
        for (int i = 0; i < offrandeLeaderboard.Count; i++)
        {
            // The temple ranking only hides entries with no offering. Unlike the other objectives,
            // it does not check isNeutre.
            if(offrandeLeaderboard[i].GetComponent<PlayerClass>().offrandeTemple > 0)
            {
                achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Temple_Panel/Player"+(i+1)+"_Classement_Panel").gameObject.SetActive(true);
                achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Temple_Panel/Player"+(i+1)+"_Classement_Panel/Medaillon").GetComponent<Image>().sprite = offrandeLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Temple_Panel/Player"+(i+1)+"_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + offrandeLeaderboard[i].GetComponent<PlayerClass>().offrandeTemple;
                
                if (i == 0 && offrandeLeaderboard[i].GetComponent<PlayerClass>().offrandeTemple <= 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Temple_Panel/Player"+(i+1)+"_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                }
            }
        }
        
        //Classement des surface de riziere
        List<GameObject> riziereLeaderboard = PlayerManager.pmscript.ClassementRiziere();
        for (int i = 0; i < riziereLeaderboard.Count; i++)
        {
            if (riziereLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                // A player appears in an objective ranking only with a level above zero. A player
                // at zero leaves the slot for their position untouched.
                if (riziereLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaRiziere > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = riziereLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + riziereLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaRiziere;


                    // At game over the first slot's cup is made fully opaque only when the player
                    // at position 0 has reached exactly level 3 here. The mountain and sea
                    // rankings use 4 and 5 in the same way.
                    if (GameManager.gm.isGameOver == true && riziereLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaRiziere == 3 && i == 0)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Riziere_Panel/Player1_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
        
        //Classement des terrasses de montagne
        List<GameObject> montagneLeaderboard = PlayerManager.pmscript.ClassementMontagne();
        for (int i = 0; i < montagneLeaderboard.Count; i++)
        {
            if (montagneLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                if (montagneLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaMontagne > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = montagneLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + montagneLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaMontagne;

                    // Same rule as the rice-field cup, with a mountain level of exactly 4 for the
                    // player at position 0.
                    if (GameManager.gm.isGameOver == true && montagneLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaMontagne == 4 && i == 0)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Montagne_Panel/Player1_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }

        //Classement des terrasses de mer
        List<GameObject> merLeaderboard = PlayerManager.pmscript.ClassementMer();
        for (int i = 0; i < merLeaderboard.Count; i++)
        {
            if (merLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                if (merLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaMer > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Mer_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Mer_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = merLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Mer_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + merLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaMer;

                    // Same rule again, with a sea level of exactly 5 for the player at position 0.
                    if (GameManager.gm.isGameOver == true && merLeaderboard[i].GetComponent<PlayerClass>().niveauPanoramaMer == 5 && i == 0)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Mer_Panel/Player1_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }

        //Classement des rencontres
        List<GameObject> rencontresLeaderboard = PlayerManager.pmscript.ClassementRencontre();
        for (int i = 0; i < rencontresLeaderboard.Count; i++)
        {
            if (rencontresLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                // The count-based objectives below (encounters, souvenirs, hot springs, relay
                // meals) share one shape: show slots with a positive count, then at game over give
                // a cup to each slot that matches the first entry.
                if (rencontresLeaderboard[i].GetComponent<PlayerClass>().howmanyRencontres > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = rencontresLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + rencontresLeaderboard[i].GetComponent<PlayerClass>().howmanyRencontres;

                    // The cup goes to every shown player whose count is at least that of the
                    // list's first entry, so ties at the top all get a cup. With counts [4, 4, 2]
                    // at game over, slots 1 and 2 get cups and slot 3 does not.
                    if (GameManager.gm.isGameOver == true && rencontresLeaderboard[i].GetComponent<PlayerClass>().howmanyRencontres >= rencontresLeaderboard[0].GetComponent<PlayerClass>().howmanyRencontres)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Rencontre_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }

        //Classement des souvenirs
        List<GameObject> shopLeaderboard = PlayerManager.pmscript.ClassementShop();
        for (int i = 0; i < shopLeaderboard.Count; i++)
        {
            if (shopLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                if (shopLeaderboard[i].GetComponent<PlayerClass>().howmanySouvenirs > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = shopLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + shopLeaderboard[i].GetComponent<PlayerClass>().howmanySouvenirs;

                    // Same tie rule as the encounter cup, applied to souvenir counts and compared
                    // against the first entry of the shop list.
                    if (GameManager.gm.isGameOver == true && shopLeaderboard[i].GetComponent<PlayerClass>().howmanySouvenirs >= shopLeaderboard[0].GetComponent<PlayerClass>().howmanySouvenirs)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Shop_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }

        // Classement des Sources chaudes
        List<GameObject> sourceChaudeLeaderboard = PlayerManager.pmscript.ClassementSourceChaude();
        for (int i = 0; i < sourceChaudeLeaderboard.Count; i++)
        {
            if (sourceChaudeLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                if (sourceChaudeLeaderboard[i].GetComponent<PlayerClass>().howmanySourcesChaudes > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = sourceChaudeLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + sourceChaudeLeaderboard[i].GetComponent<PlayerClass>().howmanySourcesChaudes;

                    // Same tie rule, applied to hot spring counts and compared against the first
                    // entry of the hot spring list.
                    if (GameManager.gm.isGameOver == true && sourceChaudeLeaderboard[i].GetComponent<PlayerClass>().howmanySourcesChaudes >= sourceChaudeLeaderboard[0].GetComponent<PlayerClass>().howmanySourcesChaudes)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_SourceChaude_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
        
        // Classement des Relais
        List<GameObject> relaisLeaderboard = PlayerManager.pmscript.ClassementRelais();
        for (int i = 0; i < relaisLeaderboard.Count; i++)
        {
            if (relaisLeaderboard[i].GetComponent<PlayerClass>().isNeutre != true)
            {
                if (relaisLeaderboard[i].GetComponent<PlayerClass>().howmanyCoinRepas > 0)
                {
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel").gameObject.SetActive(true);
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel/Medaillon").GetComponent<Image>().sprite = relaisLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
                    achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel/Score/Text").GetComponent<Text>().text = "" + relaisLeaderboard[i].GetComponent<PlayerClass>().howmanyCoinRepas;

                    // Same tie rule, applied to howmanyCoinRepas and compared against the first
                    // entry of the relay list.
                    if (GameManager.gm.isGameOver == true && relaisLeaderboard[i].GetComponent<PlayerClass>().howmanyCoinRepas >= relaisLeaderboard[0].GetComponent<PlayerClass>().howmanyCoinRepas)
                    {
                        achievements_Panel.transform.Find("Background_Image/Content_Panel/Objectif_Relais_Panel/Player" + (i + 1) + "_Classement_Panel/Cup").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// This handles two presses: if the zoom card's Animator has isZoomed set, the press only
    /// closes the zoomed card and the panel stays open. Otherwise the press hides the panel.
    /// </summary>
    public void CloseAchievementPanel()
    {
        if (achievements_Panel.transform.Find("Background_Image/ZoomCard_Image").GetComponent<Animator>().GetBool("isZoomed") == true)
        {
            CloseZoomCard();
        }
        else // Deuxième boutton
        {
            achievements_Panel.SetActive(false);
            // The tutorial step runs only while the isTutorial preference is 1 and only once.
            // Setting tutoAchievements to true first means later closes of the panel skip the
            // guide dialogue.
            if (PlayerPrefs.GetInt("isTutorial") == 1 && CameraNewControlsScript.ccs.tutoAchievements == false)
            {
                CameraNewControlsScript.ccs.tutoAchievements = true;
                guideFirstInn_Panel.transform.Find("DialogueBox_EndTuto2").gameObject.SetActive(true);
                guideFirstInn_Panel.transform.Find("TheGuide").GetComponent<Animator>().SetTrigger("Show");
            }
        }
    }
    
    /// <summary>
    /// Works as a toggle for the shop info panel. The family counts are recalculated only when the
    /// panel opens, not while it stays open.
    /// </summary>
    public void SetFamilyCollectionWhenEchoppe()
    {
        Transform famillaPanel = portraitJoueur_Panel.transform.Find("EchoppeInfos_Panel");
        if (!famillaPanel.gameObject.activeSelf)
        {
            famillaPanel.gameObject.SetActive(true);
            CalculFamilyCollectionWhenEchoppe();
        }
        else
        {
            famillaPanel.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Copies the current player's four ind_ counters into the four family text fields. It reads
    /// currentPlayer at call time, so it must run after the current player is set.
    /// </summary>
    public void CalculFamilyCollectionWhenEchoppe()
    {
        portraitJoueur_Panel.transform.Find("EchoppeInfos_Panel/Panel/Famille_Accessoire_Image/FondText/Text").GetComponent<Text>().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_accessoire;
        portraitJoueur_Panel.transform.Find("EchoppeInfos_Panel/Panel/Famille_Culture_Image/FondText/Text").GetComponent<Text>().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_culture;
        portraitJoueur_Panel.transform.Find("EchoppeInfos_Panel/Panel/Famille_Nourriture_Image/FondText/Text").GetComponent<Text>().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_nourriture;
        portraitJoueur_Panel.transform.Find("EchoppeInfos_Panel/Panel/Famille_Vetement_Image/FondText/Text").GetComponent<Text>().text = "" + currentPlayer.GetComponent<PlayerClass>().ind_vetement;

    }
    
    /// <summary>
    /// Rebuilds the relay table. First it empties all six PositionRepas slots, then it places one
    /// meal prefab per card, putting card 0 in PositionRepas1, card 1 in PositionRepas2, and so on.
    /// </summary>
    public void SetRelaisMenu(List<CardClass> cards)
    {
        // Si une carte a été prise dans le relais, l'emlelest vient des cartes savegarders auparavant
        if (cards.Count == 0)
        {
            // An empty list falls back to the meals saved in GameManager. Only the local reference
            // changes, so the caller's list is not modified.
            cards = GameManager.gm.savedRepas;
        }

        for (int i = 0; i < 6; i++)
        {
            // Every slot's collider is disabled before the meals are placed, so only slots that
            // receive a card become clickable again below. GameObject.Find only finds active
            // objects, so the relay camera hierarchy must be active when this runs.
            GameObject.Find("CameraMenuRelais/Table/PositionRepas"+ (i+1)).GetComponent<BoxCollider>().enabled = false;
            foreach (Transform visual in GameObject.Find("CameraMenuRelais/Table/PositionRepas"+ (i+1)).transform)
            {
                // In Unity, Destroy takes effect at the end of the frame, so the old meals still
                // exist as children while the new ones are being added.
                Destroy(visual.gameObject);
            }
        }
        

        // Instancier les repas
        for (int i = 0; i < cards.Count; i++)
        {
            GameObject positionRepasRelai = GameObject.Find("CameraMenuRelais/Table/PositionRepas"+ (i+1));
            GameObject repas =
                Instantiate(cards[i].prefabRepasMenuRelais, positionRepasRelai.transform.position,
                    cards[i].prefabRepasMenuRelais.transform.rotation);
            // The meal is reparented under the slot, then its local position and rotation are
            // zeroed. This means the rotation passed to Instantiate is overridden and the meal
            // always sits exactly on the slot's own transform.
            repas.transform.SetParent(positionRepasRelai.transform);
            repas.transform.localPosition = Vector3.zero;
            repas.transform.localRotation = Quaternion.Euler(0 , 0, 0);
            // Enabling the collider and setting cardLinked lets a click on this slot be traced
            // back to the card it shows.
            positionRepasRelai.GetComponent<BoxCollider>().enabled = true;
            positionRepasRelai.GetComponent<PositionRepasScript>().cardLinked = cards[i];
            
            // When the current character is Kinko, the first coin icon on each meal's price sign
            // is dimmed to 30% alpha. The other coins are left as they are.
            if (currentPlayer.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Kinko)
            {
                repas.transform.Find("Prix/Panneauprix/Canvas/Coin1").GetComponent<Image>().color =
                    new Color(1f, 1f, 1f, 0.3f);
            }
            
        }
    }
    
    
    
    /// <summary>
    /// Resets the temple coins to their starting layout: coin1 at the front at full scale with the
    /// only enabled collider, and coins 2 and 3 at half scale behind it. These local positions
    /// match the targets LaunchPieceToTemple moves coins to, so the two methods must be changed
    /// together.
    /// </summary>
    public void SetTempleMenu()
    {
        GameObject coin1 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin1");
        GameObject coin2 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin2");
        GameObject coin3 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin3");
        coin1.GetComponent<Animation>().Play("IdlePieceTempleAnim");
        coin1.GetComponent<SphereCollider>().enabled = true;
        coin2.GetComponent<SphereCollider>().enabled = false;
        coin3.GetComponent<SphereCollider>().enabled = false;
        
        coin1.transform.localPosition = new Vector3(0f, -0.7f, 4.24f);
        coin2.transform.localPosition = new Vector3(-0.542f, -0.786f, 4.184f);
        coin3.transform.localPosition = new Vector3(-0.946f, -0.786f, 4.184f);
        
        coin1.transform.localScale = new Vector3(1f,1f,1f);
        coin2.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        coin3.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        
        // All three coins are hidden first, so coins left visible by an earlier visit do not carry
        // over. The player's coin count then decides which ones come back.
        coin1.SetActive(false);
        coin2.SetActive(false);
        coin3.SetActive(false);
        
        // Worked cases: 0 coins shows none, 1 shows coin1, 2 shows coin1 and coin2, and 5 shows
        // all three, because anything above 2 reveals coin3.
        int pieceCount = currentPlayer.GetComponent<PlayerClass>().piece;
        if (pieceCount >= 1)
        {
            coin1.SetActive(true);
            if (pieceCount >= 2 ) {   coin2.SetActive(true); }
            if (pieceCount > 2 ) {   coin3.SetActive(true); }
        }

        // Set le classement
        List<GameObject> offrandeLeaderboard = PlayerManager.pmscript.ClassementTemple();
        // The donor board is refreshed from the same temple ranking the achievements panel uses.
        SetTempleScore(offrandeLeaderboard);

        // set le texte du tiko
        sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive(true);
        sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/Image").gameObject.SetActive(true);
        sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MikoWelcomeTemple");
    }
    
    /// <summary>
    /// Sets up the encounter scene from the first card only, so cards must hold at least one
    /// element. It first hides every character tagged Rencontre_Personnage, then shows the one
    /// whose object name equals the card's rencontreNom.
    /// </summary>
    public void SetRencontreMenu(List<CardClass> cards)
    {
        GameObject personnageRemplacantLaTenda = null;

        // On récupère et on désactive toutes les gameObjetc de la scene set_up_rencontres GFX dont le tag est : Rencontre_Personnage
        foreach (Transform item in sceneRencontre.transform.Find("set_up_rencontres GFX").transform)
        {
            // Each character's EffetRencontre child is hidden as well, so effects from a previous
            // encounter are not left showing.
            if (item.CompareTag("Rencontre_Personnage"))
            {
                item.Find("EffetRencontre").gameObject.SetActive(false);
                item.gameObject.SetActive(false);
            }
        }

        // on trouve sur quel golbin on doit placer la sprite de famille dans la tenda
        foreach (Transform item in sceneRencontre.transform.Find("set_up_rencontres GFX").transform)
        {
            // Matching is by exact object name, so each rencontreNom value needs a child with that
            // name in set_up_rencontres GFX. If no child matches, personnageRemplacantLaTenda
            // stays null and the switch below throws.
            if (item.name == cards[0].rencontreNom.ToString())
            {
                item.gameObject.SetActive(true);
                personnageRemplacantLaTenda = item.gameObject;
            }
        }
        
        

        // Si on a un gobelin au centre de la tenda le name doit être le même name dans le hierachy sinon on definit la sylle à positionner
        switch (personnageRemplacantLaTenda.name)
        {
            // Only Annaibito has a case: its effect sprite gets the card's family sprite, and the
            // sprite object is renamed to the card's panorama value. Any other name falls through
            // and does nothing.
            case "Annaibito":
                sceneRencontre.transform.Find("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/New Sprite").GetComponent<SpriteRenderer>().sprite  = cards[0].familleSprite;
                sceneRencontre.transform.Find("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/New Sprite").name = cards[0].panorama.ToString();
                break;
        }
        
        // The card's description is used as a localization key for the dialogue, then the bubble's
        // Animator is triggered to show it.
        GameObject.Find("SceneRencontre/set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(cards[0].description);
        GameObject.Find("SceneRencontre/set_up_rencontres GFX/Canvas/Dialogue_Panel/BulleDialogue_Image").GetComponent<Animator>().SetTrigger("isShowTrigger");
    }
    
    // lancer une pièce vers la boite à offande
    public IEnumerator LaunchPieceToTemple(GameObject coin)
    {
        // The guard lets indexCoin reach 4. A call made at 3 raises it to 4 and matches no branch,
        // and from 4 on a call does nothing.
        if (indexCoin <= 3)
        {
            indexCoin++;
            coin.GetComponent<Animation>().Play("JeterPieceTempleAnim");
            // The thrown coin's collider is turned off at once, so it cannot be clicked again
            // while its animation plays.
            coin.GetComponent<SphereCollider>().enabled = false;
            // Coin2, Coin3 and the money box are looked up again on every call and stored in
            // shared fields. Since GameObject.Find skips inactive objects, a hidden Coin2 or Coin3
            // makes the field null.
            coinLaunched2 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin2");
            coinLaunched3 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin3");
            moneybox = GameObject.Find("MoneyBoxCoin");
            
            

            // First throw: coin2 slides to the front slot and grows to full scale, and coin3 moves
            // into coin2's old slot but stays at half scale. Both moves start after 0.2 s and take
            // 0.5 s.
            if (indexCoin == 1)
            {
                moneybox.GetComponent<Animator>().SetBool("isSquash", true);
                if (coinLaunched2.activeSelf)
                {
                    iTween.MoveTo(coinLaunched2, iTween.Hash("position", new Vector3(0f, -0.7f, 4.24f), "islocal" ,true, "delay", 0.2f, "time", 0.5f));
                    iTween.ScaleTo(coinLaunched2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "islocal",true, "delay", 0.2f, "time", 0.5f));
                }

                if (coinLaunched3.activeSelf)
                {
                    iTween.MoveTo(coinLaunched3, iTween.Hash( "position", new Vector3(-0.542f, -0.786f, 4.184f), "islocal",true, "delay", 0.2f,  "time", 0.5f));
                }
                // The one-second wait outlasts the 0.7 s of tweening, so the coin is made
                // clickable only after it has reached the front.
                yield return new WaitForSeconds(1);
                if (coinLaunched2.activeSelf)
                {
                    coinLaunched2.GetComponent<Animation>().Play("IdlePieceTempleAnim");
                    coinLaunched2.GetComponent<SphereCollider>().enabled = true;
                }
                moneybox.GetComponent<Animator>().SetBool("isSquash",false);
            }
            
            else if (indexCoin == 2) {
                moneybox.GetComponent<Animator>().SetBool("isSquash", true);
                
                coinLaunched2.GetComponent<Animation>().Play("JeterPieceTempleAnim");
                if (coinLaunched3.activeSelf)
                {
                    iTween.MoveTo(coinLaunched3, iTween.Hash("position", new Vector3(0f, -0.7f, 4.24f), "islocal" ,true, "delay", 0.2f, "time", 0.5f));
                    iTween.ScaleTo(coinLaunched3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "islocal",true, "delay", 0.2f, "time", 0.5f));
                }
                yield return new WaitForSeconds(1);
                if (coinLaunched3.activeSelf)
                {
                    coinLaunched3.GetComponent<Animation>().Play("IdlePieceTempleAnim");
                    coinLaunched3.GetComponent<SphereCollider>().enabled = true;
                }
                moneybox.GetComponent<Animator>().SetBool("isSquash",false);
            }
            else if (indexCoin == 3)
            {
                moneybox.GetComponent<Animator>().SetBool("isSquash", true);
                
                coinLaunched3.GetComponent<Animation>().Play("JeterPieceTempleAnim");
                yield return new WaitForSeconds(1);
                moneybox.GetComponent<Animator>().SetBool("isSquash",false);
            }
        }
    }
    
    /// <summary>
    /// Fills DonatorImage1, DonatorImage2 and so on in ranking order with each player's portrait
    /// and offering count. Unlike the achievements panel, no entry is skipped, whether for a zero
    /// offering or for neutrality.
    /// </summary>
    public void SetTempleScore(List<GameObject> offrandeLeaderboard)
    {
        for (int i = 0; i < offrandeLeaderboard.Count; i++)
        {
            GameObject.Find("DonatorImage"+(i+1)).GetComponent<Image>().sprite = offrandeLeaderboard[i].GetComponent<PlayerClass>().personnage.portrait;
            // The color is set to white so that an image left transparent in the scene becomes
            // fully visible once it has a portrait.
            GameObject.Find("DonatorImage"+(i+1)).GetComponent<Image>().color = Color.white;
            GameObject.Find("DonatorImage"+(i+1)+"/Text").GetComponent<Text>().text = "" + offrandeLeaderboard[i].GetComponent<PlayerClass>().offrandeTemple;
        }
    }

    /// <summary>
    /// Leaving the temple requires at least one thrown coin. Otherwise Miko's bubble shows the
    /// localized reminder to donate and the scene stays open.
    /// </summary>
    public void QuitTemple(GameObject bouton)
    {
        if (indexCoin > 0)
        {
            // Rénitialisé le nombre de pièces données
            indexCoin = 0;

            // retour vers village
            StartCoroutine(CameraNewControlsScript.ccs.HideTemple());
            
            // si online stop le timer pour eviter l'auto skip
            if (GameManager.gm.onlineGame)
            {
                // In online games the turn timer is reset as the player leaves the temple.
                TimerScript.tm.ResetTurnTimer();
            }
        }
        else
        {

             sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image").gameObject.SetActive(true);
             sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/Image").gameObject.SetActive(true);
             sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.MainScene.MikoHaveToDonateTemple");
             // The same localization key is stored on ChangeTextDynamicScript, so that component
             // holds the key that matches the text now shown.
             sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<ChangeTextDynamicScript>().baliseLocalizationName = "SmartLocalization.MainScene.MikoHaveToDonateTemple";
        }
    }

}
