/*
 * Shows the tables and views of a reverse-engineering model as grid rows and lets the user change
 * namespace, map-to type, lock and generate flags, either per cell or for all selected rows at
 * once. Setting Model calls BindModelToGrid, which wraps each matching child of the model's table
 * root in a DataBind and loads the resulting list into the binding source. The grid and the batch
 * controls then write through those DataBind objects, and model.validate runs after namespace and
 * type changes. The executeEvent flag is cleared while binding, so that setting the map checkboxes
 * from the model's settings does not re-run default mapping. The static notifyChanges flag is
 * shared by every instance and is exposed through NotifyChanges.
 */
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
    /// <summary>
    /// This control is responsible for displaying the ClassTableView and ClassViewTable tab.
    /// The control displays all classes and its state in a DataGridView and provides
    /// the functionality to Class Mapping and Class Generation.
    /// </summary>
    internal class ClassViewMainCtrl : UserControl
    {
        /// <summary>
        /// Combinable flags; the value passed to the constructor decides whether table rows, view
        /// rows or both are listed, and whether the Type column and the map checkboxes are usable.
        /// </summary>
        [Flags]
        internal enum DisplayTypes
        {
            cvNone = 0,
            cvTables = 0x01,
            cvViews = 0x02,
        }

        /// <summary>
        /// Set false by BindModelToGrid while it loads the checkboxes from model settings. The map
        /// and lock handlers return early while it is false, so programmatic changes do not run
        /// their actions.
        /// </summary>
        private bool executeEvent = true;
        private DisplayTypes displayTypes = DisplayTypes.cvTables | DisplayTypes.cvViews;
        /// <summary>
        /// Threshold for TypeChanged: with 11 or more selected rows it refreshes the tabs first and
        /// switches notification off; with exactly 10 it does not.
        /// </summary>
        private const int allowableRows = 10;
        private bool parentIsClassViewTab;
        private static ArrayList mapsToTypes;
        private MainForm mainForm;

        /// <summary>
        /// Fills the shared option list once per type. The same ArrayList feeds the batch combo box
        /// and, as DataSource, the grid's MapsTo column, so both show the order Ignore, Class,
        /// Collection, Map.
        /// </summary>
        static ClassViewMainCtrl()
        {
            mapsToTypes = new ArrayList();
            mapsToTypes.AddRange(new object[] { "Ignore", "Class", "Collection", "Map" });
        }
        
        /// <summary>
        /// Creates a new ClassViewMainCtrl.
        /// </summary>
        /// <param name="_mainForm">Reference to the MainForm.</param>
        /// <param name="parentIsClassView">True if the parent is the CLassViewTab</param>
        /// <param name="reverseProperties">Additional properties for this control</param>
        public ClassViewMainCtrl(MainForm _mainForm, bool parentIsClassView, ReverseProperties reverseProperties, DisplayTypes dispTypes)
        {

            InitializeComponent();
            
            mainForm = _mainForm;
            properties = reverseProperties;

            displayTypes = dispTypes;

            parentIsClassViewTab = parentIsClassView;

            // The combo box receives its own copy of the items, while the grid column binds to the
            // list itself.
            comboBoxMapsTo.Items.AddRange(mapsToTypes.ToArray());
            mapsToDataGridViewComboBoxColumn.DataSource = mapsToTypes;

            // Lets make that steps label come up bold, like the rest of them.
            collapsibleLabelSteps.OtherCtrl = dataGridViewTableView;
            // Lines[0] is read below, so the label's text must already be set by
            // InitializeComponent. If that text were empty, Lines would have no entries and the
            // indexing would throw.
            RichTextBox rte = collapsibleLabelSteps.RichTextBox;
            Font oldFont = rte.Font;

            // bold the first line up until the newline:
            rte.Select(0, rte.Lines[0].Length);
            rte.SelectionFont = new Font(oldFont, FontStyle.Bold);

            this.helpProvider1.HelpNamespace = "http://www.orm-help.example/reverse-engineering-class-view.html";
            // Starts collapsed, overriding the Expanded state that InitializeComponent assigns.
            this.collapsibleLabelSteps.State = CollapsibleLabel.CollapsedState.Collapsed;
        }

        /// <summary>
        /// Additional properties for this control.
        /// </summary>
        public ReverseProperties Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        /// <summary>
        /// The possible values to "Map To".
        /// </summary>
        public static ArrayList MapsToTypes
		{
			get {return mapsToTypes;}
		}

		/// <summary>
		/// User readable status message when all goes wrong
		/// </summary>
		public static string StatusErrorMessage
		{
			get {
				return "Todo";
			}
		}

        public string HelpNamespace
        {
            get { return helpProvider1.HelpNamespace; }
            set { helpProvider1.HelpNamespace = value; }
        }

        /// <summary>
        /// The components container holds the tooltip and the binding source, so disposing it
        /// releases them before the base control disposes its child controls.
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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.CollapsibleLabel collapsibleLabelSteps;
        private System.Windows.Forms.CheckBox checkBoxGenerateSelected;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.Button buttonInvertSelection;
        private System.Windows.Forms.DataGridView dataGridViewTableView;
        private System.Windows.Forms.BindingSource bindingSourceGrid;
        private System.Windows.Forms.GroupBox groupBoxGeneration;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn objectTypeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tableNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn classNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn namespaceNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn mapsToDataGridViewComboBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn lockedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn generateDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewLinkColumn statusDataGridViewLinkBoxColumn;
        private System.Windows.Forms.GroupBox groupBoxMapping;
        private System.Windows.Forms.CheckBox checkBoxMapViews;
        private System.Windows.Forms.CheckBox checkBoxMapTables;
        private System.Windows.Forms.CheckBox checkBoxLockSelected;
        private System.Windows.Forms.ComboBox comboBoxMapsTo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxNamespace;
        private System.Windows.Forms.Label label1;
		
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassViewMainCtrl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.checkBoxGenerateSelected = new System.Windows.Forms.CheckBox();
			this.checkBoxMapViews = new System.Windows.Forms.CheckBox();
			this.checkBoxMapTables = new System.Windows.Forms.CheckBox();
			this.checkBoxLockSelected = new System.Windows.Forms.CheckBox();
			this.comboBoxMapsTo = new System.Windows.Forms.ComboBox();
			this.textBoxNamespace = new System.Windows.Forms.TextBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.collapsibleLabelSteps = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.CollapsibleLabel();
			this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
			this.buttonInvertSelection = new System.Windows.Forms.Button();
			this.dataGridViewTableView = new System.Windows.Forms.DataGridView();
			this.objectTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tableNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.classNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.namespaceNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mapsToDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.lockedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.generateDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.statusDataGridViewLinkBoxColumn = new System.Windows.Forms.DataGridViewLinkColumn();
			this.bindingSourceGrid = new System.Windows.Forms.BindingSource(this.components);
			this.groupBoxGeneration = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.groupBoxMapping = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTableView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceGrid)).BeginInit();
			this.groupBoxGeneration.SuspendLayout();
			this.panel1.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBoxMapping.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxGenerateSelected
			// 
			this.checkBoxGenerateSelected.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxGenerateSelected.Location = new System.Drawing.Point(6, 52);
			this.checkBoxGenerateSelected.Name = "checkBoxGenerateSelected";
			this.checkBoxGenerateSelected.Size = new System.Drawing.Size(161, 25);
			this.checkBoxGenerateSelected.TabIndex = 4;
			this.checkBoxGenerateSelected.Text = "Check selected rows";
			this.toolTip1.SetToolTip(this.checkBoxGenerateSelected, "Generate all selected classes");
			this.checkBoxGenerateSelected.CheckedChanged += new System.EventHandler(this.checkBoxGenerateSelected_CheckedChanged);
			// 
			// checkBoxMapViews
			// 
			this.checkBoxMapViews.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxMapViews.Location = new System.Drawing.Point(6, 127);
			this.checkBoxMapViews.Name = "checkBoxMapViews";
			this.checkBoxMapViews.Size = new System.Drawing.Size(241, 17);
			this.checkBoxMapViews.TabIndex = 13;
			this.checkBoxMapViews.Text = "Map all views";
			this.toolTip1.SetToolTip(this.checkBoxMapViews, "Calculate default mappings for all Views");
			this.checkBoxMapViews.UseVisualStyleBackColor = true;
			this.checkBoxMapViews.CheckedChanged += new System.EventHandler(this.checkBoxMapViews_CheckedChanged);
			// 
			// checkBoxMapTables
			// 
			this.checkBoxMapTables.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxMapTables.Location = new System.Drawing.Point(6, 98);
			this.checkBoxMapTables.Name = "checkBoxMapTables";
			this.checkBoxMapTables.Size = new System.Drawing.Size(241, 20);
			this.checkBoxMapTables.TabIndex = 12;
			this.checkBoxMapTables.Text = "Map all tables";
			this.toolTip1.SetToolTip(this.checkBoxMapTables, "Calculate default mappings for all Tables");
			this.checkBoxMapTables.UseVisualStyleBackColor = true;
			this.checkBoxMapTables.CheckedChanged += new System.EventHandler(this.checkBoxMapTables_CheckedChanged);
			// 
			// checkBoxLockSelected
			// 
			this.checkBoxLockSelected.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxLockSelected.Location = new System.Drawing.Point(6, 66);
			this.checkBoxLockSelected.Name = "checkBoxLockSelected";
			this.checkBoxLockSelected.Size = new System.Drawing.Size(241, 30);
			this.checkBoxLockSelected.TabIndex = 9;
			this.checkBoxLockSelected.Text = "Lock selected classes";
			this.toolTip1.SetToolTip(this.checkBoxLockSelected, "Lock all selected classes");
			this.checkBoxLockSelected.CheckedChanged += new System.EventHandler(this.checkBoxLockSelected_CheckedChanged);
			// 
			// comboBoxMapsTo
			// 
			this.comboBoxMapsTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.helpProvider1.SetHelpKeyword(this.comboBoxMapsTo, "MapTo");
			this.helpProvider1.SetHelpNavigator(this.comboBoxMapsTo, System.Windows.Forms.HelpNavigator.Topic);
			this.comboBoxMapsTo.Location = new System.Drawing.Point(232, 44);
			this.comboBoxMapsTo.Name = "comboBoxMapsTo";
			this.helpProvider1.SetShowHelp(this.comboBoxMapsTo, true);
			this.comboBoxMapsTo.Size = new System.Drawing.Size(121, 21);
			this.comboBoxMapsTo.TabIndex = 8;
			this.toolTip1.SetToolTip(this.comboBoxMapsTo, "Specify the type for all selected classes");
			this.comboBoxMapsTo.SelectedIndexChanged += new System.EventHandler(this.TypeChanged);
			// 
			// textBoxNamespace
			// 
			this.helpProvider1.SetHelpNavigator(this.textBoxNamespace, System.Windows.Forms.HelpNavigator.Topic);
			this.textBoxNamespace.Location = new System.Drawing.Point(232, 17);
			this.textBoxNamespace.Name = "textBoxNamespace";
			this.helpProvider1.SetShowHelp(this.textBoxNamespace, true);
			this.textBoxNamespace.Size = new System.Drawing.Size(120, 20);
			this.textBoxNamespace.TabIndex = 6;
			this.toolTip1.SetToolTip(this.textBoxNamespace, "Specify the namespace for all selected classes");
			this.textBoxNamespace.TextChanged += new System.EventHandler(this.NamespaceChanged);
			// 
			// collapsibleLabelSteps
			// 
			this.collapsibleLabelSteps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.collapsibleLabelSteps.BackColor = System.Drawing.SystemColors.Info;
			this.collapsibleLabelSteps.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.collapsibleLabelSteps.HideText = "Show step-by-step instructions...";
			this.collapsibleLabelSteps.Location = new System.Drawing.Point(3, 3);
			this.collapsibleLabelSteps.Name = "collapsibleLabelSteps";
			this.collapsibleLabelSteps.Size = new System.Drawing.Size(761, 95);
			this.collapsibleLabelSteps.State = Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.CollapsibleLabel.CollapsedState.Expanded;
			this.collapsibleLabelSteps.TabIndex = 6;
			this.collapsibleLabelSteps.Text = resources.GetString("collapsibleLabelSteps.Text");
			// 
			// checkBoxSelectAll
			// 
			this.checkBoxSelectAll.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxSelectAll.Location = new System.Drawing.Point(6, 29);
			this.checkBoxSelectAll.Name = "checkBoxSelectAll";
			this.checkBoxSelectAll.Size = new System.Drawing.Size(161, 17);
			this.checkBoxSelectAll.TabIndex = 5;
			this.checkBoxSelectAll.Text = "Check/ Uncheck &all";
			this.checkBoxSelectAll.UseVisualStyleBackColor = true;
			this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
			// 
			// buttonInvertSelection
			// 
			this.buttonInvertSelection.Location = new System.Drawing.Point(6, 83);
			this.buttonInvertSelection.Name = "buttonInvertSelection";
			this.buttonInvertSelection.Size = new System.Drawing.Size(101, 26);
			this.buttonInvertSelection.TabIndex = 6;
			this.buttonInvertSelection.Text = "Invert selection";
			this.buttonInvertSelection.UseVisualStyleBackColor = true;
			this.buttonInvertSelection.Click += new System.EventHandler(this.buttonInvertSelection_Click);
			// 
			// dataGridViewTableView
			// 
			this.dataGridViewTableView.AllowUserToAddRows = false;
			this.dataGridViewTableView.AllowUserToDeleteRows = false;
			this.dataGridViewTableView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewTableView.AutoGenerateColumns = false;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewTableView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewTableView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewTableView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.objectTypeDataGridViewTextBoxColumn,
            this.tableNameDataGridViewTextBoxColumn,
            this.classNameDataGridViewTextBoxColumn,
            this.namespaceNameDataGridViewTextBoxColumn,
            this.mapsToDataGridViewComboBoxColumn,
            this.lockedDataGridViewCheckBoxColumn,
            this.generateDataGridViewCheckBoxColumn,
            this.statusDataGridViewLinkBoxColumn});
			this.dataGridViewTableView.DataSource = this.bindingSourceGrid;
			this.dataGridViewTableView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewTableView.Location = new System.Drawing.Point(3, 104);
			this.dataGridViewTableView.Name = "dataGridViewTableView";
			this.dataGridViewTableView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewTableView.Size = new System.Drawing.Size(761, 222);
			this.dataGridViewTableView.TabIndex = 8;
			this.dataGridViewTableView.RowHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTableView_RowHeaderMouseDoubleClick);
			this.dataGridViewTableView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewTableView_DataError);
			this.dataGridViewTableView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewTableView_DataBindingComplete);
			this.dataGridViewTableView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTableView_CellContentClick);
			// 
			// objectTypeDataGridViewTextBoxColumn
			// 
			this.objectTypeDataGridViewTextBoxColumn.DataPropertyName = "ObjectType";
			this.objectTypeDataGridViewTextBoxColumn.HeaderText = "Type";
			this.objectTypeDataGridViewTextBoxColumn.Name = "objectTypeDataGridViewTextBoxColumn";
			this.objectTypeDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// tableNameDataGridViewTextBoxColumn
			// 
			this.tableNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.tableNameDataGridViewTextBoxColumn.DataPropertyName = "TableName";
			this.tableNameDataGridViewTextBoxColumn.FillWeight = 75F;
			this.tableNameDataGridViewTextBoxColumn.HeaderText = "Table/View Name";
			this.tableNameDataGridViewTextBoxColumn.Name = "tableNameDataGridViewTextBoxColumn";
			this.tableNameDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// classNameDataGridViewTextBoxColumn
			// 
			this.classNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.classNameDataGridViewTextBoxColumn.DataPropertyName = "ClassName";
			this.classNameDataGridViewTextBoxColumn.HeaderText = "Class";
			this.classNameDataGridViewTextBoxColumn.Name = "classNameDataGridViewTextBoxColumn";
			// 
			// namespaceNameDataGridViewTextBoxColumn
			// 
			this.namespaceNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.namespaceNameDataGridViewTextBoxColumn.DataPropertyName = "NamespaceName";
			this.namespaceNameDataGridViewTextBoxColumn.HeaderText = "Namespace";
			this.namespaceNameDataGridViewTextBoxColumn.Name = "namespaceNameDataGridViewTextBoxColumn";
			// 
			// mapsToDataGridViewComboBoxColumn
			// 
			this.mapsToDataGridViewComboBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mapsToDataGridViewComboBoxColumn.DataPropertyName = "MapsTo";
			this.mapsToDataGridViewComboBoxColumn.FillWeight = 25F;
			this.mapsToDataGridViewComboBoxColumn.HeaderText = "MapsTo";
			this.mapsToDataGridViewComboBoxColumn.Name = "mapsToDataGridViewComboBoxColumn";
			this.mapsToDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.mapsToDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// lockedDataGridViewCheckBoxColumn
			// 
			this.lockedDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.lockedDataGridViewCheckBoxColumn.DataPropertyName = "Locked";
			this.lockedDataGridViewCheckBoxColumn.FillWeight = 25F;
			this.lockedDataGridViewCheckBoxColumn.HeaderText = "Locked";
			this.lockedDataGridViewCheckBoxColumn.Name = "lockedDataGridViewCheckBoxColumn";
			this.lockedDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// generateDataGridViewCheckBoxColumn
			// 
			this.generateDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.generateDataGridViewCheckBoxColumn.DataPropertyName = "Generate";
			this.generateDataGridViewCheckBoxColumn.FillWeight = 25F;
			this.generateDataGridViewCheckBoxColumn.HeaderText = "Generate";
			this.generateDataGridViewCheckBoxColumn.Name = "generateDataGridViewCheckBoxColumn";
			this.generateDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			// 
			// statusDataGridViewLinkBoxColumn
			// 
			this.statusDataGridViewLinkBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.statusDataGridViewLinkBoxColumn.DataPropertyName = "Status";
			this.statusDataGridViewLinkBoxColumn.HeaderText = "Status";
			this.statusDataGridViewLinkBoxColumn.Name = "statusDataGridViewLinkBoxColumn";
			this.statusDataGridViewLinkBoxColumn.ReadOnly = true;
			this.statusDataGridViewLinkBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.statusDataGridViewLinkBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.statusDataGridViewLinkBoxColumn.TrackVisitedState = false;
			this.statusDataGridViewLinkBoxColumn.Width = 68;
			// 
			// bindingSourceGrid
			// 
			this.bindingSourceGrid.DataSource = typeof(Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.DataBind);
			// 
			// groupBoxGeneration
			// 
			this.groupBoxGeneration.Controls.Add(this.checkBoxGenerateSelected);
			this.groupBoxGeneration.Controls.Add(this.buttonInvertSelection);
			this.groupBoxGeneration.Controls.Add(this.checkBoxSelectAll);
			this.groupBoxGeneration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxGeneration.Location = new System.Drawing.Point(0, 0);
			this.groupBoxGeneration.Name = "groupBoxGeneration";
			this.groupBoxGeneration.Size = new System.Drawing.Size(301, 149);
			this.groupBoxGeneration.TabIndex = 9;
			this.groupBoxGeneration.TabStop = false;
			this.groupBoxGeneration.Text = "Source Generation";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.splitContainer1);
			this.panel1.Location = new System.Drawing.Point(3, 332);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(761, 149);
			this.panel1.TabIndex = 11;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.groupBoxMapping);
			this.splitContainer1.Panel1MinSize = 300;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.groupBoxGeneration);
			this.splitContainer1.Panel2MinSize = 100;
			this.splitContainer1.Size = new System.Drawing.Size(761, 149);
			this.splitContainer1.SplitterDistance = 456;
			this.splitContainer1.TabIndex = 0;
			// 
			// groupBoxMapping
			// 
			this.groupBoxMapping.Controls.Add(this.checkBoxMapViews);
			this.groupBoxMapping.Controls.Add(this.checkBoxMapTables);
			this.groupBoxMapping.Controls.Add(this.checkBoxLockSelected);
			this.groupBoxMapping.Controls.Add(this.comboBoxMapsTo);
			this.groupBoxMapping.Controls.Add(this.label2);
			this.groupBoxMapping.Controls.Add(this.textBoxNamespace);
			this.groupBoxMapping.Controls.Add(this.label1);
			this.groupBoxMapping.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxMapping.Location = new System.Drawing.Point(0, 0);
			this.groupBoxMapping.Name = "groupBoxMapping";
			this.groupBoxMapping.Size = new System.Drawing.Size(456, 149);
			this.groupBoxMapping.TabIndex = 11;
			this.groupBoxMapping.TabStop = false;
			this.groupBoxMapping.Text = "Mapping";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(180, 21);
			this.label2.TabIndex = 10;
			this.label2.Text = "Change Type for selected classes";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(220, 18);
			this.label1.TabIndex = 7;
			this.label1.Text = "Change Namespace for selected classes";
			// 
			// ClassViewMainCtrl
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dataGridViewTableView);
			this.Controls.Add(this.collapsibleLabelSteps);
			this.Name = "ClassViewMainCtrl";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(767, 484);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewTableView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceGrid)).EndInit();
			this.groupBoxGeneration.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.groupBoxMapping.ResumeLayout(false);
			this.groupBoxMapping.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Handed unchanged to every DataBind created in BindModelToGrid.
        /// </summary>
        private ReverseProperties properties;
        private TreeGenModel model;
        #region Data Binding

        /// <summary>
        /// The model we are wrapping to manipulate
        /// </summary>
        public TreeGenModel Model
        {
            get { return model; }
            // Assigning null stores it but leaves the grid showing the rows from the previous
            // model.
            set 
            { 
                model = value;
                if (model != null)
                {
                    BindModelToGrid();
                }
            }
        }
        /// <summary>
        /// Static, so one value is shared by every instance of this control and read through
        /// NotifyChanges.
        /// </summary>
        static bool notifyChanges = true;

        /// <summary>
        /// Rebuilt on each bind; SelectionList reads it, so Model must have been set before that
        /// property is used.
        /// </summary>
        GridBindingList dataBindList;

        /// <summary>
        /// Rebuilds the row list from scratch. For example, with displayTypes set to cvViews only
        /// (0x02), displayTables is (0x02 &amp; 0x01) == 0x01, which is false, so only view nodes
        /// become rows.
        /// </summary>
        private void BindModelToGrid()
        {
            executeEvent = false;
            dataBindList = new GridBindingList();

            bool displayTables = (displayTypes & DisplayTypes.cvTables) == DisplayTypes.cvTables;
            bool displayViews = (displayTypes & DisplayTypes.cvViews) == DisplayTypes.cvViews;

            var children = model.getTableRootNode().children();
            if (children != null) 
            {
                foreach (object child in model.getTableRootNode().children())
                {

                    // Children that are not TreeLevel2 are skipped without a row.
                    TreeLevel2 t2 = child as TreeLevel2;
                    if (t2 != null)
                    {
                        // && binds tighter than ||, so a node is kept when it is a view and views
                        // are shown, or a table and tables are shown.
                        if (t2.IsView && displayViews || !t2.IsView && displayTables)
                        {
                            DataBind db = new DataBind(t2, properties);
                            dataBindList.Add(db);
                        }
                    }
                }
            }

            bindingSourceGrid.DataSource = dataBindList;
            // Sorting by ObjectType groups tables and views; the sort is set only when the list
            // has rows.
            if (dataBindList.Count > 0)
                bindingSourceGrid.Sort = objectTypeDataGridViewTextBoxColumn.DataPropertyName;
            // The Type column only tells rows apart when both kinds are listed, so it is hidden
            // otherwise.
            objectTypeDataGridViewTextBoxColumn.Visible = (displayTables && displayViews);
            dataGridViewTableView.AutoResizeColumns();
            checkBoxMapTables.Checked = model.Settings.mapTables;
            checkBoxMapTables.Enabled = displayTables;
            checkBoxMapViews.Checked = model.Settings.mapViews;
            checkBoxMapViews.Enabled = displayViews;
            executeEvent = true;
        }

        #endregion
 
        #region DataGridEvents

        /// <summary>
        /// Will change the namespace on all selected classes to the specified value.
        /// In case of errors the model will become invalid so we need to call validate.
        /// </summary>
        private void NamespaceChanged(object sender, EventArgs e)
        {

            // Runs from TextChanged, so each keystroke writes the whole current text to every
            // selected row and then validates. With no rows selected, it still validates but skips
            // the refresh.
            foreach (DataGridViewRow row in dataGridViewTableView.SelectedRows)
            {
                DataBind db = (DataBind)row.DataBoundItem;
                db.NamespaceName = textBoxNamespace.Text;
            }
            model.validate(false);
            if (dataGridViewTableView.SelectedRows.Count > 0)
            {
                dataGridViewTableView.Refresh();
            }
        }

        /// <summary>
        /// Will change the type on all selected classes to the specified value.
        /// In case of changes the all tabs need  to be refresehed.
        /// In case of errors the model will become invalid so we need to call validate.
        /// </summary>
        private void TypeChanged(object sender, EventArgs e)
        {

            // With more than allowableRows selected, notifyChanges is false during RefreshTabs and
            // validate receives true; otherwise validate receives false. The flag is reset to true
            // afterwards in both cases. This handler does not test executeEvent.
            DataGridViewSelectedRowCollection rows = dataGridViewTableView.SelectedRows;
            if (rows.Count > allowableRows)
            {
                notifyChanges = false; // for performace, stop notification
                mainForm.RefreshTabs();
            }
            foreach (DataGridViewRow row in rows)
            {
                DataBind db = (DataBind)row.DataBoundItem;
                db.MapsTo = comboBoxMapsTo.Text;
            }
            model.validate(!notifyChanges);
            notifyChanges = true;
            if (rows.Count > 0)
            {
                dataGridViewTableView.Refresh();
            }
        }

        /// <summary>
        /// Will change the lockstate for all selected classes.
        /// </summary>
        private void checkBoxLockSelected_CheckedChanged(object sender, EventArgs e)
        {
            // Skipped during binding so that changing the checkbox in code does not rewrite the
            // lock state of the selected rows.
            if (!executeEvent)
                return;
            DataGridViewSelectedRowCollection rows = dataGridViewTableView.SelectedRows;
            foreach (DataGridViewRow row in rows)
            {
                DataBind db = (DataBind)row.DataBoundItem;
                db.Locked = checkBoxLockSelected.Checked;
            }
            if (rows.Count > 0)
            {
                dataGridViewTableView.Refresh();
            }
        }
        #endregion
        /// <summary>
        /// Returns true if the tab should check if a valid/complete model of classes is required
        /// towards the DataTier/Model tab.
        /// This is only false if the tab has forced a switch of page.
        /// </summary>
        public static bool NotifyChanges
        {
            get { return notifyChanges; }
        }

        private void ClassViewMainCtrl_MouseUp(object sender, MouseEventArgs e)
        {
        }

        public System.Collections.IList SelectionList
        {
            // Returns the generated-class objects of rows whose node action is 1, in dataBindList
            // order. Rows with any other action value are left out.
            get
            {
                System.Collections.ArrayList names = new System.Collections.ArrayList();
                foreach (DataBind db in dataBindList)
                {
                    if (db.ClassNode.getAction() == 1)
                    {
                        names.Add(db.ClassNode.getGenClass());
                    }
                }
                return names;
            }
        }


        private void checkBoxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Acts on every bound row, not only selected ones, and does not test executeEvent.
            foreach (DataBind db in bindingSourceGrid.List)
            {
                db.Generate = checkBoxSelectAll.Checked;
            }

            dataGridViewTableView.Refresh();

        }

        /// <summary>
        /// Toggles Selected on every row. With FullRowSelect, this flips the set of rows that the
        /// batch namespace, type, lock and generate controls act on.
        /// </summary>
        private void buttonInvertSelection_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridViewTableView.Rows)
            {
                row.Selected = !row.Selected;
            }

        }

        /// <summary>
        /// Handling this event, even with an empty body, stops the grid from showing its default
        /// error dialog when a cell value fails to convert.
        /// </summary>
        private void dataGridViewTableView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void dataGridViewTableView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the Status link column open the dialog; RowIndex -1 is the column
            // header row.
            if (dataGridViewTableView.Columns[e.ColumnIndex] == statusDataGridViewLinkBoxColumn &&
                e.RowIndex != -1)
            {
                DataBind db = (DataBind)dataGridViewTableView.Rows[e.RowIndex].DataBoundItem;
                // Shown modally for the clicked row's class node, so the grid waits until the
                // dialog closes.
                MappingErrorForm mef = new MappingErrorForm(db.ClassNode);
                mef.ShowDialog();
            }
        }

        private void checkBoxMapTables_CheckedChanged(object sender, EventArgs e)
        {
            if (!executeEvent)
                return;
            // Tabs are refreshed first only when this control sits on the class view tab. The
            // second argument to PerformDefaultMapping is false here for tables and true in the
            // views handler below.
            if (parentIsClassViewTab)
            {
                mainForm.RefreshTabs();
            }
            model.PerformDefaultMapping(checkBoxMapTables.Checked, false);
            dataGridViewTableView.Refresh();
        }

        private void checkBoxMapViews_CheckedChanged(object sender, EventArgs e)
        {
            if (!executeEvent)
                return;

            if (parentIsClassViewTab)
            {
                mainForm.RefreshTabs();
            }
            model.PerformDefaultMapping(checkBoxMapViews.Checked, true);
            dataGridViewTableView.Refresh();
        }

        private void dataGridViewTableView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // A Reset follows a full rebind, such as BindModelToGrid assigning DataSource. Each
            // row whose node action is greater than 1 then gets a read-only Generate cell.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                foreach (DataGridViewRow row in dataGridViewTableView.Rows)
                { 
                    DataBind db = row.DataBoundItem as DataBind;
                    if (db != null && db.ClassNode.getAction() > 1)
                    {
                        row.Cells[this.generateDataGridViewCheckBoxColumn.Name].ReadOnly = true;
                    }
                }
            }
        }

        private void dataGridViewTableView_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A RowIndex of -1 is the column header row, so a double-click there is ignored.
            if (e.RowIndex > -1)
            {
                DataBind db = (DataBind)dataGridViewTableView.Rows[e.RowIndex].DataBoundItem;
                mainForm.SelectNodeInAdvancedView(db.ClassNode);
            }
        }

        private void checkBoxGenerateSelected_CheckedChanged(object sender, EventArgs e)
        {
            // Sets Generate on the selected rows only, copying the checkbox state, and does not
            // test executeEvent.
            foreach (DataGridViewRow row in dataGridViewTableView.SelectedRows)
            {
                DataBind db = (DataBind)row.DataBoundItem;
                db.Generate = checkBoxGenerateSelected.Checked;
            }

            dataGridViewTableView.Refresh();
        }
    }
}
