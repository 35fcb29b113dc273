/*
 * Does the long work as soon as the page is shown. Activate reads the source and/or target
 * database through the context, or updates the target, passing itself as the IProgress sink for
 * Start, Progress and End. The work runs synchronously on the UI thread inside Activate, so each
 * callback calls Refresh to repaint at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Runs the delegates that the earlier steps stored for its kind, showing their progress, keeps
	/// the databases read, and moves the wizard on by itself: to the next step, or to the finish
	/// step when the work failed.
	/// </summary>
	internal sealed class ProgressStepControl : StepControlBase, IProgress
	{
		private readonly ProgressKind progressKind;
		private System.ComponentModel.IContainer components;
		private Label progressLabel;
		private ProgressBar progressBar;

		internal ProgressStepControl(ProgressKind progressKind)
		{
			this.progressKind = progressKind;
			InitializeComponent();
		}

		internal override StepControlButton AvailableButtons
		{
			get { return StepControlButton.Cancel; }
		}

		internal override string HeaderTitle
		{
			get
			{
				if (progressKind == ProgressKind.UpdateTarget)
					return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ProgressStepControl", "updateHeaderTitle", "Updating target database");
				return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ProgressStepControl", "reverseHeaderTitle", "Reading databases");
			}
		}

		internal override string HeaderText
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ProgressStepControl", "HeaderText", "Please, wait until the operation is completed."); }
		}

		internal override bool NeedOperationDescription
		{
			get { return true; }
		}

		internal override string OperationDescription
		{
			// The second argument is false only when just the source is read.
			get { return WizardControl.WizardContext.GetOperationDescription(true, progressKind != ProgressKind.ReverseSource); }
		}

		internal override void Activate()
		{
			WizardContext context = WizardControl.WizardContext;
			// The step is fetched before the work so the catch block can mark this step as
			// Failure.
			WizardStep step = context.WizardStepCollection[context.CurrentStep];
			try
			{
				// ReverseSourceAndTarget matches both of the first two checks, so it reads the
				// source and then the target; UpdateTarget only updates.
				if (progressKind == ProgressKind.ReverseSource || progressKind == ProgressKind.ReverseSourceAndTarget)
					context.SourceDatabase = context.SourceReverseDatabase(this);
				if (progressKind == ProgressKind.ReverseTarget || progressKind == ProgressKind.ReverseSourceAndTarget)
					context.TargetDatabase = context.TargetReverseDatabase(this);
				if (progressKind == ProgressKind.UpdateTarget)
					context.UpdateDatabase(this);
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				step.Status = StepStatus.Failure;
			}

			// This control's parent is the content panel, so the loop climbs parents until it
			// reaches the WizardControl.
			Control wizard = Parent;
			while (!(wizard is WizardControl))
				wizard = wizard.Parent;
			// A failed read jumps straight to the last step. A failed update, like any success,
			// goes through GoNext, which still asks this step's ActivateNext.
			if (step.Status == StepStatus.Failure && progressKind != ProgressKind.UpdateTarget)
				((WizardControl)wizard).ShowStep(context.StepCount - 1);
			else
				((WizardControl)wizard).GoNext();
		}

		#region IProgress Members
		public void Start(bool loadFromFile)
		{
			// Loading from a file uses a marquee, which ignores Value; otherwise the blocks start
			// at 0.
			progressBar.Style = loadFromFile ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
			progressBar.Value = 0;
			Refresh();
		}

		public void Progress(string progressText, int progressValue)
		{
			progressLabel.Text = progressText;
			// The value is clamped to the bar's 0–100 range, since an out-of-range Value throws.
			// For example, 130 shows as 100 and -5 as 0.
			progressBar.Value = Math.Max(0, Math.Min(100, progressValue));
			Refresh();
		}

		public void End()
		{
			progressBar.Value = 100;
			Refresh();
		}
		#endregion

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
			this.progressLabel = new Label();
			this.progressBar = new ProgressBar();
			this.SuspendLayout();
			// 
			// progressLabel
			// 
			this.progressLabel.AutoEllipsis = true;
			this.progressLabel.Location = new Point(10, 10);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new Size(560, 20);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.progressBar.Location = new Point(10, 35);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(560, 23);
			// 
			// ProgressStepControl
			// 
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.progressLabel);
			this.Name = "ProgressStepControl";
			this.Size = new Size(600, 400);
			this.ResumeLayout(false);
		}
	}
}
