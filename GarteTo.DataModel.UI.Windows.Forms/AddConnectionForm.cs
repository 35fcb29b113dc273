/*
 * Wraps the connection editor in a fixed-size dialog. Cancel closes it through its own
 * DialogResult, while OK's outcome is decided in okButton_Click: a passing test stores the recent
 * servers and then sets DialogResult.OK. After that, callers read the connection string without
 * its password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Dialog around AddConnectionControl. OK closes it only when the connection works.
	/// </summary>
	internal sealed class AddConnectionForm : Form
	{
		private System.ComponentModel.IContainer components;
		private AddConnectionControl addConnectionControl;
		private FlowLayoutPanel buttonsPanel;
		private Button cancelButton;
		private Button okButton;
		private LocalizationProvider lp;

		internal AddConnectionForm()
		{
			InitializeComponent();
			// The OK button has no DialogResult of its own, so only this handler decides whether a
			// click or Enter (AcceptButton) closes the dialog.
			okButton.Click += new EventHandler(okButton_Click);
		}

		/// <summary>
		/// The connection string without its password.
		/// </summary>
		internal string GetConnectionStringForUserSettings()
		{
			return addConnectionControl.GetConnectionString(true);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lp.Localize();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (addConnectionControl.TestConnection(false))
			{
				addConnectionControl.SaveLastServers();
				DialogResult = DialogResult.OK;
			}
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
			this.addConnectionControl = new AddConnectionControl();
			this.buttonsPanel = new FlowLayoutPanel();
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.lp = new LocalizationProvider(this.components);
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// addConnectionControl
			// 
			this.addConnectionControl.Dock = DockStyle.Fill;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.AutoSize = true;
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Controls.Add(this.okButton);
			this.buttonsPanel.Dock = DockStyle.Bottom;
			this.buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.lp.SetLocalization(this.cancelButton, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionForm", "cancelButton", "Text", "Cancel")}));
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// AddConnectionForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(540, 370);
			this.Controls.Add(this.addConnectionControl);
			this.Controls.Add(this.buttonsPanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.lp.SetLocalization(this, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionForm", "Text", "Text", "Add connection")}));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddConnectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add connection";
			this.buttonsPanel.ResumeLayout(false);
			this.buttonsPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
