using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarteTo.DataModel.MsSql.Synchronizers
{
	public enum SynchronizerState
	{
		Identical,
		Different,
		DifferentRecreate,
		NextOnly,
		PreviousOnly
	}

	public enum SynchronizerAction
	{
		None,
		Create,
		Drop,
		CreateAndDrop,
		DropOnly,
		Alter
	}

	/// <summary>
	/// One statement of a synchronization. Rank is the object kind's place in the creation order.
	/// </summary>
	public class Script
	{
		private readonly string text;

		internal Script(string text, int rank, bool isDrop)
		{
			this.text = text;
			Rank = rank;
			IsDrop = isDrop;
		}

		internal int Rank { get; private set; }
		internal bool IsDrop { get; private set; }

		public string GetText()
		{
			return text;
		}
	}

	/// <summary>
	/// The comparison of one object: NewObject is the source's (the state to reach), OldObject the
	/// target's; either is null when the other database alone has the object.
	/// </summary>
	public class Synchronizer
	{
		/// <summary>
		/// Kinds in the order SQL Server can create them; drops run in the reverse order.
		/// </summary>
		private static readonly Type[] CreationOrder = {
			typeof(Assembly), typeof(Role), typeof(User), typeof(Schema), typeof(UserDefinedType), typeof(CLRType),
			typeof(XmlSchemaCollection), typeof(Default), typeof(Rule), typeof(Table), typeof(Constraint), typeof(Index),
			typeof(XmlIndex), typeof(ScalarFunction), typeof(CLRFunctionBase), typeof(TableValuedFunction), typeof(View),
			typeof(StoredProcedure), typeof(Trigger), typeof(Synonym), typeof(DdlTrigger) };

		private readonly List<Script> scripts = new List<Script>();

		internal Synchronizer(DatabaseObject newObject, DatabaseObject oldObject)
		{
			NewObject = newObject;
			OldObject = oldObject;
			int rank = Array.IndexOf(CreationOrder, (newObject ?? oldObject).GetType());
			if (oldObject == null)
			{
				State = SynchronizerState.NextOnly;
				Action = SynchronizerAction.Create;
				scripts.Add(new Script(newObject.Script, rank, false));
			}
			else if (newObject == null)
			{
				State = SynchronizerState.PreviousOnly;
				Action = SynchronizerAction.DropOnly;
				scripts.Add(new Script(oldObject.DropScript, rank, true));
			}
			else if (newObject is Table)
			{
				scripts.AddRange(((Table)newObject).GetAlterScripts((Table)oldObject).Select(text => new Script(text, rank, false)));
				State = scripts.Count > 0 ? SynchronizerState.Different : SynchronizerState.Identical;
				Action = scripts.Count > 0 ? SynchronizerAction.Alter : SynchronizerAction.None;
			}
			else if (!SameText(newObject.Script, oldObject.Script))
			{
				State = SynchronizerState.DifferentRecreate;
				Action = SynchronizerAction.CreateAndDrop;
				scripts.Add(new Script(oldObject.DropScript, rank, true));
				scripts.Add(new Script(newObject.Script, rank, false));
			}
		}

		public DatabaseObject NewObject { get; private set; }
		public DatabaseObject OldObject { get; private set; }
		public SynchronizerState State { get; private set; }
		public SynchronizerAction Action { get; private set; }

		internal List<Script> Scripts
		{
			get { return scripts; }
		}

		public string ScriptsText
		{
			get { return JoinScripts(scripts); }
		}

		internal static string JoinScripts(IEnumerable<Script> scripts)
		{
			return String.Join(Environment.NewLine, scripts.Select(script => script.GetText()));
		}

		/// <summary>
		/// Texts that differ only in case or white space are the same.
		/// </summary>
		internal static bool SameText(string first, string second)
		{
			return String.Equals(Regex.Replace(first.Trim(), @"\s+", " "), Regex.Replace(second.Trim(), @"\s+", " "), StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// The comparison of two databases: a synchronizer per object and the scripts to run, drops
	/// first (dependants before what they depend on), then creates and alters.
	/// </summary>
	public class DatabaseSynchronizer
	{
		private readonly List<Synchronizer> synchronizers = new List<Synchronizer>();
		private readonly List<Script> scripts = new List<Script>();

		public List<Synchronizer> Synchronizers
		{
			get { return synchronizers; }
		}

		public List<Script> Scripts
		{
			get { return scripts; }
		}

		public string DatabaseScriptsText
		{
			get { return Synchronizer.JoinScripts(scripts); }
		}

		/// <summary>
		/// Drops go by descending rank, before every create or alter, which go by rank; the order
		/// within a rank is kept.
		/// </summary>
		internal void SetScripts(IEnumerable<Script> objectScripts)
		{
			scripts.AddRange(objectScripts.OrderBy(script => script.IsDrop ? -script.Rank - 1 : script.Rank));
		}
	}

	public class SkipSynchronizingEventArgs : EventArgs
	{
		internal SkipSynchronizingEventArgs(DatabaseObject newObject, DatabaseObject oldObject)
		{
			NewObject = newObject;
			OldObject = oldObject;
			NeedSynchronizing = true;
		}

		public DatabaseObject NewObject { get; private set; }
		public DatabaseObject OldObject { get; private set; }
		public bool NeedSynchronizing { get; set; }
	}

	public class DatabaseUpdatingEventArgs : EventArgs
	{
	}

	public class ScriptExecuteEventArgs : EventArgs
	{
		internal ScriptExecuteEventArgs(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
	}
}
