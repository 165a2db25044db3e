/*
 * Lays out the table mapping page: a combo of tables, an editable list of columns and their mapped
 * class properties, and a default-mapping check box. Internal read-only properties hand these
 * controls to whatever fills them and handles their events. The constructor also loads an image
 * strip for the list's small icons.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// A Control for table respective to the selected class or subclass.
	/// </summary>
	internal class TableMappingsPage : DetailsPageBase
	{
		/// <summary>
		/// Combobox with the suggested tables.
		/// </summary>
		protected System.Windows.Forms.ComboBox comboBoxTables;
		/// <summary>
		/// List with the table's columns and the PropertyDescriptors bond to them.
		/// </summary>
		protected EditableListView listViewDetails;
		/// <summary>
		/// Header order fixes the sub-item indexes in each row: Column is 0, Operation is 1 and
		/// ClassProperty is 2.
		/// </summary>
		private System.Windows.Forms.ColumnHeader column;
		private System.Windows.Forms.ColumnHeader operation;
		private System.Windows.Forms.ColumnHeader property;
        private CheckBox checkBoxUseDefaultMapping;
		private System.Windows.Forms.Label labelMappedTo;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TableMappingsPage" /> class.
		/// </summary>
		public TableMappingsPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Without the resource image the list has no small images. With it, AddStrip splits
			// the strip into images of the list's ImageSize, 16x16 by default, and white pixels
			// become transparent.
			System.Drawing.Image img = DslPackageResourceManager.Default.GetObject("301") as System.Drawing.Image;
			if(img != null)
			{
				listViewDetails.SmallImageList = new System.Windows.Forms.ImageList();
				listViewDetails.SmallImageList.Images.AddStrip(img);
				listViewDetails.SmallImageList.TransparentColor = System.Drawing.Color.White;
			}
		}

		/// <summary>
		/// The list view is anchored on all four sides so it resizes with the page. Its
		/// DisabledColumns value is loaded from the control's resources.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableMappingsPage));
            this.labelMappedTo = new System.Windows.Forms.Label();
            this.comboBoxTables = new System.Windows.Forms.ComboBox();
            this.listViewDetails = new Telerik.Data.Dsl.DslPackage.EditableListView();
            this.column = new System.Windows.Forms.ColumnHeader();
            this.operation = new System.Windows.Forms.ColumnHeader();
            this.property = new System.Windows.Forms.ColumnHeader();
            this.checkBoxUseDefaultMapping = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelMappedTo
            // 
            this.labelMappedTo.AutoSize = true;
            this.labelMappedTo.Location = new System.Drawing.Point(20, 7);
            this.labelMappedTo.Name = "labelMappedTo";
            this.labelMappedTo.Size = new System.Drawing.Size(61, 13);
            this.labelMappedTo.TabIndex = 0;
            this.labelMappedTo.Text = "Mapped to:";
            // 
            // comboBoxTables
            // 
            this.comboBoxTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTables.FormattingEnabled = true;
            this.comboBoxTables.Location = new System.Drawing.Point(87, 4);
            this.comboBoxTables.Name = "comboBoxTables";
            this.comboBoxTables.Size = new System.Drawing.Size(316, 21);
            this.comboBoxTables.TabIndex = 1;
            // 
            // listViewDetails
            // 
            this.listViewDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column,
            this.operation,
            this.property});
            this.listViewDetails.ComboIndentFactor = 1;
            this.listViewDetails.DisabledColumns = ((System.Collections.ArrayList)(resources.GetObject("listViewDetails.DisabledColumns")));
            this.listViewDetails.EvenRowBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.listViewDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDetails.FullRowSelect = true;
            this.listViewDetails.GridLines = true;
            this.listViewDetails.Location = new System.Drawing.Point(3, 31);
            this.listViewDetails.MultiSelect = false;
            this.listViewDetails.Name = "listViewDetails";
            this.listViewDetails.OddRowBackgroundColor = System.Drawing.Color.White;
            this.listViewDetails.OwnerDraw = true;
            this.listViewDetails.Size = new System.Drawing.Size(734, 236);
            this.listViewDetails.TabIndex = 0;
            this.listViewDetails.UseCompatibleStateImageBehavior = false;
            this.listViewDetails.View = System.Windows.Forms.View.Details;
            // 
            // column
            // 
            this.column.Text = "Column";
            this.column.Width = 243;
            // 
            // operation
            // 
            this.operation.Text = "Operation";
            this.operation.Width = 100;
            // 
            // property
            // 
            this.property.Text = "ClassProperty";
            this.property.Width = 317;
            // 
            // checkBoxUseDefaultMapping
            // 
            this.checkBoxUseDefaultMapping.AutoSize = true;
            this.checkBoxUseDefaultMapping.Location = new System.Drawing.Point(440, 6);
            this.checkBoxUseDefaultMapping.Name = "checkBoxUseDefaultMapping";
            this.checkBoxUseDefaultMapping.Size = new System.Drawing.Size(126, 17);
            this.checkBoxUseDefaultMapping.TabIndex = 2;
            this.checkBoxUseDefaultMapping.Text = "Use Default Mapping";
            this.checkBoxUseDefaultMapping.UseVisualStyleBackColor = true;
            // 
            // TableMappingsPage
            // 
            this.Controls.Add(this.checkBoxUseDefaultMapping);
            this.Controls.Add(this.listViewDetails);
            this.Controls.Add(this.comboBoxTables);
            this.Controls.Add(this.labelMappedTo);
            this.Name = "TableMappingsPage";
            this.Size = new System.Drawing.Size(740, 270);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		/// <summary>
		/// Gets the combo with the suggested tables.
		/// </summary>
		/// <value>The combo with the suggested tables.</value>
		internal System.Windows.Forms.ComboBox ComboBoxTables
		{
			get
			{
				return this.comboBoxTables;
			}
		}

		/// <summary>
		/// Gets the list with the columns and the mapping of the columns.
		/// </summary>
		/// <value>The list with the columns and the mapping of the columns.</value>
		internal EditableListView ListViewDetails
		{
			get
			{
				return this.listViewDetails;
			}
		}

        /// <summary>
        /// Gets the check box that toggles the default mapping.
        /// </summary>
        /// <value>The check box that toggles the default mapping.</value>
        internal CheckBox UseDefaultMapping
        {
            // Exposed so the check box state can be read and its events handled outside the page.
            get
            {
                return this.checkBoxUseDefaultMapping;
            }
        }
	}
}
