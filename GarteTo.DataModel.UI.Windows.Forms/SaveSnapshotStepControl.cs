/*
 * A wizard step that asks for a file path and saves the wizard context's source database there as
 * a snapshot. The constructor builds the layout and wires the browse button, which fills the path
 * box from a save dialog. Activate may pre-fill the path from the context, and ActivateNext checks
 * the path and writes the snapshot before the wizard moves on. Text is localized through the lp
 * provider when the control loads.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using GarteTo.DataModel.Serialization;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed class SaveSnapshotStepControl : StepControlBase
	{
		private System.ComponentModel.IContainer components;
		private TableLayoutPanel tableLayoutPanel1;
		private Label descriptionLabel;
		private TableLayoutPanel tableLayoutPanel2;
		private Button browseButton;
		private TextBox snapshotFileTextBox;
		/// <summary>
		/// Created with the components container in InitializeComponent, and holds the localization
		/// bindings that OnLoad applies.
		/// </summary>
		private LocalizationProvider lp;

		internal SaveSnapshotStepControl()
		{
			InitializeComponent();
			// The handler is attached after InitializeComponent because browseButton is null until
			// that method creates it.
			this.browseButton.Click += new EventHandler(browseButton_Click);
		}

		void browseButton_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				// Placeholders are reordered so the snapshot filter comes first: {1} is the
				// snapshot label, {0} the XML label, {2} all files and {3} the compressed
				// extension, used in both the label and the pattern.
				saveFileDialog.Filter = String.Format("{1} (*.{3})|*.{3}|{0} (*.xml)|*.xml|{2} (*.*)|*.*",
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "xmlFiles", "Xml files"),
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "dbsnapshot", "Database snapshots"),
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "allFiles", "All files"),
					SerializationInfo.CompressedFileExtension);
				// FilterIndex is 1-based; 0 still selects the first filter, the snapshot one.
				saveFileDialog.FilterIndex = 0;

				// Only OK copies the chosen name, so Cancel leaves any typed path unchanged.
				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
					snapshotFileTextBox.Text = saveFileDialog.FileName;
			}

		}

		internal override string HeaderTitle
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SaveSnapshotStepControl", "HeaderTitle", "Saving database snapshot to a file"); }
		}

		internal override string HeaderText
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SaveSnapshotStepControl", "HeaderText", "Database snapshot saved to a file can be further used as source database to synchronize or compare with the other database structure."); } 
		}

		internal override bool NeedOperationDescription
		{
			get { return true; }
		}

		internal override string OperationDescription
		{
			get { return WizardControl.WizardContext.GetOperationDescription(true, false); }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Localize runs on load, after InitializeComponent has registered every binding with
			// lp.
			lp.Localize();
		}

		internal override void Activate()
		{
			// Only predefined settings pre-fill the path; in other modes, whatever the box already
			// holds is kept across activations.
			if (WizardControl.WizardContext.Mode == WizardMode.PredefinedSettings)
				this.snapshotFileTextBox.Text = WizardControl.WizardContext.TargetFileName;
		}

		internal override bool ActivateNext()
		{
			// A path of only spaces, such as "   ", counts as empty: the message is shown, focus
			// returns to the box, and false keeps the wizard on this step.
			if (string.IsNullOrWhiteSpace(this.snapshotFileTextBox.Text))
			{
				MessageBox.Show(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SaveSnapshotStepControl", "inputFileName", "Enter file name"), Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "information", "Information"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.snapshotFileTextBox.Focus();
				return false;
			}
			FileInfo nfo = new FileInfo(this.snapshotFileTextBox.Text);

			// FileInfo.Extension includes the leading dot. The compressed extension in any case
			// writes a compressed snapshot; any other name, including ".xml" or no extension, is
			// written as plain XML.
			if (string.Equals(nfo.Extension, "." + SerializationInfo.CompressedFileExtension, StringComparison.OrdinalIgnoreCase))
				WizardControl.WizardContext.SourceDatabase.Write(this.snapshotFileTextBox.Text, SerializationMode.Compressed);
			else
				WizardControl.WizardContext.SourceDatabase.Write(this.snapshotFileTextBox.Text);

			// Returning true only after Write lets the wizard advance; an exception from Write
			// propagates out instead.
			return true;
		}

		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose call, not during finalization.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The outer table stacks the label, the path row and a last row that takes the leftover
		/// height. The inner table gives the text box the full-width column and lets the button
		/// size itself. SuspendLayout and ResumeLayout group the changes so layout runs once at the
		/// end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.descriptionLabel = new Label();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.browseButton = new Button();
			this.snapshotFileTextBox = new TextBox();
			this.lp = new LocalizationProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.descriptionLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel1, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.tableLayoutPanel1.Location = new Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(382, 196);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Anchor = AnchorStyles.Left;
			this.descriptionLabel.AutoSize = true;
			this.lp.SetLocalization(this.descriptionLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.SaveSnapshotStepControl", "descriptionLabelText", "Text", "File database snapshot will be saved to")}));
			this.descriptionLabel.Location = new Point(3, 3);
			this.descriptionLabel.Margin = new Padding(3, 3, 3, 10);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new Size(192, 13);
			this.descriptionLabel.TabIndex = 0;
			this.descriptionLabel.Text = "File database snapshot will be saved to";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this.browseButton, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.snapshotFileTextBox, 0, 0);
			this.tableLayoutPanel2.Dock = DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel2, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.tableLayoutPanel2.Location = new Point(3, 29);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new Size(376, 26);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// browseButton
			// 
			this.browseButton.AutoSize = true;
			this.lp.SetLocalization(this.browseButton, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.browseButton.Location = new Point(344, 3);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new Size(29, 20);
			this.browseButton.TabIndex = 0;
			this.browseButton.Text = "...";
			this.browseButton.UseVisualStyleBackColor = true;
			// 
			// snapshotFileTextBox
			// 
			this.snapshotFileTextBox.Dock = DockStyle.Fill;
			this.lp.SetLocalization(this.snapshotFileTextBox, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.snapshotFileTextBox.Location = new Point(3, 3);
			this.snapshotFileTextBox.Name = "snapshotFileTextBox";
			this.snapshotFileTextBox.Size = new Size(335, 20);
			this.snapshotFileTextBox.TabIndex = 1;
			// 
			// lp
			// 
			this.lp.SetLocalization(this.lp, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			// 
			// SaveSnapshotStepControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.lp.SetLocalization(this, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.Name = "SaveSnapshotStepControl";
			this.Size = new Size(382, 196);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
