/*
 * Opening page of the wizard: a picture docked on the left and a large welcome label filling the
 * rest. The header texts are fetched from the current language each time they are read, and the
 * Localize call in OnLoad replaces the label's default text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.UI.Windows.Forms.Properties;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// First step: there is nothing to go back to.
	/// </summary>
	internal sealed class WelcomeStepControl : StepControlBase
	{
		private System.ComponentModel.IContainer components;
		private PictureBox pictureBox;
		private Label welcomeLabel;
		private LocalizationProvider lp;

		internal WelcomeStepControl()
		{
			InitializeComponent();
		}

		internal override StepControlButton AvailableButtons
		{
			// Without the Back flag, ShowStep disables the back button; without Restart, that
			// button stays hidden.
			get { return StepControlButton.Cancel | StepControlButton.Next; }
		}

		internal override string HeaderTitle
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.WelcomeStepControl", "HeaderTitle", "Welcome"); }
		}

		internal override string HeaderText
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.WelcomeStepControl", "HeaderText", "This wizard saves database snapshots, compares database structures and synchronizes them."); }
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lp.Localize();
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
			this.pictureBox = new PictureBox();
			this.welcomeLabel = new Label();
			this.lp = new LocalizationProvider(this.components);
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.BackgroundImage = Resources.FillBigRestyle;
			this.pictureBox.Dock = DockStyle.Left;
			this.pictureBox.Image = Resources.BigRestyle;
			this.pictureBox.Size = new Size(164, 400);
			this.pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			// 
			// welcomeLabel
			// 
			this.welcomeLabel.Dock = DockStyle.Fill;
			this.welcomeLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			this.lp.SetLocalization(this.welcomeLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
				new LocalizationBind("DataModel.UI.Windows.Forms.WelcomeStepControl", "welcomeLabelText", "Text", "Welcome to the database synchronization wizard")}));
			this.welcomeLabel.Padding = new Padding(20);
			this.welcomeLabel.Text = "Welcome to the database synchronization wizard";
			// 
			// WelcomeStepControl
			// 
			this.Controls.Add(this.welcomeLabel);
			this.Controls.Add(this.pictureBox);
			this.Name = "WelcomeStepControl";
			this.Size = new Size(600, 400);
			this.ResumeLayout(false);
		}
	}
}
