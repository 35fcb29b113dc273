/*
 * Shared state for the whole wizard. It holds the step list and current index, the source and
 * target databases with their file names or connection strings, sync options, recently used
 * snapshot and connection lists, the reverse and update delegates, the log and localization
 * settings. The step list starts as Welcome, Action, Finish. Pages are inserted before Finish, and
 * trimming keeps Finish last, so it is always the final step. SetLocalization stores the folder
 * and file name and then loads that language.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed class WizardContext
	{
		/// <summary>
		/// These caps serve twice: as the initial list capacity and as the most-recently-used limit
		/// passed to InsertStringToList.
		/// </summary>
		private const int SnapshotMaxCount = 10;
		private const int ConnectionsMaxCount = 10;

		#region Fields
		private WizardStepCollection wizardStepCollection;

		/// <summary>
		/// -1 means no step has been shown yet.
		/// </summary>
		private int currentStep = -1;
		private Database sourceDatabase;
		private Database targetDatabase;
		private DatabaseSyncOptions syncOptions = new DatabaseSyncOptions();

		private List<string> lastSnapshots = new List<string>(SnapshotMaxCount);
		private List<string> lastConnections = new List<string>(ConnectionsMaxCount);
		private List<string> lastServers = new List<string>();
		private List<SynchronizableObject> synchronizableObjects = new List<SynchronizableObject>();

		private string sourceFileName;
		private string sourceConnectionString;
		private string targetFileName;
		private string targetConnectionString;

		private WizardAction action;
		private string synchronizationLog;

		private ReverseProgress sourceReverseDatabase;
		private ReverseProgress targetReverseDatabase;
		private UpdateProgress updateDatabase;

		private WizardMode mode;

		private string localizationFolder;
		private string currentLocalization;

		private bool goingNext = true;

		/// <summary>
		/// Both friendly names start empty, so GetOperationDescription prints a label with nothing
		/// after the colon until they are set.
		/// </summary>
		private string sourceFriendlyName = String.Empty;

		private string targetFriendlyName = String.Empty;
		#endregion

		#region Instance properties
		internal WizardStepCollection WizardStepCollection
		{
			get { return wizardStepCollection; }
		}

		internal int CurrentStep
		{
			get { return currentStep; }
			set { currentStep = value; }
		}

		/// <summary>
		/// The count includes the Finish step.
		/// </summary>
		internal int StepCount
		{
			get { return WizardStepCollection.Count; }
		}

		internal Database SourceDatabase
		{
			get { return sourceDatabase; }
			set { sourceDatabase = value; }
		}

		internal Database TargetDatabase
		{
			get { return targetDatabase; }
			set { targetDatabase = value; }
		}

		internal DatabaseSyncOptions SyncOptions
		{
			get { return syncOptions; }
			set { syncOptions = value; }
		}

		internal List<string> LastSnapshots
		{
			get { return lastSnapshots; }
		}

		internal List<string> LastConnections
		{
			get { return lastConnections; }
		}

		internal List<string> LastServers
		{
			get { return lastServers; }
		}

		internal List<SynchronizableObject> SynchronizableObjects
		{
			get { return synchronizableObjects; }
		}

		internal string SourceFileName
		{
			get { return sourceFileName; }
			set { sourceFileName = value; }
		}

		internal string SourceConnectionString
		{
			get { return sourceConnectionString; }
			set { sourceConnectionString = value; }
		}

		internal string TargetFileName
		{
			get { return targetFileName; }
			set { targetFileName = value; }
		}

		internal string TargetConnectionString
		{
			get { return targetConnectionString; }
			set { targetConnectionString = value; }
		}

		internal WizardAction Action
		{
			get { return action; }
			set { action = value; }
		}

		internal string SynchronizationLog
		{
			get { return synchronizationLog; }
			set { synchronizationLog = value; }
		}

		internal ReverseProgress SourceReverseDatabase
		{
			get { return sourceReverseDatabase; }
			set { sourceReverseDatabase = value; }
		}

		internal ReverseProgress TargetReverseDatabase
		{
			get { return targetReverseDatabase; }
			set { targetReverseDatabase = value; }
		}

		internal UpdateProgress UpdateDatabase
		{
			get { return updateDatabase; }
			set { updateDatabase = value; }
		}

		internal WizardMode Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		internal string LocalizationFolder
		{
			get { return localizationFolder; }
		}

		internal string CurrentLocalization
		{
			get { return currentLocalization; }
			set { currentLocalization = value; }
		}

		public bool GoingNext
		{
			get { return goingNext; }
			set { goingNext = value; }
		}

		internal string Operation
		{
			get { return GetOperation(); }
		}

		public string SourceFriendlyName
		{
			get { return sourceFriendlyName; }
			set { sourceFriendlyName = value; }
		}

		public string TargetFriendlyName
		{
			get { return targetFriendlyName; }
			set { targetFriendlyName = value; }
		}
		#endregion

		#region Constructors
		internal WizardContext()
		{
			wizardStepCollection = new WizardStepCollection();
			// Finish must be added last, because InsertWizardStepBeforeFinish always inserts at
			// Count - 1.
			WizardStepCollection.Add(new WizardStep(new WelcomeStepControl()));
			WizardStepCollection.Add(new WizardStep(new ActionStepControl()));
			WizardStepCollection.Add(new WizardStep(new FinishStepControl()));

		}
		#endregion

		#region Helper methods
		/// <summary>
		/// An undefined Action value throws instead of returning a blank operation text.
		/// </summary>
		private string GetOperation()
		{
			switch (Action)
			{
				case WizardAction.Compare:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "comparing", "Comparing two databases.");
				case WizardAction.SaveSnapshot:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "savingSnapshot", "Saving database snapshot.");
				case WizardAction.Synchronize:
					return Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "synchronization", "Synchronization of two database structures.");
				default:
					throw ExceptionBuilder.UnknownObjectExceptions.UnknownEnum(Action.ToString());
			}
		}

		/// <summary>
		/// Keeps a most-recently-used list with the newest item first, no duplicates and at most
		/// maxCount items. Null or empty strings are ignored. Example with maxCount 3 and list
		/// [a,b,c]: inserting b removes it, leaving [a,c], then gives [b,a,c]. Inserting d next
		/// drops the last item c, then gives [d,b,a]. Matching uses ordinal, case-sensitive string
		/// equality.
		/// </summary>
		private void InsertStringToList(string str, List<string> collection, int maxCount)
		{
			if (!String.IsNullOrEmpty(str))
			{
				if (collection.Contains(str))
				{
					// A string already present is removed first so that it moves to the front
					// instead of appearing twice.
					collection.Remove(str);
				}

				// Trimming happens only after the duplicate removal. A re-inserted item therefore
				// never pushes out another one.
				if (collection.Count >= maxCount)
				{
					collection.RemoveAt(collection.Count - 1);
				}

				collection.Insert(0, str);
			}
		}

		internal void InsertSnapshot(string snapshot)
		{
			InsertStringToList(snapshot, LastSnapshots, SnapshotMaxCount);
		}

		internal void InsertConnectionString(string connectionString)
		{
			InsertStringToList(connectionString, LastConnections, ConnectionsMaxCount);
		}

		internal void InsertWizardStepBeforeFinish(WizardStep step)
		{
			// Count - 1 is the index of Finish, so the new step lands just before it. With the
			// initial three steps it goes in at index 2.
			wizardStepCollection.Insert(wizardStepCollection.Count - 1, step);
		}

		/// <summary>
		/// Removes every step between the current one and Finish. Example with steps [W,A,X,Y,F]
		/// and current 1: index 2 is removed twice, leaving [W,A,F]. The loop then stops because 1
		/// &lt; 3 - 2 is false. With current -1, it removes everything but Finish.
		/// </summary>
		internal void RemoveWizardStepsAfterCurrentStep()
		{
			while (CurrentStep < StepCount - 2)
			{
				wizardStepCollection.RemoveAt(CurrentStep + 1);
			}
		}

		/// <summary>
		/// A null or empty name leaves the current language untouched. A name whose file does not
		/// exist switches to the default language. A found file becomes a new Language built from
		/// that one file only. The folder must be non-null when a name is given, since Path.Combine
		/// rejects null.
		/// </summary>
		private void SetCurrentLanguage(string localizationFolder, string currentLocalization)
		{
			if (!String.IsNullOrEmpty(currentLocalization))
			{
				string path = Path.Combine(localizationFolder, currentLocalization);
				if (File.Exists(path))
				{
					LocalizationFile localizationFile = new LocalizationFile();
					localizationFile.Read(path);

					Language language = new Language();
					language.AddLocalizationFile(localizationFile);

					Language.CurrentLanguage = language;
					return;
				}

				Language.CurrentLanguage = Language.DefaultLanguage;
			}
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// The values are stored before applying them, so the parameterless overload can reapply
		/// the same folder and name later.
		/// </summary>
		internal void SetLocalization(string localizationFolder, string currentLocalization)
		{
			this.localizationFolder = localizationFolder;
			CurrentLocalization = currentLocalization;
			SetCurrentLanguage(localizationFolder, CurrentLocalization);
		}

		/// <summary>
		/// Reloads the language file from the stored folder and name.
		/// </summary>
		internal void SetLocalization()
		{
			SetLocalization(localizationFolder, CurrentLocalization);
		}

		/// <summary>
		/// Builds one or two labelled lines. With both flags set, the output is the source label
		/// and source name, a newline, then the target label and target name. With only showSource
		/// set, the text ends with a newline. With neither set, it returns an empty string.
		/// </summary>
		internal string GetOperationDescription(bool showSource, bool showTarget)
		{
			StringBuilder sb = new StringBuilder();
			if (showSource)
			{
				sb.Append(String.Format("{0}: {1}{2}",
					Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "sourceDb", "Source database"),
					SourceFriendlyName,
					Environment.NewLine));
			}
			if (showTarget)
			{
				sb.Append(String.Format("{0}: {1}",
					Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "targetDb", "Target database"),
					TargetFriendlyName));
			}
			return sb.ToString();
		}
		#endregion
	}
}
