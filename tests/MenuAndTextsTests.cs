/*
 * Tests the menu, settings, localised texts, dialogue and tutorial scripts by building GameObjects
 * on the hosted engine, setting the fields the Inspector would set, then calling methods, running
 * frames and checking active states, texts and PlayerPrefs. Most tests go through StartGame, whose
 * single frame lets the main scene's start-up set the singletons the tests read, such as
 * UIManager.uim and GameManager.gm. PlayerPrefs outlive EngineHost.Reset, so a stored setting can
 * be read back as if on a later launch.
 */
using System.Collections.Generic;
using AmplifyBloom;
using AmplifyColor;
using AmplifyMotion;
using Example;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu, the settings, the texts from keys and the dialogues.
public class MenuAndTextsTests : EngineScene
{
	[Fact]
	public void AvatarChosenIsStoredAndTheOtherMarksHide()
	{
		new GameObject("PlayerPrefsScript").AddComponent<PlayerPrefsScript>();
		SelectAvatarScript select = new GameObject("Avatars_Panel").AddComponent<SelectAvatarScript>();
		// The check below expects id 2 to leave only the second of these three marks shown, so the
		// ids counted here start at 1.
		select.validationImages = new GameObject[] { new GameObject("Valid1"), new GameObject("Valid2"), new GameObject("Valid3") };

		select.SetAvatarSelectedId(2);
		select.HideOtherValidationImages();

		Assert.Equal(2, PlayerPrefs.GetInt("AccountAvatar"));
		Assert.Equal(new bool[] { false, true, false }, System.Array.ConvertAll(select.validationImages, g => g.activeSelf));

		// The next launch reads the stored choice back.
		EngineHost.Reset();
		// After Reset, a fresh PlayerPrefsScript is expected to load AccountAvatar into
		// _accountAvatar.
		PlayerPrefsScript pps = new GameObject("PlayerPrefsScript").AddComponent<PlayerPrefsScript>();
		Assert.Equal(2, pps._accountAvatar);
	}

	[Fact]
	public void NdaScreenShowsTheLoadingThenTheMenu()
	{
		BetaNDAScript nda = new GameObject("NDA_Panel").AddComponent<BetaNDAScript>();
		nda.loadingPanel = new GameObject("Loading_Panel");
		// The panel starts hidden so that the next check proves LaunchGame shows it.
		nda.loadingPanel.SetActive(false);
		nda.loadingBar = new GameObject("LoadingBar");
		// The text is never assigned to the script, yet the test expects the percentages in it, so
		// the script must reach it on its own.
		Text loadingText = Make<Text>("LoadingText");

		nda.LaunchGame();
		Assert.True(nda.loadingPanel.activeSelf);
		List<string> shown = new List<string>();
		// The lambda records the text on every frame until the menu scene is active; RunUntil
		// gives false if that takes more than one second.
		Assert.True(EngineHost.RunUntil(() =>
		{
			shown.Add(loadingText.text);
			return SceneManager.GetActiveScene().name == "menu";
		}, 1f));
		// The load halts at 0.9 until activation, which the screen shows as 100%.
		Assert.Contains("40% 70% 100%", string.Join(" ", shown));
	}

	// A local game of one human and two computer travellers, the human's two travellers dealt.
	static void StartGame()
	{
		MainScene.SetLocalGamePrefs(3, 2);
		MainScene.Build();
		// One frame runs the scene's start-up before any singleton is read.
		EngineHost.RunFrames(1);
	}

