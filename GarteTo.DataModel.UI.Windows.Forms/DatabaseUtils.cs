/*
 * Tests a connection string by opening a server connection on it. Any exception, including one
 * from a malformed string, is shown in an error box with the localized title, so callers only ever
 * get true or false.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using GarteTo.DataModel.Localization;
using Microsoft.SqlServer.Management.Common;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal static class DatabaseUtils
	{
		/// <summary>
		/// Shows why the connection failed and returns false.
		/// </summary>
		internal static bool TestConnection(string connectionString)
		{
			try
			{
				new ServerConnection(new SqlConnection(connectionString)).Connect();
				return true;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
	}
}
