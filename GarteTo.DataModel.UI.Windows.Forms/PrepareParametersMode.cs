/*
 * Source and target pairings, each side being a file or a connection.
 */
namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal enum PrepareParametersMode
	{
		FileFile = 0,
		FileConnection = 1,
		ConnectionConnection = 2,
		ConnectionFile = 3
	}
}
