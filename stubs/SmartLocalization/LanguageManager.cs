// Small working replacement for SmartLocalization's LanguageManager: loads a language's texts from
// Resources/Localization/Language.<code>.txt beside the program, one key=value a line.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance
		{
			get { return instance ?? (instance = new LanguageManager()); }
		}

		/// <summary>Where there is no file for the code, the language stays as it was.</summary>
		public void ChangeLanguage(string _code)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "Language." + _code + ".txt");
			if (!File.Exists(path))
				return;
			texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					texts[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}

		public string GetTextValue(string _key)
		{
			return texts.TryGetValue(_key, out string text) ? text : null;
		}
	}
}
