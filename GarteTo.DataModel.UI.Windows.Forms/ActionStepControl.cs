/*
 * The wizard step where the user picks an operation: compare, synchronize or save a snapshot, each
 * shown as a radio button beside a bold title and a description. Clicking either label of an
 * option checks its radio button. When the wizard advances, ActivateNext records the chosen
 * operation in the shared wizard context and rebuilds the rest of the shared step list for it,
 * ending with a finish step.
 */
using System;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed partial class ActionStepControl: StepControlBase
	{
		internal ActionStepControl()
		{
			this.InitializeComponent();
			// Both labels of an option are wired to the same handler, so the whole text block acts
			// as a click target for that radio button.
			saveSnapshotTitleLabel.Click += new EventHandler(saveSnapshotLabel_Click);
			saveSnapshotDescriptionLabel.Click += new EventHandler(saveSnapshotLabel_Click);
			compareTitleLabel.Click += new EventHandler(compareLabel_Click);
			compareDescriptionLabel.Click += new EventHandler(compareLabel_Click);
			synchronizeTitleLabel.Click += new EventHandler(synchronizeLabel_Click);
			synchronizeDescriptionLabel.Click += new EventHandler(synchronizeLabel_Click);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Text is applied on load from the keys bound in InitializeComponent.
			lp.Localize();
		}

		internal override bool ActivateNext()
		{
			// Trimming back to the first two steps drops steps added by an earlier choice, so
			// going back and choosing again rebuilds the list instead of appending to it. For
			// example, after a compare the list holds 8 steps; choosing save snapshot trims it to
			// 2 and adds 3 steps plus the finish step, giving 6.
			WizardStepCollection steps = WizardControl.WizardContext.WizardStepCollection;
			while (steps.Count > 2)
				steps.RemoveAt(2);

			if (compareRadioButton.Checked)
			{
				WizardControl.WizardContext.Action = WizardAction.Compare;
				steps.Add(new WizardStep(new SelectDBStepControl(true, true)));
				steps.Add(new WizardStep(new SelectDBStepControl(false, true)));
				steps.Add(new WizardStep(new OptionsStepControl()));
				steps.Add(new WizardStep(new ProgressStepControl(ProgressKind.ReverseSourceAndTarget)));
				steps.Add(new WizardStep(new ShowDifferencesStepControl()));
			}
			if (synchronizeRadioButton.Checked)
			{
				WizardControl.WizardContext.Action = WizardAction.Synchronize;
				// Matches the compare branch except for the second argument of the target database
				// selection step.
				steps.Add(new WizardStep(new SelectDBStepControl(true, true)));
				steps.Add(new WizardStep(new SelectDBStepControl(false, false)));
				steps.Add(new WizardStep(new OptionsStepControl()));
				steps.Add(new WizardStep(new ProgressStepControl(ProgressKind.ReverseSourceAndTarget)));
				steps.Add(new WizardStep(new ShowDifferencesStepControl()));
			}
			if (saveSnapshotRadioButton.Checked)
			{
				WizardControl.WizardContext.Action = WizardAction.SaveSnapshot;
				steps.Add(new WizardStep(new SelectDBStepControl(true, false)));
				steps.Add(new WizardStep(new ProgressStepControl(ProgressKind.ReverseSource)));
				steps.Add(new WizardStep(new SaveSnapshotStepControl()));
			}
			steps.Add(new WizardStep(new FinishStepControl()));

			// Always true, so this step never blocks moving forward.
			return true;
		}

		private void synchronizeLabel_Click(object sender, EventArgs e)
		{
			synchronizeRadioButton.Checked = true;
		}

		private void compareLabel_Click(object sender, EventArgs e)
		{
			compareRadioButton.Checked = true;
		}

		private void saveSnapshotLabel_Click(object sender, EventArgs e)
		{
			saveSnapshotRadioButton.Checked = true;
		}
		
		internal override string HeaderTitle
		{
			// The key is looked up in the current language, with the English text as fallback.
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ActionStepControl", "HeaderTitle", "Select operation"); }
		}

		internal override string HeaderText
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ActionStepControl", "HeaderText", "On this step you need to select operation that will be executed by the wizard."); }
		}
	}
}
