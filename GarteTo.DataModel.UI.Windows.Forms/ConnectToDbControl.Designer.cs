namespace GarteTo.DataModel.UI.Windows.Forms
{
	partial class ConnectToDbControl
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
			this.connectionComboBox = new System.Windows.Forms.ComboBox();
			this.selectConnectionLabel = new System.Windows.Forms.Label();
			this.lp = new GarteTo.DataModel.Localization.LocalizationProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.connectionComboBox, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.selectConnectionLabel, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel1, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(520, 254);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// connectionComboBox
			// 
			this.connectionComboBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.connectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.connectionComboBox.FormattingEnabled = true;
			this.lp.SetLocalization(this.connectionComboBox, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.connectionComboBox.Location = new System.Drawing.Point(3, 29);
			this.connectionComboBox.Name = "connectionComboBox";
			this.connectionComboBox.Size = new System.Drawing.Size(514, 21);
			this.connectionComboBox.TabIndex = 0;
			// 
			// selectConnectionLabel
			// 
			this.selectConnectionLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.selectConnectionLabel.AutoSize = true;
			this.lp.SetLocalization(this.selectConnectionLabel, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
				new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.ConnectToDbControl", "selectConnectionLabelText", "Text", "Select connection")}));
			this.selectConnectionLabel.Location = new System.Drawing.Point(3, 3);
			this.selectConnectionLabel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
			this.selectConnectionLabel.Name = "selectConnectionLabel";
			this.selectConnectionLabel.Size = new System.Drawing.Size(93, 13);
			this.selectConnectionLabel.TabIndex = 1;
			this.selectConnectionLabel.Text = "Select connection";
			// 
			// lp
			// 
			this.lp.SetLocalization(this.lp, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			// 
			// ConnectToDbControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.lp.SetLocalization(this, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[0]));
			this.Name = "ConnectToDbControl";
			this.Size = new System.Drawing.Size(520, 254);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.ComboBox connectionComboBox;
		private System.Windows.Forms.Label selectConnectionLabel;
		private GarteTo.DataModel.Localization.LocalizationProvider lp;
	}
}
