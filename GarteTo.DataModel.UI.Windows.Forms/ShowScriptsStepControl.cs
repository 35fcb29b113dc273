/*
 * Previews and later applies the synchronization script for the objects the wizard selected.
 * Activate compares the source and target databases through a new DatabaseSync, keeps only the
 * selected objects through dbSync_SkipSynchronizing, and shows the joined scripts in a read-only
 * SQL editor. ActivateNext stores RunSynchronize in the wizard context, and the wizard calls it
 * later. RunSynchronize builds a second DatabaseSync with the same options and filter, attaches
 * progress and logging handlers, and updates the target. It then records the step status and
 * publishes the log. The log field is shared between RunSynchronize and the handlers that append
 * to it during a run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using GarteTo.DataModel.MsSql.Synchronizers;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.MsSql;
using QWhale.Syntax.Parsers;
using QWhale.Syntax;

namespace GarteTo.DataModel.UI.Windows.Forms
{
    /// <summary>
    /// Wizard step that previews the synchronization script and hands the wizard a delegate that
    /// later applies it to the target database.
    /// </summary>
    internal class ShowScriptsStepControl : StepControlBase
    {
        /// <summary>
        /// Owns the editor and the localization provider, which are both constructed with this
        /// container, so disposing it in Dispose releases them too.
        /// </summary>
        private IContainer components;
        #region Component Designer generated code
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button saveScriptsButton;
        private QWhale.Editor.SyntaxEdit scriptsText;
        private MSSQLParser mssqlParser;
        private LocalizationProvider lp;

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true, that is, on an explicit
            // Dispose and not from a finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column layout with two rows: the script editor fills row 0 at 100%, and the
        /// panel holding the save button sits in an auto-sized row 1. The button's text is bound to
        /// the localization key saveScriptsButtonText, whose default is "Save script".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowScriptsStepControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.saveScriptsButton = new System.Windows.Forms.Button();
            this.scriptsText = new QWhale.Editor.SyntaxEdit(this.components);
            this.mssqlParser = new QWhale.Syntax.Parsers.MSSQLParser();
            this.lp = new GarteTo.DataModel.Localization.LocalizationProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.scriptsText, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lp.SetLocalization(this.tableLayoutPanel1, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {}));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(695, 580);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.saveScriptsButton, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.lp.SetLocalization(this.tableLayoutPanel2, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {}));
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 546);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(689, 31);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // saveScriptsButton
            // 
            this.saveScriptsButton.AutoSize = true;
            this.lp.SetLocalization(this.saveScriptsButton, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {
                        new GarteTo.DataModel.Localization.LocalizationBind("DataModel.UI.Windows.Forms.ShowScriptsStepControl", "saveScriptsButtonText", "Text", "Save script")}));
            this.saveScriptsButton.Location = new System.Drawing.Point(3, 3);
            this.saveScriptsButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.saveScriptsButton.Name = "saveScriptsButton";
            this.saveScriptsButton.Size = new System.Drawing.Size(116, 23);
            this.saveScriptsButton.TabIndex = 0;
            this.saveScriptsButton.Text = "Save script";
            this.saveScriptsButton.UseVisualStyleBackColor = true;
            // 
            // scriptsText
            // 
            this.scriptsText.BackColor = System.Drawing.SystemColors.Window;
            this.scriptsText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.scriptsText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptsText.Font = new System.Drawing.Font("Courier New", 10F);
            this.lp.SetLocalization(this.scriptsText, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {}));
            this.scriptsText.Location = new System.Drawing.Point(3, 3);
            this.scriptsText.Name = "scriptsText";
            this.scriptsText.Readonly = true;
            this.scriptsText.Size = new System.Drawing.Size(689, 537);
            this.scriptsText.TabIndex = 3;
            this.scriptsText.Text = "";
            this.scriptsText.WordWrap = true;
            // 
            // mssqlParser
            // 
            this.mssqlParser.CodeCompletionChars = new char[] {
        '.'};
            this.mssqlParser.DefaultState = 0;
            this.lp.SetLocalization(this.mssqlParser, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {}));
            this.mssqlParser.Options = ((QWhale.Syntax.SyntaxOptions)(((QWhale.Syntax.SyntaxOptions.CheckErrors | QWhale.Syntax.SyntaxOptions.CreateCompletionList)
                        | QWhale.Syntax.SyntaxOptions.CorrectText)));
            this.mssqlParser.XmlScheme = resources.GetString("mssqlParser.XmlScheme");
            // 
            // lp
            // 
            this.lp.SetLocalization(this.lp, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {}));
            // 
            // ShowScriptsStepControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.lp.SetLocalization(this, new GarteTo.DataModel.Localization.LocalizationBindCollection(this.lp, new GarteTo.DataModel.Localization.LocalizationBind[] {}));
            this.Name = "ShowScriptsStepControl";
            this.Size = new System.Drawing.Size(695, 580);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Stays null until RunSynchronize assigns it. The handlers that write to it are attached
        /// only there, after the assignment, so they never see null.
        /// </summary>
        private StringBuilder log;

        internal ShowScriptsStepControl()
        {
            InitializeComponent();
            // The handler is attached here rather than in InitializeComponent.
            saveScriptsButton.Click += new EventHandler(saveScriptsButton_Click);
        }

        internal override string HeaderTitle
        {
            // Language.GetString returns the first localization file's value for this section and
            // key, or the default "Synchronization scripts" when no file holds it.
            get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowScriptsStepControl", "HeaderTitle", "Synchronization scripts"); }
        }

        internal override string HeaderText
        {
            get { return Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowScriptsStepControl", "HeaderText", "On this step you can view script that should be executed to synchronizze database structures."); }
        }

        internal override bool NeedOperationDescription
        {
            get { return true; }
        }

        internal override string OperationDescription
        {
            get
            {
                return WizardControl.WizardContext.GetOperationDescription(true, true);
            }
        }

        private void saveScriptsButton_Click(object sender, EventArgs e)
        {
            SaveToFile();
        }

        private void dbSync_SkipSynchronizing(object sender, SkipSynchronizingEventArgs e)
        {
            // Allow-list filter: an object is synchronized only if its full name matches an entry
            // in the wizard's selected objects. If that list is empty, nothing is synchronized.
            var objects = WizardControl.WizardContext.SynchronizableObjects;
            // Defaults to skipping, so only a match turns synchronization on.
            e.NeedSynchronizing = false;
            // Stops at the first match. For example, with dbo.A and dbo.B selected, an event for
            // dbo.B sets true, while one for dbo.C leaves false.
            foreach (var item in objects)
            {
                // Either side can be null, because a created object has no old version and a
                // dropped one has no new version. Whichever is present supplies the name.
                DatabaseObject obj = e.NewObject ?? e.OldObject;
                string name = (item.Synchronizer.NewObject ?? item.Synchronizer.OldObject).FullName;
                // String == is an ordinal, case-sensitive comparison, so dbo.Orders does not match
                // DBO.Orders.
                if (obj.FullName == name)
                {
                    e.NeedSynchronizing = true;
                    break;
                }
            }
        }

        private void dbSync_DatabaseUpdating(object sender, DatabaseUpdatingEventArgs e)
        {
            // Timestamp lines before and after the run bracket the executed scripts in the log.
            log.AppendLine("-- " + DateTime.Now);
        }

        private void dbSync_DatabaseUpdated(object sender, EventArgs e)
        {
            log.AppendLine("-- " + DateTime.Now);
        }

        private void dbSync_ScriptExecuting(object sender, ScriptExecuteEventArgs e)
        {
            // Each statement is logged as it is sent, so after a failure the log shows how far the
            // run got.
            log.AppendLine(e.Text);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applies the localization bindings set in InitializeComponent, such as the save
            // button's text, after the base load has run.
            lp.Localize();
        }

        internal override void Activate()
        {
            // A fresh comparison runs on every activation, so the preview reflects the current
            // options and object selection.
            DatabaseSync dbSync = DatabaseSyncFactory.NewDatabaseSync();
            // Uses the options currently stored in the wizard context, so a change on an earlier
            // step shows up in the next preview.
            dbSync.Options = WizardControl.WizardContext.SyncOptions;
            dbSync.SkipSynchronizing += new EventHandler<SkipSynchronizingEventArgs>(dbSync_SkipSynchronizing);
            // Compares against the target database object held in the context, while
            // RunSynchronize updates through the target connection string.
            var dbSyncer = dbSync.Compare(WizardControl.WizardContext.SourceDatabase, WizardControl.WizardContext.TargetDatabase);
            StringBuilder sb = new StringBuilder();
            // Scripts are joined in the order the comparer returns them, one per line.
            foreach (var script in dbSyncer.Scripts)
            {
                // AppendLine adds a line break after every script, including the last one.
                sb.AppendLine(script.GetText());
            }
            scriptsText.Text = sb.ToString();
            // Clearing the lexer before reassigning it forces the editor to re-highlight the newly
            // set text.
            scriptsText.Lexer = null;
            // The parser assigned here is the one configured in InitializeComponent with error
            // checking, a completion list and text correction.
            scriptsText.Lexer = mssqlParser;
        }

        internal override bool ActivateNext()
        {
            // Nothing runs here. The wizard calls this delegate later with its own progress
            // reporter.
            WizardControl.WizardContext.UpdateDatabase = RunSynchronize;
            return true;
        }

        internal void RunSynchronize(IProgress updateProgress)
        {
            updateProgress.Start(false);
            // A new log is created per run. The event handlers append to whichever builder is
            // current.
            log = new StringBuilder();
            DatabaseSync dbSync = DatabaseSyncFactory.NewDatabaseSync();
            dbSync.Options = WizardControl.WizardContext.SyncOptions;
            // The same object filter as the preview is used, so the update matches what was shown.
            dbSync.SkipSynchronizing += new EventHandler<SkipSynchronizingEventArgs>(dbSync_SkipSynchronizing);
            // The lambda captures this run's updateProgress, so progress from this DatabaseSync
            // goes only to the reporter passed in.
            dbSync.Progress += (sender, e) =>
            {
                updateProgress.Progress(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowScriptsStepControl", "updateProgressText", "Synchronization is in progress. Please, wait."), e.Percent);
            };
            dbSync.ScriptExecuting += new EventHandler<ScriptExecuteEventArgs>(dbSync_ScriptExecuting);
            dbSync.DatabaseUpdated += new EventHandler<EventArgs>(dbSync_DatabaseUpdated);
            dbSync.DatabaseUpdating += new EventHandler<DatabaseUpdatingEventArgs>(dbSync_DatabaseUpdating);

            // Reports 0% before the first progress event arrives, so the display starts from an
            // empty bar.
            updateProgress.Progress(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowScriptsStepControl", "updateProgressText", "Synchronization is in progress. Please, wait."), 0);
            try
            {
                // Applies the source model to the database reached through the target connection
                // string. The step is marked Successful only if this call returns without an
                // exception.
                dbSync.UpdateDatabase(WizardControl.WizardContext.SourceDatabase, WizardControl.WizardContext.TargetConnectionString);
                // The status is written to the step at the context's CurrentStep index, which is
                // taken to be this step while the update runs.
                WizardControl.WizardContext.WizardStepCollection[WizardControl.WizardContext.CurrentStep].Status = StepStatus.Successful;
            }
            catch (Exception exc)
            {
                // The exception text follows the statements already logged, so the log shows the
                // last statement sent before the failure.
                log.AppendLine();
                log.AppendLine("-- EXCEPTION:");
                log.AppendLine(exc.ToString());
                // Exceptions are caught and shown here, not passed on; the step status records the
                // outcome.
                MessageBox.Show(exc.Message, Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                WizardControl.WizardContext.WizardStepCollection[WizardControl.WizardContext.CurrentStep].Status = StepStatus.Failure;
            }
            finally
            {
                // The log is published on both success and failure, including the exception text.
                WizardControl.WizardContext.SynchronizationLog = log.ToString();
            }
            // Reached after both success and a caught exception, so the progress display is always
            // closed once the update finishes.
            updateProgress.End();
        }

        private void SaveToFile()
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                // With the default texts, this gives "SQL files (*.sql)|*.sql|All files
                // (*.*)|*.*".
                sfd.Filter = String.Format("{0} (*.sql)|*.sql|{1} (*.*)|*.*", Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "sqlFiles", "SQL files"), Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "allFiles", "All files"));
                sfd.FilterIndex = 0;
                // When the dialog is cancelled, no file is written.
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    // Writes the text shown in the editor, which is the script from the last
                    // activation rather than a new comparison.
                    File.WriteAllText(sfd.FileName, scriptsText.Text);
                }
            }
        }
    }
}
