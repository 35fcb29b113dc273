using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Runs the built console programs as their users do: the .exe under Mono in a child process.
	/// </summary>
	internal static class Programs
	{
		internal static string NewFolder()
		{
			string path = Path.Combine(Path.GetTempPath(), "backend-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		internal static void Run(Assembly program, string arguments, IDictionary<string, string> environment)
		{
			var info = new ProcessStartInfo("mono", "\"" + new Uri(program.CodeBase).LocalPath + "\" " + arguments);
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			// Without a display a message box fails the program instead of waiting for a click.
			info.EnvironmentVariables.Remove("DISPLAY");
			foreach (var pair in environment)
				info.EnvironmentVariables[pair.Key] = pair.Value;
			using (var process = Process.Start(info))
			{
				string errors = process.StandardError.ReadToEnd();
				process.WaitForExit(60000);
				Assert.True(process.ExitCode == 0, errors);
			}
		}

		/// <summary>
		/// The string literals of a method, in the order its IL loads them (ldstr is 0x72, followed
		/// by a user-string token whose top byte is 0x70).
		/// </summary>
		internal static List<string> Literals(Type type, string method)
		{
			MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			byte[] il = info.GetMethodBody().GetILAsByteArray();
			var result = new List<string>();
			for (int i = 0; i + 4 < il.Length; i++)
			{
				if (il[i] == 0x72 && il[i + 4] == 0x70)
				{
					result.Add(info.Module.ResolveString(BitConverter.ToInt32(il, i + 1)));
					i += 4;
				}
			}
			return result;
		}
	}
}
