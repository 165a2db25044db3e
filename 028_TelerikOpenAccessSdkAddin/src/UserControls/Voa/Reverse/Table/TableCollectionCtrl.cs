/*
 * Edits one collection (link) field: its name, owner class, item value type, many-to-many flag and
 * inverse list name, with a FieldColumnMappingCtrl showing the column mapping below.
 * CreateControls, given a tree node or a field, sets linkField and then calls the parameterless
 * CreateControls. Each accepted edit writes into linkField, directly or through Helper. It then
 * rebuilds the mapping control from linkField so the mapping matches the edit. linkField must be
 * set before any handler or setter runs.
 */
using System;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    /// <summary>
    /// Summary description for TableCollectionCtrl.
    /// </summary>
    internal partial class TableCollectionCtrl : System.Windows.Forms.UserControl
    {
        private MdTextBox textBoxInverseListNameWrapper;
        private MdCheckBox checkManyToManyWrapper;
        private System.Windows.Forms.Label labelValueType;
        private System.Windows.Forms.TextBox textBoxInverseListName;
        private System.Windows.Forms.Label labelOwnerClass;
        private System.Windows.Forms.Label labelInverseListName;
        private System.Windows.Forms.Label labelManyToMany;
        private System.Windows.Forms.CheckBox checkManyToMany;
        private System.Windows.Forms.ComboBox comboBoxOwnerClass;
        private System.Windows.Forms.ComboBox comboBoxValueType;
        private FieldColumnMappingCtrl fieldColumnMappingCtrl1;

        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelFieldName;
        private System.Windows.Forms.TextBox textBoxFieldName;
        private System.ComponentModel.IContainer components;
        private MdTextBox mdTextBoxFieldName;

        /// <summary>
        /// Collection field being edited; every handler and setter reads or writes it.
        /// </summary>
        private GenField linkField;
        /// <summary>
        /// Field on the opposite side of the relation; SetInverseFieldName dereferences it, so it
        /// must be set before that call.
        /// </summary>
        private GenField inverseField;


        #region Constructors

        public TableCollectionCtrl()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designersupport

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelValueType = new System.Windows.Forms.Label();
            this.textBoxInverseListName = new System.Windows.Forms.TextBox();
            this.labelOwnerClass = new System.Windows.Forms.Label();
            this.labelInverseListName = new System.Windows.Forms.Label();
            this.labelManyToMany = new System.Windows.Forms.Label();
            this.checkManyToMany = new System.Windows.Forms.CheckBox();
            this.comboBoxOwnerClass = new System.Windows.Forms.ComboBox();
            this.comboBoxValueType = new System.Windows.Forms.ComboBox();
            this.fieldColumnMappingCtrl1 = new FieldColumnMappingCtrl();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelFieldName = new System.Windows.Forms.Label();
            this.textBoxFieldName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelValueType
            // 
            this.labelValueType.Location = new System.Drawing.Point(9, 51);
            this.labelValueType.Name = "labelValueType";
            this.labelValueType.TabIndex = 10;
            this.labelValueType.Text = "Value Type:";
            // 
            // textBoxInverseListName
            // 
            this.textBoxInverseListName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxInverseListName, "InverseListName");
            this.helpProvider1.SetHelpNavigator(this.textBoxInverseListName, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxInverseListName.Location = new System.Drawing.Point(113, 99);
            this.textBoxInverseListName.Name = "textBoxInverseListName";
            this.helpProvider1.SetShowHelp(this.textBoxInverseListName, true);
            this.textBoxInverseListName.Size = new System.Drawing.Size(240, 20);
            this.textBoxInverseListName.TabIndex = 9;
            this.textBoxInverseListName.Text = "textBoxInverseListName";
            this.toolTip1.SetToolTip(this.textBoxInverseListName, "Define the field name that is generated on the opposite side for the Many to Many" +
                    " relation.");
            // 
            // labelOwnerClass
            // 
            this.labelOwnerClass.Location = new System.Drawing.Point(9, 27);
            this.labelOwnerClass.Name = "labelOwnerClass";
            this.labelOwnerClass.TabIndex = 8;
            this.labelOwnerClass.Text = "Owner Class:";
            // 
            // labelInverseListName
            // 
            this.labelInverseListName.Location = new System.Drawing.Point(9, 99);
            this.labelInverseListName.Name = "labelInverseListName";
            this.labelInverseListName.Size = new System.Drawing.Size(104, 23);
            this.labelInverseListName.TabIndex = 11;
            this.labelInverseListName.Text = "Inverse List Name:";
            // 
            // labelManyToMany
            // 
            this.labelManyToMany.Location = new System.Drawing.Point(9, 75);
            this.labelManyToMany.Name = "labelManyToMany";
            this.labelManyToMany.TabIndex = 12;
            this.labelManyToMany.Text = "Many to many:";
            // 
            // checkManyToMany
            // 
            this.helpProvider1.SetHelpKeyword(this.checkManyToMany, "ManyToMany");
            this.helpProvider1.SetHelpNavigator(this.checkManyToMany, System.Windows.Forms.HelpNavigator.Topic);
            this.checkManyToMany.Location = new System.Drawing.Point(113, 75);
            this.checkManyToMany.Name = "checkManyToMany";
            this.helpProvider1.SetShowHelp(this.checkManyToMany, true);
            this.checkManyToMany.TabIndex = 13;
            this.toolTip1.SetToolTip(this.checkManyToMany, "Is the collection a many to many collection?");
            // 
            // comboBoxOwnerClass
            // 
            this.helpProvider1.SetHelpKeyword(this.comboBoxOwnerClass, "OwnerClass");
            this.helpProvider1.SetHelpNavigator(this.comboBoxOwnerClass, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxOwnerClass.Location = new System.Drawing.Point(113, 27);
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
            this.comboBoxValueType.Location = new System.Drawing.Point(113, 51);
            this.comboBoxValueType.Name = "comboBoxValueType";
            this.helpProvider1.SetShowHelp(this.comboBoxValueType, true);
            this.comboBoxValueType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxValueType.TabIndex = 15;
            this.comboBoxValueType.Text = "comboBoxValueType";
            this.toolTip1.SetToolTip(this.comboBoxValueType, "Choose the type of the collection items.");
            this.comboBoxValueType.SelectedIndexChanged += new System.EventHandler(this.comboBoxValueType_SelectedIndexChanged);
            // 
            // fieldColumnMappingCtrl1
            // 
            this.fieldColumnMappingCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldColumnMappingCtrl1.Location = new System.Drawing.Point(0, 136);
            this.fieldColumnMappingCtrl1.Name = "fieldColumnMappingCtrl1";
            this.fieldColumnMappingCtrl1.Size = new System.Drawing.Size(360, 384);
            this.fieldColumnMappingCtrl1.TabIndex = 0;
            // 
            // labelFieldName
            // 
            this.labelFieldName.Location = new System.Drawing.Point(9, 2);
            this.labelFieldName.Name = "labelFieldName";
            this.labelFieldName.TabIndex = 16;
            this.labelFieldName.Text = "Field name:";
            // 
            // textBoxFieldName
            // 
            this.textBoxFieldName.Location = new System.Drawing.Point(113, 1);
            this.textBoxFieldName.Name = "textBoxFieldName";
            this.textBoxFieldName.Size = new System.Drawing.Size(121, 20);
            this.textBoxFieldName.TabIndex = 17;
            this.textBoxFieldName.Text = "";
            // 
            // TableCollectionCtrl
            // 
            this.Controls.Add(this.textBoxFieldName);
            this.Controls.Add(this.labelFieldName);
            this.Controls.Add(this.fieldColumnMappingCtrl1);
            this.Controls.Add(this.comboBoxValueType);
            this.Controls.Add(this.comboBoxOwnerClass);
            this.Controls.Add(this.checkManyToMany);
            this.Controls.Add(this.labelManyToMany);
            this.Controls.Add(this.labelInverseListName);
            this.Controls.Add(this.labelValueType);
            this.Controls.Add(this.textBoxInverseListName);
            this.Controls.Add(this.labelOwnerClass);
            this.Name = "TableCollectionCtrl";
            this.Size = new System.Drawing.Size(360, 520);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Forwards the help file to both the embedded mapping control and this control's own help
        /// provider.
        /// </summary>
        public string HelpNamespace
        {
            set
            {
                fieldColumnMappingCtrl1.HelpNamespace = helpProvider1.HelpNamespace = value;
            }
        }
        #endregion

        /// <summary>
        /// Clearing the selection before the items matters: the CreateComboBox overloads rebuild a
        /// list only while SelectedItem is null, so a later CreateComboBox repopulates both boxes.
        /// </summary>
        private void DisposeControls()
        {
            comboBoxOwnerClass.SelectedItem = null;
            comboBoxOwnerClass.Items.Clear();

            comboBoxValueType.SelectedItem = null;
            comboBoxValueType.Items.Clear();

            if (mdTextBoxFieldName != null)
            {
                mdTextBoxFieldName.Dispose();
                // Set to null so a second call does not dispose the wrapper again.
                mdTextBoxFieldName = null;
            }
        }

        /// <summary>
        /// Fills the box only while nothing is selected. A blank "" entry comes first, then the
        /// classes from Helper.GetClasses. current is selected if present; otherwise item 0 of
        /// comboBoxOwnerClass is chosen, which is the blank entry when comboBox is that box.
        /// </summary>
        private void CreateComboBox(ComboBox comboBox, GenClass current)
        {
            if (comboBox.SelectedItem == null)
            {
                comboBox.Items.Clear();
                comboBox.Items.Add("");

                comboBox.Items.AddRange(Helper.GetClasses(linkField));
                if (current != null && comboBox.Items.Contains(current))
                {
                    comboBox.SelectedItem = comboBox.Items[comboBox.Items.IndexOf(current)];
                }
                else
                {
                    comboBox.SelectedItem = comboBoxOwnerClass.Items[0];
                }
            }
        }

        /// <summary>
        /// Fills the box with the value-type pick list only while nothing is selected. The field's
        /// current link-table type is then selected, or GetDefaultItem's choice when it is not in
        /// the list.
        /// </summary>
        private void CreateComboBox(ComboBox comboBox)
        {
            GenType genType = Helper.GetLinkTableValueType(linkField);

            if (comboBox.SelectedItem == null)
            {
                comboBox.Items.Clear();
                comboBox.Items.AddRange(Helper.GetPickList(linkField));

                int index = GetComboBoxIndex(genType, comboBox);

                if (index >= 0)
                {
                    comboBox.SelectedItem = comboBox.Items[index];
                }
                else
                {
                    //Default value for .Net
                    comboBox.SelectedItem = GetDefaultItem(comboBox);
                }
            }
        }

        /// <summary>
        /// A null node returns silently; a node without a field is reported through Helper.Error,
        /// and the controls are not rebuilt.
        /// </summary>
        internal void CreateControls(TreeLevel2 treeLevel2)
        {
            if (treeLevel2 == null)
                return;

            //Update current fields.
            linkField = treeLevel2.getGenField();
            if (linkField == null)
            {
                Helper.Error("Field is null for tree node", treeLevel2);
                return;
            }

            CreateControls();
        }

        internal void CreateControls(GenField field)
        {
            if (field == null)
                return;

            //Update current fields.
            linkField = field;
            CreateControls();
        }

        private void comboBoxOwnerClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                object o = comboBoxOwnerClass.SelectedItem;
                // The blank "" entry is not a GenClass, so choosing it gives null and changes
                // nothing.
                GenClass genClass = (o is GenClass) ? (GenClass)o : null;

                // The mapping and many-to-many flag are refreshed only when Helper.SetOwnerClass
                // accepts the class.
                if (genClass != null && Helper.SetOwnerClass(linkField, genClass))
                {

                    //Update Field Mapping
                    fieldColumnMappingCtrl1.CreateControls(linkField);

                    //Update check many to many
                    SetCheckManyToMany();
                }
            }
            catch(Exception)
            {
                // Shows the selected user class from the popup window
                comboBoxOwnerClass.SelectedItem = (comboBoxOwnerClass.Items[(comboBoxOwnerClass.Items.IndexOf(linkField.getGenClass()))]);
            }

        }

        private void comboBoxValueType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Direct cast, so every item in the box must be a GenType; a null selection is ignored
            // below.
            GenType genType = (GenType)comboBoxValueType.SelectedItem;

            if (genType != null && Helper.SetLinkTableValueType(linkField, genType))
            {

                //Update Field Mapping
                fieldColumnMappingCtrl1.CreateControls(linkField);

                //Update check many to many
                SetCheckManyToMany();

                SetTextBoxInverseListName();
            }
        }

        /// <summary>
        /// Returns early when the flag is unchanged, so the mapping is rebuilt only on a real
        /// change; otherwise the inverse-name box is refreshed too.
        /// </summary>
        public void SetCheckManyToMany(bool value)
        {
            if (linkField.isCreateMany2Many() == value)
            {
                return;
            }

            linkField.setCreateMany2Many(value);
            SetTextBoxInverseListName();

            //Update Field Mapping
            fieldColumnMappingCtrl1.CreateControls(linkField);
        }

        /// <summary>
        /// Renames the inverse field, refreshes its wrapper and rebuilds the mapping; both
        /// inverseField and its wrapper must already exist.
        /// </summary>
        public void SetInverseFieldName(string value)
        {
            inverseField.setName(value);
            textBoxInverseListNameWrapper.Update();

            //Update Field Mapping
            fieldColumnMappingCtrl1.CreateControls(linkField);
        }

        #region ComboBox functions

        /// <summary>
        /// A null type gives -1. Other types are found with IndexOf. A GenDefaultType is matched by
        /// its ToString text against the GenDefaultType items only, so a different instance
        /// printing "int" still finds the list's "int" entry. The index counts all items, not just
        /// the GenDefaultType ones.
        /// </summary>
        internal static int GetComboBoxIndex(GenType genType, ComboBox comboBox)
        {
            if (genType == null)
                return -1;

            if (!(genType is GenDefaultType))
            {
                return comboBox.Items.IndexOf(genType);
            }

            String name = genType.ToString();
            int i = 0;

            foreach (Object o in comboBox.Items)
            {
                if (o is GenDefaultType)
                {
                    if (name.Equals(o.ToString()))
                    {
                        return i;
                    }
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Picks the first item named "object" or "Object", else item 0. Each item is cast to
        /// GenType, and an empty list throws on Items[0].
        /// </summary>
        internal static object GetDefaultItem(ComboBox comboBox)
        {
            foreach (GenType genType in comboBox.Items)
            {
                if (genType.getName().Equals("object") || genType.getName().Equals("Object"))
                {
                    return genType;
                }
            }
            return comboBox.Items[0];
        }

        #endregion

        /// <summary>
        /// Renames the link field, refreshes its wrapper and rebuilds the mapping;
        /// mdTextBoxFieldName is set to null by DisposeControls, so it must be recreated before
        /// this is called.
        /// </summary>
        public void SetFieldName(string value)
        {
            linkField.setName(value);
            mdTextBoxFieldName.Update();

            //Update Field Mapping
            fieldColumnMappingCtrl1.CreateControls(linkField);
        }

    }
}
