using System;
using System.IO;

namespace Tests
{
	/// <summary>
	/// Databases for the SQL Server stand-in: a data folder of the test's own, a server in it, a
	/// NAME.sql file per database.
	/// </summary>
	internal static class StandIn
	{
		internal const string Server = "srv";

		internal const string Source =
			"CREATE SCHEMA [sales] AUTHORIZATION [dbo]\nGO\n" +
			"CREATE TABLE [dbo].[Customers] (\n\t[Id] int NOT NULL,\n\t[Name] nvarchar(100) NULL,\n\t[Email] nvarchar(200) NULL,\n\tCONSTRAINT [PK_Customers] PRIMARY KEY ([Id])\n)\nGO\n" +
			"CREATE TABLE [sales].[Orders] ([Id] int NOT NULL, [CustomerId] int NOT NULL)\nGO\n" +
			"CREATE INDEX [IX_Orders_Customer] ON [sales].[Orders] ([CustomerId])\nGO\n" +
			"ALTER TABLE [sales].[Orders] ADD CONSTRAINT [FK_Orders_Customers] FOREIGN KEY ([CustomerId]) REFERENCES [dbo].[Customers] ([Id])\nGO\n" +
			"CREATE VIEW [dbo].[CustomerNames] AS SELECT [Name] FROM [dbo].[Customers]\nGO\n" +
			"CREATE FUNCTION [dbo].[Twice] (@x int) RETURNS int AS BEGIN RETURN @x * 2 END\nGO\n" +
			"CREATE ROLE [readers]\nGO\n";

		internal const string Target =
			"CREATE TABLE [dbo].[Customers] (\n\t[Id] int NOT NULL,\n\t[Name] nvarchar(50) NULL,\n\t[Phone] varchar(20) NULL,\n\tCONSTRAINT [PK_Customers] PRIMARY KEY ([Id])\n)\nGO\n" +
			"CREATE VIEW [dbo].[CustomerNames] AS SELECT [Name], [Phone] FROM [dbo].[Customers]\nGO\n" +
			"CREATE FUNCTION [dbo].[Twice] (@x int) RETURNS int AS BEGIN RETURN @x * 2 END\nGO\n" +
			"CREATE PROCEDURE [dbo].[Old] AS SELECT 1\nGO\n" +
			"CREATE USER [legacy] WITHOUT LOGIN\nGO\n";

		/// <summary>
		/// Points the stand-in at a new data folder holding the server with the source and target
		/// databases; returns the server's folder.
		/// </summary>
		internal static string NewServer()
		{
			string data = Programs.NewFolder();
			Environment.SetEnvironmentVariable("SMO_STANDIN_DATA", data);
			string server = Path.Combine(data, Server);
			Directory.CreateDirectory(server);
			File.WriteAllText(Path.Combine(server, "src.sql"), Source);
			File.WriteAllText(Path.Combine(server, "dst.sql"), Target);
			return server;
		}

		internal static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";Integrated Security=True";
		}
	}
}