	[Fact]
	public void SettingsPanelShowsTheStoredSettingsAndGraphicsSwitchIsStored()
	{
		// The stored language code is expected at dropdown index 10 and the muted FX as FXOff
		// shown; music, left unstored, shows as on.
		PlayerPrefs.SetString("Language", "ja-JP");
		PlayerPrefs.SetInt("isFxMuted", 1);
		StartGame();

		UIManager.uim.ShowSettingsMenuPanel();
		Transform menu = UIManager.uim.menu_Panel.transform;
		Assert.True(menu.gameObject.activeSelf);
		Assert.Equal(10, menu.Find("LanguageText/Dropdown").GetComponent<Dropdown>().value);
		Assert.False(menu.Find("FXSound/FXOn").gameObject.activeSelf);
		Assert.True(menu.Find("FXSound/FXOff").gameObject.activeSelf);
		Assert.True(menu.Find("MusicSound/MusicOn").gameObject.activeSelf);
		Assert.False(menu.Find("MusicSound/MusicOff").gameObject.activeSelf);

		CameraNewControlsScript camera = CameraNewControlsScript.ccs;
		// Each call flips the stored flag: 0 to 1, then back to 0, and the off state also disables
		// the three Amplify effects and the depth of field.
		camera.SetEnhancedGraphics();
		Assert.Equal(1, PlayerPrefs.GetInt("EnhancedGraphics"));
		camera.SetEnhancedGraphics();
		Assert.Equal(0, PlayerPrefs.GetInt("EnhancedGraphics"));
		Assert.False(camera.GetComponent<AmplifyColorEffect>().enabled);
		Assert.False(camera.GetComponent<AmplifyMotionEffect>().enabled);
		Assert.False(camera.GetComponent<AmplifyBloomEffect>().enabled);
		Assert.False(camera.depthOfField.enabled);
	}

	[Fact]
	public void AskNamePanelNamesEachPlayerOfTheLocalGame()
	{
		StartGame();
		UIManager uim = UIManager.uim;
		Transform bulle = uim.askName_Panel.transform.Find("Bulle_Panel/Fond_Image");
		InputField input = bulle.Find("Titre_Text/InputField").GetComponent<InputField>();
		Button validate = bulle.Find("Button_ValidName/Button_Validation").GetComponent<Button>();

		// The number picks the player being named and appears in the title as "Player #2".
		uim.SetAskNamePanel(2);
		uim.ShowAskNamePanel();
		Assert.Equal("Player #2", bulle.Find("Text").GetComponent<Text>().text);
		// With the field still empty, validation keeps the panel open and stores nothing.
		validate.onClick.Invoke();
		Assert.True(uim.askName_Panel.activeSelf);
		Assert.Null(PlayerManager.pmscript.pseudosplayers[2]);

		TypeName(input, "Hana");
		validate.onClick.Invoke();
		Assert.False(uim.askName_Panel.activeSelf);
		// The field is cleared so the next player starts from an empty entry.
		Assert.Equal("", input.text);

		uim.SetAskNamePanel(3);
		uim.ShowAskNamePanel();
		TypeName(input, "Ren");
		validate.onClick.Invoke();
		// pseudosplayers is indexed by player number, so only slots 2 and 3 hold names and slots 0
		// and 1 stay null.
		Assert.Equal(new string[] { null, null, "Hana", "Ren" }, new List<string>(PlayerManager.pmscript.pseudosplayers).GetRange(0, 4));
	}

	// The device's keyboard: the field and the text it shows.
	static void TypeName(InputField input, string name)
	{
		input.text = name;
		// Both are set so that whichever of the two the validation reads holds the name.
		input.transform.Find("Text").GetComponent<Text>().text = name;
	}

