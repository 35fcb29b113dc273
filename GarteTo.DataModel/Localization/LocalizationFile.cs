using System;
using System.Collections.Generic;
using System.IO;

namespace GarteTo.DataModel.Localization
{
	/// <summary>
	/// A text file of "[section]" lines, each followed by "key=value" lines. Blank lines and lines
	/// starting with ';' are skipped.
	/// </summary>
	public class LocalizationFile
	{
		private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public void Read(string path)
		{
			string section = String.Empty;
			foreach (string line in File.ReadAllLines(path))
			{
				string text = line.Trim();
				int separator = text.IndexOf('=');
				if (text.StartsWith("[") && text.EndsWith("]"))
					section = text.Substring(1, text.Length - 2);
				else if (separator > 0 && !text.StartsWith(";"))
					strings[section + "\n" + text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim();
			}
		}

		internal bool TryGetString(string section, string key, out string value)
		{
			return strings.TryGetValue(section + "\n" + key, out value);
		}
	}
}
