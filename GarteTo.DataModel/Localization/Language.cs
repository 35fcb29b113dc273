using System;
using System.Collections.Generic;

namespace GarteTo.DataModel.Localization
{
	/// <summary>
	/// A set of localization files. A text that no file holds keeps the code's default, so the
	/// default language, which holds no file, gives every default.
	/// </summary>
	public class Language
	{
		private static readonly Language defaultLanguage = new Language();
		private static Language currentLanguage = defaultLanguage;

		private readonly List<LocalizationFile> files = new List<LocalizationFile>();

		public static Language DefaultLanguage
		{
			get { return defaultLanguage; }
		}

		public static Language CurrentLanguage
		{
			get { return currentLanguage; }
			set { currentLanguage = value; }
		}

		public void AddLocalizationFile(LocalizationFile localizationFile)
		{
			files.Add(localizationFile);
		}

		public string GetString(string section, string key, string defaultValue)
		{
			string value;
			foreach (LocalizationFile file in files)
			{
				if (file.TryGetString(section, key, out value))
					return value;
			}
			return defaultValue;
		}
	}
}
