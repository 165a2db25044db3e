/*
 * Edits the stored-procedure mapping of a table node's delete, insert and update operations in one
 * grid. CreateControls flattens each operation that has a required procedure into a parent row
 * followed by one child row per required parameter, and binds the list to bindingSource1. On each
 * full rebind, DataBindingComplete configures every combo cell. Parent cells list the available
 * procedure names, and child cells list the parameters of the mapped procedure through
 * bindingSourceParameters' ProcedureParameters member. MappingElement adapts a ProcedureMapping to
 * the grid's RequiredParameter and MappedParameter columns. A parent row calls back into the grid
 * to refresh after its procedure changes.
 */
using System;
using System.Collections.Generic;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using System.Windows.Forms;
using TeldaTor.Relational.metadata;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using System.Collections;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.Procedures
{
    internal class TableProceduresUserControl : UserControl
    {
        /// <summary>
        /// Mappings fetched from the tree node; any may be null, and then its section is left out
        /// of the grid.
        /// </summary>
        private ProcedureMapping deleteProcedureMapping;
        private ProcedureMapping insertProcedureMapping;
        private ProcedureMapping updateProcedureMapping;
        /// <summary>
        /// Parent rows; child rows hold a reference to one of these, which is what makes them
        /// children.
        /// </summary>
        private MappingElement deleteParent;
        private MappingElement updateParent;
        private MappingElement insertParent;
        private System.ComponentModel.IContainer components;
        private DataGridView dataGridView1;
        private BindingSource bindingSource1;
        private BindingSource bindingSourceParameters;
        private DataGridViewTextBoxColumn requiredParameterDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn mappedParameterDataGridViewTextBoxColumn;

        public TableProceduresUserControl()
        {
            InitializeComponent();

            // The header style is shared by all column headers, so only their font becomes bold.
            DataGridViewCellStyle style = dataGridView1.ColumnHeadersDefaultCellStyle;
            style.Font = new System.Drawing.Font(dataGridView1.Font, System.Drawing.FontStyle.Bold);
        }

        internal void CreateControls(TreeLevel2 treeLevel2)
        {
            this.deleteProcedureMapping = treeLevel2.GetProcedureMapping(ProcedureMapping.Operation.Delete);
            this.insertProcedureMapping = treeLevel2.GetProcedureMapping(ProcedureMapping.Operation.Insert);
            this.updateProcedureMapping = treeLevel2.GetProcedureMapping(ProcedureMapping.Operation.Update);

            // Rows are added in delete, insert, update order, each parent directly above its own
            // parameters.
            GridBindingList workingCollection = new GridBindingList();
            if (deleteProcedureMapping != null)
            {
                RelationalProcedure deleteRequiredProcedure = deleteProcedureMapping.RequiredProcedure;
                if (deleteRequiredProcedure != null)
                {
                    // Only parent rows get the refresh callback, because changing the procedure
                    // changes what every child row can show.
                    deleteParent = new MappingElement(deleteProcedureMapping, dataGridView1.Refresh);
                    workingCollection.Add(deleteParent);

                    foreach (RelationalProcedureParameter param in deleteRequiredProcedure.ParameterDefinitions)
                    {
                        MappingElement element = new MappingElement(deleteProcedureMapping, deleteParent, param);
                        workingCollection.Add(element);
                    }
                }
            }
            {
                if (insertProcedureMapping != null)
                {
                    RelationalProcedure insertRequiredProcedure = insertProcedureMapping.RequiredProcedure;
                    if (insertRequiredProcedure != null)
                    {
                        insertParent = new MappingElement(insertProcedureMapping, dataGridView1.Refresh);
                        workingCollection.Add(insertParent);

                        foreach (RelationalProcedureParameter param in insertRequiredProcedure.ParameterDefinitions)
                        {
                            MappingElement element = new MappingElement(insertProcedureMapping, insertParent, param);
                            workingCollection.Add(element);
                        }
                    }
                }
                {
                    if (updateProcedureMapping != null)
                    {
                        RelationalProcedure updateRequiredProcedure = updateProcedureMapping.RequiredProcedure;
                        if (updateRequiredProcedure != null)
                        {
                            updateParent = new MappingElement(updateProcedureMapping, dataGridView1.Refresh);
                            workingCollection.Add(updateParent);

                            foreach (RelationalProcedureParameter param in updateRequiredProcedure.ParameterDefinitions)
                            {
                                MappingElement element = new MappingElement(updateProcedureMapping, updateParent, param);
                                workingCollection.Add(element);
                            }
                            // Update procedures also take old-value parameters, listed after the
                            // current ones under the same parent.
                            foreach (RelationalProcedureParameter param in updateRequiredProcedure.ParameterDefinitionsOld)
                            {
                                MappingElement element = new MappingElement(updateProcedureMapping, updateParent, param);
                                workingCollection.Add(element);
                            }
                        }
                    }
                    // Runs even when no section was added, so the grid is rebound (possibly to an
                    // empty list) on every call; the rebind raises DataBindingComplete with a
                    // Reset.
                    bindingSource1.DataSource = workingCollection;
                }
            }
        }

        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Cells are configured only on a full rebind; edits that raise other list changes
            // leave the per-cell setup as it was.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    MappingElement element = row.DataBoundItem as MappingElement;
                    // Every row is expected to be backed by a MappingElement; any other row
                    // throws.
                    if (element == null)
                        throw new ArgumentOutOfRangeException("Instance of " + typeof(MappingElement).FullName + " expected in grid.");
                    DataGridViewComboBoxCell cboCell = row.Cells[mappedParameterDataGridViewTextBoxColumn.Name] as DataGridViewComboBoxCell;
                    if (cboCell != null)
                    {
                        if (element.IsParent)
                        {
                            // A parent's own cell data source replaces the column's parameter list
                            // with procedure names, a null value shows "<Use Dynamic SQL>", and
                            // its left cell is greyed to mark the section.
                            cboCell.DataSource = element.AvailableProcedures;
                            cboCell.Style.NullValue = "<Use Dynamic SQL>";
                            row.Cells[requiredParameterDataGridViewTextBoxColumn.Index].Style.BackColor = System.Drawing.Color.DarkGray;
                        }
                        else
                        {
                            // Child cells keep the column's parameter list, show each parameter's
                            // Name and use the member named Self as the value, which the
                            // MappedParameter setter casts to RelationalProcedureParameter.
                            cboCell.ValueType = typeof(RelationalProcedureParameter);
                            cboCell.DisplayMember = "Name";
                            cboCell.ValueMember = "Self";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty handler stops the grid from showing its default error dialog when a cell value
        /// does not fit its combo list.
        /// </summary>
        private void dataGridView1_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.requiredParameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mappedParameterDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.bindingSourceParameters = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.requiredParameterDataGridViewTextBoxColumn,
                this.mappedParameterDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(510, 322);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridView1_DataBindingComplete);
            // 
            // requiredParameterDataGridViewTextBoxColumn
            // 
            this.requiredParameterDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.requiredParameterDataGridViewTextBoxColumn.DataPropertyName = "RequiredParameter";
            this.requiredParameterDataGridViewTextBoxColumn.HeaderText = "Required Parameter";
            this.requiredParameterDataGridViewTextBoxColumn.Name = "requiredParameterDataGridViewTextBoxColumn";
            this.requiredParameterDataGridViewTextBoxColumn.ReadOnly = true;
            this.requiredParameterDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mappedParameterDataGridViewTextBoxColumn
            // 
            this.mappedParameterDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mappedParameterDataGridViewTextBoxColumn.DataPropertyName = "MappedParameter";
            this.mappedParameterDataGridViewTextBoxColumn.DataSource = this.bindingSourceParameters;
            this.mappedParameterDataGridViewTextBoxColumn.HeaderText = "Mapped Parameter";
            this.mappedParameterDataGridViewTextBoxColumn.Name = "mappedParameterDataGridViewTextBoxColumn";
            this.mappedParameterDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // bindingSourceParameters
            // 
            this.bindingSourceParameters.DataMember = "ProcedureParameters";
            this.bindingSourceParameters.DataSource = this.bindingSource1;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MappingElement);
            // 
            // TableProceduresUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "TableProceduresUserControl";
            this.Size = new System.Drawing.Size(510, 322);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// One grid row: either a parent for an operation's procedure, or a child for one required
    /// parameter of that procedure.
    /// </summary>
    internal class MappingElement
    {
        private MappingElement parentElement;
        private RelationalProcedureParameter requiredParameter;
        private ProcedureMapping procedureMapping;
        /// <summary>
        /// Set only by the parent constructor; child rows leave it null.
        /// </summary>
        private RefreshGrid Refresh;

        internal delegate void RefreshGrid();

        public string RequiredParameter
        {
            get
            {
                // A parent shows the mapping's mode string and the required procedure's plain
                // name, joined by " : ".
                if (this.IsParent)
                {
                    return this.procedureMapping.ModeString + " : " + this.procedureMapping.RequiredProcedure.getPlainName();
                }
                else
                {
                    // A parameter named "id" with sqlType "int" and mode "OUT" shows "id : int,
                    // OUT"; other modes drop the suffix.
                    return requiredParameter.Name + " : " + requiredParameter.sqlType + (requiredParameter.ModeString.Equals("OUT") ? ", OUT" : string.Empty);
                }
            }
        }

        public Object MappedParameter
        {
            get
            {
                // A parent yields the mapped procedure's name. With no mapped procedure it yields
                // "<Create Stored Procedure>" when CreateSP is set, and otherwise null, which the
                // cell shows as "<Use Dynamic SQL>".
                if (this.IsParent)
                {
                    if (this.procedureMapping.MappedProcedure != null)
                    {
                        return this.procedureMapping.MappedProcedure.Name;
                    }
                    else
                    {
                        if (this.procedureMapping.CreateSP)
                        {
                            return "<Create Stored Procedure>";
                        }
                    }
                    return null;
                }
                else
                {
                    RelationalProcedureParameter retval = procedureMapping.GetMappedParameter(requiredParameter);
                    if (retval == null)
                    {
                        // An unmapped parameter returns null, so the cell shows no value.
                        return null;
                    }
                    else
                    {
                        return retval;
                    }
                }
            }
            set
            {
                if (this.IsParent)
                {
                    // A value that is not a string is passed on as null.
                    this.procedureMapping.SetMappedProcedure(value as string);
                    if (this.Refresh != null)
                        this.Refresh();
                }
                else
                {
                    // A null value passes the cast unchanged.
                    RelationalProcedureParameter param = (RelationalProcedureParameter)value;
                    procedureMapping.SetParameterMapping(requiredParameter, param);
                }
            }
        }

        /// <summary>
        /// Child constructor; it leaves Refresh null.
        /// </summary>
        internal MappingElement(ProcedureMapping procMapping, MappingElement parentElement, RelationalProcedureParameter requiredParameter)
        {
            this.parentElement = parentElement;
            this.requiredParameter = requiredParameter;
            this.procedureMapping = procMapping;
        }

        /// <summary>
        /// Parent constructor; parentElement and requiredParameter stay null, so IsParent is true
        /// and the getters use only procedureMapping.
        /// </summary>
        internal MappingElement(ProcedureMapping procedureMapping, RefreshGrid refreshMethod)
        {
            this.procedureMapping = procedureMapping;
            Refresh = refreshMethod;
        }

        public bool IsParent
        {
            get { return this.parentElement == null; }
        }

        /// <summary>
        /// Data source of the combo column through bindingSourceParameters; parents and children of
        /// an unmapped procedure get a new empty list.
        /// </summary>
        public IList<RelationalProcedureParameter> ProcedureParameters
        {
            get
            {
                if (!this.IsParent && procedureMapping.MappedProcedure != null)
                {
                    return this.procedureMapping.MappedProcedure.Procedure.ParameterDefinitions;
                }

                return new List<RelationalProcedureParameter>();
            }
        }

        /// <summary>
        /// Used only for parent combo cells in DataBindingComplete.
        /// </summary>
        internal IEnumerable<string> AvailableProcedures
        {
            get
            {
                return this.procedureMapping.AvailableProcedureNames;
            }
        }
    }
}
