/*
 * Tests drive UnityToPhpAPI's buttons against a ProfileServer started inside the test, and
 * FacebookAPIManager against the FB test hooks, checking achievement progress in
 * Social.reportedProgress and opened links in Application.openedURLs. The constructor sends
 * Console.Out into a StringWriter so tests can wait on the "Upload result is : ..." lines the
 * scripts print, and Dispose puts the console back before the base cleanup. Server answers come
 * back in real time rather than engine time, which is why Until sleeps between frames. ProfileUI
 * attaches the API to the scene's canvas and runs one frame before a test uses its fields.
 */
using System;
using System.IO;
using System.Threading;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The profile and leaderboard server (its stand-in, started here) through UnityToPhpAPI's buttons; Facebook,
// Twitter and the Google Play achievements through FacebookAPIManager and GooglePlayFonctionnalitesScript.
public class ProfileAndSharesTests : EngineScene, IDisposable
{
	/// <summary>
	/// Kept so Dispose can give the console back to later tests.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	public ProfileAndSharesTests()
	{
		// Every console line of the test collects in log and is matched by substring, so each wait
		// looks for text that earlier steps did not print, such as the two-field result after the
		// one-field one.
		Console.SetOut(log);
		// Resets the FB login and share state, so each test starts logged out with shares not
		// accepted.
		FB.ResetForTest();
	}

	/// <summary>
	/// The class lists IDisposable itself, so xUnit's call through the interface reaches this
	/// method although it hides rather than overrides the base Dispose; the console is restored
	/// first, then the base cleanup runs.
	/// </summary>
	public new void Dispose()
	{
		Console.SetOut(console);
		base.Dispose();
	}

	// The server answers in real time: frames run until done, a few milliseconds apart.
	static bool Until(Func<bool> done)
	{
		// The 5 ms sleep each frame gives the server's thread real time to answer; the wait gives
		// up after 100 engine seconds.
		return EngineHost.RunUntil(() => { Thread.Sleep(5); return done(); }, 100f);
	}

	// The profile UI as the scene holds it, talking to the server at databaseUrl.
	static UnityToPhpAPI ProfileUI(string databaseUrl)
	{
		// The API component is attached to the Database_Canvas found in the scene, and its URL set
		// before the frame below runs.
		UnityToPhpAPI api = GameObject.Find("Database_Canvas").AddComponent<UnityToPhpAPI>();
		api._DatabaseURL = databaseUrl;
		EngineHost.Frame();
		return api;
	}

	[Fact]
	public void ServerConnectionIsGreenWhenItAnswersAndRedWithFailWhenDown()
	{
		// The server is created outside a using block so it can be disposed halfway through the
		// test.
		ProfileServer server = new ProfileServer();
		UnityToPhpAPI api = ProfileUI(server.BaseUrl);
		api.loginText.text = "hana";
		api.passwordText.text = "secret";

		api.CheckDatabaseConnexion();
		// The connection image turns yellow as soon as the check starts, and the test then waits
		// for it to leave yellow.
		Assert.Equal(Color.yellow, api.connectImage.color);
		Assert.True(Until(() => api.connectImage.color != Color.yellow));
		Assert.Equal(Color.green, api.connectImage.color);

		server.Dispose();
		api.CheckDatabaseConnexion();
		Assert.True(Until(() => api.connectImage.color != Color.yellow));
		// With the server gone, the check ends red, and a data post prints "fail" and turns the
		// set-data image red.
		Assert.Equal(Color.red, api.connectImage.color);
		api.nameDataToSet.text = "name";
		api.valueDataToSet.text = "Hana";
		api.PostDataFromUrl();
		Assert.True(Until(() => log.ToString().Contains("Upload result is : fail")));
		Assert.Equal(Color.red, api.setDataImage.color);
	}

	[Fact]
	public void ProfileDataIsPostedPutAndGotAndTheLeaderboardRanksIt()
	{
		using (ProfileServer server = new ProfileServer())
		{
			UnityToPhpAPI api = ProfileUI(server.BaseUrl);
			api.nameDataToSet.text = "name";
			api.valueDataToSet.text = "Hana";
			// Each post adds one field to the same profile; the reply holds every field so far,
			// with score sent and returned as the string "12".
			api.PostDataFromUrl();
			Assert.True(Until(() => log.ToString().Contains("Upload result is : {\"name\":\"Hana\"}")));
			api.nameDataToSet.text = "score";
			api.valueDataToSet.text = "12";
			api.PostDataFromUrl();
			Assert.True(Until(() => log.ToString().Contains("Upload result is : {\"name\":\"Hana\",\"score\":\"12\"}")));
			Assert.Equal(Color.green, api.setDataImage.color);

			api.getDataURL.text = "name";
			api.GetDataFromUrl();
			Assert.True(Until(() => api.getDataImage.color == Color.green));
			Assert.Equal("Hana", api.getDataResultValue.text);

			// PutDataFromUrl replaces profile 7 with the JSON in putDatajson; the number 42 comes
			// back later as the string "42".
			api.putDataURL.text = "7";
			api.putDatajson.text = "{\"name\":\"Kenji\",\"score\":42}";
			api.PutDataFromUrl();
			Assert.True(Until(() => log.ToString().Contains("Upload result is : success")));
			Text url = new GameObject("Url_Text").AddComponent<Text>();
			url.text = "7";
			// The example UI's UI_GetData fetches by the url text and writes its result into the
			// API's getDataResultValue.
			new GameObject("ExampleUI").AddComponent<UnityToPhpAPI_ExampleUI>().UI_GetData(url);
			Assert.True(Until(() => api.getDataResultValue.text != "Hana"));
			Assert.Equal("{\"name\":\"Kenji\",\"score\":\"42\"}", api.getDataResultValue.text);

			// An empty country, ten entries starting at rank 0, ranked by "score".
			api.valueCountry.text = "";
			api.valueNB.text = "10";
			api.valueStart.text = "0";
			api.valueGame.text = "score";
			api.PostLeaderboardFromUrl();
			Assert.True(Until(() => api.setLeaderboardImage.color == Color.green));
			// Profile ids are taken from the paths of the put and post URLs, so the expected
			// ranking does not depend on the server's address.
			string kenji = new Uri(api._PutProfilURL + "7").AbsolutePath.Trim('/');
			string hana = new Uri(api._PostProfilURL).AbsolutePath.Trim('/');
			// Kenji (42) ranks first and Hana (12) second.
			Assert.True(Until(() => log.ToString().Contains("Upload result is : [{\"rank\":1,\"profile\":\"" + kenji + "\",\"score\":42},{\"rank\":2,\"profile\":\"" + hana + "\",\"score\":12}]")));

			// Data set at the address in the set-data field goes to that profile.
			api.setDataURL.text = "7";
			// With setDataURL set to 7, the post goes to Kenji's profile and replaces his score 42
			// with "13".
			api.valueDataToSet.text = "13";
			api.PostDataFromUrl();
			Assert.True(Until(() => log.ToString().Contains("Upload result is : {\"name\":\"Kenji\",\"score\":\"13\"}")));
		}
	}

