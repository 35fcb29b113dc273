namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// One page of the wizard: the step's control and how the step's work ended.
	/// </summary>
	internal sealed class WizardStep
	{
		private readonly StepControlBase control;
		private StepStatus status;

		internal WizardStep(StepControlBase control)
		{
			this.control = control;
		}

		internal StepControlBase Control
		{
			get { return control; }
		}

		internal StepStatus Status
		{
			get { return status; }
			set { status = value; }
		}
	}
}
