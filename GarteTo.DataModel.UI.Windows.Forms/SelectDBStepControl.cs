/*
 * Wizard step that chooses the source or target database, either from a server connection through
 * ConnectToDbControl or from a snapshot file through LoadSnapshotControl. Both child controls are
 * created up front, and exactly one at a time sits in contentPanel; the radio buttons swap them
 * when file loading is allowed. ActivateNext validates the chosen option and, on success, stores
 * in the wizard context a friendly name and a delegate that loads the database later. The delegate
 * is not run here. For a target connection the connection string is stored too, and a chosen
 * connection is added to the recent list without its password.
 */
using System;
using System.IO;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.MsSql;
using GarteTo.DataModel.Serialization;
using System.Windows.Forms;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed partial class SelectDBStepControl : StepControlBase
	{
		/// <summary>
		/// Starts on the connection option.
		/// </summary>
		internal SelectDBStepControl(bool selectSourceDB, bool canLoadFromFile)
			: this(selectSourceDB, canLoadFromFile, true)
		{
		}

		internal SelectDBStepControl(bool selectSourceDB, bool canLoadFromFile, bool firstConnectToDb) : base()
		{
			InitializeComponent();
			this.selectSourceDB = selectSourceDB;
			this.firstConnectToDb = firstConnectToDb;

			// Both controls are built whatever the options are, so their selections survive
			// switching back and forth.
			connectToDbControl = new ConnectToDbControl(selectSourceDB);
			connectToDbControl.Dock = DockStyle.Fill;

			loadSnapshotControl = new LoadSnapshotControl(selectSourceDB);
			loadSnapshotControl.Dock = DockStyle.Fill;

			// Without file loading the handler is never attached, so whichever control is added
			// below stays in the panel for the life of the step.
			if (canLoadFromFile)
			{
				connectionRadioButton.CheckedChanged += new EventHandler(connectionRadioButton_CheckedChanged);
			}
			else
			{
				connectionRadioButton.Visible = false;
				snapshotRadioButton.Visible = false;
			}

			separatorLine.Visible = canLoadFromFile;

			//проинициализируем панель, выбрав, какой пункт - выбран
			if (firstConnectToDb)
				contentPanel.Controls.Add(connectToDbControl);
			else
				contentPanel.Controls.Add(loadSnapshotControl);

			// The designer leaves the connection button checked, so with firstConnectToDb false
			// and the handler attached, this line fires it. The handler removes the snapshot
			// control and adds it back, and the panel still holds one control.
			connectionRadioButton.Checked = firstConnectToDb;
			snapshotRadioButton.Checked = !firstConnectToDb;
		}

		#region StepControlBase Members
		internal override string HeaderTitle
		{
			get
			{
				if (selectSourceDB)
					return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SelectDBStepControl", "sourceHeaderTitle", "Selecting source database");
				return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SelectDBStepControl", "targetHeaderTitle", "Selecting target database");
			}
		}

		internal override string HeaderText
		{
			get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SelectDBStepControl", "HeaderText", "On this step you need to select database." ); }
		}

		internal override bool NeedOperationDescription
		{
			get { return true; }
		}

		/// <summary>
		/// Empty for the source step. The target step asks the context for its description.
		/// </summary>
		internal override string OperationDescription
		{
			get 
			{
				if (selectSourceDB)
					return String.Empty;
				return WizardControl.WizardContext.GetOperationDescription(true, false); 
			}
		}

		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lp.Localize();
		}

		internal override void Activate()
		{
			//этот шаг требует подтверждения ActivateNext'ом, так что не учитываем
			//контролы переходят в активное состояние соединением кнопки выбора
		}

		/// <summary>
		/// Returning false keeps the wizard on this step. The source or target branch is chosen by
		/// selectSourceDB.
		/// </summary>
		internal override bool ActivateNext()
		{
			var result = true;

			//выберем используемый вариант
			if (connectionRadioButton.Checked)
			{
				if (connectToDbControl.IsValidControl())
				{
					// The test uses the full string, password included.
					if (DatabaseUtils.TestConnection(connectToDbControl.ConnectionString))
					{
						if (selectSourceDB)
						{
							// For the source only the delegate and name are stored.
							// ReverseFromServer reads the connection control when it is invoked
							// later, so that control must still hold the selection then.
							WizardControl.WizardContext.SourceReverseDatabase = ReverseFromServer;
							WizardControl.WizardContext.SourceFriendlyName = GetFriendlyNameFromConnectionString(connectToDbControl.ConnectionString);
						}
						else
						{
							WizardControl.WizardContext.TargetConnectionString = connectToDbControl.ConnectionString;
							WizardControl.WizardContext.TargetReverseDatabase = ReverseFromServer;
							WizardControl.WizardContext.TargetFriendlyName = GetFriendlyNameFromConnectionString(connectToDbControl.ConnectionString);
						}

						// The password-free form goes into the context's recent connections.
						WizardControl.WizardContext.InsertConnectionString(connectToDbControl.ConnectionStringForUserSettings);
					}
					else
						result = false;
				}
				else
				{
					MessageBox.Show(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SelectDBStepControl", "selectConnectionToDb", "Select connection to database"), Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "information", "Information"),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					result = false;
				}
			}
			else
			{
				// User settings are saved only after the snapshot check passes.
				if (loadSnapshotControl.CheckSnapshotExisting())
				{
					loadSnapshotControl.SaveUserSettings();

					if (selectSourceDB)
					{
                        WizardControl.WizardContext.SourceReverseDatabase = ReverseFromSnapshot;
                        WizardControl.WizardContext.SourceFriendlyName = GetFriendlyNameFromFileName(loadSnapshotControl.SnapshotFileName);
					}
					else
					{
                        WizardControl.WizardContext.TargetReverseDatabase = ReverseFromSnapshot;
                        WizardControl.WizardContext.TargetFriendlyName = GetFriendlyNameFromFileName(loadSnapshotControl.SnapshotFileName);
					}
				}
				else
				{
					result = false;
				}
			}

			return result;
		}

		//Возвращает описание базы данных (имя сервера и названия базы данных)
		private string GetFriendlyNameFromConnectionString(string connectionString)
		{
			// Reuses the list's display text, e.g. "Server: srv. Database: db." for integrated
			// security.
			return new ConnectToDbControl.ConnectionItem(connectionString).ToString();
		}

		//Возвращает описание базы данных (имя файла)
        private string GetFriendlyNameFromFileName(string fileName)
        {
			// FileInfo.Name drops the directory and keeps the extension, so "snaps\db.snap" gives
			// "db.snap".
			return new FileInfo(fileName).Name;
        }

	    //Загружает БД из файла снимка
		private Database ReverseFromSnapshot(IProgress reverseProgress)
		{
			reverseProgress.Start( true);
			reverseProgress.Progress(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SelectDBStepControl", "loadFromSnapshot", "Database is loaded from snapshot"), 0);
			Database result;
			try
			{
				// Binary is tried first. Any exception falls back to the default-mode overload, so
				// a file in the other format is read twice.
				result = Database.Read(loadSnapshotControl.SnapshotFileName, SerializationMode.Binary);
			}
			catch //not binary format
			{	
				result = Database.Read(loadSnapshotControl.SnapshotFileName);
			}
			reverseProgress.End();
			return result;
		}

        //Загружает БД с сервера
        private Database ReverseFromServer(IProgress reverseProgress)
        {
			reverseProgress.Start(false);
            reverseProgress.Progress(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.SelectDBStepControl", "loadFromServer", "Database is loaded from server"), 0);

            var dbSync = DatabaseSyncFactory.NewDatabaseSync();
            // Forwards each sync progress action and percent to the wizard's progress.
            dbSync.Progress += delegate(object sender, ProgressEventArgs e)
            {
                reverseProgress.Progress(e.Action, e.Percent);
            };

            // Uses the connection selected in the connection control at the moment the delegate
            // runs.
            var result = dbSync.ReverseDatabase(connectToDbControl.ConnectionString);
			reverseProgress.End();
			return result;
		}

		//при выборе радиокнопки - сделаем соответствующую панель видимой
		private void connectionRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// Removes the single current child before adding the other, which relies on the panel
			// holding exactly one control.
			contentPanel.Controls.RemoveAt(0);
			if (connectionRadioButton.Checked)
				contentPanel.Controls.Add(connectToDbControl);
			else
				contentPanel.Controls.Add(loadSnapshotControl);
		}

		/// <summary>
		/// Chooses whether results go to the source or the target properties of the context.
		/// </summary>
		private bool selectSourceDB;
		private bool firstConnectToDb;
		private ConnectToDbControl connectToDbControl;
		private LoadSnapshotControl loadSnapshotControl;
	}
}
