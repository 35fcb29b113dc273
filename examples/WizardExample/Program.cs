using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GarteTo.DataModel.UI.Windows.Forms;

namespace WizardExample
{
	/// <summary>
	/// A host of the wizard: a form holding a WizardControl, with the host's settings taken from
	/// the arguments, given as "-name value" pairs:
	/// -localizationFolder, -localizationFile, -sourceConnection, -targetConnection, -sourceFile, -targetFile.
	/// Any of the last four turns on the predefined settings.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			var settings = new Dictionary<string, string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
				settings[args[i].TrimStart('-')] = args[i + 1];

			Application.EnableVisualStyles();
			var wizard = new WizardControl();
			wizard.Dock = DockStyle.Fill;
			if (settings.ContainsKey("localizationFile"))
				wizard.SetLocalization(Get(settings, "localizationFolder") ?? Environment.CurrentDirectory, settings["localizationFile"]);
			if (settings.ContainsKey("sourceConnection") || settings.ContainsKey("targetConnection") || settings.ContainsKey("sourceFile") || settings.ContainsKey("targetFile"))
				wizard.SetPredefinedSettings(Get(settings, "sourceConnection"), Get(settings, "targetConnection"), Get(settings, "sourceFile"), Get(settings, "targetFile"));

			var form = new Form();
			form.Text = "Database synchronization wizard";
			form.ClientSize = new Size(820, 720);
			form.Controls.Add(wizard);
			Application.Run(form);
		}

		private static string Get(Dictionary<string, string> settings, string name)
		{
			string value;
			return settings.TryGetValue(name, out value) ? value : null;
		}
	}
}
