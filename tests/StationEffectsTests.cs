/*
 * Tests play the main scene through the GameScene helpers: GoTo moves the current traveller with
 * two taps and waits for arrival, Take and OnTop rearrange a card pile so the card a station draws
 * is known, and ShopItem, Preview and MealSlot find scene objects by path so MainScene.Tap can hit
 * them. Each test sets state directly on PlayerClass fields or GameManager's piles (coins,
 * panorama levels, card order) before the traveller arrives, then checks coins, points,
 * collections, panels and the passing of the turn. Most tests end with NoErrorLogged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What the stations give and how the points are kept, in the example's main scene, through the taps
// and handlers a player uses.
public class StationEffectsTests : GameScene
{
	// The current traveller walks to the station (two taps) and arrives.
	static PlayerClass GoTo(int stationId)
	{
		PlayerClass mover = MoveByTwoTaps(stationId);
		// stationActuelle already points at the target before the walk ends, and the wait below
		// then lets the move finish, up to five seconds.
		Assert.Same(MainScene.Station(stationId), mover.stationActuelle);
		Assert.True(EngineHost.RunUntil(() => !mover.isMoving, 5f));
		return mover;
	}

	// The first card of the pile that fits leaves it.
	static CardClass Take(List<CardClass> pile, Predicate<CardClass> which)
	{
		// If no card fits, Find gives null, Remove finds nothing, and null is returned with the
		// pile unchanged.
		CardClass card = pile.Find(which);
		pile.Remove(card);
		return card;
	}

	// The first card that fits goes on top of its pile.
	static CardClass OnTop(List<CardClass> pile, Predicate<CardClass> which)
	{
		CardClass card = Take(pile, which);
		// Index 0 is the top of the pile: after OnTop for netsuke, peigne and kimono in that
		// order, the shop shows kimono, peigne, netsuke.
		pile.Insert(0, card);
		return card;
	}

	// The tappable object of the shop's spot showing that card.
	static GameObject ShopItem(CardClass card)
	{
		// The shop has three spots, Souvenir1 to Souvenir3; null is returned when none holds the
		// card.
		for (int i = 1; i <= 3; i++)
		{
			Transform spot = CameraNewControlsScript.ccs.sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Souvenir" + i);
			if (spot.GetComponent<ItemSouvenirEchoppeScript>().cardAttributed == card)
			{
				return spot.Find("Objet").gameObject;
			}
		}
		return null;
	}

	static string Preview(GameObject item)
	{
		// The score preview sits beside the item, under its parent spot's price sign.
		return item.transform.parent.Find("Panneauprix/Souvenir_Canvas/Souvenir_Name/cartouche_PV_img/PV_Text").GetComponent<Text>().text;
	}

	[Fact]
	public void TwoSouvenirsAreBoughtAndScoreBySetAThirdTooDearIsRefusedAndZenEmonPaysOneCoinForHisFirst()
	{
		StartHumanGame(3);
		PlayerClass p = Current();
		PlayerManager.pmscript.ChoseCharacterPlayer(p, "ZenEmon");
		// Four coins: kimono takes one (4 to 3), peigne two (3 to 1), and netsuke is then too
		// dear.
		p.piece = 4;
		CardClass netsuke = OnTop(GameManager.gm.souvenirs, c => c.nom == "Netsuke");
		CardClass peigne = OnTop(GameManager.gm.souvenirs, c => c.nom == "Peigne");
		CardClass kimono = OnTop(GameManager.gm.souvenirs, c => c.nom == "Kimono");
		GoTo(1);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneShop.activeSelf, 3f));
		Assert.Equal(new[] { kimono, peigne, netsuke }, GameManager.gm.selectedCards);

		// A first tap selects and previews the set score, a second buys.
		GameObject item = ShopItem(kimono);
		MainScene.Tap(item);
		// A single item shows +1; the second card of a set shows +3, so two set cards are worth 1
		// + 3 = 4 points.
		Assert.Equal("+1", Preview(item));
		MainScene.Tap(item);
		Assert.Equal(3, p.piece);
		Assert.Equal(1, p.pointDeVictoire);
		// The kimono counts as a clothing souvenir in ind_vetement.
		Assert.Equal(1, p.ind_vetement);

		item = ShopItem(peigne);
		MainScene.Tap(item);
		Assert.Equal("+3", Preview(item));
		MainScene.Tap(item);
		Assert.Equal(1, p.piece);
		Assert.Equal(4, p.pointDeVictoire);
		Assert.Equal(new[] { kimono, peigne }, p.collection);
		Assert.Equal(new[] { kimono, peigne }, PlayerManager.pmscript.FindASouvenirSet(p, 1));

		item = ShopItem(netsuke);
		MainScene.Tap(item);
		MainScene.Tap(item);
		Assert.Equal(1, p.piece);
		Assert.Equal(2, p.collection.Count);
		// The refused netsuke stays selected with the coins unchanged.
		Assert.Equal(new[] { netsuke }, GameManager.gm.selectedCards);

		// The unbought card goes under the pile.
		UIManager.uim.QuitEchoppe(null);
		// On leaving the shop, the unbought card goes to the end of the list, which is the bottom
		// of the pile.
		Assert.Same(netsuke, GameManager.gm.souvenirs[GameManager.gm.souvenirs.Count - 1]);
		Assert.Empty(GameManager.gm.selectedCards);
		WaitForNextTurn();
		Assert.NotSame(p, Current());
		NoErrorLogged();
	}

	[Fact]
	public void EachTempleCoinTappedIsAGiftAndTheDonorsAreRankedButNoGiftNoLeaving()
	{
		StartHumanGame(3);
		PlayerClass p = Current();
		// Five coins; the three coins on the chest are the ones the player can tap.
		p.piece = 5;
		GoTo(4);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneTemple.activeSelf, 3f));
		EngineHost.RunSeconds(1.5f);
		GameObject coin1 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin1");
		GameObject coin2 = GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin2");
		Assert.True(coin1.activeSelf && coin2.activeSelf && GameObject.Find("CameraMenuTemple/Coffre/Pieces/Coin3").activeSelf);

		// Leaving before giving keeps the temple open, keeps the same traveller, and the
		// priestess's speech asks for a coin.
		UIManager.uim.QuitTemple(null);
		EngineHost.RunSeconds(2f);
		Assert.True(CameraNewControlsScript.ccs.sceneTemple.activeSelf);
		Assert.Same(p, Current());
		Assert.Equal("You must give at least one coin to the temple.", UIManager.uim.sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Canvas/Dialogue_Panel/BulleDialogue_Image/Text").GetComponent<Text>().text);

		MainScene.Tap(coin1);
		// The pause between taps lets the first gift finish before the second coin is tapped.
		EngineHost.RunSeconds(1.2f);
		MainScene.Tap(coin2);
		Assert.Equal(3, p.piece);
		Assert.Equal(2, p.offrandeTemple);
		// Each coin given is one point: 5 coins become 3, the offering is 2 and the points are 2.
		Assert.Equal(2, p.pointDeVictoire);
		Assert.Same(p.gameObject, PlayerManager.pmscript.ClassementTemple()[0]);
		// The donors' board shows this traveller's 2 and 0 for the next donor.
		Assert.Equal("2", GameObject.Find("DonatorImage1/Text").GetComponent<Text>().text);
		Assert.Equal("0", GameObject.Find("DonatorImage2/Text").GetComponent<Text>().text);
		Assert.True(GameObject.Find("Notifications_Panel/Notification1").GetComponent<NotificationScript>().isShowed);

		UIManager.uim.QuitTemple(null);
		WaitForNextTurn();
		Assert.NotSame(p, Current());
		// The coin index is reset to 0 once the temple is left and the turn passes.
		Assert.Equal(0, UIManager.uim.indexCoin);
		NoErrorLogged();
	}

	// The encounter card drawn on arrival is shown, joins the collection and gives its gain.
	[Theory]
	[InlineData(CardClass.Rencontres.Annaibito, 0, 1, 0, 1)]
	[InlineData(CardClass.Rencontres.Shokunin, 0, 1, 0, 2)]
	[InlineData(CardClass.Rencontres.Samurai, 0, 3, 0, 1)]
	[InlineData(CardClass.Rencontres.Kuge, 3, 0, 0, 1)]
	[InlineData(CardClass.Rencontres.Miko, 0, 1, 1, 1)]
	public void AnEncounterGivesItsGain(CardClass.Rencontres kind, int coins, int points, int offering, int cards)
	{
		StartHumanGame(3);
		PlayerClass p = Current();
		int piece = p.piece;
		CardClass card = OnTop(GameManager.gm.rencontres, c => c.rencontreNom == kind);
		GoTo(5);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneRencontre.activeSelf, 3f));
		Assert.True(CameraNewControlsScript.ccs.sceneRencontre.transform.Find("set_up_rencontres GFX/" + kind).gameObject.activeSelf);
		Assert.Equal(piece + coins, p.piece);
		Assert.Equal(points, p.pointDeVictoire);
		Assert.Equal(offering, p.offrandeTemple);
		Assert.Equal(cards, p.collection.Count);
		Assert.Same(card, p.collection[0]);
		switch (kind)
		{
			case CardClass.Rencontres.Annaibito:
				// An Annaibito gives the first part of its card's panorama.
				Assert.Equal(1, PlayerManager.NiveauDuPanorama(p, card.panorama.ToString()));
				break;
			case CardClass.Rencontres.Shokunin:
				Assert.Same(card.shokuninItem, p.collection[1]);
				// The Shokunin's souvenir is taken out of the souvenir pile.
				Assert.DoesNotContain(card.shokuninItem, GameManager.gm.souvenirs);
				break;
		}
		// The per-type counts are recomputed before howmanyRencontres is read.
		PlayerManager.pmscript.RefreshHowManyCardTypeForPlayers();
		Assert.Equal(1, p.howmanyRencontres);

		UIManager.uim.QuitRencontre(null);
		WaitForNextTurn();
		Assert.NotSame(p, Current());
		NoErrorLogged();
	}

	[Fact]
	public void AShokuninGivesTheSouvenirOnTopOfThePileNeverOneAlreadyBought()
	{
		StartHumanGame(3);
		PlayerClass p = Current();
		p.piece = 5;
		GoTo(1);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneShop.activeSelf, 3f));
		// The first traveller buys the shop's first card before the Shokunin is drawn by the
		// second.
		GameObject item = ShopItem(GameManager.gm.selectedCards[0]);
		MainScene.Tap(item);
		MainScene.Tap(item);
		UIManager.uim.QuitEchoppe(null);
		WaitForNextTurn();

		PlayerClass q = Current();
		CardClass shokunin = OnTop(GameManager.gm.rencontres, c => c.rencontreNom == CardClass.Rencontres.Shokunin);
		// The kimono is put on top of the souvenir pile right before the Shokunin draws, so that
		// is the souvenir it must give.
		CardClass top = OnTop(GameManager.gm.souvenirs, c => c.nom == "Kimono");
		GoTo(5);
		Assert.Same(top, shokunin.shokuninItem);
		Assert.Equal(new[] { shokunin, top }, q.collection);
		Assert.Single(p.collection);
		Assert.DoesNotContain(p.collection[0], q.collection);
		NoErrorLogged();
	}

	// The inn's table slot holding that meal.
	static GameObject MealSlot(CardClass meal)
	{
		// The inn table has six meal slots, PositionRepas1 to PositionRepas6; null is returned
		// when none holds the meal.
		for (int i = 1; i <= 6; i++)
		{
			GameObject slot = GameObject.Find("CameraMenuRelais/Table/PositionRepas" + i);
			if (slot.GetComponent<PositionRepasScript>().cardLinked == meal)
			{
				return slot;
			}
		}
		return null;
	}

	[Fact]
	public void AMealIsBoughtAtTheInnAndAMealAlreadyEatenIsRefused()
	{
		StartHumanGame(3);
		PlayerClass first = Current();
		int coins = first.piece;
		GoTo(14);
		Assert.True(EngineHost.RunUntil(() => CameraNewControlsScript.ccs.sceneRelais.activeSelf, 3f));
		EngineHost.RunSeconds(1f);
		// A copy of the table's meals made before buying, so the original order can be checked
		// later.
		List<CardClass> table = new List<CardClass>(GameManager.gm.savedRepas);
		Assert.Equal(4, table.Count);

		// A tap selects, a second buys: the meal's price, 6 points, the meal kept.
		CardClass meal = table[0];
		GameObject slot = MealSlot(meal);
		MainScene.Tap(slot);
		// The first tap only selects the meal; no coin is spent until the second tap.
		Assert.Same(meal, UIManager.uim.saveRepasToggle);
		Assert.Equal(coins, first.piece);
		MainScene.Tap(slot);
		Assert.Equal(coins - meal.cout, first.piece);
		// A meal is worth 6 points, as its price in coins is paid.
		Assert.Equal(6, first.pointDeVictoire);
		Assert.Equal(new[] { meal }, first.collection);
		Assert.DoesNotContain(meal, GameManager.gm.savedRepas);
		EngineHost.RunFrames(1);
		// The bought meal's card is gone from its slot one frame later.
		Assert.Equal(0, slot.transform.childCount);

		// One meal a traveller at an inn.
		GameObject other = MealSlot(table[1]);
		MainScene.Tap(other);
		MainScene.Tap(other);
		// A second meal is refused: one meal a traveller at an inn.
		Assert.Single(first.collection);
		// Each inn visit in these tests is left with two QuitRelais calls.
		UIManager.uim.QuitRelais(null);
		UIManager.uim.QuitRelais(null);
		WaitForNextTurn();

		// The next traveller once ate the same dish as one on the table.
		PlayerClass second = Current();
		// A separate copy of table[1]'s card: a different object with the same dish.
		CardClass sameDish = UnityEngine.Object.Instantiate(table[1].gameObject, Vector3.zero, Quaternion.identity).GetComponent<CardClass>();
		second.collection.Add(sameDish);
		coins = second.piece;
		GoTo(14);
		EngineHost.RunSeconds(2.5f);
		// The table keeps the three meals the first traveller did not buy, in their order.
		Assert.Equal(new[] { table[1], table[2], table[3] }, GameManager.gm.savedRepas);
		other = MealSlot(table[1]);
		MainScene.Tap(other);
		MainScene.Tap(other);
		// The dish already eaten is refused: no coins spent, the collection unchanged, and the
		// meal still on the table.
		Assert.Equal(coins, second.piece);
		Assert.Equal(new[] { sameDish }, second.collection);
		Assert.Contains(table[1], GameManager.gm.savedRepas);
		NoErrorLogged();
	}

	[Fact]
	public void APanoramaVisitedToCompletionScoresItsPartsAndTheFirstBonusAndThenIsRefused()
	{
		StartHumanGame(3);
		PlayerClass p = Current();
		// Two parts of the rice field seen already (1 and 2 points).
		p.niveauPanoramaRiziere = 2;
		// Parts 1 and 2 give 1 + 2 = 3 points.
		p.pointDeVictoireNonCollection = 3;
		GoTo(3);
		PanoramaViewScript view = CameraNewControlsScript.ccs.scenePanoramas.transform.Find("Panoramas").GetComponent<PanoramaViewScript>();
		Assert.True(EngineHost.RunUntil(() => view.panoramaShowed == "Riziere", 3f));
		Assert.Equal(3, view.niveauShowed);
		Assert.Equal(3, p.niveauPanoramaRiziere);
		// Part 3 gives 3 more, and completing the rice field first gives a bonus of 3: 3 + 3 + 3 =
		// 9.
		Assert.Equal(3 + 3 + 3, p.pointDeVictoire);

		LeavePanorama();
		WaitForNextTurn();
		PlayerClass second = Current();
		Assert.NotSame(p, second);

		// A traveller who has completed the mountain may not stop at one again.
		second.niveauPanoramaMontagne = 4;
		MainScene.Tap(MainScene.Station(8));
		// The first tap on a mountain station shows the complete-panorama restriction, and the
		// second tap does not move the traveller, who stays at station 0.
		Assert.True(UIManager.uim.restrictionsPanel.transform.Find("CompletePanorama_Panel").gameObject.activeSelf);
		MainScene.Tap(MainScene.Station(8));
		Assert.Same(MainScene.Station(0), second.stationActuelle);
		NoErrorLogged();
	}

	[Fact]
	public void TheFarmThrowsThreeCoinsToPickAndAHotSpringGivesItsCard()
	{
		StartHumanGame(3);
		PlayerClass farmer = Current();
		int coins = farmer.piece;
		GoTo(2);
		EngineHost.RunSeconds(0.5f);
		GameObject coin = GameObject.Find("ItemsGenerator/Coin1");
		Assert.True(coin.activeSelf);
		MainScene.Tap(coin);
		EngineHost.RunFrames(1);
		Assert.False(coin.activeSelf);
		// A tapped coin is one coin more at once and hides the next frame.
		Assert.Equal(coins + 1, farmer.piece);
		Assert.True(GameObject.Find("Notifications_Panel/Notification1").GetComponent<NotificationScript>().isShowed);
		// The coins not picked are picked for the farmer when their time is over.
		EngineHost.RunSeconds(2.5f);
		// Three coins in all: the one tapped and two picked when time ran out.
		Assert.Equal(coins + 3, farmer.piece);
		WaitForNextTurn();

		PlayerClass bather = Current();
		Assert.NotSame(farmer, bather);
		// A hot spring card worth 3 points is put on top, and arriving gives it with its 3 points.
		CardClass spring = OnTop(GameManager.gm.sourceschaudes, c => c.pointDeVictoire == 3);
		GoTo(6);
		Assert.Equal(new[] { spring }, bather.collection);
		Assert.DoesNotContain(spring, GameManager.gm.sourceschaudes);
		Assert.Equal(3, bather.pointDeVictoire);
		WaitForNextTurn();
		Assert.NotSame(bather, Current());
		NoErrorLogged();
	}

	[Fact]
	public void TheLastInnAddsTheTempleAndAchievementPointsRanksTheTravellersAndSharesThePlayersPoints()
	{
		StartHumanGame(3);
		PlayerClass a = MainScene.Player(1);
		PlayerClass b = MainScene.Player(2);
		PlayerClass c = MainScene.Player(3);
		PlayerManager pm = PlayerManager.pmscript;
		List<CardClass> souvenirs = GameManager.gm.souvenirs;
		foreach (PlayerClass p in new[] { a, b, c })
		{
			// Ten coins each, so every temple gift and meal below can be paid.
			p.piece = 10;
		}
		pm.AddCoinsToTemple(a, 3);
		pm.AddCoinsToTemple(b, 3);
		pm.AddCoinsToTemple(c, 1);
		pm.AddCardToCollection(a, Take(GameManager.gm.repas, m => m.cout == 3));
		pm.AddCardToCollection(b, Take(GameManager.gm.repas, m => m.cout == 1));
		pm.AddCardToCollection(b, Take(souvenirs, s => s.famille == CardClass.Familles.Culture));
		pm.AddCardToCollection(b, Take(souvenirs, s => s.famille == CardClass.Familles.Vetement));
		pm.AddCardToCollection(c, Take(souvenirs, s => s.famille == CardClass.Familles.Accessoire));
		pm.AddCardToCollection(c, Take(souvenirs, s => s.famille == CardClass.Familles.Accessoire));
		pm.AddCardToCollection(c, Take(GameManager.gm.sourceschaudes, s => s.pointDeVictoire == 3));
		// a: temple 3 + meal 6 = 9; b: temple 3 + meal 6 + a two-souvenir set 1 + 3 = 13; c:
		// temple 1 + two accessories 2 + hot spring 3 = 6.
		Assert.Equal(new[] { 9, 13, 6 }, new[] { a.pointDeVictoire, b.pointDeVictoire, c.pointDeVictoire });

		// Every traveller goes from inn to inn to the last one.
		for (int day = 1; day <= 4; day++)
		{
			for (int i = 0; i < 3; i++)
			{
				PlayerClass p = GoTo(MainScene.Relais[day]);
				EngineHost.RunSeconds(1.5f);
				UIManager.uim.QuitRelais(null);
				UIManager.uim.QuitRelais(null);
				// After the last traveller reaches the last inn, the game ends instead of passing
				// the turn.
				if (day < 4 || i < 2)
				{
					WaitForNextTurn();
				}
			}
		}
		Assert.True(EngineHost.RunUntil(() => GameManager.gm.isGameOver, 5f));

		// Temple: a and b share the first place (10), c is third (4). Most meal coins: a; most
		// souvenirs: b and c; most hot springs: c (3 each).
		Assert.Equal(9 + 10 + 3, a.pointDeVictoire);
		Assert.Equal(13 + 10 + 3, b.pointDeVictoire);
		Assert.Equal(6 + 4 + 3 + 3, c.pointDeVictoire);
		// Final points: b 26, a 22, c 16.
		Assert.Equal(new[] { b.gameObject, a.gameObject, c.gameObject }, pm.ClassementPointsDeVictoire());

		Transform panel = UIManager.uim.achievements_Panel.transform.Find("Background_Image");
		Assert.True(UIManager.uim.achievements_Panel.activeSelf);
		Assert.Equal("26", panel.Find("Top_Panel/Player1_Panel/Points/Text").GetComponent<Text>().text);
		Assert.Equal(b.id, panel.Find("Top_Panel/Player1_Panel").GetComponent<PortraitClassementScript>().id);
		Assert.Equal("16", panel.Find("Top_Panel/Player3_Panel/Points/Text").GetComponent<Text>().text);
		// Each goal's first line reads 3: temple coins 3, the meal coins 3 of a's meal, and the
		// first hot spring line reads 1.
		Assert.Equal("3", panel.Find("Content_Panel/Objectif_Temple_Panel/Player1_Classement_Panel/Score/Text").GetComponent<Text>().text);
		Assert.Equal("3", panel.Find("Content_Panel/Objectif_Relais_Panel/Player1_Classement_Panel/Score/Text").GetComponent<Text>().text);
		Assert.Equal("1", panel.Find("Content_Panel/Objectif_SourceChaude_Panel/Player1_Classement_Panel/Score/Text").GetComponent<Text>().text);

		// The end-of-game share carries the points of the device's player (the last human seated).
		new GameObject("GooglePlay").AddComponent<GooglePlayFonctionnalitesScript>();
		// The end-of-game Twitter share opens one link carrying the device player's points, which
		// are c's 16.
		new GameObject("FacebookAPIManager").AddComponent<FacebookAPIManager>().ShareEndGameTwitter();
		// The link's '+' signs are turned into spaces before unescaping, so the text can be
		// matched as plain words.
		Assert.Contains("with 16 points!", Uri.UnescapeDataString(Application.openedURLs[0].Replace('+', ' ')));
		NoErrorLogged();
	}

	[Fact]
	public void ACollectionOpensFromItsInfoPanelAndFromTheRankingAndAPowerPanelFillsIn()
	{
		StartHumanGame(3);
		PlayerClass p = MainScene.Player(1);
		PlayerManager pm = PlayerManager.pmscript;
		// s => true takes the pile's first card.
		CardClass souvenir = Take(GameManager.gm.souvenirs, s => true);
		CardClass meal = Take(GameManager.gm.repas, m => true);
		pm.AddCardToCollection(p, souvenir);
		pm.AddCardToCollection(p, meal);
		pm.AddCardToCollection(p, Take(GameManager.gm.rencontres, r => r.rencontreNom == CardClass.Rencontres.Samurai));
		pm.AjouterPartiePanorama(p, "Montagne");
		pm.AjouterPartiePanorama(p, "Montagne");

		GameObject.Find("Player1_Infos").GetComponent<PlayerInfosScript>().OpenCollection();
		GameObject collection = UIManager.uim.collection_Panel;
		Transform content = collection.transform.Find("Background_Image/Content_Panel");
		Assert.True(collection.activeSelf);
		Assert.True(GameObject.Find("Player1_Infos").GetComponent<PlayerInfosScript>().isOpen);
		Assert.Equal("" + p.piece, collection.transform.Find("Background_Image/Left_Panel/Coin_Image/Text").GetComponent<Text>().text);
		// 13 = souvenir 1 + meal 6 + Samurai 3 + mountain parts 1 + 2.
		Assert.Equal("13", collection.transform.Find("Background_Image/Left_Panel/Point_Image/Text").GetComponent<Text>().text);
		Assert.Equal(meal.nom, content.Find("Repas_Panel/RepasRelais_Panel/Card_Label0_Repas/Nom").GetComponent<Text>().text);
		Assert.True(content.Find("Souvenir_Panel/Carte1").GetComponent<Image>().enabled);
		content.Find("Souvenir_Panel/Carte1").gameObject.tag = "Carte";
		Assert.Equal("3", content.Find("Rencontre_Panel/Icon/Image/Text").GetComponent<Text>().text);
		// The mountain's counter (1 + 2 points) opens its view at level 2.
		Assert.Equal("3", content.Find("Panorama_Panel/Montagne_Panel/Icon/Image/Text").GetComponent<Text>().text);
		// LaunchPan opens the mountain's view at the level reached, 2, after a short wait.
		CameraNewControlsScript.ccs.LaunchPan(content.Find("Panorama_Panel/Montagne_Panel/Voir"));
		EngineHost.RunSeconds(0.6f);
		PanoramaViewScript view = CameraNewControlsScript.ccs.scenePanoramas.transform.Find("Panoramas").GetComponent<PanoramaViewScript>();
		Assert.Equal("Montagne", view.panoramaShowed);
		Assert.Equal(2, view.niveauShowed);

		// From the ranking, another traveller's collection.
		PlayerClass other = MainScene.Player(2);
		GameObject portrait = UIManager.uim.achievements_Panel.transform.Find("Background_Image/Top_Panel/Player1_Panel").gameObject;
		// The ranking portrait is pointed at player 2's id before its collection opens.
		portrait.GetComponent<PortraitClassementScript>().id = other.id;
		portrait.GetComponent<PortraitClassementScript>().LaunchCollection();
		Assert.True(collection.activeSelf);
		Assert.True(GameObject.Find("Player2_Infos").GetComponent<PlayerInfosScript>().isOpen);
		// Opening player 2's collection closes player 1's info panel.
		Assert.False(GameObject.Find("Player1_Infos").GetComponent<PlayerInfosScript>().isOpen);
		Assert.Equal("0", collection.transform.Find("Background_Image/Left_Panel/Point_Image/Text").GetComponent<Text>().text);
		Assert.Equal(other.personnage.nom.ToString(), collection.transform.Find("Background_Image/Left_Panel/Voyageur_Image/Text").GetComponent<Text>().text);
		// Player 2 holds no souvenir, so the first card image is disabled.
		Assert.False(content.Find("Souvenir_Panel/Carte1").GetComponent<Image>().enabled);

		// The power panel of the traveller with the panoramas' power.
		PlayerClass hiroshige = MainScene.Player(3);
		pm.ChoseCharacterPlayer(hiroshige, "Hiroshige");
		// Level 5 completes the sea, and the Hiroshige panel shows 5 with the completed mark.
		hiroshige.niveauPanoramaMer = 5;
		UIManager.uim.SetHiroshigePanel();
		Transform power = UIManager.uim.characterPouvoir_Panel.transform.Find("Panel");
		Assert.True(power.Find("Hiroshige_Panel").gameObject.activeSelf);
		Assert.Equal("5", power.Find("Hiroshige_Panel/Text/Mer_Image/Background/NiveauText").GetComponent<Text>().text);
		Assert.True(power.Find("Hiroshige_Panel/Text/Mer_Image/Completed").gameObject.activeSelf);
		Assert.Equal("Hiroshige", power.Find("Character_Portrait/Text").GetComponent<Text>().text);
		// The power text is the localized value of the character's pouvoirDescription key.
		Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue(hiroshige.personnage.pouvoirDescription), power.Find("Pouvoir_Text").GetComponent<Text>().text);
		NoErrorLogged();
	}
}
