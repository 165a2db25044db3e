using System;
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    partial class InheritanceMappingsPage
    {
        private Label baseClassLable;
        protected ComboBox baseClassComboBox;
        protected ComboBox inheritanceStrategyComboBox;
        private PictureBox inheritanceStrategyPicture;
        private Label discriminatorValueLable;
        protected TextBox discriminatorValueTextBox;
        protected RadioButton discriminatorOptionCustom;
        protected RadioButton discriminatorOptionFullName;
        protected ComboBox discriminatorColumnComboBox;
        protected GroupBox discriminatorOptions;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TextBox textBox1;
        private Label discriminatorColumnLable;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.baseClassLable = new System.Windows.Forms.Label();
            this.baseClassComboBox = new System.Windows.Forms.ComboBox();
            this.inheritanceStrategyComboBox = new System.Windows.Forms.ComboBox();
            this.inheritanceStrategyPicture = new System.Windows.Forms.PictureBox();
            this.discriminatorValueLable = new System.Windows.Forms.Label();
            this.discriminatorValueTextBox = new System.Windows.Forms.TextBox();
            this.discriminatorOptionCustom = new System.Windows.Forms.RadioButton();
            this.discriminatorOptionFullName = new System.Windows.Forms.RadioButton();
            this.discriminatorColumnLable = new System.Windows.Forms.Label();
            this.discriminatorColumnComboBox = new System.Windows.Forms.ComboBox();
            this.discriminatorOptions = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.inheritanceStrategyPicture)).BeginInit();
            this.discriminatorOptions.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // baseClassLable
            // 
            this.baseClassLable.AutoSize = true;
            this.baseClassLable.Location = new System.Drawing.Point(16, 26);
            this.baseClassLable.Name = "baseClassLable";
            this.baseClassLable.Size = new System.Drawing.Size(61, 13);
            this.baseClassLable.TabIndex = 0;
            this.baseClassLable.Text = "Base class:";
            // 
            // baseClassComboBox
            // 
            this.baseClassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baseClassComboBox.Enabled = false;
            this.baseClassComboBox.FormattingEnabled = true;
            this.baseClassComboBox.Location = new System.Drawing.Point(91, 23);
            this.baseClassComboBox.Name = "baseClassComboBox";
            this.baseClassComboBox.Size = new System.Drawing.Size(277, 21);
            this.baseClassComboBox.TabIndex = 1;
            // 
            // inheritanceStrategyComboBox
            // 
            this.inheritanceStrategyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.inheritanceStrategyComboBox.FormattingEnabled = true;
            this.inheritanceStrategyComboBox.Location = new System.Drawing.Point(15, 19);
            this.inheritanceStrategyComboBox.Name = "inheritanceStrategyComboBox";
            this.inheritanceStrategyComboBox.Size = new System.Drawing.Size(150, 21);
            this.inheritanceStrategyComboBox.TabIndex = 3;
            // 
            // inheritanceStrategyPicture
            // 
            this.inheritanceStrategyPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inheritanceStrategyPicture.ErrorImage = null;
            this.inheritanceStrategyPicture.Location = new System.Drawing.Point(171, 19);
            this.inheritanceStrategyPicture.Name = "inheritanceStrategyPicture";
            this.inheritanceStrategyPicture.Size = new System.Drawing.Size(319, 164);
            this.inheritanceStrategyPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.inheritanceStrategyPicture.TabIndex = 4;
            this.inheritanceStrategyPicture.TabStop = false;
            // 
            // discriminatorValueLable
            // 
            this.discriminatorValueLable.AutoSize = true;
            this.discriminatorValueLable.Location = new System.Drawing.Point(6, 88);
            this.discriminatorValueLable.Name = "discriminatorValueLable";
            this.discriminatorValueLable.Size = new System.Drawing.Size(0, 13);
            this.discriminatorValueLable.TabIndex = 5;
            // 
            // discriminatorValueTextBox
            // 
            this.discriminatorValueTextBox.Enabled = false;
            this.discriminatorValueTextBox.Location = new System.Drawing.Point(216, 25);
            this.discriminatorValueTextBox.Name = "discriminatorValueTextBox";
            this.discriminatorValueTextBox.Size = new System.Drawing.Size(125, 20);
            this.discriminatorValueTextBox.TabIndex = 7;
            // 
            // discriminatorOptionCustom
            // 
            this.discriminatorOptionCustom.AutoSize = true;
            this.discriminatorOptionCustom.Location = new System.Drawing.Point(147, 26);
            this.discriminatorOptionCustom.Name = "discriminatorOptionCustom";
            this.discriminatorOptionCustom.Size = new System.Drawing.Size(63, 17);
            this.discriminatorOptionCustom.TabIndex = 7;
            this.discriminatorOptionCustom.TabStop = true;
            this.discriminatorOptionCustom.Text = "Custom:";
            this.discriminatorOptionCustom.UseVisualStyleBackColor = true;
            this.discriminatorOptionCustom.CheckedChanged += new System.EventHandler(this.discriminatorOptionCustom_CheckedChanged);
            // 
            // discriminatorOptionFullName
            // 
            this.discriminatorOptionFullName.AutoSize = true;
            this.discriminatorOptionFullName.Location = new System.Drawing.Point(22, 26);
            this.discriminatorOptionFullName.Name = "discriminatorOptionFullName";
            this.discriminatorOptionFullName.Size = new System.Drawing.Size(100, 17);
            this.discriminatorOptionFullName.TabIndex = 7;
            this.discriminatorOptionFullName.TabStop = true;
            this.discriminatorOptionFullName.Text = "Class Full Name";
            this.discriminatorOptionFullName.UseVisualStyleBackColor = true;
            // 
            // discriminatorColumnLable
            // 
            this.discriminatorColumnLable.AutoSize = true;
            this.discriminatorColumnLable.Location = new System.Drawing.Point(16, 63);
            this.discriminatorColumnLable.Name = "discriminatorColumnLable";
            this.discriminatorColumnLable.Size = new System.Drawing.Size(107, 13);
            this.discriminatorColumnLable.TabIndex = 7;
            this.discriminatorColumnLable.Text = "Discriminator column:";
            // 
            // discriminatorColumnComboBox
            // 
            this.discriminatorColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.discriminatorColumnComboBox.FormattingEnabled = true;
            this.discriminatorColumnComboBox.Location = new System.Drawing.Point(145, 60);
            this.discriminatorColumnComboBox.Name = "discriminatorColumnComboBox";
            this.discriminatorColumnComboBox.Size = new System.Drawing.Size(223, 21);
            this.discriminatorColumnComboBox.TabIndex = 8;
            // 
            // discriminatorOptions
            // 
            this.discriminatorOptions.Controls.Add(this.groupBox2);
            this.discriminatorOptions.Controls.Add(this.discriminatorValueLable);
            this.discriminatorOptions.Controls.Add(this.baseClassComboBox);
            this.discriminatorOptions.Controls.Add(this.discriminatorColumnLable);
            this.discriminatorOptions.Controls.Add(this.baseClassLable);
            this.discriminatorOptions.Controls.Add(this.discriminatorColumnComboBox);
            this.discriminatorOptions.Location = new System.Drawing.Point(8, 3);
            this.discriminatorOptions.Name = "discriminatorOptions";
            this.discriminatorOptions.Size = new System.Drawing.Size(382, 189);
            this.discriminatorOptions.TabIndex = 9;
            this.discriminatorOptions.TabStop = false;
            this.discriminatorOptions.Text = "Inheritance Options";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.discriminatorValueTextBox);
            this.groupBox2.Controls.Add(this.discriminatorOptionCustom);
            this.groupBox2.Controls.Add(this.discriminatorOptionFullName);
            this.groupBox2.Location = new System.Drawing.Point(12, 92);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(356, 60);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Discriminator Value";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.inheritanceStrategyComboBox);
            this.groupBox1.Controls.Add(this.inheritanceStrategyPicture);
            this.groupBox1.Location = new System.Drawing.Point(407, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(502, 189);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Inheritance Strategy";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 46);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(150, 137);
            this.textBox1.TabIndex = 5;
            // 
            // InheritanceMappingsPage
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.discriminatorOptions);
            this.Name = "InheritanceMappingsPage";
            this.Size = new System.Drawing.Size(922, 201);
            ((System.ComponentModel.ISupportInitialize)(this.inheritanceStrategyPicture)).EndInit();
            this.discriminatorOptions.ResumeLayout(false);
            this.discriminatorOptions.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal void EnableControls(bool enable)
        {
            this.discriminatorValueTextBox.Enabled = enable && this.discriminatorOptionCustom.Checked;

        }

        internal void EnableDiscriminatorValueControls(bool enable) 
        {
            this.discriminatorOptions.Enabled = enable;
        }

        internal void ChangeBaseTypeComboboxValue(string value) 
        {
            this.baseClassComboBox.Items.Clear();
            this.baseClassComboBox.Items.Add(value);
            this.baseClassComboBox.SelectedIndex = 0;
        }


        private void discriminatorOptionCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (this.discriminatorOptionCustom.Checked)
            {
                this.discriminatorValueTextBox.Enabled = true;
            }
            else 
            {
                this.discriminatorValueTextBox.Enabled = false;
            }


        }

        internal ComboBox InheritanceStrategyComboBox
        {
            get
            {
                return this.inheritanceStrategyComboBox;
            }
        }

        internal ComboBox DiscriminatorColumnComboBox
        {
            get
            {
                return this.discriminatorColumnComboBox;
            }

        }

        internal TextBox DiscriminatorValueTextBox
        {
            get
            {
                return this.discriminatorValueTextBox;
            }

        }

        internal TextBox InfoTextBox
        {
            get
            {
                return this.textBox1;
            }
        }

        internal RadioButton DiscriminatorOptionFullName
        {
            get
            {
                return this.discriminatorOptionFullName;
            }
        }

        internal RadioButton DiscriminatorOptionCustom
        {
            get
            {
                return this.discriminatorOptionCustom;
            }
        }

        internal PictureBox InheritanceStrategyPicture
        {
            get
            {
                return this.inheritanceStrategyPicture;
            }
        }

        internal ComboBox BaseClassComboBox
        {
            get
            {
                return this.baseClassComboBox;
            }

        }

        public GroupBox DiscriminatorOptions
        {
            get
            {
                return this.discriminatorOptions;
            }
        }
    }
}
