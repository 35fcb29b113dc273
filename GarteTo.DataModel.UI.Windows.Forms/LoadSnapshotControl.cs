/*
 * Picks a snapshot file for either the source or the target side. OnLoad rebuilds the combo box
 * from the context's recent-snapshot list, and the browse button puts a chosen path into its text.
 * The caller uses CheckSnapshotExisting to validate that text and SaveUserSettings to record it as
 * recent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.Serialization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Chooses a database snapshot file, offering the recent ones.
	/// </summary>
	internal sealed class LoadSnapshotControl : UserControl
	{
		/// <summary>
		/// Selects which preset file OnLoad promotes in predefined-settings mode: true for the
		/// source file name, false for the target one.
		/// </summary>
		private readonly bool selectSourceDB;
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label selectSnapshotLabel;
		private ComboBox snapshotComboBox;
		private Button browseButton;
		private LocalizationProvider lp;

		internal LoadSnapshotControl(bool selectSourceDB)
		{
			this.selectSourceDB = selectSourceDB;
			InitializeComponent();
			browseButton.Click += new EventHandler(browseButton_Click);
		}

		internal string SnapshotFileName
		{
			// This is the editable text rather than the selected item, so a path typed by hand
			// counts too.
			get { return snapshotComboBox.Text; }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lp.Localize();
			// Predefined settings put their file first in the recent list and select it, as
			// ConnectToDbControl does with connections.
			if (WizardControl.WizardContext.Mode == WizardMode.PredefinedSettings)
				WizardControl.WizardContext.InsertSnapshot(selectSourceDB ? WizardControl.WizardContext.SourceFileName : WizardControl.WizardContext.TargetFileName);
			// The list is rebuilt on every load, so it follows the context's current order, with
			// the preset file at the top when one was inserted.
			snapshotComboBox.Items.Clear();
			foreach (string snapshot in WizardControl.WizardContext.LastSnapshots)
				snapshotComboBox.Items.Add(snapshot);
			// Index 0 is selected only in predefined mode and only when the list has items, which
			// keeps the index in range.
			if (WizardControl.WizardContext.Mode == WizardMode.PredefinedSettings && snapshotComboBox.Items.Count > 0)
				snapshotComboBox.SelectedIndex = 0;
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				// The placeholders are reordered so the snapshot filter comes first and is the
				// default. {3} fills both its label and its pattern, followed by xml, then all
				// files.
				openFileDialog.Filter = String.Format("{1} (*.{3})|*.{3}|{0} (*.xml)|*.xml|{2} (*.*)|*.*",
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "xmlFiles", "Xml files"),
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "dbsnapshot", "Database snapshots"),
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "allFiles", "All files"),
					SerializationInfo.CompressedFileExtension);
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
					snapshotComboBox.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Tells the user and returns false when no file is named or the file does not exist.
		/// </summary>
		internal bool CheckSnapshotExisting()
		{
			// A null message means both checks passed. The first failing check wins, so an empty
			// name never reaches File.Exists.
			string message = null;
			if (String.IsNullOrEmpty(SnapshotFileName))
				message = Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.LoadSnapshotControl", "inputFileName", "Enter file name");
			else if (!File.Exists(SnapshotFileName))
				message = String.Format(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.LoadSnapshotControl", "fileNotFound", "File {0} does not exist"), SnapshotFileName);
			if (message == null)
				return true;
			MessageBox.Show(message, Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "information", "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			snapshotComboBox.Focus();
			return false;
		}

		internal void SaveUserSettings()
		{
			// Records the current text in the context's recent list as it stands; no existence
			// check is made here.
			WizardControl.WizardContext.InsertSnapshot(SnapshotFileName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.selectSnapshotLabel = new Label();
			this.snapshotComboBox = new ComboBox();
			this.browseButton = new Button();
			this.lp = new LocalizationProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.selectSnapshotLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.snapshotComboBox, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.browseButton, 1, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			// 
			// selectSnapshotLabel
			// 
			this.selectSnapshotLabel.AutoSize = true;
			this.lp.SetLocalization(this.selectSnapshotLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.LoadSnapshotControl", "selectSnapshotLabelText", "Text", "Select database snapshot file")}));
			this.selectSnapshotLabel.Margin = new Padding(3, 3, 3, 10);
			this.selectSnapshotLabel.Name = "selectSnapshotLabel";
			this.selectSnapshotLabel.Text = "Select database snapshot file";
			// 
			// snapshotComboBox
			// 
			this.snapshotComboBox.Dock = DockStyle.Fill;
			this.snapshotComboBox.Name = "snapshotComboBox";
			// 
			// browseButton
			// 
			this.browseButton.AutoSize = true;
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new Size(29, 20);
			this.browseButton.Text = "...";
			this.browseButton.UseVisualStyleBackColor = true;
			// 
			// LoadSnapshotControl
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "LoadSnapshotControl";
			this.Size = new Size(520, 254);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
