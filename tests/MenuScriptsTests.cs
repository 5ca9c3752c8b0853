/*
 * Tests scripts that need only Unity and LitJson. Each test builds components on new GameObjects,
 * sets their fields as the Inspector would, calls methods or runs frames, then checks the active
 * scene, PlayerPrefs, the screen size, mixer values or the opened URL.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts that need only Unity: splash, player name, screen resolution, sound levels, LitJson.
public class MenuScriptsTests : EngineScene
{
	[Fact]
	public void SplashScreenLoadsTheMenuAfterTwoAndAHalfSeconds()
	{
		new GameObject("Splash").AddComponent<SplashScreenScript>();

		// At 2.4 s the menu must not be loaded yet, and it must be within the next two seconds.
		EngineHost.RunSeconds(2.4f);
		Assert.NotEqual("menu", SceneManager.GetActiveScene().name);

		Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "menu", 2f));
	}

	[Fact]
	public void PlayerNameIsStoredShownKeptWhenTheEntryIsEmptyAndShared()
	{
		Text current = Make<Text>("CurrentName_Text", new GameObject("CurrentName_Panel").transform);
		InputField input = Make<InputField>("InputField", new GameObject("ModifyName_Panel").transform);
		MenuPanelScript menu = new GameObject("Menu_Panel").AddComponent<MenuPanelScript>();
		menu.currentNamePanel = current.transform.parent.gameObject;
		// Each field holds a parent panel; the input and the current name are children of these
		// panels.
		menu.modifyNamePanel = input.transform.parent.gameObject;

		// With no stored name, Init both shows and stores the default "Player".
		menu.Init();
		Assert.Equal("Player", current.text);
		Assert.Equal("Player", PlayerPrefs.GetString("PlayerName"));

		menu.ShowModifyNamePanel();
		Assert.True(menu.modifyNamePanel.activeSelf);
		input.text = "Hana";
		menu.ValidName();
		Assert.Equal("Hana", current.text);
		Assert.False(menu.modifyNamePanel.activeSelf);

		input.text = string.Empty;
		// An empty entry keeps the name stored before.
		menu.ValidName();
		Assert.Equal("Hana", PlayerPrefs.GetString("PlayerName"));

		ProfilPanelScript profil = new GameObject("Profil_Panel").AddComponent<ProfilPanelScript>();
		profil.playerName = Make<Text>("Name_Text");
		// One frame lets the profile load the stored name.
		EngineHost.Frame();
		Assert.Equal("Hana", profil.playerName.text);

		// The profile share carries it.
		new GameObject("GooglePlay").AddComponent<GooglePlayFonctionnalitesScript>();
		new GameObject("FacebookAPIManager").AddComponent<FacebookAPIManager>().ShareProfilTwitter();
		// The shared URL is decoded, with '+' as space, before the name is looked for.
		Assert.Contains("my name is Hana!", System.Uri.UnescapeDataString(Application.openedURLs[0].Replace('+', ' ')));
	}

	[Fact]
	public void ScreenResolutionIsCappedThenLoweredBySlider()
	{
		// A frame after the script starts, 1440x2560 is expected to be capped at 1080x1920.
		Screen.SetResolution(1440, 2560, true);
		ScreenResolutionManager manager = new GameObject("Settings").AddComponent<ScreenResolutionManager>();
		manager.slider = Make<Slider>("Resolution_Slider");
		EngineHost.Frame();
		Assert.Equal(1080, Screen.width);
		Assert.Equal(1920, Screen.height);

		string[] stored = { "High", "Middle", "Low" };
		// Slider 0, 1 and 2 give full size, four fifths (864x1536) and two thirds (720x1280) of
		// 1080x1920.
		int[] widths = { 1080, 864, 720 };
		int[] heights = { 1920, 1536, 1280 };
		for (int i = 0; i < 3; i++)
		{
			manager.slider.value = i;
			// The choice is stored first, then applied from storage.
			manager.UpdateResolutionPlayerPrefs();
			Assert.Equal(stored[i], PlayerPrefs.GetString("ScreenResolution"));
			manager.UpdateResolution();
			Assert.Equal(widths[i], Screen.width);
			Assert.Equal(heights[i], Screen.height);
		}
	}

	[Fact]
	public void SoundLevelsSetTheMixerAndSilenceBelowMinusForty()
	{
		MixLevels levels = new GameObject("Sound").AddComponent<MixLevels>();
		levels.masterMixer = new AudioMixer();
		float value;

		levels.SetSfxLvl(-10);
		levels.masterMixer.GetFloat("SfxVol", out value);
		Assert.Equal(-10, value);

		levels.SetMusicLvl(-40);
		levels.masterMixer.GetFloat("MusicVol", out value);
		// A level of -40 is expected to be sent as -80, which silences the group; -39 passes
		// unchanged.
		Assert.Equal(-80, value);
		levels.SetMusicLvl(-39);
		levels.masterMixer.GetFloat("MusicVol", out value);
		Assert.Equal(-39, value);

		levels.SetMasterSoundLvl(-45);
		levels.masterMixer.GetFloat("MasterVol", out value);
		Assert.Equal(-80, value);
		levels.SetMasterSoundToOne();
		levels.masterMixer.GetFloat("MasterVol", out value);
		Assert.Equal(0, value);
		levels.SetMasterSoundToZero();
		levels.masterMixer.GetFloat("MasterVol", out value);
		Assert.Equal(-80, value);
	}

	[Fact]
	public void OrderedDictionaryEnumeratorWalksJsonEntriesInOrder()
	{
		// Key b comes before a, so an order kept as read differs from a sorted one.
		JsonData data = JsonMapper.ToObject("{\"b\": 2, \"a\": \"one\"}");
		var entries = new List<KeyValuePair<string, JsonData>> { };
		foreach (string key in data.Keys)
		{
			entries.Add(new KeyValuePair<string, JsonData>(key, data[key]));
		}
		// The wrapper turns each KeyValuePair into a DictionaryEntry for Current, and also exposes
		// it through Key and Value.
		IDictionaryEnumerator walk = new OrderedDictionaryEnumerator(entries.GetEnumerator());

		Assert.True(walk.MoveNext());
		DictionaryEntry first = (DictionaryEntry)walk.Current;
		Assert.Equal("b", first.Key);
		Assert.Equal(2, (int)(JsonData)first.Value);
		Assert.True(walk.MoveNext());
		Assert.Equal("a", walk.Key);
		Assert.Equal("one", (string)(JsonData)walk.Value);
		Assert.False(walk.MoveNext());
	}
}
