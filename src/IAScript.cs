using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The computer player on a player object. Its traveller gives it profiles: the two ways of
/// scoring it goes for first (souvenirs, panoramas, temple, encounters, hot springs), how it
/// spends its coins, and how it collects souvenirs. On its turn it chooses a station ahead by
/// these profiles, moves there as a player does, makes at the station the choices a player
/// makes by taps (with Crossroads in the station's choice scene too), and leaves, which passes
/// the turn on.
/// </summary>
public class IAScript : MonoBehaviour
{
	public enum Voyageur
	{
		Chuubei,
		Hiroshige,
		Kinko,
		Kita,
		Miyataka,
		Sasayakko,
		Satsuki,
		Umegae,
		Yoshiyasu,
		ZenEmon
	}

	public enum IAProfil
	{
		Souvenirs,
		Panoramas,
		Temple,
		Rencontres,
		SourcesChaudes
	}

	public enum IAEconomie
	{
		Econome,
		Depensier
	}

	public Voyageur voyageur;
	public IAProfil primaryProfil;
	public IAProfil secondaryProfil;
	public IAEconomie economyProfil;
	// The weight of each souvenir family when the traveller chooses at a shop (its favourite
	// family counts double), and of the points a souvenir adds to its set.
	public int indiceCollectionAccessoire;
	public int indiceCollectionComplete;
	public int indiceCollectionCulture;
	public int indiceCollectionNourriture;
	public int indiceCollectionVetement;

	// By traveller, in the order of Voyageur: its profiles follow its power (Chuubei meets someone
	// at every inn, Hiroshige's panoramas, Kinko's and Satsuki's meals, Kita's encounters,
	// Miyataka's temple, Sasayakko's and ZenEmon's shops, Umegae's encounters), and a favourite
	// family.
	static readonly IAProfil[] primaires = { IAProfil.Rencontres, IAProfil.Panoramas, IAProfil.Souvenirs, IAProfil.Rencontres, IAProfil.Temple,
		IAProfil.Souvenirs, IAProfil.SourcesChaudes, IAProfil.Rencontres, IAProfil.Temple, IAProfil.Souvenirs };
	static readonly IAProfil[] secondaires = { IAProfil.SourcesChaudes, IAProfil.Rencontres, IAProfil.Temple, IAProfil.Panoramas, IAProfil.SourcesChaudes,
		IAProfil.Rencontres, IAProfil.Panoramas, IAProfil.Souvenirs, IAProfil.Rencontres, IAProfil.Panoramas };
	static readonly IAEconomie[] economies = { IAEconomie.Econome, IAEconomie.Econome, IAEconomie.Depensier, IAEconomie.Econome, IAEconomie.Econome,
		IAEconomie.Depensier, IAEconomie.Econome, IAEconomie.Depensier, IAEconomie.Econome, IAEconomie.Depensier };
	static readonly CardClass.Familles[] famillesPreferees = { CardClass.Familles.Nourriture, CardClass.Familles.Culture, CardClass.Familles.Nourriture,
		CardClass.Familles.Culture, CardClass.Familles.Accessoire, CardClass.Familles.Vetement, CardClass.Familles.Vetement,
		CardClass.Familles.Accessoire, CardClass.Familles.Accessoire, CardClass.Familles.Culture };

	// Seconds the traveller takes to choose and between two taps, unless PlayerManager.skipAnimAI.
	const float pauseReflexion = 1f;
	const float pauseGeste = 0.5f;

	/// <summary>
	/// Called while the travellers are dealt to the computer players, with the object name of the
	/// traveller this player gets.
	/// </summary>
	public void DeterminerProfils(string characterObjectName)
	{
		voyageur = (Voyageur)Enum.Parse(typeof(Voyageur), characterObjectName.Replace(" ", ""));
		int v = (int)voyageur;
		primaryProfil = primaires[v];
		secondaryProfil = secondaires[v];
		economyProfil = economies[v];
		indiceCollectionAccessoire = famillesPreferees[v] == CardClass.Familles.Accessoire ? 2 : 1;
		indiceCollectionCulture = famillesPreferees[v] == CardClass.Familles.Culture ? 2 : 1;
		indiceCollectionNourriture = famillesPreferees[v] == CardClass.Familles.Nourriture ? 2 : 1;
		indiceCollectionVetement = famillesPreferees[v] == CardClass.Familles.Vetement ? 2 : 1;
		indiceCollectionComplete = primaryProfil == IAProfil.Souvenirs || secondaryProfil == IAProfil.Souvenirs ? 2 : 1;
	}

