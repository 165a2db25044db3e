/*
 * A Windows Forms panel for editing the mapping settings of one persistent class: its table name,
 * identity, concurrency control, miscellaneous options and inheritance. ActivateUserControl stores
 * the VSMetadata and its class metadata, then releases the old Md wrapper bindings and creates new
 * ones for the current class. Value changes go through ControlChangedEvent, which re-raises
 * changedEventHandler and then recomputes enabled state, visibility and ErrorProvider messages.
 * The internal members AppIdClassName, SingleIdField and GetVersionField read the chosen values
 * back as short names. They return empty text when the selected identity type or the "horizontal"
 * strategy makes a value not apply.
 */
#pragma warning disable 1591

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Class
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Telerik.OpenAccess.Sdk.Addin.Exceptions;
	using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
	using Telerik.OpenAccess.Sdk.Core;
	using Telerik.OpenAccess.Sdk.IDEMetaData;
	using Tool.Util;

	internal partial class ClassMappingUserControl : UserControl
	{
		#region Controls
        private System.Windows.Forms.Label labelTableName;
        private System.Windows.Forms.Label labelIdentityType;
        private System.Windows.Forms.Label labelIDClass;
        private System.Windows.Forms.Label labelKeyGenerator;
        private System.Windows.Forms.Label labelVerifyBy;
        private System.Windows.Forms.Label labelCCField;
        private System.Windows.Forms.Label labelBaseClass;
        private System.Windows.Forms.Label labelStrategy;
        private System.Windows.Forms.Label labelDiscriminatorValue;
        private System.Windows.Forms.GroupBox Identity;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBoxConcurrencyControl;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox textBoxTableName;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdTextBox bindTableName;
		private System.Windows.Forms.ComboBox comboBoxIdClass;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindIdClass;
		private System.Windows.Forms.ComboBox comboBoxIDField;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindIdField;
		private System.Windows.Forms.TextBox textBoxBaseClass;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdTextBox bindBaseClass;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox classBehavior;
		private System.Windows.Forms.ComboBox comboBoxIdentityType;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindIdentityType;
		private System.Windows.Forms.ComboBox comboBoxKeyGenerator;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindKeyGenerator;
        private System.Windows.Forms.ComboBox comboBoxCCVerifyBy;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindCCVerifyBy;
        private System.Windows.Forms.ComboBox comboBoxCCField;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindCCField;
        private System.Windows.Forms.TextBox textBoxClassId;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdTextBox bindClassIdentity;
        private System.Windows.Forms.ComboBox comboBoxStrategy;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindStrategy;
        private System.Windows.Forms.ComboBox comboBoxDiscriminatorValue;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdComboBox bindClassId;
        private System.Windows.Forms.CheckBox checkBoxCreateUpdateTable;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox bindCreateUpdateTable;
        private System.Windows.Forms.CheckBox checkBoxDiscriminatorColumn;
        private Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper.MdCheckBox bindClassIdColumn;
		private System.Windows.Forms.GroupBox groupBox5;
		/// <summary>
		/// Class metadata taken from metadata.MdClass in ActivateUserControl. ChangeDialogStatus
		/// and RefreshIdentityControls use it without a null check, so change events must not run
		/// before activation.
		/// </summary>
		private IMdClass mdclass;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labelClassId;
        private System.Windows.Forms.Label labelIDField;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelClassBehavior;
        private System.Windows.Forms.ComboBox comboBoxClassBehavior;

		#endregion Controls

		#region Local Vars
        /// <summary>
        /// Metadata for the class being edited. Its solution options decide whether version-field
        /// values are saved and whether GetVersionField returns anything.
        /// </summary>
        private VSMetadata metadata;
		#endregion Local Vars

		#region Constructor

		public ClassMappingUserControl()
		{
			InitializeComponent();
            // The HelpProvider joins this namespace with each control's help keyword, set in
            // InitializeComponent with the Topic navigator, when the user asks for help on that
            // control.
            helpProvider1.HelpNamespace = @"http://docs.example/help/orm/mapping-properties-class.html";
		}
		#endregion Constructor

		/// <summary>
		/// Disposing the components container also disposes the ErrorProvider and ToolTip created
		/// with it, before the base control cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		    if ( disposing )
		    {
		        if (components != null) 
				{
					components.Dispose();
				}
		    }
		    base.Dispose( disposing );
		}
		#region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated layout that creates the controls and places them in the Identity,
        /// Concurrency Control, Misc and Inheritance group boxes. It also sets help keywords and
        /// error icon positions. Only textBoxClassId gets an event handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelTableName = new System.Windows.Forms.Label();
            this.textBoxTableName = new System.Windows.Forms.TextBox();
            this.Identity = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxKeyGenerator = new System.Windows.Forms.ComboBox();
            this.labelKeyGenerator = new System.Windows.Forms.Label();
            this.comboBoxIdClass = new System.Windows.Forms.ComboBox();
            this.labelIDClass = new System.Windows.Forms.Label();
            this.comboBoxIdentityType = new System.Windows.Forms.ComboBox();
            this.labelIdentityType = new System.Windows.Forms.Label();
            this.comboBoxIDField = new System.Windows.Forms.ComboBox();
            this.labelIDField = new System.Windows.Forms.Label();
            this.groupBoxConcurrencyControl = new System.Windows.Forms.GroupBox();
            this.comboBoxCCField = new System.Windows.Forms.ComboBox();
            this.labelCCField = new System.Windows.Forms.Label();
            this.comboBoxCCVerifyBy = new System.Windows.Forms.ComboBox();
            this.labelVerifyBy = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.comboBoxClassBehavior = new System.Windows.Forms.ComboBox();
            this.labelClassBehavior = new System.Windows.Forms.Label();
            this.checkBoxCreateUpdateTable = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxDiscriminatorColumn = new System.Windows.Forms.CheckBox();
            this.comboBoxDiscriminatorValue = new System.Windows.Forms.ComboBox();
            this.labelDiscriminatorValue = new System.Windows.Forms.Label();
            this.comboBoxStrategy = new System.Windows.Forms.ComboBox();
            this.labelStrategy = new System.Windows.Forms.Label();
            this.textBoxBaseClass = new System.Windows.Forms.TextBox();
            this.labelBaseClass = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.textBoxClassId = new System.Windows.Forms.TextBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelClassId = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBoxConcurrencyControl.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTableName
            // 
            this.labelTableName.Location = new System.Drawing.Point(16, 16);
            this.labelTableName.Name = "labelTableName";
            this.labelTableName.Size = new System.Drawing.Size(128, 23);
            this.labelTableName.TabIndex = 0;
            this.labelTableName.Text = "DB Table Name:";
            // 
            // textBoxTableName
            // 
            this.textBoxTableName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxTableName, "TableName");
            this.helpProvider1.SetHelpNavigator(this.textBoxTableName, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxTableName.Location = new System.Drawing.Point(152, 16);
            this.textBoxTableName.Name = "textBoxTableName";
            this.helpProvider1.SetShowHelp(this.textBoxTableName, true);
            this.textBoxTableName.Size = new System.Drawing.Size(159, 20);
            this.textBoxTableName.TabIndex = 0;
            this.textBoxTableName.Text = "TableName";
            // 
            // Identity
            // 
            this.Identity.Location = new System.Drawing.Point(80, 80);
            this.Identity.Name = "Identity";
            this.Identity.Size = new System.Drawing.Size(200, 100);
            this.Identity.TabIndex = 2;
            this.Identity.TabStop = false;
            this.Identity.Text = "groupBox1";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.comboBoxKeyGenerator);
            this.groupBox1.Controls.Add(this.labelKeyGenerator);
            this.groupBox1.Controls.Add(this.comboBoxIdClass);
            this.groupBox1.Controls.Add(this.labelIDClass);
            this.groupBox1.Controls.Add(this.comboBoxIdentityType);
            this.groupBox1.Controls.Add(this.labelIdentityType);
            this.groupBox1.Controls.Add(this.comboBoxIDField);
            this.groupBox1.Controls.Add(this.labelIDField);
            this.groupBox1.Location = new System.Drawing.Point(8, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(311, 96);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Identity";
            // 
            // comboBoxKeyGenerator
            // 
            this.comboBoxKeyGenerator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxKeyGenerator.DropDownWidth = 150;
            this.errorProvider1.SetError(this.comboBoxKeyGenerator, "test");
            this.helpProvider1.SetHelpKeyword(this.comboBoxKeyGenerator, "KeyGenerator");
            this.helpProvider1.SetHelpNavigator(this.comboBoxKeyGenerator, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.comboBoxKeyGenerator, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.comboBoxKeyGenerator.Location = new System.Drawing.Point(144, 64);
            this.comboBoxKeyGenerator.Name = "comboBoxKeyGenerator";
            this.helpProvider1.SetShowHelp(this.comboBoxKeyGenerator, true);
            this.comboBoxKeyGenerator.Size = new System.Drawing.Size(159, 21);
            this.comboBoxKeyGenerator.Sorted = true;
            this.comboBoxKeyGenerator.TabIndex = 3;
            this.comboBoxKeyGenerator.Text = "KeyGenerator";
            // 
            // labelKeyGenerator
            // 
            this.labelKeyGenerator.Location = new System.Drawing.Point(8, 64);
            this.labelKeyGenerator.Name = "labelKeyGenerator";
            this.labelKeyGenerator.Size = new System.Drawing.Size(128, 23);
            this.labelKeyGenerator.TabIndex = 5;
            this.labelKeyGenerator.Text = "Key Generator:";
            // 
            // comboBoxIdClass
            // 
            this.comboBoxIdClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxIdClass.DropDownWidth = 150;
            this.errorProvider1.SetError(this.comboBoxIdClass, "test");
            this.helpProvider1.SetHelpKeyword(this.comboBoxIdClass, "IdClass");
            this.helpProvider1.SetHelpNavigator(this.comboBoxIdClass, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.comboBoxIdClass, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.comboBoxIdClass.Location = new System.Drawing.Point(144, 40);
            this.comboBoxIdClass.Name = "comboBoxIdClass";
            this.helpProvider1.SetShowHelp(this.comboBoxIdClass, true);
            this.comboBoxIdClass.Size = new System.Drawing.Size(159, 21);
            this.comboBoxIdClass.Sorted = true;
            this.comboBoxIdClass.TabIndex = 1;
            this.comboBoxIdClass.Text = "IdClass";
            // 
            // labelIDClass
            // 
            this.labelIDClass.Location = new System.Drawing.Point(8, 40);
            this.labelIDClass.Name = "labelIDClass";
            this.labelIDClass.Size = new System.Drawing.Size(128, 23);
            this.labelIDClass.TabIndex = 2;
            this.labelIDClass.Text = "ID Class:";
            // 
            // comboBoxIdentityType
            // 
            this.comboBoxIdentityType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxIdentityType.DropDownWidth = 150;
            this.helpProvider1.SetHelpKeyword(this.comboBoxIdentityType, "Type");
            this.helpProvider1.SetHelpNavigator(this.comboBoxIdentityType, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxIdentityType.Location = new System.Drawing.Point(144, 16);
            this.comboBoxIdentityType.Name = "comboBoxIdentityType";
            this.helpProvider1.SetShowHelp(this.comboBoxIdentityType, true);
            this.comboBoxIdentityType.Size = new System.Drawing.Size(159, 21);
            this.comboBoxIdentityType.Sorted = true;
            this.comboBoxIdentityType.TabIndex = 0;
            this.comboBoxIdentityType.Text = "IdentityType";
            // 
            // labelIdentityType
            // 
            this.labelIdentityType.Location = new System.Drawing.Point(8, 16);
            this.labelIdentityType.Name = "labelIdentityType";
            this.labelIdentityType.Size = new System.Drawing.Size(128, 23);
            this.labelIdentityType.TabIndex = 0;
            this.labelIdentityType.Text = "Type:";
            // 
            // comboBoxIDField
            // 
            this.comboBoxIDField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxIDField.DropDownWidth = 150;
            this.errorProvider1.SetError(this.comboBoxIDField, "test");
            this.helpProvider1.SetHelpKeyword(this.comboBoxIDField, "IdField");
            this.helpProvider1.SetHelpNavigator(this.comboBoxIDField, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.comboBoxIDField, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.comboBoxIDField.Location = new System.Drawing.Point(144, 40);
            this.comboBoxIDField.Name = "comboBoxIDField";
            this.helpProvider1.SetShowHelp(this.comboBoxIDField, true);
            this.comboBoxIDField.Size = new System.Drawing.Size(159, 21);
            this.comboBoxIDField.Sorted = true;
            this.comboBoxIDField.TabIndex = 2;
            this.comboBoxIDField.Text = "IdField";
            // 
            // labelIDField
            // 
            this.labelIDField.Location = new System.Drawing.Point(8, 40);
            this.labelIDField.Name = "labelIDField";
            this.labelIDField.Size = new System.Drawing.Size(128, 23);
            this.labelIDField.TabIndex = 8;
            this.labelIDField.Text = "ID Field:";
            // 
            // groupBoxConcurrencyControl
            // 
            this.groupBoxConcurrencyControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxConcurrencyControl.Controls.Add(this.comboBoxCCField);
            this.groupBoxConcurrencyControl.Controls.Add(this.labelCCField);
            this.groupBoxConcurrencyControl.Controls.Add(this.comboBoxCCVerifyBy);
            this.groupBoxConcurrencyControl.Controls.Add(this.labelVerifyBy);
            this.groupBoxConcurrencyControl.Location = new System.Drawing.Point(8, 136);
            this.groupBoxConcurrencyControl.Name = "groupBoxConcurrencyControl";
            this.groupBoxConcurrencyControl.Size = new System.Drawing.Size(311, 72);
            this.groupBoxConcurrencyControl.TabIndex = 3;
            this.groupBoxConcurrencyControl.TabStop = false;
            this.groupBoxConcurrencyControl.Text = "Concurrency Control";
            // 
            // comboBoxCCField
            // 
            this.comboBoxCCField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCCField.DropDownWidth = 150;
            this.errorProvider1.SetError(this.comboBoxCCField, "test");
            this.helpProvider1.SetHelpKeyword(this.comboBoxCCField, "Field");
            this.helpProvider1.SetHelpNavigator(this.comboBoxCCField, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.comboBoxCCField, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.comboBoxCCField.Location = new System.Drawing.Point(144, 40);
            this.comboBoxCCField.Name = "comboBoxCCField";
            this.helpProvider1.SetShowHelp(this.comboBoxCCField, true);
            this.comboBoxCCField.Size = new System.Drawing.Size(159, 21);
            this.comboBoxCCField.Sorted = true;
            this.comboBoxCCField.TabIndex = 1;
            this.comboBoxCCField.Text = "CCField";
            // 
            // labelCCField
            // 
            this.labelCCField.Location = new System.Drawing.Point(8, 40);
            this.labelCCField.Name = "labelCCField";
            this.labelCCField.Size = new System.Drawing.Size(128, 23);
            this.labelCCField.TabIndex = 2;
            this.labelCCField.Text = "Field:";
            // 
            // comboBoxCCVerifyBy
            // 
            this.comboBoxCCVerifyBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCCVerifyBy.DropDownWidth = 150;
            this.helpProvider1.SetHelpKeyword(this.comboBoxCCVerifyBy, "VerifyBy");
            this.helpProvider1.SetHelpNavigator(this.comboBoxCCVerifyBy, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxCCVerifyBy.Location = new System.Drawing.Point(144, 16);
            this.comboBoxCCVerifyBy.Name = "comboBoxCCVerifyBy";
            this.helpProvider1.SetShowHelp(this.comboBoxCCVerifyBy, true);
            this.comboBoxCCVerifyBy.Size = new System.Drawing.Size(159, 21);
            this.comboBoxCCVerifyBy.Sorted = true;
            this.comboBoxCCVerifyBy.TabIndex = 0;
            this.comboBoxCCVerifyBy.Text = "CCVerifyBy";
            // 
            // labelVerifyBy
            // 
            this.labelVerifyBy.Location = new System.Drawing.Point(8, 16);
            this.labelVerifyBy.Name = "labelVerifyBy";
            this.labelVerifyBy.Size = new System.Drawing.Size(128, 23);
            this.labelVerifyBy.TabIndex = 0;
            this.labelVerifyBy.Text = "Verify by:";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.comboBoxClassBehavior);
            this.groupBox3.Controls.Add(this.labelClassBehavior);
            this.groupBox3.Controls.Add(this.checkBoxCreateUpdateTable);
            this.groupBox3.Location = new System.Drawing.Point(8, 208);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(311, 88);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Misc";
            // 
            // comboBoxClassBehavior
            // 
            this.comboBoxClassBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxClassBehavior.DropDownWidth = 150;
            this.helpProvider1.SetHelpKeyword(this.comboBoxClassBehavior, "ClassBehavior");
            this.helpProvider1.SetHelpNavigator(this.comboBoxClassBehavior, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxClassBehavior.Location = new System.Drawing.Point(144, 37);
            this.comboBoxClassBehavior.Name = "comboBoxClassBehavior";
            this.helpProvider1.SetShowHelp(this.comboBoxClassBehavior, true);
            this.comboBoxClassBehavior.Size = new System.Drawing.Size(159, 21);
            this.comboBoxClassBehavior.Sorted = true;
            this.comboBoxClassBehavior.TabIndex = 3;
            this.comboBoxClassBehavior.Text = "ClassBehavior";
            // 
            // labelClassBehavior
            // 
            this.labelClassBehavior.Location = new System.Drawing.Point(8, 41);
            this.labelClassBehavior.Name = "labelClassBehavior";
            this.labelClassBehavior.Size = new System.Drawing.Size(128, 23);
            this.labelClassBehavior.TabIndex = 3;
            this.labelClassBehavior.Text = "Class behavior:";
            // 
            // checkBoxCreateUpdateTable
            // 
            this.helpProvider1.SetHelpKeyword(this.checkBoxCreateUpdateTable, "CreateUpdateTable");
            this.helpProvider1.SetHelpNavigator(this.checkBoxCreateUpdateTable, System.Windows.Forms.HelpNavigator.Topic);
            this.checkBoxCreateUpdateTable.Location = new System.Drawing.Point(9, 62);
            this.checkBoxCreateUpdateTable.Name = "checkBoxCreateUpdateTable";
            this.helpProvider1.SetShowHelp(this.checkBoxCreateUpdateTable, true);
            this.checkBoxCreateUpdateTable.Size = new System.Drawing.Size(288, 24);
            this.checkBoxCreateUpdateTable.TabIndex = 0;
            this.checkBoxCreateUpdateTable.Text = "Create / Update Table";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.checkBoxDiscriminatorColumn);
            this.groupBox4.Controls.Add(this.comboBoxDiscriminatorValue);
            this.groupBox4.Controls.Add(this.labelDiscriminatorValue);
            this.groupBox4.Controls.Add(this.comboBoxStrategy);
            this.groupBox4.Controls.Add(this.labelStrategy);
            this.groupBox4.Controls.Add(this.textBoxBaseClass);
            this.groupBox4.Controls.Add(this.labelBaseClass);
            this.groupBox4.Location = new System.Drawing.Point(5, 300);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(311, 111);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Inheritance";
            // 
            // checkBoxDiscriminatorColumn
            // 
            this.helpProvider1.SetHelpKeyword(this.checkBoxDiscriminatorColumn, "ClassIdColumn");
            this.helpProvider1.SetHelpNavigator(this.checkBoxDiscriminatorColumn, System.Windows.Forms.HelpNavigator.Topic);
            this.checkBoxDiscriminatorColumn.Location = new System.Drawing.Point(8, 61);
            this.checkBoxDiscriminatorColumn.Name = "checkBoxDiscriminatorColumn";
            this.helpProvider1.SetShowHelp(this.checkBoxDiscriminatorColumn, true);
            this.checkBoxDiscriminatorColumn.Size = new System.Drawing.Size(296, 24);
            this.checkBoxDiscriminatorColumn.TabIndex = 2;
            this.checkBoxDiscriminatorColumn.Text = "Discriminator Column";
            // 
            // comboBoxDiscriminatorValue
            // 
            this.comboBoxDiscriminatorValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDiscriminatorValue.DropDownWidth = 150;
            this.helpProvider1.SetHelpKeyword(this.comboBoxDiscriminatorValue, "Class Id");
            this.helpProvider1.SetHelpNavigator(this.comboBoxDiscriminatorValue, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxDiscriminatorValue.Location = new System.Drawing.Point(144, 85);
            this.comboBoxDiscriminatorValue.Name = "comboBoxDiscriminatorValue";
            this.helpProvider1.SetShowHelp(this.comboBoxDiscriminatorValue, true);
            this.comboBoxDiscriminatorValue.Size = new System.Drawing.Size(159, 21);
            this.comboBoxDiscriminatorValue.Sorted = true;
            this.comboBoxDiscriminatorValue.TabIndex = 3;
            this.comboBoxDiscriminatorValue.Text = "ClassId";
            // 
            // labelDiscriminatorValue
            // 
            this.labelDiscriminatorValue.Location = new System.Drawing.Point(8, 88);
            this.labelDiscriminatorValue.Name = "labelDiscriminatorValue";
            this.labelDiscriminatorValue.Size = new System.Drawing.Size(128, 20);
            this.labelDiscriminatorValue.TabIndex = 4;
            this.labelDiscriminatorValue.Text = "Discriminator Value:";
            // 
            // comboBoxStrategy
            // 
            this.comboBoxStrategy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxStrategy.DropDownWidth = 150;
            this.helpProvider1.SetHelpKeyword(this.comboBoxStrategy, "Strategy");
            this.helpProvider1.SetHelpNavigator(this.comboBoxStrategy, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxStrategy.Location = new System.Drawing.Point(144, 38);
            this.comboBoxStrategy.Name = "comboBoxStrategy";
            this.helpProvider1.SetShowHelp(this.comboBoxStrategy, true);
            this.comboBoxStrategy.Size = new System.Drawing.Size(159, 21);
            this.comboBoxStrategy.Sorted = true;
            this.comboBoxStrategy.TabIndex = 1;
            this.comboBoxStrategy.Text = "Strategy";
            // 
            // labelStrategy
            // 
            this.labelStrategy.Location = new System.Drawing.Point(8, 40);
            this.labelStrategy.Name = "labelStrategy";
            this.labelStrategy.Size = new System.Drawing.Size(128, 23);
            this.labelStrategy.TabIndex = 2;
            this.labelStrategy.Text = "Strategy:";
            // 
            // textBoxBaseClass
            // 
            this.textBoxBaseClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBaseClass.Enabled = false;
            this.helpProvider1.SetHelpKeyword(this.textBoxBaseClass, "BaseClass");
            this.helpProvider1.SetHelpNavigator(this.textBoxBaseClass, System.Windows.Forms.HelpNavigator.Topic);
            this.textBoxBaseClass.Location = new System.Drawing.Point(144, 14);
            this.textBoxBaseClass.Name = "textBoxBaseClass";
            this.textBoxBaseClass.ReadOnly = true;
            this.helpProvider1.SetShowHelp(this.textBoxBaseClass, true);
            this.textBoxBaseClass.Size = new System.Drawing.Size(159, 20);
            this.textBoxBaseClass.TabIndex = 0;
            this.textBoxBaseClass.Text = "BaseClass";
            // 
            // labelBaseClass
            // 
            this.labelBaseClass.Location = new System.Drawing.Point(8, 16);
            this.labelBaseClass.Name = "labelBaseClass";
            this.labelBaseClass.Size = new System.Drawing.Size(128, 23);
            this.labelBaseClass.TabIndex = 0;
            this.labelBaseClass.Text = "PC Base Class:";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.groupBox4);
            this.groupBox5.Location = new System.Drawing.Point(3, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(324, 417);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Mapping";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // textBoxClassId
            // 
            this.textBoxClassId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpProvider1.SetHelpKeyword(this.textBoxClassId, "TableName");
            this.helpProvider1.SetHelpNavigator(this.textBoxClassId, System.Windows.Forms.HelpNavigator.Topic);
            this.errorProvider1.SetIconAlignment(this.textBoxClassId, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.textBoxClassId.Location = new System.Drawing.Point(152, 221);
            this.textBoxClassId.Name = "textBoxClassId";
            this.helpProvider1.SetShowHelp(this.textBoxClassId, true);
            this.textBoxClassId.Size = new System.Drawing.Size(159, 20);
            this.textBoxClassId.TabIndex = 8;
            this.textBoxClassId.Text = "ClassId";
            this.textBoxClassId.TextChanged += new System.EventHandler(this.textBoxClassId_TextChanged);
            // 
            // labelClassId
            // 
            this.labelClassId.Location = new System.Drawing.Point(16, 224);
            this.labelClassId.Name = "labelClassId";
            this.labelClassId.Size = new System.Drawing.Size(128, 23);
            this.labelClassId.TabIndex = 7;
            this.labelClassId.Text = "Class ID:";
            // 
            // ClassMappingUserControl
            // 
            this.Controls.Add(this.textBoxClassId);
            this.Controls.Add(this.labelClassId);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBoxConcurrencyControl);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxTableName);
            this.Controls.Add(this.labelTableName);
            this.Controls.Add(this.groupBox5);
            this.Name = "ClassMappingUserControl";
            this.Size = new System.Drawing.Size(327, 420);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxConcurrencyControl.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

		/// <summary>
		/// Adds no behaviour beyond the base call.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
		}

		/// <summary>
		/// Can be called again for another class. DisposeControls runs before CreateControls so the
		/// bindings for the previous class are released before new ones are made for this mdclass.
		/// </summary>
		public void ActivateUserControl(VSMetadata _metadata)
		{
		    metadata = _metadata;
		    mdclass = metadata.MdClass;

			DisposeControls();
		    CreateControls();			
		}

		/// <summary>
		/// For each wrapper that exists, this disposes it, detaches its change handler and nulls
		/// the field, so the next CreateControls starts from empty fields. The null checks let it
		/// run on the first activation, when no wrappers exist. Detaching with a new delegate works
		/// because delegates compare equal on target and method. The identity wrappers use
		/// comboBoxIdClass_ValueChanged, bindStrategy uses comboBoxStrategy_ValueChanged, and the
		/// rest use ControlChangedEvent.
		/// </summary>
		private void DisposeControls()
		{
			if (classBehavior != null)
			{
                classBehavior.changedEventHandler += new System.EventHandler(this.ControlChangedEvent);
			    classBehavior.Dispose();
				classBehavior = null;
			}

			if (bindTableName != null)
			{
				bindTableName.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindTableName.Dispose();
				bindTableName = null;
			}

			if (bindIdClass != null)
			{
				bindIdClass.Dispose();
                bindIdClass.changedEventHandler -= new EventHandler(comboBoxIdClass_ValueChanged);
				bindIdClass = null;
			}

			if (bindIdField != null)
			{
				bindIdField.Dispose();
                bindIdField.changedEventHandler -= new EventHandler(comboBoxIdClass_ValueChanged);
				bindIdField = null;
			}

			if (bindBaseClass != null)
			{
				bindBaseClass.Dispose();
				bindBaseClass.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindBaseClass = null;
			}

			if (bindIdentityType != null)
			{
				bindIdentityType.Dispose();
				bindIdentityType.changedEventHandler -= new EventHandler(comboBoxIdClass_ValueChanged);
				bindIdentityType = null;
			}

			if (bindKeyGenerator != null)
			{
				bindKeyGenerator.Dispose();
				bindKeyGenerator.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindKeyGenerator = null;
			}

			if (bindCCVerifyBy != null)
			{
                bindCCVerifyBy.Dispose();
                bindCCVerifyBy.changedEventHandler -= new System.EventHandler(ControlChangedEvent);
                bindCCVerifyBy = null;
			}

			if (bindCCField != null)
			{
				bindCCField.Dispose();
				bindCCField.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindCCField = null;	
			}

			if(bindClassIdentity != null)
			{
				bindClassIdentity.Dispose();
				bindClassIdentity.changedEventHandler -= new EventHandler(ControlChangedEvent);
				bindClassIdentity = null;
			}

            if (bindStrategy != null)
            {
                bindStrategy.Dispose();
                bindStrategy.changedEventHandler -= new EventHandler(comboBoxStrategy_ValueChanged);
                bindStrategy = null;
            }

            if (bindClassId != null)
            {
                bindClassId.Dispose();
                bindClassId.changedEventHandler -= new EventHandler(ControlChangedEvent);
                bindClassId = null;
            }

            if (bindCreateUpdateTable != null)
            {
                bindCreateUpdateTable.Dispose();
                bindCreateUpdateTable.changedEventHandler -= new EventHandler(ControlChangedEvent);
                bindCreateUpdateTable = null;
            }

            if (bindClassIdColumn != null)
            {
                bindClassIdColumn.Dispose();
                bindClassIdColumn.changedEventHandler -= new EventHandler(ControlChangedEvent);
                bindClassIdColumn = null;
            }
		}


		/// <summary>
		/// Marks the value as not saved only when the verify-by choice is "version" and the
		/// solution option saveVersionFieldUsingAttrib is on. For example, "version" with the
		/// option on gives setSaveValue(false), while "timestamp" or the option off gives true. The
		/// value is then handed to mdclass.
		/// </summary>
		private void setJdbcOptimisticLocking(IMdValue value)
		{
			if(comboBoxCCVerifyBy.SelectedItem.ToString() == "version" && metadata.Project.Solution.Options.saveVersionFieldUsingAttrib)
            {
				value.setSaveValue(false);
            }
            else 
            {
                value.setSaveValue(true);
            }
            mdclass._setJdbcOptimisticLocking(value);
        }


		/// <summary>
		/// Applies the same save rule as setJdbcOptimisticLocking, but first cuts the field name to
		/// its last segment, so "Shop.Order.version" is stored as "version".
		/// </summary>
		private void setJdbcOptimsticLockingField(IMdValue value)
		{
			value.setText(getShortName(value.getText()));
			
			if(comboBoxCCVerifyBy.SelectedItem.ToString() == "version" && metadata.Project.Solution.Options.saveVersionFieldUsingAttrib)
			{
				value.setSaveValue(false);
			}
			else 
			{
				value.setSaveValue(true);
			}
			mdclass._setJdbcOptimsticLockingField(value);
		}

		/// <summary>
		/// Raised for every change routed through ControlChangedEvent, before the dialog status is
		/// recomputed.
		/// </summary>
		public event EventHandler changedEventHandler;
		
		/// <summary>
		/// Subscribers are notified first, then the controls' enabled state and error icons are
		/// refreshed. Any exception from either step is passed to ExceptionHelper.HandleException
		/// instead of escaping into the Windows Forms event loop.
		/// </summary>
		public void ControlChangedEvent( object sender, EventArgs e)
		{
            try
            {
                if (changedEventHandler != null)
                    changedEventHandler(sender, e);
                ChangeDialogStatus();
            }
            catch (Exception exc)
            {
                ExceptionHelper.HandleException(exc);
            }
        }

        /// <summary>
        /// When the verify-by text is "version", the field combo is forced to "&lt;default&gt;",
        /// which later makes GetVersionField return null. After the change is routed, bindCCField
        /// is updated so its wrapper picks up the new selection.
        /// </summary>
        void CCVerifyChangedEvent(object sender, EventArgs e)
        {
            if( comboBoxCCVerifyBy.Text.ToString() == "version" )
            {
                comboBoxCCField.SelectedItem = "<default>";
            }

            ControlChangedEvent(sender,e);
            if (bindCCField != null)
            {
                bindCCField.Update();
            }

            ChangeDialogStatus();
        }

        /// <summary>
        /// The test applies only when the sender is one of the three identity combo boxes. In that
        /// case AppIdClassNameChanged is raised before the general change handling, and the
        /// key-generator wrapper is refreshed afterwards, because RefreshIdentityControls reads its
        /// enabled state. Errors, including a null sender, go to ExceptionHelper.
        /// </summary>
        public void comboBoxIdClass_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender.Equals(comboBoxIdClass) || sender.Equals(comboBoxIdentityType) || sender.Equals(comboBoxIDField))
                {
                    OnAppIdClassNameChanged(EventArgs.Empty);
                }
                ControlChangedEvent(sender,e);
				if (sender.Equals(comboBoxIdClass) || sender.Equals(comboBoxIdentityType) || sender.Equals(comboBoxIDField))
				{
					if(bindKeyGenerator !=null) 
					{
						bindKeyGenerator.Dispose();
						bindKeyGenerator.Update();
					}
				}
			}
			catch (Exception exc)
			{
				ExceptionHelper.HandleException(exc);
			}
		}

	    /// <summary>
	    /// A strategy change resets the table-name binding's metadata value and redisplays it. If
	    /// that fails, the error is reported but the change is still routed to ControlChangedEvent.
	    /// </summary>
	    public void comboBoxStrategy_ValueChanged(object sender, EventArgs e)
	    {	        
			if (bindTableName != null)
			{
			    try
			    {
			        bindTableName.ResetMdValue();
			        bindTableName.Update();
			    }
			    catch (Exception ex)
			    {
			        ExceptionHelper.HandleException(ex);
			    }
			}
            ControlChangedEvent(sender,e);
		}

		///
		/// Handles a null pointer reading of the indentity type combo,
		/// returns the application identity class if its an application identity, 
		/// returns "" otherwise.
		///
        internal string AppIdClassName
		{
			// Returns "" when there is no class, the identity type is not the composite one, or
			// the selected strategy is "horizontal". Otherwise it returns the selected ID class,
			// falling back to the typed combo text when nothing is selected.
			get
			{
				if (mdclass == null || !comboBoxIdentityType.Text.Equals(mdclass.IDENTITY_COMPOSITEFIELD()))
				{
					return "";
				}
                if (comboBoxStrategy.SelectedItem!=null && comboBoxStrategy.SelectedItem.ToString().Equals("horizontal"))
                {
                    return "";
                }
                string resultString = "";
				if (comboBoxIdClass.SelectedItem == null)
				{
					resultString = comboBoxIdClass.Text;
				}
				else
				{
					resultString = comboBoxIdClass.SelectedItem.ToString();
				}
				return resultString;
			}
		}
		
		internal string SingleIdField
		{
			// Returns "" unless the identity type is the single-field one and the strategy is not
			// "horizontal". The value "<internal-pk>" also gives "". Any other choice is
			// shortened, so "Shop.Order.id" becomes "id".
			get
			{
				if (mdclass == null || !comboBoxIdentityType.Text.Equals(mdclass.IDENTITY_SINGLEFIELD()))
				{
					return "";
				}
                if (comboBoxStrategy.SelectedItem != null && comboBoxStrategy.SelectedItem.ToString().Equals("horizontal"))
                {
                    return "";
                }
                string resultString = "";
				if (comboBoxIDField.SelectedItem == null)
				{
					resultString = comboBoxIDField.Text;
				}
				else
				{
					resultString = comboBoxIDField.SelectedItem.ToString();
				}
				
				if (resultString.Equals("<internal-pk>"))
				{
					return "";
				}
				return getShortName(resultString);
			}
		}
		
		/// <summary>
		/// Has three kinds of result, so callers must handle both "" and null. It returns "" when
		/// the solution option is off and not ignored, when the strategy text is "horizontal", or
		/// when verify-by is not "version". It returns null when "version" is chosen but no field
		/// is selected or "&lt;default&gt;" is selected. Otherwise it returns the short name of the
		/// selected field.
		/// </summary>
		internal string GetVersionField(bool ignoreOption)
		{
		    if (!ignoreOption && !(metadata.Project.Solution.Options.saveVersionFieldUsingAttrib))
		    {
		        return "";
		    }
            if (comboBoxStrategy.Text != null && comboBoxStrategy.Text.Equals("horizontal"))
            {
                return "";
            }
            string resultString = "";
		    
			if (mdclass != null && comboBoxCCVerifyBy.Text.Equals("version"))
			{
				if (comboBoxCCField.SelectedItem == null) 
				{
                    return null;
				}
				else 
				{
				    if (comboBoxCCField.SelectedItem.ToString() == "<default>")
				    {
				        return null;
				    }
                    resultString = comboBoxCCField.SelectedItem.ToString();
				}
			}
		    return getShortName(resultString);
		}

        /// <summary>
        /// Raised with this control as sender whenever an identity combo changes, before the other
        /// change handling runs.
        /// </summary>
        public event EventHandler AppIdClassNameChanged;
        private void OnAppIdClassNameChanged(EventArgs e)
        {
            if (AppIdClassNameChanged != null)
            {
                AppIdClassNameChanged(this, e);
            }
        }

        /// <summary>
        /// The discriminator-column check box is enabled only for a class that has subclasses and
        /// no persistent superclass. The concurrency field is flagged when it is enabled and empty
        /// while verify-by is not "version". For example, "timestamp" with an empty field shows the
        /// error, but "version" with an empty field does not. Identity controls are refreshed last.
        /// </summary>
        private void ChangeDialogStatus()
        {
            checkBoxDiscriminatorColumn.Enabled = mdclass.hasSubclasses() && mdclass.isNoPCSuperclass();
            if(comboBoxCCField.Enabled && (comboBoxCCField.Text == "") && comboBoxCCVerifyBy.Text != "version")
            {
                errorProvider1.SetError(comboBoxCCField, "Error");
            }
            else 
            {
                errorProvider1.SetError(comboBoxCCField, "");                
            }
            RefreshIdentityControls();
        }

        /// <summary>
        /// The bindings must already exist, since bindIdField, bindIdClass and bindKeyGenerator are
        /// used without null checks. The ID class and ID field combos share one location, and the
        /// identity type decides which one is shown. Only the visible combo gets a "select" error
        /// when it is empty. The key generator is flagged whenever it is enabled and empty,
        /// whatever the identity type.
        /// </summary>
        private void RefreshIdentityControls()
        {
            if (comboBoxIdentityType.SelectedItem != null)
            {
                comboBoxIdClass.Visible = comboBoxIdentityType.SelectedItem.Equals(mdclass.IDENTITY_COMPOSITEFIELD());
                labelIDClass.Visible = comboBoxIdentityType.SelectedItem.Equals(mdclass.IDENTITY_COMPOSITEFIELD());
                comboBoxIDField.Visible = comboBoxIdentityType.SelectedItem.Equals(mdclass.IDENTITY_SINGLEFIELD());
                labelIDField.Visible = comboBoxIdentityType.SelectedItem.Equals(mdclass.IDENTITY_SINGLEFIELD());
                bindIdField.Update();
                comboBoxIdClass.Enabled = bindIdClass.GetMetaDataEnabled();
                comboBoxKeyGenerator.Enabled = bindKeyGenerator.GetMetaDataEnabled();
                errorProvider1.SetError(comboBoxIdClass, "");
                errorProvider1.SetError(comboBoxIDField, "");
                Control control = null;
                string errorMessage = null;
                bool singleIdField = comboBoxIdentityType.SelectedItem.Equals(mdclass.IDENTITY_SINGLEFIELD());
                if (singleIdField)
                {
                    control = comboBoxIDField;
                    errorMessage = (control.Text == "") ? "Select primary key field" : "";
                }
                else
                {
                    control = comboBoxIdClass;
                    errorMessage = (control.Text == "") ? "Select Object-ID class" : "";
                }
                errorProvider1.SetError(control, errorMessage);
            }
            else
            {
                comboBoxIdClass.Visible = false;
                comboBoxIDField.Visible = false;
                errorProvider1.SetError(comboBoxIdClass, "");
                errorProvider1.SetError(comboBoxIDField, "");
            }
            if (comboBoxKeyGenerator.Enabled && comboBoxKeyGenerator.Text == "")
            {
                errorProvider1.SetError(comboBoxKeyGenerator, "Select key generator");
            }
            else
            {
                errorProvider1.SetError(comboBoxKeyGenerator, "");
            }
        }

        /// <summary>
        /// Keeps the text after the last dot: "A.B.c" gives "c", "c" is returned unchanged, and
        /// "A." gives "".
        /// </summary>
        private string getShortName(string longFieldName) 
        {
            int pos = longFieldName.LastIndexOf('.');
            if (pos!=-1) 
            {
                longFieldName = longFieldName.Substring(pos+1);
            }
            return longFieldName;
        }

        /// <summary>
        /// Empty text is accepted, and any other text must parse as an int. For example, "12"
        /// clears the error and "1a" sets it. int.TryParse also accepts surrounding whitespace and
        /// a sign, so " -5 " passes.
        /// </summary>
        private void textBoxClassId_TextChanged(object sender, EventArgs e)
        {
            int result;
            if (!int.TryParse(textBoxClassId.Text, out result) && !string.IsNullOrEmpty(textBoxClassId.Text))
            {
                errorProvider1.SetError(textBoxClassId, "The Class Id should be an integer value");
            }
            else
            {
                errorProvider1.SetError(textBoxClassId, "");
            }
        }   
	}
}
#pragma warning restore 1591
