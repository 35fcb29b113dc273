// Stand-in for SQL Server as SMO shows it: a database is the file NAME.sql, one CREATE statement
// (or ALTER TABLE ... ADD CONSTRAINT) per object, batches separated by GO lines. Reading parses
// those statements; ExecuteNonQuery applies CREATE, DROP and ALTER TABLE to the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Smo
{
	public class Database
	{
		private const string NamePattern = @"(?:(?:\[[^\]]+\]|\w+)\.)?(?:\[[^\]]+\]|\w+)";
		private const string Keywords = @"XML\s+SCHEMA\s+COLLECTION|TABLE|VIEW|PROC(?:EDURE)?|FUNCTION|TRIGGER|INDEX|DEFAULT|RULE|TYPE|ROLE|USER|SCHEMA|ASSEMBLY|SYNONYM";
		private static readonly Regex CreatePattern = new Regex(@"^CREATE\s+(?:UNIQUE\s+)?(?:(?:NON)?CLUSTERED\s+)?(?<keyword>(?:PRIMARY\s+)?XML\s+INDEX|" + Keywords + @")\s+(?<name>" + NamePattern + @")(?:\s+ON\s+(?<parent>" + NamePattern + "))?", RegexOptions.IgnoreCase);
		private static readonly Regex DropPattern = new Regex(@"^DROP\s+(?<keyword>" + Keywords + @")\s+(?<name>" + NamePattern + @")(?:\s+ON\s+(?<parent>" + NamePattern + @"))?\s*;?$", RegexOptions.IgnoreCase);
		private static readonly Regex AlterTablePattern = new Regex(@"^ALTER\s+TABLE\s+(?<parent>" + NamePattern + @")\s+(?:(?<action>ADD\s+CONSTRAINT|DROP\s+CONSTRAINT|DROP\s+COLUMN|ALTER\s+COLUMN|ADD)\s+(?<name>\[[^\]]+\]|\w+)(?<rest>.*))$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly string[] SystemDatabases = { "master", "model", "msdb", "tempdb" };

		private readonly string file;

		internal Database(string file)
		{
			this.file = file;
		}

		public string Name
		{
			get { return Path.GetFileNameWithoutExtension(file); }
		}

		public bool IsSystemObject
		{
			get { return SystemDatabases.Contains(Name.ToLowerInvariant()); }
		}

		/// <summary>
		/// Every object of the database, in the file's order.
		/// </summary>
		public List<SqlSmoObject> EnumObjects()
		{
			// SMO's EnumObjects returns a DataTable with a row per object; this stub instead
			// returns one parsed object per non-empty GO batch of the file, named after the
			// batch's leading statement.
			string text = File.ReadAllText(file);
			return Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)
				.Select(batch => batch.Trim()).Where(batch => batch.Length > 0).Select(Parse).ToList();
		}

		/// <summary>
		/// Runs one statement against the file; throws, naming it, when the statement is not a
		/// CREATE, DROP or ALTER TABLE that the stand-in knows, or names a missing or existing object.
		/// </summary>
		public void ExecuteNonQuery(string sqlCommand)
		{
			// Unlike SMO, which passes any T-SQL to the server, this stub handles one statement at
			// a time, rereads and rewrites the whole file on every call, and throws
			// NotSupportedException for anything other than CREATE, DROP or ALTER TABLE.
			string statement = sqlCommand.Trim();
			List<SqlSmoObject> objects = EnumObjects();
			Match drop = DropPattern.Match(statement);
			Match alter = AlterTablePattern.Match(statement);
			string action = alter.Success ? Normalize(alter.Groups["action"].Value) : null;
			if (drop.Success)
			{
				objects.Remove(Find(objects, statement, Normalize(drop.Groups["keyword"].Value), drop.Groups["name"].Value, drop.Groups["parent"].Value));
			}
			else if (action == "DROP CONSTRAINT")
			{
				objects.Remove(Find(objects, statement, "CONSTRAINT", alter.Groups["name"].Value, alter.Groups["parent"].Value));
			}
			else if (action != null && action != "ADD CONSTRAINT")
			{
				SqlSmoObject table = Find(objects, statement, "TABLE", alter.Groups["parent"].Value, String.Empty);
				table.AlterColumn(statement, action, alter.Groups["name"].Value, alter.Groups["name"].Value + alter.Groups["rest"].Value);
			}
			else
			{
				SqlSmoObject created = Parse(statement);
				if (objects.Any(o => o.Keyword == created.Keyword && o.Matches(created.Schema, created.Name, created.Parent)))
					throw new InvalidOperationException("There is already an object named " + created.Name + " in the database. Statement: " + statement);
				objects.Add(created);
			}
			File.WriteAllText(file, String.Join(Environment.NewLine + "GO" + Environment.NewLine, objects.Select(o => o.Text)) + Environment.NewLine + "GO" + Environment.NewLine);
		}

		private static SqlSmoObject Find(List<SqlSmoObject> objects, string statement, string keyword, string name, string parent)
		{
			string[] names = SplitName(name);
			string[] parents = SplitName(parent);
			SqlSmoObject found = objects.FirstOrDefault(o => o.Keyword == keyword &&
				o.Matches(names[0] ?? parents[0], names[1], parents[1]));
			if (found == null)
				throw new InvalidOperationException("Cannot find the object " + name + ", because it does not exist. Statement: " + statement);
			return found;
		}

		/// <summary>
		/// Splits a possibly schema-qualified, possibly bracketed name into schema (null when
		/// absent) and name.
		/// </summary>
		internal static string[] SplitName(string name)
		{
			MatchCollection parts = Regex.Matches(name, @"\[([^\]]+)\]|(\w+)");
			string[] result = parts.Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
			return result.Length == 2 ? result : new string[] { null, result.Length == 1 ? result[0] : null };
		}

		/// <summary>
		/// Upper case with single spaces; PROC and the XML indexes take the word DROP uses.
		/// </summary>
		private static string Normalize(string keyword)
		{
			string result = Regex.Replace(keyword.ToUpperInvariant(), @"\s+", " ");
			if (result == "PROC")
				return "PROCEDURE";
			return result.EndsWith("XML INDEX") ? "INDEX" : result;
		}

		private static SqlSmoObject Parse(string statement)
		{
			Match alter = AlterTablePattern.Match(statement);
			if (alter.Success && Normalize(alter.Groups["action"].Value) == "ADD CONSTRAINT")
				return new SqlSmoObject("Constraint", "CONSTRAINT", alter.Groups["name"].Value, alter.Groups["parent"].Value, statement);

			Match create = CreatePattern.Match(statement);
			if (!create.Success)
				throw new NotSupportedException("The SQL Server stand-in cannot run this statement: " + statement);
			string keyword = Normalize(create.Groups["keyword"].Value);
			string parent = create.Groups["parent"].Value;
			bool external = Regex.IsMatch(statement, @"\bEXTERNAL\s+NAME\b", RegexOptions.IgnoreCase);
			string kind;
			switch (keyword)
			{
				case "PROCEDURE": kind = "StoredProcedure"; break;
				case "FUNCTION":
					kind = external ? "CLRFunctionBase" : Regex.IsMatch(statement, @"\bRETURNS\s+(?:@\w+\s+)?TABLE\b", RegexOptions.IgnoreCase) ? "TableValuedFunction" : "ScalarFunction";
					break;
				case "TRIGGER": kind = parent.Equals("DATABASE", StringComparison.OrdinalIgnoreCase) ? "DdlTrigger" : "Trigger"; break;
				case "INDEX": kind = create.Groups["keyword"].Value.ToUpperInvariant().Contains("XML") ? "XmlIndex" : "Index"; break;
				case "TYPE": kind = external ? "CLRType" : "UserDefinedType"; break;
				case "XML SCHEMA COLLECTION": kind = "XmlSchemaCollection"; break;
				default: kind = keyword.Substring(0, 1) + keyword.Substring(1).ToLowerInvariant(); break;
			}
			return new SqlSmoObject(kind, keyword, create.Groups["name"].Value, parent, statement);
		}
	}
}