	/// <summary>
	/// The computer player's turn: it chooses a station and moves there, plays the station and
	/// leaves it.
	/// </summary>
	public void SeDeplacer()
	{
		StartCoroutine(JouerLeTour());
	}

	IEnumerator JouerLeTour()
	{
		PlayerClass pc = GetComponent<PlayerClass>();
		yield return Pause(pauseReflexion);
		if (!ChoisirEtDeplacer(pc) || pc.isNeutre)
		{
			// The neutral traveller only moves: its arrival ends its turn.
			yield break;
		}
		while (pc.isMoving)
		{
			yield return null;
		}
		StationClass s = pc.stationActuelle.GetComponent<StationClass>();
		if (s.type == StationClass.Stations.Ferme || s.type == StationClass.Stations.SourceChaude)
		{
			// No scene (the bathhouse and the gaming room neither): the zoom on the building ends
			// the turn.
			yield break;
		}
		// The station's scenes follow one another (with Crossroads its choice scene first, then
		// the one chosen); each is played once its camera is on, and the turn is over when the
		// board camera is back.
		CameraNewControlsScript ccs = CameraNewControlsScript.ccs;
		Camera plateau = ccs.GetComponent<Camera>();
		while (plateau.enabled)
		{
			yield return null;
		}
		bool carrefourEssaye = false;
		while (true)
		{
			GameObject vue;
			while (!(vue = SceneOuverte(ccs)))
			{
				if (plateau.enabled)
				{
					yield break;
				}
				yield return null;
			}
			yield return Pause(pauseReflexion);
			if (vue == ccs.cameraShopCrossroads)
			{
				// The legendary shop once a visit, for a collector or a spender who can pay one.
				bool legendaire = !carrefourEssaye && (economyProfil == IAEconomie.Depensier || primaryProfil == IAProfil.Souvenirs || secondaryProfil == IAProfil.Souvenirs)
					&& GameManager.gm.souvenirslegendaires.Exists(c => c.cout <= pc.piece);
				carrefourEssaye |= legendaire;
				if (legendaire)
				{
					ccs.LaunchCrossroadsShop();
				}
				else
				{
					ccs.LaunchClassicShop();
				}
			}
			else if (vue == ccs.cameraLegendaryShop)
			{
				yield return AcheterSouvenirLegendaire(pc);
			}
			else if (vue == ccs.cameraTempleCrossroads)
			{
				// The amulets are used from the active player's panel, which a computer player
				// never has (UIManager.WhoIsActivePlayer): it gives to the temple.
				ccs.LaunchClassicTemple();
			}
			else if (vue == ccs.cameraAmulets)
			{
				// Miyataka's power opens the amulets after the temple: she buys none and goes
				// back to the temple's choice.
				ccs.QuitCrossroadsTemple();
			}
			else if (vue == ccs.cameraRencontreCrossroads)
			{
				// A calligraphy counts as an encounter: one for a coin, once a visit, for an
				// encounter profile.
				bool calligraphie = !carrefourEssaye && (primaryProfil == IAProfil.Rencontres || secondaryProfil == IAProfil.Rencontres)
					&& pc.piece >= 1 && GameManager.gm.calligraphies.Count > 0;
				carrefourEssaye |= calligraphie;
				if (calligraphie)
				{
					ccs.LaunchCrossroadsEncounter();
				}
				else
				{
					ccs.LaunchClassicEncounter();
				}
			}
			else if (vue == ccs.cameraCalligraphy)
			{
				if (pc.piece >= 1 && GameManager.gm.calligraphies.Count > 0)
				{
					UIManager.uim.SelectCalligraphy(GameManager.gm.calligraphies[0].callygraphy.ToString());
					yield return Pause(pauseGeste);
					UIManager.uim.BuyCalligraphy();
				}
				else
				{
					ccs.QuitCrossroadsEncounter();
				}
			}
			else if (vue == ccs.cameraEchoppe)
			{
				yield return AcheterSouvenirs(pc);
				UIManager.uim.QuitEchoppe(null);
			}
			else if (vue == ccs.cameraTemple)
			{
				yield return DonnerAuTemple(pc);
				UIManager.uim.QuitTemple(null);
			}
			else if (vue == ccs.cameraRelais)
			{
				yield return PrendreUnRepas(pc);
				UIManager.uim.QuitRelais(null);
				yield return Pause(pauseGeste);
				UIManager.uim.QuitRelais(null);
			}
			else if (vue == ccs.cameraRencontre)
			{
				UIManager.uim.QuitRencontre(null);
			}
			else if (vue == ccs.cameraPanoramas)
			{
				// A panorama's next part, or the cherry tree on a complete one.
				ccs.HidePanorama(ccs.scenePanoramas.transform.Find("Canvas/Panel/Boutons/Quitter").gameObject);
			}
			// The scene is left when its camera goes off.
			while (vue.GetComponent<Camera>().enabled)
			{
				yield return null;
			}
		}
	}

