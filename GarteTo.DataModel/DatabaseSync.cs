/*
 * Reads a SQL Server database through SMO into a Database model, compares two models, and runs the
 * resulting scripts on a target. ReverseDatabase turns each SMO object into a DatabaseObject and
 * raises Progress as it goes. Compare pairs source and target objects by kind and case-insensitive
 * full name, then keeps the scripts of each pair that the SkipSynchronizing handlers leave marked
 * for synchronizing. UpdateDatabase chains these: it reads the target, compares, then executes the
 * scripts one by one, raising its events around the run. The Options instance and the event
 * subscribers are shared by all three steps.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.MsSql.Synchronizers;
using Microsoft.SqlServer.Management.Common;
using Smo = Microsoft.SqlServer.Management.Smo;

namespace GarteTo.DataModel
{
	public class DatabaseSyncOptions
	{
		/// <summary>
		/// Whether roles and users take part in the comparison.
		/// </summary>
		public bool SynchronizePrincipals { get; set; }
	}

	public class ProgressEventArgs : EventArgs
	{
		internal ProgressEventArgs(string action, int percent)
		{
			Action = action;
			Percent = percent;
		}

		public string Action { get; private set; }
		public int Percent { get; private set; }
	}

	/// <summary>
	/// Reads database structures from SQL Server, compares two of them and brings a database to the
	/// structure of another.
	/// </summary>
	public class DatabaseSync
	{
		/// <summary>
		/// Adds no members, so it behaves exactly like DatabaseSync.
		/// </summary>
		public class UnlicensedDatabaseSync : DatabaseSync
		{
		}

		/// <summary>
		/// Starts with SynchronizePrincipals false, so roles and users are left out until a caller
		/// turns it on.
		/// </summary>
		private DatabaseSyncOptions options = new DatabaseSyncOptions();

		public event EventHandler<ProgressEventArgs> Progress;
		public event EventHandler<SkipSynchronizingEventArgs> SkipSynchronizing;
		public event EventHandler<DatabaseUpdatingEventArgs> DatabaseUpdating;
		public event EventHandler<ScriptExecuteEventArgs> ScriptExecuting;
		public event EventHandler<EventArgs> DatabaseUpdated;

		public DatabaseSyncOptions Options
		{
			get { return options; }
			set { options = value; }
		}

		private static Smo.Database Connect(string connectionString)
		{
			ServerConnection connection = new ServerConnection(new SqlConnection(connectionString));
			// The database is picked by the connection's DatabaseName, which comes from the
			// connection string.
			return new Smo.Server(connection).Databases[connection.DatabaseName];
		}

		private void OnProgress(string action, int percent)
		{
			if (Progress != null)
				Progress(this, new ProgressEventArgs(action, percent));
		}

		public Database ReverseDatabase(string connectionString)
		{
			Smo.Database smoDatabase = Connect(connectionString);
			Database database = new Database();
			database.Name = smoDatabase.Name;
			List<Smo.SqlSmoObject> smoObjects = smoDatabase.EnumObjects();
			for (int i = 0; i < smoObjects.Count; i++)
			{
				Smo.SqlSmoObject smoObject = smoObjects[i];
				// Percent counts objects already read. With 4 objects the loop reports 0, 25, 50
				// and 75, and the call after the loop reports 100. With no objects the loop body
				// never runs, so nothing is divided by zero.
				OnProgress("Reading " + smoObject.Kind + " " + smoObject.Name, i * 100 / smoObjects.Count);
				// The SMO kind name must match a type of the same name in the Database type's
				// namespace.
				DatabaseObject databaseObject = (DatabaseObject)Activator.CreateInstance(typeof(Database).Assembly.GetType(typeof(Database).Namespace + "." + smoObject.Kind));
				databaseObject.Name = smoObject.Name;
				databaseObject.Parent = smoObject.Parent;
				// Only the first line of the SMO script is kept.
				databaseObject.Script = smoObject.Script()[0];
				if (databaseObject is SchemaObject)
					((SchemaObject)databaseObject).Schema = new Schema { Name = smoObject.Schema };
				if (databaseObject is Table)
					((Table)databaseObject).Columns.AddRange(smoObject.Columns.Select(c => new Column { Name = c.Name, DataType = c.DataType, Nullable = c.Nullable }));
				database.Objects.Add(databaseObject);
			}
			OnProgress(database.Name, 100);
			return database;
		}

		private IEnumerable<DatabaseObject> ObjectsToCompare(Database database)
		{
			return database.Objects.Where(o => Options.SynchronizePrincipals || !(o is Role || o is User));
		}

		private static string Identity(DatabaseObject databaseObject)
		{
			return databaseObject.GetType().Name + " " + databaseObject.FullName.ToLowerInvariant();
		}

		/// <summary>
		/// Objects match by kind and full name. SkipSynchronizing may leave an object's scripts out.
		/// </summary>
		public DatabaseSynchronizer Compare(Database source, Database target)
		{
			DatabaseSynchronizer result = new DatabaseSynchronizer();
			// A Table with FullName "dbo.Orders" gets the key "Table dbo.orders". Two target
			// objects with the same key make ToDictionary throw.
			Dictionary<string, DatabaseObject> targetObjects = ObjectsToCompare(target).ToDictionary(Identity);
			foreach (DatabaseObject newObject in ObjectsToCompare(source))
			{
				string identity = Identity(newObject);
				DatabaseObject oldObject;
				// When the target has no match, oldObject stays null and the pair stands for a new
				// object.
				targetObjects.TryGetValue(identity, out oldObject);
				// Removing matched keys leaves only target-only objects for the next loop, which
				// pairs each with a null new object.
				targetObjects.Remove(identity);
				result.Synchronizers.Add(new Synchronizer(newObject, oldObject));
			}
			foreach (DatabaseObject oldObject in targetObjects.Values)
				result.Synchronizers.Add(new Synchronizer(null, oldObject));

			var scripts = new List<Script>();
			foreach (Synchronizer synchronizer in result.Synchronizers)
			{
				SkipSynchronizingEventArgs e = new SkipSynchronizingEventArgs(synchronizer.NewObject, synchronizer.OldObject);
				if (SkipSynchronizing != null)
					SkipSynchronizing(this, e);
				// Scripts keep synchronizer order: source objects first, then target-only ones.
				if (e.NeedSynchronizing)
					scripts.AddRange(synchronizer.Scripts);
			}
			result.SetScripts(scripts);
			return result;
		}

		/// <summary>
		/// Reads the target, compares it with the source and runs the scripts on it, one statement
		/// at a time. A failing statement throws to the caller.
		/// </summary>
		public void UpdateDatabase(Database source, string targetConnectionString)
		{
			// The target is read fresh here, so Progress fires for reading as well as for running
			// scripts.
			DatabaseSynchronizer synchronizer = Compare(source, ReverseDatabase(targetConnectionString));
			Smo.Database target = Connect(targetConnectionString);
			if (DatabaseUpdating != null)
				DatabaseUpdating(this, new DatabaseUpdatingEventArgs());
			for (int i = 0; i < synchronizer.Scripts.Count; i++)
			{
				string text = synchronizer.Scripts[i].GetText();
				if (ScriptExecuting != null)
					ScriptExecuting(this, new ScriptExecuteEventArgs(text));
				target.ExecuteNonQuery(text);
				// With 4 scripts this reports 25, 50, 75 and 100. If a statement throws, the
				// remaining scripts do not run and DatabaseUpdated is not raised.
				OnProgress(text, (i + 1) * 100 / synchronizer.Scripts.Count);
			}
			if (DatabaseUpdated != null)
				DatabaseUpdated(this, EventArgs.Empty);
		}
	}
}
