/*
 * Holds one row of a database comparison list. Each row stores an object's name, schema and
 * comparison status, plus UI state: checked, group, expanded, filter result and enabled. The
 * status image and the localized status label are worked out from the current status on every
 * read, so a status change shows the next time either property is read. Group rows come from the
 * single-string constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.UI.Windows.Forms.Properties;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	public sealed class ComparableObject
	{
		private string objectName;
		private string schemaName;
		private ObjectStatus objectStatus;
		private bool isChecked;
		private bool isGroup;
		private object synchronizer;
		/// <summary>
		/// New rows start expanded, passing the filter and enabled. Callers must clear these flags
		/// themselves.
		/// </summary>
		private bool isExpanded = true;
		private bool filterPassed = true;
		/// <summary>
		/// The list is created once and has no setter, so callers always add to this same instance.
		/// </summary>
		private List<Type> groupTypes = new List<Type>();
		private bool enabled = true;

		internal ComparableObject()
		{
		}

		internal ComparableObject(string objectName, string schemaName, ObjectStatus objectStatus, bool isChecked, bool isGroup)
		{
			this.objectName = objectName;
			this.schemaName = schemaName;
			this.objectStatus = objectStatus;
			this.isChecked = isChecked;
			this.isGroup = isGroup;
		}

		/// <summary>
		/// Group row constructor. The schema stays null, and the status keeps its default,
		/// Identical, because that is the enum's first member.
		/// </summary>
		internal ComparableObject(string groupName)
		{
			this.objectName = groupName;
			this.isGroup = true;
		}

		public string ObjectName
		{
			get { return objectName; }
			internal set { objectName = value; }
		}

		public string SchemaName
		{
			get { return schemaName; }
			internal set { schemaName = value; }
		}

		internal ObjectStatus ObjectStatus
		{
			get { return objectStatus; }
			set { objectStatus = value; }
		}

		/// <summary>
		/// This is worked out on every get and never cached.
		/// </summary>
		public Image StatusImage
		{
			get { return GetStatusImage(); }
		}

		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}

		internal bool IsGroup
		{
			get { return isGroup; }
			set { isGroup = value; }
		}

		internal bool IsExpanded
		{
			get { return isExpanded; }
			set { isExpanded = value; }
		}

		/// <summary>
		/// Holds the filter result.
		/// </summary>
		internal bool FilterPassed
		{
			get { return filterPassed; }
			set { filterPassed = value; }
		}

		public string StatusText
		{
			get { return GetStatusText(); }
		}

		internal object Synchronizer
		{
			get { return synchronizer; }
			set { synchronizer = value; }
		}

		internal List<Type> GroupTypes
		{
			get { return groupTypes; }
		}

		internal bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		private Image GetStatusImage()
		{
			switch (ObjectStatus)
			{
				case ObjectStatus.Different:
					return Resources.Different;
				case ObjectStatus.Identical:
					return Resources.Identical;
				case ObjectStatus.SourceOnly:
					return Resources.SourceOnly;
				case ObjectStatus.TargetOnly:
					return Resources.TargetOnly;
				case ObjectStatus.None:
					return Resources.None;
				// Any value outside the five named members throws, for example an integer cast to
				// ObjectStatus. So does any other status added to the enum later without a case
				// here.
				default:
					throw new Exception("Invalid object status: " + ObjectStatus.ToString());
			}
		}

		private string GetStatusText()
		{
			switch (ObjectStatus)
			{
				case ObjectStatus.Different:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ComparableObject", "different", "Different");
				case ObjectStatus.Identical:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ComparableObject", "identical", "Identical");
				case ObjectStatus.SourceOnly:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ComparableObject", "sourceOnly", "New");
				case ObjectStatus.TargetOnly:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ComparableObject", "targetOnly", "Delettee");
				// None gives an empty label, while GetStatusImage still returns an image for it.
				case ObjectStatus.None:
					return String.Empty;
				default:
					throw new Exception("Invalid object status: " + ObjectStatus.ToString());
			}
		}
	}
}