	[Fact]
	public void FacebookLoginShowsTheUsersInfosACancelledOneNoneAndLogoutClearsThem()
	{
		FacebookAPIManager facebook = new GameObject("FacebookAPIManager").AddComponent<FacebookAPIManager>();
		facebook.userinfosLog = new GameObject("UserInfos_Text").AddComponent<Text>();
		EngineHost.Frame();

		facebook.AskLoginFB();
		// Before any sign-in, asking for login leaves the info text empty and the user id null.
		Assert.Equal("", facebook.userinfosLog.text);
		Assert.Null(facebook._fbuserid);

		FB.SignInForTest("1001", "Hana", "hana@mail.test");
		facebook.AskLoginFB();
		// User infos read "User: name | id | email".
		Assert.Equal("User: Hana | 1001 | hana@mail.test", facebook.userinfosLog.text);

		facebook.DisconnectUserFB();
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("", facebook.userinfosLog.text);
	}

	[Fact]
	public void AFacebookUserWhoDeclinesTheEmailIsShownWithoutIt()
	{
		FacebookAPIManager facebook = new GameObject("FacebookAPIManager").AddComponent<FacebookAPIManager>();
		facebook.userinfosLog = new GameObject("UserInfos_Text").AddComponent<Text>();
		EngineHost.Frame();

		FB.SignInForTest("1001", "Hana", null);
		facebook.AskLoginFB();
		// A null email leaves the last field empty but keeps its separator.
		Assert.Equal("User: Hana | 1001 | ", facebook.userinfosLog.text);
	}

	[Fact]
	public void ProfileAndEndOfGameSharesOnFacebookAndTwitterEachUnlockTheirAchievement()
	{
		GooglePlayFonctionnalitesScript googlePlay = new GameObject("GooglePlay").AddComponent<GooglePlayFonctionnalitesScript>();
		FacebookAPIManager facebook = new GameObject("FacebookAPIManager").AddComponent<FacebookAPIManager>();
		EngineHost.Frame();

		facebook.ShareProfilFacebook();
		// Before shares are accepted, a profile share reports no achievement progress.
		Assert.Empty(Social.reportedProgress);
		// Shares are accepted with a null post id, and that still unlocks the Facebook achievement
		// at 100.
		FB.AcceptSharesForTest(null);
		facebook.ShareProfilFacebook();
		Assert.Equal(100.0, Social.reportedProgress[googlePlay.facebookAchievementId]);
		// Clearing the progress makes the next assert prove the end-of-game share reported it
		// anew.
		Social.reportedProgress.Clear();
		facebook.ShareEndGameFacebook();
		Assert.Equal(100.0, Social.reportedProgress[googlePlay.facebookAchievementId]);

		facebook.ShareProfilTwitter();
		Assert.Equal(100.0, Social.reportedProgress[googlePlay.twitterAchievementId]);
		Social.reportedProgress.Clear();
		facebook.ShareEndGameTwitter();
		Assert.Equal(100.0, Social.reportedProgress[googlePlay.twitterAchievementId]);
		// Each Twitter share opens one link: two in all.
		Assert.Equal(2, Application.openedURLs.Count);
		// Neither link contains a space, so the shared text must be encoded in the URL.
		Assert.DoesNotContain(" ", Application.openedURLs[0] + Application.openedURLs[1]);
	}

	[Fact]
	public void AFacebookShareThatAnswersAPostIdUnlocksTheAchievement()
	{
		GooglePlayFonctionnalitesScript googlePlay = new GameObject("GooglePlay").AddComponent<GooglePlayFonctionnalitesScript>();
		FacebookAPIManager facebook = new GameObject("FacebookAPIManager").AddComponent<FacebookAPIManager>();
		EngineHost.Frame();

		// Shares now answer with a post id, and the achievement unlocks just as it does with a
		// null one.
		FB.AcceptSharesForTest("1001_2002");
		facebook.ShareProfilFacebook();
		Assert.Equal(100.0, Social.reportedProgress[googlePlay.facebookAchievementId]);
	}
}
