/*
 * Holds an object's name and schema with an optional Synchronizer, which is null when built with
 * the two-argument constructor. All three values stay settable after construction.
 */
using GarteTo.DataModel.MsSql.Synchronizers;
using GarteTo.DataModel.MsSql;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	/// <summary>
	/// Возможность синхронизации над объектом.
	/// </summary>
	internal sealed class SynchronizableObject
	{
		string name;
		string schema;

		Synchronizer synchronizer;

		internal SynchronizableObject(string name, string schema) : this(name, schema, null)
		{
		}

		internal SynchronizableObject(string name, string schema, Synchronizer synchronizer)
		{
			this.name = name;
			this.schema = schema;
			this.synchronizer = synchronizer;
		}

		internal string Name
		{
			get { return name; }
			set { name = value; }
		}

		internal string Schema
		{
			get { return schema; }
			set { schema = value; }
		}

		internal Synchronizer Synchronizer
		{
			get { return synchronizer; }
			set { synchronizer = value; }
		}
	}
}
