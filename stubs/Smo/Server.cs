// Stand-in for SQL Server as SMO shows it: no SQL Server runs here. Only the members that the
// project calls. The data folder (environment variable SMO_STANDIN_DATA, else the current folder)
// holds a sub-folder per server, named as a connection string's Data Source names it, and in it a
// file NAME.sql per database: the statements that create its objects, separated by GO lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Common
{
	public class ConnectionFailureException : Exception
	{
		public ConnectionFailureException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// Sign-in details are accepted as given; only the server and the database must exist.
	/// </summary>
	public class ServerConnection
	{
		private readonly SqlConnectionStringBuilder builder;

		public ServerConnection(SqlConnection sqlConnection)
		{
			builder = new SqlConnectionStringBuilder(sqlConnection.ConnectionString);
		}

		public string ServerInstance
		{
			get { return builder.DataSource; }
		}

		/// <summary>
		/// No database named means the login's default database, master.
		/// </summary>
		public string DatabaseName
		{
			get { return builder.InitialCatalog.Length > 0 ? builder.InitialCatalog : "master"; }
		}

		public void Connect()
		{
			new Smo.Server(this).Databases[DatabaseName].ToString();
		}
	}
}

namespace Microsoft.SqlServer.Management.Smo
{
	public class Server
	{
		private readonly string name;

		public Server() : this(String.Empty)
		{
		}

		/// <summary>
		/// An empty name, "(local)" or "." is this machine.
		/// </summary>
		public Server(string name)
		{
			this.name = name.Length == 0 || name == "." || name.Equals("(local)", StringComparison.OrdinalIgnoreCase) ? Environment.MachineName : name;
		}

		public Server(ServerConnection serverConnection) : this(serverConnection.ServerInstance)
		{
		}

		public string Name
		{
			get { return name; }
		}

		internal static string DataFolder
		{
			get { return Environment.GetEnvironmentVariable("SMO_STANDIN_DATA") ?? Environment.CurrentDirectory; }
		}

		public DatabaseCollection Databases
		{
			get
			{
				string folder = Path.Combine(DataFolder, name);
				if (!Directory.Exists(folder))
					throw new ConnectionFailureException("Failed to connect to server " + name + ".");
				return new DatabaseCollection(folder);
			}
		}
	}

	public class DatabaseCollection : IEnumerable<Database>
	{
		private readonly string folder;

		internal DatabaseCollection(string folder)
		{
			this.folder = folder;
		}

		public Database this[string name]
		{
			get
			{
				string file = Path.Combine(folder, name + ".sql");
				if (!File.Exists(file))
					throw new ConnectionFailureException("Cannot open database \"" + name + "\" requested by the login. The login failed.");
				return new Database(file);
			}
		}

		public IEnumerator<Database> GetEnumerator()
		{
			return Directory.GetFiles(folder, "*.sql").OrderBy(file => file).Select(file => new Database(file)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public static class SmoApplication
	{
		/// <summary>
		/// One row per server folder; a folder named HOST\INSTANCE is a named instance.
		/// </summary>
		public static DataTable EnumAvailableSqlServers(bool localOnly)
		{
			DataTable table = new DataTable();
			table.Columns.Add("Name");
			table.Columns.Add("Server");
			table.Columns.Add("Instance");
			foreach (string folder in Directory.GetDirectories(Server.DataFolder).OrderBy(folder => folder))
			{
				string name = Path.GetFileName(folder);
				string[] parts = name.Split(new char[] { '\\' }, 2);
				if (!localOnly || parts[0] == Environment.MachineName)
					table.Rows.Add(name, parts[0], parts.Length > 1 ? parts[1] : String.Empty);
			}
			return table;
		}
	}
}
