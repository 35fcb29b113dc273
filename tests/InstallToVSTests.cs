/*
 * Runs the InstallToVS program under Mono with its event log sent to files, and checks the order
 * of the install and remove steps it logs. It also checks what its retry method returns for
 * rejected calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InstallToVS;
using Xunit;

namespace Tests
{
	public class InstallToVSTests
	{
		/// <summary>
		/// Runs InstallToVS and returns the messages it wrote to the event log, oldest first.
		/// </summary>
		private static List<string> Run(string mode)
		{
			// MONO_EVENTLOG_TYPE set to "local:" plus a folder makes Mono write each event log
			// entry as a numbered file under it.
			string log = Programs.NewFolder();
			Programs.Run(typeof(InstallToVS2005).Assembly, mode + " " + Programs.NewFolder() + "/",
				new Dictionary<string, string> { { "MONO_EVENTLOG_TYPE", "local:" + log } });
			// Sorting by the number keeps entry 10 after 9 rather than after 1.
			return Directory.GetFiles(log, "*.log", SearchOption.AllDirectories)
				.OrderBy(file => int.Parse(Path.GetFileNameWithoutExtension(file)))
				.Select(File.ReadAllText).ToList();
		}

		private static int IndexOf(List<string> entries, string text)
		{
			return entries.FindIndex(entry => entry.Contains(text));
		}

		[Fact]
		public void InstallRemovesTheTabsThenAddsThem()
		{
			// "i" first removes from both Visual Studio versions, then installs into both, and its
			// last entry mentions Revoke().
			List<string> entries = Run("i");
			int removal = IndexOf(entries, "installer.UninstallControl(libraries);");
			int removal2008 = IndexOf(entries, "installer.UninstallControlToVS2009(libraries);");
			int install = IndexOf(entries, "installer.InstallControl(targetDirerctory, libraries);");
			int install2008 = IndexOf(entries, "installer.InstallControlToVS2008(targetDirerctory, libraries);");
			Assert.True(removal >= 0);
			Assert.True(removal2008 > removal);
			Assert.True(install > removal2008);
			Assert.True(install2008 > install);
			Assert.Contains("Revoke()", entries.Last());
		}

		[Fact]
		public void RemoveOnlyRemovesTheTabs()
		{
			List<string> entries = Run("r");
			Assert.True(IndexOf(entries, "installer.UninstallControl(libraries);") >= 0);
			Assert.True(IndexOf(entries, "installer.UninstallControlToVS2009(libraries);") >= 0);
			// "r" logs no install call.
			Assert.Equal(-1, IndexOf(entries, "installer.InstallControl("));
		}

		[Fact]
		public void OnlyRetryLaterRejectionsAreRetried()
		{
			var filter = new InstallToVS2005();
			// A rejection of type 2 gets 200, so the call is retried; type 1 gets -1, so it is
			// not.
			Assert.Equal(200, filter.RetryRejectedCall(IntPtr.Zero, 0, 2));
			Assert.Equal(-1, filter.RetryRejectedCall(IntPtr.Zero, 0, 1));
		}
	}
}
