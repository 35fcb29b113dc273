using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	sealed internal partial class UpdateLogStepControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Button saveLogButton;
		private QWhale.Editor.SyntaxEdit logBox;
		private QWhale.Syntax.Parsers.MSSQLParser mssqlParser;
		private LocalizationProvider lp;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateLogStepControl));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.saveLogButton = new System.Windows.Forms.Button();
			this.logBox = new QWhale.Editor.SyntaxEdit(this.components);
			this.mssqlParser = new QWhale.Syntax.Parsers.MSSQLParser();
			this.lp = new LocalizationProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.saveLogButton, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.logBox, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lp.SetLocalization(this.tableLayoutPanel1, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(287, 240);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// saveLogButton
			// 
			this.saveLogButton.AutoSize = true;
			this.lp.SetLocalization(this.saveLogButton, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.UpdateLogStepControl", "saveLogButtonText", "Text", "Save log")}));
			this.saveLogButton.Location = new System.Drawing.Point(3, 214);
			this.saveLogButton.MinimumSize = new System.Drawing.Size(75, 23);
			this.saveLogButton.Name = "saveLogButton";
			this.saveLogButton.Size = new System.Drawing.Size(90, 23);
			this.saveLogButton.TabIndex = 1;
			this.saveLogButton.Text = "Save log";
			this.saveLogButton.UseVisualStyleBackColor = true;
			// 
			// logBox
			// 
			this.logBox.BackColor = System.Drawing.SystemColors.Window;
			this.logBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.logBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logBox.Font = new System.Drawing.Font("Courier New", 10F);
			this.lp.SetLocalization(this.logBox, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.logBox.Location = new System.Drawing.Point(3, 3);
			this.logBox.Name = "logBox";
			this.logBox.Readonly = true;
			this.logBox.Size = new System.Drawing.Size(281, 205);
			this.logBox.TabIndex = 2;
			this.logBox.Text = "";
			this.logBox.WordWrap = true;
			// 
			// mssqlParser
			// 
			this.mssqlParser.CodeCompletionChars = new char[] { '.' };
			this.mssqlParser.DefaultState = 0;
			this.lp.SetLocalization(this.mssqlParser, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.mssqlParser.Options = QWhale.Syntax.SyntaxOptions.Outlining | QWhale.Syntax.SyntaxOptions.SmartIndent | QWhale.Syntax.SyntaxOptions.CodeCompletion;
			this.mssqlParser.XmlScheme = resources.GetString("mssqlParser.XmlScheme");
			// 
			// lp
			// 
			this.lp.SetLocalization(this.lp, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			// 
			// UpdateLogStepControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.lp.SetLocalization(this, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
			this.Name = "UpdateLogStepControl";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
