using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game in the main scene: its kind (local or online, route, tutorial), the card decks and
/// travellers, the start of a new game, the turns, the days and the end.
/// </summary>
public class GameManager : Photon.PunBehaviour
{
	public static GameManager gm;

	public bool onlineGame;
	public bool offlineGame;
	public bool gameLaunched;
	public bool isAidoToTokyo;
	public bool isGameOver;
	public bool isKicked;
	public bool isMyTurn;
	public bool isTutorial;
	public int yourPlayerIdOnNetwork;
	public int minuteTimer;
	public int secondeTimer;
	public GameObject audioManager;

	public List<CardClass> allcards = new List<CardClass>();
	public List<CardClass> rencontres = new List<CardClass>();
	public List<CardClass> sourceschaudes = new List<CardClass>();
	public List<CardClass> souvenirs = new List<CardClass>();
	public List<CardClass> repas = new List<CardClass>();
	public List<CardClass> accomplissements = new List<CardClass>();
	public List<CardClass> savedRepas = new List<CardClass>();
	public List<CardClass> selectedCards = new List<CardClass>();
	public List<CardClass> calligraphies = new List<CardClass>();
	public List<CardClass> souvenirslegendaires = new List<CardClass>();
	public List<CardClass> amulets = new List<CardClass>();
	public List<CardClass> cerisier = new List<CardClass>();
	public List<CardClass> bathouses = new List<CardClass>();

	public List<CharacterClass> allvoyageurs = new List<CharacterClass>();
	public List<CharacterClass> voyageurs = new List<CharacterClass>();
	public List<CharacterClass> memoryCharactersToSelect = new List<CharacterClass>();
	public CharacterClass voyageurneutre;
	public int[] gamingRoomDice;

	// The travellers' colours by seat; the neutral traveller is black.
	static readonly Color[] couleurs = { Color.red, Color.blue, Color.green, Color.yellow, Color.magenta };

	// The inn where the current day started.
	GameObject relaisDepart;

	void Awake()
	{
		gm = this;
	}

	void Start()
	{
		onlineGame = PlayerPrefs.GetInt("isOnline") == 1;
		offlineGame = !onlineGame;
		isTutorial = PlayerPrefs.GetInt("isTutorial") == 1;
		isAidoToTokyo = PlayerPrefs.GetInt("isAidoToTokyo") == 1;
		if (onlineGame)
		{
			DistribuerPartieEnLigne();
			return;
		}
		if (PlayerPrefs.GetInt("isLoadingResumeGame") == 1)
		{
			ReprendrePartie();
			return;
		}
		NouvellePartie();
	}

