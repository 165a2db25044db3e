/*
 * Hosts the stored procedure mapping panel: a Map Procedure check box, a read-only box for the
 * procedure name and an editable three-column grid of parameter, column and property names. The
 * controls are exposed only through internal properties, so the controller fills them and reacts
 * to them while the view only lays them out.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Telerik.Data.Dsl.DslPackage;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Class for a CUD Operation Mapping Component view.
    /// </summary>
    public class CUDMappingDetailsView : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ColumnHeader parameterName;
        private ColumnHeader columnName;
        private ColumnHeader propertyName;
        private TextBox procedureNameTextBox;
        private CheckBox mapProcedureCheckBox;
        /// <summary>
        /// The grid's headers total 266 + 263 + 169 = 698 pixels, which fits inside its 702-pixel
        /// width; rows alternate a light gray and a white background.
        /// </summary>
        protected EditableListView parameterMappingListView;

        internal CheckBox MapProcedureCheckBox
        {
            get { return this.mapProcedureCheckBox; }
        }

        internal TextBox ProcedureNameTextBox
        {
            get { return this.procedureNameTextBox; }
        }

        internal EditableListView ParametersMappingListView
        {
            get { return this.parameterMappingListView; }
        }

        /// <summary>
        /// Initializes a view with its components.
        /// </summary>
        public CUDMappingDetailsView()
        {
            this.InitializeComponent();
            // Fills its parent, and the grid's anchor on all four sides lets it stretch with the
            // panel.
            this.Dock = DockStyle.Fill;
            this.TabIndex = 0;

            // An image strip from the package resources, if it loads as an Image, is sliced by
            // AddStrip into the grid's small images at the list's ImageSize, with white drawn as
            // transparent.
            Image stripImage = DslPackageResourceManager.Default.GetObject("301") as Image;
            if (stripImage != null)
            {
                parameterMappingListView.SmallImageList = new ImageList();
                parameterMappingListView.SmallImageList.Images.AddStrip(stripImage);
                parameterMappingListView.SmallImageList.TransparentColor = Color.White;
            }
        }

        /// <summary>
        /// Cleans up all resources that are being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed, otherwise false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes components of the view.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUDMappingDetailsView));
            this.procedureNameTextBox = new System.Windows.Forms.TextBox();
            this.mapProcedureCheckBox = new System.Windows.Forms.CheckBox();
            this.parameterMappingListView = new Telerik.Data.Dsl.DslPackage.EditableListView();
            this.parameterName = new System.Windows.Forms.ColumnHeader();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.propertyName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // procedureNameTextBox
            // 
            this.procedureNameTextBox.Location = new System.Drawing.Point(151, 7);
            this.procedureNameTextBox.Name = "procedureNameTextBox";
            this.procedureNameTextBox.ReadOnly = true;
            this.procedureNameTextBox.Size = new System.Drawing.Size(436, 20);
            this.procedureNameTextBox.TabIndex = 17;
            // 
            // checkbox
            // 
            this.mapProcedureCheckBox.AutoSize = true;
            this.mapProcedureCheckBox.Location = new System.Drawing.Point(11, 10);
            this.mapProcedureCheckBox.Name = "mapProcedureCheckBox";
            this.mapProcedureCheckBox.Size = new System.Drawing.Size(99, 17);
            this.mapProcedureCheckBox.TabIndex = 18;
            this.mapProcedureCheckBox.Text = "Map Procedure";
            this.mapProcedureCheckBox.UseVisualStyleBackColor = true;
            // 
            // parameterMappingListView
            // 
            this.parameterMappingListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.parameterMappingListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.parameterName,
            this.columnName,
            this.propertyName});
            this.parameterMappingListView.ComboIndentFactor = 1;
            this.parameterMappingListView.DisabledColumns = ((System.Collections.ArrayList)(resources.GetObject("parameterMappingListView.DisabledColumns")));
            this.parameterMappingListView.EvenRowBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.parameterMappingListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.parameterMappingListView.FullRowSelect = true;
            this.parameterMappingListView.GridLines = true;
            this.parameterMappingListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.parameterMappingListView.Location = new System.Drawing.Point(3, 31);
            this.parameterMappingListView.MultiSelect = false;
            this.parameterMappingListView.Name = "parameterMappingListView";
            this.parameterMappingListView.OddRowBackgroundColor = System.Drawing.Color.White;
            this.parameterMappingListView.OwnerDraw = true;
            this.parameterMappingListView.Size = new System.Drawing.Size(702, 154);
            this.parameterMappingListView.TabIndex = 10;
            this.parameterMappingListView.UseCompatibleStateImageBehavior = false;
            this.parameterMappingListView.View = System.Windows.Forms.View.Details;
            // 
            // parameterName
            // 
            this.parameterName.Text = "Parameter Name";
            this.parameterName.Width = 266;
            // 
            // columnName
            // 
            this.columnName.Text = "Column Name";
            this.columnName.Width = 263;
            // 
            // propertyName
            // 
            this.propertyName.Text = "Property Name";
            this.propertyName.Width = 169;
            // 
            // CUDMappingDetailsView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.mapProcedureCheckBox);
            this.Controls.Add(this.procedureNameTextBox);
            this.Controls.Add(this.parameterMappingListView);
            this.Name = "CUDMappingDetailsView";
            this.Size = new System.Drawing.Size(708, 190);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
