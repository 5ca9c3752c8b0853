using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The travellers of the game: their seats, the traveller each plays, their moves along the road
/// and who moves next, their coins and the rankings.
/// </summary>
public class PlayerManager : Photon.PunBehaviour
{
	public static PlayerManager pmscript;

	public List<GameObject> players = new List<GameObject>();
	public int howManyPlayers;
	public int howManyIAPlayers;
	public int idJourney = 1;
	public bool isNewTurn;
	public bool skipAnimAI;
	public string[] pseudosplayers = new string[6];
	public List<GameObject> resultats = new List<GameObject>();

	// Seconds a pawn takes to walk to its station.
	const float dureeDeplacement = 1.5f;

	// The current traveller has made its move of this turn.
	bool deplacementFait;

	void Awake()
	{
		pmscript = this;
	}

	/// <summary>
	/// The new turn of the traveller who moves next: it may move once.
	/// </summary>
	public void NouveauTour()
	{
		deplacementFait = false;
	}

	public bool DeplacementFait()
	{
		return deplacementFait;
	}

	public CharacterClass RandomCharacter()
	{
		return GameManager.gm.voyageurs[UnityEngine.Random.Range(0, GameManager.gm.voyageurs.Count)];
	}

	public CharacterClass FindCharacter(CharacterClass.CharacterName n)
	{
		foreach (CharacterClass c in GameManager.gm.allvoyageurs)
		{
			if (c.nom == n)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>
	/// Gives the player the traveller of that name and its starting coins; the traveller leaves the
	/// dealing pool.
	/// </summary>
	public void ChoseCharacterPlayer(PlayerClass pc, string characterName)
	{
		foreach (CharacterClass c in GameManager.gm.allvoyageurs)
		{
			if (c.nom.ToString() == characterName)
			{
				pc.personnage = c;
				pc.piece = c.pieces;
				GameManager.gm.voyageurs.Remove(c);
				Debug.Log(pc.name + " voyage avec " + characterName + " (" + c.pieces + " pièces).");
				return;
			}
		}
	}

	public bool AllPlayersHaveCharacter()
	{
		foreach (GameObject g in players)
		{
			if (!g.GetComponent<PlayerClass>().personnage)
			{
				return false;
			}
		}
		return true;
	}

	public GameObject FindPlayerWithId(int id)
	{
		foreach (GameObject g in players)
		{
			if (g.GetComponent<PlayerClass>().id == id)
			{
				return g;
			}
		}
		return null;
	}

	/// <summary>
	/// Who moves next: the traveller furthest behind on the road. On a shared station the one who
	/// arrived last moves first: at an inn the lowest ordreRelais (the arrival order counted down
	/// from the number of players), elsewhere the one marked isLastArrived.
	/// </summary>
	public GameObject WhoIsFirst()
	{
		GameObject first = null;
		PlayerClass fc = null;
		foreach (GameObject g in players)
		{
			PlayerClass c = g.GetComponent<PlayerClass>();
			if (first == null)
			{
				first = g;
				fc = c;
				continue;
			}
			StationClass s = c.stationActuelle.GetComponent<StationClass>();
			StationClass fs = fc.stationActuelle.GetComponent<StationClass>();
			bool avant = false;
			if (s.id < fs.id)
			{
				avant = true;
			}
			else if (s.id == fs.id)
			{
				if (s.type == StationClass.Stations.Relais)
				{
					avant = c.ordreRelais < fc.ordreRelais;
				}
				else
				{
					avant = c.isLastArrived && !fc.isLastArrived;
				}
			}
			if (avant)
			{
				first = g;
				fc = c;
			}
		}
		return first;
	}

	/// <summary>
	/// The id of the first inn after this station id: a day ends there, and no move goes past it.
	/// </summary>
	public int ProchainRelais(int idStation)
	{
		int prochain = int.MaxValue;
		foreach (GameObject st in PlateauManager.pm.stations)
		{
			StationClass s = st.GetComponent<StationClass>();
			if (s.type == StationClass.Stations.Relais && s.id > idStation && s.id < prochain)
			{
				prochain = s.id;
			}
		}
		return prochain;
	}

	/// <summary>
	/// The current traveller moves to the station if the board allows it: a station ahead, not past
	/// the next inn, with a free slot (or a full one with the Friendship amulet), a coin for a temple
	/// or a shop, and a panorama not yet complete. On true the traveller already stands on the
	/// station (stationActuelle, occupants, isLastArrived, the station ids) and its pawn starts
	/// walking there; its arrival opens the station.
	/// </summary>
	public bool DeplacerJoueurSurStation(GameObject station)
	{
		GameObject joueur = UIManager.uim.currentPlayer;
		if (!joueur || deplacementFait)
		{
			return false;
		}
		PlayerClass pc = joueur.GetComponent<PlayerClass>();
		StationClass cible = station.GetComponent<StationClass>();
		StationClass actuelle = pc.stationActuelle.GetComponent<StationClass>();

		if (cible.id <= actuelle.id || cible.id > ProchainRelais(actuelle.id))
		{
			return false;
		}
		bool avecAmitie = false;
		if (cible.occupants.Count >= cible.emplacements)
		{
			if (!pc.isFriendshipAmuletActivated)
			{
				return false;
			}
			avecAmitie = true;
		}
		if ((cible.type == StationClass.Stations.Temple || cible.type == StationClass.Stations.Echoppe) && pc.piece == 0 && !pc.isNeutre)
		{
			return false;
		}
		if (cible.type == StationClass.Stations.Panorama && PanoramaComplet(pc, cible))
		{
			if (PlayerPrefs.GetInt("PlayWithCrossroads") == 0 && !pc.isNeutre)
			{
				return false;
			}
			if (PlayerPrefs.GetInt("PlayWithCrossroads") == 1 && GameManager.gm.cerisier.Count == 0)
			{
				return false;
			}
		}

		deplacementFait = true;
		if (avecAmitie)
		{
			UIManager.uim.FriendshipAmuletAction(pc);
		}

		UIManager.uim.LeaveMedaillonOnMap(actuelle, idJourney, joueur);
		actuelle.occupants.Remove(joueur);
		pc.idPreviousStationOccupied = actuelle.id;
		pc.targetFromMove = pc.stationActuelle.transform;
		pc.targetToMove = station;

		pc.stationActuelle = station;
		pc.idStationOccupied = cible.id;
		cible.occupants.Add(joueur);
		if (cible.type == StationClass.Stations.Relais)
		{
			// Counted down: the first to arrive gets howManyPlayers, the last of them 1.
			pc.ordreRelais = howManyPlayers - cible.occupants.Count + 1;
			int voyageursArrives = 0;
			foreach (GameObject o in cible.occupants)
			{
				if (!o.GetComponent<PlayerClass>().isNeutre)
				{
					voyageursArrives++;
				}
			}
			pc.isLastArrived = !pc.isNeutre && voyageursArrives == howManyPlayers;
		}
		else
		{
			pc.isLastArrived = cible.occupants.Count >= cible.emplacements;
		}
		UIManager.uim.MoveMedaillonOnMap(cible, idJourney, joueur);

		pc.isMoving = true;
		Debug.Log(joueur.name + " (" + (pc.isNeutre ? "neutre" : pc.personnage.nom.ToString()) + ") va de la station " + actuelle.id + " à la station " + cible.id + " (" + cible.type + ").");
		StartCoroutine(MarcherVersStation(joueur, station));
		UIManager.uim.RefreshPlayersInfos();
		return true;
	}

	bool PanoramaComplet(PlayerClass pc, StationClass s)
	{
		return (s.nom == "Panorama Riziere" && pc.niveauPanoramaRiziere == 3)
			|| (s.nom == "Panorama Montagne" && pc.niveauPanoramaMontagne == 4)
			|| (s.nom == "Panorama Mer" && pc.niveauPanoramaMer == 5);
	}

	// The pawn walks to its station over the frames; on arrival the station opens.
	IEnumerator MarcherVersStation(GameObject joueur, GameObject station)
	{
		PlayerClass pc = joueur.GetComponent<PlayerClass>();
		Vector3 depart = joueur.transform.position;
		Vector3 arrivee = station.transform.position;
		float t = 0f;
		while (t < dureeDeplacement)
		{
			t += Time.deltaTime;
			joueur.transform.position = Vector3.Lerp(depart, arrivee, Mathf.Clamp01(t / dureeDeplacement));
			yield return null;
		}
		joueur.transform.position = arrivee;
		pc.isMoving = false;
		ArriverSurStation(joueur, station.GetComponent<StationClass>());
	}

	/// <summary>
	/// The arrival opens the station's scene through CameraNewControlsScript. The farm and the hot
	/// spring have no scene: the zoom on the building ends the turn (started at once by a tap on the
	/// board, or here for the other moves). The neutral traveller only moves: its turn ends on
	/// arrival.
	/// </summary>
	void ArriverSurStation(GameObject joueur, StationClass s)
	{
		PlayerClass pc = joueur.GetComponent<PlayerClass>();
		CameraNewControlsScript ccs = CameraNewControlsScript.ccs;
		// The annex chosen by this move is used by this arrival only.
		bool annexe = s.annexeCrossroadsChosen;
		s.annexeCrossroadsChosen = false;
		UIManager.uim.RefreshPlayersInfos();
		if (pc.isNeutre)
		{
			UIManager.uim.CloseActionPanel();
			return;
		}
		// Online the station's scene and the turn timer run on the device whose traveller it is;
		// the others take its results and its end of turn from the RPCs that device sends.
		if (GameManager.gm.onlineGame && !GameManager.gm.isMyTurn)
		{
			return;
		}
		if ((PlayerPrefs.GetInt("PlayWithCrossroads") == 1 || annexe) && ArriverCrossroads(pc, s, annexe))
		{
			return;
		}
		switch (s.type)
		{
			case StationClass.Stations.Echoppe:
				ccs.LaunchClassicShop();
				break;
			case StationClass.Stations.Temple:
				ccs.LaunchClassicTemple();
				break;
			case StationClass.Stations.Rencontre:
				ccs.LaunchClassicEncounter();
				break;
			case StationClass.Stations.Relais:
				List<CardClass> repas = s.ExecuterActionStation(joueur);
				ccs.StartCoroutine(ccs.LaunchRelaisTransition());
				UIManager.uim.SetRelaisMenu(repas);
				break;
			case StationClass.Stations.Panorama:
				ccs.StartCoroutine(ccs.LaunchCameraPanoramaTransition(s.nom, NiveauPanorama(pc, s) + 1));
				break;
			case StationClass.Stations.Ferme:
			case StationClass.Stations.SourceChaude:
				s.ExecuterActionStation(joueur);
				if (!ccs.isInStationEffect)
				{
					ccs.isInStationEffect = true;
					ccs.StartCoroutine(ccs.ZoomCameraToBatimentCoroutine());
				}
				break;
		}
	}

	/// <summary>
	/// The Crossroads arrivals: a shop, temple or encounter opens its Crossroads choice scene, whose
	/// buttons lead to the classic effect (CameraNewControlsScript.LaunchClassic*) or the Crossroads
	/// one (LaunchCrossroads*); a panorama already complete, or the panorama's annex, opens the
	/// cherry tree; the hot spring's annex is the bathhouse (one coin, the top bathhouse card) and
	/// the farm's the gaming room (two coins, a throw of the gaming-room die for coins). False when
	/// the station keeps its classic effect.
	/// </summary>
	bool ArriverCrossroads(PlayerClass pc, StationClass s, bool annexe)
	{
		CameraNewControlsScript ccs = CameraNewControlsScript.ccs;
		switch (s.type)
		{
			case StationClass.Stations.Echoppe:
				ccs.StartCoroutine(ccs.LaunchShopCrossroadsTransition());
				return true;
			case StationClass.Stations.Temple:
				ccs.StartCoroutine(ccs.LaunchTempleCrossroadsTransition());
				return true;
			case StationClass.Stations.Rencontre:
				ccs.StartCoroutine(ccs.LaunchEncounterCrossroadsTransition());
				return true;
			case StationClass.Stations.Panorama:
				if (!annexe && !PanoramaComplet(pc, s))
				{
					return false;
				}
				ccs.StartCoroutine(ccs.LaunchCameraPanoramaTransition("Cerisier", 1));
				return true;
			case StationClass.Stations.SourceChaude:
			case StationClass.Stations.Ferme:
				if (!annexe)
				{
					return false;
				}
				if (s.type == StationClass.Stations.SourceChaude)
				{
					AddCoins(pc, -1);
					CardClass bathouse = GameManager.gm.bathouses[0];
					GameManager.gm.bathouses.RemoveAt(0);
					AddCardToCollection(pc, bathouse);
				}
				else
				{
					AddCoins(pc, -2);
					int[] de = GameManager.gm.gamingRoomDice;
					int gain = de[UnityEngine.Random.Range(0, de.Length)];
					if (gain > 0)
					{
						AddCoins(pc, gain);
					}
				}
				if (!ccs.isInStationEffect)
				{
					ccs.isInStationEffect = true;
					ccs.StartCoroutine(ccs.ZoomCameraToBatimentCoroutine());
				}
				return true;
		}
		return false;
	}

	int NiveauPanorama(PlayerClass pc, StationClass s)
	{
		switch (s.nom)
		{
			case "Panorama Riziere":
				return pc.niveauPanoramaRiziere;
			case "Panorama Montagne":
				return pc.niveauPanoramaMontagne;
			case "Panorama Mer":
				return pc.niveauPanoramaMer;
		}
		return 0;
	}

	public void AddCoins(PlayerClass p, int n)
	{
		p.piece += n;
		UIManager.uim.CreateCoinNotification(p, n);
		UIManager.uim.RefreshPlayersInfos();
	}

	public void AddNonCollectionPoints(PlayerClass p, int n)
	{
		p.pointDeVictoireNonCollection += n;
		CalculerPointsDeVictoire(p);
		UIManager.uim.RefreshPlayersInfos();
	}

	/// <summary>
	/// A gift to the temple from the player's purse: one point a coin.
	/// </summary>
	public void AddCoinsToTemple(PlayerClass p, int n)
	{
		p.piece -= n;
		OffrirAuTemple(p, n);
	}

	/// <summary>
	/// The card joins the collection, which scores it.
	/// </summary>
	public void AddCardToCollection(PlayerClass p, CardClass c)
	{
		p.collection.Add(c);
		// An amulet is not used in the turn it was bought (UIManager.UtiliserAmulette).
		c.isPurchasedThisTurn = true;
		CalculerPointsDeVictoire(p);
		UIManager.uim.CreateCardNotification(p, c);
		UIManager.uim.RefreshPlayersInfos();
	}

	/// <summary>
	/// The player's souvenirs of set setIndex (from 1): the n-th souvenir of a family, in the order
	/// of the collection, belongs to set n, so a set holds one card of a family at most.
	/// </summary>
	public List<CardClass> FindASouvenirSet(PlayerClass p, int setIndex)
	{
		List<CardClass> set = new List<CardClass>();
		Dictionary<CardClass.Familles, int> parFamille = new Dictionary<CardClass.Familles, int>();
		foreach (CardClass c in p.collection)
		{
			if (EstUnSouvenir(c))
			{
				int n;
				parFamille.TryGetValue(c.famille, out n);
				parFamille[c.famille] = n + 1;
				if (n + 1 == setIndex)
				{
					set.Add(c);
				}
			}
		}
		return set;
	}

	/// <summary>
	/// Counts each player's encounters, souvenirs, hot springs and meal coins from the collection.
	/// </summary>
	public void RefreshHowManyCardTypeForPlayers()
	{
		foreach (GameObject g in players)
		{
			PlayerClass p = g.GetComponent<PlayerClass>();
			p.howmanyRencontres = 0;
			p.howmanySouvenirs = 0;
			p.howmanySourcesChaudes = 0;
			p.howmanyCoinRepas = 0;
			foreach (CardClass c in p.collection)
			{
				switch (c.categorie)
				{
					case CardClass.Categories.Rencontre:
						p.howmanyRencontres++;
						break;
					case CardClass.Categories.Echoppe:
						p.howmanySouvenirs++;
						break;
					case CardClass.Categories.SourceChaude:
						p.howmanySourcesChaudes++;
						break;
					case CardClass.Categories.Relais:
						p.howmanyCoinRepas += c.cout;
						break;
				}
			}
		}
	}

	// The players, best first by the value; equal values keep the seat order.
	List<GameObject> Classement(Func<PlayerClass, int> valeur)
	{
		List<GameObject> classement = new List<GameObject>(players);
		classement.Sort((a, b) =>
		{
			int comparaison = valeur(b.GetComponent<PlayerClass>()).CompareTo(valeur(a.GetComponent<PlayerClass>()));
			return comparaison != 0 ? comparaison : players.IndexOf(a).CompareTo(players.IndexOf(b));
		});
		return classement;
	}

	public List<GameObject> ClassementPointsDeVictoire()
	{
		return Classement(p => p.pointDeVictoire);
	}

	public List<GameObject> ClassementTemple()
	{
		return Classement(p => p.offrandeTemple);
	}

	public List<GameObject> ClassementRiziere()
	{
		return Classement(p => p.niveauPanoramaRiziere);
	}

	public List<GameObject> ClassementMontagne()
	{
		return Classement(p => p.niveauPanoramaMontagne);
	}

	public List<GameObject> ClassementMer()
	{
		return Classement(p => p.niveauPanoramaMer);
	}

	public List<GameObject> ClassementRencontre()
	{
		return Classement(p => p.howmanyRencontres);
	}

	public List<GameObject> ClassementShop()
	{
		return Classement(p => p.howmanySouvenirs);
	}

	public List<GameObject> ClassementSourceChaude()
	{
		return Classement(p => p.howmanySourcesChaudes);
	}

	public List<GameObject> ClassementRelais()
	{
		return Classement(p => p.howmanyCoinRepas);
	}

	// A family souvenir of the shops (a Shokunin's gift included); it scores by set.
	static bool EstUnSouvenir(CardClass c)
	{
		return c.categorie == CardClass.Categories.Echoppe && c.famille != CardClass.Familles.None && !c.isLegendary;
	}

	/// <summary>
	/// The player's score: the cards of the collection (the souvenirs by set: 1, 3, 5 and 7 for the
	/// 1st to 4th card of a set; a meal 6; a Samurai 3; an achievement 3; a hot spring and the other
	/// cards their own points) and the points won outside it. The family counts follow.
	/// </summary>
	public void CalculerPointsDeVictoire(PlayerClass p)
	{
		int points = 0;
		for (int i = 1; ; i++)
		{
			int n = FindASouvenirSet(p, i).Count;
			if (n == 0)
			{
				break;
			}
			points += n * n;
		}
		p.ind_accessoire = 0;
		p.ind_culture = 0;
		p.ind_nourriture = 0;
		p.ind_vetement = 0;
		foreach (CardClass c in p.collection)
		{
			if (EstUnSouvenir(c))
			{
				switch (c.famille)
				{
					case CardClass.Familles.Accessoire:
						p.ind_accessoire++;
						break;
					case CardClass.Familles.Culture:
						p.ind_culture++;
						break;
					case CardClass.Familles.Nourriture:
						p.ind_nourriture++;
						break;
					case CardClass.Familles.Vetement:
						p.ind_vetement++;
						break;
				}
			}
			else
			{
				points += PointsDeLaCarte(c);
			}
		}
		p.pointDeVictoire = points + p.pointDeVictoireNonCollection;
	}

	public static int PointsDeLaCarte(CardClass c)
	{
		switch (c.categorie)
		{
			case CardClass.Categories.Relais:
				return 6;
			case CardClass.Categories.Accomplissement:
				return 3;
			case CardClass.Categories.Rencontre:
				return c.rencontreNom == CardClass.Rencontres.Samurai ? 3 : 0;
		}
		return c.pointDeVictoire;
	}

	// Coins given to the temple, one point each; the Miko's coin comes from the bank.
	void OffrirAuTemple(PlayerClass p, int n)
	{
		p.offrandeTemple += n;
		p.pointDeVictoireNonCollection += n;
		CalculerPointsDeVictoire(p);
		UIManager.uim.CreateTempleNotification(p, n);
		UIManager.uim.RefreshPlayersInfos();
	}

	/// <summary>
	/// The encounter card joins the collection and gives its gain: Annaibito the next part of its
	/// panorama, Shokunin the souvenir on top of the pile (its shokuninItem), Samurai its points
	/// (as a card), Kuge 3 coins, Miko a coin from the bank to the temple.
	/// </summary>
	public void AppliquerRencontre(PlayerClass p, CardClass c)
	{
		AddCardToCollection(p, c);
		switch (c.rencontreNom)
		{
			case CardClass.Rencontres.Annaibito:
				AjouterPartiePanorama(p, c.panorama.ToString());
				break;
			case CardClass.Rencontres.Shokunin:
				c.shokuninItem = GameManager.gm.souvenirs[0];
				GameManager.gm.souvenirs.RemoveAt(0);
				AddCardToCollection(p, c.shokuninItem);
				break;
			case CardClass.Rencontres.Kuge:
				AddCoins(p, 3);
				break;
			case CardClass.Rencontres.Miko:
				OffrirAuTemple(p, 1);
				break;
		}
	}

	public static int NiveauMaxPanorama(string panorama)
	{
		switch (panorama)
		{
			case "Riziere":
				return 3;
			case "Montagne":
				return 4;
			case "Mer":
				return 5;
		}
		return 0;
	}

	public static int NiveauDuPanorama(PlayerClass p, string panorama)
	{
		switch (panorama)
		{
			case "Riziere":
				return p.niveauPanoramaRiziere;
			case "Montagne":
				return p.niveauPanoramaMontagne;
			case "Mer":
				return p.niveauPanoramaMer;
		}
		return 0;
	}

	/// <summary>
	/// The next part of the panorama ("Riziere", "Montagne", "Mer"), worth its number; the first
	/// traveller to complete a panorama gets 3 more. A complete panorama gives nothing. Returns
	/// the player's level.
	/// </summary>
	public int AjouterPartiePanorama(PlayerClass p, string panorama)
	{
		int niveau = NiveauDuPanorama(p, panorama);
		int niveauMax = NiveauMaxPanorama(panorama);
		if (niveau >= niveauMax)
		{
			return niveau;
		}
		niveau++;
		switch (panorama)
		{
			case "Riziere":
				p.niveauPanoramaRiziere = niveau;
				break;
			case "Montagne":
				p.niveauPanoramaMontagne = niveau;
				break;
			case "Mer":
				p.niveauPanoramaMer = niveau;
				break;
		}
		int points = niveau;
		if (niveau == niveauMax)
		{
			bool premier = true;
			foreach (GameObject g in players)
			{
				PlayerClass autre = g.GetComponent<PlayerClass>();
				// Levels only rise: another traveller at the top completed it first.
				if (autre != p && NiveauDuPanorama(autre, panorama) == niveauMax)
				{
					premier = false;
				}
			}
			if (premier)
			{
				points += 3;
			}
		}
		AddNonCollectionPoints(p, points);
		return niveau;
	}

	/// <summary>
	/// The end of the journey: the temple's donors get 10, 7 and 4 by rank and 2 for the others;
	/// the most meal coins, souvenirs, encounters and hot springs get 3 each. Equal players share
	/// a rank.
	/// </summary>
	public void AttribuerAccomplissements()
	{
		RefreshHowManyCardTypeForPlayers();
		int[] pointsTemple = { 10, 7, 4 };
		foreach (GameObject g in players)
		{
			PlayerClass p = g.GetComponent<PlayerClass>();
			if (p.isNeutre || p.offrandeTemple == 0)
			{
				continue;
			}
			int rang = 0;
			foreach (GameObject autre in players)
			{
				PlayerClass a = autre.GetComponent<PlayerClass>();
				if (!a.isNeutre && a.offrandeTemple > p.offrandeTemple)
				{
					rang++;
				}
			}
			p.pointDeVictoireNonCollection += rang < pointsTemple.Length ? pointsTemple[rang] : 2;
		}
		AttribuerAccomplissement(p => p.howmanyCoinRepas);
		AttribuerAccomplissement(p => p.howmanySouvenirs);
		AttribuerAccomplissement(p => p.howmanyRencontres);
		AttribuerAccomplissement(p => p.howmanySourcesChaudes);
		foreach (GameObject g in players)
		{
			CalculerPointsDeVictoire(g.GetComponent<PlayerClass>());
		}
		UIManager.uim.RefreshPlayersInfos();
	}

	void AttribuerAccomplissement(Func<PlayerClass, int> valeur)
	{
		int meilleur = 0;
		foreach (GameObject g in players)
		{
			PlayerClass p = g.GetComponent<PlayerClass>();
			if (!p.isNeutre && valeur(p) > meilleur)
			{
				meilleur = valeur(p);
			}
		}
		foreach (GameObject g in players)
		{
			PlayerClass p = g.GetComponent<PlayerClass>();
			if (!p.isNeutre && meilleur > 0 && valeur(p) == meilleur)
			{
				p.pointDeVictoireNonCollection += 3;
			}
		}
	}

	[PunRPC]
	void ForcedSetPlayerCoins(int playerId, int coins)
	{
		FindPlayerWithId(playerId).GetComponent<PlayerClass>().piece = coins;
	}

	// The device whose player has the turn moved it: the move is replayed here.
	[PunRPC]
	void DeplacerJoueurSurStation_Online(int stationId)
	{
		DeplacerJoueurSurStation(PlateauManager.pm.FindStationByID(stationId));
	}
}
