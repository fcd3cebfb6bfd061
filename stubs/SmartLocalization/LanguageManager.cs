// Stand-in for Smart Localization (outside code): the texts of one language, read from Resources "Languages/<code>" (key=value lines).
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;

		Dictionary<string, string> texts;

		// Made on first use and kept across scenes, unless the scene already holds one.
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<LanguageManager>();
				}
				return instance;
			}
		}

		void Awake()
		{
			if (instance == null)
				instance = this;
		}

		public void ChangeLanguage(string code)
		{
			TextAsset file = (TextAsset)Resources.Load("Languages/" + code);
			texts = new Dictionary<string, string>();
			foreach (string line in file.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			Debug.Log("[language] " + code);
		}

		public string GetTextValue(string key)
		{
			if (texts == null)
				ChangeLanguage("en");
			return texts[key];
		}
	}
}
