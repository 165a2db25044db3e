/*
 * Shows the mapping settings of a project's classes in an editable grid, with one
 * PersistentElement row per class, and lets the user set CreateTable or Persistent on all selected
 * rows at once through two checkboxes. Nothing is loaded until ActivateUserControl runs. It
 * compiles project metadata, builds the binding list and binds it, and the resulting Reset binding
 * pass fills each row's own combo lists and error text. Each element gets a reference to this
 * control. The executeEvent flag is shared state: the selection handler clears it so the checkbox
 * handlers ignore the checkbox states it writes.
 */
namespace Telerik.OpenAccess.Sdk.Addin.UserControls {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.OpenAccess.Sdk.Addin.Model;
    using Telerik.OpenAccess.Sdk.CodeModelWrapper;
    using Telerik.OpenAccess.Sdk.Design.UIBinding;
    using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
    using Telerik.OpenAccess.Sdk.IDEMetaData;

    internal class PersistentUserControl : UserControl {
        private VAProject project;
        private IMdProject mdProject;
        /// <summary>
        /// Rebuilt on every ActivateUserControl call. It holds only classes for which both a
        /// metadata class and a code element were found.
        /// </summary>
        private GridBindingList persistentClasses;

        private IContainer components;
        private GroupBox groupBoxPC;
        private CollapsibleLabel collapsibleLabelHint;
        private DataGridView dataGridViewPC;
        private CheckBox checkBoxCreateTable;
        private CheckBox checkBoxPersistent;
        private BindingSource bindingSource1;
        private DataGridViewTextBoxColumn classDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn namespaceDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn tableNameDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn identityTypeDataGridViewComboBoxColumn;
        private DataGridViewComboBoxColumn identityFieldDataGridViewComboBoxColumn;
        private DataGridViewComboBoxColumn datagridviewComboBoxColKeyGen;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnCCType;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumnCCField;
        private DataGridViewCheckBoxColumn createTableDataGridViewCheckBoxColumn;
        private DataGridViewCheckBoxColumn persistentDataGridViewCheckBoxColumn;

        /// <summary>
        /// Raised by OnPersistentStatusChanged after the grid is redrawn and before the rows'
        /// read-only state is applied again.
        /// </summary>
        public event EventHandler PersistentStatusChanged;

        /// <summary>
        /// While false, the checkbox CheckedChanged handlers return at once. Without it, syncing
        /// the checkboxes to a new selection would write those values back onto the selected rows.
        /// </summary>
        private bool executeEvent = true;

        public PersistentUserControl() {
            this.InitializeComponent();

            var columnHeaderStyle = this.dataGridViewPC.ColumnHeadersDefaultCellStyle;
            columnHeaderStyle.Font = new Font(this.dataGridViewPC.Font, FontStyle.Bold);

            // Only these two combo columns share one fixed list. The identity field, key generator
            // and concurrency field columns get a list per cell in the Update methods.
            this.identityTypeDataGridViewComboBoxColumn.DataSource = TeldaTor.DataObjects.tools.workbench.model.PickLists.IDENTITY_TYPE;
            this.dataGridViewComboBoxColumnCCType.DataSource = TeldaTor.DataObjects.tools.workbench.model.PickLists.JDBC_OPTIMISTIC_LOCKING;

            this.collapsibleLabelHint.OtherCtrl = this.dataGridViewPC;

            RichTextBox rtb = this.collapsibleLabelHint.RichTextBox;
            Font f1 = rtb.Font;

            // Bolds the first line of the hint. Lines[0] exists because InitializeComponent has
            // already set a multi-line Text.
            rtb.Select(0, rtb.Lines[0].Length);
            rtb.SelectionFont = new Font(f1, FontStyle.Bold);
        }

