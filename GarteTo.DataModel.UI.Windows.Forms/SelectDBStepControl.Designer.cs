namespace GarteTo.DataModel.UI.Windows.Forms
{
	partial class SelectDBStepControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.connectionRadioButton = new System.Windows.Forms.RadioButton();
			this.snapshotRadioButton = new System.Windows.Forms.RadioButton();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.separatorLine = new System.Windows.Forms.TableLayoutPanel();
			this.lp = new GarteTo.DataModel.Localization.LocalizationProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.contentPanel, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.separatorLine, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel1, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(466, 404);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.Controls.Add(this.connectionRadioButton, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.snapshotRadioButton, 0, 1);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel2, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(460, 60);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// connectionRadioButton
			// 
			this.connectionRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.connectionRadioButton.AutoSize = true;
			this.connectionRadioButton.Checked = true;
			this.lp.SetLocalization(this.connectionRadioButton, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
				new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.SelectDBStepControl", "connectionRadioButtonText", "Text", "Use database connection")}));
			this.connectionRadioButton.Location = new System.Drawing.Point(3, 3);
			this.connectionRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.connectionRadioButton.Name = "connectionRadioButton";
			this.connectionRadioButton.Size = new System.Drawing.Size(147, 17);
			this.connectionRadioButton.TabIndex = 0;
			this.connectionRadioButton.TabStop = true;
			this.connectionRadioButton.Text = "Use database connection";
			this.connectionRadioButton.UseVisualStyleBackColor = true;
			// 
			// snapshotRadioButton
			// 
			this.snapshotRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.snapshotRadioButton.AutoSize = true;
			this.lp.SetLocalization(this.snapshotRadioButton, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
				new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.SelectDBStepControl", "snapshotRadioButtonText", "Text", "Upload database snapshot from file")}));
			this.snapshotRadioButton.Location = new System.Drawing.Point(3, 36);
			this.snapshotRadioButton.Name = "snapshotRadioButton";
			this.snapshotRadioButton.Size = new System.Drawing.Size(191, 17);
			this.snapshotRadioButton.TabIndex = 1;
			this.snapshotRadioButton.Text = "Upload database snapshot from file";
			this.snapshotRadioButton.UseVisualStyleBackColor = true;
			// 
			// contentPanel
			// 
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.contentPanel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.contentPanel.Location = new System.Drawing.Point(3, 71);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(460, 330);
			this.contentPanel.TabIndex = 1;
			// 
			// separatorLine
			// 
			this.separatorLine.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
			this.separatorLine.ColumnCount = 1;
			this.separatorLine.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.separatorLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.separatorLine, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.separatorLine.Location = new System.Drawing.Point(0, 66);
			this.separatorLine.Margin = new System.Windows.Forms.Padding(0);
			this.separatorLine.Name = "separatorLine";
			this.separatorLine.RowCount = 1;
			this.separatorLine.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.separatorLine.Size = new System.Drawing.Size(466, 2);
			this.separatorLine.TabIndex = 9;
			// 
			// lp
			// 
			this.lp.SetLocalization(this.lp, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			// 
			// SelectDBStepControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.lp.SetLocalization(this, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.Name = "SelectDBStepControl";
			this.Size = new System.Drawing.Size(466, 404);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.RadioButton connectionRadioButton;
		private System.Windows.Forms.RadioButton snapshotRadioButton;
		private System.Windows.Forms.Panel contentPanel;
		private System.Windows.Forms.TableLayoutPanel separatorLine;
		private GarteTo.DataModel.Localization.LocalizationProvider lp;
	}
}
