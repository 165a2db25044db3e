namespace Telerik.Data.Dsl.DslPackage
{
    partial class MetaColumnDetailedView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.numericUpDownPrecision = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownScale = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAutoInc = new System.Windows.Forms.CheckBox();
            this.checkBoxIsVersion = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonInsert = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDownPrecision
            // 
            this.numericUpDownPrecision.Location = new System.Drawing.Point(88, 10);
            this.numericUpDownPrecision.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDownPrecision.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numericUpDownPrecision.Name = "numericUpDownPrecision";
            this.numericUpDownPrecision.Size = new System.Drawing.Size(37, 20);
            this.numericUpDownPrecision.TabIndex = 2;
            // 
            // numericUpDownScale
            // 
            this.numericUpDownScale.Location = new System.Drawing.Point(88, 35);
            this.numericUpDownScale.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.numericUpDownScale.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numericUpDownScale.Name = "numericUpDownScale";
            this.numericUpDownScale.Size = new System.Drawing.Size(37, 20);
            this.numericUpDownScale.TabIndex = 3;
            // 
            // checkBoxAutoInc
            // 
            this.checkBoxAutoInc.AutoSize = true;
            this.checkBoxAutoInc.Location = new System.Drawing.Point(164, 12);
            this.checkBoxAutoInc.Name = "checkBoxAutoInc";
            this.checkBoxAutoInc.Size = new System.Drawing.Size(122, 17);
            this.checkBoxAutoInc.TabIndex = 4;
            this.checkBoxAutoInc.Text = "Backend Calculated";
            this.checkBoxAutoInc.UseVisualStyleBackColor = true;
            // 
            // checkBoxIsVersion
            // 
            this.checkBoxIsVersion.AutoSize = true;
            this.checkBoxIsVersion.Location = new System.Drawing.Point(164, 37);
            this.checkBoxIsVersion.Name = "checkBoxIsVersion";
            this.checkBoxIsVersion.Size = new System.Drawing.Size(83, 17);
            this.checkBoxIsVersion.TabIndex = 5;
            this.checkBoxIsVersion.Text = "Version field";
            this.checkBoxIsVersion.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Precision";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Scale";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(307, 33);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(97, 23);
            this.buttonDelete.TabIndex = 7;
            this.buttonDelete.Text = "Delete column";
            this.buttonDelete.UseVisualStyleBackColor = true;
            // 
            // buttonInsert
            // 
            this.buttonInsert.Location = new System.Drawing.Point(307, 8);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(97, 23);
            this.buttonInsert.TabIndex = 6;
            this.buttonInsert.Text = "Insert column";
            this.buttonInsert.UseVisualStyleBackColor = true;
            // 
            // MetaColumnDetailedView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonInsert);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxIsVersion);
            this.Controls.Add(this.checkBoxAutoInc);
            this.Controls.Add(this.numericUpDownScale);
            this.Controls.Add(this.numericUpDownPrecision);
            this.Name = "MetaColumnDetailedView";
            this.Size = new System.Drawing.Size(407, 65);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownScale)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.NumericUpDown numericUpDownPrecision;
        private System.Windows.Forms.NumericUpDown numericUpDownScale;
        private System.Windows.Forms.CheckBox checkBoxAutoInc;
        private System.Windows.Forms.CheckBox checkBoxIsVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonInsert;


    }
}
