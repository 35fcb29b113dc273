/*
 * The three tasks the wizard can perform.
 */
namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal enum WizardAction
	{
		SaveSnapshot,
		Compare,
		Synchronize
	}
}
