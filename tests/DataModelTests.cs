/*
 * Checks two parts of the data model. First, a localization file overrides some texts of a
 * Language, and a LocalizationProvider pushes them onto a control. Second, a Database reversed
 * from src comes back the same after a write and read in every SerializationMode. The localization
 * test swaps the static current language and restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarteTo.DataModel;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.Serialization;
using Xunit;

namespace Tests
{
	public class DataModelTests
	{
		[Fact]
		public void ALocalizationFileChangesItsEntriesAndLeavesTheOthersAtTheirDefault()
		{
			string path = Path.Combine(Programs.NewFolder(), "fr.txt");
			File.WriteAllText(path, "; French\n[Form]\ntitle = Titre\n[Other]\nlabel=Autre\n");
			LocalizationFile file = new LocalizationFile();
			file.Read(path);
			Language language = new Language();
			language.AddLocalizationFile(file);

			// "label" sits under [Other], not [Form], so Form/label falls back to the default
			// passed in.
			Assert.Equal("Titre", language.GetString("Form", "title", "Title"));
			Assert.Equal("Label", language.GetString("Form", "label", "Label"));
			// The file changes only the Language it was added to, not DefaultLanguage.
			Assert.Equal("Title", Language.DefaultLanguage.GetString("Form", "title", "Title"));

			// CurrentLanguage is static, so the finally block puts the default back for the tests
			// that follow.
			Language.CurrentLanguage = language;
			try
			{
				var label = new Label();
				var provider = new LocalizationProvider(new System.ComponentModel.Container());
				provider.SetLocalization(label, new LocalizationBindCollection(provider, new LocalizationBind[] {
					new LocalizationBind("Form", "title", "Text", "Title") }));
				provider.Localize();
				Assert.Equal("Titre", label.Text);
			}
			finally
			{
				Language.CurrentLanguage = Language.DefaultLanguage;
			}
		}

		private static string Content(Database database)
		{
			// Joins type, full name, script and, for tables, the column texts, so two databases
			// compare as one string.
			return String.Join("\n", database.Objects.Select(o => o.GetType().Name + " " + o.FullName + " " + o.Script +
				(o is Table ? String.Concat(((Table)o).Columns.Select(c => c.ToString())) : String.Empty)));
		}

		[Fact]
		public void ASnapshotReadsBackInEachMode()
		{
			StandIn.NewServer();
			Database database = new DatabaseSync().ReverseDatabase(StandIn.ConnectionString("src"));
			string folder = Programs.NewFolder();
			foreach (SerializationMode mode in Enum.GetValues(typeof(SerializationMode)))
			{
				string path = Path.Combine(folder, mode + ".db");
				database.Write(path, mode);
				Assert.Equal(Content(database), Content(Database.Read(path, mode)));
			}
			// Xml mode writes text starting with '<'; Compressed mode writes the gzip signature.
			Assert.Equal((byte)'<', File.ReadAllBytes(Path.Combine(folder, "Xml.db"))[0]);
			Assert.Equal(new byte[] { 0x1f, 0x8b }, File.ReadAllBytes(Path.Combine(folder, "Compressed.db")).Take(2));
			// Read with no mode rejects the file written in binary mode under a .db name, while
			// the file named with the compressed extension below reads back.
			Assert.Throws<InvalidOperationException>(() => Database.Read(Path.Combine(folder, "Binary.db")));

			string snapshot = Path.Combine(folder, "db." + SerializationInfo.CompressedFileExtension);
			database.Write(snapshot, SerializationMode.Compressed);
			Assert.Equal(Content(database), Content(Database.Read(snapshot)));
		}
	}
}