        internal void ActivateUserControl(VAProject actualProject) {
            try {
                this.project = actualProject;
                this.mdProject = MdProjectHelper.GetMdProject(actualProject);

                // Caching stays on for the whole load and is turned off in the finally block, even
                // if compiling or enumerating throws.
                CMWClass.enableCaching();

                VSMetadata vsmd = new VSMetadata();
                vsmd.Project = this.project;
                vsmd.MdProject = this.mdProject;
                // Metadata is compiled first so that the by-name lookup of each metadata class
                // below sees the current project.
                MdProjectHelper.CompileProjectMetadata(vsmd, true, false);

                SortedList list = this.project.GetProjectContent(true);
                this.persistentClasses = new GridBindingList();
                foreach (ProjectClass pc in list.Values) {
                    // Skips TransientClass, TransientStruct and ObjectId entries and keeps every
                    // other class type. The double negation means "continue if the type is one of
                    // those three".
                    if (!(pc.ClassType != ProjectClass.ClassTypes.TransientClass && pc.ClassType != ProjectClass.ClassTypes.TransientStruct && pc.ClassType != ProjectClass.ClassTypes.ObjectId))
                        continue;

                    // Each class gets a fresh VSMetadata, so each PersistentElement holds its own
                    // metadata object rather than one reused by the loop.
                    vsmd = new VSMetadata();
                    vsmd.Project = this.project;
                    vsmd.MdProject = this.mdProject;
                    vsmd.MdClass = MdClassHelper.GetMdClassByFullName(this.mdProject, pc.FullName);

                    PersistentElement pe = null;

                    // A class without a metadata entry or without a code element is left out of
                    // the grid without any message.
                    if (vsmd.MdClass != null) {
                        vsmd.CodeElement = this.project.GetCodeElement(pc.FullName);
                        if (vsmd.CodeElement != null) {
                            pe = new PersistentElement(vsmd, this);
                            this.persistentClasses.Add(pe);
                        }
                    }
                }

                // Setting the data source resets the binding, which fires DataBindingComplete with
                // ListChangedType.Reset.
                this.bindingSource1.DataSource = this.persistentClasses;
            } finally {
                CMWClass.disableCaching();
            }
        }

        private void dataGridViewPC_DataError(object sender, DataGridViewDataErrorEventArgs e) {

        }

        /// <summary>
        /// Checked is true for both Checked and Indeterminate, so clicking a tri-state box applies
        /// the resulting Checked value to every selected PersistentElement row.
        /// </summary>
        private void checkBoxCreateTable_CheckedChanged(object sender, EventArgs e) {
            if (!executeEvent)
                return;

            DataGridViewSelectedRowCollection rows = this.dataGridViewPC.SelectedRows;
            foreach (DataGridViewRow row in rows) {
                PersistentElement pe = row.DataBoundItem as PersistentElement;
                if (pe != null) {
                    pe.CreateTable = this.checkBoxCreateTable.Checked;
                }
            }
            if (rows.Count > 0) {
                this.dataGridViewPC.Refresh();
            }
        }

        private void checkBoxPersistent_CheckedChanged(object sender, EventArgs e) {
            if (!executeEvent)
                return;

            DataGridViewSelectedRowCollection rows = this.dataGridViewPC.SelectedRows;
            foreach (DataGridViewRow row in rows) {
                PersistentElement pe = row.DataBoundItem as PersistentElement;
                if (pe != null) {
                    // Inverted because the box is labelled "Mark selected classes as
                    // 'Non-Persistent'". Checking it sets Persistent to false, and unchecking it
                    // sets Persistent to true for the selection.
                    pe.Persistent = !this.checkBoxPersistent.Checked;
                }
            }
            if (rows.Count > 0) {
                this.dataGridViewPC.Refresh();
            }
        }

        /// <summary>
        /// Derives the CreateTable box's state from the selection. For example, 3 selected rows
        /// with 2 flagged gives Indeterminate. No selection gives Unchecked. A selected row that is
        /// not a PersistentElement counts in rows.Count but never as flagged.
        /// </summary>
        private void dataGridViewPC_SelectionChanged(object sender, EventArgs e) {
            DataGridViewSelectedRowCollection rows = this.dataGridViewPC.SelectedRows;
            int createTableCnt = 0;
            foreach (DataGridViewRow row in rows) {
                PersistentElement pe = row.DataBoundItem as PersistentElement;
                if (pe != null && pe.CreateTable) {
                    createTableCnt++;
                }
            }
            executeEvent = false;
            if (createTableCnt == 0) {
                this.checkBoxCreateTable.CheckState = CheckState.Unchecked;
            } else if (createTableCnt == rows.Count) {
                this.checkBoxCreateTable.CheckState = CheckState.Checked;
            } else {
                this.checkBoxCreateTable.CheckState = CheckState.Indeterminate;
            }

            // The Persistent box does not reflect the rows. It is reset to unchecked on every
            // selection change, with events suppressed, so it acts as a one-shot action.
            this.checkBoxPersistent.CheckState = CheckState.Unchecked;
            executeEvent = true;
        }

