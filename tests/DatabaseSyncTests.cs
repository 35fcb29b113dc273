/*
 * Reads the src and dst databases from the SQL files StandIn.NewServer writes. It checks how
 * DatabaseSync reverses them, compares them into synchronizers and scripts, and runs those scripts
 * against dst. xUnit builds a new instance per test, so each test gets its own server folder and
 * sync object. Handlers and options set in one test therefore don't reach another. Several tests
 * check a result against a Compare made just before, so reading the same files must give the same
 * database each time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarteTo.DataModel;
using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.MsSql.Synchronizers;
using Xunit;

namespace Tests
{
	public class DatabaseSyncTests
	{
		/// <summary>
		/// Runs per test instance, writing fresh src.sql and dst.sql in a new folder.
		/// </summary>
		private readonly string server = StandIn.NewServer();
		private readonly DatabaseSync sync = new DatabaseSync.UnlicensedDatabaseSync();

		private Database Read(string database)
		{
			return sync.ReverseDatabase(StandIn.ConnectionString(database));
		}

		private static string Describe(Synchronizer synchronizer)
		{
			// An object found only in dst has no new object, so the old one names it.
			DatabaseObject databaseObject = synchronizer.NewObject ?? synchronizer.OldObject;
			return databaseObject.GetType().Name + " " + databaseObject.FullName + " " + synchronizer.State + " " + synchronizer.Action;
		}

		[Fact]
		public void ReverseReadsEveryObjectWithItsKindSchemaAndColumns()
		{
			var percents = new List<int>();
			sync.Progress += (sender, e) => percents.Add(e.Percent);
			Database database = Read("src");

			// Objects come in the order of src.sql's statements. The role is read here, although
			// the plain comparison below leaves it out.
			Assert.Equal(new[] {
				"Schema [sales]", "Table [dbo].[Customers]", "Table [sales].[Orders]", "Index [sales].[Orders].[IX_Orders_Customer]",
				"Constraint [sales].[FK_Orders_Customers]", "View [dbo].[CustomerNames]", "ScalarFunction [dbo].[Twice]", "Role [readers]" },
				database.Objects.Select(o => o.GetType().Name + " " + o.FullName));
			// The CONSTRAINT [PK_Customers] element of the CREATE TABLE is not a column, so three
			// columns remain.
			Assert.Equal(new[] { "[Id] int NOT NULL", "[Name] nvarchar(100) NULL", "[Email] nvarchar(200) NULL" },
				((Table)database.Objects[1]).Columns.Select(c => c.ToString()));
			// The last progress report is 100 percent.
			Assert.Equal(100, percents.Last());
			// A database with no .sql file fails to connect.
			Assert.Throws<Microsoft.SqlServer.Management.Common.ConnectionFailureException>(() => Read("missing"));
		}

		[Fact]
		public void CompareGivesEachObjectItsStateActionAndScriptsInRunOrder()
		{
			// src is the new side and dst the old one. Objects only in src are NextOnly and
			// created; objects only in dst are PreviousOnly and dropped.
			DatabaseSynchronizer result = sync.Compare(Read("src"), Read("dst"));

			Assert.Equal(new[] {
				"Schema [sales] NextOnly Create",
				"Table [dbo].[Customers] Different Alter",
				"Table [sales].[Orders] NextOnly Create",
				"Index [sales].[Orders].[IX_Orders_Customer] NextOnly Create",
				"Constraint [sales].[FK_Orders_Customers] NextOnly Create",
				"View [dbo].[CustomerNames] DifferentRecreate CreateAndDrop",
				"ScalarFunction [dbo].[Twice] Identical None",
				"StoredProcedure [dbo].[Old] PreviousOnly DropOnly" },
				result.Synchronizers.Select(Describe));
			// Drops come first, including the view that depends on the changed table; the view is
			// recreated last. The identical function yields no script. The table change splits
			// into one ALTER per added, altered and dropped column.
			Assert.Equal(new[] {
				"DROP PROCEDURE [dbo].[Old]",
				"DROP VIEW [dbo].[CustomerNames]",
				"CREATE SCHEMA [sales] AUTHORIZATION [dbo]",
				"ALTER TABLE [dbo].[Customers] ADD [Email] nvarchar(200) NULL",
				"ALTER TABLE [dbo].[Customers] ALTER COLUMN [Name] nvarchar(100) NULL",
				"ALTER TABLE [dbo].[Customers] DROP COLUMN [Phone]",
				"CREATE TABLE [sales].[Orders] ([Id] int NOT NULL, [CustomerId] int NOT NULL)",
				"ALTER TABLE [sales].[Orders] ADD CONSTRAINT [FK_Orders_Customers] FOREIGN KEY ([CustomerId]) REFERENCES [dbo].[Customers] ([Id])",
				"CREATE INDEX [IX_Orders_Customer] ON [sales].[Orders] ([CustomerId])",
				"CREATE VIEW [dbo].[CustomerNames] AS SELECT [Name] FROM [dbo].[Customers]" },
				result.Scripts.Select(s => s.GetText()));
			// DatabaseScriptsText is the same scripts joined with Environment.NewLine.
			Assert.Equal(String.Join(Environment.NewLine, result.Scripts.Select(s => s.GetText())), result.DatabaseScriptsText);
		}

		[Fact]
		public void UpdateRunsTheScriptsSoThatTheDatabasesBecomeIdentical()
		{
			Database source = Read("src");
			// The scripts are captured before the update, because after it the same comparison
			// yields none.
			List<string> expected = sync.Compare(source, Read("dst")).Scripts.Select(s => s.GetText()).ToList();
			var executed = new List<string>();
			var events = new List<string>();
			sync.DatabaseUpdating += (sender, e) => events.Add("updating");
			sync.ScriptExecuting += (sender, e) => executed.Add(e.Text);
			sync.DatabaseUpdated += (sender, e) => events.Add("updated");
			sync.UpdateDatabase(source, StandIn.ConnectionString("dst"));

			Assert.Equal(new[] { "updating", "updated" }, events);
			// Each expected script runs once, in the order Compare gave.
			Assert.Equal(expected, executed);
			// Comparing again against the updated dst shows every object identical and no script
			// text.
			DatabaseSynchronizer after = sync.Compare(source, Read("dst"));
			Assert.All(after.Synchronizers, s => Assert.Equal(SynchronizerState.Identical, s.State));
			Assert.Empty(after.DatabaseScriptsText);
		}

		[Fact]
		public void PrincipalsTakePartOnlyWhenAsked()
		{
			// Brings in the role of src and the user of dst, which the default comparison omits.
			sync.Options.SynchronizePrincipals = true;
			DatabaseSynchronizer result = sync.Compare(Read("src"), Read("dst"));
			Assert.Contains("Role [readers] NextOnly Create", result.Synchronizers.Select(Describe));
			Assert.Contains("User [legacy] PreviousOnly DropOnly", result.Synchronizers.Select(Describe));
			List<string> scripts = result.Scripts.Select(s => s.GetText()).ToList();
			// The user's drop comes immediately before the role's creation.
			Assert.Equal(scripts.IndexOf("DROP USER [legacy]") + 1, scripts.IndexOf("CREATE ROLE [readers]"));
		}

		[Fact]
		public void SkippedObjectsLeaveTheirScriptsOut()
		{
			// Returning false for tables keeps their synchronizers but leaves their scripts out.
			sync.SkipSynchronizing += (sender, e) => e.NeedSynchronizing = !((e.NewObject ?? e.OldObject) is Table);
			DatabaseSynchronizer result = sync.Compare(Read("src"), Read("dst"));
			// Still eight synchronizers: a skipped object stays in the list.
			Assert.Equal(8, result.Synchronizers.Count);
			Assert.DoesNotContain(result.Scripts, s => s.GetText().Contains("TABLE [dbo].[Customers]") || s.GetText().StartsWith("CREATE TABLE"));
			Assert.Contains("DROP PROCEDURE [dbo].[Old]", result.Scripts.Select(s => s.GetText()));
		}

		[Fact]
		public void AFailingStatementStopsTheUpdateAndNamesTheStatement()
		{
			Database source = Read("dst");
			// dst plus one extra view whose script is a bare SELECT, so the update has that single
			// statement to run.
			source.Objects.Add(new View { Name = "Broken", Schema = new Schema { Name = "dbo" }, Script = "SELECT 1" });
			var executed = new List<string>();
			sync.ScriptExecuting += (sender, e) => executed.Add(e.Text);

			// The update stops at the failing statement and puts its text in the message.
			Exception error = Assert.Throws<NotSupportedException>(() => sync.UpdateDatabase(source, StandIn.ConnectionString("dst")));
			Assert.Contains("SELECT 1", error.Message);
			Assert.Equal(new[] { "SELECT 1" }, executed);
			// dst.sql is unchanged, so nothing of the failed update was written.
			Assert.Equal(StandIn.Target, File.ReadAllText(Path.Combine(server, "dst.sql")));
		}
	}
}
