// Stand-in for Windows Script Host (IWshRuntimeLibrary), which is not served here: only the
// members that ShortcutHelp calls. Save writes the shortcut's properties as Name=value lines.
using System.IO;

namespace IWshRuntimeLibrary
{
	public interface IWshShortcut
	{
		string TargetPath { get; set; }
		string Arguments { get; set; }
		string Description { get; set; }
		string WorkingDirectory { get; set; }
		string IconLocation { get; set; }
		void Save();
	}

	public class WshShellClass
	{
		public object CreateShortcut(string pathLink)
		{
			return new WshShortcut(pathLink);
		}
	}

	internal class WshShortcut : IWshShortcut
	{
		private readonly string fullName;

		internal WshShortcut(string fullName)
		{
			this.fullName = fullName;
		}

		public string TargetPath { get; set; }
		public string Arguments { get; set; }
		public string Description { get; set; }
		public string WorkingDirectory { get; set; }
		public string IconLocation { get; set; }

		/// <summary>
		/// Throws DirectoryNotFoundException when the link's folder is absent.
		/// </summary>
		public void Save()
		{
			File.WriteAllLines(fullName, new string[] {
				"TargetPath=" + TargetPath,
				"Arguments=" + Arguments,
				"Description=" + Description,
				"WorkingDirectory=" + WorkingDirectory,
				"IconLocation=" + IconLocation });
		}
	}
}
