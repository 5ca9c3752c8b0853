// Stand-in for Unity: Social, the social platform (Google Play achievements on the phone). Like Unity's local
// platform, the local user signs in and achievement progress is kept in this process.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();

		// Achievement id -> the last progress reported (0 to 100).
		public static readonly Dictionary<string, double> reportedProgress = new Dictionary<string, double>();

		static Social()
		{
			EngineHost.OnReset += () =>
			{
				reportedProgress.Clear();
				user.signedIn = false;
			};
		}

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reportedProgress[achievementID] = progress;
			if (callback != null)
			{
				callback(true);
			}
		}

		sealed class LocalUser : ILocalUser
		{
			internal bool signedIn;

			public bool authenticated
			{
				get { return signedIn; }
			}

			public void Authenticate(Action<bool> callback)
			{
				signedIn = true;
				if (callback != null)
				{
					callback(true);
				}
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The signed-in user of the social platform.
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
