namespace Telerik.OpenAccess.Sdk.Addin.Options
{
    partial class GeneralDialogOptionsControl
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonDomainModel = new System.Windows.Forms.RadioButton();
            this.radioButtonOldWizards = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonOldWizards);
            this.groupBox1.Controls.Add(this.radioButtonDomainModel);
            this.groupBox1.Location = new System.Drawing.Point(7, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(411, 71);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Look and Feel";
            // 
            // radioButtonDomainModel
            // 
            this.radioButtonDomainModel.AutoSize = true;
            this.radioButtonDomainModel.Location = new System.Drawing.Point(9, 19);
            this.radioButtonDomainModel.Name = "radioButtonDomainModel";
            this.radioButtonDomainModel.Size = new System.Drawing.Size(323, 17);
            this.radioButtonDomainModel.TabIndex = 0;
            this.radioButtonDomainModel.TabStop = true;
            this.radioButtonDomainModel.Text = "Show new menu entries to use the Telerik Data Access Domain Model";
            this.radioButtonDomainModel.UseVisualStyleBackColor = true;
            // 
            // radioButtonOldWizards
            // 
            this.radioButtonOldWizards.AutoSize = true;
            this.radioButtonOldWizards.Location = new System.Drawing.Point(9, 42);
            this.radioButtonOldWizards.Name = "radioButtonOldWizards";
            this.radioButtonOldWizards.Size = new System.Drawing.Size(360, 17);
            this.radioButtonOldWizards.TabIndex = 1;
            this.radioButtonOldWizards.TabStop = true;
            this.radioButtonOldWizards.Text = "Show old menu entries to use the forward and reverse mapping wizards";
            this.radioButtonOldWizards.UseVisualStyleBackColor = true;
            // 
            // GeneralDialogOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "GeneralDialogOptionsControl";
            this.Size = new System.Drawing.Size(424, 256);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonDomainModel;
        private System.Windows.Forms.RadioButton radioButtonOldWizards;
    }
}
