/*
 * Models the kinds of database objects that a comparison handles, each keeping its name, its
 * owning table (Parent) and its create script, and each subclass supplying the keyword used in its
 * DROP statement. Names are written in brackets; SchemaObject subclasses prefix their schema, and
 * indexes and constraints name their table through ParentFullName. Table also keeps its columns
 * and builds the ALTER TABLE statements that turn an older table's columns into its own.
 * Schema-qualified names read Schema.Name, so Schema must be set before FullName, ParentFullName
 * or DropScript is used on those kinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteTo.DataModel.MsSql
{
	/// <summary>
	/// One object of a database: its name, the table it belongs to (an index, trigger or
	/// constraint), and the script that creates it.
	/// </summary>
	[Serializable]
	public abstract class DatabaseObject
	{
		public string Name { get; set; }
		public string Parent { get; set; }
		public string Script { get; set; }

		public virtual string FullName
		{
			// Example: Name "Orders" gives "[Orders]".
			get { return "[" + Name + "]"; }
		}

		/// <summary>
		/// The word that follows CREATE and DROP for this kind of object.
		/// </summary>
		internal abstract string Keyword { get; }

		internal virtual string DropScript
		{
			// Example: a Role named "Readers" gives "DROP ROLE [Readers]"; kinds whose drop syntax
			// differs override this.
			get { return "DROP " + Keyword + " " + FullName; }
		}
	}

	public interface ISchemaObject
	{
		Schema Schema { get; }
	}

	[Serializable]
	public abstract class SchemaObject : DatabaseObject, ISchemaObject
	{
		public Schema Schema { get; set; }

		public override string FullName
		{
			// Example: schema "dbo" and name "Orders" give "[dbo].[Orders]".
			get { return "[" + Schema.Name + "]." + base.FullName; }
		}

		internal string ParentFullName
		{
			// The parent table takes this object's own schema, so it is assumed to be in the same
			// schema as the object.
			get { return "[" + Schema.Name + "].[" + Parent + "]"; }
		}
	}

	[Serializable]
	public class Column
	{
		public string Name { get; set; }
		public string DataType { get; set; }
		public bool Nullable { get; set; }

		public override string ToString()
		{
			// Example: Name "Id", DataType "int" and Nullable false give "[Id] int NOT NULL", the
			// text GetAlterScripts puts after ADD or ALTER COLUMN.
			return "[" + Name + "] " + DataType + (Nullable ? " NULL" : " NOT NULL");
		}
	}

	[Serializable]
	public class Table : SchemaObject
	{
		private readonly List<Column> columns = new List<Column>();

		public List<Column> Columns
		{
			get { return columns; }
		}

		internal override string Keyword
		{
			get { return "TABLE"; }
		}

		/// <summary>
		/// The statements that give the old table this table's columns: added columns first, then
		/// altered, then dropped ones, so the table never loses its last column.
		/// </summary>
		internal List<string> GetAlterScripts(Table oldTable)
		{
			var added = new List<string>();
			var altered = new List<string>();
			var dropped = new List<string>();
			foreach (Column column in Columns)
			{
				// Columns are matched by name without regard to case; data types go through
				// SameText, which ignores case and runs of white space, so "VARCHAR(10)" against
				// "varchar(10)" gives no ALTER.
				Column oldColumn = oldTable.FindColumn(column.Name);
				if (oldColumn == null)
					added.Add("ALTER TABLE " + FullName + " ADD " + column);
				else if (!Synchronizers.Synchronizer.SameText(column.DataType, oldColumn.DataType) || column.Nullable != oldColumn.Nullable)
					altered.Add("ALTER TABLE " + FullName + " ALTER COLUMN " + column);
			}
			// Second pass: any old column with no column of the same name here is dropped, so a
			// renamed column shows up as one add plus one drop.
			foreach (Column oldColumn in oldTable.Columns)
			{
				if (FindColumn(oldColumn.Name) == null)
					dropped.Add("ALTER TABLE " + FullName + " DROP COLUMN [" + oldColumn.Name + "]");
			}
			// Example: old columns (A, B) and new columns (A with a changed type, C) give ADD C,
			// then ALTER COLUMN A, then DROP COLUMN B.
			return added.Concat(altered).Concat(dropped).ToList();
		}

		private Column FindColumn(string name)
		{
			return Columns.FirstOrDefault(column => column.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>
	/// Index names are unique only within their table, so the table is part of the full name.
	/// </summary>
	[Serializable]
	public abstract class IndexBase : SchemaObject
	{
		public override string FullName
		{
			// Example: schema "dbo", Parent "Orders" and Name "IX_Date" give
			// "[dbo].[Orders].[IX_Date]".
			get { return ParentFullName + ".[" + Name + "]"; }
		}

		internal override string Keyword
		{
			get { return "INDEX"; }
		}

		internal override string DropScript
		{
			// Example: "DROP INDEX [IX_Date] ON [dbo].[Orders]"; the index is named without its
			// schema, with the table after ON.
			get { return "DROP INDEX [" + Name + "] ON " + ParentFullName; }
		}
	}

	[Serializable]
	public class Constraint : SchemaObject
	{
		internal override string Keyword
		{
			get { return "CONSTRAINT"; }
		}

		internal override string DropScript
		{
			// A constraint is removed through its table, so no CONSTRAINT drop statement of its
			// own is built.
			get { return "ALTER TABLE " + ParentFullName + " DROP CONSTRAINT [" + Name + "]"; }
		}
	}

	[Serializable]
	public class DdlTrigger : DatabaseObject
	{
		internal override string Keyword
		{
			get { return "TRIGGER"; }
		}

		internal override string DropScript
		{
			// A DDL trigger belongs to the database rather than to a schema, so it is dropped with
			// ON DATABASE.
			get { return "DROP TRIGGER [" + Name + "] ON DATABASE"; }
		}
	}

	[Serializable]
	public class View : SchemaObject
	{
		internal override string Keyword
		{
			get { return "VIEW"; }
		}
	}

	[Serializable]
	public class StoredProcedure : SchemaObject
	{
		internal override string Keyword
		{
			get { return "PROCEDURE"; }
		}
	}

	[Serializable]
	public class ScalarFunction : SchemaObject
	{
		internal override string Keyword
		{
			get { return "FUNCTION"; }
		}
	}

	/// <summary>
	/// Scalar, table-valued and CLR functions all drop with DROP FUNCTION; they are distinct types
	/// so Synchronizer's CreationOrder can rank them apart.
	/// </summary>
	[Serializable]
	public class TableValuedFunction : SchemaObject
	{
		internal override string Keyword
		{
			get { return "FUNCTION"; }
		}
	}

	[Serializable]
	public class CLRFunctionBase : SchemaObject
	{
		internal override string Keyword
		{
			get { return "FUNCTION"; }
		}
	}

	[Serializable]
	public class Trigger : SchemaObject
	{
		internal override string Keyword
		{
			get { return "TRIGGER"; }
		}
	}

	/// <summary>
	/// Index and XmlIndex take all naming and dropping from IndexBase; as separate types they hold
	/// separate places in the creation order.
	/// </summary>
	[Serializable]
	public class Index : IndexBase
	{
	}

	[Serializable]
	public class XmlIndex : IndexBase
	{
	}

	[Serializable]
	public class Default : SchemaObject
	{
		internal override string Keyword
		{
			get { return "DEFAULT"; }
		}
	}

	[Serializable]
	public class Rule : SchemaObject
	{
		internal override string Keyword
		{
			get { return "RULE"; }
		}
	}

	[Serializable]
	public class UserDefinedType : SchemaObject
	{
		internal override string Keyword
		{
			get { return "TYPE"; }
		}
	}

	/// <summary>
	/// CLRType and UserDefinedType share the keyword TYPE and differ only in their type, which
	/// fixes their rank.
	/// </summary>
	[Serializable]
	public class CLRType : SchemaObject
	{
		internal override string Keyword
		{
			get { return "TYPE"; }
		}
	}

	[Serializable]
	public class XmlSchemaCollection : SchemaObject
	{
		internal override string Keyword
		{
			get { return "XML SCHEMA COLLECTION"; }
		}
	}

	[Serializable]
	public class Synonym : SchemaObject
	{
		internal override string Keyword
		{
			get { return "SYNONYM"; }
		}
	}

	/// <summary>
	/// Role, User, Schema and Assembly derive from DatabaseObject directly, so their full name is
	/// just "[Name]", without a schema.
	/// </summary>
	[Serializable]
	public class Role : DatabaseObject
	{
		internal override string Keyword
		{
			get { return "ROLE"; }
		}
	}

	[Serializable]
	public class User : DatabaseObject
	{
		internal override string Keyword
		{
			get { return "USER"; }
		}
	}

	[Serializable]
	public class Schema : DatabaseObject
	{
		internal override string Keyword
		{
			get { return "SCHEMA"; }
		}
	}

	[Serializable]
	public class Assembly : DatabaseObject
	{
		internal override string Keyword
		{
			get { return "ASSEMBLY"; }
		}
	}
}
