/*
 * Runs a comparison of the wizard's source and target databases and shows it as a grouped,
 * filterable grid of objects with checkboxes, a read-only SQL preview of the selected row's
 * scripts and four per-status counts. Activate rebuilds comparableObjects as one flat list: row 0
 * stands for the database itself, then each group row is followed by its member objects. Grid row
 * i, objectsBinding[i] and comparableObjects[i] are used as the same item, so grouping is done by
 * hiding rows rather than by nesting. Row visibility comes from group expansion together with each
 * object's FilterPassed. ActivateNext turns the Checked rows into the wizard's synchronization
 * list and adds the follow-up steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using GarteTo.DataModel.Localization;
using GarteTo.DataModel.UI.Windows.Forms.Properties;

namespace GarteTo.DataModel.UI.Windows.Forms
{
	internal sealed partial class ShowDifferencesStepControl : StepControlBase
	{
		/// <summary>
		/// One flag per object status; a true flag lets rows with that status pass the filter.
		/// InitContextMenuAndToolStrip starts all four as true, matching the toolbar buttons, which
		/// the designer creates already checked.
		/// </summary>
		private struct FilterSettings
		{
			internal bool Identical;
			internal bool Different;
			internal bool SourceOnly;
			internal bool TargetOnly;
		}

		/// <summary>
		/// Fixed width of the row header column, which holds the 9x9 expand/collapse icon drawn in
		/// objectsDataGridView_CellPainting.
		/// </summary>
		private const int rowHeadersWidth					= 35;

		private FilterSettings filterSettings;

		private List<Type> databaseObjectTypes	= new List<Type>();
		/// <summary>
		/// Connects comparableObjects to the grid; handlers read rows back through it by grid row
		/// index.
		/// </summary>
		private BindingSource objectsBinding	= new BindingSource();

		/// <summary>
		/// Flat row list in display order: the database row first, then each group followed by its
		/// objects. ExpandGroup and FindGroup depend on a group's objects coming right after it, up
		/// to the next group.
		/// </summary>
		private List<ComparableObject> comparableObjects = new List<ComparableObject>();


		internal ShowDifferencesStepControl()
		{
			InitializeComponent();
			// Mono's grid drops its generated columns when its handle is created, so the handle
			// is made before the columns are.
			CreateControl();
			// The data source is set before InitializeColumns, because that method looks up the
			// columns generated from the bound item properties by name.
			objectsBinding.DataSource			= comparableObjects;
			objectsDataGridView.DataSource		= objectsBinding;
			InitializeColumns();
			objectsDataGridView.CellPainting		+= new DataGridViewCellPaintingEventHandler(objectsDataGridView_CellPainting);
			objectsDataGridView.CellMouseClick		+= new DataGridViewCellMouseEventHandler(objectsDataGridView_CellMouseClick);
			objectsDataGridView.RowPrePaint			+= new DataGridViewRowPrePaintEventHandler(objectsDataGridView_RowPrePaint);
			objectsDataGridView.DoubleClick			+= new EventHandler(objectsDataGridView_DoubleClick);
			objectsDataGridView.SelectionChanged	+= new EventHandler(objectsDataGridView_SelectionChanged);
			objectsDataGridView.RowHeadersWidthChanged += new EventHandler(objectsDataGridView_RowHeadersWidthChanged);
			InitContextMenuAndToolStrip();
		}

		/// <summary>
		/// Both header strings come from the current language, with the given English text used
		/// when no translation is found.
		/// </summary>
		internal override string HeaderTitle
		{
			get
			{
				return Language.CurrentLanguage.GetString(
					"DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "HeaderTitle", "Databases comparison");
			}
		}

		internal override string HeaderText
		{
			get
			{
				return Language.CurrentLanguage.GetString(
					"DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "HeaderText", 
					"On this step you can see differencies between selected databases. You can also select object to be synchronized.");
			}
		}

		internal override bool NeedOperationDescription
		{
			get
			{
				return true;
			}
		}

		internal override string OperationDescription
		{
			get
			{
				return WizardControl.WizardContext.GetOperationDescription(true, true);
			}
		}

		/// <summary>
		/// Group rows get a light gray background; object rows keep the default colors.
		/// </summary>
		private void objectsDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				ComparableObject obj = (ComparableObject)objectsBinding[e.RowIndex];
				if (obj.IsGroup)
				{
					objectsDataGridView.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightGray;
				}
			}
		}

		/// <summary>
		/// Handles only left clicks on a row header (column -1) of a real row, where the
		/// expand/collapse icon is drawn.
		/// </summary>
		private void objectsDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.ColumnIndex == -1 && e.RowIndex != -1)
			{
				// The row is read through objectsBinding.Current, while ExpandGroup receives
				// e.RowIndex; both are expected to name the clicked row. Disabled groups are left
				// as they are, matching CellPainting, which draws no icon for them.
				ComparableObject comparableObject = (ComparableObject)objectsBinding.Current;
				if (comparableObject.IsGroup && comparableObject.Enabled)
				{
					comparableObject.IsExpanded = !comparableObject.IsExpanded;
					objectsDataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
					ExpandGroup(e.RowIndex, comparableObject.IsExpanded);
					objectsDataGridView.Refresh();
				}
			}
		}

		private void objectsDataGridView_DoubleClick(object sender, EventArgs e)
		{
			// Index > 0 leaves out row 0, the database row, so its Checked flag cannot be toggled
			// by a double-click. Together with the read-only row set in Activate, this keeps it
			// checked.
			DataGridViewRow selectedRow = objectsDataGridView.SelectedRows[0];
			if (selectedRow.Index > 0)
			{
				ComparableObject comparableObject = (ComparableObject)objectsBinding[selectedRow.Index];
				if (comparableObject.IsGroup)
				{
					if (comparableObject.Enabled)
					{
						// При двойном клике по группе раскрыть/скрыть
						comparableObject.IsExpanded = !comparableObject.IsExpanded;
						ExpandGroup(selectedRow.Index, comparableObject.IsExpanded);
					}
				}
				else
				{
					// При двойном клике по объекту, отметить/снять отметку
					comparableObject.Checked = !comparableObject.Checked;
					objectsDataGridView.InvalidateRow(selectedRow.Index);
				}
			}
		}

		private void objectsDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Перерисовка строк-группок
			if (e.ColumnIndex == -1 && e.RowIndex >= 0)
			{
				// Only background and border are painted, so the grid's own row header glyph is
				// replaced by the custom icon below, or by nothing.
				e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border);

				ComparableObject comparableObject = (ComparableObject)objectsBinding[e.RowIndex];
				if (comparableObject.IsGroup && comparableObject.Enabled)
				{
					// Centers the 9x9 icon in the header cell; for example, with a 35x22 cell the
					// icon starts 13 px from the left ((35-9)/2) and 6 px from the top ((22-9)/2,
					// integer division).
					Rectangle iconRectangle = 
						new Rectangle(
						e.CellBounds.Location.X + (e.CellBounds.Width - 9) / 2, e.CellBounds.Location.Y + (e.CellBounds.Height - 9) / 2,
						// 9 - ширина-высота "плюсика-минусика"
						9, 9);
					e.Graphics.DrawIcon(comparableObject.IsExpanded ? Resources.Expanded : Resources.Collapsed, iconRectangle);
				}

				// Marking the cell as handled stops the grid from painting over the custom
				// drawing.
				e.Handled = true;
				return;
			}

			// Перерисовка строк-группок
			if (e.ColumnIndex != objectsDataGridView.Columns["ObjectName"].Index && e.RowIndex >= 0)
			{
				// In every column except ObjectName, group rows are painted without content, so a
				// group shows only its name and no checkbox or status.
				ComparableObject comparableObject = (ComparableObject)objectsBinding[e.RowIndex];

				// 1) Перерисовка строк-группок
				if (comparableObject.IsGroup)
				{
					e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground);
					e.Handled = true;
				}

				// 2) Заголовок столбца, содержащего чекбоксы
				if (e.ColumnIndex == objectsDataGridView.Columns["Checked"].Index && e.RowIndex == 0)
				{
					// This blanks the checkbox of row 0, the database row, which is always checked
					// and cannot be edited.
					e.Paint(e.ClipBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.SelectionBackground);
					e.Handled = true;
				}
			}
		}

		private void objectsDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			// CurrentRow is null when the grid has no current cell, for example while it is empty;
			// nothing is updated then.
			int rowIndex = objectsDataGridView.CurrentRow != null ? objectsDataGridView.CurrentRow.Index : -1;

			if (rowIndex >= 0)
			{
				ComparableObject comparableObject = comparableObjects[rowIndex];

				// Показать итоговые скрипты
				if (comparableObject.IsGroup)
				{
					// Group rows have no scripts of their own, so the preview is cleared.
					scriptsText.Text = string.Empty;
				}
				else if (comparableObject.Synchronizer is MsSql.Synchronizers.Synchronizer)
				{
					// The Synchronizer test comes before the DatabaseSynchronizer test, so an
					// object matching both would show ScriptsText.
					scriptsText.Text = (comparableObject.Synchronizer as MsSql.Synchronizers.Synchronizer).ScriptsText;
				}
				else if (comparableObject.Synchronizer is MsSql.Synchronizers.DatabaseSynchronizer)
				{
					scriptsText.Text = (comparableObject.Synchronizer as MsSql.Synchronizers.DatabaseSynchronizer).DatabaseScriptsText;
				}
				else
				{
					scriptsText.Text = string.Empty;
				}

				// Перепровести
				scriptsText.Lexer = null;
				scriptsText.Lexer = mssqlParser;
			}
		}

		private void expandGroupMenuItem_Click(object sender, EventArgs e)
		{
			// FindGroup walks upward from the selected row, so these commands act on the group
			// that contains the selected row, or on the group row itself. They do nothing when row
			// 0 is selected.
			int groupIndex = FindGroup(objectsDataGridView.SelectedRows[0].Index);
			if (groupIndex != -1)
			{
				ExpandGroup(groupIndex, true);
			}
		}

		private void collapseGroupMenuItem_Click(object sender, EventArgs e)
		{
			int groupIndex = FindGroup(objectsDataGridView.SelectedRows[0].Index);
			if (groupIndex != -1)
			{
				ExpandGroup(groupIndex, false);
			}
		}

		private void collapseAllMenuItem_Click(object sender, EventArgs e)
		{
			ExpandAll(false);
		}

		private void expandAllMenuItem_Click(object sender, EventArgs e)
		{
			ExpandAll(true);
		}

		private void identicalFilterMenuItem_Click(object sender, EventArgs e)
		{
			// The same handler serves the menu item and the toolbar button. Both use CheckOnClick,
			// so Checked already holds the new state when Click fires. SetFilter then copies it to
			// the other control.
			filterSettings.Identical = sender is ToolStripMenuItem ? (sender as ToolStripMenuItem).Checked : (sender as ToolStripButton).Checked;
			SetFilter();
		}

		private void differentFilterMenuItem_Click(object sender, EventArgs e)
		{
			filterSettings.Different = sender is ToolStripMenuItem ? (sender as ToolStripMenuItem).Checked : (sender as ToolStripButton).Checked; 
			SetFilter();
		}

		private void sourceOnlyFilterMenuItem_Click(object sender, EventArgs e)
		{
			filterSettings.SourceOnly = sender is ToolStripMenuItem ? (sender as ToolStripMenuItem).Checked : (sender as ToolStripButton).Checked; 
			SetFilter();
		}

		private void targetOnlyFilterMenuItem_Click(object sender, EventArgs e)
		{
			filterSettings.TargetOnly = sender is ToolStripMenuItem ? (sender as ToolStripMenuItem).Checked : (sender as ToolStripButton).Checked;
			SetFilter();
		}

		private void objectsDataGridView_RowHeadersWidthChanged(object sender, EventArgs e)
		{
			// Forces the row header back to 35 px whenever its width changes, so the icon layout
			// stays fixed.
			objectsDataGridView.RowHeadersWidth = rowHeadersWidth;
		}

		private void InitializeColumns()
		{
			// Hides every generated column first; only the five configured below are shown again.
			foreach (DataGridViewColumn column in objectsDataGridView.Columns)
				column.Visible = false;

			objectsDataGridView.RowHeadersWidth = rowHeadersWidth;

			// Checked is the only editable column (readOnly false), 20 px wide, and is shown
			// first; display indexes 0 to 4 set the left-to-right order.
			CustomizeColumn(objectsDataGridView.Columns["Checked"], 
				string.Empty, 0, false, 20);
			CustomizeColumn(objectsDataGridView.Columns["ObjectName"], 
				Language.CurrentLanguage.GetString(
					"DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "ObjectName", "Name"), 
				1, true, 0);
			CustomizeColumn(objectsDataGridView.Columns["SchemaName"],
				Language.CurrentLanguage.GetString(
				"DataModel.UI.Windows.Forms.Common", "schema", "Schema"),
				2, true, 0);
			CustomizeColumn(objectsDataGridView.Columns["StatusImage"], 
				string.Empty, 3, true, 24);
			CustomizeColumn(objectsDataGridView.Columns["StatusText"],  
				Language.CurrentLanguage.GetString(
					"DataModel.UI.Windows.Forms.Common", "status", "Status"), 
				4, true, 0);
			// Turned off after the columns exist, so later rebinding (ResetBindings in Activate)
			// does not add the hidden property columns again.
			objectsDataGridView.AutoGenerateColumns = false;
		}

		private void CustomizeColumn(DataGridViewColumn column, string headerText, int displayIndex, bool readOnly, int width)
		{
			column.HeaderText = headerText;
			column.DisplayIndex = displayIndex;
			column.ReadOnly = readOnly;
			// A width of 0 means fill. ObjectName, SchemaName and StatusText share the leftover
			// width, while Checked and StatusImage get fixed 20 and 24 px.
			if (width != 0)
			{
				column.Width = width;
			}
			else
			{
				column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			column.Visible = true;
		}

		internal override void Activate()
		{
			// Runs the comparison again and rebuilds the list each time the step is shown, so
			// earlier checkbox and expansion choices are lost.
			LoadComparableObjects();
			// Passing false tells the binding that only the items changed, not the item
			// properties, so the grid reloads rows and keeps the customized columns.
			objectsBinding.ResetBindings(false);
			// Фиктивная ячейка в первой строке используется для выравнивания таблицы
			objectsDataGridView.Rows[0].ReadOnly = true;
		}

		private void LoadComparableObjects()
		{
			// Загружаем объекты для сравнения
			DatabaseSync databaseSync = DatabaseSyncFactory.NewDatabaseSync();
			// The comparison uses the sync options chosen earlier in the wizard and compares
			// SourceDatabase with TargetDatabase.
			databaseSync.Options = WizardControl.WizardContext.SyncOptions;
			MsSql.Synchronizers.DatabaseSynchronizer dbSynchronizer = databaseSync.Compare(
				WizardControl.WizardContext.SourceDatabase, WizardControl.WizardContext.TargetDatabase);

			// Clearing first keeps a repeated Activate from adding rows twice.
			comparableObjects.Clear();
			// The database row is added before any group, so it is always row 0; Activate,
			// SetFilter, ExpandAll and FindGroup all treat index 0 as this row.
			AddDatabaseScripts(dbSynchronizer);
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "tables", "Tables"),
				dbSynchronizer, typeof(MsSql.Table));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "userDefinedTypes", "User Defined Types"), 
				dbSynchronizer, typeof(MsSql.UserDefinedType), typeof(MsSql.CLRType));
			// Roles and users are listed only when principals are to be synchronized; otherwise
			// their synchronizers get no row.
			if (WizardControl.WizardContext.SyncOptions.SynchronizePrincipals)
			{
				AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "roles", "Roles"), 
					dbSynchronizer, typeof(MsSql.Role));
				AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "users", "Users"), 
					dbSynchronizer, typeof(MsSql.User));
			}
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "schemas", "Schemas"), 
				dbSynchronizer, typeof(MsSql.Schema));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common","triggers", "Triggers"), 
				dbSynchronizer, typeof(MsSql.Trigger));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "assemblies", "Assemblies"), 
				dbSynchronizer, typeof(MsSql.Assembly));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "constraints", "Constraints"), 
				dbSynchronizer, typeof(MsSql.Constraint), typeof(MsSql.Default), typeof(MsSql.Rule));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "xmlSchemaCollections", "XML schema collections"), 
				dbSynchronizer, typeof(MsSql.XmlSchemaCollection));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "synonyms", "Synonyms"), 
				dbSynchronizer, typeof(MsSql.Synonym));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "functions", "Functions"), 
				dbSynchronizer, 
				typeof(MsSql.CLRFunctionBase), typeof(MsSql.TableValuedFunction), typeof(MsSql.ScalarFunction));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "storedProcedures", "Stored procedures"), 
				dbSynchronizer, typeof(MsSql.StoredProcedure));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "views", "Views"), 
				dbSynchronizer, typeof(MsSql.View));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "indexes", "Indexes"), 
				dbSynchronizer, typeof(MsSql.Index));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "xmlIndexes", "XML indexes"), 
				dbSynchronizer, typeof(MsSql.XmlIndex));
			AddGroup(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "ddlTriggers", "DDL triggers"),
				dbSynchronizer, typeof(MsSql.DdlTrigger));

			// статистика
			ComputeStatistic();
		}

		/// <summary>
		/// Counts only non-group rows by status. The database row has status None and falls into
		/// the default branch, so it is not counted.
		/// </summary>
		private void ComputeStatistic()
		{
			int identicalCount = 0, differentCount = 0, sourceOnlyCount = 0, targetOnlyCount = 0;
			foreach (ComparableObject comparableObject in comparableObjects)
			{
				// Group rows keep the default Identical status but are not objects.
				if (comparableObject.IsGroup)
					continue;
				switch (comparableObject.ObjectStatus)
				{
					case ObjectStatus.Different:
						differentCount++;
						break;
					case ObjectStatus.Identical:
						identicalCount++;
						break;
					case ObjectStatus.SourceOnly:
						sourceOnlyCount++;
						break;
					case ObjectStatus.TargetOnly:
						targetOnlyCount++;
						break;
					default:
						break;
				}
			}
			// Each label reads as "<caption>: <count>.", for example "Different objects: 3.".
			differentLabel.Text = string.Format("{0}: {1}.", Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "differrentObjects", "Different objects"), differentCount);
			identicalLabel.Text = string.Format("{0}: {1}.", Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "identicalObjects", "Identical objects"), identicalCount);
			targetOnlyLabel.Text = string.Format("{0}: {1}.", Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "targetOnlyObjects", "Objects to be removed"), targetOnlyCount);
			sourceOnlyLabel.Text = string.Format("{0}: {1}.", Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "sourceOnlyObjects", "New objects"), sourceOnlyCount);
		}

		/// <summary>
		/// Rebuilds the wizard's SynchronizableObjects from the checked, non-group rows and decides
		/// which steps follow. It always returns true, so moving on is never blocked here.
		/// </summary>
		internal override bool ActivateNext()
		{
			// Формируем массив выбранных объектов
			List<SynchronizableObject> synchronizableObjects = WizardControl.WizardContext.SynchronizableObjects;
			synchronizableObjects.Clear();
			bool scriptsExists = false;
			bool identical = true;
			foreach (ComparableObject comparableObject in comparableObjects)
			{
				// Unchecked rows and group rows add nothing to the synchronization list.
				if (!comparableObject.Checked || comparableObject.IsGroup)
				{
					continue;
				}

				// The database row adds no SynchronizableObject; it counts only when its
				// database-level script text is not empty.
				if (comparableObject.Synchronizer is MsSql.Synchronizers.DatabaseSynchronizer)
				{
					if (((MsSql.Synchronizers.DatabaseSynchronizer)comparableObject.Synchronizer).DatabaseScriptsText.Length > 0)
					{
						identical = false;
						scriptsExists = true;
					}
				}
				else
				{
					// Each checked object row is added and counts as a script, but it makes the
					// result non-identical only when its status is not Identical.
					synchronizableObjects.Add(new SynchronizableObject(comparableObject.ObjectName, comparableObject.SchemaName, (MsSql.Synchronizers.Synchronizer)comparableObject.Synchronizer));
					scriptsExists = true;
					if (comparableObject.ObjectStatus != ObjectStatus.Identical)
					{
						identical = false;
					}
				}
			}

			// Удаляем шаги после текущего
			WizardControl.WizardContext.RemoveWizardStepsAfterCurrentStep();

			// Добавляем шаги "Синхронизировать базу данных" и "Просмотр журнала обновлений"
			if (scriptsExists && !identical)
			{
				// A Compare action only previews scripts; any other action also gets a target
				// update step and an update log step, requested in that order.
				if (WizardControl.WizardContext.Action == WizardAction.Compare)
				{
					WizardControl.WizardContext.InsertWizardStepBeforeFinish(
						new WizardStep(new ShowScriptsStepControl()));
				}
				else
				{
					WizardControl.WizardContext.InsertWizardStepBeforeFinish(
						new WizardStep(new ShowScriptsStepControl()));
					WizardControl.WizardContext.InsertWizardStepBeforeFinish(
						new WizardStep(new ProgressStepControl(ProgressKind.UpdateTarget)));
					WizardControl.WizardContext.InsertWizardStepBeforeFinish(
						new WizardStep(new UpdateLogStepControl()));
				}
			}

			return true;
		}

		private void AddDatabaseScripts(MsSql.Synchronizers.DatabaseSynchronizer dbSynchronizer)
		{
			ComparableObject databaseObj = new ComparableObject();
			databaseObj.ObjectName					= Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.Common", "database", "Database");
			// Status None keeps this row out of the statistics, and the filter switch in SetFilter
			// does not touch it.
			databaseObj.ObjectStatus				= ObjectStatus.None;
			// The database row starts checked, and the grid gives no way to uncheck it.
			databaseObj.Checked						= true;
			databaseObj.IsGroup						= false;
			databaseObj.Synchronizer				= dbSynchronizer;
			comparableObjects.Add(databaseObj);
		}

		/// <summary>
		/// Adds a group row, then one row for each synchronizer whose object derives from one of
		/// groupTypes. The group name gets a count suffix, or the group row is removed again when
		/// nothing matched.
		/// </summary>
		private void AddGroup(string groupName, MsSql.Synchronizers.DatabaseSynchronizer dbSynchronizer, params Type[] groupTypes)
		{
			// Заполняем параметры группы и добавляем ее
			ComparableObject groupObj				= new ComparableObject(groupName);
			foreach (Type type in groupTypes)
			{
				groupObj.GroupTypes.Add(type);
			}
			// The group row is added before its objects so that they follow it directly in the
			// list.
			comparableObjects.Add(groupObj);

			int count = 0;
			// Для каждого объекта базы данных
			foreach (MsSql.Synchronizers.Synchronizer synchronizer in dbSynchronizer.Synchronizers)
			{
				// NewObject is used when present; otherwise OldObject, for example for an object
				// that exists only on one side.
				MsSql.DatabaseObject dbObj = synchronizer.NewObject ?? synchronizer.OldObject;
				
				// Если объект принадлежит разрешенным группам
				foreach (Type type in groupObj.GroupTypes)
				{
					// The break after the first matching type adds an object at most once per
					// group, even if it derives from several of the listed types.
					if (TypeUtils.IsDerived(dbObj.GetType(), type))
					{
						// Создаем структуру для сравнения объектов
						ComparableObject comparableObj		= new ComparableObject();
						comparableObj.ObjectName			= dbObj.Name;
						// SchemaName is set only for schema-scoped objects; for the others it
						// keeps its default value.
						if (dbObj is MsSql.ISchemaObject)
						{
							comparableObj.SchemaName		= ((MsSql.ISchemaObject)dbObj).Schema.Name;
						}
						comparableObj.ObjectStatus			= GetObjectStatus(synchronizer.State, synchronizer.Action);
						// Every object starts checked.
						comparableObj.Checked				= true;
						comparableObj.IsGroup				= false;
						comparableObj.Synchronizer			= synchronizer;
						comparableObjects.Add(comparableObj);

						count ++;
						break;
					}
				}
			}

			// Если нет объектов - удаляем группу
			if (count > 0)
			{
				// For example, five matched tables turn "Tables" into "Tables (5 objects)".
				groupObj.ObjectName						+= string.Format(" ({0} {1})", count, Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "ofObjects", "objects"));
			}
			else
			{
				comparableObjects.Remove(groupObj);
			}
		}

		/// <summary>
		/// Maps a synchronizer's state and action to one of four statuses, in a fixed order of
		/// precedence. Different wins first: any Drop or CreateAndDrop action counts as Different
		/// whatever the state, so state NextOnly with action CreateAndDrop gives Different. Then
		/// NextOnly or Create gives SourceOnly, then PreviousOnly or DropOnly gives TargetOnly, and
		/// anything else gives Identical.
		/// </summary>
		private ObjectStatus GetObjectStatus(MsSql.Synchronizers.SynchronizerState state, MsSql.Synchronizers.SynchronizerAction action)
		{
			ObjectStatus objectStatus;

			if (state == MsSql.Synchronizers.SynchronizerState.Different ||
				state == MsSql.Synchronizers.SynchronizerState.DifferentRecreate ||
				action == MsSql.Synchronizers.SynchronizerAction.CreateAndDrop ||
				action == MsSql.Synchronizers.SynchronizerAction.Drop)
			{
				objectStatus = ObjectStatus.Different;
			}
			else if (state == MsSql.Synchronizers.SynchronizerState.NextOnly ||
					action == MsSql.Synchronizers.SynchronizerAction.Create)
			{
				objectStatus = ObjectStatus.SourceOnly;
			}
			else if (state == MsSql.Synchronizers.SynchronizerState.PreviousOnly ||
					action == MsSql.Synchronizers.SynchronizerAction.DropOnly)
			{
				objectStatus = ObjectStatus.TargetOnly;
			}
			else
			{
				objectStatus = ObjectStatus.Identical;
			}

			return objectStatus;
		}

		private void InitContextMenuAndToolStrip()
		{
			// 1) expand/collapse menu items
			ToolStripMenuItem collapseAllMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "collapseAll", "Collapse all"));
			collapseAllMenuItem.Click += new EventHandler(collapseAllMenuItem_Click);
			this.gridContextMenu.Items.Add(collapseAllMenuItem);
			// 
			ToolStripMenuItem expandAllMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "expandAll", "Expand all"));
			expandAllMenuItem.Click += new EventHandler(expandAllMenuItem_Click);
			this.gridContextMenu.Items.Add(expandAllMenuItem);
			// 
			ToolStripMenuItem collapseGroupMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "collapseGroup", "Collapse group"));
			collapseGroupMenuItem.Click += new EventHandler(collapseGroupMenuItem_Click);
			this.gridContextMenu.Items.Add(collapseGroupMenuItem);
			// 
			ToolStripMenuItem expandGroupMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "expandGroup", "Expand group"));
			expandGroupMenuItem.Click += new EventHandler(expandGroupMenuItem_Click);
			this.gridContextMenu.Items.Add(expandGroupMenuItem);
			// 
			this.gridContextMenu.Items.Add(new ToolStripSeparator());
			// 2) filter
			ToolStripMenuItem filterMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "filter", "Filter"));
			// The names "filter", "identicalObjects", "differrentObjects", "sourceOnlyObjects" and
			// "targetOnlyObjects" are the keys SetFilter uses to find these items, so they must
			// match exactly, spelling included.
			filterMenuItem.Name = "filter";
			this.gridContextMenu.Items.Add(filterMenuItem);
			
			// 2.1) "Identical objects"
			ToolStripMenuItem identicalMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "identicalObjects", "Identical objects"));
			identicalMenuItem.CheckOnClick = true;
			// Each setting starts true before its item's Checked is set from it, so the menu, the
			// toolbar and filterSettings begin in agreement.
			filterSettings.Identical = true;
			identicalMenuItem.Checked = filterSettings.Identical;
			identicalMenuItem.Image = Resources.Identical;
			identicalMenuItem.Click += new EventHandler(identicalFilterMenuItem_Click);
			identicalMenuItem.Name = "identicalObjects";
			filterMenuItem.DropDownItems.Add(identicalMenuItem);
			this.identicalToolStripButton.ToolTipText = identicalMenuItem.Text;
			// 2.2) "Different objects"
			ToolStripMenuItem differentMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "differrentObjects", "Different objects"));
			differentMenuItem.CheckOnClick = true;
			filterSettings.Different = true;
			differentMenuItem.Checked = filterSettings.Different;
			differentMenuItem.Image = Resources.Different;
			differentMenuItem.Click += new EventHandler(differentFilterMenuItem_Click);
			differentMenuItem.Name = "differrentObjects";
			filterMenuItem.DropDownItems.Add(differentMenuItem);
			this.differentToolStripButton.ToolTipText = differentMenuItem.Text;
			// 2.3) "Objects to be created"
			ToolStripMenuItem newObjectsMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "sourceOnlyObjects", "New objects"));
			newObjectsMenuItem.CheckOnClick = true;
			filterSettings.SourceOnly = true;
			newObjectsMenuItem.Checked = filterSettings.SourceOnly;
			newObjectsMenuItem.Image = Resources.SourceOnly;
			newObjectsMenuItem.Click += new EventHandler(sourceOnlyFilterMenuItem_Click);
			newObjectsMenuItem.Name = "sourceOnlyObjects";
			filterMenuItem.DropDownItems.Add(newObjectsMenuItem);
			this.newToolStripButton.ToolTipText = newObjectsMenuItem.Text;
			// 2.4) "Objects to be deleted"
			ToolStripMenuItem objectsToBeDeletedMenuItem = new ToolStripMenuItem(Language.CurrentLanguage.GetString("DataModel.UI.Windows.Forms.ShowDifferencesStepControl", "targetOnlyObjects", "Objects to be removed"));
			objectsToBeDeletedMenuItem.CheckOnClick = true;
			filterSettings.TargetOnly = true;
			objectsToBeDeletedMenuItem.Checked = filterSettings.TargetOnly;
			objectsToBeDeletedMenuItem.Image = Resources.TargetOnly;
			objectsToBeDeletedMenuItem.Click += new EventHandler(targetOnlyFilterMenuItem_Click);
			objectsToBeDeletedMenuItem.Name = "targetOnlyObjects";
			filterMenuItem.DropDownItems.Add(objectsToBeDeletedMenuItem);
			this.deleteToolStripButton.Text = objectsToBeDeletedMenuItem.Text;
			// 
			this.identicalToolStripButton.Click += new EventHandler(identicalFilterMenuItem_Click);
			this.differentToolStripButton.Click += new EventHandler(differentFilterMenuItem_Click);
			this.newToolStripButton.Click += new EventHandler(sourceOnlyFilterMenuItem_Click);
			this.deleteToolStripButton.Click += new EventHandler(targetOnlyFilterMenuItem_Click);
		}

		/// <summary>
		/// Раскрывает/скрывает все строчки
		/// </summary>
		private void ExpandAll(bool expand)
		{
			// The current cell is moved to row 0, which is never hidden, because a bound grid
			// refuses to hide the row at the currency position.
			objectsDataGridView.CurrentCell = objectsDataGridView.Rows[0].Cells[0];
			objectsDataGridView.SuspendLayout();
			// Starts at 1 to skip the database row. Group rows stay visible; only their IsExpanded
			// flag changes. Object rows are shown only if expanding and the row passes the filter.
			for (int i = 1; i < objectsDataGridView.Rows.Count; i ++)
			{
				ComparableObject comparableObject = (ComparableObject)objectsBinding[i];
				if (comparableObject.IsGroup)
				{
					comparableObject.IsExpanded = expand;
				}
				else
				{
					objectsDataGridView.Rows[i].Visible = expand && comparableObject.FilterPassed;
				}
			}
			objectsDataGridView.ResumeLayout();
		}

		/// <summary>
		/// Раскрывает/скрывает строчки группы
		/// </summary>
		/// <param name="rowIndex">Индекс строки для расширения</param>
		/// <param name="expand">Расширить/сворачить</param>
		private void ExpandGroup(int rowIndex, bool expand)
		{
			// The current cell moves to the group row, which this loop never hides, so none of the
			// hidden rows holds the current position.
			objectsDataGridView.CurrentCell = objectsDataGridView.Rows[rowIndex].Cells[0];
			objectsDataGridView.SuspendLayout();
			((ComparableObject)objectsBinding[rowIndex]).IsExpanded = expand;
			// Stops at the next group row or at the end. For example, with groups at rows 1 and 5,
			// expanding row 1 affects rows 2 to 4 only.
			for (int i = rowIndex + 1; i < objectsBinding.Count; i ++)
			{
				ComparableObject comparableObject = (ComparableObject)objectsBinding[i];
				if (comparableObject.IsGroup)
				{
					break;
				}
				objectsDataGridView.Rows[i].Visible = expand && comparableObject.FilterPassed;
			}
			objectsDataGridView.ResumeLayout();
		}

		/// <summary>
		/// Ищет ближайшую строку-группу от строки rowIndex в сторону 0
		/// </summary>
		/// <param name="rowIndex">Индекс строки</param>
		/// <returns>Индекс строки с группой</returns>
		private int FindGroup(int rowIndex)
		{
			// Checks rowIndex itself first, so a group row returns its own index. The loop stops
			// before 0, so row 0 gives -1; a row under a group at index 1, such as row 3, gives 1.
			for (int i = rowIndex; i > 0; i --)
			{
				if (comparableObjects[i].IsGroup)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Sets every object's FilterPassed from filterSettings, hides rows that fail the filter or
		/// sit in a collapsed group, and disables groups with no passing object. It then copies
		/// filterSettings to both the toolbar buttons and the menu items.
		/// </summary>
		private void SetFilter()
		{
			// Same reason as in ExpandAll: row 0 is never hidden, so it can hold the current
			// position.
			objectsDataGridView.CurrentCell = objectsDataGridView.Rows[0].Cells[0];
			objectsDataGridView.SuspendLayout();

			// Перебираем все объекты
			bool groupIsVisible = true;
			// prevComparableObject tracks the latest row with FilterPassed true. If it is still a
			// group when the next group starts, no object in that group passed; this relies on
			// group rows reporting FilterPassed as true.
			ComparableObject prevComparableObject = null;
			ComparableObject lastGroupObject = null;
			for (int i = 1; i < objectsDataGridView.Rows.Count; i ++)
			{
				ComparableObject comparableObject = (ComparableObject)objectsBinding[i];
				if (!comparableObject.IsGroup)
				{
					// Выносим решение на отображения строки и устанавливаем признак "является ли данный объект отображаемым"
					switch(comparableObject.ObjectStatus)
					{
						case ObjectStatus.Different:
							comparableObject.FilterPassed = filterSettings.Different;
							break;
						case ObjectStatus.Identical:
							comparableObject.FilterPassed = filterSettings.Identical;
							break;
						case ObjectStatus.SourceOnly:
							comparableObject.FilterPassed = filterSettings.SourceOnly;
							break;
						case ObjectStatus.TargetOnly:
							comparableObject.FilterPassed = filterSettings.TargetOnly;
							break;
						default:
							break;
					}
					// A row is shown only when it passes the filter and its group is expanded.
					objectsDataGridView.Rows[i].Visible = comparableObject.FilterPassed && groupIsVisible;
				}
				else
				{
					// Устанавливаем видимость объектов в зависимости от состояния группы ("раскрыты"/"не раскрыты")
					lastGroupObject = comparableObject;
					groupIsVisible = comparableObject.IsExpanded;
					// Each group is enabled at first and may be disabled once the rows after it
					// have been checked.
					comparableObject.Enabled = true;
					// Если в предыдущей группе не было отображаемых объектов - блокируем предыдущую группу
					if (prevComparableObject != null && prevComparableObject.IsGroup)
					{
						prevComparableObject.Enabled = false;
					}
				}
				// Отвязка от предыдущей группы
				if (comparableObject.FilterPassed)
				{
					prevComparableObject = comparableObject;
				}
			}
			// Если не установили Enabled == false по причине "последняя группа"
			// и последняя группа является пустой - блокируем последнюю группу
			if (lastGroupObject != null)
			{
				// The last group has no following group to test it, so it is handled here: if the
				// latest passing row is the group itself, none of its objects passed and it is
				// disabled.
				if (lastGroupObject != prevComparableObject)
				{
					lastGroupObject.Enabled = true;
				}
				else
				{
					lastGroupObject.Enabled = false;
				}
			}

			objectsDataGridView.ResumeLayout();
			objectsDataGridView.Refresh();

			// The flags are written back to both controls, so the toolbar button and the menu item
			// stay in step whichever one was clicked.
			identicalToolStripButton.Checked = filterSettings.Identical;
			differentToolStripButton.Checked = filterSettings.Different;
			newToolStripButton.Checked = filterSettings.SourceOnly;
			deleteToolStripButton.Checked = filterSettings.TargetOnly;

			// These lookups depend on the item names set in InitContextMenuAndToolStrip; a
			// mismatch leaves the cast with null, and setting Checked then throws.
			ToolStripMenuItem filterMenuItem = (ToolStripMenuItem)this.gridContextMenu.Items["filter"];
			ToolStripItemCollection dropDownItems = filterMenuItem.DropDownItems;
			((ToolStripMenuItem)dropDownItems["identicalObjects"]).Checked = filterSettings.Identical;
			((ToolStripMenuItem)dropDownItems["differrentObjects"]).Checked = filterSettings.Different;
			((ToolStripMenuItem)dropDownItems["sourceOnlyObjects"]).Checked = filterSettings.SourceOnly;
			((ToolStripMenuItem)dropDownItems["targetOnlyObjects"]).Checked = filterSettings.TargetOnly;
		}
	}
}