        /// <summary>
        /// The order is: redraw, notify subscribers, then lock or unlock every row from its current
        /// Persistent and ReadOnly values.
        /// </summary>
        internal void OnPersistentStatusChanged(EventArgs e) {
            this.dataGridViewPC.Refresh();
            if (PersistentStatusChanged != null) {
                this.PersistentStatusChanged(this, e);
            }
            foreach (DataGridViewRow row in this.dataGridViewPC.Rows) {
                this.SetRowReadOnly(row);
            }
        }


        /// <summary>
        /// A null row means the grid's current row. The identity field combo gets its list from the
        /// element's IdList. The two methods below follow the same pattern for key generators and
        /// concurrency fields.
        /// </summary>
        internal void UpdateIdOptions(DataGridViewRow row) {
            if (row == null) {
                row = this.dataGridViewPC.CurrentRow;
            }
            if (row != null) {
                PersistentElement pe = row.DataBoundItem as PersistentElement;
                if (pe != null) {
                    DataGridViewComboBoxCell cell = row.Cells[this.identityFieldDataGridViewComboBoxColumn.Name] as DataGridViewComboBoxCell;
                    if (cell != null) {
                        cell.DataSource = pe.IdList;
                    }
                }
            }
        }

        internal void UpdateKeyGenerators(DataGridViewRow row) {
            if (row == null) {
                row = this.dataGridViewPC.CurrentRow;
            }
            if (row != null) {
                PersistentElement pe = row.DataBoundItem as PersistentElement;
                if (pe != null) {
                    DataGridViewComboBoxCell cell = row.Cells[this.datagridviewComboBoxColKeyGen.Name] as DataGridViewComboBoxCell;
                    if (cell != null) {
                        cell.DataSource = pe.KeyGenerators;
                    }
                }
            }
        }