	// The camera of the station scene open now, if one is: the scene is shown and its camera on.
	static GameObject SceneOuverte(CameraNewControlsScript ccs)
	{
		GameObject[] scenes = { ccs.sceneShopCrossroads, ccs.sceneLegendaryShop, ccs.sceneTempleCrossroads, ccs.sceneAmulets, ccs.sceneRencontreCrossroads, ccs.sceneCalligraphy,
			ccs.sceneShop, ccs.sceneTemple, ccs.sceneRelais, ccs.sceneRencontre, ccs.scenePanoramas };
		GameObject[] cameras = { ccs.cameraShopCrossroads, ccs.cameraLegendaryShop, ccs.cameraTempleCrossroads, ccs.cameraAmulets, ccs.cameraRencontreCrossroads, ccs.cameraCalligraphy,
			ccs.cameraEchoppe, ccs.cameraTemple, ccs.cameraRelais, ccs.cameraRencontre, ccs.cameraPanoramas };
		for (int i = 0; i < scenes.Length; i++)
		{
			if (scenes[i].activeSelf && cameras[i].GetComponent<Camera>().enabled)
			{
				return cameras[i];
			}
		}
		return null;
	}

	/// <summary>
	/// In the legendary shop the souvenir with the most points it can pay is selected, then
	/// bought; if there is none it goes back to the shop's choice.
	/// </summary>
	IEnumerator AcheterSouvenirLegendaire(PlayerClass pc)
	{
		CardClass choix = null;
		foreach (CardClass c in GameManager.gm.souvenirslegendaires)
		{
			if (c.cout <= pc.piece && (!choix || c.pointDeVictoire > choix.pointDeVictoire))
			{
				choix = c;
			}
		}
		if (!choix)
		{
			CameraNewControlsScript.ccs.QuitCrossroadsShop();
			yield break;
		}
		UIManager.uim.SelectLegendaryItem(choix.nom);
		yield return Pause(pauseGeste);
		UIManager.uim.BuyLegendaryItem();
	}

	object Pause(float secondes)
	{
		if (PlayerManager.pmscript.skipAnimAI)
		{
			return null;
		}
		return new WaitForSeconds(secondes);
	}

	/// <summary>
	/// The stations ahead up to the next inn, best first, are offered to
	/// PlayerManager.DeplacerJoueurSurStation, which takes the first the rules allow.
	/// </summary>
	bool ChoisirEtDeplacer(PlayerClass pc)
	{
		int depart = pc.stationActuelle.GetComponent<StationClass>().id;
		int relais = PlayerManager.pmscript.ProchainRelais(depart);
		List<StationClass> stations = new List<StationClass>();
		foreach (GameObject g in PlateauManager.pm.stations)
		{
			StationClass s = g.GetComponent<StationClass>();
			if (s.id > depart && s.id <= relais)
			{
				stations.Add(s);
			}
		}
		stations.Sort((a, b) =>
		{
			int c = ValeurStation(pc, b, depart).CompareTo(ValeurStation(pc, a, depart));
			return c != 0 ? c : a.id.CompareTo(b.id);
		});
		foreach (StationClass s in stations)
		{
			if (PrendLeBain(pc, s))
			{
				// The bathhouse, as the tap on the hot spring's boat chooses it.
				s.annexeCrossroadsChosen = true;
				CameraNewControlsScript.ccs.ConfirmCrossroadsAnnexeChoice(pc, s);
				if (pc.stationActuelle == s.gameObject)
				{
					return true;
				}
				s.annexeCrossroadsChosen = false;
			}
			else if (PlayerManager.pmscript.DeplacerJoueurSurStation(s.gameObject))
			{
				return true;
			}
		}
		return false;
	}