	/// <summary>
	/// A local game from the menu's PlayerPrefs: "nbJoueurs" travellers of which "nbIA" are played
	/// by the computer (seated first), plus the neutral traveller with 2 players. The decks are
	/// shuffled, the board is set, the travellers stand at the first inn in their order, and the
	/// traveller choice opens.
	/// </summary>
	void NouvellePartie()
	{
		PlayerManager pm = PlayerManager.pmscript;
		pm.howManyPlayers = PlayerPrefs.GetInt("nbJoueurs");
		pm.howManyIAPlayers = PlayerPrefs.GetInt("nbIA");
		pm.idJourney = 1;
		int seats = pm.howManyPlayers == 2 ? 3 : pm.howManyPlayers;

		pm.players.Clear();
		for (int i = 1; i <= 5; i++)
		{
			GameObject player = GameObject.Find("Player" + i);
			if (i > seats)
			{
				player.SetActive(false);
				continue;
			}
			PlayerClass pc = player.GetComponent<PlayerClass>();
			pc.id = i;
			pc.isNeutre = i > pm.howManyPlayers;
			pc.isIA = pc.isNeutre ? pm.howManyIAPlayers == pm.howManyPlayers : i <= pm.howManyIAPlayers;
			pc.couleur = pc.isNeutre ? new Color(0, 0, 0) : couleurs[i - 1];
			pm.players.Add(player);
		}

		VoyageursEnJeu();
		MelangerPioches();

		PlateauManager.pm.SetPlateau();
		CameraNewControlsScript.ccs.InitializeCamera();

		// The order at the first inn is drawn; the last placed moves first.
		List<GameObject> placement = new List<GameObject>(pm.players);
		placement.Shuffle();
		relaisDepart = PlateauManager.pm.FindStationByID(0);
		StationClass depart = relaisDepart.GetComponent<StationClass>();
		for (int i = 0; i < placement.Count; i++)
		{
			PlayerClass pc = placement[i].GetComponent<PlayerClass>();
			pc.ordre = i + 1;
			pc.ordreRelais = pm.howManyPlayers - pc.ordre + 1;
			pc.stationActuelle = relaisDepart;
			pc.idStationOccupied = depart.id;
			depart.occupants.Add(placement[i]);
			placement[i].transform.position = relaisDepart.transform.position;
		}
		pm.WhoIsFirst().GetComponent<PlayerClass>().isFirst = true;

		yourPlayerIdOnNetwork = pm.players[0].GetComponent<PlayerClass>().id;
		foreach (GameObject g in pm.players)
		{
			PlayerClass pc = g.GetComponent<PlayerClass>();
			if (!pc.isIA && !pc.isNeutre)
			{
				yourPlayerIdOnNetwork = pc.id;
			}
			if (pc.isNeutre)
			{
				pc.personnage = voyageurneutre;
				UIManager.uim.SetMeshCharacter(g);
			}
		}

		UIManager.uim.SetMedaillonMap();
		UIManager.uim.SetSizeMedaillonPlayer();
		Debug.Log("Nouvelle partie : " + pm.howManyPlayers + " voyageurs dont " + pm.howManyIAPlayers + " joués par l'ordinateur" + (isAidoToTokyo ? ", route inversée." : "."));
		UIManager.uim.ShowVoyageurPanel_New();
	}

	// The travellers dealt in this game. Kita's and Miyataka's powers lead to the Crossroads scenes
	// (the calligraphy after an encounter, the amulets after the temple): without the expansion
	// they are not dealt.
	void VoyageursEnJeu()
	{
		voyageurs.Clear();
		voyageurs.AddRange(allvoyageurs);
		if (PlayerPrefs.GetInt("PlayWithCrossroads") == 0)
		{
			voyageurs.RemoveAll(c => c.nom == CharacterClass.CharacterName.Kita || c.nom == CharacterClass.CharacterName.Miyataka);
		}
	}

	/// <summary>
	/// The menu's continue button: the game SaveManager kept comes back (its seats, the board of
	/// its day, the travellers where they stood, the decks) and its day goes on, the traveller
	/// furthest behind first.
	/// </summary>
	void ReprendrePartie()
	{
		PlayerManager pm = PlayerManager.pmscript;
		SaveManager.sm.LoadBoardInfos();
		int seats = pm.howManyPlayers == 2 ? 3 : pm.howManyPlayers;
		pm.players.Clear();
		for (int i = 1; i <= 5; i++)
		{
			GameObject player = GameObject.Find("Player" + i);
			player.SetActive(i <= seats);
			if (i <= seats)
			{
				pm.players.Add(player);
			}
		}
		PlateauManager.pm.SetPlateau();
		SaveManager.sm.LoadGame();

		relaisDepart = PlateauManager.pm.FindStationByID(0);
		for (int jour = 1; jour < pm.idJourney; jour++)
		{
			relaisDepart = PlateauManager.pm.FindStationByID(pm.ProchainRelais(relaisDepart.GetComponent<StationClass>().id));
		}
		yourPlayerIdOnNetwork = pm.players[0].GetComponent<PlayerClass>().id;
		foreach (GameObject g in pm.players)
		{
			PlayerClass pc = g.GetComponent<PlayerClass>();
			pc.stationActuelle.GetComponent<StationClass>().occupants.Add(g);
			pm.CalculerPointsDeVictoire(pc);
			if (!pc.isIA && !pc.isNeutre)
			{
				yourPlayerIdOnNetwork = pc.id;
			}
		}
		UIManager.uim.SetSizeMedaillonPlayer();
		foreach (GameObject g in pm.players)
		{
			UIManager.uim.MoveMedaillonOnMap(g.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>(), pm.idJourney, g);
		}
		CameraNewControlsScript.ccs.MoveToPathJourney(pm.idJourney);
	}

