/*
 * Builds a fixed-size WinForms dialog in code and fills both table combos with every table of the
 * worker's container. Picking a foreign key table lists its columns and proposes a name. Every
 * selection change then decides again whether OK can be pressed. OK's click builds the
 * MetaConstraint from the name, both tables, the selected columns and the referenced table's
 * primary key columns. The button's DialogResult then ends the dialog, so callers show View and
 * read Constraint afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Provides the GUI logic of the dialog that defines a new foreign-key constraint of the
    /// model's schema: the table holding the key, the columns of the key and the referenced table
    /// whose primary key they point to. OK is enabled once the key columns match that primary key in number.
    /// </summary>
    public class ConstraintEditorController
    {
        /// <summary>
        /// A fixed border with no minimize or maximize box; Enter and Esc map to OK and Cancel
        /// through AcceptButton and CancelButton, which the constructor sets.
        /// </summary>
        private readonly Form view = new Form { Text = "Constraint Editor", ClientSize = new Size(420, 330), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false };
        private readonly TextBox textBoxName = new TextBox { Location = new Point(130, 8), Size = new Size(280, 20) };
        private readonly ComboBox sourceTables = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 34), Size = new Size(280, 21), DisplayMember = "FullName" };
        /// <summary>
        /// MultiExtended lets several key columns be picked with Shift or Ctrl; the items are
        /// MetaColumn objects shown by their Name.
        /// </summary>
        private readonly ListBox sourceColumns = new ListBox { SelectionMode = SelectionMode.MultiExtended, Location = new Point(130, 60), Size = new Size(280, 160), DisplayMember = "Name" };
        private readonly ComboBox destinationTables = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 228), Size = new Size(280, 21), DisplayMember = "FullName" };
        /// <summary>
        /// Starts disabled; only UpdateOkButton enables it, so the dialog can't be accepted before
        /// a valid choice.
        /// </summary>
        private readonly Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(254, 295), Enabled = false };
        private readonly Button buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(335, 295) };
        private MetaConstraint constraint;

        public ConstraintEditorController(MetadataWorker worker)
        {
            this.view.Controls.Add(new Label { Text = "Name:", Location = new Point(8, 11), AutoSize = true });
            this.view.Controls.Add(new Label { Text = "Foreign key table:", Location = new Point(8, 37), AutoSize = true });
            this.view.Controls.Add(new Label { Text = "Foreign key columns:", Location = new Point(8, 63), AutoSize = true });
            this.view.Controls.Add(new Label { Text = "Referenced table:", Location = new Point(8, 231), AutoSize = true });
            this.view.Controls.AddRange(new Control[] { this.textBoxName, this.sourceTables, this.sourceColumns, this.destinationTables, this.buttonOK, this.buttonCancel });
            this.view.AcceptButton = this.buttonOK;
            this.view.CancelButton = this.buttonCancel;
            // Both combos get the same tables, and nothing stops the same table from being picked
            // on both sides.
            foreach (MetaTable table in worker.Container.Tables)
            {
                this.sourceTables.Items.Add(table);
                this.destinationTables.Items.Add(table);
            }
            this.sourceTables.SelectedIndexChanged += this.SourceTableChanged;
            this.sourceColumns.SelectedIndexChanged += (s, e) => this.UpdateOkButton();
            this.destinationTables.SelectedIndexChanged += (s, e) => this.UpdateOkButton();
            this.buttonOK.Click += this.OkClick;
        }

        public Form View
        {
            get { return this.view; }
        }

        /// <summary>
        /// The constraint defined by the dialog; null until OK.
        /// </summary>
        public MetaConstraint Constraint
        {
            get { return this.constraint; }
        }

        private MetaTable SourceTable
        {
            get { return this.sourceTables.SelectedItem as MetaTable; }
        }

        private MetaTable DestinationTable
        {
            get { return this.destinationTables.SelectedItem as MetaTable; }
        }

        private void SourceTableChanged(object sender, EventArgs e)
        {
            // Clearing the list also drops the old selection, which is why UpdateOkButton must run
            // again at the end.
            this.sourceColumns.Items.Clear();
            if (this.SourceTable != null)
            {
                this.sourceColumns.Items.AddRange(this.SourceTable.Columns.ToArray());
                // The name is replaced only while it is empty or still an FK_ proposal. Example:
                // choosing Orders gives FK_Orders, and switching to Items gives FK_Items. A typed
                // name such as OrderLink survives later table changes.
                if (string.IsNullOrEmpty(this.textBoxName.Text) || this.textBoxName.Text.StartsWith("FK_"))
                {
                    this.textBoxName.Text = "FK_" + this.SourceTable.Name;
                }
            }
            this.UpdateOkButton();
        }

        private void UpdateOkButton()
        {
            // The key column count must equal the referenced primary key's column count; only the
            // counts are compared. Example: with a two-column primary key, selecting one or three
            // columns leaves OK disabled, and exactly two enables it. A referenced table without a
            // primary key never enables OK, since at least one column is required.
            this.buttonOK.Enabled = this.SourceTable != null && this.DestinationTable != null && this.sourceColumns.SelectedItems.Count > 0
                && this.sourceColumns.SelectedItems.Count == MetadataWorker.GetPrimaryKeyColumns(this.DestinationTable.Columns).Count;
        }

        private void OkClick(object sender, EventArgs e)
        {
            // Runs before the dialog returns, so Constraint is set by the time ShowDialog gives
            // back OK.
            this.constraint = new MetaConstraint(this.textBoxName.Text, this.SourceTable, this.DestinationTable);
            // Source columns are added in the list box's order, not the order they were clicked
            // in.
            foreach (MetaColumn column in this.sourceColumns.SelectedItems)
            {
                this.constraint.SourceColumns.Add(column);
            }
            // The destination side is always the referenced table's whole primary key, in the
            // order GetPrimaryKeyColumns returns it.
            foreach (MetaColumn column in MetadataWorker.GetPrimaryKeyColumns(this.DestinationTable.Columns))
            {
                this.constraint.DestinationColumns.Add(column);
            }
        }
    }
}
