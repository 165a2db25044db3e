/*
 * Shows the messages collected by Logger in a read-only text box, filtered by a radio group for
 * all, errors, warnings or info.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.AddinInstaller
{
    internal class ShowLog : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private RadioButton radioButtonError;
        private RadioButton radioButtonWarning;
        private RadioButton radioButtonInfo;
        private Button button1;
        private RadioButton radioButtonAll;

        /// <summary>
        /// InitializeComponent checks the All button before its handler is attached, so the text is
        /// filled here explicitly.
        /// </summary>
        public ShowLog()
        {
            InitializeComponent();
            UpdateText();
        }

        /// <summary>
        /// Only one button in the group is checked, so exactly one assignment takes effect.
        /// Switching buttons raises CheckedChanged on both the old and the new button, so this runs
        /// twice per switch.
        /// </summary>
        private void UpdateText() 
        {
            if (this.radioButtonAll.Checked) 
            { this.textBox1.Text = Logger.GetAll(); }
            if (this.radioButtonError.Checked) 
            { this.textBox1.Text = Logger.GetErrors(); }
            if (this.radioButtonWarning.Checked) 
            { this.textBox1.Text = Logger.GetWarnings(); }
            if (this.radioButtonInfo.Checked)
            { this.textBox1.Text = Logger.GetInfos(); }
        }

        private void RadioGroupChanged(object sender, EventArgs e)
        {
            UpdateText();
        }    

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// The Close button is both accept and cancel button and returns Cancel, so Enter or Escape
        /// closes the dialog when shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.radioButtonError = new System.Windows.Forms.RadioButton();
            this.radioButtonWarning = new System.Windows.Forms.RadioButton();
            this.radioButtonInfo = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Location = new System.Drawing.Point(12, 36);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(651, 354);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            // 
            // radioButtonError
            // 
            this.radioButtonError.AutoSize = true;
            this.radioButtonError.Location = new System.Drawing.Point(73, 12);
            this.radioButtonError.Name = "radioButtonError";
            this.radioButtonError.Size = new System.Drawing.Size(47, 17);
            this.radioButtonError.TabIndex = 1;
            this.radioButtonError.Text = "Error";
            this.radioButtonError.UseVisualStyleBackColor = true;
            this.radioButtonError.CheckedChanged += new System.EventHandler(this.RadioGroupChanged);
            // 
            // radioButtonWarning
            // 
            this.radioButtonWarning.AutoSize = true;
            this.radioButtonWarning.Location = new System.Drawing.Point(135, 12);
            this.radioButtonWarning.Name = "radioButtonWarning";
            this.radioButtonWarning.Size = new System.Drawing.Size(65, 17);
            this.radioButtonWarning.TabIndex = 2;
            this.radioButtonWarning.Text = "Warning";
            this.radioButtonWarning.UseVisualStyleBackColor = true;
            this.radioButtonWarning.CheckedChanged += new System.EventHandler(this.RadioGroupChanged);
            // 
            // radioButtonInfo
            // 
            this.radioButtonInfo.AutoSize = true;
            this.radioButtonInfo.Location = new System.Drawing.Point(218, 12);
            this.radioButtonInfo.Name = "radioButtonInfo";
            this.radioButtonInfo.Size = new System.Drawing.Size(43, 17);
            this.radioButtonInfo.TabIndex = 3;
            this.radioButtonInfo.Text = "Info";
            this.radioButtonInfo.UseVisualStyleBackColor = true;
            this.radioButtonInfo.CheckedChanged += new System.EventHandler(this.RadioGroupChanged);
            // 
            // button1
            // 
            this.button1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(588, 396);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Location = new System.Drawing.Point(12, 12);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new System.Drawing.Size(36, 17);
            this.radioButtonAll.TabIndex = 5;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "All";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new System.EventHandler(this.RadioGroupChanged);
            // 
            // ShowLog
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(675, 431);
            this.Controls.Add(this.radioButtonAll);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.radioButtonInfo);
            this.Controls.Add(this.radioButtonWarning);
            this.Controls.Add(this.radioButtonError);
            this.Controls.Add(this.textBox1);
            this.Name = "ShowLog";
            this.Text = "ShowLog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
