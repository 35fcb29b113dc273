// Stand-in for SQL Server as SMO shows it: one object of a database file, with its kind, schema,
// name, the table it belongs to, its script and, for a table, its columns.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Smo
{
	public class Column
	{
		public string Name { get; internal set; }
		public string DataType { get; internal set; }
		public bool Nullable { get; internal set; }
	}

	public class SqlSmoObject
	{
		private static readonly string[] NoSchemaKinds = { "Role", "User", "Schema", "Assembly", "DdlTrigger" };
		private static readonly Regex ColumnPattern = new Regex(@"^(\[[^\]]+\]|\w+)\s+((?:\[[^\]]+\]\.|\w+\.)?(?:\[[^\]]+\]|\w+)(?:\s*\([^)]*\))?)(.*)$", RegexOptions.Singleline);

		internal SqlSmoObject(string kind, string keyword, string name, string parent, string text)
		{
			string[] names = Database.SplitName(name);
			string[] parents = Database.SplitName(parent);
			Kind = kind;
			Keyword = keyword;
			Name = names[1];
			Parent = parents[1];
			Schema = NoSchemaKinds.Contains(kind) ? null : names[0] ?? parents[0] ?? "dbo";
			Text = text;
		}

		/// <summary>
		/// Table, View, StoredProcedure, ScalarFunction, TableValuedFunction, CLRFunctionBase,
		/// Trigger, DdlTrigger, Index, XmlIndex, Constraint, Default, Rule, UserDefinedType,
		/// CLRType, Role, User, Schema, Assembly, XmlSchemaCollection or Synonym.
		/// </summary>
		public string Kind { get; private set; }
		public string Schema { get; private set; }
		public string Name { get; private set; }
		/// <summary>
		/// The table of an index, trigger or constraint; DATABASE for a DDL trigger.
		/// </summary>
		public string Parent { get; private set; }
		internal string Keyword { get; private set; }
		internal string Text { get; private set; }

		public StringCollection Script()
		{
			StringCollection script = new StringCollection();
			script.Add(Text);
			return script;
		}

		/// <summary>
		/// The column definitions of a CREATE TABLE: its top-level comma-separated elements that
		/// are not table constraints.
		/// </summary>
		public List<Column> Columns
		{
			get
			{
				return Elements().Select(element => ColumnPattern.Match(element)).Where(m => m.Success && !IsTableConstraint(m.Groups[1].Value))
					.Select(m => new Column {
						Name = m.Groups[1].Value.Trim('[', ']'),
						DataType = m.Groups[2].Value,
						Nullable = !Regex.IsMatch(m.Groups[3].Value, @"\bNOT\s+NULL\b", RegexOptions.IgnoreCase) })
					.ToList();
			}
		}

		internal bool Matches(string schema, string name, string parent)
		{
			return String.Equals(Name, name, StringComparison.OrdinalIgnoreCase) &&
				(schema == null || String.Equals(Schema, schema, StringComparison.OrdinalIgnoreCase)) &&
				(parent == null || String.Equals(Parent, parent, StringComparison.OrdinalIgnoreCase));
		}

		private static bool IsTableConstraint(string word)
		{
			return Regex.IsMatch(word, @"^(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK|INDEX)$", RegexOptions.IgnoreCase);
		}

		private List<string> Elements()
		{
			int end;
			return Elements(out end);
		}

		/// <summary>
		/// Splits the body of a CREATE TABLE, between its first parenthesis and the one closing it
		/// (at end), at the commas outside nested parentheses.
		/// </summary>
		private List<string> Elements(out int end)
		{
			var elements = new List<string>();
			int depth = 0, start = Text.IndexOf('(') + 1;
			for (end = start; Kind == "Table" && end < Text.Length && depth >= 0; end++)
			{
				if (Text[end] == '(')
					depth++;
				else if (Text[end] == ')')
					depth--;
				if ((Text[end] == ',' && depth == 0) || depth < 0)
				{
					elements.Add(Text.Substring(start, end - start).Trim());
					start = end + 1;
				}
			}
			end--;
			return elements;
		}

		/// <summary>
		/// Applies ALTER TABLE ADD, DROP COLUMN or ALTER COLUMN, rewriting the CREATE TABLE.
		/// </summary>
		internal void AlterColumn(string statement, string action, string column, string definition)
		{
			int end;
			List<string> elements = Elements(out end);
			string name = column.Trim('[', ']');
			int index = elements.FindIndex(element => ColumnPattern.Match(element).Groups[1].Value.Trim('[', ']').Equals(name, StringComparison.OrdinalIgnoreCase));
			bool add = action == "ADD";
			if (add == (index >= 0))
				throw new InvalidOperationException((add ? "Column names in each table must be unique: " : "Invalid column name: ") + name + ". Statement: " + statement);
			if (add)
				elements.Add(definition.Trim());
			else if (action == "DROP COLUMN")
				elements.RemoveAt(index);
			else
				elements[index] = definition.Trim();

			Text = Text.Substring(0, Text.IndexOf('(') + 1) + Environment.NewLine + "\t" + String.Join("," + Environment.NewLine + "\t", elements) + Environment.NewLine + Text.Substring(end);
		}
	}
}
