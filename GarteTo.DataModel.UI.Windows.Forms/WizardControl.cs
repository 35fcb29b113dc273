/*
 * Runs a step-by-step wizard whose pages come from a WizardContext in a static field, so steps
 * reach it through WizardControl.WizardContext without holding the control. ShowStep swaps the
 * page, fills the header, sets the buttons from the step's flags, and then activates the step.
 * Next, Back, Restart and progress steps all route through it. SetLocalization and
 * SetPredefinedSettings only write into the context, and the steps read it later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.UI.Windows.Forms.Properties;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// The wizard: a header with the current step's title and texts, the step itself, and the
	/// navigation buttons that the step makes available. Finish and Cancel close the form that
	/// holds it.
	/// </summary>
	public sealed class WizardControl : UserControl
	{
		/// <summary>
		/// The context of the wizard in use; every step reads it.
		/// </summary>
		private static WizardContext wizardContext;

		private System.ComponentModel.IContainer components;
		private Panel headerPanel;
		private PictureBox headerPictureBox;
		private Label headerTitleLabel;
		private Label headerTextLabel;
		private Label operationDescriptionLabel;
		private Panel contentPanel;
		private FlowLayoutPanel buttonsPanel;
		private Button cancelButton;
		private Button finishButton;
		private Button nextButton;
		private Button backButton;
		private Button restartButton;
		private LocalizationProvider lp;

		public WizardControl()
		{
			// Each new WizardControl replaces the shared static context, and every step, including
			// those of earlier instances, then reads the new one.
			wizardContext = new WizardContext();
			InitializeComponent();
			backButton.Click += new EventHandler(backButton_Click);
			nextButton.Click += new EventHandler(nextButton_Click);
			finishButton.Click += new EventHandler(finishButton_Click);
			cancelButton.Click += new EventHandler(cancelButton_Click);
			restartButton.Click += new EventHandler(restartButton_Click);
		}

		internal static WizardContext WizardContext
		{
			get { return wizardContext; }
		}

		/// <summary>
		/// Takes the wizard's texts from the file localizationFile in localizationFolder.
		/// </summary>
		public void SetLocalization(string localizationFolder, string localizationFile)
		{
			WizardContext.SetLocalization(localizationFolder, localizationFile);
		}

		/// <summary>
		/// Presets the connections and snapshot files that the steps offer and select.
		/// </summary>
		public void SetPredefinedSettings(string sourceConnectionString, string targetConnectionString, string sourceFileName, string targetFileName)
		{
			// Only the mode and values are stored here. Steps such as LoadSnapshotControl read
			// them in their OnLoad, so they take effect only for steps loaded afterwards.
			WizardContext.Mode = WizardMode.PredefinedSettings;
			WizardContext.SourceConnectionString = sourceConnectionString;
			WizardContext.TargetConnectionString = targetConnectionString;
			WizardContext.SourceFileName = sourceFileName;
			WizardContext.TargetFileName = targetFileName;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lp.Localize();
			ShowStep(0);
		}

		private StepControlBase CurrentStepControl
		{
			get { return WizardContext.WizardStepCollection[WizardContext.CurrentStep].Control; }
		}

		/// <summary>
		/// Activate comes last, since a step may move the wizard on from it.
		/// </summary>
		internal void ShowStep(int index)
		{
			WizardContext.CurrentStep = index;
			StepControlBase step = CurrentStepControl;
			step.Dock = DockStyle.Fill;
			// Clearing takes the previous step out of the panel without disposing it, so the same
			// instance is reused when that step is shown again.
			contentPanel.Controls.Clear();
			contentPanel.Controls.Add(step);

			headerTitleLabel.Text = step.HeaderTitle;
			headerTextLabel.Text = step.HeaderText;
			operationDescriptionLabel.Text = step.NeedOperationDescription ? step.OperationDescription : String.Empty;

			StepControlButton buttons = step.AvailableButtons;
			// Each button follows one flag bit. For example, Cancel | Next enables those two,
			// disables Back and Finish, and hides Restart.
			backButton.Enabled = (buttons & StepControlButton.Back) != 0;
			cancelButton.Enabled = (buttons & StepControlButton.Cancel) != 0;
			finishButton.Enabled = (buttons & StepControlButton.Finish) != 0;
			nextButton.Enabled = (buttons & StepControlButton.Next) != 0;
			restartButton.Visible = (buttons & StepControlButton.Restart) != 0;

			step.Activate();
		}

		/// <summary>
		/// Stays on the step when its ActivateNext refuses.
		/// </summary>
		internal void GoNext()
		{
			// ActivateNext lets a step save its inputs or refuse, as OptionsStepControl saves its
			// check box.
			if (CurrentStepControl.ActivateNext())
				ShowStep(WizardContext.CurrentStep + 1);
		}

		/// <summary>
		/// Progress steps are passed over, so going back does not read the databases again.
		/// </summary>
		private void backButton_Click(object sender, EventArgs e)
		{
			if (CurrentStepControl.GoingBack())
			{
				// Example: from index 4, with progress steps at 3 and 2, the loop stops at 1.
				// Index 0 is never skipped.
				int index = WizardContext.CurrentStep - 1;
				while (index > 0 && WizardContext.WizardStepCollection[index].Control is ProgressStepControl)
					index--;
				ShowStep(index);
			}
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			GoNext();
		}

		private void finishButton_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// The current step gets to cancel its own work before the form closes.
			CurrentStepControl.CancelStep();
			CloseForm();
		}

		private void restartButton_Click(object sender, EventArgs e)
		{
			ShowStep(0);
		}

		private void CloseForm()
		{
			// FindForm returns null when the control is not on a form, and then nothing is closed.
			Form form = FindForm();
			if (form != null)
				form.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each button is added to the right-to-left panel as it is made, so creation order sets
		/// the screen order: Cancel rightmost, then Finish, Next, Back, and Restart leftmost. Its
		/// text is bound to key in the WizardControl section.
		/// </summary>
		private Button NewButton(string key, string text)
		{
			Button button = new Button();
			button.AutoSize = true;
			button.MinimumSize = new Size(75, 23);
			button.Text = text;
			button.UseVisualStyleBackColor = true;
			this.lp.SetLocalization(button, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.WizardControl", key, "Text", text)}));
			this.buttonsPanel.Controls.Add(button);
			return button;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.headerPanel = new Panel();
			this.headerPictureBox = new PictureBox();
			this.headerTitleLabel = new Label();
			this.headerTextLabel = new Label();
			this.operationDescriptionLabel = new Label();
			this.contentPanel = new Panel();
			this.buttonsPanel = new FlowLayoutPanel();
			this.lp = new LocalizationProvider(this.components);
			this.headerPanel.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerPanel
			// 
			this.headerPanel.BackColor = SystemColors.Window;
			this.headerPanel.Controls.Add(this.operationDescriptionLabel);
			this.headerPanel.Controls.Add(this.headerTextLabel);
			this.headerPanel.Controls.Add(this.headerTitleLabel);
			this.headerPanel.Controls.Add(this.headerPictureBox);
			this.headerPanel.Dock = DockStyle.Top;
			this.headerPanel.Padding = new Padding(10, 5, 5, 5);
			this.headerPanel.Size = new Size(800, 90);
			// 
			// headerPictureBox
			// 
			this.headerPictureBox.Dock = DockStyle.Right;
			this.headerPictureBox.Image = Resources.SmallRestyle;
			this.headerPictureBox.Size = new Size(60, 80);
			this.headerPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			// 
			// headerTitleLabel
			// 
			this.headerTitleLabel.Dock = DockStyle.Top;
			this.headerTitleLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.headerTitleLabel.Size = new Size(700, 20);
			// 
			// headerTextLabel
			// 
			this.headerTextLabel.Dock = DockStyle.Top;
			this.headerTextLabel.Padding = new Padding(10, 0, 0, 0);
			this.headerTextLabel.Size = new Size(700, 30);
			// 
			// operationDescriptionLabel
			// 
			this.operationDescriptionLabel.Dock = DockStyle.Fill;
			this.operationDescriptionLabel.Padding = new Padding(10, 0, 0, 0);
			// 
			// contentPanel
			// 
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Padding = new Padding(5);
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.AutoSize = true;
			this.buttonsPanel.Dock = DockStyle.Bottom;
			this.buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
			this.buttonsPanel.Padding = new Padding(5);
			this.cancelButton = NewButton("cancelButton", "Cancel");
			this.finishButton = NewButton("finishButton", "Finish");
			this.nextButton = NewButton("nextButton", "Next >");
			this.backButton = NewButton("backButton", "< Back");
			this.restartButton = NewButton("restartButton", "Restart");
			// 
			// WizardControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.buttonsPanel);
			this.Controls.Add(this.headerPanel);
			this.Name = "WizardControl";
			this.Size = new Size(820, 720);
			this.headerPanel.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.buttonsPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