	/// <summary>
	/// Started by CameraNewControlsScript.MoveToPathJourney when a day starts: after the delay the
	/// board is played and the traveller who moves first has the turn. Online only the master
	/// starts it, and the day starts on every device.
	/// </summary>
	public IEnumerator WaitUntillaunchGame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if (onlineGame)
		{
			photonView.RPC("LancerJournee", PhotonTargets.All);
		}
		else
		{
			LancerJournee();
		}
	}

	[PunRPC]
	void LancerJournee()
	{
		gameLaunched = true;
		CameraNewControlsScript.ccs.ShowMiniMap();
		Debug.Log("Journée " + PlayerManager.pmscript.idJourney + ".");
		DebutDeTour(PlayerManager.pmscript.WhoIsFirst());
		CameraNewControlsScript.ccs.StartIAGame();
	}

	// The turn of that traveller: it becomes the current player.
	void DebutDeTour(GameObject joueur)
	{
		PlayerClass pc = joueur.GetComponent<PlayerClass>();
		UIManager.uim.currentPlayer = joueur;
		pc.abilityUsedThisTurn = false;
		foreach (CardClass c in pc.collection)
		{
			c.isPurchasedThisTurn = false;
		}
		if (onlineGame)
		{
			// Online the device of the player whose turn it is plays it (the neutral traveller's
			// device by its online_id), against the turn timer.
			isMyTurn = pc.id == yourPlayerIdOnNetwork || (pc.isNeutre && pc.online_id == yourPlayerIdOnNetwork);
			if (isMyTurn)
			{
				TimerScript.tm.SetTurnTimer(minuteTimer, secondeTimer);
			}
		}
		else
		{
			isMyTurn = !pc.isIA;
		}
		PlayerManager.pmscript.NouveauTour();
		CameraNewControlsScript.ccs.isInStationEffect = false;
		CameraNewControlsScript.ccs.MoveCameraToStation(pc.stationActuelle);
		UIManager.uim.RefreshPlayersInfos();
		// A local game is kept at each turn; the menu's continue button brings it back.
		if (offlineGame)
		{
			SaveManager.sm.SaveGame();
		}
	}

	/// <summary>
	/// The end of the current traveller's turn (UIManager.MaskActionPanel): when every traveller
	/// stands at the inn that ends the day, the next day starts, or at the last inn the game is
	/// over; otherwise the traveller furthest behind has the turn.
	/// </summary>
	public void FinDeTour()
	{
		if (isGameOver || !UIManager.uim.currentPlayer || !PlayerManager.pmscript.DeplacementFait())
		{
			return;
		}
		PlayerManager pm = PlayerManager.pmscript;
		GameObject relaisArrivee = PlateauManager.pm.FindStationByID(pm.ProchainRelais(relaisDepart.GetComponent<StationClass>().id));
		bool tousAuRelais = true;
		foreach (GameObject g in pm.players)
		{
			if (g.GetComponent<PlayerClass>().stationActuelle != relaisArrivee)
			{
				tousAuRelais = false;
			}
		}
		if (tousAuRelais)
		{
			if (pm.ProchainRelais(relaisArrivee.GetComponent<StationClass>().id) == int.MaxValue)
			{
				FinDePartie();
			}
			else
			{
				NouvelleJournee(relaisArrivee);
			}
			return;
		}
		GameObject suivant = pm.WhoIsFirst();
		DebutDeTour(suivant);
		if (suivant.GetComponent<PlayerClass>().isIA)
		{
			suivant.GetComponent<IAScript>().SeDeplacer();
		}
	}

	// Every traveller is at the inn: the order of arrival is the order of the new day.
	void NouvelleJournee(GameObject relais)
	{
		PlayerManager pm = PlayerManager.pmscript;
		relaisDepart = relais;
		foreach (GameObject g in pm.players)
		{
			PlayerClass pc = g.GetComponent<PlayerClass>();
			pc.ordre = pm.howManyPlayers - pc.ordreRelais + 1;
		}
		pm.idJourney++;
		PlateauManager.pm.SetStationsJourney();
		CameraNewControlsScript.ccs.MoveToPathJourney(pm.idJourney);
	}

	public void FinDePartie()
	{
		isGameOver = true;
		if (offlineGame)
		{
			SaveManager.sm.DeleteSave();
		}
		Debug.Log("Fin de la partie au dernier relais.");
		PlayerManager.pmscript.AttribuerAccomplissements();
		// The end-of-game shares carry the points of this device's player.
		PlayerPrefs.SetInt("ScoreCurrentGame", PlayerManager.pmscript.FindPlayerWithId(yourPlayerIdOnNetwork).GetComponent<PlayerClass>().pointDeVictoire);
		UIManager.uim.OpenLeaderboardAchievement();
	}

	/// <summary>
	/// Puts the card at the bottom of the pile.
	/// </summary>
	public void RemettreCarteEnDessousDeLaPioche(CardClass c, List<CardClass> pioche)
	{
		pioche.Add(c);
	}

	public void MuteAudioStationAmbiance()
	{
		if (UIManager.uim.currentPlayer)
		{
			UIManager.uim.currentPlayer.GetComponent<PlayerClass>().stationActuelle.GetComponent<StationClass>().StopAudioStation();
		}
	}

	public void StartAmbianceGeneraleSound()
	{
		audioManager.transform.Find("Ambiance").GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Online: the decks' order (card ids, top first) goes to the other devices, which draw the
	/// same cards from then on.
	/// </summary>
	public void UpdateCardsDecks()
	{
		photonView.RPC("SetCardsDecks", PhotonTargets.Others, IdsDesCartes(rencontres), IdsDesCartes(sourceschaudes), IdsDesCartes(souvenirs), IdsDesCartes(repas),
			IdsDesCartes(calligraphies), IdsDesCartes(souvenirslegendaires), IdsDesCartes(amulets), IdsDesCartes(cerisier), IdsDesCartes(bathouses));
	}

	static int[] IdsDesCartes(List<CardClass> pioche)
	{
		int[] ids = new int[pioche.Count];
		for (int i = 0; i < pioche.Count; i++)
		{
			ids[i] = pioche[i].id;
		}
		return ids;
	}

	[PunRPC]
	void SetCardsDecks(int[] rencontresIds, int[] sourceschaudesIds, int[] souvenirsIds, int[] repasIds,
		int[] calligraphiesIds, int[] souvenirslegendairesIds, int[] amuletsIds, int[] cerisierIds, int[] bathousesIds)
	{
		RemplirPioche(rencontres, CardClass.Categories.Rencontre, rencontresIds);
		RemplirPioche(sourceschaudes, CardClass.Categories.SourceChaude, sourceschaudesIds);
		RemplirPioche(souvenirs, CardClass.Categories.Echoppe, souvenirsIds);
		RemplirPioche(repas, CardClass.Categories.Relais, repasIds);
		// The Crossroads decks: calligraphies are encounters, legendary souvenirs shop cards,
		// amulets temple cards, cherry trees panorama cards and bathhouses hot-spring cards.
		RemplirPioche(calligraphies, CardClass.Categories.Rencontre, calligraphiesIds);
		RemplirPioche(souvenirslegendaires, CardClass.Categories.Echoppe, souvenirslegendairesIds);
		RemplirPioche(amulets, CardClass.Categories.Temple, amuletsIds);
		RemplirPioche(cerisier, CardClass.Categories.Panorama, cerisierIds);
		RemplirPioche(bathouses, CardClass.Categories.SourceChaude, bathousesIds);
	}

	// The pile becomes the cards of that category with these ids, in this order.
	void RemplirPioche(List<CardClass> pioche, CardClass.Categories categorie, int[] ids)
	{
		pioche.Clear();
		foreach (int id in ids)
		{
			foreach (CardClass c in allcards)
			{
				if (c.categorie == categorie && c.id == id)
				{
					pioche.Add(c);
				}
			}
		}
	}

	[PunRPC]
	void UpdateRepasCards(int[] repasIds)
	{
		List<CardClass> cartes = new List<CardClass>();
		foreach (int id in repasIds)
		{
			foreach (CardClass c in allcards)
			{
				if (c.categorie == CardClass.Categories.Relais && c.id == id)
				{
					cartes.Add(c);
				}
			}
		}
		savedRepas.Clear();
		savedRepas.AddRange(cartes);
	}

	[PunRPC]
	void ResetSavedRepasCards()
	{
		savedRepas.Clear();
	}

	// The device whose player had the turn ended it: the turn passes on here too.
	[PunRPC]
	void SendFinDeTourToPlayers()
	{
		FinDeTour();
	}

	// Online: set once the master has dealt the game.
	bool partieEnLigneDistribuee;

	/// <summary>
	/// Online, on the master once the room is full: the room closes, the decks are shuffled and
	/// sent to the other devices, the order at the first inn is drawn and two travellers are dealt
	/// to each player; every device, this one too, then sets the game up from them.
	/// </summary>
	void DistribuerPartieEnLigne()
	{
		Room room = PhotonNetwork.room;
		if (!PhotonNetwork.isMasterClient || partieEnLigneDistribuee || room.PlayerCount < room.MaxPlayers)
		{
			return;
		}
		partieEnLigneDistribuee = true;
		room.IsOpen = false;

		int joueurs = room.PlayerCount;
		List<int> placement = new List<int>();
		for (int i = 1; i <= (joueurs == 2 ? 3 : joueurs); i++)
		{
			placement.Add(i);
		}
		placement.Shuffle();

		VoyageursEnJeu();
		List<CharacterClass> pioche = new List<CharacterClass>(voyageurs);
		pioche.Shuffle();
		// Each player's first traveller is his alone, and so is the second while the pile lasts:
		// five players without the expansion find eight, and the last seats keep their first.
		string[] distribues = new string[2 * joueurs];
		for (int i = 0; i < joueurs; i++)
		{
			distribues[2 * i] = pioche[i].nom.ToString();
			distribues[2 * i + 1] = pioche[joueurs + i < pioche.Count ? joueurs + i : i].nom.ToString();
		}

		MelangerPioches();
		UpdateCardsDecks();
		photonView.RPC("NouvellePartieEnLigne", PhotonTargets.All, placement.ToArray(), distribues);
	}

	// The decks of a new game, the Crossroads ones with the expansion.
	void MelangerPioches()
	{
		rencontres.Shuffle();
		sourceschaudes.Shuffle();
		souvenirs.Shuffle();
		repas.Shuffle();
		if (PlayerPrefs.GetInt("PlayWithCrossroads") == 1)
		{
			calligraphies.Shuffle();
			souvenirslegendaires.Shuffle();
			amulets.Shuffle();
			cerisier.Shuffle();
			bathouses.Shuffle();
		}
	}

	// Photon: another device joined the room.
	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		if (onlineGame)
		{
			DistribuerPartieEnLigne();
		}
	}

	/// <summary>
	/// Online, on every device: the room's players by their actor number are the travellers 1 to n
	/// (with 2 players the neutral traveller, moved from the master's device, is the 3rd), this
	/// device's player is yourPlayerIdOnNetwork. placement holds the seats in their order at the
	/// first inn (the last placed moves first); voyageursDistribues the two travellers dealt to
	/// each seat, whose own pair this device shows.
	/// </summary>
	[PunRPC]
	void NouvellePartieEnLigne(int[] placement, string[] voyageursDistribues)
	{
		PlayerManager pm = PlayerManager.pmscript;
		joueursDeLaRoom = PhotonNetwork.playerList;
		Array.Sort(joueursDeLaRoom, (a, b) => a.ID.CompareTo(b.ID));
		pm.howManyPlayers = joueursDeLaRoom.Length;
		pm.howManyIAPlayers = 0;
		pm.idJourney = 1;
		yourPlayerIdOnNetwork = Array.IndexOf(joueursDeLaRoom, PhotonNetwork.player) + 1;
		int idMaitre = Array.FindIndex(joueursDeLaRoom, p => p.IsMasterClient) + 1;

		pm.players.Clear();
		for (int i = 1; i <= 5; i++)
		{
			GameObject player = GameObject.Find("Player" + i);
			if (i > placement.Length)
			{
				player.SetActive(false);
				continue;
			}
			PlayerClass pc = player.GetComponent<PlayerClass>();
			pc.id = i;
			pc.isNeutre = i > pm.howManyPlayers;
			pc.isIA = false;
			pc.couleur = pc.isNeutre ? new Color(0, 0, 0) : couleurs[i - 1];
			if (pc.isNeutre)
			{
				pc.online_id = idMaitre;
			}
			pm.players.Add(player);
		}

		VoyageursEnJeu();
		PlateauManager.pm.SetPlateau();
		CameraNewControlsScript.ccs.InitializeCamera();

		relaisDepart = PlateauManager.pm.FindStationByID(0);
		StationClass depart = relaisDepart.GetComponent<StationClass>();
		for (int i = 0; i < placement.Length; i++)
		{
			GameObject player = pm.FindPlayerWithId(placement[i]);
			PlayerClass pc = player.GetComponent<PlayerClass>();
			pc.ordre = i + 1;
			pc.ordreRelais = pm.howManyPlayers - pc.ordre + 1;
			pc.stationActuelle = relaisDepart;
			pc.idStationOccupied = depart.id;
			depart.occupants.Add(player);
			player.transform.position = relaisDepart.transform.position;
			if (pc.isNeutre)
			{
				pc.personnage = voyageurneutre;
				UIManager.uim.SetMeshCharacter(player);
			}
		}
		pm.WhoIsFirst().GetComponent<PlayerClass>().isFirst = true;

		UIManager.uim.SetMedaillonMap();
		UIManager.uim.SetSizeMedaillonPlayer();
		Debug.Log("Nouvelle partie en ligne : " + pm.howManyPlayers + " voyageurs, celui de cet appareil est le " + yourPlayerIdOnNetwork + ".");
		UIManager.uim.sceneChoixPersonnage.SetActive(true);
		int k = 2 * (yourPlayerIdOnNetwork - 1);
		UIManager.uim.SetVoyageurPanel_Online(voyageursDistribues[k], voyageursDistribues[k + 1]);
	}

	/// <summary>
	/// Online, on every device: that player takes that traveller (UIManager.ValiderChoixPersonnage
	/// sends it). Once every traveller is taken the lineup shows and the first day starts.
	/// </summary>
	[PunRPC]
	void ChoisirVoyageurEnLigne(int playerId, string characterName)
	{
		GameObject joueur = PlayerManager.pmscript.FindPlayerWithId(playerId);
		PlayerManager.pmscript.ChoseCharacterPlayer(joueur.GetComponent<PlayerClass>(), characterName);
		UIManager.uim.SetMeshCharacter(joueur);
		if (PlayerManager.pmscript.AllPlayersHaveCharacter())
		{
			UIManager.uim.SetVoyageurIAPanel_New();
			UIManager.uim.LancerPartie();
		}
	}

	// Online: the room's players as they were seated, traveller 1 first.
	PhotonPlayer[] joueursDeLaRoom;

	// Photon: another device left the room (the turn timer ran out on its traveller, or it lost
	// the connection). Its traveller is taken over by the master's device as the neutral traveller
	// is (it only moves from then on), and so is the neutral traveller if that device held it; a
	// turn it was playing goes on there, or passes on if it had moved.
	public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
	{
		if (!gameLaunched || isGameOver)
		{
			return;
		}
		int siege = Array.FindIndex(joueursDeLaRoom, p => p.ID == otherPlayer.ID) + 1;
		int idMaitre = Array.FindIndex(joueursDeLaRoom, p => p.IsMasterClient) + 1;
		bool sonTour = false;
		foreach (GameObject g in PlayerManager.pmscript.players)
		{
			PlayerClass pc = g.GetComponent<PlayerClass>();
			if (pc.id == siege || (pc.isNeutre && pc.online_id == siege))
			{
				pc.isNeutre = true;
				pc.online_id = idMaitre;
				sonTour = sonTour || g == UIManager.uim.currentPlayer;
			}
		}
		if (sonTour && PlayerManager.pmscript.DeplacementFait())
		{
			FinDeTour();
		}
		else if (sonTour)
		{
			DebutDeTour(UIManager.uim.currentPlayer);
		}
	}

	// Photon: the turn timer ran out on this device's traveller, who left the room: back to the menu.
	public override void OnLeftRoom()
	{
		if (isKicked)
		{
			SceneManager.LoadScene("menu");
		}
	}
}
