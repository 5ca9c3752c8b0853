// Stand-in for Unity: Application (data path, platform, OpenURL recorded instead of opened).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		// The addresses OpenURL was asked to open, in order.
		public static readonly List<string> openedURLs = new List<string>();

		public static string persistentDataPath
		{
			get { return EngineHost.dataFolder; }
		}

		// The platform this process runs on.
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS())
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		// True while a scene load started with LoadSceneAsync has not completed.
		public static bool isLoadingLevel
		{
			get { return SceneManager.isLoading; }
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
		}
	}
}