	// With Crossroads, a hot-spring profile takes the bathhouse (a coin for its card) while it
	// keeps a coin after it.
	bool PrendLeBain(PlayerClass pc, StationClass s)
	{
		return s.type == StationClass.Stations.SourceChaude && PlayerPrefs.GetInt("PlayWithCrossroads") == 1 && !pc.isNeutre
			&& (primaryProfil == IAProfil.SourcesChaudes || secondaryProfil == IAProfil.SourcesChaudes) && pc.piece >= 2 && GameManager.gm.bathouses.Count > 0;
	}

	// What a stop is worth to this traveller: what the station gives, more for its profiles and
	// economy, less a point for each station it passes by (a stop the others may take). The
	// neutral traveller takes the nearest.
	float ValeurStation(PlayerClass pc, StationClass s, int depart)
	{
		float passees = s.id - depart - 1;
		if (pc.isNeutre)
		{
			return -passees;
		}
		// Miyataka's power opens the amulets after the temple, and she comes back to give again
		// (CameraNewControlsScript.HideTemple, QuitCrossroadsTemple): she stops there with two coins.
		if (pc.personnage.nom == CharacterClass.CharacterName.Miyataka && s.type == StationClass.Stations.Temple && pc.piece < 2)
		{
			return float.MinValue;
		}
		float valeur = 0f;
		switch (s.type)
		{
			case StationClass.Stations.Echoppe:
			case StationClass.Stations.Rencontre:
			case StationClass.Stations.SourceChaude:
				valeur = 2f;
				break;
			case StationClass.Stations.Temple:
				valeur = 1f;
				break;
			case StationClass.Stations.Panorama:
				// The next part is worth its number.
				valeur = PlayerManager.NiveauDuPanorama(pc, s.nom.Replace("Panorama ", "")) + 1;
				break;
			case StationClass.Stations.Ferme:
				valeur = pc.piece < 3 ? 3f : 1f;
				break;
		}
		if (s.type != StationClass.Stations.Relais)
		{
			if (s.type == StationDuProfil(primaryProfil))
			{
				valeur += 3f;
			}
			else if (s.type == StationDuProfil(secondaryProfil))
			{
				valeur += 1.5f;
			}
		}
		if ((economyProfil == IAEconomie.Depensier && s.type == StationClass.Stations.Echoppe) || (economyProfil == IAEconomie.Econome && s.type == StationClass.Stations.Ferme))
		{
			valeur += 1f;
		}
		return valeur - passees;
	}

	static StationClass.Stations StationDuProfil(IAProfil p)
	{
		switch (p)
		{
			case IAProfil.Souvenirs:
				return StationClass.Stations.Echoppe;
			case IAProfil.Panoramas:
				return StationClass.Stations.Panorama;
			case IAProfil.Temple:
				return StationClass.Stations.Temple;
			case IAProfil.Rencontres:
				return StationClass.Stations.Rencontre;
		}
		return StationClass.Stations.SourceChaude;
	}

	/// <summary>
	/// At the shop the souvenirs are tapped twice (selected, then bought), the most wanted first:
	/// a spender buys every souvenir that adds points while the game lets it pay; a thrifty one
	/// only those that score at least their price.
	/// </summary>
	IEnumerator AcheterSouvenirs(PlayerClass pc)
	{
		Transform etablit = UIManager.uim.sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit");
		List<Transform> essayes = new List<Transform>();
		while (true)
		{
			Transform choix = null;
			int meilleur = 0;
			for (int i = 1; i <= 3; i++)
			{
				Transform spot = etablit.Find("Souvenir" + i);
				CardClass c = spot.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed;
				if (essayes.Contains(spot) || !GameManager.gm.selectedCards.Contains(c))
				{
					continue;
				}
				int points = PointsDuSouvenir(pc, c);
				int valeur = indiceCollectionComplete * points + IndiceFamille(c.famille);
				if ((economyProfil == IAEconomie.Depensier || points >= c.cout) && valeur > meilleur)
				{
					meilleur = valeur;
					choix = spot;
				}
			}
			if (!choix)
			{
				yield break;
			}
			essayes.Add(choix);
			GameObject objet = choix.Find("Objet").gameObject;
			UIManager.uim.SelectEchoppeItem(objet);
			yield return Pause(pauseGeste);
			UIManager.uim.SelectEchoppeItem(objet);
			yield return Pause(pauseGeste);
		}
	}

