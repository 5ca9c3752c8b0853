/*
 * Exercises the Crossroads expansion end to end, through the menu's settings, the store's
 * purchaser and the main scene's handlers and taps. StartCrossroadsGame marks the expansion bought
 * and turns it on in a started menu. It then destroys that menu and builds the main scene, and in
 * that scene three humans confirm their travellers. GoTo, OpenCalligraphies and
 * MeetSomeoneAtTheEncounter move the current traveller by taps, then wait on the camera script's
 * scene objects to become active. Each wait has a timeout that fails its assert. Every test ends
 * with NoErrorLogged, so anything the game loop logged as thrown fails it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CompleteProject;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The Crossroads expansion, bought in the app and turned on in the menu, in the example's main scene:
// its choice scenes, shops, amulets, annexes, cherry tree, Umegae's power and collection.
public class CrossroadsTests : GameScene
{
	/// <summary>
	/// Read on each access rather than cached, so it follows whatever instance the scene built in
	/// the current test has set.
	/// </summary>
	static CameraNewControlsScript Ccs
	{
		get { return CameraNewControlsScript.ccs; }
	}

	// The menu scene: the store's purchaser beside the settings, started.
	static PlayerPrefsScript Menu(out Purchaser purchaser)
	{
		GameObject menu = new GameObject("Menu");
		purchaser = menu.AddComponent<Purchaser>();
		PlayerPrefsScript settings = menu.AddComponent<PlayerPrefsScript>();
		settings.purchaser = purchaser;
		// The frame lets both components start before the caller sets the Crossroads choice or
		// buys.
		EngineHost.RunFrames(1);
		return settings;
	}

	// The menu's choices, then the main scene; humans only, each takes the traveller dealt on the left.
	static void Play(PlayerPrefsScript menu, int travellers = 3)
	{
		// The menu goes before the main scene is built; the frame below runs the deferred destroy
		// along with the new scene's start.
		UnityEngine.Object.Destroy(menu.gameObject);
		MainScene.Build();
		EngineHost.RunFrames(1);
		// The count must match the travellers given to SetLocalGamePrefs; StartCrossroadsGame
		// passes 3 with no computer players.
		for (int i = 0; i < travellers; i++)
		{
			UIManager.uim.ValiderChoixPersonnage(0);
		}
		UIManager.uim.LancerPartie();
		WaitForNextTurn();
	}

	// The account has bought the expansion (the store's test call), the menu turns Crossroads on.
	static void StartCrossroadsGame()
	{
		MainScene.SetLocalGamePrefs(3, 0);
		// Marked bought before the menu starts; the first test shows that without this mark the
		// setting stays at 0.
		UnityPurchasing.MarkBoughtForTest(Purchaser.kCrossroadsExpansionNonConsumable);
		PlayerPrefsScript menu = Menu(out _);
		menu.Set_PlayWithCrossroads(1);
		Play(menu);
	}

	// The current traveller taps the station twice (or the station, then its annex) and arrives.
	static PlayerClass GoTo(int stationId, bool annexe = false)
	{
		// Taken before the taps, because the current traveller changes once the move ends the
		// turn.
		PlayerClass mover = Current();
		GameObject station = MainScene.Station(stationId);
		MainScene.Tap(station);
		// With annexe the second tap goes to the boat under the station's annex. Either way the
		// traveller is recorded at the station at once, before the walk finishes.
		MainScene.Tap(annexe ? station.transform.Find("Annexe_Crossroads/Bateau").gameObject : station);
		Assert.Same(station, mover.stationActuelle);
		// Up to 5 s of engine time for the walk to end.
		Assert.True(EngineHost.RunUntil(() => !mover.isMoving, 5f));
		return mover;
	}

	// The current traveller meets someone at the encounter of station 5 and leaves; the turn passes.
	static void MeetSomeoneAtTheEncounter()
	{
		GoTo(5);
		// Stopping at the encounter shows the Crossroads choice first; the classic encounter is
		// launched from it.
		WaitFor(Ccs.sceneRencontreCrossroads);
		Ccs.LaunchClassicEncounter();
		WaitFor(Ccs.sceneRencontre);
		// Leaving the encounter with a null sender ends the turn, which the wait below relies on.
		UIManager.uim.QuitRencontre(null);
		WaitForNextTurn();
	}

	// The current traveller stops at the encounter of that station and chooses the calligraphies.
	static void OpenCalligraphies(int station)
	{
		GoTo(station);
		WaitFor(Ccs.sceneRencontreCrossroads);
		Ccs.LaunchCrossroadsEncounter();
		WaitFor(Ccs.sceneCalligraphy);
	}

	static void WaitFor(GameObject scene)
	{
		// Checks the object's own active flag, not its hierarchy, for up to 3 s.
		Assert.True(EngineHost.RunUntil(() => scene.activeSelf, 3f));
	}

	static CardClass Card(List<CardClass> pile, string nom)
	{
		// Returns null when no card has that name, so a misspelt name fails later at an equality,
		// not here.
		return pile.Find(c => c.nom == nom);
	}

	[Fact]
	public void TheExpansionUnpaidIsRefusedAndStaysOffOnceBoughtItTurnsOnAndAShopOffersItsChoiceFirst()
	{
		MainScene.SetLocalGamePrefs(3, 0);
		PlayerPrefsScript menu = Menu(out Purchaser purchaser);
		// Not marked bought yet: the purchase fails, and the failure is read from the console
		// output the base class captures.
		purchaser.BuyNonConsumable(Purchaser.kCrossroadsExpansionNonConsumable);
		Assert.Contains("OnPurchaseFailed: FAIL", log.ToString());
		menu.Set_PlayWithCrossroads(1);
		// The refusal holds both in the component and in the stored PlayerPrefs value.
		Assert.Equal(0, menu._playWithCrossroads);
		Assert.Equal(0, PlayerPrefs.GetInt("PlayWithCrossroads"));

		// Once marked, the same purchase passes and the setting is kept in both places.
		UnityPurchasing.MarkBoughtForTest(Purchaser.kCrossroadsExpansionNonConsumable);
		purchaser.BuyNonConsumable(Purchaser.kCrossroadsExpansionNonConsumable);
		Assert.Contains("ProcessPurchase: PASS", log.ToString());
		menu.Set_PlayWithCrossroads(1);
		Assert.Equal(1, menu._playWithCrossroads);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayWithCrossroads"));

		Play(menu);
		Assert.Equal(1, PlayerPrefsScript.pps._playWithCrossroads);
		Assert.True(MainScene.Station(2).transform.Find("Annexe_Crossroads").gameObject.activeSelf);
		// The shop's Crossroads choice comes first; from it, the classic shop.
		GoTo(1);
		WaitFor(Ccs.sceneShopCrossroads);
		Assert.False(Ccs.sceneShop.activeSelf);
		// No cards are drawn on arrival; the classic shop draws its three only when launched from
		// the choice.
		Assert.Empty(GameManager.gm.selectedCards);
		Ccs.LaunchClassicShop();
		WaitFor(Ccs.sceneShop);
		Assert.False(Ccs.sceneShopCrossroads.activeSelf);
		Assert.Equal(3, GameManager.gm.selectedCards.Count);
		NoErrorLogged();
	}

	// The travellers in the deal: the pool left to deal and those already dealt.
	static List<CharacterClass.CharacterName> Dealable()
	{
		// Starts from the pool still to deal and adds the travellers already held, skipping
		// players with none, so the set covers the whole deal.
		List<CharacterClass.CharacterName> noms = GameManager.gm.voyageurs.ConvertAll(c => c.nom);
		foreach (GameObject g in PlayerManager.pmscript.players)
		{
			if (g.GetComponent<PlayerClass>().personnage)
			{
				noms.Add(g.GetComponent<PlayerClass>().personnage.nom);
			}
		}
		return noms;
	}

	[Fact]
	public void KitaAndMiyatakaAreDealtOnlyWithTheExpansionOn()
	{
		CharacterClass.CharacterName[] expansion = { CharacterClass.CharacterName.Kita, CharacterClass.CharacterName.Miyataka };
		// All three travellers are computer players, so no human choice is confirmed before
		// counting.
		MainScene.SetLocalGamePrefs(3, 3);
		MainScene.Build();
		EngineHost.RunFrames(1);
		// The HashSet drops repeats; 8 distinct travellers here, 10 once the expansion is on.
		Assert.Equal(8, new HashSet<CharacterClass.CharacterName>(Dealable()).Count);
		foreach (CharacterClass.CharacterName nom in expansion)
		{
			Assert.DoesNotContain(nom, Dealable());
		}

		// Clears the first scene so the expansion game is built from nothing within the same test.
		EngineHost.Reset();
		StartCrossroadsGame();
		Assert.Equal(10, new HashSet<CharacterClass.CharacterName>(Dealable()).Count);
		NoErrorLogged();
	}

	[Fact]
	public void ACalligraphyIsBoughtForACoinAndIsThenShownAsOwnedAndSoldOut()
	{
		StartCrossroadsGame();
		PlayerClass p = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(p, "Kinko");
		// Coins are set after the character is chosen, so the price is counted from a known 2.
		p.piece = 2;
		CardClass patience = Card(GameManager.gm.calligraphies, "Patience");
		OpenCalligraphies(5);
		UIManager.uim.SelectCalligraphy("Patience");
		Transform panneau = Ccs.sceneCalligraphy.transform.Find("CanvasSceneCalligraphy/Panneau_Image");
		Assert.Equal("A calligraphy of patience.", panneau.Find("Description_Fond/Description_Text").GetComponent<Text>().text);
		Assert.True(UIManager.uim.buyCalligraphyButton.activeSelf);
		UIManager.uim.BuyCalligraphy();
		// 2 coins less the calligraphy's 1 leaves 1, and the card moves from the pile to the
		// collection.
		Assert.Equal(1, p.piece);
		Assert.Equal(new[] { patience }, p.collection);
		Assert.DoesNotContain(patience, GameManager.gm.calligraphies);
		WaitForNextTurn();

		PlayerClass q = Current();
		Assert.NotSame(p, q);
		PlayerManager.pmscript.ChoseCharacterPlayer(q, "Satsuki");
		// Station 10 is the other encounter; panneau, found in the first turn, is the same scene
		// object here.
		OpenCalligraphies(10);
		Assert.True(panneau.Find("Patience - Button/Owner_Fond").gameObject.activeSelf);
		UIManager.uim.SelectCalligraphy("Patience");
		// The owner marker is shown on the sold card's button, and selecting it hides the buy
		// button.
		Assert.False(UIManager.uim.buyCalligraphyButton.activeSelf);
		NoErrorLogged();
	}

	[Fact]
	public void ALegendarySouvenirIsBoughtAtItsPriceAndOneTooDearIsRefused()
	{
		StartCrossroadsGame();
		PlayerClass p = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(p, "Kinko");
		p.piece = 2;
		CardClass casque = Card(GameManager.gm.souvenirslegendaires, "Casque");
		GoTo(1);
		WaitFor(Ccs.sceneShopCrossroads);
		Ccs.LaunchCrossroadsShop();
		WaitFor(Ccs.sceneLegendaryShop);

		UIManager.uim.SelectLegendaryItem("Sabre");
		// Sabre shows its Cost3 marker; with 2 coins the purchase is refused and coins, collection
		// and pile are unchanged.
		Assert.True(UIManager.uim.buyLegendaryItemButton.transform.Find("Cost3").gameObject.activeSelf);
		UIManager.uim.BuyLegendaryItem();
		Assert.Equal(2, p.piece);
		Assert.Empty(p.collection);
		Assert.Equal(3, GameManager.gm.souvenirslegendaires.Count);

		UIManager.uim.SelectLegendaryItem("Casque");
		Assert.True(UIManager.uim.buyLegendaryItemButton.transform.Find("Cost2").gameObject.activeSelf);
		Assert.False(UIManager.uim.buyLegendaryItemButton.transform.Find("Cost3").gameObject.activeSelf);
		UIManager.uim.BuyLegendaryItem();
		// Casque shows Cost2 instead, and 2 − 2 leaves 0 coins.
		Assert.Equal(0, p.piece);
		Assert.Equal(new[] { casque }, p.collection);
		Assert.Equal(5, p.pointDeVictoire);
		Assert.DoesNotContain(casque, GameManager.gm.souvenirslegendaires);
		// Buying the legendary souvenir ends the turn.
		WaitForNextTurn();
		Assert.NotSame(p, Current());
		NoErrorLogged();
	}

	// The traveller's amulets panel: the amulet's button selected, then used.
	static void UseAmulet(string nom)
	{
		// The panel is set up before each use, so amulets put straight into the collection, as the
		// tests do, have a button to select.
		UIManager.uim.InitAmuletsPlayerPanel();
		UIManager.uim.SelectAmulet(UIManager.uim.myAmulets_Panel.transform.Find("Background_Image/Panel/" + nom).gameObject);
		UIManager.uim.UtiliserAmulette();
	}

	[Fact]
	public void AnAmuletIsBoughtAtTheTempleButNotUsedInTheSameTurn()
	{
		StartCrossroadsGame();
		PlayerClass p = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(p, "Kinko");
		p.piece = 3;
		CardClass vitality = Card(GameManager.gm.amulets, "Vitality");
		GoTo(4);
		WaitFor(Ccs.sceneTempleCrossroads);
		Ccs.LaunchCrossroadsTemple();
		WaitFor(Ccs.sceneAmulets);
		UIManager.uim.SelectAmuletItem("Vitality");
		Assert.True(UIManager.uim.buyAmuletButton.activeSelf);
		UIManager.uim.BuyAmuletItem();
		Assert.Equal(1, p.piece);
		Assert.Equal(new[] { vitality }, p.collection);
		// 3 coins less the amulet's 2 leaves 1, and the amulet count goes up by one.
		Assert.Equal(1, p.nbAmulets);
		Assert.True(UIManager.uim.amuletPlayerButton.activeSelf);
		Assert.DoesNotContain(vitality, GameManager.gm.amulets);

		UseAmulet("Vitality");
		// Used in the turn it was bought, the amulet is not activated and stays in the collection.
		Assert.False(p.isVitalityAmuletActivated);
		Assert.Equal(new[] { vitality }, p.collection);
		WaitForNextTurn();
		Assert.NotSame(p, Current());
		NoErrorLogged();
	}

	[Fact]
	public void EachAmuletUsedDoesItsPartAndGoesBackToThePile()
	{
		StartCrossroadsGame();
		// The first traveller's turn is spent, so the amulets below belong to a traveller who
		// bought none this turn.
		MeetSomeoneAtTheEncounter();

		PlayerClass q = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(q, "Satsuki");
		q.piece = 3;
		List<CardClass> amulets = new List<CardClass>(GameManager.gm.amulets);
		q.collection.AddRange(amulets);
		// The whole pile is handed to the traveller and emptied, so the later count of 6 holds
		// only amulets given back after use.
		GameManager.gm.amulets.Clear();
		// The die is fixed at 2, so Fortune's throw is known: 3 + 2 = 5 coins.
		GameManager.gm.gamingRoomDice = new[] { 2 };

		// Fortune throws the gaming room's die at once.
		UseAmulet("Fortune");
		Assert.Equal(5, q.piece);
		Assert.False(q.isFortuneAmuletActivated);
		foreach (string nom in new[] { "Devotion", "Friendship", "Health", "Hospitality", "Vitality" })
		{
			UseAmulet(nom);
		}
		Assert.True(q.isDevotionAmuletActivated && q.isFriendshipAmuletActivated && q.isHealthAmuletActivated);
		Assert.True(q.isHospitalityAmuletActivated && q.isVitalityAmuletActivated);
		Assert.Empty(q.collection);
		// Each amulet used leaves the collection for the pile.
		Assert.Equal(6, GameManager.gm.amulets.Count);

		// Friendship: into the full encounter. Devotion: the calligraphy bought is given to the
		// temple too. Health: after the calligraphy, the encounter itself.
		GoTo(5);
		// Friendship is spent on arrival, before the encounter choice appears.
		Assert.False(q.isFriendshipAmuletActivated);
		WaitFor(Ccs.sceneRencontreCrossroads);
		Ccs.LaunchCrossroadsEncounter();
		WaitFor(Ccs.sceneCalligraphy);
		UIManager.uim.SelectCalligraphy("Wisdom");
		UIManager.uim.BuyCalligraphy();
		// With Devotion the calligraphy also adds 1 to the temple offering, and the flag is
		// cleared.
		Assert.Equal(1, q.offrandeTemple);
		Assert.False(q.isDevotionAmuletActivated);
		WaitFor(Ccs.sceneRencontre);
		Assert.False(q.isHealthAmuletActivated);
		// The calligraphy and then the encounter card, the latter at index 1 because it came
		// second.
		Assert.Equal(2, q.collection.Count);
		Assert.Equal(CardClass.Categories.Rencontre, q.collection[1].categorie);
		UIManager.uim.QuitRencontre(null);
		WaitForNextTurn();
		Assert.NotSame(q, Current());
		NoErrorLogged();
	}

	[Fact]
	public void TheBathhouseAndTheGamingRoomCostTheirCoins()
	{
		StartCrossroadsGame();
		// The die is fixed at 4 so the gaming room's payout is known.
		GameManager.gm.gamingRoomDice = new[] { 4 };
		PlayerClass p = Current();
		p.piece = 3;
		GoTo(2, true);
		// The annex visit charges 2 and pays the die's 4: 3 − 2 + 4 = 5.
		Assert.Equal(3 - 2 + 4, p.piece);
		Assert.False(GameObject.Find("ItemsGenerator/Coin1").activeSelf);
		// The annex flag is false again once the visit is over.
		Assert.False(MainScene.Station(2).GetComponent<StationClass>().annexeCrossroadsChosen);
		WaitForNextTurn();

		PlayerClass q = Current();
		Assert.NotSame(p, q);
		q.piece = 1;
		// Read before the move as the top card, the one the visit should take.
		CardClass bathouse = GameManager.gm.bathouses[0];
		GoTo(6, true);
		// 1 coin less 1 for the bathhouse leaves 0, and its points are added.
		Assert.Equal(0, q.piece);
		Assert.Equal(new[] { bathouse }, q.collection);
		Assert.Equal(bathouse.pointDeVictoire, q.pointDeVictoire);
		Assert.DoesNotContain(bathouse, GameManager.gm.bathouses);
		WaitForNextTurn();
		Assert.NotSame(q, Current());
		NoErrorLogged();
	}

	[Fact]
	public void ACompletePanoramaOrItsAnnexOpensTheCherryTreeForTheTravellerWhoArrivedWhileItsCardsRemain()
	{
		StartCrossroadsGame();
		PanoramaViewScript view = Ccs.scenePanoramas.transform.Find("Panoramas").GetComponent<PanoramaViewScript>();
		MeetSomeoneAtTheEncounter();

		// The next traveller goes at once, while the board's camera still comes back.
		PlayerClass p = Current();
		// With the rice-field panorama at 3, station 3 opens the cherry tree; the level stays
		// unchanged.
		p.niveauPanoramaRiziere = 3;
		CardClass cerisier = GameManager.gm.cerisier[0];
		GoTo(3);
		Assert.True(EngineHost.RunUntil(() => view.panoramaShowed == "Cerisier", 3f));
		// The view shows the cherry tree while the same traveller still has the turn.
		Assert.Same(p, Current());
		Assert.Equal(new[] { cerisier }, p.collection);
		Assert.Equal(cerisier.pointDeVictoire, p.pointDeVictoire);
		Assert.Equal(3, p.niveauPanoramaRiziere);
		LeavePanorama();
		WaitForNextTurn();

		PlayerClass q = Current();
		// Read again because the first cherry tree has left the pile.
		cerisier = GameManager.gm.cerisier[0];
		GoTo(8, true);
		// Waits on the collection, as the card arrives after the move.
		Assert.True(EngineHost.RunUntil(() => q.collection.Count > 0, 3f));
		Assert.Equal("Cerisier", view.panoramaShowed);
		Assert.Equal(new[] { cerisier }, q.collection);
		// Reached through its annex, station 8 gives the cherry tree, and the mountain level is 0
		// afterwards.
		Assert.Equal(0, q.niveauPanoramaMontagne);
		LeavePanorama();
		WaitForNextTurn();

		// No cherry tree left: a complete panorama is refused.
		Assert.Same(p, Current());
		p.niveauPanoramaMer = 5;
		// With the pile empty, the complete sea panorama is refused. The first tap shows the
		// restriction, and the second leaves the traveller at station 3.
		GameManager.gm.cerisier.Clear();
		MainScene.Tap(MainScene.Station(12));
		Assert.True(UIManager.uim.restrictionsPanel.transform.Find("CompleteAndNoCherryTrees_Panel").gameObject.activeSelf);
		MainScene.Tap(MainScene.Station(12));
		Assert.Same(MainScene.Station(3), p.stationActuelle);
		NoErrorLogged();
	}

	[Fact]
	public void AfterAPanoramaSeenFromTheCollectionTheHealthAmuletStillReplaysTheStationsPanorama()
	{
		StartCrossroadsGame();
		PanoramaViewScript view = Ccs.scenePanoramas.transform.Find("Panoramas").GetComponent<PanoramaViewScript>();
		PlayerClass p = Current();
		GameObject.Find("Player" + p.id + "_Infos").GetComponent<PlayerInfosScript>().OpenCollection();
		// The sea panorama is opened from the collection's Voir button, not from a station.
		Ccs.LaunchPan(UIManager.uim.collection_Panel.transform.Find("Background_Image/Content_Panel/Panorama_Panel/Mer_Panel/Voir"));
		Assert.True(EngineHost.RunUntil(() => view.panoramaShowed == "Mer", 3f));
		LeavePanorama();
		WaitForNextTurn();
		Assert.Same(p, Current());

		CardClass health = Card(GameManager.gm.amulets, "Health");
		GameManager.gm.amulets.Remove(health);
		// Health is moved from the pile into the collection by hand and used before the move.
		p.collection.Add(health);
		UseAmulet("Health");
		GoTo(3);
		Assert.True(EngineHost.RunUntil(() => view.panoramaShowed == "Riziere", 3f));
		LeavePanorama();
		// Leaving the station's panorama shows the cherry tree view, and the amulet's flag is
		// cleared.
		Assert.Equal("Cerisier", view.panoramaShowed);
		Assert.False(p.isHealthAmuletActivated);
		// Exactly one Panorama card ends in the collection.
		Assert.Single(p.collection, c => c.categorie == CardClass.Categories.Panorama);
		NoErrorLogged();
	}

	[Fact]
	public void UmegaeGainsACoinAndAPointOnceATurnAtTheEncounterChoice()
	{
		StartCrossroadsGame();
		PlayerClass p = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(p, "Umegae");
		p.piece = 2;
		GoTo(5);
		WaitFor(Ccs.sceneRencontreCrossroads);
		Assert.Equal(3, p.piece);
		// Umegae is paid as the encounter choice appears: 2 + 1 = 3 coins and 1 point.
		Assert.Equal(1, p.pointDeVictoire);
		Ccs.LaunchCrossroadsEncounter();
		WaitFor(Ccs.sceneCalligraphy);
		Ccs.QuitCrossroadsEncounter();
		Assert.True(EngineHost.RunUntil(() => !Ccs.sceneCalligraphy.activeSelf, 3f));
		Assert.True(Ccs.sceneRencontreCrossroads.activeSelf);
		Assert.Equal(3, p.piece);
		// Leaving the calligraphies goes back to the choice, and the payment is not made a second
		// time.
		Assert.Equal(1, p.pointDeVictoire);
		NoErrorLogged();
	}

	[Fact]
	public void KitaMeetsSomeoneAfterHerCalligraphyOnceAndHerTurnEnds()
	{
		StartCrossroadsGame();
		PlayerClass p = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(p, "Kita");
		p.piece = 2;
		OpenCalligraphies(5);
		UIManager.uim.SelectCalligraphy("Patience");
		UIManager.uim.BuyCalligraphy();
		// After her calligraphy Kita goes on to an encounter; leaving it ends her turn.
		WaitFor(Ccs.sceneRencontre);
		UIManager.uim.QuitRencontre(null);
		WaitForNextTurn();
		Assert.NotSame(p, Current());
		// Her collection then holds two cards, both of the Rencontre category.
		Assert.Equal(new[] { CardClass.Categories.Rencontre, CardClass.Categories.Rencontre }, p.collection.ConvertAll(c => c.categorie));
		NoErrorLogged();
	}

	[Fact]
	public void TheCrossroadsCollectionShowsTheTravellersLegendaryAmuletAndCalligraphyCards()
	{
		StartCrossroadsGame();
		PlayerClass p = MainScene.Player(1);
		PlayerManager pm = PlayerManager.pmscript;
		CardClass sabre = Card(GameManager.gm.souvenirslegendaires, "Sabre");
		CardClass health = Card(GameManager.gm.amulets, "Health");
		CardClass harmony = Card(GameManager.gm.calligraphies, "Harmony");
		// Cards are added through the player manager, not bought. The plain souvenir shows in none
		// of the three panels.
		pm.AddCardToCollection(p, sabre);
		pm.AddCardToCollection(p, health);
		pm.AddCardToCollection(p, harmony);
		pm.AddCardToCollection(p, GameManager.gm.souvenirs[0]);

		GameObject.Find("Player1_Infos").GetComponent<PlayerInfosScript>().OpenCollection();
		Transform panel = UIManager.uim.crossroadsCollectionPanel.transform;
		Assert.Equal(new[] { "Sabre" }, Shown(panel.Find("Panel_LegendaryShop/Content_Panel")));
		Assert.Equal(new[] { "Health" }, Shown(panel.Find("Panel_Amulet/Content_Panel")));
		Assert.Equal(new[] { "Harmony" }, Shown(panel.Find("Panel_Calligraphy/Content_Panel")));

		// Another traveller's collection holds none of them.
		GameObject.Find("Player1_Infos").GetComponent<PlayerInfosScript>().OpenCollection();
		// Player1's collection is opened a second time before Player2's, and a frame runs before
		// the panels are read.
		GameObject.Find("Player2_Infos").GetComponent<PlayerInfosScript>().OpenCollection();
		EngineHost.RunFrames(1);
		Assert.Empty(Shown(panel.Find("Panel_LegendaryShop/Content_Panel")));
		Assert.Empty(Shown(panel.Find("Panel_Amulet/Content_Panel")));
		// The items stay as children of their panels when hidden, 3 in all, so Shown must go by
		// the active flag.
		Assert.Equal(3, panel.Find("Panel_Calligraphy/Content_Panel").childCount + panel.Find("Panel_Amulet/Content_Panel").childCount + panel.Find("Panel_LegendaryShop/Content_Panel").childCount);
		NoErrorLogged();
	}

	// The names on the items a collection's panel shows.
	static List<string> Shown(Transform content)
	{
		// Hidden items stay under the panel, so only active ones are named, each from its
		// Image/Text label.
		List<string> noms = new List<string>();
		foreach (Transform item in content)
		{
			if (item.gameObject.activeSelf)
			{
				noms.Add(item.Find("Image/Text").GetComponent<Text>().text);
			}
		}
		return noms;
	}
}
