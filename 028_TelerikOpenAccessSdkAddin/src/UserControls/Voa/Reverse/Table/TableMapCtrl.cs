/*
 * A user control for editing a dictionary-mapped field: it shows the field name, the owner class,
 * the key type and the value type, and hosts a FieldColumnMappingCtrl for that field's column
 * mappings. CreateControls stores the field in mapField, and every later step reads it. Each combo
 * box's selection handler writes the new choice back into the model through Helper. Only when
 * Helper reports an actual change does the handler rebuild the nested mapping control for the same
 * field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class TableMapCtrl : UserControl
    {
        private System.Windows.Forms.Label labelValueType;
        private System.Windows.Forms.Label labelOwnerClass;
        private System.Windows.Forms.ComboBox comboBoxOwnerClass;
        private System.Windows.Forms.ComboBox comboBoxValueType;
        private System.Windows.Forms.Label labelKeyType;
        private System.Windows.Forms.ComboBox comboBoxKeyType;
        private FieldColumnMappingCtrl fieldColumnMappingCtrl1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBoxFieldName;
        private System.Windows.Forms.Label labelFieldName;
        private System.ComponentModel.IContainer components;

        private MdTextBox mdTextBoxFieldName;
        /// <summary>
        /// The field being edited. It is null until a CreateControls overload assigns it, and the
        /// combo box helpers, handlers and SetFieldName all dereference it.
        /// </summary>
        GenField mapField = null;

        public TableMapCtrl()
            : base()
        {
            //This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip created in InitializeComponent, so disposing it releases
            // the tooltip too.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelValueType = new System.Windows.Forms.Label();
            this.labelOwnerClass = new System.Windows.Forms.Label();
            this.comboBoxOwnerClass = new System.Windows.Forms.ComboBox();
            this.comboBoxValueType = new System.Windows.Forms.ComboBox();
            this.labelKeyType = new System.Windows.Forms.Label();
            this.comboBoxKeyType = new System.Windows.Forms.ComboBox();
            this.fieldColumnMappingCtrl1 = new FieldColumnMappingCtrl();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxFieldName = new System.Windows.Forms.TextBox();
            this.labelFieldName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelValueType
            // 
            this.labelValueType.Location = new System.Drawing.Point(8, 72);
            this.labelValueType.Name = "labelValueType";
            this.labelValueType.TabIndex = 10;
            this.labelValueType.Text = "Value Type:";
            // 
            // labelOwnerClass
            // 
            this.labelOwnerClass.Location = new System.Drawing.Point(8, 24);
            this.labelOwnerClass.Name = "labelOwnerClass";
            this.labelOwnerClass.TabIndex = 8;
            this.labelOwnerClass.Text = "Owner Class:";
            // 
            // comboBoxOwnerClass
            // 
            this.helpProvider1.SetHelpKeyword(this.comboBoxOwnerClass, "OwnerClass");
            this.helpProvider1.SetHelpNavigator(this.comboBoxOwnerClass, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxOwnerClass.Location = new System.Drawing.Point(112, 24);
            this.comboBoxOwnerClass.Name = "comboBoxOwnerClass";
            this.helpProvider1.SetShowHelp(this.comboBoxOwnerClass, true);
            this.comboBoxOwnerClass.Size = new System.Drawing.Size(121, 21);
            this.comboBoxOwnerClass.TabIndex = 14;
            this.comboBoxOwnerClass.Text = "comboBoxOwnerClass";
            this.toolTip1.SetToolTip(this.comboBoxOwnerClass, "Choose the class that ownes the many to many collection.");
            this.comboBoxOwnerClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxOwnerClass_SelectedIndexChanged);
            // 
            // comboBoxValueType
            // 
            this.helpProvider1.SetHelpKeyword(this.comboBoxValueType, "ValueType");
            this.helpProvider1.SetHelpNavigator(this.comboBoxValueType, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxValueType.Location = new System.Drawing.Point(112, 72);
            this.comboBoxValueType.Name = "comboBoxValueType";
            this.helpProvider1.SetShowHelp(this.comboBoxValueType, true);
            this.comboBoxValueType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxValueType.TabIndex = 15;
            this.comboBoxValueType.Text = "comboBoxValueType";
            this.toolTip1.SetToolTip(this.comboBoxValueType, "What is the type of the value field?");
            this.comboBoxValueType.SelectedIndexChanged += new System.EventHandler(this.comboBoxValueType_SelectedIndexChanged);
            // 
            // labelKeyType
            // 
            this.labelKeyType.Location = new System.Drawing.Point(8, 48);
            this.labelKeyType.Name = "labelKeyType";
            this.labelKeyType.TabIndex = 16;
            this.labelKeyType.Text = "Key Type:";
            // 
            // comboBoxKeyType
            // 
            this.helpProvider1.SetHelpKeyword(this.comboBoxKeyType, "KeyType");
            this.helpProvider1.SetHelpNavigator(this.comboBoxKeyType, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxKeyType.Location = new System.Drawing.Point(112, 48);
            this.comboBoxKeyType.Name = "comboBoxKeyType";
            this.helpProvider1.SetShowHelp(this.comboBoxKeyType, true);
            this.comboBoxKeyType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxKeyType.TabIndex = 17;
            this.comboBoxKeyType.Text = "comboBoxKeyType";
            this.toolTip1.SetToolTip(this.comboBoxKeyType, "What is the type of the key field?");
            this.comboBoxKeyType.SelectedIndexChanged += new System.EventHandler(this.comboBoxKeyType_SelectedIndexChanged);
            // 
            // fieldColumnMappingCtrl1
            // 
            this.fieldColumnMappingCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldColumnMappingCtrl1.Location = new System.Drawing.Point(0, 112);
            this.fieldColumnMappingCtrl1.Name = "fieldColumnMappingCtrl1";
            this.fieldColumnMappingCtrl1.Size = new System.Drawing.Size(376, 376);
            this.fieldColumnMappingCtrl1.TabIndex = 18;
            // 
            // textBoxFieldName
            // 
            this.textBoxFieldName.Location = new System.Drawing.Point(112, 1);
            this.textBoxFieldName.Name = "textBoxFieldName";
            this.textBoxFieldName.Size = new System.Drawing.Size(121, 20);
            this.textBoxFieldName.TabIndex = 20;
            this.textBoxFieldName.Text = "";
            // 
            // labelFieldName
            // 
            this.labelFieldName.Location = new System.Drawing.Point(8, 1);
            this.labelFieldName.Name = "labelFieldName";
            this.labelFieldName.TabIndex = 19;
            this.labelFieldName.Text = "Field name:";
            // 
            // TableMapCtrl
            // 
            this.Controls.Add(this.textBoxFieldName);
            this.Controls.Add(this.labelFieldName);
            this.Controls.Add(this.comboBoxKeyType);
            this.Controls.Add(this.labelKeyType);
            this.Controls.Add(this.comboBoxValueType);
            this.Controls.Add(this.comboBoxOwnerClass);
            this.Controls.Add(this.labelValueType);
            this.Controls.Add(this.labelOwnerClass);
            this.Controls.Add(this.fieldColumnMappingCtrl1);
            this.Name = "TableMapCtrl";
            this.Size = new System.Drawing.Size(376, 488);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Write-only. One value goes to both this control's HelpProvider and the nested mapping
        /// control, so F1 help on either uses the same help file.
        /// </summary>
        public string HelpNamespace
        {
            set { fieldColumnMappingCtrl1.HelpNamespace = helpProvider1.HelpNamespace = value; }
        }

        private void DisposeControls()
        {
            // Selection is cleared before the items, and this raises SelectedIndexChanged with a
            // null item. The handlers treat a null item as "no change" and leave the model alone.
            this.comboBoxOwnerClass.SelectedItem = null;
            this.comboBoxOwnerClass.Items.Clear();

            this.comboBoxValueType.SelectedItem = null;
            this.comboBoxValueType.Items.Clear();

            this.comboBoxKeyType.SelectedItem = null;
            this.comboBoxKeyType.Items.Clear();

            // The text box is disposed and the reference is set to null, so a second call skips
            // this block.
            if (this.mdTextBoxFieldName != null)
            {
                this.mdTextBoxFieldName.Dispose();
                this.mdTextBoxFieldName = null;
            }
        }

        /// <summary>
        /// Fills the list only while nothing is selected, so repeated calls keep the user's current
        /// choice. Index 0 holds an empty-string entry ahead of all classes from the field's model.
        /// Assigning SelectedItem raises comboBoxOwnerClass_SelectedIndexChanged.
        /// </summary>
        private void CreateComboBox(ComboBox comboBox, GenClass current)
        {
            if (comboBox.SelectedItem == null)
            {
                comboBox.Items.Clear();
                comboBox.Items.Add("");
                comboBox.Items.AddRange(Helper.GetClasses(mapField));

                if (current != null && comboBox.Items.Contains(current)) comboBox.SelectedItem = comboBox.Items[comboBox.Items.IndexOf(current)];
                else comboBox.SelectedItem = comboBoxOwnerClass.Items[0];
            }
        }

        /// <summary>
        /// Reads the current key or value type from the field's map type, which is null if the
        /// field has no GenMapType. It fills the list with the types the model's TypeResolver
        /// offers for the field and selects the matching entry, or the default entry from
        /// TableCollectionCtrl when the index is negative.
        /// </summary>
        private void CreateComboBox(ComboBox comboBox, bool isKeyType)
        {
            GenType current = isKeyType ? Helper.GetMapTableKeyType(mapField) : Helper.GetMapTableValueType(mapField);

            if (comboBox.SelectedItem == null)
            {
                comboBox.Items.Clear();
                comboBox.Items.AddRange(Helper.GetPickList(mapField));

                int index = TableCollectionCtrl.GetComboBoxIndex(current, comboBox);
                if (index >= 0) comboBox.SelectedItem = comboBox.Items[index];
                else comboBox.SelectedItem = TableCollectionCtrl.GetDefaultItem(comboBox);
            }
        }

        /// <summary>
        /// A null node is ignored. If the node has no field, the error is logged and mapField stays
        /// null, so the controls are not built.
        /// </summary>
        internal void CreateControls(TreeLevel2 treeLevel2)
        {
            if (treeLevel2 != null)
            {
                this.mapField = treeLevel2.getGenField();
                if (this.mapField == null)
                {
                    Helper.Error("Field is null for tree node", treeLevel2);
                    return;
                }
                this.CreateControls();
            }
        }

        internal void CreateControls(GenField field)
        {
            // A null field is ignored and the previously edited field stays in place.
            if (field != null)
            {
                this.mapField = field;
                this.CreateControls();
            }
        }

        //
        // this can also be invoked from Items.Add, and thus casting is safer than done by generics
        //

        private void comboBoxOwnerClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            object selected = comboBoxOwnerClass.SelectedItem;
            // The empty-string entry at index 0 is not a GenClass, so selecting it yields null and
            // leaves the owner unchanged.
            GenClass genClass = selected is GenClass ? (GenClass)selected : null;

            if (genClass != null && Helper.SetOwnerClass(this.mapField, genClass))
            {
                fieldColumnMappingCtrl1.CreateControls(mapField);
            }
        }

        private void comboBoxValueType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection casts to null and is skipped. SetMapTableValueType returns false
            // when the type is unchanged, so no rebuild happens then.
            GenType type = (GenType)comboBoxValueType.SelectedItem;

            if (type != null && Helper.SetMapTableValueType(mapField, type))
            {
                fieldColumnMappingCtrl1.CreateControls(mapField);
            }
        }

        private void comboBoxKeyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            GenType type = (GenType)comboBoxKeyType.SelectedItem;

            if (type != null && Helper.SetMapTableKeyType(mapField, type))
            {
                fieldColumnMappingCtrl1.CreateControls(mapField);
            }
        }

        /// <summary>
        /// Renames the model field, then refreshes the name box and rebuilds the mapping grid so
        /// the mapping control reflects the new name.
        /// </summary>
        private void SetFieldName(String value)
        {
            mapField.setName(value);
            this.mdTextBoxFieldName.Update();
            fieldColumnMappingCtrl1.CreateControls(mapField);
        }
    }
}
