/*
 * Sets up, in code, the scene a local game is played in, and gives tests and Program a few ways to
 * reach into it. SetLocalGamePrefs writes the PlayerPrefs keys a local start reads. Build then
 * loads "mainLocal" and creates the managers, card decks, travellers, board, player objects, UI
 * and camera rig, and finally wires the station scenes through BuildSceneContent. The order inside
 * Build matters: the decks and travellers go into the GameManager just made, the camera path reads
 * PlateauManager.pm.stations so BuildBoard must run before it, and BuildSceneContent reads fields
 * of both the UIManager and the camera script. The small helpers at the end look up stations,
 * players and the current player, or fire a tap or double tap on a given object.
 */
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	/// <summary>
	/// The host's part of a local game: what the menu leaves in PlayerPrefs, and what the main scene
	/// and its prefabs hold (the managers, the road of 55 stations in its four days, the player
	/// objects, the travellers and card decks; the UI canvases and camera rigs are placeholders).
	/// Tests build their scene through this class.
	/// </summary>
	public static class MainScene
	{
		/// <summary>
		/// Station ids run from 0 to 54; BuildBoard makes one station for each id, and Build sizes
		/// both camera paths by this count.
		/// </summary>
		public const int StationCount = 55;
		/// <summary>
		/// Ids of the five inns, in road order; BuildBoard also reads each consecutive pair as the
		/// first and last station of one of the four days.
		/// </summary>
		public static readonly int[] Relais = { 0, 14, 27, 41, 54 };

		// The stations between the inns, in the order of the road, over and over.
		static readonly (StationClass.Stations type, string nom, bool doubleemplacement)[] stationTable =
		{
			(StationClass.Stations.Echoppe, "Echoppe", true),
			(StationClass.Stations.Ferme, "Ferme", false),
			(StationClass.Stations.Panorama, "Panorama Riziere", true),
			(StationClass.Stations.Temple, "Temple", false),
			(StationClass.Stations.Rencontre, "Rencontre", true),
			(StationClass.Stations.SourceChaude, "Source Chaude", false),
			(StationClass.Stations.Echoppe, "Echoppe", false),
			(StationClass.Stations.Panorama, "Panorama Montagne", true),
			(StationClass.Stations.Ferme, "Ferme", false),
			(StationClass.Stations.Rencontre, "Rencontre", false),
			(StationClass.Stations.Temple, "Temple", true),
			(StationClass.Stations.Panorama, "Panorama Mer", false),
			(StationClass.Stations.SourceChaude, "Source Chaude", true),
		};

		/// <summary>
		/// Each traveller with its starting coins; BuildTravellers makes one CharacterClass per
		/// row, in this order.
		/// </summary>
		static readonly (CharacterClass.CharacterName nom, int pieces)[] travellerTable =
		{
			(CharacterClass.CharacterName.Chuubei, 5),
			(CharacterClass.CharacterName.Hiroshige, 4),
			(CharacterClass.CharacterName.Kinko, 6),
			(CharacterClass.CharacterName.Kita, 5),
			(CharacterClass.CharacterName.Miyataka, 4),
			(CharacterClass.CharacterName.Sasayakko, 6),
			(CharacterClass.CharacterName.Satsuki, 3),
			(CharacterClass.CharacterName.Umegae, 5),
			(CharacterClass.CharacterName.Yoshiyasu, 4),
			(CharacterClass.CharacterName.ZenEmon, 6),
		};

		/// <summary>
		/// Family, name and cost of each souvenir; BuildCards puts this table into the shop deck
		/// twice, giving 24 cards.
		/// </summary>
		static readonly (CardClass.Familles famille, string nom, int cout)[] souvenirTable =
		{
			(CardClass.Familles.Accessoire, "Eventail", 1),
			(CardClass.Familles.Accessoire, "Peigne", 2),
			(CardClass.Familles.Accessoire, "Ombrelle", 3),
			(CardClass.Familles.Culture, "Estampe", 1),
			(CardClass.Familles.Culture, "Netsuke", 2),
			(CardClass.Familles.Culture, "Poterie", 3),
			(CardClass.Familles.Nourriture, "The", 1),
			(CardClass.Familles.Nourriture, "Mochi", 2),
			(CardClass.Familles.Nourriture, "Sake", 3),
			(CardClass.Familles.Vetement, "Geta", 1),
			(CardClass.Familles.Vetement, "Furoshiki", 2),
			(CardClass.Familles.Vetement, "Kimono", 3),
		};

		// One of each encounter (the guide once per panorama); the pile holds this table three times.
		static readonly (CardClass.Rencontres rencontre, CardClass.Panoramas panorama)[] rencontreTable =
		{
			(CardClass.Rencontres.Annaibito, CardClass.Panoramas.Mer),
			(CardClass.Rencontres.Annaibito, CardClass.Panoramas.Montagne),
			(CardClass.Rencontres.Annaibito, CardClass.Panoramas.Riziere),
			(CardClass.Rencontres.Shokunin, CardClass.Panoramas.None),
			(CardClass.Rencontres.Shokunin, CardClass.Panoramas.None),
			(CardClass.Rencontres.Samurai, CardClass.Panoramas.None),
			(CardClass.Rencontres.Samurai, CardClass.Panoramas.None),
			(CardClass.Rencontres.Kuge, CardClass.Panoramas.None),
			(CardClass.Rencontres.Kuge, CardClass.Panoramas.None),
			(CardClass.Rencontres.Miko, CardClass.Panoramas.None),
			(CardClass.Rencontres.Miko, CardClass.Panoramas.None),
		};

		/// <summary>
		/// Meal names and costs; the meal deck holds each row once, giving 12 cards.
		/// </summary>
		static readonly (string nom, int cout)[] repasTable =
		{
			("Soba", 1), ("Onigiri", 1), ("Tofu", 1), ("Dango", 1),
			("Udon", 2), ("Tempura", 2), ("Yakitori", 2), ("Miso", 2),
			("Sushi", 3), ("Sashimi", 3), ("Unagi", 3), ("Fugu", 3),
		};

		// Hot spring cards by their points; the pile holds this table four times.
		static readonly int[] sourceChaudeTable = { 2, 2, 2, 3, 3, 3 };
		/// <summary>
		/// One achievement card per name, four in all, each with cost 0.
		/// </summary>
		static readonly string[] accomplissementTable = { "Gourmet", "Collectionneur", "Bavard", "Baigneur" };

		// The Crossroads decks, in play when Crossroads is bought and on.
		static readonly (CardClass.Callygraphy callygraphy, string description)[] calligraphyTable =
		{
			(CardClass.Callygraphy.Harmony, "A calligraphy of harmony."),
			(CardClass.Callygraphy.Patience, "A calligraphy of patience."),
			(CardClass.Callygraphy.Respect, "A calligraphy of respect."),
			(CardClass.Callygraphy.Wisdom, "A calligraphy of wisdom."),
		};

		/// <summary>
		/// Name, cost and points of each legendary souvenir, one card per row.
		/// </summary>
		static readonly (string nom, int cout, int points)[] legendaryTable =
		{
			("Luth", 1, 3), ("Casque", 2, 5), ("Sabre", 3, 7),
		};

		/// <summary>
		/// Each amulet with its cost and the text that is stored as the card's description.
		/// </summary>
		static readonly (CardClass.Amulet amulet, int cout, string description)[] amuletTable =
		{
			(CardClass.Amulet.Devotion, 1, "Your next purchase is given to the temple too."),
			(CardClass.Amulet.Fortune, 1, "Throw the gaming room's die and win its coins."),
			(CardClass.Amulet.Friendship, 1, "You may stop at a station already full."),
			(CardClass.Amulet.Health, 2, "Leaving the station, you visit its other side too."),
			(CardClass.Amulet.Hospitality, 2, "An amulet of hospitality."),
			(CardClass.Amulet.Vitality, 2, "An amulet of vitality."),
		};

		// Cherry-tree and bathhouse cards by their points.
		static readonly int[] cerisierTable = { 2, 2, 3, 3 };
		static readonly int[] bathouseTable = { 3, 3, 4, 4 };

		/// <summary>
		/// What the menu sets for a local game: the number of travellers, how many of them the
		/// computer plays, the route, tutorial and Crossroads off.
		/// </summary>
		public static void SetLocalGamePrefs(int travellers = 3, int aiTravellers = 3, bool reversedRoute = false)
		{
			// The values are stored as given, with no check that aiTravellers is at most
			// travellers; Program passes travellers for both by default.
			PlayerPrefs.SetInt("nbJoueurs", travellers);
			PlayerPrefs.SetInt("nbIA", aiTravellers);
			// PlayerPrefs persist between runs, so each of the other mode flags is written as 0
			// here rather than left as an earlier run set it.
			PlayerPrefs.SetInt("isOnline", 0);
			PlayerPrefs.SetInt("isJoining", 0);
			PlayerPrefs.SetInt("isJoiningFriend", 0);
			PlayerPrefs.SetInt("isTutorial", 0);
			PlayerPrefs.SetInt("isTutorial2Players", 0);
			PlayerPrefs.SetInt("PlayWithCrossroads", 0);
			PlayerPrefs.SetInt("isLoadingResumeGame", 0);
			// Stored as 1 or 0, because PlayerPrefs has no bool type.
			PlayerPrefs.SetInt("isAidoToTokyo", reversedRoute ? 1 : 0);
			// Writes the keys out at once instead of waiting for the application to quit.
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Builds the main scene of a local game; its first frame starts the game.
		/// </summary>
		public static void Build()
		{
			EasyTouch.ResetForTest();
			SceneManager.LoadScene("mainLocal");

			// The prefabs the scene refers to, kept off the board.
			GameObject prefabs = new GameObject("Prefabs");
			// The four children looked up below can only have been created by MakePlaceholder.
			// Transform.Find returns null for a child it cannot find, and reading gameObject from
			// that null then throws.
			EngineHost.MakePlaceholder(prefabs);
			// Deactivating the parent leaves every child inactive in the hierarchy, so the prefab
			// objects run no Update and GameObject.Find does not see them.
			prefabs.SetActive(false);
			GameObject prefabVoyageur = prefabs.transform.Find("PrefabVoyageur").gameObject;
			GameObject prefabSouvenir = prefabs.transform.Find("PrefabSouvenir").gameObject;
			GameObject prefabRepas = prefabs.transform.Find("PrefabRepas").gameObject;
			GameObject prefabNuage = prefabs.transform.Find("PrefabNuage").gameObject;

			GameObject audioManager = new GameObject("AudioManager");
			EngineHost.MakePlaceholder(audioManager);

			GameObject gmObject = new GameObject("GameManager");
			// Added before GameManager, so the view is already on the object when AddComponent
			// runs GameManager's Awake.
			gmObject.AddComponent<PhotonView>();
			GameManager gm = gmObject.AddComponent<GameManager>();
			gm.audioManager = audioManager;
			gm.gamingRoomDice = new int[] { 0, 1, 2, 3, 4, 1 };
			// Both helpers add to lists of this GameManager, so it has to exist first; the
			// travellers get the voyageur prefab, and the souvenir and meal cards get their own
			// prefabs.
			BuildTravellers(gm, prefabVoyageur);
			BuildCards(gm, prefabSouvenir, prefabRepas);

			GameObject pmObject = new GameObject("PlayerManager");
			pmObject.AddComponent<PhotonView>();
			pmObject.AddComponent<PlayerManager>();

			// Must come before the camera path below, which reads PlateauManager.pm.stations.
			BuildBoard(prefabNuage);
			// Five player objects are made whatever nbJoueurs holds.
			BuildPlayers();

			// The UI canvases (and the station scenes drawn over the board) are scene content.
			GameObject ui = new GameObject("UIManager");
			EngineHost.MakePlaceholder(ui);
			UIManager uim = ui.AddComponent<UIManager>();
			// Runtime state, left empty in the scene.
			Object.Destroy(uim.currentPlayer);
			// Destroy only takes effect at the end of the frame, so the field is also set to null
			// at once; CurrentPlayer then returns null until the game sets a player.
			uim.currentPlayer = null;

			GameObject rig = new GameObject("CameraRig");
			EngineHost.MakePlaceholder(rig);
			GameObject mainCamera = rig.transform.Find("Main Camera").gameObject;
			// Camera.main returns the first enabled camera tagged MainCamera, which makes this
			// camera the scene's main one.
			mainCamera.tag = "MainCamera";
			mainCamera.AddComponent<Camera>();
			CameraNewControlsScript cnc = mainCamera.AddComponent<CameraNewControlsScript>();
			// Its settings in the scene: the zoom's range and speed, the rig's place behind the
			// point it follows, the road's first scroll speed.
			cnc.zoomMin = -10f;
			cnc.zoomMax = 10f;
			cnc.speedZoom = 2f;
			cnc.offset = new Vector3(-12f, 0f, -5f);
			cnc.speedStart = 0.1f;
			// The tutorial's camera moves.
			mainCamera.AddComponent<TutorialScriptingScript>();
			// The point the rig follows along the road.
			Object.Destroy(cnc.character.gameObject);
			cnc.character = new GameObject("CameraTarget").transform;
			// The camera's path along the road, both ways.
			cnc.controlPath = new Transform[StationCount];
			cnc.controlPathAlternative = new Transform[StationCount];
			for (int i = 0; i < StationCount; i++)
			{
				// stations[i] is the station with id i, because BuildBoard adds the stations in id
				// order.
				cnc.controlPath[i] = PlateauManager.pm.stations[i].transform;
				// The alternative path holds the same stations reversed: index 0 holds station 54,
				// and index 54 holds station 0.
				cnc.controlPathAlternative[i] = PlateauManager.pm.stations[StationCount - 1 - i].transform;
			}

			GameObject timer = new GameObject("Timer");
			EngineHost.MakePlaceholder(timer);
			timer.AddComponent<TimerScript>();

			GameObject pool = new GameObject("ObjectsPool");
			EngineHost.MakePlaceholder(pool);
			pool.AddComponent<ObjectsPoolScript>();

			// Runs after the UIManager and the camera script exist, since it reads scene and panel
			// fields of both.
			BuildSceneContent(uim, cnc);

			// The farm throws its coins from here.
			GameObject generator = new GameObject("ItemsGenerator");
			ItemsGeneratorScript items = generator.AddComponent<ItemsGeneratorScript>();
			// Three coins, handed out 0.2 seconds apart.
			items.items = new GameObject[3];
			items.timeBetweenItems = 0.2f;
			for (int i = 0; i < items.items.Length; i++)
			{
				GameObject coin = new GameObject("Coin" + (i + 1));
				coin.tag = "Item";
				coin.transform.SetParent(generator.transform);
				// A Rigidbody lets each coin fall and move under physics once it is active.
				coin.AddComponent<Rigidbody>();
				ItemPrefabScript item = coin.AddComponent<ItemPrefabScript>();
				item.iType = ItemPrefabScript.ItemType.Coin;
				item.timeBeforeNotPicked = 2f;
				// Each coin starts inactive, so no coin is visible or simulated at the start.
				coin.SetActive(false);
				items.items[i] = coin;
			}

			// These last three only need to exist in the scene; nothing here reads them
			// afterwards.
			new GameObject("SaveManager").AddComponent<SaveManager>();
			new GameObject("PlayerPrefsScript").AddComponent<PlayerPrefsScript>();
			new GameObject("Gestures").AddComponent<GesturesScript>();
		}

		// What the UI canvases and the station scenes hold that the game reads or a player taps.
		static void BuildSceneContent(UIManager uim, CameraNewControlsScript cnc)
		{
			// The station scenes are one set of objects, which both managers refer to.
			uim.sceneRelais = cnc.sceneRelais;
			uim.sceneShop = cnc.sceneShop;
			uim.sceneTemple = cnc.sceneTemple;
			uim.sceneRencontre = cnc.sceneRencontre;
			uim.sceneCalligraphy = cnc.sceneCalligraphy;
			uim.sceneLegendaryShop = cnc.sceneLegendaryShop;
			uim.sceneAmulet = cnc.sceneAmulets;
			// Only these four cameras are looked up, by child name under their scenes; each Find
			// needs the named child to exist, or reading gameObject throws.
			cnc.cameraRelais = cnc.sceneRelais.transform.Find("CameraMenuRelais").gameObject;
			cnc.cameraEchoppe = cnc.sceneShop.transform.Find("CameraEchoppe").gameObject;
			cnc.cameraTemple = cnc.sceneTemple.transform.Find("CameraMenuTemple").gameObject;
			cnc.cameraRencontre = cnc.sceneRencontre.transform.Find("CameraRencontre").gameObject;

			// The people met at an encounter, each with its effect.
			foreach (CardClass.Rencontres rencontre in System.Enum.GetValues(typeof(CardClass.Rencontres)))
			{
				// None has no character in the encounter scene, so it is skipped; a value such as
				// Samurai is looked up as "set_up_rencontres GFX/Samurai".
				if (rencontre != CardClass.Rencontres.None)
				{
					Transform personnage = cnc.sceneRencontre.transform.Find("set_up_rencontres GFX/" + rencontre);
					personnage.gameObject.tag = "Rencontre_Personnage";
					personnage.Find("EffetRencontre");
				}
			}
			cnc.sceneRencontre.transform.Find("set_up_rencontres GFX/Annaibito/EffetRencontre/Coin1/New Sprite");

			// What a player taps in the station scenes: the temple's coins (each with its sound), the
			// shop's three souvenirs, the inn's six meal slots.
			for (int i = 1; i <= 3; i++)
			{
				// i runs from 1 to 3, giving Coin1 to Coin3 in the temple and Souvenir1 to
				// Souvenir3 in the shop.
				GameObject coin = cnc.sceneTemple.transform.Find("CameraMenuTemple/Coffre/Pieces/Coin" + i).gameObject;
				coin.tag = "Item_Coin";
				// AudioClip.Create with 44100 samples, one channel and 44100 Hz gives a one-second
				// mono clip with no data written to it, so it plays silence.
				coin.GetComponent<RandomSoundScript>().sounds = new AudioClip[] { AudioClip.Create("Coin" + i, 44100, 1, 44100, false) };
				cnc.sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Souvenir" + i + "/Objet").gameObject.tag = "Item_Souvenir";
			}
			for (int i = 1; i <= 6; i++)
			{
				// PositionRepas1 to PositionRepas6 all get the same tag.
				cnc.sceneRelais.transform.Find("CameraMenuRelais/Table/PositionRepas" + i).gameObject.tag = "PositionRepasRelais";
			}

			// The Crossroads collection's item templates, copied for each card shown.
			foreach (string cartes in new string[] { "Panel_LegendaryShop", "Panel_Amulet", "Panel_Calligraphy" })
			{
				uim.crossroadsCollectionPanel.transform.Find(cartes + "/Content_Panel/Item");
			}

			// The collection panel's card places, emptied each time it opens.
			foreach (string cartes in new string[] { "Souvenir_Panel", "Rencontre_Panel", "SourceChaude_Panel" })
			{
				for (int i = 1; i <= 12; i++)
				{
					// Three panels of twelve places each give 36 objects tagged "Carte"; the path
					// needs Carte1 to Carte12 under every panel.
					uim.collection_Panel.transform.Find("Background_Image/Content_Panel/" + cartes + "/Carte" + i).gameObject.tag = "Carte";
				}
			}

			// The cook, the merchant and the temple's miko each have their sounds.
			foreach (Transform speaker in new Transform[] {
				cnc.sceneRelais.transform.Find("CameraMenuRelais/Table/Personnage_Rencontre/Personnage_Cuistot/Cuistot SkeletonRenderer"),
				cnc.sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer"),
				cnc.sceneTemple.transform.Find("CameraMenuTemple/Coffre/Rencontre_Miko/Miko SkeletonRenderer") })
			{
				ShuffleFXAmbScript sounds = speaker.GetComponent<ShuffleFXAmbScript>();
				sounds.timeFirstMin = 1f;
				sounds.timeFirstMax = 2f;
				sounds.timeShuffleMin = 4f;
				sounds.timeShuffleMax = 8f;
				for (int i = 1; i <= 3; i++)
				{
					// Three one-second silent clips per speaker, named after the object, such as
					// "Cuistot SkeletonRenderer 1"; playlist must already hold a list, since Add
					// is called on it.
					sounds.playlist.Add(AudioClip.Create(speaker.name + " " + i, 44100, 1, 44100, false));
				}
			}

			// Panels and station scenes the scene keeps hidden until they are opened.
			foreach (string panel in new string[] { "NoPlace_Panel", "NoMoney_Panel", "CompletePanorama_Panel", "CompleteAndNoCherryTrees_Panel" })
			{
				// All four restriction panels start hidden.
				uim.restrictionsPanel.transform.Find(panel).gameObject.SetActive(false);
			}
			uim.sceneRelais.transform.Find("CanvasSceneRelais/QuitRelais_Panel").gameObject.SetActive(false);
			foreach (string box in new string[] { "AITurns", "BonusMenu2", "BoughtItem", "Collection", "EndShop", "EndTuto", "EndTuto2",
				"EnterCollection", "EnterShop", "EnterShop2", "Ferme", "InsideShop", "Mer", "Montagne", "Relais", "Rencontre", "Riziere",
				"SelectStation", "Shop", "SourceChaude", "StationFull", "Temple", "ValidateShop" })
			{
				// Each name gets the prefix, so "Mer" becomes "DialogueBox_Mer"; all 23 boxes must
				// exist under the guide panel.
				uim.guideFirstInn_Panel.transform.Find("DialogueBox_" + box).gameObject.SetActive(false);
			}
			foreach (GameObject hidden in new GameObject[] { uim.sceneChoixPersonnage, uim.collection_Panel, uim.achievements_Panel, uim.startgame_Panel,
				uim.guideFirstInn_Panel, uim.guideBeforeStartGame_Panel, uim.guideTravelersChoice_Panel, uim.guideTravelerZenEmonChoice_Panel,
				uim.guideTravelerSasayakkoChoice_Panel, uim.youChoose_feedback, uim.tuto2players, uim.helpTuto_Temple, uim.helpTuto_SourceChaude,
				uim.helpTuto_Ferme, uim.helpTuto_Rencontre, uim.helpTuto_Relais, uim.helpTuto_Riziere, uim.helpTuto_Montagne, uim.helpTuto_Mer,
				cnc.sceneRelais, cnc.sceneTemple, cnc.sceneTempleCrossroads, cnc.sceneAmulets, cnc.sceneShop, cnc.sceneShopCrossroads,
				cnc.sceneLegendaryShop, cnc.sceneRencontre, cnc.sceneRencontreCrossroads, cnc.sceneCalligraphy, cnc.scenePanoramas })
			{
				// A null entry in this list throws here, so every one of these panel and scene
				// fields must be set on its component.
				hidden.SetActive(false);
			}
			// The station scenes' cameras are off until their scene opens: only the board's renders.
			foreach (GameObject camera in new GameObject[] { cnc.cameraRelais, cnc.cameraEchoppe, cnc.cameraTemple, cnc.cameraRencontre, cnc.cameraPanoramas,
				cnc.cameraShopCrossroads, cnc.cameraLegendaryShop, cnc.cameraTempleCrossroads, cnc.cameraAmulets, cnc.cameraRencontreCrossroads, cnc.cameraCalligraphy })
			{
				// Only the Camera component is turned off; the camera objects themselves stay
				// active.
				camera.GetComponent<Camera>().enabled = false;
			}
		}

		static void BuildTravellers(GameManager gm, GameObject prefab)
		{
			GameObject root = new GameObject("Voyageurs");
			foreach (var t in travellerTable)
			{
				// The object is named after the enum value, such as "Kinko".
				GameObject go = new GameObject(t.nom.ToString());
				go.transform.SetParent(root.transform);
				CharacterClass c = go.AddComponent<CharacterClass>();
				c.nom = t.nom;
				c.pieces = t.pieces;
				c.prefab = prefab;
				// A localization key, such as "SmartLocalization.Pouvoir.Kinko"; the text itself
				// is not set here.
				c.pouvoirDescription = "SmartLocalization.Pouvoir." + t.nom;
				gm.allvoyageurs.Add(c);
			}
			// The neutral traveller is kept apart from allvoyageurs. Its nom stays at the enum
			// default, Chuubei, and its coins stay at 0.
			GameObject neutre = new GameObject("VoyageurNeutre");
			neutre.transform.SetParent(root.transform);
			gm.voyageurneutre = neutre.AddComponent<CharacterClass>();
			gm.voyageurneutre.prefab = prefab;
		}

		/// <summary>
		/// Creates a card object under the deck and sets the fields every card has; any other
		/// field, such as famille or description, keeps its default until the caller sets it.
		/// </summary>
		static CardClass NewCard(Transform deck, CardClass.Categories categorie, int id, string nom, int cout)
		{
			GameObject go = new GameObject(nom);
			go.transform.SetParent(deck);
			CardClass c = go.AddComponent<CardClass>();
			c.categorie = categorie;
			c.id = id;
			c.nom = nom;
			c.cout = cout;
			return c;
		}

		static void BuildCards(GameManager gm, GameObject prefabSouvenir, GameObject prefabRepas)
		{
			GameObject root = new GameObject("Cartes");
			Transform souvenirs = new GameObject("Souvenirs").transform;
			souvenirs.SetParent(root.transform);
			// Each family has its picture.
			Dictionary<CardClass.Familles, Sprite> familleSprites = new Dictionary<CardClass.Familles, Sprite>();
			foreach (var s in souvenirTable)
			{
				// One sprite per family, made the first time that family appears, so all cards of
				// a family share it; four are made for the four families in the table.
				if (!familleSprites.ContainsKey(s.famille))
				{
					// A 4 by 4 RGB texture without mipmaps, covered whole by the sprite, with the
					// pivot at its bottom-left corner.
					familleSprites[s.famille] = Sprite.Create(new Texture2D(4, 4, TextureFormat.RGB24, false), new Rect(0, 0, 4, 4), Vector2.zero);
					familleSprites[s.famille].name = s.famille.ToString();
				}
			}
			int id = 0;
			// Two passes over twelve rows give ids 0 to 23; the second Eventail gets id 12.
			for (int copy = 0; copy < 2; copy++)
			{
				foreach (var s in souvenirTable)
				{
					CardClass c = NewCard(souvenirs, CardClass.Categories.Echoppe, id++, s.nom, s.cout);
					c.famille = s.famille;
					c.familleSprite = familleSprites[s.famille];
					c.prefab = prefabSouvenir;
					gm.souvenirs.Add(c);
				}
			}

			Transform rencontres = new GameObject("Rencontres").transform;
			rencontres.SetParent(root.transform);
			id = 0;
			// Three passes over eleven rows give 33 encounter cards, ids 0 to 32, each with cost 0
			// and named after its enum value.
			for (int copy = 0; copy < 3; copy++)
			{
				foreach (var r in rencontreTable)
				{
					CardClass c = NewCard(rencontres, CardClass.Categories.Rencontre, id++, r.rencontre.ToString(), 0);
					c.rencontreNom = r.rencontre;
					c.panorama = r.panorama;
					c.description = "SmartLocalization.Rencontre." + r.rencontre;
					gm.rencontres.Add(c);
				}
			}

			Transform sources = new GameObject("SourcesChaudes").transform;
			sources.SetParent(root.transform);
			id = 0;
			// Four passes over six point values give 24 cards with ids 0 to 23, named like "Source
			// Chaude 2".
			for (int copy = 0; copy < 4; copy++)
			{
				foreach (int points in sourceChaudeTable)
				{
					CardClass c = NewCard(sources, CardClass.Categories.SourceChaude, id++, "Source Chaude " + points, 0);
					c.pointDeVictoire = points;
					gm.sourceschaudes.Add(c);
				}
			}

			Transform repas = new GameObject("Repas").transform;
			repas.SetParent(root.transform);
			// Ids restart in each deck, so an id is unique only within its category.
			id = 0;
			foreach (var r in repasTable)
			{
				CardClass c = NewCard(repas, CardClass.Categories.Relais, id++, r.nom, r.cout);
				c.prefabRepasMenuRelais = prefabRepas;
				gm.repas.Add(c);
			}

			Transform accomplissements = new GameObject("Accomplissements").transform;
			accomplissements.SetParent(root.transform);
			id = 0;
			foreach (string nom in accomplissementTable)
			{
				gm.accomplissements.Add(NewCard(accomplissements, CardClass.Categories.Accomplissement, id++, nom, 0));
			}

			// allcards now holds 24 souvenirs, 33 encounters, 24 hot springs, 12 meals and 4
			// achievements, 97 cards in that order. This has to happen before the Crossroads cards
			// are made, because their ids are counted from this list.
			gm.allcards.AddRange(gm.souvenirs);
			gm.allcards.AddRange(gm.rencontres);
			gm.allcards.AddRange(gm.sourceschaudes);
			gm.allcards.AddRange(gm.repas);
			gm.allcards.AddRange(gm.accomplissements);

			Transform crossroads = new GameObject("Crossroads").transform;
			crossroads.SetParent(root.transform);
			foreach (var t in calligraphyTable)
			{
				// The calligraphies count as encounters, so with 33 encounters already listed they
				// get ids 33 to 36; each costs 1.
				CardClass c = NewCrossroadsCard(gm, crossroads, CardClass.Categories.Rencontre, t.callygraphy.ToString(), 1, t.description);
				c.callygraphy = t.callygraphy;
				gm.calligraphies.Add(c);
			}
			foreach (var t in legendaryTable)
			{
				// Legendary souvenirs count as shop cards and follow the 24 souvenirs, with ids 24
				// to 26.
				CardClass c = NewCrossroadsCard(gm, crossroads, CardClass.Categories.Echoppe, t.nom, t.cout, "A legendary souvenir.");
				c.isLegendary = true;
				c.pointDeVictoire = t.points;
				gm.souvenirslegendaires.Add(c);
			}
			foreach (var t in amuletTable)
			{
				// No Temple card exists before these, so the amulets take ids 0 to 5.
				CardClass c = NewCrossroadsCard(gm, crossroads, CardClass.Categories.Temple, t.amulet.ToString(), t.cout, t.description);
				c.amulet = t.amulet;
				gm.amulets.Add(c);
			}
			foreach (int points in cerisierTable)
			{
				// Cherry trees are the first Panorama cards, so they take ids 0 to 3.
				CardClass c = NewCrossroadsCard(gm, crossroads, CardClass.Categories.Panorama, "Cerisier " + points, 0, "A cherry tree.");
				c.pointDeVictoire = points;
				gm.cerisier.Add(c);
			}
			foreach (int points in bathouseTable)
			{
				// Bathhouses follow the 24 hot springs as SourceChaude cards, with ids 24 to 27,
				// which leaves 118 cards in allcards.
				CardClass c = NewCrossroadsCard(gm, crossroads, CardClass.Categories.SourceChaude, "Bathouse " + points, 0, "A bathhouse.");
				c.pointDeVictoire = points;
				gm.bathouses.Add(c);
			}
		}

		// A Crossroads card, numbered after the cards of its category.
		static CardClass NewCrossroadsCard(GameManager gm, Transform deck, CardClass.Categories categorie, string nom, int cout, string description)
		{
			// The id is the number of cards of this category that allcards already holds; because
			// each new card is then added to allcards, the next card of that category gets the
			// next number.
			CardClass c = NewCard(deck, categorie, gm.allcards.FindAll(a => a.categorie == categorie).Count, nom, cout);
			c.description = description;
			gm.allcards.Add(c);
			return c;
		}

		// The road: inns at 0, 14, 27, 41 and 54, the other stations from the table; day d's group
		// holds the stations after the inn that starts it, up to the inn that ends it (day 1 also the
		// first inn).
		static void BuildBoard(GameObject prefabNuage)
		{
			GameObject plateau = new GameObject("Plateau");
			GameObject stationsRoot = new GameObject("Stations");
			stationsRoot.transform.SetParent(plateau.transform);
			List<GameObject> days = new List<GameObject>();
			for (int d = 1; d <= 4; d++)
			{
				// Creates the groups Journee1_TokyoAido to Journee4_TokyoAido, held in the list at
				// indices 0 to 3.
				GameObject day = new GameObject("Journee" + d + "_TokyoAido");
				day.transform.SetParent(stationsRoot.transform);
				days.Add(day);
			}

			List<GameObject> stations = new List<GameObject>();
			int k = 0;
			for (int id = 0; id < StationCount; id++)
			{
				int day = 0;
				// Moves on to the next day while the id lies past that day's closing inn: id 14
				// stays at day index 0, id 15 goes to 1, and id 54 ends at 3, where the loop
				// stops.
				while (day < 3 && id > Relais[day + 1])
				{
					day++;
				}
				GameObject go = new GameObject("Station_" + id);
				go.tag = "Station";
				go.transform.SetParent(days[day].transform);
				// Stations are laid along the x axis 2 units apart, which puts station 54 at x =
				// 108.
				go.transform.position = new Vector3(id * 2f, 0f, 0f);
				StationClass s = go.AddComponent<StationClass>();
				s.id = id;
				if (System.Array.IndexOf(Relais, id) >= 0)
				{
					s.type = StationClass.Stations.Relais;
					s.nom = "Relais";
				}
				else
				{
					// k counts only the non-inn stations, so the cycle does not restart at an inn:
					// station 15 takes row 0 with k = 13, and the last one, station 53, takes row
					// 10 with k = 49.
					var row = stationTable[k % stationTable.Length];
					k++;
					s.type = row.type;
					s.nom = row.nom;
					s.doubleemplacement = row.doubleemplacement;
				}
				// Every station gets one place here, inns included; inns keep doubleemplacement
				// false.
				s.emplacements = 1;
				s.touchParticlesEffect = prefabNuage;
				go.AddComponent<SphereCollider>();
				// The Crossroads annex (reached by boat) of the panoramas, hot springs and farms,
				// shown when Crossroads is on.
				if (s.type == StationClass.Stations.Panorama || s.type == StationClass.Stations.SourceChaude || s.type == StationClass.Stations.Ferme)
				{
					GameObject annexe = new GameObject("Annexe_Crossroads");
					annexe.transform.SetParent(go.transform);
					annexe.transform.localPosition = new Vector3(1f, 0f, 1f);
					annexe.AddComponent<CheckCrossroadsScript>();
					GameObject bateau = new GameObject("Bateau");
					bateau.tag = "Annexe";
					bateau.transform.SetParent(annexe.transform);
					bateau.AddComponent<SphereCollider>();
				}
				go.AddComponent<AudioSource>();
				GameObject batiment = new GameObject("Batiment");
				batiment.transform.SetParent(go.transform);
				// The building sits one unit forward of its station.
				batiment.transform.localPosition = new Vector3(0f, 0f, 1f);
				stations.Add(go);
			}

			PlateauManager pm = plateau.AddComponent<PlateauManager>();
			// Listed in id order, so index and id agree, which the camera paths in Build rely on.
			pm.stations = stations;
			pm.days = days;
			pm.panneaux = new List<GameObject>();
		}

		static void BuildPlayers()
		{
			// Makes Player1 to Player5, each carrying the player, AI and vertex colour scripts;
			// Player(n) finds them by these names.
			for (int i = 1; i <= 5; i++)
			{
				GameObject go = new GameObject("Player" + i);
				go.tag = "Player";
				go.AddComponent<PlayerClass>();
				go.AddComponent<IAScript>();
				go.AddComponent<NewVertexColorScript>();
			}
		}

		public static GameObject Station(int id)
		{
			// Reaches the board through PlateauManager.pm, so it works only after Build has made
			// the board.
			return PlateauManager.pm.FindStationByID(id);
		}

		public static PlayerClass Player(int n)
		{
			// GameObject.Find only sees active objects and returns null otherwise, so n must be 1
			// to 5 and that object active, or GetComponent throws.
			return GameObject.Find("Player" + n).GetComponent<PlayerClass>();
		}

		public static PlayerClass CurrentPlayer()
		{
			// A Unity object tests false when it is null or destroyed, so this also returns null
			// right after the current player object has been destroyed.
			return UIManager.uim.currentPlayer ? UIManager.uim.currentPlayer.GetComponent<PlayerClass>() : null;
		}

		/// <summary>
		/// A tap of the touch device on that object (a station of the board, say).
		/// </summary>
		public static void Tap(GameObject picked)
		{
			// Only the picked object and a single touch are set; every other Gesture field keeps
			// its default.
			EasyTouch.Fire_SimpleTap(new Gesture { pickedObject = picked, touchCount = 1 });
		}

		public static void DoubleTap(GameObject picked)
		{
			// Builds the same gesture as Tap, sent as a double tap.
			EasyTouch.Fire_DoubleTap(new Gesture { pickedObject = picked, touchCount = 1 });
		}
	}
}
