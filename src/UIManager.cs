/*
 * Runs the game's screens from one scene-wide instance: choosing travellers at the start, the HUD
 * portrait, the inn's meal table, the collection panel and the travellers' power panels. Choosing
 * travellers is a loop. ShowVoyageurPanel_New deals a pair to a human who has no traveller,
 * through SetVoyageurPanel_New, or SetVoyageurPanel_Online when a network deal arrives.
 * ValiderChoixPersonnage applies the pick and calls ShowVoyageurPanel_New again. Once every human
 * has a traveller, SetVoyageurIAPanel_New gives the computer players theirs and shows the lineup,
 * whose button calls LancerPartie. The list saveCharacter carries the dealt pair from dealing to
 * picking, then the computer players' travellers until LancerPartie, and most panel contents are
 * reached by fixed child paths under the serialized panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public partial class UIManager : MonoBehaviour
{
	/// <summary>
	/// The instance set in Awake, through which other scripts reach these panels; if two UIManager
	/// objects wake, the last one to do so stays here.
	/// </summary>
	public static UIManager uim;

	// The traveller whose turn it is.
	public GameObject currentPlayer;
	/// <summary>
	/// The meal chosen by the first tap in SelectRepasRelais; a second tap on the same meal buys
	/// it, and null means no meal is selected.
	/// </summary>
	public CardClass saveRepasToggle;
	public int indexCoin;
	public bool firstNeutralMove;
	/// <summary>
	/// During a human's pick this is the dealt pair, index 0 on the left (ChoixGauche) and 1 on the
	/// right (ChoixDroite), read by ValiderChoixPersonnage through the picked index; after
	/// SetVoyageurIAPanel_New it holds the computer players' travellers until LancerPartie.
	/// </summary>
	public List<CharacterClass> saveCharacter = new List<CharacterClass>();
	public List<CardClass> saveEchoppeToggle = new List<CardClass>();

	public GameObject map_Panel;
	public GameObject portraitJoueur_Panel;
	public GameObject collection_Panel;
	public GameObject achievements_Panel;
	public GameObject characterPouvoir_Panel;
	public GameObject menu_Panel;
	public GameObject askName_Panel;
	public GameObject restrictionsPanel;
	public GameObject repasResumePanel;
	public GameObject startgame_Panel;
	public GameObject annaibito_Panel;
	public GameObject canvas_UI;
	public GameObject introduction_Panel;

	public GameObject sceneChoixPersonnage;
	public GameObject sceneShop;
	public GameObject sceneTemple;
	public GameObject sceneRelais;
	public GameObject sceneRencontre;
	public GameObject sceneCalligraphy;
	public GameObject sceneLegendaryShop;
	public GameObject sceneAmulet;

	public GameObject buyCalligraphyButton;
	public GameObject buyLegendaryItemButton;
	public GameObject buyAmuletButton;
	public GameObject amuletPlayerButton;
	public GameObject repasAlreadyeatenButton;

	public GameObject coinPrefab_Plus;
	public GameObject coinPrefab_Minus;
	public GameObject victoryPointPrefab;

	public GameObject guideFirstInn_Panel;
	public GameObject guideIntro_Panel;
	public GameObject guideBeforeStartGame_Panel;
	public GameObject guideTravelersChoice_Panel;
	public GameObject guideTravelerZenEmonChoice_Panel;
	public GameObject guideTravelerSasayakkoChoice_Panel;
	public GameObject guideSpriteZenEmon;
	public GameObject guideSpriteSasayakko;
	public GameObject youChoose_feedback;
	public GameObject tuto2players;
	public GameObject helpTuto_Temple;
	public GameObject helpTuto_SourceChaude;
	public GameObject helpTuto_Ferme;
	public GameObject helpTuto_Rencontre;
	public GameObject helpTuto_Relais;
	public GameObject helpTuto_Riziere;
	public GameObject helpTuto_Montagne;
	public GameObject helpTuto_Mer;

	/// <summary>
	/// The human found by SetVoyageurPanel_New's search, reset to null before each search.
	/// </summary>
	PlayerClass playerClass;
	/// <summary>
	/// The traveller last drawn by SetVoyageurPanel_New: first the left one, then the right one.
	/// </summary>
	CharacterClass characterClassSetVoyageurPanel;
	/// <summary>
	/// The player being dealt a pair, or the computer player being served; the offline branch of
	/// ValiderChoixPersonnage gives the pick to this player.
	/// </summary>
	GameObject currentPlayerVoyageurSelection;
	GameObject med;
	GameObject stationPoint;
	GameObject stationStartPoint;
	GameObject sp;
	GameObject pinfos;
	GameObject coinLaunched2;
	GameObject coinLaunched3;
	GameObject moneybox;
	string selectedCalligraphy;
	string selectedLegendaryItem;
	string selectedAmulets;

	void Awake()
	{
		uim = this;
	}

	/// <summary>
	/// The "LaunchTravelerChoice" callback: the traveller-selection scene opens and deals two
	/// travellers to the next human who has none, or shows the lineup once every human has chosen.
	/// </summary>
	public void ShowVoyageurPanel_New()
	{
		sceneChoixPersonnage.SetActive(true);
		// The tutorial guide shows only when the saved isTutorial flag is 1.
		if (PlayerPrefs.GetInt("isTutorial") == 1)
		{
			guideTravelersChoice_Panel.SetActive(true);
		}
		// Computer and neutral players are not counted, so only a human without a traveller keeps
		// the dealing going.
		bool humainSansVoyageur = false;
		foreach (GameObject playerGO in PlayerManager.pmscript.players)
		{
			PlayerClass pc = playerGO.GetComponent<PlayerClass>();
			if (!pc.isIA && !pc.isNeutre && pc.personnage == null)
			{
				humainSansVoyageur = true;
			}
		}
		// When no such human is left, the computer players get their travellers and the lineup
		// shows.
		if (humainSansVoyageur)
		{
			SetVoyageurPanel_New();
		}
		else
		{
			SetVoyageurIAPanel_New();
		}
	}

	/// <summary>
	/// The pick in the selection scene: 0 takes the traveller dealt on the left (ChoixGauche), 1 the
	/// one on the right (ChoixDroite). The player gets it with its starting coins, the dealt pair is
	/// emptied, and the next human is dealt, or the computer players get theirs.
	/// </summary>
	public void ValiderChoixPersonnage(int index)
	{
		if (GameManager.gm.onlineGame)
		{
			// Online the device's player picks from the pair dealt to it; every device applies it.
			GameManager.gm.photonView.RPC("ChoisirVoyageurEnLigne", PhotonTargets.All, GameManager.gm.yourPlayerIdOnNetwork, saveCharacter[index].nom.ToString());
			// Emptied at once so the next deal from SetVoyageurPanel_Online, which appends, fills
			// indexes 0 and 1 again instead of 2 and 3.
			saveCharacter.Clear();
			return;
		}
		// Offline, the pick goes to the player SetVoyageurPanel_New last dealt. Its name goes
		// through ChoseCharacterPlayer, and then the mesh under the player is swapped.
		PlayerClass pc = currentPlayerVoyageurSelection.GetComponent<PlayerClass>();
		PlayerManager.pmscript.ChoseCharacterPlayer(pc, saveCharacter[index].nom.ToString());
		SetMeshCharacter(currentPlayerVoyageurSelection);
		saveCharacter.Clear();
		youChoose_feedback.SetActive(false);
		// Re-entering the entry point deals to the next human, or moves on to the computer players
		// when none is left, so each pick advances the loop by one player.
		ShowVoyageurPanel_New();
	}

	/// <summary>
	/// The lineup's button: the travellers are taken, the selection scene closes and the first day
	/// starts.
	/// </summary>
	public void LancerPartie()
	{
		// After SetVoyageurIAPanel_New this list holds the computer players' travellers, which
		// that method put back into GameManager.gm.voyageurs; here they leave it.
		foreach (CharacterClass c in saveCharacter)
		{
			GameManager.gm.voyageurs.Remove(c);
		}
		saveCharacter.Clear();
		sceneChoixPersonnage.SetActive(false);
		CloseStartGamePanel();
		// The camera follows the path of the journey index held by PlayerManager.
		CameraNewControlsScript.ccs.MoveToPathJourney(PlayerManager.pmscript.idJourney);
	}

	/// <summary>
	/// The player's traveller mesh under the player object, replacing the one it had.
	/// </summary>
	public void SetMeshCharacter(GameObject player)
	{
		// pc.personnage must be set, as after ChoseCharacterPlayer, because its prefab becomes the
		// mesh.
		PlayerClass pc = player.GetComponent<PlayerClass>();
		// Old meshes are found by name before the new one is parented, so this loop cannot catch
		// the new mesh; Destroy only takes effect at the end of the frame.
		foreach (Transform child in player.transform)
		{
			if (child.name == "Mesh_Personnage")
			{
				Destroy(child.gameObject);
			}
		}
		// The mesh is created at the player's pose, then parented and given a zero local position
		// so it sits on the player's origin.
		GameObject mesh = Instantiate(pc.personnage.prefab, player.transform.position, player.transform.rotation);
		mesh.name = "Mesh_Personnage";
		mesh.transform.SetParent(player.transform);
		mesh.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The common part of the power panel: the traveller's portrait, name, power icon and power
	/// text.
	/// </summary>
	public void SetCharacterPanel(PlayerClass p)
	{
		// Each child is found by a fixed path; the power text is looked up in the localization
		// manager by the traveller's description key.
		characterPouvoir_Panel.transform.Find("Panel/Character_Portrait").GetComponent<Image>().sprite = p.personnage.portrait;
		characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/Text").GetComponent<Text>().text = p.personnage.nom.ToString();
		characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = p.personnage.pouvoirIcon;
		characterPouvoir_Panel.transform.Find("Panel/Pouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(p.personnage.pouvoirDescription);
	}

	/// <summary>
	/// The current player's portrait, coins and points in the HUD.
	/// </summary>
	public void SetPortraitJoueur()
	{
		// Unity's null check on the object: with no current player, the HUD keeps its last values.
		if (!currentPlayer)
		{
			return;
		}
		PlayerClass pc = currentPlayer.GetComponent<PlayerClass>();
		portraitJoueur_Panel.transform.Find("Portrait").GetComponent<Image>().sprite = pc.personnage.portrait;
		portraitJoueur_Panel.transform.Find("Pieces/Text").GetComponent<Text>().text = "" + pc.piece;
		portraitJoueur_Panel.transform.Find("Points/Text").GetComponent<Text>().text = "" + pc.pointDeVictoire;
	}

	/// <summary>
	/// The end of the current player's action: the turn passes on.
	/// </summary>
	public void MaskActionPanel()
	{
		// Only hands control to GameManager.FinDeTour; nothing in the panel is hidden here.
		GameManager.gm.FinDeTour();
	}

	/// <summary>
	/// No meal of the inn's table is selected any more.
	/// </summary>
	public void CleanRepasTable()
	{
		// After this, the next tap on any meal only selects it.
		saveRepasToggle = null;
	}

	/// <summary>
	/// A tap on a meal of the inn's table (a PositionRepas slot): the first selects it and shows its
	/// points; a second on the same meal buys it. The traveller pays its price (a coin less for
	/// Kinko, nothing for Satsuki), keeps the meal, which scores 6, and the meal leaves the table
	/// and the inn's saved meals. One meal a traveller at an inn; a meal already eaten in the game,
	/// or one too dear, is refused.
	/// </summary>
	public void SelectRepasRelais(GameObject slot)
	{
		// The slot's PositionRepasScript names the card it shows.
		CardClass repas = slot.GetComponent<PositionRepasScript>().cardLinked;
		PlayerClass pc = currentPlayer.GetComponent<PlayerClass>();
		// The first tap, or a tap on a different meal, only moves the selection and shows the
		// point counter; nothing is paid.
		if (saveRepasToggle != repas)
		{
			saveRepasToggle = repas;
			sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Canvas/Dial_Panel/Window_Image/PointCounter").gameObject.SetActive(true);
			return;
		}
		// The selection is cleared before any check, so a refused meal needs two taps again.
		saveRepasToggle = null;
		int prix = repas.cout;
		// Example: a meal costing 3 costs Kinko 2, and one costing 0 stays 0 through Math.Max
		// instead of going to -1. Satsuki pays nothing whatever the cost.
		if (pc.personnage.nom == CharacterClass.CharacterName.Kinko)
		{
			prix = System.Math.Max(0, prix - 1);
		}
		else if (pc.personnage.nom == CharacterClass.CharacterName.Satsuki)
		{
			prix = 0;
		}
		// Only the latest purchase is remembered, in repasPrisPar and relaisDuRepasPris; the check
		// matches when this player made it at the station where it stands now. A Relais card of
		// the same name already in the collection also refuses the meal.
		bool dejaMange = repasPrisPar == currentPlayer && relaisDuRepasPris == pc.stationActuelle;
		foreach (CardClass c in pc.collection)
		{
			if (c.categorie == CardClass.Categories.Relais && c.nom == repas.nom)
			{
				dejaMange = true;
			}
		}
		// A refusal is silent: no coins move and the table stays as it is. Example: a price of 4
		// with 3 coins returns here.
		if (dejaMange || prix > pc.piece)
		{
			return;
		}
		// The card goes into the collection and out of GameManager.gm.savedRepas, so it is not
		// offered again.
		pc.piece -= prix;
		PlayerManager.pmscript.AddCardToCollection(pc, repas);
		GameManager.gm.savedRepas.Remove(repas);
		// The slot's visuals are destroyed and its collider is turned off, so the empty slot can
		// no longer be tapped.
		foreach (Transform visuel in slot.transform)
		{
			Destroy(visuel.gameObject);
		}
		slot.GetComponent<BoxCollider>().enabled = false;
		// This purchase becomes the one remembered for the one-meal check above.
		repasPrisPar = currentPlayer;
		relaisDuRepasPris = pc.stationActuelle;
	}

	/// <summary>
	/// After leaving an inn online: at the last inn, with every traveller there, the game is over;
	/// otherwise the turn passes on.
	/// </summary>
	public void IfGameOver()
	{
		// The game ends only when every player stands at an inn that has no next inn, which
		// ProchainRelais reports as int.MaxValue. One player elsewhere, or at an inn with a next
		// one, keeps it going, and an empty player list counts as over.
		bool finDePartie = true;
		foreach (GameObject playerGO in PlayerManager.pmscript.players)
		{
			// Each player's current station must carry a StationClass.
			StationClass s = playerGO.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>();
			if (s.type != StationClass.Stations.Relais || PlayerManager.pmscript.ProchainRelais(s.id) != int.MaxValue)
			{
				finDePartie = false;
			}
		}
		if (finDePartie)
		{
			GameManager.gm.FinDePartie();
		}
		else
		{
			CloseActionPanel();
		}
	}

	/// <summary>
	/// Fills and shows the collection panel of the player of that info panel ("Player<N>_Infos"),
	/// which becomes the open one.
	/// </summary>
	public void SetCollectionPanel(string infosPanelName)
	{
		// Stays null unless some player's object name plus "_Infos" equals the given name; the
		// reads from p below need that match.
		PlayerClass p = null;
		foreach (GameObject playerGO in PlayerManager.pmscript.players)
		{
			if (playerGO.name + "_Infos" == infosPanelName)
			{
				p = playerGO.GetComponent<PlayerClass>();
			}
			// Every player's info panel is marked, and only the one asked for is open.
			// GameObject.Find only returns active objects, so each info panel must be active.
			GameObject.Find(playerGO.name + "_Infos").GetComponent<PlayerInfosScript>().isOpen = playerGO.name + "_Infos" == infosPanelName;
		}
		// Shown first: InitalizeCollectionPanel clears the active cards only.
		collection_Panel.SetActive(true);
		InitalizeCollectionPanel();
		collection_Panel.transform.Find("Background_Image/Top_Panel/Pouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(p.personnage.pouvoirDescription);
		collection_Panel.transform.Find("Background_Image/Left_Panel/Coin_Image/Text").GetComponent<Text>().text = "" + p.piece;
		collection_Panel.transform.Find("Background_Image/Left_Panel/Temple_Image/Text").GetComponent<Text>().text = "" + p.offrandeTemple;
		collection_Panel.transform.Find("Background_Image/Left_Panel/Point_Image/Text").GetComponent<Text>().text = "" + p.pointDeVictoire;
		collection_Panel.transform.Find("Background_Image/Left_Panel/Voyageur_Image/Text").GetComponent<Text>().text = p.personnage.nom.ToString();

		// The panoramas' counters show the points of the parts (1, 3, 6, 10, 15), which
		// CameraNewControlsScript.LaunchPan reads back as the level.
		Transform contenu = collection_Panel.transform.Find("Background_Image/Content_Panel");
		string[] panoramas = { "Riziere", "Montagne", "Mer" };
		foreach (string panorama in panoramas)
		{
			// Example: level 4 shows 4 * 5 / 2 = 10, and level 0 shows 0.
			int niveau = PlayerManager.NiveauDuPanorama(p, panorama);
			contenu.Find("Panorama_Panel/" + panorama + "_Panel/Icon/Image/Text").GetComponent<Text>().text = "" + niveau * (niveau + 1) / 2;
		}

		// The cards: souvenirs, encounters and hot springs in their panels with their points, the
		// meals on their labels.
		int souvenirs = 0;
		int rencontres = 0;
		int sources = 0;
		int repas = 0;
		int pointsRencontres = 0;
		int pointsSources = 0;
		// Card slots are numbered from 1, so each counter rises before its slot is looked up and
		// the first souvenir goes to Carte1. A panel needs as many slots as the player has cards
		// of that kind.
		foreach (CardClass c in p.collection)
		{
			switch (c.categorie)
			{
				case CardClass.Categories.Echoppe:
					souvenirs++;
					MontrerCarteCollection(contenu.Find("Souvenir_Panel/Carte" + souvenirs), c);
					break;
				case CardClass.Categories.Rencontre:
					rencontres++;
					// Only encounters and hot springs score card by card, through PointsDeLaCarte;
					// souvenirs score by sets below.
					pointsRencontres += PlayerManager.PointsDeLaCarte(c);
					MontrerCarteCollection(contenu.Find("Rencontre_Panel/Carte" + rencontres), c);
					break;
				case CardClass.Categories.SourceChaude:
					sources++;
					pointsSources += PlayerManager.PointsDeLaCarte(c);
					MontrerCarteCollection(contenu.Find("SourceChaude_Panel/Carte" + sources), c);
					break;
				case CardClass.Categories.Relais:
					// The labels run from Card_Label0 to Card_Label3, so only the first four meals
					// are named, but every meal is counted: three meals score 3 * 6 = 18.
					if (repas < 4)
					{
						contenu.Find("Repas_Panel/RepasRelais_Panel/Card_Label" + repas + "_Repas/Nom").GetComponent<Text>().text = c.nom;
						contenu.Find("Repas_Panel/RepasRelais_Panel/Card_Label" + repas + "_Repas/Coin").GetComponent<Image>().color = Color.white;
					}
					repas++;
					break;
			}
		}
		int pointsSouvenirs = 0;
		// Sets are asked for by index from 1 until the first empty one, and each set of n
		// souvenirs adds n squared. Example: sets of 3 and 2, then an empty one, give 9 + 4 = 13.
		for (int i = 1, n = PlayerManager.pmscript.FindASouvenirSet(p, 1).Count; n > 0; i++, n = PlayerManager.pmscript.FindASouvenirSet(p, i).Count)
		{
			pointsSouvenirs += n * n;
		}
		contenu.Find("Souvenir_Panel/Icon/Image/Text").GetComponent<Text>().text = "" + pointsSouvenirs;
		contenu.Find("Rencontre_Panel/Icon/Image/Text").GetComponent<Text>().text = "" + pointsRencontres;
		contenu.Find("SourceChaude_Panel/Icon/Image/Text").GetComponent<Text>().text = "" + pointsSources;
		contenu.Find("Repas_Panel/Icon/Image/Text").GetComponent<Text>().text = "" + repas * 6;
	}

	// The traveller who bought a meal last, and at which inn: one meal a traveller at an inn.
	GameObject repasPrisPar;
	GameObject relaisDuRepasPris;

	// A card of the collection panel shows the card's collection icon.
	void MontrerCarteCollection(Transform carte, CardClass c)
	{
		Image image = carte.GetComponent<Image>();
		// A card with no collection icon falls back on its plain sprite, and the image is enabled
		// so the slot shows.
		image.sprite = c.iconCollection ? c.iconCollection : c.sprite;
		image.enabled = true;
	}

    /////////////////////////////////////// OnlineGame //////////////////////////////////////
    public void SetVoyageurPanel_Online(string charac1, string charac2)
    {
        //Character1
        CharacterClass p1 = null;
        // charac1 must be the name of a traveller in GameManager.gm.allvoyageurs; if several
        // match, the last one overwrites the earlier.
        for (int i = 0; i < GameManager.gm.allvoyageurs.Count; i++) {
            if(GameManager.gm.allvoyageurs[i].nom.ToString() == charac1) {
                p1 = GameManager.gm.allvoyageurs[i];
            }
        }
        // Appended, so saveCharacter must be empty before a deal for this traveller to land at
        // index 0; ValiderChoixPersonnage clears it after each pick.
        saveCharacter.Add(p1);
        GameManager.gm.memoryCharactersToSelect.Add(p1);

        Transform selectionPlayer_R = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionDroite");
        Transform selectionPlayer_L = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionGauche");
        Transform selectionPlayerPouvoir_R = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
        Transform selectionPlayerPouvoir_L = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
        Transform selectionIA = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionIA");
        // The pair's selection canvases show and the computer lineup's canvas is hidden.
        selectionPlayer_R.gameObject.SetActive(true);
        selectionPlayer_L.gameObject.SetActive(true);
        selectionPlayerPouvoir_R.gameObject.SetActive(true);
        selectionPlayerPouvoir_L.gameObject.SetActive(true);
        selectionIA.gameObject.SetActive(false);

        Transform charChoice_L = sceneChoixPersonnage.transform.Find("ChoixGauche");
        charChoice_L.gameObject.SetActive(true);

        // A mesh left by an earlier deal is found by name and destroyed; GameObject.Find only sees
        // active objects.
        GameObject duplicateMesh1 = GameObject.Find("MeshChoix1");
        if (duplicateMesh1) {
            Destroy(duplicateMesh1);
        }

        // Created at this manager's pose, then parented under the choice's Personnage_Mesh with a
        // zero local position, and turned a further 140 degrees about Y on top of this manager's
        // rotation.
        GameObject personnage1 = Instantiate(p1.prefab, transform.position, transform.rotation);
        personnage1.transform.SetParent(charChoice_L.Find("Personnage_Mesh"));
        personnage1.name = "MeshChoix1";
        personnage1.transform.localPosition = Vector3.zero;
        personnage1.transform.rotation *= Quaternion.Euler(0, 140, 0);

        charChoice_L.Find("Personnage_Image").GetComponent<SpriteRenderer>().sprite = p1.image;
        charChoice_L.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = p1.pouvoirIcon;
        charChoice_L.Find("FondChoix/Coins_L/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + p1.pieces;
        charChoice_L.Find("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + p1.nom;
        charChoice_L.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(p1.pouvoirDescription);
        // The power text is filled but kept hidden, while the power icon shows.
        charChoice_L.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
        charChoice_L.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;

        //Character2
        CharacterClass p2 = null;
        // The right choice is found and shown the same way as the left, and becomes index 1.
        for (int i = 0; i < GameManager.gm.allvoyageurs.Count; i++) {
            if (GameManager.gm.allvoyageurs[i].nom.ToString() == charac2) {
                p2 = GameManager.gm.allvoyageurs[i];
            }
        }
        saveCharacter.Add(p2);
        GameManager.gm.memoryCharactersToSelect.Add(p2);

        Transform charChoice_R = sceneChoixPersonnage.transform.Find("ChoixDroite");
        charChoice_R.gameObject.SetActive(true);

        GameObject duplicateMesh2 = GameObject.Find("MeshChoix2");
        if (duplicateMesh2) {
            Destroy(duplicateMesh2);
        }

        GameObject personnage2 = Instantiate(p2.prefab, transform.position, transform.rotation);
        personnage2.transform.SetParent(charChoice_R.Find("Personnage_Mesh").transform);
        personnage2.name = "MeshChoix2";
        personnage2.transform.localPosition = Vector3.zero;
        personnage2.transform.rotation *= Quaternion.Euler(0, 140, 0);

        charChoice_R.Find("Personnage_Image").GetComponent<SpriteRenderer>().sprite = p2.image;
        charChoice_R.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = p2.pouvoirIcon;
        charChoice_R.Find("FondChoix/Coins_R/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + p2.pieces;
        charChoice_R.Find("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + p2.nom;
        charChoice_R.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(p2.pouvoirDescription);
        charChoice_R.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
        charChoice_R.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Picks the last non-computer player in the list who has no traveller. Unless that player is
    /// neutral, it deals two: random ones, or Zen Emon and Sasayakko in the tutorial, shown on the
    /// left and the right.
    /// </summary>
    public void SetVoyageurPanel_New()
    {
        playerClass = null;
        // x counts the non-computer players who have no traveller; it sets the player number shown
        // below.
        int x = 0;
        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            if (!playerGO.GetComponent<PlayerClass>().isIA && playerGO.GetComponent<PlayerClass>().personnage == null) {
                playerClass = playerGO.GetComponent<PlayerClass>();
                currentPlayerVoyageurSelection = playerGO;
                x++;
            }

        }
        if (playerClass && !playerClass.isNeutre) {
            if (!playerClass.isIA) {
                if (PlayerPrefs.GetInt("isTutorial") == 0)
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.RandomCharacter();
                else
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.ZenEmon);

				saveCharacter.Add(characterClassSetVoyageurPanel);
				// The first traveller leaves GameManager.gm.voyageurs before the second is drawn;
				// both are put back at the end of this method.
				GameManager.gm.voyageurs.Remove(characterClassSetVoyageurPanel);

				Transform selectionPlayer_R = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionDroite");
                Transform selectionPlayer_L = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionGauche");
                Transform selectionPlayerPouvoir_R = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
                Transform selectionPlayerPouvoir_L = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
                Transform selectionIA = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionIA");
                selectionPlayer_R.gameObject.SetActive(true);
                selectionPlayer_L.gameObject.SetActive(true);
                selectionPlayerPouvoir_R.gameObject.SetActive(true);
                selectionPlayerPouvoir_L.gameObject.SetActive(true);
                selectionIA.gameObject.SetActive(false);

				Transform charChoice_L = sceneChoixPersonnage.transform.Find("ChoixGauche");
				charChoice_L.gameObject.SetActive(true);

				GameObject duplicateMesh1 = GameObject.Find("MeshChoix1");
				if (duplicateMesh1) {
					Destroy(duplicateMesh1);
				}

				GameObject personnage1 = Instantiate(characterClassSetVoyageurPanel.prefab, transform.position, transform.rotation);
				personnage1.transform.SetParent(charChoice_L.Find("Personnage_Mesh"));
				personnage1.name = "MeshChoix1";
				personnage1.transform.localPosition = Vector3.zero;
				personnage1.transform.rotation *= Quaternion.Euler(0, 140, 0);

                charChoice_L.Find("Personnage_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.image;
				charChoice_L.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.pouvoirIcon;
				charChoice_L.Find("FondChoix/Coins_L/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.pieces;
				charChoice_L.Find("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.nom;
				charChoice_L.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(characterClassSetVoyageurPanel.pouvoirDescription);
				charChoice_L.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
				charChoice_L.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;

				//Deuxieme personnage
				if (PlayerPrefs.GetInt("isTutorial") == 0)
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.RandomCharacter();
                else
                    characterClassSetVoyageurPanel = PlayerManager.pmscript.FindCharacter(CharacterClass.CharacterName.Sasayakko);

				saveCharacter.Add(characterClassSetVoyageurPanel);
				GameManager.gm.voyageurs.Remove(characterClassSetVoyageurPanel);

                Transform charChoice_R = sceneChoixPersonnage.transform.Find("ChoixDroite");
                charChoice_R.gameObject.SetActive(true);

				GameObject duplicateMesh2 = GameObject.Find("MeshChoix2");
				if (duplicateMesh2) {
					Destroy(duplicateMesh2);
				}

				GameObject personnage2 = Instantiate(characterClassSetVoyageurPanel.prefab, transform.position, transform.rotation);
                personnage2.transform.SetParent(charChoice_R.Find("Personnage_Mesh").transform);
				personnage2.name = "MeshChoix2";
				personnage2.transform.localPosition = Vector3.zero;
				personnage2.transform.rotation *= Quaternion.Euler(0, 140, 0);

				charChoice_R.Find("Personnage_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.image;
				charChoice_R.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().sprite = characterClassSetVoyageurPanel.pouvoirIcon;
				charChoice_R.Find("FondChoix/Coins_R/WorldCanvasCoin/Coin_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.pieces;
				charChoice_R.Find("WorldCanvas/Personnage_Text").GetComponent<Text>().text = "" + characterClassSetVoyageurPanel.nom;
				charChoice_R.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(characterClassSetVoyageurPanel.pouvoirDescription);
				charChoice_R.Find("WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().enabled = false;
				charChoice_R.Find("Pouvoir_Image").GetComponent<SpriteRenderer>().enabled = true;

                // Example: with 3 players who all still lack a traveller, the text shows Player 3
                // - 3 + 1 = 1; after one pick x is 2 and it shows 2. The text appears only
                // offline, with more than one player saved in nbJoueurs.
                if (!GameManager.gm.onlineGame && PlayerPrefs.GetInt ("nbJoueurs") > 1) {
                    youChoose_feedback.transform.Find("Image/Text").GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("SmartLocalization.Z.Player") + (PlayerManager.pmscript.howManyPlayers - x + 1) + LanguageManager.Instance.GetTextValue("SmartLocalization.Z.HasToChoose");
                    youChoose_feedback.SetActive(true);
                }
            }
        }
        // Every traveller in saveCharacter goes back to the pool, so the dealt pair stays in
        // GameManager.gm.voyageurs while the pick is pending; this runs even when nothing was
        // dealt.
        foreach (CharacterClass item in saveCharacter) {
            GameManager.gm.voyageurs.Add(item);
        }
    }

    /// <summary>
    /// Fills the waiting lineup: the humans' travellers go in the first slots, then each computer
    /// player without a traveller gets a random one in the next free slot.
    /// </summary>
    public void SetVoyageurIAPanel_New()
    {
        Transform waitingSet = sceneChoixPersonnage.transform.Find("WaitingChoix");
        Transform charChoice_L = sceneChoixPersonnage.transform.Find("ChoixGauche");
        Transform charChoice_R = sceneChoixPersonnage.transform.Find("ChoixDroite");
        Transform charChoice_IA = sceneChoixPersonnage.transform.Find("ChoixIA");
        // Both choices and all selection canvases are hidden, so only the waiting lineup shows.
        charChoice_L.gameObject.SetActive(false);
        charChoice_R.gameObject.SetActive(false);
        charChoice_IA.gameObject.SetActive(false);

        Transform selectionPlayer_R = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionDroite");
        Transform selectionPlayer_L = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionGauche");
        Transform selectionPlayerPouvoir_R = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionPouvoirDroite");
        Transform selectionPlayerPouvoir_L = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionPouvoirGauche");
        Transform selectionIA = sceneChoixPersonnage.transform.Find("fond/SelectionWorldCanvas/SelectionIA");
        selectionPlayer_R.gameObject.SetActive(false);
        selectionPlayer_L.gameObject.SetActive(false);
        selectionPlayerPouvoir_R.gameObject.SetActive(false);
        selectionPlayerPouvoir_L.gameObject.SetActive(false);
        selectionIA.gameObject.SetActive(false);

        waitingSet.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("isTutorial") == 1) {
            guideBeforeStartGame_Panel.SetActive(true);
        }

		// Online, the lineup's button is hidden; offline, the text says all travellers are chosen
		// and the second line is hidden.
		if (GameManager.gm.onlineGame) {
			waitingSet.Find("WaitingWorldCanvas/Button").gameObject.SetActive(false);
		} else {
			waitingSet.Find("WaitingWorldCanvas/Waiting_Text").GetComponent<Text> ().text = LanguageManager.Instance.GetTextValue ("SmartLocalization.SceneChoixPersonnage.AllTravelers");
			waitingSet.Find ("WaitingWorldCanvas/Waiting_Text2").gameObject.SetActive (false);
		}

		// With four players, both slot rows shift to 0.77 on x.
		if (PlayerManager.pmscript.howManyPlayers == 4) {
            waitingSet.Find("Personnage_Meshs").localPosition = new Vector3(0.77f, 0, 0);
            waitingSet.Find("Personnage_Images").localPosition = new Vector3(0.77f, 0, 0);
        }

        // Humans take slots 1, 2 and so on in list order, and each must already have a traveller.
        int x = 0;
        foreach (GameObject pla in PlayerManager.pmscript.players) {
            PlayerClass pl = pla.GetComponent<PlayerClass>();
            if (!pl.isIA) {
                x++;
                waitingSet.Find("Personnage_Images/Personnage_Image" + x).GetComponent<SpriteRenderer>().sprite = pl.personnage.image;
                GameObject personnage1 = Instantiate(pl.personnage.prefab, transform.position, transform.rotation);
                personnage1.transform.SetParent(waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + x));
                personnage1.name = "MeshJoueur";
                personnage1.transform.localPosition = Vector3.zero;
                personnage1.transform.rotation *= Quaternion.Euler(0, 150, 0);

                waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + x + "/shadow").gameObject.SetActive(true);
                waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + x + "/shadow/Canvas").gameObject.SetActive(true);
                waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + x + "/shadow/Canvas/PlayerName_Text").GetComponent<Text>().text = pl.personnage.nom.ToString();
            }
        }

        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            if (playerGO.GetComponent<PlayerClass>().isIA && playerGO.GetComponent<PlayerClass>().personnage == null) {
                PlayerClass pc = playerGO.GetComponent<PlayerClass>();
                currentPlayerVoyageurSelection = playerGO;
                // The drawn traveller leaves GameManager.gm.voyageurs and is kept in
                // saveCharacter; the IAScript profile is set from the traveller asset's object
                // name.
                CharacterClass characterChosen = PlayerManager.pmscript.RandomCharacter();
                saveCharacter.Add(characterChosen);
                GameManager.gm.voyageurs.Remove(characterChosen);

                currentPlayerVoyageurSelection.GetComponent<IAScript>().DeterminerProfils(characterChosen.name);

                string name = characterChosen.nom.ToString();
                // A name with a space, Zen Emon, is passed to ChoseCharacterPlayer as ZenEmon.
                if (name == "Zen Emon") {
                    name = "ZenEmon";
                }


                PlayerManager.pmscript.ChoseCharacterPlayer(pc, name);

                SetMeshCharacter(currentPlayerVoyageurSelection);

                // The first slot whose image has no sprite counts as free, so unused slots must
                // start without one; setting v past howManyPlayers stops the search after one
                // slot. Example: with two humans in slots 1 and 2, the first computer player goes
                // to slot 3.
                for (int v = 1; v <= PlayerManager.pmscript.howManyPlayers; v++) {
                    if (waitingSet.Find("Personnage_Images/Personnage_Image" + v).GetComponent<SpriteRenderer>().sprite == null) {

                        waitingSet.Find("Personnage_Images/Personnage_Image" + v).GetComponent<SpriteRenderer>().sprite = pc.personnage.image;
                        GameObject personnage1 = Instantiate(pc.personnage.prefab, transform.position, transform.rotation);
                        personnage1.transform.SetParent(waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + v));
                        personnage1.name = "MeshJoueur";
                        personnage1.transform.localPosition = Vector3.zero;
                        personnage1.transform.rotation *= Quaternion.Euler(0, 150, 0);

                        waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + v + "/shadow").gameObject.SetActive(true);
                        waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + v + "/shadow/Canvas").gameObject.SetActive(true);
                        waitingSet.Find("Personnage_Meshs/Personnage_Mesh" + v + "/shadow/Canvas/PlayerName_Text").GetComponent<Text>().text = characterChosen.nom.ToString();
                        v = PlayerManager.pmscript.howManyPlayers + 1;
                    }
                }
            }
        }

        // The computer players' travellers go back to the pool until LancerPartie removes them for
        // good.
        foreach (CharacterClass item in saveCharacter) {
            GameManager.gm.voyageurs.Add(item);
        }
    }

    /// <summary>
    /// Shows the power panel with Hiroshige's part: the sea, mountain and rice panorama levels of
    /// the player who has that traveller, each marked Completed only at exactly 5, 4 and 3.
    /// </summary>
    public void SetHiroshigePanel()
    {
        // CloseCharacterPouvoirPanel resets the panel before a single part is shown, and the panel
        // then opens through its Animator's toShow flag; the other power panels below follow the
        // same order.
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);

        characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel").gameObject.SetActive(true);
        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            // Every player must have a traveller, since each one's name is compared; if two
            // players have Hiroshige, the last one's values stay.
            if (playerGO.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Hiroshige) {
                // The power icon is set here; SetCharacterPanel below sets the portrait and name.
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Mer_Image/Background/NiveauText").GetComponent<Text>().text = "" + playerGO.GetComponent<PlayerClass>().niveauPanoramaMer;
                if (playerGO.GetComponent<PlayerClass>().niveauPanoramaMer == 5) {
                    characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Mer_Image/Completed").gameObject.SetActive(true);
                } else {
                    characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Mer_Image/Completed").gameObject.SetActive(false);
                }
                characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Montagne_Image/Background/NiveauText").GetComponent<Text>().text = "" + playerGO.GetComponent<PlayerClass>().niveauPanoramaMontagne;
                if (playerGO.GetComponent<PlayerClass>().niveauPanoramaMontagne == 4) {
                    characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Montagne_Image/Completed").gameObject.SetActive(true);
                } else {
                    characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Montagne_Image/Completed").gameObject.SetActive(false);
                }
                characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Riziere_Image/Background/NiveauText").GetComponent<Text>().text = "" + playerGO.GetComponent<PlayerClass>().niveauPanoramaRiziere;
                if (playerGO.GetComponent<PlayerClass>().niveauPanoramaRiziere == 3) {
                    characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Riziere_Image/Completed").gameObject.SetActive(true);
                } else {
                    characterPouvoir_Panel.transform.Find("Panel/Hiroshige_Panel/Text/Riziere_Image/Completed").gameObject.SetActive(false);
                }

                SetCharacterPanel(playerGO.GetComponent<PlayerClass>());

            }
        }
    }

    /// <summary>
    /// Shows Satsuki's part. Portrait, name and icon are set here and then again by
    /// SetCharacterPanel, which also fills the power text.
    /// </summary>
    public void SetSatsukiPanel()
    {
        CloseCharacterPouvoirPanel();
        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);

        characterPouvoir_Panel.transform.Find("Panel/Satsuki_Panel").gameObject.SetActive(true);
        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            if (playerGO.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Satsuki) {
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/Text").GetComponent<Text>().text = playerGO.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.pouvoirIcon;

                SetCharacterPanel(playerGO.GetComponent<PlayerClass>());
            }
        }
    }

    /// <summary>
    /// Works as SetSatsukiPanel does, for the player who has Yoshiyasu.
    /// </summary>
    public void SetYoshiyasuPanel()
    {
        CloseCharacterPouvoirPanel();

        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);

        characterPouvoir_Panel.transform.Find("Panel/Yoshiyasu_Panel").gameObject.SetActive(true);
        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            if (playerGO.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Yoshiyasu) {
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/Text").GetComponent<Text>().text = playerGO.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                SetCharacterPanel(playerGO.GetComponent<PlayerClass>());
            }
        }
    }

    /// <summary>
    /// Shows Zen Emon's part without calling SetCharacterPanel, so the power text stays as it was
    /// last set.
    /// </summary>
    public void SetZenEmonPanel()
    {
        CloseCharacterPouvoirPanel();

        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);

        characterPouvoir_Panel.transform.Find("Panel/ZenEmon_Panel").gameObject.SetActive(true);
        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            if (playerGO.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.ZenEmon) {
                // The portrait changes only when a human has Zen Emon; for a computer player the
                // previous portrait stays.
                if(!playerGO.GetComponent<PlayerClass>().isIA) {
                    characterPouvoir_Panel.transform.Find("Panel/Character_Portrait").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.portrait;
                }
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/Text").GetComponent<Text>().text = playerGO.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.pouvoirIcon;
            }
        }
    }

    /// <summary>
    /// Shows Chuubei's part with the encounter card c as the bonus: its collection icon and name,
    /// plus its gain image or, for Shokunin, its item's icon and family.
    /// </summary>
    public void SetChuubeiPanel(CardClass c)
    {
        CloseCharacterPouvoirPanel();

        characterPouvoir_Panel.SetActive(true);
        characterPouvoir_Panel.GetComponent<Animator>().SetBool("toShow", true);

        characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel").gameObject.SetActive(true);
        foreach (GameObject playerGO in PlayerManager.pmscript.players) {
            if (playerGO.GetComponent<PlayerClass>().personnage.nom == CharacterClass.CharacterName.Chuubei) {
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.portrait;
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/Text").GetComponent<Text>().text = playerGO.GetComponent<PlayerClass>().personnage.nom.ToString();
                characterPouvoir_Panel.transform.Find("Panel/Character_Portrait/CharacterPouvoir_Image").GetComponent<Image>().sprite = playerGO.GetComponent<PlayerClass>().personnage.pouvoirIcon;
                characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image").GetComponent<Image>().sprite = c.iconCollection;
                characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image/Nom_Text").GetComponent<Text>().text = c.nom;
                // A Shokunin card must carry its shokuninItem, and only in that case does the
                // family image show.
                if (c.nom != "Shokunin") {
                    characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image/Effet_Image").GetComponent<Image>().sprite = c.rencontreGain;
                    characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image/Famille_Image").GetComponent<Image>().enabled = false;
                } else {
                    characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image/Effet_Image").GetComponent<Image>().sprite = c.shokuninItem.iconCollection;
                    characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image/Famille_Image").GetComponent<Image>().enabled = true;
                    characterPouvoir_Panel.transform.Find("Panel/Chuubei_Panel/RencontreBonus_Image/Famille_Image").GetComponent<Image>().sprite = c.shokuninItem.familleSprite;
                }
            }
        }
    }
}
