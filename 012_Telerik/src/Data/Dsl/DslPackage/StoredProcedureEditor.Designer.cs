namespace Telerik.Data.Dsl.DslPackage
{
    partial class StoredProcedureEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabStoredProcedures;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabParameters;

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelReturnType;
        private System.Windows.Forms.Label labelBackend;
        private System.Windows.Forms.Label labelSchema;

        private System.Windows.Forms.ComboBox comboBoxReturnType;
        private System.Windows.Forms.ComboBox comboBoxBackend;
        private System.Windows.Forms.ComboBox comboBoxSchema;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.RichTextBox richTextBoxSQL;

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        private System.Windows.Forms.ListBox listBoxParameters;
        private System.Windows.Forms.Label labelParameterName;
        private System.Windows.Forms.GroupBox groupBoxOptions;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.CheckBox checkBoxNullable;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxLength;
        private System.Windows.Forms.NumericUpDown numericUpDownScale;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.ComboBox comboBoxDirection;
        private System.Windows.Forms.TextBox textBoxParamName;
        private System.Windows.Forms.Label labelMaxLength;
        private System.Windows.Forms.Label labelScale;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.Label labelDirection;
        private System.Windows.Forms.Label labelParamName;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonUp;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabStoredProcedures = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.richTextBoxSQL = new System.Windows.Forms.RichTextBox();
            this.comboBoxReturnType = new System.Windows.Forms.ComboBox();
            this.comboBoxBackend = new System.Windows.Forms.ComboBox();
            this.comboBoxSchema = new System.Windows.Forms.ComboBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelReturnType = new System.Windows.Forms.Label();
            this.labelBackend = new System.Windows.Forms.Label();
            this.labelSchema = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.tabParameters = new System.Windows.Forms.TabPage();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.groupBoxOptions = new System.Windows.Forms.GroupBox();
            this.checkBoxNullable = new System.Windows.Forms.CheckBox();
            this.numericUpDownMaxLength = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownScale = new System.Windows.Forms.NumericUpDown();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.comboBoxDirection = new System.Windows.Forms.ComboBox();
            this.textBoxParamName = new System.Windows.Forms.TextBox();
            this.labelMaxLength = new System.Windows.Forms.Label();
            this.labelScale = new System.Windows.Forms.Label();
            this.labelDataType = new System.Windows.Forms.Label();
            this.labelDirection = new System.Windows.Forms.Label();
            this.labelParamName = new System.Windows.Forms.Label();
            this.listBoxParameters = new System.Windows.Forms.ListBox();
            this.labelParameterName = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabStoredProcedures.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabParameters.SuspendLayout();
            this.groupBoxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).BeginInit();
            this.SuspendLayout();
            //
            // tabStoredProcedures
            //
            this.tabStoredProcedures.Controls.Add(this.tabGeneral);
            this.tabStoredProcedures.Controls.Add(this.tabParameters);
            this.tabStoredProcedures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStoredProcedures.Location = new System.Drawing.Point(0, 0);
            this.tabStoredProcedures.Margin = new System.Windows.Forms.Padding(3, 3, 3, 30);
            this.tabStoredProcedures.Name = "tabStoredProcedures";
            this.tabStoredProcedures.SelectedIndex = 0;
            this.tabStoredProcedures.Size = new System.Drawing.Size(434, 232);
            this.tabStoredProcedures.TabIndex = 0;
            //
            // tabGeneral
            //
            this.tabGeneral.Controls.Add(this.richTextBoxSQL);
            this.tabGeneral.Controls.Add(this.comboBoxReturnType);
            this.tabGeneral.Controls.Add(this.comboBoxBackend);
            this.tabGeneral.Controls.Add(this.comboBoxSchema);
            this.tabGeneral.Controls.Add(this.textBoxName);
            this.tabGeneral.Controls.Add(this.labelReturnType);
            this.tabGeneral.Controls.Add(this.labelBackend);
            this.tabGeneral.Controls.Add(this.labelSchema);
            this.tabGeneral.Controls.Add(this.labelName);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(426, 206);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            //
            // richTextBoxSQL
            //
            this.richTextBoxSQL.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.richTextBoxSQL.Location = new System.Drawing.Point(3, 77);
            this.richTextBoxSQL.Name = "richTextBoxSQL";
            this.richTextBoxSQL.Size = new System.Drawing.Size(420, 126);
            this.richTextBoxSQL.TabIndex = 8;
            this.richTextBoxSQL.Text = "";
            //
            // comboBoxReturnType
            //
            this.comboBoxReturnType.FormattingEnabled = true;
            this.comboBoxReturnType.Location = new System.Drawing.Point(285, 30);
            this.comboBoxReturnType.Name = "comboBoxReturnType";
            this.comboBoxReturnType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxReturnType.TabIndex = 7;
            //
            // comboBoxBackend
            //
            this.comboBoxBackend.FormattingEnabled = true;
            this.comboBoxBackend.Location = new System.Drawing.Point(285, 8);
            this.comboBoxBackend.Name = "comboBoxBackend";
            this.comboBoxBackend.Size = new System.Drawing.Size(121, 21);
            this.comboBoxBackend.TabIndex = 6;
            //
            // comboBoxSchema
            //
            this.comboBoxSchema.AutoCompleteCustomSource.AddRange(new string[] {
            "asdasd",
            "asdasdwe",
            "asdasdq"});
            this.comboBoxSchema.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxSchema.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxSchema.FormattingEnabled = true;
            this.comboBoxSchema.Location = new System.Drawing.Point(76, 30);
            this.comboBoxSchema.Name = "comboBoxSchema";
            this.comboBoxSchema.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSchema.TabIndex = 5;
            //
            // textBoxName
            //
            this.textBoxName.Location = new System.Drawing.Point(76, 9);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(121, 20);
            this.textBoxName.TabIndex = 4;
            //
            // labelReturnType
            //
            this.labelReturnType.AutoSize = true;
            this.labelReturnType.Location = new System.Drawing.Point(211, 38);
            this.labelReturnType.Name = "labelReturnType";
            this.labelReturnType.Size = new System.Drawing.Size(62, 13);
            this.labelReturnType.TabIndex = 3;
            this.labelReturnType.Text = "Return type";
            //
            // labelBackend
            //
            this.labelBackend.AutoSize = true;
            this.labelBackend.Location = new System.Drawing.Point(211, 16);
            this.labelBackend.Name = "labelBackend";
            this.labelBackend.Size = new System.Drawing.Size(50, 13);
            this.labelBackend.TabIndex = 2;
            this.labelBackend.Text = "Backend";
            //
            // labelSchema
            //
            this.labelSchema.AutoSize = true;
            this.labelSchema.Location = new System.Drawing.Point(20, 38);
            this.labelSchema.Name = "labelSchema";
            this.labelSchema.Size = new System.Drawing.Size(46, 13);
            this.labelSchema.TabIndex = 1;
            this.labelSchema.Text = "Schema";
            //
            // labelName
            //
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(20, 16);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            //
            // tabParameters
            //
            this.tabParameters.Controls.Add(this.buttonDown);
            this.tabParameters.Controls.Add(this.buttonUp);
            this.tabParameters.Controls.Add(this.buttonRemove);
            this.tabParameters.Controls.Add(this.buttonAdd);
            this.tabParameters.Controls.Add(this.groupBoxOptions);
            this.tabParameters.Controls.Add(this.listBoxParameters);
            this.tabParameters.Controls.Add(this.labelParameterName);
            this.tabParameters.Location = new System.Drawing.Point(4, 22);
            this.tabParameters.Name = "tabParameters";
            this.tabParameters.Padding = new System.Windows.Forms.Padding(3);
            this.tabParameters.Size = new System.Drawing.Size(426, 206);
            this.tabParameters.TabIndex = 1;
            this.tabParameters.Text = "Parameters";
            this.tabParameters.UseVisualStyleBackColor = true;
            //
            // buttonDown
            //
            this.buttonDown.Location = new System.Drawing.Point(137, 45);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(54, 23);
            this.buttonDown.TabIndex = 6;
            this.buttonDown.Text = "down";
            this.buttonDown.UseVisualStyleBackColor = true;
            //
            // buttonUp
            //
            this.buttonUp.Location = new System.Drawing.Point(136, 21);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(55, 23);
            this.buttonUp.TabIndex = 5;
            this.buttonUp.Text = "up";
            this.buttonUp.UseVisualStyleBackColor = true;
            //
            // buttonRemove
            //
            this.buttonRemove.Location = new System.Drawing.Point(66, 168);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(64, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            //
            // buttonAdd
            //
            this.buttonAdd.Location = new System.Drawing.Point(10, 168);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(50, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            //
            // groupBoxOptions
            //
            this.groupBoxOptions.Controls.Add(this.checkBoxNullable);
            this.groupBoxOptions.Controls.Add(this.numericUpDownMaxLength);
            this.groupBoxOptions.Controls.Add(this.numericUpDownScale);
            this.groupBoxOptions.Controls.Add(this.comboBoxDataType);
            this.groupBoxOptions.Controls.Add(this.comboBoxDirection);
            this.groupBoxOptions.Controls.Add(this.textBoxParamName);
            this.groupBoxOptions.Controls.Add(this.labelMaxLength);
            this.groupBoxOptions.Controls.Add(this.labelScale);
            this.groupBoxOptions.Controls.Add(this.labelDataType);
            this.groupBoxOptions.Controls.Add(this.labelDirection);
            this.groupBoxOptions.Controls.Add(this.labelParamName);
            this.groupBoxOptions.Location = new System.Drawing.Point(197, 14);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Size = new System.Drawing.Size(210, 177);
            this.groupBoxOptions.TabIndex = 2;
            this.groupBoxOptions.TabStop = false;
            //
            // checkBoxNullable
            //
            this.checkBoxNullable.AutoSize = true;
            this.checkBoxNullable.Location = new System.Drawing.Point(83, 148);
            this.checkBoxNullable.Name = "checkBoxNullable";
            this.checkBoxNullable.Size = new System.Drawing.Size(64, 17);
            this.checkBoxNullable.TabIndex = 10;
            this.checkBoxNullable.Text = "Nullable";
            this.checkBoxNullable.UseVisualStyleBackColor = true;
            //
            // numericUpDownMaxLength
            //
            this.numericUpDownMaxLength.Location = new System.Drawing.Point(83, 121);
            this.numericUpDownMaxLength.Name = "numericUpDownMaxLength";
            this.numericUpDownMaxLength.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownMaxLength.TabIndex = 9;
            //
            // numericUpDownScale
            //
            this.numericUpDownScale.Location = new System.Drawing.Point(83, 94);
            this.numericUpDownScale.Name = "numericUpDownScale";
            this.numericUpDownScale.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownScale.TabIndex = 8;
            //
            // comboBoxDataType
            //
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(83, 66);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDataType.TabIndex = 7;
            //
            // comboBoxDirection
            //
            this.comboBoxDirection.FormattingEnabled = true;
            this.comboBoxDirection.Location = new System.Drawing.Point(83, 39);
            this.comboBoxDirection.Name = "comboBoxDirection";
            this.comboBoxDirection.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDirection.TabIndex = 6;
            //
            // textBoxParamName
            //
            this.textBoxParamName.Location = new System.Drawing.Point(83, 13);
            this.textBoxParamName.Name = "textBoxParamName";
            this.textBoxParamName.Size = new System.Drawing.Size(121, 20);
            this.textBoxParamName.TabIndex = 5;
            //
            // labelMaxLength
            //
            this.labelMaxLength.AutoSize = true;
            this.labelMaxLength.Location = new System.Drawing.Point(7, 128);
            this.labelMaxLength.Name = "labelMaxLength";
            this.labelMaxLength.Size = new System.Drawing.Size(63, 13);
            this.labelMaxLength.TabIndex = 4;
            this.labelMaxLength.Text = "Max-Length";
            //
            // labelScale
            //
            this.labelScale.AutoSize = true;
            this.labelScale.Location = new System.Drawing.Point(7, 101);
            this.labelScale.Name = "labelScale";
            this.labelScale.Size = new System.Drawing.Size(34, 13);
            this.labelScale.TabIndex = 3;
            this.labelScale.Text = "Scale";
            //
            // labelDataType
            //
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(7, 74);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(53, 13);
            this.labelDataType.TabIndex = 2;
            this.labelDataType.Text = "Data type";
            //
            // labelDirection
            //
            this.labelDirection.AutoSize = true;
            this.labelDirection.Location = new System.Drawing.Point(7, 47);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new System.Drawing.Size(49, 13);
            this.labelDirection.TabIndex = 1;
            this.labelDirection.Text = "Direction";
            //
            // labelParamName
            //
            this.labelParamName.AutoSize = true;
            this.labelParamName.Location = new System.Drawing.Point(7, 20);
            this.labelParamName.Name = "labelParamName";
            this.labelParamName.Size = new System.Drawing.Size(35, 13);
            this.labelParamName.TabIndex = 0;
            this.labelParamName.Text = "Name";
            //
            // listBoxParameters
            //
            this.listBoxParameters.FormattingEnabled = true;
            this.listBoxParameters.Location = new System.Drawing.Point(10, 21);
            this.listBoxParameters.Name = "listBoxParameters";
            this.listBoxParameters.Size = new System.Drawing.Size(120, 134);
            this.listBoxParameters.TabIndex = 1;
            //
            // labelParameterName
            //
            this.labelParameterName.AutoSize = true;
            this.labelParameterName.Location = new System.Drawing.Point(7, 7);
            this.labelParameterName.Name = "labelParameterName";
            this.labelParameterName.Size = new System.Drawing.Size(86, 13);
            this.labelParameterName.TabIndex = 0;
            this.labelParameterName.Text = "Parameter Name";
            //
            // buttonOK
            //
            this.buttonOK.Location = new System.Drawing.Point(271, 235);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            //
            // buttonCancel
            //
            this.buttonCancel.Location = new System.Drawing.Point(352, 235);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            //
            // StoredProcedureEditor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 262);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabStoredProcedures);
			this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 30);
            this.MinimumSize = new System.Drawing.Size(450, 300);
            this.Name = "StoredProcedureEditor";
            this.Text = "StoredProcedureEditor";
            this.tabStoredProcedures.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabParameters.ResumeLayout(false);
            this.tabParameters.PerformLayout();
            this.groupBoxOptions.ResumeLayout(false);
            this.groupBoxOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
