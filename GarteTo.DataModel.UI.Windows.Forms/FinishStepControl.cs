/*
 * Shows how the wizard run ended as an icon and a localized sentence, chosen in Activate from the
 * step statuses in the shared wizard context. The header text is the context's operation text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.UI.Windows.Forms.Properties;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Last step: the operation succeeded when every step's status is Successful.
	/// </summary>
	internal sealed class FinishStepControl : StepControlBase
	{
		private System.ComponentModel.IContainer components;
		private PictureBox resultPictureBox;
		private Label resultLabel;

		internal FinishStepControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Back and Next are not offered, so from here the run can only be closed or started again
		/// from step 0 through WizardControl's restart handler.
		/// </summary>
		internal override StepControlButton AvailableButtons
		{
			get { return StepControlButton.Finish | StepControlButton.Restart; }
		}

		internal override string HeaderTitle
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.FinishStepControl", "HeaderTitle", "Completing the wizard"); }
		}

		internal override string HeaderText
		{
			get { return WizardControl.WizardContext.Operation; }
		}

		internal override void Activate()
		{
			// A step whose status is anything other than Successful makes the whole run a failure.
			// An empty collection counts as success, because All returns true for it.
			bool successful = WizardControl.WizardContext.WizardStepCollection.All(step => step.Status == StepStatus.Successful);
			resultPictureBox.Image = successful ? Resources.Successful : Resources.Failure;
			resultLabel.Text = successful ?
				Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.FinishStepControl", "successful", "The operation completed successfully.") :
				Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.FinishStepControl", "failure", "The operation failed.");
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
			this.resultPictureBox = new PictureBox();
			this.resultLabel = new Label();
			this.SuspendLayout();
			// 
			// resultPictureBox
			// 
			this.resultPictureBox.Location = new Point(10, 10);
			this.resultPictureBox.Name = "resultPictureBox";
			this.resultPictureBox.Size = new Size(32, 32);
			// 
			// resultLabel
			// 
			this.resultLabel.AutoSize = true;
			this.resultLabel.Location = new Point(50, 20);
			this.resultLabel.Name = "resultLabel";
			// 
			// FinishStepControl
			// 
			this.Controls.Add(this.resultLabel);
			this.Controls.Add(this.resultPictureBox);
			this.Name = "FinishStepControl";
			this.Size = new Size(600, 400);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