	// The points the souvenir adds: it joins the first set without its family, where the 1st to
	// 4th card score 1, 3, 5 and 7.
	static int PointsDuSouvenir(PlayerClass pc, CardClass c)
	{
		for (int n = 1; ; n++)
		{
			List<CardClass> set = PlayerManager.pmscript.FindASouvenirSet(pc, n);
			if (!set.Exists(carte => carte.famille == c.famille))
			{
				return 2 * set.Count + 1;
			}
		}
	}

	int IndiceFamille(CardClass.Familles f)
	{
		switch (f)
		{
			case CardClass.Familles.Accessoire:
				return indiceCollectionAccessoire;
			case CardClass.Familles.Culture:
				return indiceCollectionCulture;
			case CardClass.Familles.Nourriture:
				return indiceCollectionNourriture;
			case CardClass.Familles.Vetement:
				return indiceCollectionVetement;
		}
		return 0;
	}

	/// <summary>
	/// At the temple the coins in front are tapped one after another, as the tap on a coin does:
	/// all it may (three at most) for a temple profile, two for a spender, one otherwise.
	/// </summary>
	IEnumerator DonnerAuTemple(PlayerClass pc)
	{
		int dons = primaryProfil == IAProfil.Temple || secondaryProfil == IAProfil.Temple ? 3 : economyProfil == IAEconomie.Depensier ? 2 : 1;
		dons = Math.Min(dons, Math.Min(pc.piece, 3));
		if (pc.personnage.nom == CharacterClass.CharacterName.Miyataka && !pc.abilityUsedThisTurn)
		{
			// A coin for her second gift, after the amulets.
			dons = Math.Min(dons, pc.piece - 1);
		}
		for (int i = 1; i <= dons; i++)
		{
			GameObject coin = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin" + i);
			// A coin can be tapped once it has come to the front.
			while (!coin.GetComponent<SphereCollider>().enabled)
			{
				yield return null;
			}
			CameraNewControlsScript.ccs.StartCoroutine(UIManager.uim.LaunchPieceToTemple(coin));
			PlayerManager.pmscript.AddCoinsToTemple(pc, 1);
			UIManager.uim.SetTempleScore(PlayerManager.pmscript.ClassementTemple());
			coin.GetComponent<RandomSoundScript>().PlaySound();
			yield return Pause(pauseGeste);
		}
	}

	/// <summary>
	/// At the inn a meal on the table not yet eaten in the game, and within its purse, is tapped
	/// twice (selected, then bought): the dearest for a spender (the meal coins count at the
	/// end), the cheapest for a thrifty traveller.
	/// </summary>
	IEnumerator PrendreUnRepas(PlayerClass pc)
	{
		GameObject choix = null;
		for (int i = 1; i <= 6; i++)
		{
			GameObject slot = GameObject.Find("CameraMenuRelais/Table/PositionRepas" + i);
			CardClass repas = slot.GetComponent<PositionRepasScript>().cardLinked;
			if (slot.transform.childCount == 0 || !slot.GetComponent<BoxCollider>().enabled || DejaMange(pc, repas) || PrixDuRepas(pc, repas) > pc.piece)
			{
				continue;
			}
			if (!choix)
			{
				choix = slot;
				continue;
			}
			int prixChoix = choix.GetComponent<PositionRepasScript>().cardLinked.cout;
			if ((economyProfil == IAEconomie.Depensier && repas.cout > prixChoix) || (economyProfil == IAEconomie.Econome && repas.cout < prixChoix))
			{
				choix = slot;
			}
		}
		if (choix)
		{
			UIManager.uim.SelectRepasRelais(choix);
			yield return Pause(pauseGeste);
			UIManager.uim.SelectRepasRelais(choix);
			yield return Pause(pauseGeste);
		}
	}

	static bool DejaMange(PlayerClass pc, CardClass repas)
	{
		foreach (CardClass c in pc.collection)
		{
			if (c.categorie == CardClass.Categories.Relais && c.nom == repas.nom)
			{
				return true;
			}
		}
		return false;
	}

	// A meal's price: a coin less for Kinko, nothing for Satsuki.
	static int PrixDuRepas(PlayerClass pc, CardClass repas)
	{
		if (pc.personnage.nom == CharacterClass.CharacterName.Kinko)
		{
			return Math.Max(0, repas.cout - 1);
		}
		if (pc.personnage.nom == CharacterClass.CharacterName.Satsuki)
		{
			return 0;
		}
		return repas.cout;
	}
}
