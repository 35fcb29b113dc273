/*
 * Drives the wizard through its real steps with the Wizard helper, on the src and dst databases
 * from StandIn.NewServer. It checks step order, headers, validation messages, the differences
 * grid, the scripts and the effect on dst.sql. Each test builds a new class instance, so it gets
 * new server and snapshot folders. Dispose closes the form and restores the default language.
 * Wizard.Context reaches the static WizardControl.WizardContext, so a test can read and set the
 * steps and connections through it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarteTo.DataModel;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.UI.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The wizard as a host joins it: a WizardControl in a shown form, clicked through its real
	/// steps, on stand-in databases.
	/// </summary>
	public class WizardTests : IDisposable
	{
		private readonly string server = StandIn.NewServer();
		private readonly string folder = Programs.NewFolder();
		private Wizard wizard;

		public void Dispose()
		{
			// wizard stays null when a test fails before opening one.
			if (wizard != null)
				wizard.Dispose();
			// The localization test changes the static current language; resetting it keeps later
			// tests on the default texts.
			Language.CurrentLanguage = Language.DefaultLanguage;
		}

		private Wizard Open()
		{
			wizard = new Wizard();
			// Both connections go into the recent list, so ChooseConnection can find them by
			// database name.
			Wizard.Context.InsertConnectionString(StandIn.ConnectionString("dst"));
			Wizard.Context.InsertConnectionString(StandIn.ConnectionString("src"));
			return wizard;
		}

		private string Snapshot()
		{
			string path = Path.Combine(folder, "src.xml");
			// Reverses src and writes it with Write's one-argument form; the compare test loads it
			// as the source snapshot.
			new DatabaseSync().ReverseDatabase(StandIn.ConnectionString("src")).Write(path);
			return path;
		}

		private static string Rows(object step)
		{
			// One line per grid row: name, schema and status, with group rows showing an empty
			// schema.
			return String.Join("\n", Wizard.Field<List<ComparableObject>>(step, "comparableObjects")
				.Select(o => o.ObjectName + "|" + o.SchemaName + "|" + o.StatusText));
		}

		private static string Status(object step, string label)
		{
			return Wizard.Field<ToolStripStatusLabel>(step, label).Text;
		}

		[Fact]
		public void TheWizardOpensOnTheWelcomeStepAndFollowsEachStepsButtons()
		{
			Open();
			// Opens on the welcome step, where Back is disabled and Restart hidden.
			Assert.Equal("WelcomeStepControl", wizard.StepName);
			Assert.False(Wizard.Field<Button>(wizard.Control, "backButton").Enabled);
			Assert.False(Wizard.Field<Button>(wizard.Control, "restartButton").Visible);

			wizard.Choose("compareRadioButton");
			Assert.Equal("SelectDBStepControl", wizard.StepName);
			// The source step has no operation description yet. After src is chosen, the target
			// step's description names it.
			Assert.Equal("Selecting source database | On this step you need to select database. | ", wizard.Header);
			wizard.ChooseConnection("src");
			Assert.StartsWith("Selecting target database | On this step you need to select database. | Source database: Server: srv. Database: src.", wizard.Header);

			wizard.Click("backButton");
			// Back from the target step returns to index 2, the source database step.
			Assert.Equal(2, Wizard.Context.CurrentStep);
			wizard.Click("cancelButton");
			// Cancel closes the host form too.
			Assert.True(wizard.form.IsDisposed);
		}

		[Fact]
		public void SaveSnapshotWritesTheSourceDatabaseToACompressedFile()
		{
			Open().Choose("saveSnapshotRadioButton");
			wizard.ChooseConnection("src");
			Assert.Equal("SaveSnapshotStepControl", wizard.StepName);

			string path = Path.Combine(folder, "shop.snp");
			// Setting the text box directly is enough; Next then writes the file.
			Wizard.Field<TextBox>(wizard.Step, "snapshotFileTextBox").Text = path;
			wizard.Next();

			Assert.Equal("FinishStepControl", wizard.StepName);
			Assert.Equal("The operation completed successfully.", Wizard.Field<Label>(wizard.Step, "resultLabel").Text);
			// The snapshot read back holds the same objects, in the same order, as the source in
			// the context.
			Assert.Equal(Wizard.Context.SourceDatabase.Objects.Select(o => o.FullName), Database.Read(path).Objects.Select(o => o.FullName));
			// The .snp file starts with the gzip byte 0x1f, and Read with no mode still reads it.
			Assert.Equal(0x1f, File.ReadAllBytes(path)[0]);
		}

		[Fact]
		public void CompareShowsTheDifferencesAndTheScripts()
		{
			Open().Choose("compareRadioButton");
			// The source comes from a snapshot of src, the target from the dst connection.
			wizard.ChooseSnapshot(Snapshot());
			wizard.ChooseConnection("dst");
			Assert.Equal("OptionsStepControl", wizard.StepName);
			wizard.Next();

			Assert.Equal("ShowDifferencesStepControl", wizard.StepName);
			// Group rows carry their member count and show Identical. Old, found only in dst, is
			// marked for removal.
			Assert.Equal(String.Join("\n",
				"Database||", "Tables (2 objects)||Identical", "Customers|dbo|Different", "Orders|sales|New",
				"Schemas (1 objects)||Identical", "sales||New", "Constraints (1 objects)||Identical", "FK_Orders_Customers|sales|New",
				"Functions (1 objects)||Identical", "Twice|dbo|Identical", "Stored procedures (1 objects)||Identical", "Old|dbo|Delettee",
				"Views (1 objects)||Identical", "CustomerNames|dbo|Different", "Indexes (1 objects)||Identical", "IX_Orders_Customer|sales|New"),
				Rows(wizard.Step));
			// The counts match the rows. Twice is identical; Customers and CustomerNames differ;
			// Orders, sales, FK_Orders_Customers and IX_Orders_Customer are new; Old is removed.
			Assert.Equal("Identical objects: 1.", Status(wizard.Step, "identicalLabel"));
			Assert.Equal("Different objects: 2.", Status(wizard.Step, "differentLabel"));
			Assert.Equal("New objects: 4.", Status(wizard.Step, "sourceOnlyLabel"));
			Assert.Equal("Objects to be removed: 1.", Status(wizard.Step, "targetOnlyLabel"));

			DataGridView grid = Wizard.Field<DataGridView>(wizard.Step, "objectsDataGridView");
			// Counting from 0: Database, Tables, Customers, Orders, Schemas, sales, Constraints,
			// FK_Orders_Customers, Functions, Twice, Stored procedures, Old, Views, and 13 is
			// CustomerNames.
			grid.CurrentCell = grid.Rows[13].Cells["ObjectName"];
			Assert.Equal("DROP VIEW [dbo].[CustomerNames]" + Environment.NewLine + "CREATE VIEW [dbo].[CustomerNames] AS SELECT [Name] FROM [dbo].[Customers]",
				Wizard.Field<TextBox>(wizard.Step, "scriptsText").Text);
			// The selection changes with no current row left, as when the rows are rebuilt.
			grid.CurrentCell = null;

			wizard.Next();
			Assert.Equal("ShowScriptsStepControl", wizard.StepName);
			string scripts = Wizard.Field<TextBox>(wizard.Step, "scriptsText").Text;
			// The full script starts with the drops, in the order Compare gives them.
			Assert.StartsWith("DROP PROCEDURE [dbo].[Old]" + Environment.NewLine + "DROP VIEW [dbo].[CustomerNames]", scripts);
			Assert.Contains("ALTER TABLE [dbo].[Customers] DROP COLUMN [Phone]", scripts);
			wizard.Next();
			Assert.Equal("FinishStepControl", wizard.StepName);
			// Compare mode ends without touching dst.sql, which still holds the target script.
			Assert.Equal(StandIn.Target, File.ReadAllText(Path.Combine(server, "dst.sql")));
		}

		[Fact]
		public void SynchronizeUpdatesTheTargetAndLogsEveryStatement()
		{
			Open().Choose("synchronizeRadioButton");
			wizard.ChooseConnection("src");
			wizard.ChooseConnection("dst");
			// Past the options step, then past the differences step.
			wizard.Next();
			wizard.Next();
			Assert.Equal("ShowScriptsStepControl", wizard.StepName);
			// Empty lines are dropped, leaving one entry per statement.
			string[] scripts = Wizard.Field<TextBox>(wizard.Step, "scriptsText").Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			wizard.Next();

			Assert.Equal("UpdateLogStepControl", wizard.StepName);
			string log = Wizard.Field<TextBox>(wizard.Step, "logBox").Text;
			// Ten statements, as in the src-to-dst comparison in DatabaseSyncTests.
			Assert.Equal(10, scripts.Length);
			// The log holds each statement and no exception marker.
			Assert.All(scripts, script => Assert.Contains(script, log));
			Assert.DoesNotContain("EXCEPTION", log);
			DatabaseSync sync = new DatabaseSync();
			// After the update, a fresh comparison of src and dst gives no scripts.
			Assert.Empty(sync.Compare(sync.ReverseDatabase(StandIn.ConnectionString("src")), sync.ReverseDatabase(StandIn.ConnectionString("dst"))).Scripts);

			wizard.Next();
			Assert.Equal("The operation completed successfully.", Wizard.Field<Label>(wizard.Step, "resultLabel").Text);
			Assert.True(Wizard.Field<Button>(wizard.Control, "finishButton").Enabled);
		}

		[Fact]
		public void AFailedUpdateIsLoggedAndEndsAsAFailure()
		{
			Open().Choose("synchronizeRadioButton");
			wizard.ChooseConnection("src");
			wizard.ChooseConnection("dst");
			wizard.Next();
			wizard.Next();
			// With dst.sql gone, opening dst fails once the update step runs.
			File.Delete(Path.Combine(server, "dst.sql"));
			wizard.Next();

			// The error goes into the log and into one message box, which Wizard closes and
			// records.
			Assert.Contains("-- EXCEPTION:", Wizard.Field<TextBox>(wizard.Step, "logBox").Text);
			Assert.Contains("Cannot open database \"dst\"", wizard.Messages.Single());
			wizard.Next();
			// The finish step reports the failure.
			Assert.Equal("The operation failed.", Wizard.Field<Label>(wizard.Step, "resultLabel").Text);
		}

		[Fact]
		public void NewConnectionAddsTheConnectionWithoutItsPasswordAndSelectsIt()
		{
			Open().Choose("saveSnapshotRadioButton");
			ComboBox connections = Wizard.Field<ComboBox>(Wizard.Field<object>(wizard.Step, "connectToDbControl"), "connectionComboBox");
			// Runs once the dialog is visible, inside its message loop: fills in SQL login details
			// and confirms.
			wizard.OnDialog = dialog =>
			{
				object control = Wizard.Field<object>(dialog, "addConnectionControl");
				Wizard.Field<ComboBox>(control, "serverComboBox").Text = StandIn.Server;
				Wizard.Field<ComboBox>(control, "databaseComboBox").Text = "src";
				Wizard.Field<CheckBox>(control, "windowsAuthenticationCheckBox").Checked = false;
				Wizard.Field<TextBox>(control, "userNameTextBox").Text = "reader";
				Wizard.Field<TextBox>(control, "passwordTextBox").Text = "secret";
				Wizard.Field<Button>(dialog, "okButton").PerformClick();
			};
			// Picking the last item opens the dialog handled above.
			connections.SelectedIndex = connections.Items.Count - 1;

			// The new connection is selected and shown with its user. The saved string keeps the
			// user name but has an empty password.
			Assert.Equal("Server: srv. Database: src. User: reader.", connections.Text);
			// The new connection is first in LastConnections.
			var saved = new System.Data.SqlClient.SqlConnectionStringBuilder(Wizard.Context.LastConnections[0]);
			Assert.Equal(new[] { "srv", "src", "reader", "" }, new[] { saved.DataSource, saved.InitialCatalog, saved.UserID, saved.Password });
		}

		[Fact]
		public void TheAddConnectionDialogListsServersAndDatabasesAndNeedsAUserName()
		{
			// An empty master.sql adds a third database to the server, which the list below leaves
			// out.
			File.WriteAllText(Path.Combine(server, "master.sql"), String.Empty);
			Open().Choose("saveSnapshotRadioButton");
			ComboBox connections = Wizard.Field<ComboBox>(Wizard.Field<object>(wizard.Step, "connectToDbControl"), "connectionComboBox");
			var lists = new List<string>();
			wizard.OnDialog = dialog =>
			{
				object control = Wizard.Field<object>(dialog, "addConnectionControl");
				ComboBox servers = Wizard.Field<ComboBox>(control, "serverComboBox");
				Wizard.Field<Button>(control, "searchServerButton").PerformClick();
				lists.Add(String.Join(",", servers.Items.Cast<object>()));
				servers.Text = StandIn.Server;
				ComboBox databases = Wizard.Field<ComboBox>(control, "databaseComboBox");
				// OnDropDown is protected, so it is called by reflection to make the combo box
				// load the databases of the chosen server.
				typeof(ComboBox).GetMethod("OnDropDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(databases, new object[] { EventArgs.Empty });
				lists.Add(String.Join(",", databases.Items.Cast<object>()));
				// With Windows authentication off and no user name, OK shows "Enter user name" and
				// leaves the dialog open, so the handler closes it.
				Wizard.Field<CheckBox>(control, "windowsAuthenticationCheckBox").Checked = false;
				Wizard.Field<Button>(dialog, "okButton").PerformClick();
				lists.Add(dialog.Visible.ToString());
				dialog.Close();
			};
			connections.SelectedIndex = connections.Items.Count - 1;

			Assert.Equal(new[] { StandIn.Server, "dst,src", "True" }, lists);
			Assert.Equal(new[] { "Enter user name" }, wizard.Messages);
			// Closing the dialog without a connection leaves nothing selected.
			Assert.Equal(-1, connections.SelectedIndex);
		}

		[Fact]
		public void ALocalizationFileGivesTheTextsItHoldsAndTheDefaultsElsewhere()
		{
			// Sections are named after the control types; keys pick the texts or controls to
			// change.
			File.WriteAllText(Path.Combine(folder, "de.txt"),
				"[DataModel.UI.Windows.Forms.ActionStepControl]\nHeaderTitle=Vorgang wählen\n[DataModel.UI.Windows.Forms.WizardControl]\nnextButton=Weiter >\n");
			// The host callback sets the localization before the control is added to the form.
			wizard = new Wizard(control => control.SetLocalization(folder, "de.txt"));

			// Only keys in the file change; Cancel keeps its default text.
			Assert.Equal("Weiter >", Wizard.Field<Button>(wizard.Control, "nextButton").Text);
			Assert.Equal("Cancel", Wizard.Field<Button>(wizard.Control, "cancelButton").Text);
			wizard.Next();
			// The header title comes from the file, while the header text stays default.
			Assert.StartsWith("Vorgang wählen | On this step you need to select operation", wizard.Header);
		}

		[Fact]
		public void PredefinedSettingsFillAndSelectTheConnectionsAndFiles()
		{
			string snapshot = Snapshot();
			string output = Path.Combine(folder, "out.snp");
			// Predefined source and target connections, snapshot file and output file.
			wizard = new Wizard(control => control.SetPredefinedSettings(StandIn.ConnectionString("src"), StandIn.ConnectionString("dst"), snapshot, output));
			wizard.Choose("compareRadioButton");

			// The source step starts with the src connection selected and the snapshot path filled
			// in.
			Assert.Equal("Server: srv. Database: src.", Wizard.Field<ComboBox>(Wizard.Field<object>(wizard.Step, "connectToDbControl"), "connectionComboBox").Text);
			Wizard.Field<RadioButton>(wizard.Step, "snapshotRadioButton").Checked = true;
			Assert.Equal(snapshot, Wizard.Field<ComboBox>(Wizard.Field<object>(wizard.Step, "loadSnapshotControl"), "snapshotComboBox").Text);
			wizard.Next();
			Assert.Equal("Server: srv. Database: dst.", Wizard.Field<ComboBox>(Wizard.Field<object>(wizard.Step, "connectToDbControl"), "connectionComboBox").Text);

			// Back twice returns to the operation step, so the test can switch to saving a
			// snapshot.
			wizard.Click("backButton");
			wizard.Click("backButton");
			Wizard.Field<RadioButton>(wizard.Step, "saveSnapshotRadioButton").Checked = true;
			wizard.Next();
			wizard.Next();
			// The save step starts with the predefined output file.
			Assert.Equal(output, Wizard.Field<TextBox>(wizard.Step, "snapshotFileTextBox").Text);
		}

		[Fact]
		public void StepsRefuseToGoOnAfterEachCheckedMistake()
		{
			Open();
			// A connection to a database with no file, used to reach the login failure.
			Wizard.Context.InsertConnectionString(StandIn.ConnectionString("missing"));
			wizard.Choose("compareRadioButton");
			// Next with nothing selected gives the first message.
			wizard.Next();
			// An empty snapshot name and then a missing file are each refused.
			wizard.ChooseSnapshot(String.Empty);
			wizard.ChooseSnapshot(Path.Combine(folder, "missing.snp"));
			Field<RadioButton>("connectionRadioButton").Checked = true;
			wizard.ChooseConnection("missing");
			// All four mistakes keep the wizard on the source step.
			Assert.Equal("SelectDBStepControl", wizard.StepName);
			Assert.Equal(new[] {
				"Select connection to database", "Enter file name", "File " + Path.Combine(folder, "missing.snp") + " does not exist",
				"Cannot open database \"missing\" requested by the login. The login failed." }, wizard.Messages);

			wizard.Click("backButton");
			Field<RadioButton>("saveSnapshotRadioButton").Checked = true;
			wizard.Next();
			wizard.ChooseConnection("src");
			// Next with an empty file name stays on the save step.
			wizard.Next();
			Assert.Equal("SaveSnapshotStepControl", wizard.StepName);
			Assert.Equal("Enter file name", wizard.Messages.Last());
		}

		private T Field<T>(string name)
		{
			return Wizard.Field<T>(wizard.Step, name);
		}

		[Fact]
		public void StepsAreRemovedAfterTheCurrentOneAndInsertedBeforeFinish()
		{
			Open().Choose("compareRadioButton");
			WizardStepCollection steps = Wizard.Context.WizardStepCollection;
			// Compare mode has eight steps.
			Assert.Equal(8, steps.Count);
			// Index 3 is the target database step. Removal keeps steps 0 to 3 plus Finish, five in
			// all.
			Wizard.Context.CurrentStep = 3;
			Wizard.Context.RemoveWizardStepsAfterCurrentStep();
			Assert.Equal(new[] { "WelcomeStepControl", "ActionStepControl", "SelectDBStepControl", "SelectDBStepControl", "FinishStepControl" },
				steps.Select(step => step.Control.GetType().Name));
			Wizard.Context.InsertWizardStepBeforeFinish(new WizardStep(new OptionsStepControl()));
			// Inserted before Finish, the new step takes index 4.
			Assert.Equal("OptionsStepControl", steps[4].Control.GetType().Name);
			Wizard.Context.CurrentStep = 4;
			// Keeping steps 0 to 4 plus Finish leaves six.
			Wizard.Context.RemoveWizardStepsAfterCurrentStep();
			Assert.Equal(6, steps.Count);
		}

		[Fact]
		public void TheDifferencesFilterHidesRowsAndDisablesEmptyGroupsAndGroupsCollapse()
		{
			Open().Choose("compareRadioButton");
			wizard.ChooseConnection("src");
			wizard.ChooseConnection("dst");
			wizard.Next();
			DataGridView grid = Wizard.Field<DataGridView>(wizard.Step, "objectsDataGridView");
			List<ComparableObject> rows = Wizard.Field<List<ComparableObject>>(wizard.Step, "comparableObjects");
			int twice = rows.FindIndex(o => o.ObjectName == "Twice");

			// Hiding identical objects removes Twice's row and disables its Functions group, now
			// empty. The Stored procedures group after it stays enabled.
			Wizard.Field<ToolStripButton>(wizard.Step, "identicalToolStripButton").PerformClick();
			Assert.False(grid.Rows[twice].Visible);
			Assert.False(rows[twice - 1].Enabled);
			Assert.True(rows[twice + 1].Enabled);
			ToolStripMenuItem filter = (ToolStripMenuItem)Wizard.Field<ContextMenuStrip>(wizard.Step, "gridContextMenu").Items["filter"];
			// The context menu's filter entry for identical objects follows the toolbar button.
			Assert.False(((ToolStripMenuItem)filter.DropDownItems["identicalObjects"]).Checked);

			ContextMenuStrip menu = Wizard.Field<ContextMenuStrip>(wizard.Step, "gridContextMenu");
			// The first menu item hides every non-group row after the Database row.
			menu.Items[0].PerformClick();
			Assert.All(Enumerable.Range(1, rows.Count - 1).Where(i => !rows[i].IsGroup), i => Assert.False(grid.Rows[i].Visible));
			// The second shows rows again, except Twice, which the filter still hides.
			menu.Items[1].PerformClick();
			Assert.True(grid.Rows[twice + 2].Visible);
			Assert.False(grid.Rows[twice].Visible);
		}
	}
}
