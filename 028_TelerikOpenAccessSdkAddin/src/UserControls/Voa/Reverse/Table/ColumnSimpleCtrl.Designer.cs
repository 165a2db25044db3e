namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table
{
    internal partial class ColumnSimpleCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxFieldName = new System.Windows.Forms.TextBox();
            this.buttonCreateRef = new System.Windows.Forms.Button();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.checkBoxVersion = new System.Windows.Forms.CheckBox();
            this.checkBoxPrimaryKey = new System.Windows.Forms.CheckBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.richTextBoxFieldCode = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.autoInc = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelFieldName = new System.Windows.Forms.Label();
            this.labelColumn = new System.Windows.Forms.Label();
            this.labelColumnName = new System.Windows.Forms.Label();
            this.labelType = new System.Windows.Forms.Label();
            this.checkBoxMapColumn = new System.Windows.Forms.CheckBox();
            this.checkBoxGenerateField = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxFieldName
            // 
            this.textBoxFieldName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxFieldName, "FieldName");
            this.helpProvider1.SetHelpNavigator(this.textBoxFieldName, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxFieldName.Location = new System.Drawing.Point(108, 22);
            this.textBoxFieldName.Name = "textBoxFieldName";
            this.helpProvider1.SetShowHelp(this.textBoxFieldName, true);
            this.textBoxFieldName.Size = new System.Drawing.Size(344, 20);
            this.textBoxFieldName.TabIndex = 0;
            this.textBoxFieldName.Text = "textBoxFieldName";
            this.toolTip1.SetToolTip(this.textBoxFieldName, "Define the name of the field.");
            // 
            // buttonCreateRef
            // 
            this.buttonCreateRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.buttonCreateRef, "CreatRef");
            this.helpProvider1.SetHelpNavigator(this.buttonCreateRef, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonCreateRef.Location = new System.Drawing.Point(372, 95);
            this.buttonCreateRef.Name = "buttonCreateRef";
            this.helpProvider1.SetShowHelp(this.buttonCreateRef, true);
            this.buttonCreateRef.Size = new System.Drawing.Size(80, 23);
            this.buttonCreateRef.TabIndex = 6;
            this.buttonCreateRef.Text = "Create Ref";
            this.toolTip1.SetToolTip(this.buttonCreateRef, "Create Reference for this database column.");
            this.buttonCreateRef.Click += new System.EventHandler(this.buttonCreateRef_Click);
            // 
            // comboBoxType
            // 
            this.helpProvider1.SetHelpKeyword(this.comboBoxType, "Type");
            this.helpProvider1.SetHelpNavigator(this.comboBoxType, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxType.Location = new System.Drawing.Point(108, 46);
            this.comboBoxType.Name = "comboBoxType";
            this.helpProvider1.SetShowHelp(this.comboBoxType, true);
            this.comboBoxType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxType.TabIndex = 1;
            this.comboBoxType.Text = "comboBoxType";
            this.toolTip1.SetToolTip(this.comboBoxType, "Define the .NET type of the base type field.");
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // checkBoxVersion
            // 
            this.checkBoxVersion.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.helpProvider1.SetHelpKeyword(this.checkBoxVersion, "Version");
            this.helpProvider1.SetHelpNavigator(this.checkBoxVersion, System.Windows.Forms.HelpNavigator.Topic);
            this.checkBoxVersion.Location = new System.Drawing.Point(4, 99);
            this.checkBoxVersion.Name = "checkBoxVersion";
            this.helpProvider1.SetShowHelp(this.checkBoxVersion, true);
            this.checkBoxVersion.Size = new System.Drawing.Size(100, 17);
            this.checkBoxVersion.TabIndex = 3;
            this.checkBoxVersion.Text = "Version";
            this.toolTip1.SetToolTip(this.checkBoxVersion, "Is this column an optimistic concurrency control column?");
            // 
            // checkBoxPrimaryKey
            // 
            this.checkBoxPrimaryKey.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.helpProvider1.SetHelpKeyword(this.checkBoxPrimaryKey, "PrimaryKey");
            this.helpProvider1.SetHelpNavigator(this.checkBoxPrimaryKey, System.Windows.Forms.HelpNavigator.Topic);
            this.checkBoxPrimaryKey.Location = new System.Drawing.Point(4, 75);
            this.checkBoxPrimaryKey.Name = "checkBoxPrimaryKey";
            this.helpProvider1.SetShowHelp(this.checkBoxPrimaryKey, true);
            this.checkBoxPrimaryKey.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPrimaryKey.TabIndex = 2;
            this.checkBoxPrimaryKey.Text = "Primary Key";
            this.toolTip1.SetToolTip(this.checkBoxPrimaryKey, "Is this column a primary key column?");
            // 
            // richTextBoxFieldCode
            // 
            this.richTextBoxFieldCode.AcceptsTab = true;
            this.richTextBoxFieldCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.richTextBoxFieldCode, "SourceCode");
            this.helpProvider1.SetHelpNavigator(this.richTextBoxFieldCode, System.Windows.Forms.HelpNavigator.Topic);
            this.richTextBoxFieldCode.Location = new System.Drawing.Point(3, 16);
            this.richTextBoxFieldCode.Name = "richTextBoxFieldCode";
            this.richTextBoxFieldCode.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.richTextBoxFieldCode, true);
            this.richTextBoxFieldCode.Size = new System.Drawing.Size(458, 186);
            this.richTextBoxFieldCode.TabIndex = 0;
            this.richTextBoxFieldCode.Text = "richTextBoxFieldCode";
            this.richTextBoxFieldCode.WordWrap = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.checkBoxGenerateField);
            this.panel1.Controls.Add(this.autoInc);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.textBoxFieldName);
            this.panel1.Controls.Add(this.labelFieldName);
            this.panel1.Controls.Add(this.labelColumn);
            this.panel1.Controls.Add(this.labelColumnName);
            this.panel1.Controls.Add(this.buttonCreateRef);
            this.panel1.Controls.Add(this.comboBoxType);
            this.panel1.Controls.Add(this.labelType);
            this.panel1.Controls.Add(this.checkBoxVersion);
            this.panel1.Controls.Add(this.checkBoxPrimaryKey);
            this.panel1.Location = new System.Drawing.Point(0, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(456, 328);
            this.panel1.TabIndex = 23;
            // 
            // autoInc
            // 
            this.autoInc.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.autoInc.Location = new System.Drawing.Point(146, 75);
            this.autoInc.Name = "autoInc";
            this.autoInc.Size = new System.Drawing.Size(98, 17);
            this.autoInc.TabIndex = 4;
            this.autoInc.Text = "Auto Increment";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.richTextBoxFieldCode);
            this.groupBox1.Location = new System.Drawing.Point(-4, 125);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(464, 205);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source Code and Mapping Fragments for the Field:";
            // 
            // labelFieldName
            // 
            this.labelFieldName.Location = new System.Drawing.Point(4, 22);
            this.labelFieldName.Name = "labelFieldName";
            this.labelFieldName.Size = new System.Drawing.Size(100, 23);
            this.labelFieldName.TabIndex = 29;
            this.labelFieldName.Text = "Field Name:";
            // 
            // labelColumn
            // 
            this.labelColumn.Location = new System.Drawing.Point(4, -2);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(64, 23);
            this.labelColumn.TabIndex = 28;
            this.labelColumn.Text = "Column:";
            // 
            // labelColumnName
            // 
            this.labelColumnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelColumnName.Location = new System.Drawing.Point(108, -2);
            this.labelColumnName.Name = "labelColumnName";
            this.labelColumnName.Size = new System.Drawing.Size(264, 23);
            this.labelColumnName.TabIndex = 0;
            this.labelColumnName.Text = "labelColumnName";
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(4, 46);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(100, 23);
            this.labelType.TabIndex = 32;
            this.labelType.Text = "Type";
            // 
            // checkBoxMapColumn
            // 
            this.checkBoxMapColumn.Location = new System.Drawing.Point(3, 4);
            this.checkBoxMapColumn.Name = "checkBoxMapColumn";
            this.checkBoxMapColumn.Size = new System.Drawing.Size(128, 16);
            this.checkBoxMapColumn.TabIndex = 0;
            this.checkBoxMapColumn.Text = "Map column";
            // 
            // checkBoxGenerateField
            // 
            this.checkBoxGenerateField.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxGenerateField.Checked = true;
            this.checkBoxGenerateField.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGenerateField.Enabled = false;
            this.checkBoxGenerateField.Location = new System.Drawing.Point(146, 99);
            this.checkBoxGenerateField.Name = "checkBoxGenerateField";
            this.checkBoxGenerateField.Size = new System.Drawing.Size(98, 17);
            this.checkBoxGenerateField.TabIndex = 5;
            this.checkBoxGenerateField.Text = "Generate field";
            this.toolTip1.SetToolTip(this.checkBoxGenerateField, "Generate the source code for this field");
            // 
            // ColumnSimpleCtrl
            // 
            this.Controls.Add(this.checkBoxMapColumn);
            this.Controls.Add(this.panel1);
            this.Name = "ColumnSimpleCtrl";
            this.Size = new System.Drawing.Size(464, 366);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdTextBox textBoxFieldNameWrapper;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox checkVersionWrapper;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox checkPrimaryKeyWrapper;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox checkAutoIncWrapper;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox mdCheckBoxGenerateField;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RichTextBox richTextBoxFieldCode;
		private System.Windows.Forms.TextBox textBoxFieldName;
        private System.Windows.Forms.Label labelFieldName;
        private System.Windows.Forms.Label labelColumn;
        private System.Windows.Forms.Label labelColumnName;
        private System.Windows.Forms.Button buttonCreateRef;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.CheckBox checkBoxVersion;
        private System.Windows.Forms.CheckBox checkBoxPrimaryKey;
        private System.Windows.Forms.CheckBox checkBoxMapColumn;
        private System.Windows.Forms.CheckBox autoInc;
        private System.Windows.Forms.CheckBox checkBoxGenerateField;
    }
}
