/*
 * Keeps two lists of the same columns in step: the caller's list, which insert and delete change
 * in place, and a copy that the binding source hands to the grid. Name edits are caught between
 * the grid's begin-edit and end-edit events, with the old name held in a field between them. The
 * SQL type combo column is refilled after every data binding, and UpdateMinorColumnSettings must
 * be called to copy its choices and the details back into the columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Provides the GUI logic of the column grid of the table editor: the grid lists the columns of
    /// the table, the details below it edit the selected column, and renames are recorded so the
    /// caller can move mappings from the old column names to the new ones.
    /// </summary>
    public class MetaColumnEditorController
    {
        private readonly MetaColumnEditor view = new MetaColumnEditor();
        private readonly MetaColumnDetailedViewController detailsController = new MetaColumnDetailedViewController();
        private readonly BindingSource binding = new BindingSource();
        /// <summary>
        /// Keyed by the name a column had when Columns was last set, so a chain of renames keeps
        /// one entry.
        /// </summary>
        private readonly Dictionary<string, string> renamedColumnsMap = new Dictionary<string, string>();
        private IList<MetaColumn> columns;
        /// <summary>
        /// Name of the column when its name cell began editing; null when another cell is edited.
        /// </summary>
        private string nameBeforeEdit;

        public MetaColumnEditorController()
        {
            DataGridView grid = this.view.GridViewColumn;
            grid.DataSource = this.binding;
            this.detailsController.View.Dock = DockStyle.Bottom;
            this.view.Controls.Add(this.detailsController.View);
            this.detailsController.InsertButtonClicked += (s, e) => this.InsertAndFocusNewColumn();
            this.detailsController.DeleteButtonClicked += (s, e) => this.DeleteSelectedColumn();
            // Each change of current row hands that row's column, or null, to the details view.
            grid.SelectionChanged += (s, e) => this.detailsController.Column = this.SelectedColumn;
            // Only column 0, the name column, captures a name; other cells leave null, which
            // GridCellEndEdit takes as nothing to record.
            grid.CellBeginEdit += (s, e) => this.nameBeforeEdit = e.ColumnIndex == 0 && this.SelectedColumn != null ? this.SelectedColumn.Name : null;
            grid.CellEndEdit += this.GridCellEndEdit;
            grid.DataBindingComplete += (s, e) => this.ShowSqlTypes();
        }

        public MetaColumnEditor View
        {
            get { return this.view; }
        }

        /// <summary>
        /// The model whose tables the edited table belongs to.
        /// </summary>
        public MetadataContainer Container { get; set; }

        public IList<MetaColumn> Columns
        {
            get { return this.columns; }
            set
            {
                this.columns = value;
                this.renamedColumnsMap.Clear();
                // The grid gets its own copy of the list, so insert and delete must change both
                // lists; a new list also forgets earlier renames.
                this.binding.DataSource = value == null ? null : new List<MetaColumn>(value);
            }
        }

        public MetaColumn SelectedColumn
        {
            get { return this.view.GridViewColumn.CurrentRow == null ? null : this.view.GridViewColumn.CurrentRow.DataBoundItem as MetaColumn; }
            set
            {
                // A column not in the grid gives -1 and leaves the current row as it was.
                int index = this.binding.IndexOf(value);
                if (index >= 0)
                {
                    this.binding.Position = index;
                }
            }
        }

        public bool Enabled
        {
            get { return this.view.Enabled; }
            set
            {
                this.view.Enabled = value;
                this.detailsController.IsEnabled = value;
            }
        }

        /// <summary>
        /// Old name to new name of every column renamed in the grid.
        /// </summary>
        public Dictionary<string, string> RenamedColumnsMap
        {
            get { return this.renamedColumnsMap; }
        }

        public void EnablePrecisionAndScale(bool enable)
        {
            this.detailsController.EnablePrecisonAndScale(enable);
        }

        /// <summary>
        /// Adds a column with a free name and starts editing its name.
        /// </summary>
        public void InsertAndFocusNewColumn()
        {
            if (this.columns == null)
            {
                return;
            }
            string name = "Column";
            // Takes the first free name: with Column and Column1 taken, the loop tries Column1,
            // then Column2, which it keeps.
            for (int i = 1; this.columns.Any(c => c.Name == name); i++)
            {
                name = "Column" + i;
            }
            MetaColumn column = new MetaColumn(name, this.view.Table);
            // A new column starts with the first SQL type the table already uses, or null when
            // none has one.
            column.SqlType = this.columns.Select(c => c.SqlType).FirstOrDefault(t => !string.IsNullOrEmpty(t));
            column.IsNullable = true;
            this.columns.Add(column);
            this.binding.Add(column);
            this.SelectedColumn = column;
            DataGridView grid = this.view.GridViewColumn;
            // The setter above moved the binding to the new column; editing starts in the name
            // cell of the grid row at that position.
            grid.CurrentCell = grid.Rows[this.binding.Position].Cells[0];
            grid.BeginEdit(true);
        }

        /// <summary>
        /// Writes the grid's pending edits and the SQL types and details back to the columns.
        /// </summary>
        public void UpdateMinorColumnSettings()
        {
            DataGridView grid = this.view.GridViewColumn;
            // Commits a cell still being edited so its value is in the row before it is read.
            grid.EndEdit();
            foreach (DataGridViewRow row in grid.Rows)
            {
                MetaColumn column = row.DataBoundItem as MetaColumn;
                string sqlType = row.Cells[this.view.SqlTypeComboBox.Index].Value as string;
                // An empty combo cell leaves the column's type as it was.
                if (column != null && !string.IsNullOrEmpty(sqlType))
                {
                    column.SqlType = sqlType;
                }
            }
            this.detailsController.UpdateSettingsFromGui();
        }

        private void DeleteSelectedColumn()
        {
            MetaColumn column = this.SelectedColumn;
            if (column != null && this.columns != null)
            {
                this.columns.Remove(column);
                this.binding.Remove(column);
            }
        }

        private void GridCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            MetaColumn column = this.SelectedColumn;
            // Nothing is recorded for other cells, when no name was captured or when the name did
            // not change.
            if (e.ColumnIndex != 0 || column == null || this.nameBeforeEdit == null || this.nameBeforeEdit == column.Name)
            {
                return;
            }
            // Renaming A to B and then B to C finds the entry A to B and overwrites it with A to
            // C.
            string original = this.renamedColumnsMap.FirstOrDefault(p => p.Value == this.nameBeforeEdit).Key ?? this.nameBeforeEdit;
            this.renamedColumnsMap[original] = column.Name;
        }

        /// <summary>
        /// The SQL type column is not bound: it offers the types the table uses and shows each column's.
        /// </summary>
        private void ShowSqlTypes()
        {
            if (this.columns == null)
            {
                return;
            }
            DataGridViewComboBoxColumn sqlTypes = this.view.SqlTypeComboBox;
            // The offered types are each distinct non-empty type the columns hold now, rebuilt
            // after every binding.
            sqlTypes.Items.Clear();
            foreach (string sqlType in this.columns.Select(c => c.SqlType).Where(t => !string.IsNullOrEmpty(t)).Distinct())
            {
                sqlTypes.Items.Add(sqlType);
            }
            foreach (DataGridViewRow row in this.view.GridViewColumn.Rows)
            {
                MetaColumn column = row.DataBoundItem as MetaColumn;
                if (column != null && !string.IsNullOrEmpty(column.SqlType))
                {
                    // Every value set here is one of the items just added to the combo column.
                    row.Cells[sqlTypes.Index].Value = column.SqlType;
                }
            }
        }
    }
}
