/*
 * Lets the user pick a SQL Server, a database and a sign-in mode on a wizard page, and turns those
 * choices into a connection string. OnLoad fills the server box from the shared
 * WizardContext.LastServers list and gives the database box only its default marker. Opening a
 * box, or pressing the search button, queries SQL Server Management Objects (SMO) for servers or
 * databases and refills the list. GetConnectionString reads the controls, and TestConnection
 * checks the form and then tries that string through DatabaseUtils. SaveLastServers writes the
 * server list back to WizardContext, where the next OnLoad reads it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using GarteTo.DataModel.Localization;

namespace GarteTo.DataModel.UI.Windows.Forms
{
    /// <summary>
    /// Wizard page that builds a SQL Server connection string from the chosen server, database and
    /// sign-in mode.
    /// </summary>
    internal sealed class AddConnectionControl : UserControl
    {
        /// <summary>
        /// These localized texts double as markers in the combo boxes. A server or database whose
        /// name equals the text is treated as the marker and is dropped from the connection string.
        /// </summary>
        internal static readonly string LocalServer = Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.AddConnectionControl", "localServerName", "(Local)");
        /// <summary>
        /// Both markers are read once, when the class is first initialized, so they keep the
        /// language that was current at that moment.
        /// </summary>
        internal static readonly string DefaultDatabase = Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.AddConnectionControl", "defaultDatabaseName", "(Default database)");

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label serverLabel;
        private Label databaseLabel;
        private ComboBox serverComboBox;
        private ComboBox databaseComboBox;
        private Button searchServerButton;
        private CheckBox systemDbCheckBox;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        private Label userNameLabel;
        private TableLayoutPanel tableLayoutPanel5;
        private Label passwordLabel;
        private TextBox userNameTextBox;
        private TextBox passwordTextBox;
        private CheckBox windowsAuthenticationCheckBox;
        private Button testConnectionButton;
        private Label label1;
        /// <summary>
        /// The provider is created with the components container, so Dispose releases it; its
        /// Localize call happens in OnLoad, after both lists are filled.
        /// </summary>
        private LocalizationProvider lp;

        internal AddConnectionControl()
        {
            this.InitializeComponent();
                    // The handlers are attached after InitializeComponent, so the designer's
                    // Checked = true never reaches this handler. The user name and password boxes
                    // are disabled in the designer to match.
                    this.windowsAuthenticationCheckBox.CheckedChanged += new EventHandler(this.windowsAuthenticationCheckBox_CheckedChanged);
                this.testConnectionButton.Click += new EventHandler(this.testConnectionButton_Click);
                this.searchServerButton.Click += new EventHandler(this.searchServerButton_Click);
                this.databaseComboBox.DropDown += new EventHandler(this.databaseComboBox_DropDown);
                this.serverComboBox.DropDown += new EventHandler(this.serverComboBox_DropDown);
        }

        void serverComboBox_DropDown(object sender, EventArgs e)
        {
            // A count of one means only the local marker and no recent servers, so opening the
            // list starts a search. A search clears the marker, so later drop-downs search again
            // only if exactly one server was found.
            if (this.serverComboBox.Items.Count == 1)
            {
                this.SearchServers();
            }
        }

        void testConnectionButton_Click(object sender, EventArgs e)
        {
                // Passing true adds a success message; when the connection fails, this method
                // shows nothing of its own.
                this.TestConnection(true);
        }
                        private void windowsAuthenticationCheckBox_CheckedChanged(object sender, EventArgs e)
                {
                        // Both boxes follow the check box, so the fields are editable only for
                        // user-name sign-in.
                        this.passwordTextBox.Enabled = !this.windowsAuthenticationCheckBox.Checked;
                        this.userNameTextBox.Enabled = !this.windowsAuthenticationCheckBox.Checked;
                }

                private void searchServerButton_Click(object sender, EventArgs e)
                {
                    this.SearchServers();
                }


                /// <summary>
                /// Lists the databases of whatever server text is current when the list opens, so a
                /// server typed by hand is used as it stands. The previous cursor is saved and
                /// restored in finally, even when SMO throws.
                /// </summary>
                private void databaseComboBox_DropDown(object sender, EventArgs e)
                {
                    Cursor cursor = Cursor.Current;
                    // Clearing also removes the default-database marker. It comes back only
                    // through LoadDatabases, so a failed listing leaves the box empty.
                    this.databaseComboBox.Items.Clear();

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // The marker text is not a real server name, so it is replaced by an empty
                        // name.
                        string serverName = (this.serverComboBox.Text == LocalServer) ? String.Empty : this.serverComboBox.Text;

                        Server server = new Server(serverName);

                        foreach (Database database in server.Databases)
                        {
                            // The check box is read on each drop-down, so toggling it takes effect
                            // the next time the list opens.
                            if (!database.IsSystemObject || this.systemDbCheckBox.Checked)
                            {
                                // Only names are stored, so the selected text passes straight into
                                // GetConnectionString as the catalog.
                                this.databaseComboBox.Items.Add(database.Name);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message, Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "information", "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    finally
                    {
                        Cursor.Current = cursor;
                    }
                }

                /// <summary>
                /// The server list is filled before the database list, and both are reset on every
                /// load, so a reload drops any earlier selection.
                /// </summary>
                protected override void OnLoad(EventArgs e)
                {
                        base.OnLoad(e);

                        this.LoadLastServers();
                        this.LoadDatabases();
                        this.lp.Localize();
                }

                private void LoadDatabases()
                {
                    this.databaseComboBox.Items.Clear();
                    this.databaseComboBox.Items.Add(DefaultDatabase);
                    // Selecting index 0 puts the marker into Text, so an untouched box makes
                    // GetConnectionString write an empty catalog.
                    this.databaseComboBox.SelectedIndex = 0;
                }

                /// <summary>
                /// Puts the local marker first, then the stored names in order. With one stored
                /// name, SRV1, the items are the marker and SRV1, a count of two, so opening the
                /// list does not start a search.
                /// </summary>
                private void LoadLastServers()
                {
                    this.serverComboBox.Items.Clear();

                    this.serverComboBox.Items.Add(LocalServer);

                    foreach (String serverName in WizardControl.WizardContext.LastServers)
                    {
                        this.serverComboBox.Items.Add(serverName);
                    }

                    // Selecting the marker makes the local server the default, which
                    // GetConnectionString turns into an empty data source.
                    this.serverComboBox.SelectedIndex = 0;
                }

                /// <summary>
                /// Replaces the whole server list with names found on the network, and does not add
                /// the local marker back. It sets the control's own Cursor and resets it to Default
                /// afterwards, rather than to the cursor it had before.
                /// </summary>
                private void SearchServers()
                {

                    try
                    {
                        this.Cursor = Cursors.WaitCursor;

                        this.serverComboBox.Items.Clear();

                        // Passing false means servers are not limited to the local machine. Each
                        // row gives a host and an optional instance, and a named instance is
                        // joined as "HOST\SQLEXPRESS".
                        DataTable dt = SmoApplication.EnumAvailableSqlServers(false);

                        int index;

                        foreach (DataRow dr in dt.Rows)
                        {
                            // A row with an empty instance keeps only the host name, so a default
                            // instance shows as, for example, HOST.
                            String serverName = dr["Server"].ToString();

                            if (dr["Instance"] != null  && dr["Instance"].ToString().Length > 0)
                            {
                                serverName += "\\" + dr["Instance"].ToString();
                            }

                            // The same host and instance can be reported more than once, so each
                            // name is added once.
                            if (this.serverComboBox.Items.IndexOf(serverName) < 0)
                            {
                                this.serverComboBox.Items.Add(serverName);
                            }
                        }

                        // The parameterless server's name is selected if it is listed. Otherwise
                        // it is put into the box as free text, which SaveLastServers does not
                        // keep.
                        Server server = new Server();

                        String currentServerName = server.Name;

                        index = this.serverComboBox.Items.IndexOf(currentServerName);

                        if (index >= 0)
                        {
                            this.serverComboBox.SelectedIndex = index;
                        }
                        else
                        {
                            this.serverComboBox.Text = currentServerName;
                        }



                    }
                    catch (Exception exc)
                    {
                        // Any failure, whether in the enumeration or in reading the server name,
                        // only shows the message. The list may already be cleared or partly filled
                        // at that point.
                        MessageBox.Show(exc.Message, Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "information", "Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }

                /// <summary>
                /// Returns false after showing an error and moving focus to the user name box, so
                /// callers need not show a message of their own.
                /// </summary>
                private bool IsFormValid()
                {
                        if (!this.windowsAuthenticationCheckBox.Checked)
                        {
                                // Only user-name sign-in is checked, and only for a user name. An
                                // empty password passes.
                                if (String.IsNullOrEmpty(this.userNameTextBox.Text))
                                {
                                        MessageBox.Show(Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.AddConnectionControl", "enterUserName", "Enter user name"), Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    this.userNameTextBox.Focus();
                                        return false;
                                }
                        }

                        return true;
                }

                /// <summary>
                /// Builds the string from the current control texts. For example, with Windows
                /// sign-in checked, server SRV1 and the database marker, the string has data source
                /// SRV1, integrated security and no catalog name. Passing true yields the same
                /// string with the password emptied.
                /// </summary>
                internal String GetConnectionString(bool forUserSettings)
                {
                        SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();

                        // With Windows sign-in, neither the user ID nor the password is set, so
                        // any text left in the disabled boxes is ignored.
                        if (this.windowsAuthenticationCheckBox.Checked)
                        {
                                sb.IntegratedSecurity = true;
                        }
                        else
                        {
                                // The password is copied as typed. The builder quotes values that
                                // contain separators such as semicolons.
                                sb.Password = passwordTextBox.Text;
                                sb.UserID = userNameTextBox.Text;

                        }

                        // The default-database marker becomes an empty catalog, so no database is
                        // named.
                        if (this.databaseComboBox.Text != DefaultDatabase)
                        {
                                sb.InitialCatalog = this.databaseComboBox.Text;
                        }
                        else
                        {
                                sb.InitialCatalog = String.Empty;
                        }

                        if (this.serverComboBox.Text != LocalServer)
                        {
                                sb.DataSource = this.serverComboBox.Text;
                        }
                        else
                        {
                                // An empty data source stands for the local marker. Text typed by
                                // hand is passed through unchanged.
                                sb.DataSource = String.Empty;
                        }

                        // For user settings the password is blanked on the rebuilt string, while
                        // the user ID and other keys stay.
                        SqlConnectionStringBuilder sbResult = new SqlConnectionStringBuilder(sb.ToString());

                        if (forUserSettings)
                        {
                                sbResult.Password = String.Empty;
                        }

                        // Rebuilding from the string yields a fresh builder, so blanking the
                        // password affects only the returned value and not sb.
                        return sbResult.ToString();
                }

                /// <summary>
                /// Returns true only when the form check passes and DatabaseUtils.TestConnection
                /// succeeds. Callers that pass false get a silent check that shows no success
                /// message.
                /// </summary>
                internal bool TestConnection(bool showSuccessfulMessage)
                {
                        if (!IsFormValid())
                        {
                        // IsFormValid has already shown its message, so nothing more is shown
                        // here.
                        return false;
                }

            // The test uses the full string, with the password.
            string connStr = GetConnectionString(false);

            // The result comes entirely from DatabaseUtils; no exception handling happens here.
            if (DatabaseUtils.TestConnection(connStr))
            {

                if (showSuccessfulMessage)
                {
                    MessageBox.Show(Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.AddConnectionControl", "successfulConnection", "Successful connection."), Localization.Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.AddConnectionControl", "testConnectionButton", "Test connection"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                return true;
            }

            return false;
          }

        internal void SaveLastServers()
        {
            // The stored list is replaced by the current items, minus the local marker. After a
            // search it therefore holds the servers that were found.
            WizardControl.WizardContext.LastServers.Clear();

            foreach(object serverObj in this.serverComboBox.Items)
            {
                // Items are compared and stored by their ToString text, so the saved list holds
                // plain names in combo order. LoadLastServers reads them back after the marker.
                if (serverObj.ToString() != LocalServer)
                WizardControl.WizardContext.LastServers.Add(serverObj.ToString());
            }
        }

        /// <summary>
        /// Disposing the components container also disposes the localization provider registered
        /// with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an outer one-column table holding three parts: a table with server, database
        /// and system-database rows, a sign-in table with the Windows check box above the user name
        /// and password rows, and the test button. Each control with visible text is bound through
        /// lp to a localization key with an English fallback. The check box starts checked while
        /// both text boxes start disabled, which keeps them consistent before any handler runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.databaseComboBox = new ComboBox();
            this.serverLabel = new Label();
            this.databaseLabel = new Label();
            this.serverComboBox = new ComboBox();
            this.searchServerButton = new Button();
            this.systemDbCheckBox = new CheckBox();
            this.label1 = new Label();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.userNameLabel = new Label();
            this.userNameTextBox = new TextBox();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.windowsAuthenticationCheckBox = new CheckBox();
            this.testConnectionButton = new Button();
            this.lp = new LocalizationProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.testConnectionButton, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.lp.SetLocalization(this.tableLayoutPanel1, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(540, 329);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.databaseComboBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.serverLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.databaseLabel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.serverComboBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.searchServerButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.systemDbCheckBox, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.lp.SetLocalization(this.tableLayoutPanel2, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(534, 81);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // databaseComboBox
            // 
            this.databaseComboBox.Anchor = AnchorStyles.Left;
            this.databaseComboBox.FormattingEnabled = true;
            this.lp.SetLocalization(this.databaseComboBox, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.databaseComboBox.Location = new Point(62, 32);
            this.databaseComboBox.Name = "databaseComboBox";
            this.databaseComboBox.Size = new Size(219, 21);
            this.databaseComboBox.TabIndex = 3;
            // 
            // serverLabel
            // 
            this.serverLabel.Anchor = AnchorStyles.Left;
            this.serverLabel.AutoSize = true;
            this.lp.SetLocalization(this.serverLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "serverLabelText", "Text", "Server")}));
            this.serverLabel.Location = new Point(3, 8);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new Size(38, 13);
            this.serverLabel.TabIndex = 0;
            this.serverLabel.Text = "Server";
            // 
            // databaseLabel
            // 
            this.databaseLabel.Anchor = AnchorStyles.Left;
            this.databaseLabel.AutoSize = true;
            this.lp.SetLocalization(this.databaseLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "databaseLabel", "Text", "Database")}));
            this.databaseLabel.Location = new Point(3, 36);
            this.databaseLabel.Name = "databaseLabel";
            this.databaseLabel.Size = new Size(53, 13);
            this.databaseLabel.TabIndex = 1;
            this.databaseLabel.Text = "Database";
            // 
            // serverComboBox
            // 
            this.serverComboBox.Anchor = AnchorStyles.Left;
            this.serverComboBox.FormattingEnabled = true;
            this.lp.SetLocalization(this.serverComboBox, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.serverComboBox.Location = new Point(62, 4);
            this.serverComboBox.Name = "serverComboBox";
            this.serverComboBox.Size = new Size(219, 21);
            this.serverComboBox.TabIndex = 1;
            // 
            // searchServerButton
            // 
            this.searchServerButton.Anchor = AnchorStyles.Left;
            this.searchServerButton.AutoSize = true;
            this.lp.SetLocalization(this.searchServerButton, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "searchServerButton", "Text", "Search for servers")}));
            this.searchServerButton.Location = new Point(287, 3);
            this.searchServerButton.MinimumSize = new Size(75, 23);
            this.searchServerButton.Name = "searchServerButton";
            this.searchServerButton.Size = new Size(103, 23);
            this.searchServerButton.TabIndex = 2;
            this.searchServerButton.Text = "Search for servers";
            this.searchServerButton.UseVisualStyleBackColor = true;
            // 
            // systemDbCheckBox
            // 
            this.systemDbCheckBox.AutoSize = true;
            this.lp.SetLocalization(this.systemDbCheckBox, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "systemDbCheckBox", "Text", "Display system databases")}));
            this.systemDbCheckBox.Location = new Point(62, 59);
            this.systemDbCheckBox.Name = "systemDbCheckBox";
            this.systemDbCheckBox.Size = new Size(147, 17);
            this.systemDbCheckBox.TabIndex = 4;
            this.systemDbCheckBox.Text = "Display system databases";
            this.systemDbCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.lp.SetLocalization(this.label1, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.label1.Location = new Point(3, 62);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 13);
            this.label1.TabIndex = 7;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.windowsAuthenticationCheckBox, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Top;
            this.lp.SetLocalization(this.tableLayoutPanel3, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.tableLayoutPanel3.Location = new Point(3, 90);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel3.Size = new Size(534, 88);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.userNameLabel, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.userNameTextBox, 1, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.lp.SetLocalization(this.tableLayoutPanel4, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.tableLayoutPanel4.Location = new Point(3, 33);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new Size(528, 24);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // userNameLabel
            // 
            this.userNameLabel.Anchor = AnchorStyles.Left;
            this.userNameLabel.AutoSize = true;
            this.lp.SetLocalization(this.userNameLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "userNameLabel", "Text", "User name")}));
            this.userNameLabel.Location = new Point(20, 5);
            this.userNameLabel.Margin = new Padding(20, 0, 3, 0);
            this.userNameLabel.MaximumSize = new Size(150, 0);
            this.userNameLabel.MinimumSize = new Size(150, 0);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new Size(150, 13);
            this.userNameLabel.TabIndex = 0;
            this.userNameLabel.Text = "User name";
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Enabled = false;
            this.lp.SetLocalization(this.userNameTextBox, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.userNameTextBox.Location = new Point(176, 3);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new Size(158, 20);
            this.userNameTextBox.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel5.Controls.Add(this.passwordLabel, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.passwordTextBox, 1, 0);
            this.tableLayoutPanel5.Dock = DockStyle.Top;
            this.lp.SetLocalization(this.tableLayoutPanel5, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.tableLayoutPanel5.Location = new Point(3, 63);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new Size(528, 24);
            this.tableLayoutPanel5.TabIndex = 3;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Anchor = AnchorStyles.Left;
            this.passwordLabel.AutoSize = true;
            this.lp.SetLocalization(this.passwordLabel, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "passwordLabel", "Text", "Password")}));
            this.passwordLabel.Location = new Point(20, 5);
            this.passwordLabel.Margin = new Padding(20, 0, 3, 0);
            this.passwordLabel.MaximumSize = new Size(150, 0);
            this.passwordLabel.MinimumSize = new Size(150, 0);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(150, 13);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Enabled = false;
            this.lp.SetLocalization(this.passwordTextBox, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.passwordTextBox.Location = new Point(176, 3);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new Size(158, 20);
            this.passwordTextBox.TabIndex = 0;
            // 
            // windowsAuthenticationCheckBox
            // 
            this.windowsAuthenticationCheckBox.Anchor = AnchorStyles.Left;
            this.windowsAuthenticationCheckBox.AutoSize = true;
            this.windowsAuthenticationCheckBox.Checked = true;
            this.windowsAuthenticationCheckBox.CheckState = CheckState.Checked;
            this.lp.SetLocalization(this.windowsAuthenticationCheckBox, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "windowsAuthenticationCheckBox", "Text", "Windows authentication")}));
            this.windowsAuthenticationCheckBox.Location = new Point(3, 6);
            this.windowsAuthenticationCheckBox.Name = "windowsAuthenticationCheckBox";
            this.windowsAuthenticationCheckBox.Size = new Size(140, 17);
            this.windowsAuthenticationCheckBox.TabIndex = 0;
            this.windowsAuthenticationCheckBox.Text = "Windows authentication";
            this.windowsAuthenticationCheckBox.UseVisualStyleBackColor = true;
            // 
            // testConnectionButton
            // 
            this.testConnectionButton.AutoSize = true;
            this.lp.SetLocalization(this.testConnectionButton, new LocalizationBindCollection(this.lp, new LocalizationBind[] {
                new LocalizationBind("DataModel.UI.Windows.Forms.AddConnectionControl", "testConnectionButton", "Text", "Test connection")}));
            this.testConnectionButton.Location = new Point(3, 184);
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.Size = new Size(130, 23);
            this.testConnectionButton.TabIndex = 0;
            this.testConnectionButton.Text = "Test connection";
            this.testConnectionButton.UseVisualStyleBackColor = true;
            // 
            // lp
            // 
            this.lp.SetLocalization(this.lp, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            // 
            // AddConnectionControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.lp.SetLocalization(this, new LocalizationBindCollection(this.lp, new LocalizationBind[0]));
            this.Name = "AddConnectionControl";
            this.Size = new Size(540, 329);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
