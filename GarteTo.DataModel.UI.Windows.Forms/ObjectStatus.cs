/*
 * Comparison result of one object between the source and target databases.
 */
namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal enum ObjectStatus
	{
		Identical,
		Different,
		SourceOnly,
		TargetOnly,
		None
	}
}
