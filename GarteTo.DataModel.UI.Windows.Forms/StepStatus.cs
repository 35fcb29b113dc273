namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Successful is value 0 and therefore the default value.
	/// </summary>
	internal enum StepStatus
	{
		Successful,
		Failure
	}
}
