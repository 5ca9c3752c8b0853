using UnityEngine;

/// <summary>
/// Google Play: signs the player in on start, and unlocks the achievements for sharing on
/// Facebook and on Twitter.
/// </summary>
public class GooglePlayFonctionnalitesScript : MonoBehaviour
{
	public static GooglePlayFonctionnalitesScript gpf;

	public string facebookAchievementId = "achievement_share_facebook";
	public string twitterAchievementId = "achievement_share_twitter";

	void Awake()
	{
		gpf = this;
	}

	void Start()
	{
		Social.localUser.Authenticate(success =>
		{
			if (!success)
			{
				Debug.Log("Google Play sign-in failed");
			}
		});
	}

	public void UpdateFacebookAchievement()
	{
		UnlockAchievement(facebookAchievementId);
	}

	public void UpdateTwitterAchievement()
	{
		UnlockAchievement(twitterAchievementId);
	}

	void UnlockAchievement(string achievementId)
	{
		if (Social.localUser.authenticated)
		{
			Social.ReportProgress(achievementId, 100.0, success =>
			{
				Debug.Log("Achievement " + achievementId + (success ? " unlocked" : " not unlocked"));
			});
		}
	}
}
