/*
 * Lets the user pick a database connection from a drop-down. The list is filled from the wizard
 * context's last connections and ends with a "(New...)" entry that opens a dialog to add one. On
 * load the list is rebuilt. In predefined-settings mode, the predefined source or target string is
 * first inserted into the context so that it is listed, and the first entry is selected. The
 * chosen entry is exposed both as a full connection string and as a password-free string for user
 * settings, and both are empty while no real connection is chosen.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed partial class ConnectToDbControl : UserControl
	{
		/// <summary>
		/// Localized label of the last list item. Real connections are ConnectionItem objects, so
		/// the handlers compare the combo box text with this label to tell the add-entry apart from
		/// them.
		/// </summary>
		private readonly string newConnection = Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ConnectToDbControl", "new", "(New...)");

		internal ConnectToDbControl(bool selectSourceDB)
		{
			InitializeComponent();
			this.selectSourceDB = selectSourceDB;
			connectionComboBox.SelectedIndexChanged += new EventHandler(connectionComboBox_SelectedIndexChanged);
		}

		//Выбрали последний пункт в выпадающем списке. Откроем форму с добавлением нового
		private void connectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// This also runs on the SelectedIndex changes made below. Index -1 leaves the text
			// empty, so the dialog opens only when the add-entry itself becomes selected.
			if (connectionComboBox.Text == newConnection)
			{
				using (AddConnectionForm connectionForm = new AddConnectionForm())
				{
					if (connectionForm.ShowDialog(this) == DialogResult.OK)
					{
						//необходимо добавить запись в конец списка подключений
						//для этого запишем в настройки, а потом снова загрузим
						WizardControl.WizardContext.InsertConnectionString(connectionForm.GetConnectionStringForUserSettings());
						// The list is rebuilt from the context rather than appended to, so the new
						// entry appears wherever the context's list places it. Index 0 is then
						// selected.
						LoadLastConnections();

						connectionComboBox.SelectedIndex = 0;
					}
					else
						connectionComboBox.SelectedIndex = -1;
				}
			}
		}

		/// <summary>
		/// Full string from the item's builder, password included, as needed to open the
		/// connection. Empty when nothing is selected or the add-entry is selected.
		/// </summary>
		internal string ConnectionString
		{
			get 
			{
				if(connectionComboBox.SelectedIndex >= 0 && connectionComboBox.Text != newConnection)
					return ((ConnectionItem)connectionComboBox.SelectedItem).Builder.ToString();
				return String.Empty;
			}
		}

		/// <summary>
		/// Same selection rule as ConnectionString, but the password is stripped so the string can
		/// be stored in user settings.
		/// </summary>
		internal string ConnectionStringForUserSettings
		{
			get
			{
				if (connectionComboBox.SelectedIndex >= 0 && connectionComboBox.Text != newConnection)
					return ((ConnectionItem)connectionComboBox.SelectedItem).GetConnectionStringForUserSettings();
				return String.Empty;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Localization runs before the list is filled.
			lp.Localize();
			LoadLastConnections();
		}

		//Добавим в комбобокс последние соединения
		private void LoadLastConnections()
		{
			// Clearing also drops the current selection, so after a reload only the code below
			// selects anything.
			connectionComboBox.Items.Clear();
			// selectSourceDB decides whether the predefined source or target string is pushed into
			// the context, so it shows up among LastConnections.
			if (WizardControl.WizardContext.Mode == WizardMode.PredefinedSettings)
			{
				//загрузим соответствующий предопределенному настройкам набор соединений
				if (selectSourceDB)
				{
					WizardControl.WizardContext.InsertConnectionString(WizardControl.WizardContext.SourceConnectionString);
				}
				else
				{
					WizardControl.WizardContext.InsertConnectionString(WizardControl.WizardContext.TargetConnectionString);
				}
			}

			//Грузим последние подключения
			foreach (var connection in WizardControl.WizardContext.LastConnections)
			{
				connectionComboBox.Items.Add(new ConnectionItem(connection));
			}
			// Added after all connections, so the add-entry is always the last item.
			connectionComboBox.Items.Add(newConnection);
			//выберем по умолчанию первое соединение, если в предопрделенных настройках заданы нормальные соединения
			if (WizardControl.WizardContext.Mode == WizardMode.PredefinedSettings && connectionComboBox.Items.Count > 1)
				connectionComboBox.SelectedIndex = 0;
		}

		//Проверка, выбрано ли подключение
		internal bool IsValidControl()
		{
			return connectionComboBox.SelectedIndex >= 0 && connectionComboBox.Text != newConnection;
		}

		/// <summary>
		/// Set by the constructor. It only picks which predefined string LoadLastConnections
		/// inserts.
		/// </summary>
		internal bool selectSourceDB;

		//Элемент списка подключений
		internal struct ConnectionItem
		{
			/// <summary>
			/// Parsed once in the constructor. Builder hands out this same instance.
			/// </summary>
			private SqlConnectionStringBuilder builder;

			internal ConnectionItem(string connectionString)
			{
				builder = new SqlConnectionStringBuilder(connectionString);
			}

			internal SqlConnectionStringBuilder Builder
			{
				get { return builder; }
			}

			/// <summary>
			/// Display text for the list and for friendly names. An empty DataSource or
			/// InitialCatalog falls back to the AddConnectionControl defaults, and the user name is
			/// appended only without integrated security. With DataSource "srv", InitialCatalog
			/// "db", IntegratedSecurity false and UserID "sa", the English text is "Server: srv.
			/// Database: db. User: sa."
			/// </summary>
			public override string ToString()
			{
				var server = builder.DataSource != String.Empty ? builder.DataSource : AddConnectionControl.LocalServer;
				var database = builder.InitialCatalog != String.Empty ? builder.InitialCatalog : AddConnectionControl.DefaultDatabase;
				var text = String.Format("{0}: {1}. {2}: {3}.",
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "server", "Server"), server,
					Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "database", "Database"), database);
				if (!builder.IntegratedSecurity)
					text += String.Format(" {0}: {1}.", Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "user", "User"), builder.UserID);
				return text;
			}

			//Строка подключения без пароля
			internal string GetConnectionStringForUserSettings()
			{
				// Works on a copy parsed from the string, so the item's own builder keeps its
				// password.
				var settingsBuilder = new SqlConnectionStringBuilder(builder.ToString());
				settingsBuilder.Password = String.Empty;
				return settingsBuilder.ToString();
			}
		}
	}
}
