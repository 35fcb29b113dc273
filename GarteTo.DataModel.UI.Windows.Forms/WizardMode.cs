/*
 * Whether the wizard runs normally or with predefined settings.
 */
namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal enum WizardMode
	{
		Normal,
		PredefinedSettings
	}
}
