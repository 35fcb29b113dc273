/*
 * Runs the ShortcutHelp program under Mono against registry hives and Programs folders made under
 * a temporary root. It checks where the Documentation link is written, what it holds, and that
 * removal deletes it. The constructor builds the registry before each test, and Run points HOME
 * and MONO_REGISTRY_PATH at it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test gives ShortcutHelp a registry of its own: Mono keeps the user's registry under
	/// $HOME/.mono/registry and the machine's under MONO_REGISTRY_PATH.
	/// </summary>
	public class ShortcutHelpTests
	{
		/// <summary>
		/// Registry key holding the Programs and Common Programs folder paths, written in lower
		/// case as the folder names.
		/// </summary>
		private const string ShellFolders = @"software\microsoft\windows\currentversion\explorer\shell folders";

		private readonly string root = Programs.NewFolder();
		private readonly string userPrograms;
		private readonly string allUsersPrograms;
		/// <summary>
		/// The product subfolder is taken from IsCurrentUser's only string literal, read out of its
		/// IL.
		/// </summary>
		private readonly string productFolder = Programs.Literals(typeof(ShortcutHelp.ShortcutHelp), "IsCurrentUser").Single();

		/// <summary>
		/// Points Programs to root/user, Common Programs to root/all, and the help install folder
		/// to root with a trailing slash. The empty dexplore.exe gives the link a target file.
		/// </summary>
		public ShortcutHelpTests()
		{
			userPrograms = Path.Combine(root, "user");
			allUsersPrograms = Path.Combine(root, "all");
			SetValue(Path.Combine(root, "home", ".mono", "registry", "CurrentUser"), ShellFolders, "Programs", userPrograms);
			SetValue(Path.Combine(root, "machine", "LocalMachine"), ShellFolders, "Common Programs", allUsersPrograms);
			SetValue(Path.Combine(root, "machine", "LocalMachine"), @"software\microsoft\msdn\9.0", "InstallDir", root + "/");
			File.WriteAllText(Path.Combine(root, "dexplore.exe"), string.Empty);
		}

		/// <summary>
		/// Writes one string value the way Mono's registry stores it: a folder per key, holding
		/// values.xml.
		/// </summary>
		private static void SetValue(string hive, string key, string name, string value)
		{
			// Each backslash-separated part of the key becomes a nested folder.
			string folder = Path.Combine(hive, key.Replace('\\', Path.DirectorySeparatorChar));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "values.xml"),
				"<values><value name=\"" + name + "\" type=\"string\">" + value + "</value></values>");
		}

		private void Run(string arguments)
		{
			Programs.Run(typeof(ShortcutHelp.ShortcutHelp).Assembly, arguments, new Dictionary<string, string> {
				{ "HOME", Path.Combine(root, "home") },
				{ "MONO_REGISTRY_PATH", Path.Combine(root, "machine") } });
		}

		private string LinkIn(string programs)
		{
			// Builds the path with backslashes, as the program does; callers turn them into
			// slashes before touching the file system.
			return programs + productFolder + @"\Documentation.lnk";
		}

		[Fact]
		public void CreateWritesTheLinkToDocumentExplorerAndRemoveDeletesIt()
		{
			// Only the all-users product folder exists, so the link goes there.
			Directory.CreateDirectory((allUsersPrograms + productFolder).Replace('\\', '/'));
			// "c" creates the link, with /icons as the folder its icon path starts from.
			Run("c /icons");

			string link = LinkIn(allUsersPrograms);
			List<string> literals = Programs.Literals(typeof(ShortcutHelp.ShortcutHelp), "CreateShortcut");
			// The link is read back as key=value lines. Its arguments and description are checked
			// against CreateShortcut's own literals.
			Assert.Equal(new[] {
				"TargetPath=" + root + "/dexplore.exe",
				"Arguments=" + literals.Single(s => s.StartsWith(" /helpcol ")),
				"Description=" + literals.Single(s => s.StartsWith("Run help ")),
				"WorkingDirectory=" + allUsersPrograms + productFolder,
				"IconLocation=" + Path.Combine("/icons", @"Images\Help.Ico") },
				File.ReadAllLines(link.Replace('\\', '/')));

			// "r" deletes the link again.
			Run("r");
			Assert.False(File.Exists(link.Replace('\\', '/')));
		}

		[Fact]
		public void ThePerUserFolderWinsOnlyWhenItsProductFolderExists()
		{
			// With the product folder in both places, the per-user one is chosen.
			Directory.CreateDirectory((allUsersPrograms + productFolder).Replace('\\', '/'));
			Directory.CreateDirectory((userPrograms + productFolder).Replace('\\', '/'));
			Run("c /icons");

			Assert.True(File.Exists(LinkIn(userPrograms).Replace('\\', '/')));
			Assert.False(File.Exists(LinkIn(allUsersPrograms).Replace('\\', '/')));
		}
	}
}
