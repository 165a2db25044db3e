/*
 * A WinForms control for editing one reference field (a GenField) during reverse engineering: its
 * owner class, name, type, optional one-to-many inverse list and column mapping. It keeps the
 * edited field and its inverse in two members and reads them without null checks, so they must be
 * set before any handler or setter runs. Each change is written into the field, and the nested
 * FieldColumnMappingCtrl is then rebuilt from that field with CreateControls(field). The Remove
 * button detaches the field through Helper and selects the owner class's tree node in
 * ReverseMainCtrl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;

using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class ColumnRefCtrl : System.Windows.Forms.UserControl
    {

        private System.Windows.Forms.TextBox textBoxFieldName;
        private MdTextBox textBoxFieldNameWrapper;
        private MdTextBox textBoxInverseFieldNameWrapper;
        private MdCheckBox checkBoxCreateInverseWrapper;
        private System.Windows.Forms.Label               labelType;
        private System.Windows.Forms.ComboBox            comboBoxType;
        private System.Windows.Forms.Label labelFieldName;
        private System.Windows.Forms.Label labelOwnerClass;
        private System.Windows.Forms.Label labelOwnerClassName;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Label labelCreateInverse;
        private System.Windows.Forms.Label labelInverseFieldName;
        private System.Windows.Forms.TextBox textBoxInverseFieldName;
        private System.Windows.Forms.CheckBox checkBoxCreateInverse;
        private FieldColumnMappingCtrl fieldColumnMappingCtrl1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
    private System.ComponentModel.IContainer components;


        /// <summary>
        /// Renamed by SetInverseFieldName, which still rebuilds the mapping from field rather than
        /// from this member.
        /// </summary>
        private GenField inverseField;
        /// <summary>
        /// The reference being edited; the type handler, the setters and Remove all dereference it
        /// directly.
        /// </summary>
        private GenField field;
        public ColumnRefCtrl()
        {
            this.InitializeComponent();
            // The control's help provider and the nested mapping control get the same namespace,
            // so help requested from any child control opens the same page.
            this.helpProvider1.HelpNamespace = "http://help.example/orm/reverse-engineering-field-reference.html";
            this.fieldColumnMappingCtrl1.HelpNamespace = "http://help.example/orm/reverse-engineering-field-reference.html";
        }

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
      this.textBoxFieldName = new System.Windows.Forms.TextBox();
      this.labelFieldName = new System.Windows.Forms.Label();
      this.labelType = new System.Windows.Forms.Label();
      this.comboBoxType = new System.Windows.Forms.ComboBox();
      this.labelOwnerClass = new System.Windows.Forms.Label();
      this.labelOwnerClassName = new System.Windows.Forms.Label();
      this.buttonRemove = new System.Windows.Forms.Button();
      this.labelCreateInverse = new System.Windows.Forms.Label();
      this.labelInverseFieldName = new System.Windows.Forms.Label();
      this.textBoxInverseFieldName = new System.Windows.Forms.TextBox();
      this.checkBoxCreateInverse = new System.Windows.Forms.CheckBox();
      this.fieldColumnMappingCtrl1 = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.FieldColumnMappingCtrl();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // textBoxFieldName
      // 
      this.textBoxFieldName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
      this.helpProvider1.SetHelpKeyword(this.textBoxFieldName, "FieldName");
      this.helpProvider1.SetHelpNavigator(this.textBoxFieldName, System.Windows.Forms.HelpNavigator.Topic);
      this.textBoxFieldName.Location = new System.Drawing.Point(112, 32);
      this.textBoxFieldName.Name = "textBoxFieldName";
      this.helpProvider1.SetShowHelp(this.textBoxFieldName, true);
      this.textBoxFieldName.Size = new System.Drawing.Size(288, 22);
      this.textBoxFieldName.TabIndex = 11;
      this.textBoxFieldName.Text = "textBoxFieldName";
      this.toolTip1.SetToolTip(this.textBoxFieldName, "Define the name of the generated field.");
      // 
      // labelFieldName
      // 
      this.labelFieldName.Location = new System.Drawing.Point(8, 32);
      this.labelFieldName.Name = "labelFieldName";
      this.labelFieldName.TabIndex = 10;
      this.labelFieldName.Text = "Field Name:";
      // 
      // labelType
      // 
      this.labelType.Location = new System.Drawing.Point(8, 56);
      this.labelType.Name = "labelType";
      this.labelType.TabIndex = 16;
      this.labelType.Text = "Type";
      // 
      // comboBoxType
      // 
      this.helpProvider1.SetHelpKeyword(this.comboBoxType, "Type");
      this.helpProvider1.SetHelpNavigator(this.comboBoxType, System.Windows.Forms.HelpNavigator.Topic);
      this.comboBoxType.Location = new System.Drawing.Point(112, 56);
      this.comboBoxType.Name = "comboBoxType";
      this.helpProvider1.SetShowHelp(this.comboBoxType, true);
      this.comboBoxType.Size = new System.Drawing.Size(121, 24);
      this.comboBoxType.TabIndex = 17;
      this.comboBoxType.Text = "comboBoxType";
      this.toolTip1.SetToolTip(this.comboBoxType, "Define the type of the reference.");
      this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
      // 
      // labelOwnerClass
      // 
      this.labelOwnerClass.Location = new System.Drawing.Point(8, 8);
      this.labelOwnerClass.Name = "labelOwnerClass";
      this.labelOwnerClass.TabIndex = 18;
      this.labelOwnerClass.Text = "Owner Class";
      // 
      // labelOwnerClassName
      // 
      this.labelOwnerClassName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right;
      this.labelOwnerClassName.Location = new System.Drawing.Point(112, 8);
      this.labelOwnerClassName.Name = "labelOwnerClassName";
      this.labelOwnerClassName.Size = new System.Drawing.Size(208, 23);
      this.labelOwnerClassName.TabIndex = 19;
      this.labelOwnerClassName.Text = "labelOwnerClassName";
      // 
      // buttonRemove
      // 
      this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.helpProvider1.SetHelpKeyword(this.buttonRemove, "Remove");
      this.helpProvider1.SetHelpNavigator(this.buttonRemove, System.Windows.Forms.HelpNavigator.Topic);
      this.buttonRemove.Location = new System.Drawing.Point(328, 8);
      this.buttonRemove.Name = "buttonRemove";
      this.helpProvider1.SetShowHelp(this.buttonRemove, true);
      this.buttonRemove.TabIndex = 20;
      this.buttonRemove.Text = "Remove";
      this.toolTip1.SetToolTip(this.buttonRemove, "Remove Reference from Class.");
      this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
      // 
      // labelCreateInverse
      // 
      this.labelCreateInverse.Location = new System.Drawing.Point(8, 88);
      this.labelCreateInverse.Name = "labelCreateInverse";
      this.labelCreateInverse.Size = new System.Drawing.Size(152, 23);
      this.labelCreateInverse.TabIndex = 21;
      this.labelCreateInverse.Text = "Create one-to-many list";
      // 
      // labelInverseFieldName
      // 
      this.labelInverseFieldName.Location = new System.Drawing.Point(8, 112);
      this.labelInverseFieldName.Name = "labelInverseFieldName";
      this.labelInverseFieldName.Size = new System.Drawing.Size(128, 23);
      this.labelInverseFieldName.TabIndex = 22;
      this.labelInverseFieldName.Text = "Inverse Field Name";
      // 
      // textBoxInverseFieldName
      // 
      this.helpProvider1.SetHelpKeyword(this.textBoxInverseFieldName, "InverseFieldName");
      this.helpProvider1.SetHelpNavigator(this.textBoxInverseFieldName, System.Windows.Forms.HelpNavigator.Topic);
      this.textBoxInverseFieldName.Location = new System.Drawing.Point(168, 112);
      this.textBoxInverseFieldName.Name = "textBoxInverseFieldName";
      this.helpProvider1.SetShowHelp(this.textBoxInverseFieldName, true);
      this.textBoxInverseFieldName.Size = new System.Drawing.Size(96, 22);
      this.textBoxInverseFieldName.TabIndex = 23;
      this.textBoxInverseFieldName.Text = "textBoxInverseFieldName";
      this.toolTip1.SetToolTip(this.textBoxInverseFieldName, "Define the field name that is generated on the opposite side for the One to Many " +
              "relation.");
      // 
      // checkBoxCreateInverse
      // 
      this.helpProvider1.SetHelpKeyword(this.checkBoxCreateInverse, "OneToMany");
      this.helpProvider1.SetHelpNavigator(this.checkBoxCreateInverse, System.Windows.Forms.HelpNavigator.Topic);
      this.checkBoxCreateInverse.Location = new System.Drawing.Point(168, 88);
      this.checkBoxCreateInverse.Name = "checkBoxCreateInverse";
      this.helpProvider1.SetShowHelp(this.checkBoxCreateInverse, true);
      this.checkBoxCreateInverse.TabIndex = 24;
      this.toolTip1.SetToolTip(this.checkBoxCreateInverse, "Is the Reference part of a One to Many relation?");
      // 
      // fieldColumnMappingCtrl1
      // 
      this.fieldColumnMappingCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.fieldColumnMappingCtrl1.Location = new System.Drawing.Point(0, 136);
      this.fieldColumnMappingCtrl1.Name = "fieldColumnMappingCtrl1";
      this.fieldColumnMappingCtrl1.Size = new System.Drawing.Size(406, 368);
      this.fieldColumnMappingCtrl1.TabIndex = 25;
      // 
      // ColumnRefCtrl
      // 
      this.Controls.Add(this.checkBoxCreateInverse);
      this.Controls.Add(this.textBoxInverseFieldName);
      this.Controls.Add(this.labelInverseFieldName);
      this.Controls.Add(this.labelCreateInverse);
      this.Controls.Add(this.buttonRemove);
      this.Controls.Add(this.labelOwnerClassName);
      this.Controls.Add(this.labelOwnerClass);
      this.Controls.Add(this.comboBoxType);
      this.Controls.Add(this.labelType);
      this.Controls.Add(this.textBoxFieldName);
      this.Controls.Add(this.labelFieldName);
      this.Controls.Add(this.fieldColumnMappingCtrl1);
      this.Name = "ColumnRefCtrl";
      this.Size = new System.Drawing.Size(408, 504);
      this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Write-only, and it updates only this control's help provider; the nested mapping control
        /// keeps the namespace set in the constructor.
        /// </summary>
        public string HelpNamespace
        {
            set
            {
                helpProvider1.HelpNamespace = value;
            }
        }
        private void DisposeControls()
        {
            // Each wrapper is disposed only if it exists, so this is harmless when some were never
            // created.
            if (textBoxFieldNameWrapper != null) textBoxFieldNameWrapper.Dispose();
            if (textBoxInverseFieldNameWrapper != null) textBoxInverseFieldNameWrapper.Dispose();
            if (checkBoxCreateInverseWrapper != null) checkBoxCreateInverseWrapper.Dispose();
        }

        /// <summary>
        /// Items are matched by ToString() text, not by reference. A null argument or no match
        /// selects the first item, so the combo box needs at least one item.
        /// </summary>
        private void Select(GenType toBeSelected)
        {
            if (toBeSelected == null)
            {
                comboBoxType.SelectedItem = comboBoxType.Items[0];
                return;
            }
            int i = 0;
            foreach (object o in comboBoxType.Items)
            {
                if (o.ToString().Equals(toBeSelected.ToString()))
                {
                    comboBoxType.SelectedItem = comboBoxType.Items[i];
                    return;
                }
                i++;
            }
            comboBoxType.SelectedItem = comboBoxType.Items[0];
        }

        private void comboBoxType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Object selectedItem = comboBoxType.SelectedItem;

            // The reference comparison skips reselecting the GenType instance the field already
            // holds, and items that are not GenType are ignored.
            if (selectedItem is GenType && (field.getGenType() != selectedItem))
            {
                field.setGenType((GenType)selectedItem);

                // Order matters: the type is stored first, then the mapping controls are rebuilt
                // from the updated field, the name wrapper is refreshed, and finally the inverse
                // checkbox and name are updated.
                fieldColumnMappingCtrl1.CreateControls(field);

                textBoxFieldNameWrapper.Update();

                SetCheckCreateInverseList();
                SetTextBoxInverseFieldName();

            }

        }


        public void SetCheckCreateInverseList(bool value)
        {
            // Returns early when the flag is unchanged, so repeated calls don't rebuild the
            // mapping controls.
            if (field.isCreateOne2Many() == value) return;
            field.setCreateOne2Many(value);
            SetTextBoxInverseFieldName();
            fieldColumnMappingCtrl1.CreateControls(field);
        }


        private void buttonRemove_Click(object sender, System.EventArgs e)
        {

            // The owner is read before RemoveRefField runs, while the field is still attached.
            GenClass ownerClass = Helper.GetOwnerClass(field);
            Helper.RemoveRefField(field);

            // If there is no owner or no tree node, nothing is selected after removal.
            if (ownerClass == null || ownerClass.getTreeLevel2() == null) return;
            ReverseMainCtrl.Get().Select(ownerClass.getTreeLevel2());

        }


        public void SetFieldName(string value)
        {
            // After the rename, the mapping controls are rebuilt so they reflect the new name.
            field.setName(value);

            fieldColumnMappingCtrl1.CreateControls(field);

        }

        public void SetInverseFieldName(string value)
        {
            this.inverseField.setName(value);
            fieldColumnMappingCtrl1.CreateControls(field);
        }
    }
}
