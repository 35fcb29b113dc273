/*
 * Wizard page that shows the synchronization log kept in the shared WizardContext. The log appears
 * in a read-only SQL-highlighted editor and can be saved to a file. Activate copies the log text
 * in again each time it is called, so the page reflects the context's current log.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	sealed internal partial class UpdateLogStepControl : StepControlBase
	{
		internal UpdateLogStepControl()
		{
			InitializeComponent();
			saveLogButton.Click += new EventHandler(saveLogButton_Click);
		}

		#region Instance properties
		internal override string HeaderTitle
		{
			get { return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.UpdateLogStepControl", "HeaderTitle", "Synchronization log"); }
		}

		internal override string HeaderText
		{
			get { return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.UpdateLogStepControl", "HeaderText", "On this step you can view synchronization log."); }
		}

		internal override bool NeedOperationDescription
		{
			get { return true; }
		}

		internal override string OperationDescription
		{
			get
			{
				return WizardControl.WizardContext.GetOperationDescription(true, true);
			}
		}
		#endregion

		#region Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Localize runs after base.OnLoad and applies the binds set in InitializeComponent,
			// such as the save button's text.
			lp.Localize();
		}

		internal override void Activate()
		{
			logBox.Text = WizardControl.WizardContext.SynchronizationLog;
			// Clearing the lexer and then assigning the parser again attaches it afresh to the
			// text just replaced.
			logBox.Lexer = null;
			logBox.Lexer = mssqlParser;
		}
		#endregion

		#region Helper methods
		private void saveLogButton_Click(object sender, EventArgs e)
		{
			SaveToFile();
		}

		private void SaveToFile()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				// Two filter entries: .sql files first, then all files. Their labels come from the
				// current language.
				dlg.Filter = String.Format("{0} (*.sql)|*.sql|{1} (*.*)|*.*",
					Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "sqlFiles", "SQL files"),
					Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "allFiles", "All files"));
				dlg.FilterIndex = 0;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// The log text is written as shown in the editor. An existing file at the
					// chosen path is replaced.
					System.IO.File.WriteAllText(dlg.FileName, logBox.Text);
				}
			}
		}
		#endregion
	}
}
