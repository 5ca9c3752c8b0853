using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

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
			throw new NotImplementedException("Starting an online game comes with issue 9 (online play).");
		}
		if (PlayerPrefs.GetInt("isLoadingResumeGame") == 1)
		{
			throw new NotImplementedException("Resuming a saved game comes with issue 7 (saves).");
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

		voyageurs.Clear();
		voyageurs.AddRange(allvoyageurs);
		rencontres.Shuffle();
		sourceschaudes.Shuffle();
		souvenirs.Shuffle();
		repas.Shuffle();

		PlateauManager.pm.SetPlateau();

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

	/// <summary>
	/// Started by CameraNewControlsScript.MoveToPathJourney when a day starts: after the delay the
	/// board is played and the traveller who moves first has the turn.
	/// </summary>
	public IEnumerator WaitUntillaunchGame(float delay)
	{
		yield return new WaitForSeconds(delay);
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
		isMyTurn = !pc.isIA;
		PlayerManager.pmscript.NouveauTour();
		CameraNewControlsScript.ccs.isInStationEffect = false;
		CameraNewControlsScript.ccs.MoveCameraToStation(pc.stationActuelle);
		UIManager.uim.RefreshPlayersInfos();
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
		Debug.Log("Fin de la partie au dernier relais.");
		PlayerManager.pmscript.AttribuerAccomplissements();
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

	public void UpdateCardsDecks()
	{
		throw new NotImplementedException("Sending the decks to the other devices comes with issue 9 (online play).");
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

	[PunRPC]
	void SendFinDeTourToPlayers()
	{
		throw new NotImplementedException("The end of turn sent by another device comes with issue 9 (online RPC receivers).");
	}
}
