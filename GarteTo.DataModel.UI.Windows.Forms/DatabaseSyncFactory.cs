/*
 * Creates DatabaseSync instances for the UI. Each call returns a new UnlicensedDatabaseSync, which
 * SelectDBStepControl uses to reverse a database from a server.
 */
using System.Security.Principal;

using GarteTo.DataModel;
using GarteTo.DataModel.MsSql.Synchronizers;
using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.Serialization;
using System.Data.SqlClient;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	//This class is factory for DatabaseSync instances.
	internal static class DatabaseSyncFactory
	{
		internal static DatabaseSync NewDatabaseSync()
		{
			return new DatabaseSync.UnlicensedDatabaseSync();
		}
	}
}
