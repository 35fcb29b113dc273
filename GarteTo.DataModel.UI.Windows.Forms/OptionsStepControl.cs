/*
 * Holds one wizard option. Activate copies the principals flag from the context's sync options
 * into the check box, and ActivateNext writes it back, so a change is kept only when the user
 * moves forward. The header shows the context's operation description, with both arguments passed
 * as true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Sets the comparison options that the following steps pass to DatabaseSync.
	/// </summary>
	internal sealed class OptionsStepControl : StepControlBase
	{
		private System.ComponentModel.IContainer components;
		private CheckBox synchronizePrincipalsCheckBox;
		private LocalizationProvider lp;

		internal OptionsStepControl()
		{
			InitializeComponent();
		}

		internal override string HeaderTitle
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.OptionsStepControl", "HeaderTitle", "Synchronization options"); }
		}

		internal override string HeaderText
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.OptionsStepControl", "HeaderText", "On this step you can set the options of the comparison."); }
		}

		internal override bool NeedOperationDescription
		{
			get { return true; }
		}

		internal override string OperationDescription
		{
			get { return WizardControl.WizardContext.GetOperationDescription(true, true); }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lp.Localize();
		}

		internal override void Activate()
		{
			// Reloading on every activation makes the box match the context again after Back or
			// Restart, dropping a change that was never carried forward.
			synchronizePrincipalsCheckBox.Checked = WizardControl.WizardContext.SyncOptions.SynchronizePrincipals;
		}

		internal override bool ActivateNext()
		{
			WizardControl.WizardContext.SyncOptions.SynchronizePrincipals = synchronizePrincipalsCheckBox.Checked;
			// Moving on is always allowed, since there is nothing here to validate.
			return true;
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
			this.synchronizePrincipalsCheckBox = new CheckBox();
			this.lp = new LocalizationProvider(this.components);
			this.SuspendLayout();
			// 
			// synchronizePrincipalsCheckBox
			// 
			this.synchronizePrincipalsCheckBox.AutoSize = true;
			this.lp.SetLocalization(this.synchronizePrincipalsCheckBox, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.OptionsStepControl", "synchronizePrincipalsCheckBox", "Text", "Synchronize roles and users")}));
			this.synchronizePrincipalsCheckBox.Location = new Point(10, 10);
			this.synchronizePrincipalsCheckBox.Name = "synchronizePrincipalsCheckBox";
			this.synchronizePrincipalsCheckBox.Text = "Synchronize roles and users";
			this.synchronizePrincipalsCheckBox.UseVisualStyleBackColor = true;
			// 
			// OptionsStepControl
			// 
			this.Controls.Add(this.synchronizePrincipalsCheckBox);
			this.Name = "OptionsStepControl";
			this.Size = new Size(600, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