        internal void UpdateVersionFields(DataGridViewRow row) {
            if (row == null) {
                row = this.dataGridViewPC.CurrentRow;
            }
            if (row != null) {
                PersistentElement pe = row.DataBoundItem as PersistentElement;
                if (pe != null) {
                    DataGridViewComboBoxCell cell = row.Cells[this.dataGridViewComboBoxColumnCCField.Name] as DataGridViewComboBoxCell;
                    if (cell != null) {
                        cell.DataSource = pe.CCFields;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only on a full rebind. Each row gets its per-row combo lists. A read-only element's
        /// row is locked and grayed. Every other row gets its identity error text instead.
        /// </summary>
        private void dataGridViewPC_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            if (e.ListChangedType == ListChangedType.Reset) {
                foreach (DataGridViewRow row in this.dataGridViewPC.Rows) {
                    this.UpdateIdOptions(row);
                    this.UpdateKeyGenerators(row);
                    this.UpdateVersionFields(row);

                    PersistentElement pe = row.DataBoundItem as PersistentElement;
                    if (pe != null) {
                        if (pe.ReadOnly) {
                            this.SetRowReadOnly(row);
                        } else {
                            this.dataGridViewPC[this.identityFieldDataGridViewComboBoxColumn.Index, row.Index].ErrorText = GetErrorText(pe);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the cell holds no value, clearing SelectedIndex keeps the reused combo editor from
        /// showing an item as if it were selected.
        /// </summary>
        private void dataGridViewPC_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            ComboBox combo = e.Control as ComboBox;
            if (combo != null && this.dataGridViewPC.CurrentCell.Value == null) {
                combo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// A change to either the identity type or the identity field can change the identity field
        /// cell's error, so both recompute it. Read-only cells keep their text.
        /// </summary>
        private void dataGridViewPC_CellValidated(object sender, DataGridViewCellEventArgs e) {
            DataGridViewColumn column = this.dataGridViewPC.Columns[e.ColumnIndex];
            if (column != null) {
                if (column == this.identityTypeDataGridViewComboBoxColumn || column == this.identityFieldDataGridViewComboBoxColumn) {
                    PersistentElement pe = this.dataGridViewPC.Rows[e.RowIndex].DataBoundItem as PersistentElement;
                    DataGridViewCell cell = this.dataGridViewPC[this.identityFieldDataGridViewComboBoxColumn.Index, e.RowIndex];
                    if (!cell.ReadOnly) {
                        cell.ErrorText = GetErrorText(pe);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string when there is nothing to report, including every non-persistent
        /// element. For example, a persistent element with no identity field and the composite
        /// identity type gives "Please specify the Object ID class". Any other type gives "Please
        /// specify the Identity field".
        /// </summary>
        private string GetErrorText(PersistentElement pe) {
            string errorMessage = "";
            if (pe.Persistent) {
                if (string.IsNullOrEmpty(pe.IdentityField)) {
                    string idComponent = pe.IdentityType.Equals(TeldaTor.metadata.MDStatics.IDENTITY_COMPOSITEFIELD)
                               ? "Object ID class" : "Identity field";
                    errorMessage = "Please specify the " + idComponent;
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// The Persistent checkbox cell stays editable so a grayed row can be made persistent
        /// again. Every other cell is read-only and light gray when the element is not persistent
        /// or is read-only, and is reset to the default color otherwise.
        /// </summary>
        private void SetRowReadOnly(DataGridViewRow row) {
            int columnCheckBoxIndex = this.persistentDataGridViewCheckBoxColumn.Index;
            PersistentElement pe = row.DataBoundItem as PersistentElement;
            if (pe != null) {
                bool readOnly = !pe.Persistent || pe.ReadOnly;
                foreach (DataGridViewCell cell in row.Cells) {
                    if (cell.ColumnIndex != columnCheckBoxIndex) {
                        cell.ReadOnly = readOnly;
                        cell.Style.BackColor = readOnly ? Color.LightGray : Color.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the components container, which owns bindingSource1.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are added by hand and bound to PersistentElement properties through
        /// DataPropertyName, because AutoGenerateColumns is off. Binding the source to
        /// typeof(PersistentElement) gives the grid its schema before real data arrives.
        /// EditOnEnter opens the editor as soon as a cell is entered.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.groupBoxPC = new GroupBox();
            this.checkBoxPersistent = new CheckBox();
            this.checkBoxCreateTable = new CheckBox();
            this.collapsibleLabelHint = new CollapsibleLabel();
            this.dataGridViewPC = new DataGridView();
            this.classDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.namespaceDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.tableNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.identityTypeDataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
            this.identityFieldDataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
            this.datagridviewComboBoxColKeyGen = new DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnCCType = new DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnCCField = new DataGridViewComboBoxColumn();
            this.createTableDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.persistentDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            this.bindingSource1 = new BindingSource(this.components);
            this.groupBoxPC.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewPC).BeginInit();
            ((ISupportInitialize)this.bindingSource1).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPC
            // 
            this.groupBoxPC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxPC.Controls.Add(this.checkBoxPersistent);
            this.groupBoxPC.Controls.Add(this.checkBoxCreateTable);
            this.groupBoxPC.Controls.Add(this.collapsibleLabelHint);
            this.groupBoxPC.Controls.Add(this.dataGridViewPC);
            this.groupBoxPC.Location = new Point(3, 3);
            this.groupBoxPC.Name = "groupBoxPC";
            this.groupBoxPC.Size = new Size(689, 463);
            this.groupBoxPC.TabIndex = 3;
            this.groupBoxPC.TabStop = false;
            this.groupBoxPC.Text = "Persistent types";
            // 
            // checkBoxPersistent
            // 
            this.checkBoxPersistent.AutoSize = true;
            this.checkBoxPersistent.Location = new Point(6, 42);
            this.checkBoxPersistent.Name = "checkBoxPersistent";
            this.checkBoxPersistent.Size = new Size(221, 17);
            this.checkBoxPersistent.TabIndex = 3;
            this.checkBoxPersistent.Text = "Mark selected classes as 'Non-Persistent'";
            this.checkBoxPersistent.UseVisualStyleBackColor = true;
            this.checkBoxPersistent.CheckedChanged += new EventHandler(this.checkBoxPersistent_CheckedChanged);
            // 
            // checkBoxCreateTable
            // 
            this.checkBoxCreateTable.AutoSize = true;
            this.checkBoxCreateTable.Location = new Point(6, 19);
            this.checkBoxCreateTable.Name = "checkBoxCreateTable";
            this.checkBoxCreateTable.Size = new Size(219, 17);
            this.checkBoxCreateTable.TabIndex = 2;
            this.checkBoxCreateTable.Text = "Create/Update table for selected classes";
            this.checkBoxCreateTable.UseVisualStyleBackColor = true;
            this.checkBoxCreateTable.CheckedChanged += new EventHandler(this.checkBoxCreateTable_CheckedChanged);
            // 
            // collapsibleLabelHint
            // 
            this.collapsibleLabelHint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.collapsibleLabelHint.BackColor = SystemColors.Info;
            this.collapsibleLabelHint.BorderStyle = BorderStyle.FixedSingle;
            this.collapsibleLabelHint.HideText = "Show step-by-step instructions...";
            this.collapsibleLabelHint.Location = new Point(6, 390);
            this.collapsibleLabelHint.Name = "collapsibleLabelHint";
            this.collapsibleLabelHint.Size = new Size(677, 67);
            this.collapsibleLabelHint.State = CollapsibleLabel.CollapsedState.Collapsed;
            this.collapsibleLabelHint.TabIndex = 1;
            this.collapsibleLabelHint.Text = "Mapping persistent classes.\n1. Specify various mappings for an individual class. \n2. Select multiple classes to specify common mapping for all.\n3. Sort classes based on a particular property.";
            // 
            // dataGridViewPC
            // 
            this.dataGridViewPC.AllowUserToAddRows = false;
            this.dataGridViewPC.AllowUserToDeleteRows = false;
            this.dataGridViewPC.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewPC.AutoGenerateColumns = false;
            this.dataGridViewPC.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPC.Columns.AddRange(new DataGridViewColumn[] {
                this.classDataGridViewTextBoxColumn,
                this.namespaceDataGridViewTextBoxColumn,
                this.tableNameDataGridViewTextBoxColumn,
                this.identityTypeDataGridViewComboBoxColumn,
                this.identityFieldDataGridViewComboBoxColumn,
                this.datagridviewComboBoxColKeyGen,
                this.dataGridViewComboBoxColumnCCType,
                this.dataGridViewComboBoxColumnCCField,
                this.createTableDataGridViewCheckBoxColumn,
                this.persistentDataGridViewCheckBoxColumn});
            this.dataGridViewPC.DataSource = this.bindingSource1;
            this.dataGridViewPC.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewPC.Location = new Point(6, 65);
            this.dataGridViewPC.Name = "dataGridViewPC";
            this.dataGridViewPC.Size = new Size(677, 319);
            this.dataGridViewPC.TabIndex = 0;
            this.dataGridViewPC.CellValidated += new DataGridViewCellEventHandler(this.dataGridViewPC_CellValidated);
            this.dataGridViewPC.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewPC_EditingControlShowing);
            this.dataGridViewPC.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewPC_DataError);
            this.dataGridViewPC.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridViewPC_DataBindingComplete);
            this.dataGridViewPC.SelectionChanged += new EventHandler(this.dataGridViewPC_SelectionChanged);
            // 
            // classDataGridViewTextBoxColumn
            // 
            this.classDataGridViewTextBoxColumn.DataPropertyName = "Class";
            this.classDataGridViewTextBoxColumn.HeaderText = "Class";
            this.classDataGridViewTextBoxColumn.Name = "classDataGridViewTextBoxColumn";
            this.classDataGridViewTextBoxColumn.ReadOnly = true;
            this.classDataGridViewTextBoxColumn.Width = 70;
            // 
            // namespaceDataGridViewTextBoxColumn
            // 
            this.namespaceDataGridViewTextBoxColumn.DataPropertyName = "Namespace";
            this.namespaceDataGridViewTextBoxColumn.HeaderText = "Namespace";
            this.namespaceDataGridViewTextBoxColumn.Name = "namespaceDataGridViewTextBoxColumn";
            this.namespaceDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // tableNameDataGridViewTextBoxColumn
            // 
            this.tableNameDataGridViewTextBoxColumn.DataPropertyName = "TableName";
            this.tableNameDataGridViewTextBoxColumn.HeaderText = "Table name";
            this.tableNameDataGridViewTextBoxColumn.Name = "tableNameDataGridViewTextBoxColumn";
            this.tableNameDataGridViewTextBoxColumn.Width = 90;
            // 
            // identityTypeDataGridViewComboBoxColumn
            // 
            this.identityTypeDataGridViewComboBoxColumn.DataPropertyName = "IdentityType";
            this.identityTypeDataGridViewComboBoxColumn.HeaderText = "Identity type";
            this.identityTypeDataGridViewComboBoxColumn.Name = "identityTypeDataGridViewComboBoxColumn";
            this.identityTypeDataGridViewComboBoxColumn.Resizable = DataGridViewTriState.True;
            this.identityTypeDataGridViewComboBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // identityFieldDataGridViewComboBoxColumn
            // 
            this.identityFieldDataGridViewComboBoxColumn.DataPropertyName = "IdentityField";
            this.identityFieldDataGridViewComboBoxColumn.HeaderText = "Identity Field/Class";
            this.identityFieldDataGridViewComboBoxColumn.Name = "identityFieldDataGridViewComboBoxColumn";
            this.identityFieldDataGridViewComboBoxColumn.Resizable = DataGridViewTriState.True;
            this.identityFieldDataGridViewComboBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            this.identityFieldDataGridViewComboBoxColumn.Width = 130;
            // 
            // datagridviewComboBoxColKeyGen
            // 
            this.datagridviewComboBoxColKeyGen.DataPropertyName = "KeyGenerator";
            this.datagridviewComboBoxColKeyGen.HeaderText = "Key generator";
            this.datagridviewComboBoxColKeyGen.Name = "datagridviewComboBoxColKeyGen";
            this.datagridviewComboBoxColKeyGen.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumnCCType
            // 
            this.dataGridViewComboBoxColumnCCType.DataPropertyName = "CCType";
            this.dataGridViewComboBoxColumnCCType.HeaderText = "Concurrency Control";
            this.dataGridViewComboBoxColumnCCType.Name = "dataGridViewComboBoxColumnCCType";
            this.dataGridViewComboBoxColumnCCType.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewComboBoxColumnCCField
            // 
            this.dataGridViewComboBoxColumnCCField.DataPropertyName = "CCField";
            this.dataGridViewComboBoxColumnCCField.HeaderText = "Concurrency Control Field";
            this.dataGridViewComboBoxColumnCCField.Name = "dataGridViewComboBoxColumnCCField";
            this.dataGridViewComboBoxColumnCCField.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // createTableDataGridViewCheckBoxColumn
            // 
            this.createTableDataGridViewCheckBoxColumn.DataPropertyName = "CreateTable";
            this.createTableDataGridViewCheckBoxColumn.HeaderText = "CreateTable";
            this.createTableDataGridViewCheckBoxColumn.Name = "createTableDataGridViewCheckBoxColumn";
            this.createTableDataGridViewCheckBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // persistentDataGridViewCheckBoxColumn
            // 
            this.persistentDataGridViewCheckBoxColumn.DataPropertyName = "Persistent";
            this.persistentDataGridViewCheckBoxColumn.HeaderText = "Persistent";
            this.persistentDataGridViewCheckBoxColumn.Name = "persistentDataGridViewCheckBoxColumn";
            this.persistentDataGridViewCheckBoxColumn.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(PersistentElement);
            // 
            // PersistentUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxPC);
            this.Name = "PersistentUserControl";
            this.Size = new Size(694, 469);
            this.groupBoxPC.ResumeLayout(false);
            this.groupBoxPC.PerformLayout();
            ((ISupportInitialize)this.dataGridViewPC).EndInit();
            ((ISupportInitialize)this.bindingSource1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
