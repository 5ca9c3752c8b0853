// Stand-in for SmartLocalization (the game's texts): a working replacement that reads the game's language
// file, src/Resources/Localization/English.txt, one "key=value" line per key.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class SmartCultureInfo
	{
		public string languageCode;

		public SmartCultureInfo(string languageCode)
		{
			this.languageCode = languageCode;
		}
	}

	public class LanguageManager : MonoBehaviour
	{
		// The language file to read; when null, the copy next to the assemblies
		// (Resources/Localization/English.txt), else src/Resources/Localization/English.txt found upward
		// from the current folder or the assemblies' folder.
		public static string languageFilePath;

		static LanguageManager instance;

		public ChangeLanguageEventHandler OnChangeLanguage;

		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		// Made on first use, on its own object, like the plug-in's.
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
				}
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		void Awake()
		{
			instance = this;
			CurrentlyLoadedCulture = new SmartCultureInfo("en");
			foreach (string line in File.ReadAllLines(FindLanguageFile()))
			{
				int equals = line.IndexOf('=');
				if (equals > 0) texts[line.Substring(0, equals)] = line.Substring(equals + 1);
			}
		}

		// The text of that key, or null when the language file has no such key.
		public string GetTextValue(string key)
		{
			string text;
			return key != null && texts.TryGetValue(key, out text) ? text : null;
		}

		static string FindLanguageFile()
		{
			if (languageFilePath != null) return languageFilePath;
			string copy = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "English.txt");
			if (File.Exists(copy)) return copy;
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
				{
					string candidate = Path.Combine(folder.FullName, "src", "Resources", "Localization", "English.txt");
					if (File.Exists(candidate)) return candidate;
				}
			}
			throw new FileNotFoundException("SmartLocalization: the language file English.txt was not found (set LanguageManager.languageFilePath).");
		}
	}
}