	[Fact]
	public void TextsFromKeysReadAsWordsAndFollowTheLanguage()
	{
		StartGame();
		LanguageManager language = LanguageManager.Instance;
		foreach (CharacterClass traveller in GameManager.gm.allvoyageurs)
		{
			// The key is passed as the message, so a failure names the key with no text.
			Assert.False(string.IsNullOrEmpty(language.GetTextValue(traveller.pouvoirDescription)), traveller.pouvoirDescription);
		}
		foreach (CardClass card in GameManager.gm.rencontres)
		{
			Assert.False(string.IsNullOrEmpty(language.GetTextValue(card.description)), card.description);
		}

		Transform choice = UIManager.uim.sceneChoixPersonnage.transform;
		// Index 1 of saveCharacter is the traveller offered on the right.
		CharacterClass right = UIManager.uim.saveCharacter[1];
		Assert.Equal(language.GetTextValue(right.pouvoirDescription), choice.Find("ChoixDroite/WorldCanvas/PersonnagePouvoir_Text").GetComponent<Text>().text);

		// A scene text under the right-hand traveller, and the shop keeper's words.
		SetLocalizationTextScript lockText = choice.Find("ChoixDroite/WorldCanvas/Lock_Text").gameObject.AddComponent<SetLocalizationTextScript>();
		// The two arrays go in parallel: the key at index i fills the text at index i.
		lockText.emplacementsTextes = new Text[] { lockText.GetComponent<Text>() };
		lockText.balisesLocalizationNames = new string[] { "SmartLocalization.Menu.Loading" };
		GameObject shopText = UIManager.uim.sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Rencontre_Shokunin/Shokunin SkeletonRenderer/Canvas/Dial_Panel/Window_Image/Text").gameObject;
		ChangeTextDynamicScript keeper = shopText.GetComponent<ChangeTextDynamicScript>();
		keeper.emplacementText = shopText.GetComponent<Text>();
		keeper.baliseLocalizationName = "SmartLocalization.MainScene.MarchandWelcome";
		UIManager.uim.sceneShop.SetActive(true);
		// Activating the shop and running one frame lets both scripts write their first texts.
		EngineHost.Frame();
		Assert.Equal("Loading...", lockText.emplacementsTextes[0].text);
		Assert.Equal("Welcome to my shop, traveller!", keeper.emplacementText.text);

		UIManager.uim.SetItemsAnimators();
		// After SetItemsAnimators and a language change, the lock text is expected to show the
		// right traveller's power, and the keeper moves on to his next line.
		language.OnChangeLanguage(language);
		Assert.Equal(language.GetTextValue(right.pouvoirDescription), lockText.emplacementsTextes[0].text);
		Assert.Equal("Have a look at my wares. Tap a souvenir to choose it.", keeper.emplacementText.text);
	}

	[Fact]
	public void IntroductionDialogueShowsItsTextsOneByOneThenOpensTheTravellerChoice()
	{
		StartGame();
		UIManager uim = UIManager.uim;
		// The introduction over the board, before the choice.
		uim.sceneChoixPersonnage.SetActive(false);
		// The choice is hidden and the introduction shown, so the check at the end proves the
		// dialogue's close opens the choice.
		uim.introduction_Panel.SetActive(true);
		Transform layer = uim.canvas_UI.transform.Find("TransitionForward_Layer");
		GameObject bubbleHolder = uim.introduction_Panel.transform.Find("Dialogue").gameObject;
		DialogueManager dialogue = bubbleHolder.AddComponent<DialogueManager>();
		Transform bubble = dialogue.dialogueBulle.transform;
		Text said = bubble.Find("Dialogue_Text").GetComponent<Text>();

		// A dialogue left before its end is replaced whole by the next.
		dialogue.SetDialogueBulle("Guide", 0, new List<string> { "Good morning.", "Left unread." }, null);
		// The last argument names the step run once the dialogue closes; the earlier call passed
		// null, so it would have opened nothing.
		dialogue.SetDialogueBulle("Guide", 0, new List<string> { "Welcome, traveller.", "Choose who walks to Kyoto." }, "LaunchTravelerChoice");
		dialogue.ShowDialogueBulle();
		Assert.Equal("Welcome, traveller.", said.text);
		Assert.Equal("Guide", bubble.Find("Nom_Text").GetComponent<Text>().text);
		// Next shows while texts remain and End only on the last one.
		Assert.True(bubble.Find("Next_Button").gameObject.activeSelf);
		Assert.False(bubble.Find("End_Button").gameObject.activeSelf);

		dialogue.LaunchNextText();
		Assert.Equal("Choose who walks to Kyoto.", said.text);
		Assert.False(bubble.Find("Next_Button").gameObject.activeSelf);
		Assert.True(bubble.Find("End_Button").gameObject.activeSelf);

		dialogue.HideDialogueBulle();
		Assert.True(dialogue.dialogueBulle.GetComponent<Animator>().GetBool("hideDialogue"));
		// At 0.9 s the panel is still up while the transition plays; by 1.1 s in all it is closed,
		// the layer fully transparent and the choice shown.
		EngineHost.RunSeconds(0.9f);
		Assert.True(uim.introduction_Panel.activeSelf);
		Assert.True(layer.GetComponent<Animator>().GetBool("isTransition"));
		EngineHost.RunSeconds(0.2f);
		Assert.False(uim.introduction_Panel.activeSelf);
		Assert.Equal(0f, layer.GetComponent<Image>().color.a);
		Assert.True(uim.sceneChoixPersonnage.activeSelf);
	}

