/*
 * Drives the table editor dialog. It fills a TableEditor view and an embedded MetaColumnEditor
 * from a MetaTable, and lets the user edit the name, schema and columns or switch to another
 * unmapped table of the container. The constructors chain down to the parameterless one, which
 * builds and wires the view; the two-argument one then snapshots the table as originalTable before
 * any edit. On OK, UpdateSettingsFromGui copies the view into the table, and a change set against
 * the snapshot decides UseDefaultMapping. A name and schema uniqueness check then decides whether
 * the dialog closes with OK.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

#endregion

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// The controller for the table editor.
	/// </summary>
	public class TableEditorController
	{
		private readonly TableEditor view;

		private readonly MetaColumnEditorController metaColumnEditorController;

		/// <summary>
		/// The table being edited; the table selector can replace it with another table from the
		/// container.
		/// </summary>
		private MetaTable table;

		/// <summary>
		/// Clone taken when the dialog opens, so later comparisons see the state before any edit
		/// even though the table itself is edited in place.
		/// </summary>
		private readonly MetaTable originalTable;

		private readonly MetadataContainer container;

		/// <summary>
		/// True when the selected table's FullName differs from the snapshot's, i.e. the user
		/// picked a different existing table.
		/// </summary>
		private bool isTableChanged;

		private readonly string typeName;

		public TableEditorController()
		{
			view = new TableEditor();
			metaColumnEditorController = new MetaColumnEditorController();
			Initialize();
		}

		public TableEditorController(MetaTable table, MetadataContainer container)
			: this()
		{
			if (table == null)
			{
				this.table = CreateEmptyTable();
			}
			else
			{
				this.table = table;
			}
			this.container = container;
			this.metaColumnEditorController.Container = container;
			// The snapshot must be taken before the view binds the columns, since the grid edits
			// the same MetaColumn objects.
			this.originalTable = MetadataWorker.CloneMetaTable(this.table, container);
			// The selector offers only tables the container reports as unmapped, plus the edited
			// table itself, which may already be mapped.
			foreach (MetaTable tmpTable in container.Tables)
			{
				if (!MetadataWorker.IsMapped(tmpTable, container))
				{
					this.View.AvailableTables.Items.Add(tmpTable);
				}
			}
			if (!this.View.AvailableTables.Items.Contains(this.table))
			{
				this.View.AvailableTables.Items.Add(this.table);
			}

			view.AvailableTables.SelectedItem = this.table;
			view.AvailableTables.DisplayMember = "FullName";

			this.UpdateGuiFromSettings();

			// Focus the last row.
			if (this.MetaColumnEditorController.View.GridViewColumn.SelectedRows.Count == 0)
			{
				var mt = this.MetaColumnEditorController.View.GridViewColumn.RowCount;
				if (mt > 0)
				{
					var lastRowIndex = mt - 1;
					this.MetaColumnEditorController.View.GridViewColumn.Rows[lastRowIndex].Selected = true;
					var lastCell = this.MetaColumnEditorController.View.GridViewColumn.Rows[lastRowIndex].Cells[0];
					this.MetaColumnEditorController.View.GridViewColumn.CurrentCell = lastCell;
					this.MetaColumnEditorController.View.GridViewColumn.FirstDisplayedCell = lastCell;
					this.MetaColumnEditorController.View.GridViewColumn.BeginEdit(true);
					this.MetaColumnEditorController.View.GridViewColumn.EndEdit();
				}
			}

			if (this.MetaColumnEditorController.View.GridViewColumn.SelectedRows.Count != 0)
			{
				var row = this.MetaColumnEditorController.View.GridViewColumn.SelectedRows[0];
				var data = row.DataBoundItem as MetaColumn;
				if (data != null)
				{
					var sqlType = data.SqlType;
					// Any SQL type containing "(max)", e.g. "nvarchar(max)", disables precision
					// and scale for the selected column; other types enable them.
					if (!string.IsNullOrEmpty(sqlType) && sqlType.Contains("(max)"))
					{
						this.MetaColumnEditorController.EnablePrecisionAndScale(false);
						return;
					}

					this.MetaColumnEditorController.EnablePrecisionAndScale(true);
				}
			}
		}

		public TableEditorController(MetaTable table, MetadataContainer container, bool createNewTable)
			: this(table, container)
		{
			//// if create new table - it is empty, so all its functionality should be disabled:
			view.AvailableTables.Enabled = createNewTable;
			view.TextBoxTableName.Enabled = view.TextBoxSchemaName.Enabled = !createNewTable;
			this.MetaColumnEditorController.Enabled = !createNewTable;
			// The new-table flag sets UseDefaultMapping to true; CheckForDefaultMappingChanged
			// keeps that value only if the edits produce no changes.
			this.table.UseDefaultMapping = createNewTable;
		}

		public TableEditorController(MetaTable table, MetadataContainer container, bool createNewTable, ReadOnlyCollection<Exception> errors, string typeName) : this(table, container, createNewTable)
		{
			// typeName must be set before DisplayErrors, which hands it to the error list
			// controller.
			this.typeName = typeName;
			this.DisplayErrors(errors);
		}

		public TableEditor View
		{
			get
			{
				return view;
			}
		}

		public MetaTable Table
		{
			get
			{
				return table;
			}
			set
			{
				table = value;
			}
		}

		public MetaColumn SelectedColumn
		{
			get
			{
				return metaColumnEditorController.SelectedColumn;
			}
			// A null value is ignored. A column with an empty SqlType leaves precision and scale
			// enabled or disabled as they were.
			set
			{
				if (value != null)
				{
					metaColumnEditorController.SelectedColumn = value;
					var sqlType = value.SqlType;
					if (!string.IsNullOrEmpty(sqlType))
					{
						if (sqlType.Contains("(max)"))
						{
							this.metaColumnEditorController.EnablePrecisionAndScale(false);
						}
						else
						{
							this.metaColumnEditorController.EnablePrecisionAndScale(true);
						}
					}
				}
			}
		}

		public MetaColumnEditorController MetaColumnEditorController
		{
			get
			{
				return metaColumnEditorController;
			}
		}

		private void Initialize()
		{
			view.ButtonClose.Click += new EventHandler(buttonClose_Click);
			view.ButtonOK.Click += new EventHandler(buttonOK_Click);

			view.KeyUp += new KeyEventHandler(TableEditor_KeyUp);
			view.AvailableTables.SelectedIndexChanged += new EventHandler(AvailableTables_SelectedIndexChanged);

			// The column editor starts unbound; the two-argument constructor supplies the
			// container and UpdateGuiFromSettings supplies the columns.
			metaColumnEditorController.Columns = null;
			metaColumnEditorController.Container = null;

			MetaColumnEditor metaColumnEditor = metaColumnEditorController.View;
			// Anchored on all sides at (0, 75), so the column grid sits below the name fields and
			// resizes with the dialog.
			metaColumnEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			metaColumnEditor.Location = new Point(0, 75);
			metaColumnEditor.Size = new Size(482, 309);
			metaColumnEditor.TabIndex = 2;
			metaColumnEditor.Table = null;
			view.Controls.Add(metaColumnEditor);

		}

		private void AvailableTables_SelectedIndexChanged(object sender, EventArgs e)
		{
			MetaTable tmpTable = view.AvailableTables.SelectedItem as MetaTable;
			if (tmpTable != null)
			{
				this.table = tmpTable;
				// Picking the snapshot's table again, matched by FullName, clears the changed
				// flag, so IsTableNameValid runs its duplicate check again.
				if (string.Equals(tmpTable.FullName, this.originalTable.FullName))
				{
					this.isTableChanged = false;
				}
				else
				{
					this.isTableChanged = true;
				}
			}
			UpdateGuiFromSettings();
		}

		private MetaTable CreateEmptyTable()
		{
			// Placeholder used when no table is supplied: a table named "NewTable" with a single
			// "ID" column of SQL type "Integer".
			MetaTable table = new MetaTable("NewTable");

			table.Columns.Add(new MetaColumn("ID", "Integer", false, 0, 0, table, true, true, false, 4, "Primary Key column"));
			return table;
		}

		/// <summary>
		/// Project the data from metadata table object to the gui.
		/// </summary>
		internal void UpdateGuiFromSettings()
		{
			// A table whose Columns is null leaves the editor showing the previous column list.
			if (table.Columns != null)
			{
				metaColumnEditorController.Columns = table.Columns;
			}

			metaColumnEditorController.View.Table = this.table;
			view.TextBoxTableName.Text = this.table.Name;
			view.TextBoxSchemaName.Text = this.table.SchemaName;
		}

		/// <summary>
		/// Update the gui data back to the metadata table object.
		/// </summary>
		internal void UpdateSettingsFromGui()
		{
			this.table.Name = view.TextBoxTableName.Text;
			this.table.SchemaName = view.TextBoxSchemaName.Text;
			// Column settings go back first, so UpdateColumnConverters compares the final SQL
			// types with the snapshot.
			metaColumnEditorController.UpdateMinorColumnSettings();
			this.UpdateColumnConverters();

			MetadataWorker.SetNameForTable(this.table, view.TextBoxTableName.Text);
		}

		/// <summary>
		/// Clears the converter of every column whose sql type is different from the original table sql type.
		/// </summary>
		internal void UpdateColumnConverters()
		{
			if (this.originalTable == null || this.table == null)
			{
				return;
			}

			foreach (MetaColumn column in this.table.Columns)
			{
				if (column != null)
				{
					// Columns are matched to the snapshot by name, so renamed or newly added
					// columns find no original and keep their converter. The comparison ignores
					// case, so "int" against "INT" keeps the converter.
					var origColumn = MetadataWorker.FindColumnByName(this.originalTable, column.Name);
					if (origColumn != null && !string.Equals(column.SqlType, origColumn.SqlType, StringComparison.InvariantCultureIgnoreCase))
					{
						column.Converter = null;
					}
				}
			}
		}

		internal void buttonClose_Click(object sender, EventArgs e)
		{
			view.DialogResult = DialogResult.Cancel;
			view.Close();
		}

		internal void buttonOK_Click(object sender, EventArgs e)
		{
			this.UpdateSettingsFromGui();

			// An empty name shows a message and leaves the dialog open; the edits already written
			// to the table stay in place.
			if (string.IsNullOrEmpty(this.table.Name))
			{
				MessageBox.Show("Please enter a valid name for this table");
			}
			else
			{
				var changeSetWorker = new ChangeSetWorker();
				// The change set is built and UseDefaultMapping is updated before the name check,
				// so the flag changes even when a duplicate name keeps the dialog open.
				var entry = changeSetWorker.Create(this.originalTable, this.table);
				this.CheckForDefaultMappingChanged(entry);

				if (!this.IsTableNameValid(this.table))
				{
					MessageBox.Show("Table with that name already exists. Please enter another one.", "Duplicated table name", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					view.DialogResult = DialogResult.OK;
					view.Close();
				}
			}
		}

		private void CheckForDefaultMappingChanged(ChangeSetEntry entry)
		{
			// With no changes at all the flag keeps its value. Any change sets it to false, unless
			// exactly one direct change is present and its attribute key casts to 166.
			if (entry.ChildrenChanges.Count != 0 || entry.Changes.Count != 0)
			{
				bool useDefaultMapping = false;
				if (entry.Changes.Count == 1)
				{
					if ((int)entry.Changes[0].Attribute.Key == 166)
					{
						useDefaultMapping = true;
					}
				}
				this.table.UseDefaultMapping = useDefaultMapping;
			}
		}

		private bool IsTableNameValid(MetaTable metaTable)
		{
			// namesCount starts at -1 whenever the edited table is already one of the counted
			// entries. For example, if the name and schema still match the snapshot and the table
			// is in the container, its own entry brings the count to 0, which is valid. One other
			// table with the same name and schema brings it to 1, which is rejected.
			int namesCount = 0;
			if (AreTwoFullNameEqual(metaTable, this.originalTable))
			{
				namesCount = -1;
			}
			else
			{
				if (this.isTableChanged)
				{
					// A table chosen from the selector is an existing container table, so its name
					// is accepted without counting.
					return true;
				}
				namesCount = this.container.Tables.Contains(metaTable) ? -1 : 0;
			}

			foreach (var tab in this.container.Tables)
			{
				// Name and schema are compared case-sensitively, so "Orders" and "orders" are not
				// counted as duplicates.
				if (string.Equals(tab.Name, metaTable.Name) && string.Equals(tab.SchemaName, metaTable.SchemaName))
				{
					namesCount++;
				}
			}

			if (namesCount > 0)
			{
				return false;
			}
			return true;
		}

		private bool AreTwoFullNameEqual(MetaTable firstTable, MetaTable secondTable)
		{
			if (string.Equals(firstTable.Name, secondTable.Name) && string.Equals(firstTable.SchemaName, secondTable.SchemaName))
			{
				return true;
			}
			return false;
		}

		private void TableEditor_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape does the same as the close button: the dialog closes with Cancel.
				buttonClose_Click(null, null);
			}
		}

		#region My code

		/// <summary>
		/// Insert a new column and initialize the edit of it's name.
		/// </summary>
		public void InsertAndFocusNewColumn()
		{
			if (this.metaColumnEditorController.View != null)
			{
				this.metaColumnEditorController.InsertAndFocusNewColumn();
			}
		}

		public Dictionary<string, string> RenamedColumnsMap
		{
			get
			{
				// Passed straight through from the column editor controller, which keeps the map.
				return this.metaColumnEditorController.RenamedColumnsMap;
			}
		}

		internal class RemoveTargetClassChangeVisiot : IChangeSetEntryVisitor
		{
			#region Interface Implementation

			public void Visit(ChangeSetEntry changeSetEntry)
			{
				// Matching details are collected first and removed afterwards, so Changes is not
				// modified while it is being enumerated.
				List<ChangeSetDetail> forRemove = new List<ChangeSetDetail>();
				foreach (ChangeSetDetail det in changeSetEntry.Changes)
				{
					if (det.Attribute != null)
					{
						// Only details whose attribute key is PropertyTargetMember or
						// PropertyTargetPersistent are dropped; details with a null Attribute
						// stay.
						if (object.Equals(det.Attribute.Key, MetadataConstants.PropertyTargetMember) || object.Equals(det.Attribute.Key, MetadataConstants.PropertyTargetPersistent))
						{
							forRemove.Add(det);
						}
					}
				}
				foreach (ChangeSetDetail det in forRemove)
				{
					changeSetEntry.Changes.Remove(det);
				}
			}

			public bool CanProcessChildChangeEntry(ChangeSetEntry childEntry)
			{
				// Accepts every child entry.
				return true;
			}

			public void StartTraverse()
			{
			}

			public void EndTraverse()
			{
			}

			#endregion Interface Implementation
		}
#endregion

		/// <summary>
		/// Displays errors if any.
		/// </summary>
		/// <param name="errors">The errors to be displayed.</param>
		private void DisplayErrors(ReadOnlyCollection<Exception> errors)
		{
			// With no errors the dialog stays fully usable.
			if (errors == null || errors.Count == 0)
			{
				return;
			}

			// Disables OK and the table selector and hides the column grid before the error list
			// controller takes the view.
			this.DisableUIControls();
			var tableEditorErrorListViewController = new TableEditorErrorListViewController(this.view, typeName);
			tableEditorErrorListViewController.ProcessErrors(errors);
		}

		private void DisableUIControls()
		{
			this.view.ButtonOK.Enabled = false;
			this.view.AvailableTables.Enabled = false;
			this.MetaColumnEditorController.View.Visible = false;
		}
	}
}
