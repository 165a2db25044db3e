/*
 * A details page that lays out a relationship editor: a "Relates to" combo box on the left, a
 * join-table checkbox and combo box in a panel on the right, "Managed" and "Dependent" checkboxes,
 * and a two-column editable list view filling the rest. The constructor builds the layout first,
 * then loads a resource image strip into the list view's small image list and starts with the
 * join-table combo disabled. The controls are exposed through read-only properties, so other code
 * fills the page and reacts to it through them.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.Data.Dsl.DslPackage
{
    internal class ClassRelationshipsPage : DetailsPageBase
    {
        #region Controls

        protected EditableListView listViewDetails;
        protected System.Windows.Forms.ComboBox comboBoxJoinTable;
        protected System.Windows.Forms.ComboBox comboBoxRelationship;
        protected System.Windows.Forms.CheckBox checkBoxJoinTable;
        protected System.Windows.Forms.Panel panelUseJoinTable;
        protected System.Windows.Forms.Panel panelRelatesTo;
        protected System.Windows.Forms.CheckBox dependentCheckBox;
        protected System.Windows.Forms.CheckBox managedCheckBox;
        private System.Windows.Forms.ColumnHeader columnOne;
        private System.Windows.Forms.ColumnHeader columnTwo;
        private System.Windows.Forms.Label labelClass;

        #endregion

        /// <summary>
        /// Constructor for <see cref="ClassRelationshipsPage"/>
        /// </summary>
        public ClassRelationshipsPage()
        {
            this.InitializeComponent();

            // load the Image strip as an ImageList for the ListViewDetails control & set the transparent color
            Image listViewImages = DslPackageResourceManager.Default.GetObject("301") as Image;
            // When the resource is missing or is not an Image, this step is skipped and the list
            // view keeps no small image list.
            if (listViewImages != null)
            {
                this.listViewDetails.SmallImageList = new ImageList();
                // AddStrip slices the strip into images of the ImageList's ImageSize, which is
                // 16x16 when left unset, so the strip height must match that size.
                this.listViewDetails.SmallImageList.Images.AddStrip(listViewImages);
                this.listViewDetails.SmallImageList.TransparentColor = Color.White;
            }

            // This overrides the value 1 set in InitializeComponent, so it must run after that
            // call.
            this.listViewDetails.ComboIndentFactor = 2;
            // The combo starts disabled whatever the join-table checkbox shows.
            this.comboBoxJoinTable.Enabled = false;
        }

        /// <summary>
        /// Columns 0 and 1 exist only because InitializeComponent adds exactly two headers, so this
        /// method relies on that layout.
        /// </summary>
        internal void UpdateListViewColumnNames(string firstColumnTitle, string secondColumnTitle)
        {
            this.listViewDetails.Columns[0].Text = firstColumnTitle;
            this.listViewDetails.Columns[1].Text = secondColumnTitle;
        }

        #region Component initialization code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassRelationshipsPage));
            this.listViewDetails = new EditableListView();
            this.columnOne = new System.Windows.Forms.ColumnHeader();
            this.columnTwo = new System.Windows.Forms.ColumnHeader();
            this.comboBoxJoinTable = new System.Windows.Forms.ComboBox();
            this.comboBoxRelationship = new System.Windows.Forms.ComboBox();
            this.checkBoxJoinTable = new System.Windows.Forms.CheckBox();
            this.labelClass = new System.Windows.Forms.Label();
            this.panelUseJoinTable = new System.Windows.Forms.Panel();
            this.panelRelatesTo = new System.Windows.Forms.Panel();
            this.dependentCheckBox = new System.Windows.Forms.CheckBox();
            this.managedCheckBox = new System.Windows.Forms.CheckBox();
            this.panelUseJoinTable.SuspendLayout();
            this.panelRelatesTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewDetails
            // 
            this.listViewDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnOne,
            this.columnTwo});
            this.listViewDetails.ComboIndentFactor = 1;
            this.listViewDetails.DisabledColumns = ((System.Collections.ArrayList)(resources.GetObject("listViewDetails.DisabledColumns")));
            this.listViewDetails.EvenRowBackgroundColor = System.Drawing.Color.FromArgb(248, 248, 248);
            this.listViewDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewDetails.FullRowSelect = true;
            this.listViewDetails.GridLines = true;
            this.listViewDetails.Location = new System.Drawing.Point(3, 31);
            this.listViewDetails.Name = "listViewDetails";
            this.listViewDetails.OddRowBackgroundColor = System.Drawing.Color.White;
            this.listViewDetails.OwnerDraw = true;
            this.listViewDetails.Size = new System.Drawing.Size(894, 236);
            this.listViewDetails.TabIndex = 4;
            this.listViewDetails.UseCompatibleStateImageBehavior = false;
            this.listViewDetails.View = System.Windows.Forms.View.Details;
            // 
            // columnOne
            // 
            this.columnOne.Text = "Owner End";
            this.columnOne.Width = 332;
            // 
            // columnTwo
            // 
            this.columnTwo.Text = "Target End";
            this.columnTwo.Width = 369;
            // 
            // comboBoxJoinTable
            // 
            this.comboBoxJoinTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxJoinTable.FormattingEnabled = true;
            this.comboBoxJoinTable.Location = new System.Drawing.Point(129, 0);
            this.comboBoxJoinTable.Name = "comboBoxJoinTable";
            this.comboBoxJoinTable.Size = new System.Drawing.Size(210, 21);
            this.comboBoxJoinTable.TabIndex = 7;
            // 
            // comboBoxRelationship
            // 
            this.comboBoxRelationship.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxRelationship.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelationship.FormattingEnabled = true;
            this.comboBoxRelationship.Location = new System.Drawing.Point(81, 0);
            this.comboBoxRelationship.Name = "comboBoxRelationship";
            this.comboBoxRelationship.Size = new System.Drawing.Size(242, 21);
            this.comboBoxRelationship.Sorted = true;
            this.comboBoxRelationship.TabIndex = 6;
            // 
            // checkBoxJoinTable
            // 
            this.checkBoxJoinTable.AutoSize = true;
            this.checkBoxJoinTable.Location = new System.Drawing.Point(20, 2);
            this.checkBoxJoinTable.Name = "checkBoxJoinTable";
            this.checkBoxJoinTable.Size = new System.Drawing.Size(93, 17);
            this.checkBoxJoinTable.TabIndex = 5;
            this.checkBoxJoinTable.Text = "Use join table:";
            this.checkBoxJoinTable.UseVisualStyleBackColor = true;
            // 
            // labelClass
            // 
            this.labelClass.AutoSize = true;
            this.labelClass.Location = new System.Drawing.Point(6, 3);
            this.labelClass.Name = "labelClass";
            this.labelClass.Size = new System.Drawing.Size(58, 13);
            this.labelClass.TabIndex = 3;
            this.labelClass.Text = "Relates to:";
            // 
            // panelUseJoinTable
            // 
            this.panelUseJoinTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUseJoinTable.AutoSize = true;
            this.panelUseJoinTable.Controls.Add(this.checkBoxJoinTable);
            this.panelUseJoinTable.Controls.Add(this.comboBoxJoinTable);
            this.panelUseJoinTable.Location = new System.Drawing.Point(381, 3);
            this.panelUseJoinTable.Name = "panelUseJoinTable";
            this.panelUseJoinTable.Size = new System.Drawing.Size(342, 24);
            this.panelUseJoinTable.TabIndex = 8;
            // 
            // panelRelatesTo
            // 
            this.panelRelatesTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelRelatesTo.Controls.Add(this.comboBoxRelationship);
            this.panelRelatesTo.Controls.Add(this.labelClass);
            this.panelRelatesTo.Location = new System.Drawing.Point(16, 3);
            this.panelRelatesTo.Name = "panelRelatesTo";
            this.panelRelatesTo.Size = new System.Drawing.Size(344, 24);
            this.panelRelatesTo.TabIndex = 9;
            // 
            // dependentCheckBox
            // 
            this.dependentCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dependentCheckBox.AutoSize = true;
            this.dependentCheckBox.Location = new System.Drawing.Point(818, 5);
            this.dependentCheckBox.Name = "dependentCheckBox";
            this.dependentCheckBox.Size = new System.Drawing.Size(79, 17);
            this.dependentCheckBox.TabIndex = 10;
            this.dependentCheckBox.Text = "Dependent";
            this.dependentCheckBox.UseVisualStyleBackColor = true;
            // 
            // managedCheckBox
            // 
            this.managedCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.managedCheckBox.AutoSize = true;
            this.managedCheckBox.Location = new System.Drawing.Point(741, 5);
            this.managedCheckBox.Name = "managedCheckBox";
            this.managedCheckBox.Size = new System.Drawing.Size(71, 17);
            this.managedCheckBox.TabIndex = 10;
            this.managedCheckBox.Text = "Managed";
            this.managedCheckBox.UseVisualStyleBackColor = true;
            // 
            // ClassRelationshipsPage
            // 
            this.Controls.Add(this.managedCheckBox);
            this.Controls.Add(this.dependentCheckBox);
            this.Controls.Add(this.panelRelatesTo);
            this.Controls.Add(this.panelUseJoinTable);
            this.Controls.Add(this.listViewDetails);
            this.Name = "ClassRelationshipsPage";
            this.Size = new System.Drawing.Size(900, 270);
            this.panelUseJoinTable.ResumeLayout(false);
            this.panelUseJoinTable.PerformLayout();
            this.panelRelatesTo.ResumeLayout(false);
            this.panelRelatesTo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Properties

        /// <summary>
        /// These accessors return the live controls themselves, so callers change this page
        /// directly.
        /// </summary>
        internal ComboBox ComboBoxRelationship
        {
            get { return this.comboBoxRelationship; }
        }

        internal ComboBox ComboBoxJoinTable
        {
            get { return this.comboBoxJoinTable; }
        }

        internal EditableListView ListViewDetails
        {
            get { return this.listViewDetails; }
        }

        internal CheckBox CheckBoxJoinTable
        {
            get { return this.checkBoxJoinTable; }
        }

        internal CheckBox DependentCheckBox
        {
            get { return this.dependentCheckBox; }
        }

        internal CheckBox ManagedCheckBox
        {
            get { return this.managedCheckBox; }
        }

        #endregion
    }
}