	[Fact]
	public void TutorialGuidesTheFirstMoveIntoTheShopAndThePurchase()
	{
		MainScene.SetLocalGamePrefs(3, 2);
		// The tutorial flag fixes the deal as ZenEmon and Sasayakko, and the guide panels then
		// lead each step.
		PlayerPrefs.SetInt("isTutorial", 1);
		MainScene.Build();
		EngineHost.RunFrames(1);
		UIManager uim = UIManager.uim;
		Assert.Equal("ZenEmon Sasayakko", string.Join(" ", uim.saveCharacter.ConvertAll(c => c.nom.ToString())));
		Assert.True(uim.guideTravelersChoice_Panel.activeSelf);
		uim.ShowHelpSelectionPersoZenEmon();
		Assert.False(uim.guideTravelersChoice_Panel.activeSelf);
		Assert.True(uim.guideTravelerZenEmonChoice_Panel.activeSelf);
		uim.ValiderChoixPersonnage(0);
		uim.LancerPartie();
		// Waits up to ten seconds for a current player and for the camera's scripted move to end.
		Assert.True(EngineHost.RunUntil(() => MainScene.CurrentPlayer() != null && !CameraNewControlsScript.ccs.isScripted, 10f));
		PlayerClass me = MainScene.CurrentPlayer();
		Assert.False(me.isIA);
		Assert.Equal(CharacterClass.CharacterName.ZenEmon, me.personnage.nom);

		Transform guide = uim.guideFirstInn_Panel.transform;
		MainScene.Tap(MainScene.Station(2));
		// Two taps on station 2 leave the player at station 0; the guide instead points toward the
		// shop.
		MainScene.Tap(MainScene.Station(2));
		Assert.Equal(0, me.stationActuelle.GetComponent<StationClass>().id);
		Assert.True(guide.Find("DialogueBox_EnterShop2").gameObject.activeSelf);
		MainScene.Tap(MainScene.Station(1));
		Assert.True(guide.Find("DialogueBox_ValidateShop").gameObject.activeSelf);
		// The first tap on the shop shows the confirmation box, the second moves the player there.
		MainScene.Tap(MainScene.Station(1));
		Assert.Equal(1, me.stationActuelle.GetComponent<StationClass>().id);
		Assert.False(uim.guideFirstInn_Panel.activeSelf);

		Assert.True(EngineHost.RunUntil(() => guide.Find("DialogueBox_InsideShop").gameObject.activeSelf, 10f));
		Assert.True(uim.sceneShop.activeSelf);
		GameObject souvenir = uim.sceneShop.transform.Find("CameraEchoppe/SceneEchoppe/Etablit/Souvenir1/Objet").gameObject;
		int coins = me.piece;
		MainScene.Tap(souvenir);
		// Two taps select and buy the souvenir, which costs one coin.
		MainScene.Tap(souvenir);
		Assert.Equal(coins - 1, me.piece);
		Assert.False(guide.Find("DialogueBox_InsideShop").gameObject.activeSelf);
		Assert.True(guide.Find("DialogueBox_BoughtItem").gameObject.activeSelf);

		uim.QuitEchoppe(null);
		// Two seconds after leaving, the tutorial is marked done, its closing box is shown, and
		// the turn has not passed.
		EngineHost.RunSeconds(2f);
		Assert.True(CameraNewControlsScript.ccs.tutoShopDone);
		Assert.True(guide.Find("DialogueBox_EndShop").gameObject.activeSelf);
		Assert.Same(me, MainScene.CurrentPlayer());
	}
}
