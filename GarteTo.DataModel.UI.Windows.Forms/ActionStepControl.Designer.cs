using System.Windows.Forms;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed partial class ActionStepControl
	{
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
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.synchronizeRadioButton = new System.Windows.Forms.RadioButton();
			this.compareRadioButton = new System.Windows.Forms.RadioButton();
			this.saveSnapshotRadioButton = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.saveSnapshotTitleLabel = new System.Windows.Forms.Label();
			this.saveSnapshotDescriptionLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.compareTitleLabel = new System.Windows.Forms.Label();
			this.compareDescriptionLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.synchronizeTitleLabel = new System.Windows.Forms.Label();
			this.synchronizeDescriptionLabel = new System.Windows.Forms.Label();
			this.lp = new GarteTo.DataModel.Localization.LocalizationProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this.synchronizeRadioButton, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.compareRadioButton, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.saveSnapshotRadioButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel1, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(588, 498);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// synchronizeRadioButton
			// 
			this.synchronizeRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.synchronizeRadioButton.Checked = true;
			this.lp.SetLocalization(this.synchronizeRadioButton, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.synchronizeRadioButton.Location = new System.Drawing.Point(3, 109);
			this.synchronizeRadioButton.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.synchronizeRadioButton.Name = "synchronizeRadioButton";
			this.synchronizeRadioButton.Size = new System.Drawing.Size(13, 13);
			this.synchronizeRadioButton.TabIndex = 2;
			this.synchronizeRadioButton.TabStop = true;
			this.synchronizeRadioButton.UseVisualStyleBackColor = true;
			// 
			// compareRadioButton
			// 
			this.compareRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.compareRadioButton.Checked = true;
			this.lp.SetLocalization(this.compareRadioButton, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.compareRadioButton.Location = new System.Drawing.Point(3, 57);
			this.compareRadioButton.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.compareRadioButton.Name = "compareRadioButton";
			this.compareRadioButton.Size = new System.Drawing.Size(13, 13);
			this.compareRadioButton.TabIndex = 1;
			this.compareRadioButton.TabStop = true;
			this.compareRadioButton.UseVisualStyleBackColor = true;
			// 
			// saveSnapshotRadioButton
			// 
			this.saveSnapshotRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.saveSnapshotRadioButton.AutoSize = true;
			this.saveSnapshotRadioButton.Checked = true;
			this.lp.SetLocalization(this.saveSnapshotRadioButton, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.saveSnapshotRadioButton.Location = new System.Drawing.Point(3, 5);
			this.saveSnapshotRadioButton.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.saveSnapshotRadioButton.Name = "saveSnapshotRadioButton";
			this.saveSnapshotRadioButton.Size = new System.Drawing.Size(14, 13);
			this.saveSnapshotRadioButton.TabIndex = 0;
			this.saveSnapshotRadioButton.TabStop = true;
			this.saveSnapshotRadioButton.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.saveSnapshotTitleLabel, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.saveSnapshotDescriptionLabel, 0, 1);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel2, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel2.Location = new System.Drawing.Point(23, 3);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(562, 39);
			this.tableLayoutPanel2.TabIndex = 6;
			// 
			// saveSnapshotTitleLabel
			// 
			this.saveSnapshotTitleLabel.AutoSize = true;
			this.saveSnapshotTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lp.SetLocalization(this.saveSnapshotTitleLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                                                                                          new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.Common", "savingSnapshot", "Text", "Saving database snapshot.")}));
			this.saveSnapshotTitleLabel.Location = new System.Drawing.Point(3, 0);
			this.saveSnapshotTitleLabel.Name = "saveSnapshotTitleLabel";
			this.saveSnapshotTitleLabel.Size = new System.Drawing.Size(161, 13);
			this.saveSnapshotTitleLabel.TabIndex = 0;
			this.saveSnapshotTitleLabel.Text = "Saving database snapshot.";
			// 
			// saveSnapshotDescriptionLabel
			// 
			this.saveSnapshotDescriptionLabel.AutoSize = true;
			this.lp.SetLocalization(this.saveSnapshotDescriptionLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                                                                                                new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.ActionStepControl", "saveSnapshotDescriptionLabel", "Text", "Database snapshot saved to a file can be further used as source database to synchronize" +
                                                                                                        " or compare with the other database structure. ")}));
			this.saveSnapshotDescriptionLabel.Location = new System.Drawing.Point(3, 13);
			this.saveSnapshotDescriptionLabel.Name = "saveSnapshotDescriptionLabel";
			this.saveSnapshotDescriptionLabel.Size = new System.Drawing.Size(556, 26);
			this.saveSnapshotDescriptionLabel.TabIndex = 1;
			this.saveSnapshotDescriptionLabel.Text = "Database snapshot saved to a file can be further used as source database to synchr" +
				"onize or compare with the other database structure. ";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Controls.Add(this.compareTitleLabel, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.compareDescriptionLabel, 0, 1);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel3, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel3.Location = new System.Drawing.Point(23, 55);
			this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel3.Size = new System.Drawing.Size(562, 39);
			this.tableLayoutPanel3.TabIndex = 7;
			// 
			// compareTitleLabel
			// 
			this.compareTitleLabel.AutoSize = true;
			this.compareTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lp.SetLocalization(this.compareTitleLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                                                                                            new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.Common", "comparing", "Text", "Comparing two databases.")}));
			this.compareTitleLabel.Location = new System.Drawing.Point(3, 0);
			this.compareTitleLabel.Name = "compareTitleLabel";
			this.compareTitleLabel.Size = new System.Drawing.Size(156, 13);
			this.compareTitleLabel.TabIndex = 0;
			this.compareTitleLabel.Text = "Comparing two databases.";
			// 
			// compareDescriptionLabel
			// 
			this.compareDescriptionLabel.AutoSize = true;
			this.lp.SetLocalization(this.compareDescriptionLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                                                                                               new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.ActionStepControl", "compareDescriptionLabel", "Text", "Wizard will compare two database structures and display differencies in their stru" +
                                                                                                        "cture. A set of SQL commands that allow synchronization of the databases being " +
                                                                                                        "compared will be generated.")}));
			this.compareDescriptionLabel.Location = new System.Drawing.Point(3, 13);
			this.compareDescriptionLabel.Name = "compareDescriptionLabel";
			this.compareDescriptionLabel.Size = new System.Drawing.Size(552, 26);
			this.compareDescriptionLabel.TabIndex = 1;
			this.compareDescriptionLabel.Text = "Wizard will compare two database structures and display differencies in their stru" +
				"cture. A set of SQL commands that allow synchronization of the databases being c" +
				"ompared will be generated.";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.AutoSize = true;
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.synchronizeTitleLabel, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.synchronizeDescriptionLabel, 0, 1);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel4, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel4.Location = new System.Drawing.Point(23, 107);
			this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 2;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel4.Size = new System.Drawing.Size(562, 39);
			this.tableLayoutPanel4.TabIndex = 8;
			// 
			// synchronizeTitleLabel
			// 
			this.synchronizeTitleLabel.AutoSize = true;
			this.synchronizeTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lp.SetLocalization(this.synchronizeTitleLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                                                                                               new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.Common", "synchronization", "Text", "Synchronization of two database structures.")}));
			this.synchronizeTitleLabel.Location = new System.Drawing.Point(3, 0);
			this.synchronizeTitleLabel.Name = "synchronizeTitleLabel";
			this.synchronizeTitleLabel.Size = new System.Drawing.Size(256, 13);
			this.synchronizeTitleLabel.TabIndex = 0;
			this.synchronizeTitleLabel.Text = "Synchronization of two database structures.";
			// 
			// synchronizeDescriptionLabel
			// 
			this.synchronizeDescriptionLabel.AutoSize = true;
			this.lp.SetLocalization(this.synchronizeDescriptionLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                                                                                                    new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.ActionStepControl", "synchronizeDescriptionLabel", "Text", "Wizard will compare two database structures and display differencies in their stru" +
                                                                                                            "cture. You can select objects to be skipped during synchronization and specify " +
                                                                                                            "setting of the synchronization process.")}));
			this.synchronizeDescriptionLabel.Location = new System.Drawing.Point(3, 13);
			this.synchronizeDescriptionLabel.Name = "synchronizeDescriptionLabel";
			this.synchronizeDescriptionLabel.Size = new System.Drawing.Size(552, 26);
			this.synchronizeDescriptionLabel.TabIndex = 1;
			this.synchronizeDescriptionLabel.Text = "Wizard will compare two database structures and display differencies in their stru" +
				"cture. You can select objects to be skipped during synchronization and specify " +
				"setting of the synchronization process.";
			// 
			// lp
			// 
			this.lp.SetLocalization(this.lp, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			// 
			// ActionStepControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.lp.SetLocalization(this, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.Name = "ActionStepControl";
			this.Size = new System.Drawing.Size(598, 508);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.RadioButton saveSnapshotRadioButton;
		private System.Windows.Forms.RadioButton compareRadioButton;
		private System.Windows.Forms.RadioButton synchronizeRadioButton;
		private LocalizationProvider lp;
		private TableLayoutPanel tableLayoutPanel2;
		private Label saveSnapshotTitleLabel;
		private Label saveSnapshotDescriptionLabel;
		private TableLayoutPanel tableLayoutPanel3;
		private Label compareTitleLabel;
		private Label compareDescriptionLabel;
		private TableLayoutPanel tableLayoutPanel4;
		private Label synchronizeTitleLabel;
		private Label synchronizeDescriptionLabel;
	}
}
