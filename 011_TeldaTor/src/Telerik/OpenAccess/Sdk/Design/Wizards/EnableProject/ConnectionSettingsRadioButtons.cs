/*
 * Two radio buttons let the user choose between standard config-file connection strings and the
 * product's own connection settings. Both click handlers pass whether the connection-strings
 * button is checked to the Page3 found two parents up, which adjusts its visibility. The
 * connection-strings button starts checked. Both buttons are CustomRadioButton, which may refuse a
 * click after asking the user.
 */
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
    public class ConnectionSettingsRadioButtons : UserControl
    {
        private System.ComponentModel.IContainer components;
        private CustomRadioButton radioButtonConnectionStrings;
        private CustomRadioButton radioButtonOldConnectionSettings;

        public ConnectionSettingsRadioButtons()
        {
            InitializeComponent();
            
        }


        /// <summary>
        /// Setting Checked in code does not raise Click, so the handler is called by hand to tell
        /// the page that connection strings are now off.
        /// </summary>
        public void ActivateOpenAccessConnectionSettings()
        {
            radioButtonOldConnectionSettings.Checked = true;
            radioButtonOldConnectionSettings_Click(null, null);

        }

        private void radioButtonConnectionStrings_Click(object sender, EventArgs e)
        {
            // Assumes this control sits in a container whose parent is a Page3; any other layout
            // makes the cast throw.
            Page3 page = (Page3)(Parent.Parent);
            page.ChangeConnectionStringSettingsVisibility(radioButtonConnectionStrings.Checked);
        }

        private void radioButtonOldConnectionSettings_Click(object sender, EventArgs e)
        {
            Page3 page = (Page3)(Parent.Parent);
            page.ChangeConnectionStringSettingsVisibility(radioButtonConnectionStrings.Checked);
        }

        internal CustomRadioButton RadioButtonConnectionStrings
        {
            get { return radioButtonConnectionStrings; }
            set { radioButtonConnectionStrings = value; }
        }
        internal CustomRadioButton RadioButtonOldConnectionSettings
        {
            get { return radioButtonOldConnectionSettings; }
            set { radioButtonOldConnectionSettings = value; }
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

        private void InitializeComponent()
        {
            this.radioButtonConnectionStrings = new CustomRadioButton();
            this.radioButtonOldConnectionSettings = new CustomRadioButton();
            this.SuspendLayout();
            // 
            // radioButtonConnectionStrings
            // 
            this.radioButtonConnectionStrings.AutoSize = true;
            this.radioButtonConnectionStrings.Checked = true;
            this.radioButtonConnectionStrings.Location = new System.Drawing.Point(3, 0);
            this.radioButtonConnectionStrings.Name = "radioButtonConnectionStrings";
            this.radioButtonConnectionStrings.Size = new System.Drawing.Size(307, 17);
            this.radioButtonConnectionStrings.TabIndex = 39;
            this.radioButtonConnectionStrings.TabStop = true;
            this.radioButtonConnectionStrings.Text = "Use standard connection strings (Web.config or App.config)";
            this.radioButtonConnectionStrings.UseVisualStyleBackColor = true;
            this.radioButtonConnectionStrings.Click += new System.EventHandler(this.radioButtonConnectionStrings_Click);
            // 
            // radioButtonOldConnectionSettings
            // 
            this.radioButtonOldConnectionSettings.AutoSize = true;
            this.radioButtonOldConnectionSettings.Location = new System.Drawing.Point(3, 19);
            this.radioButtonOldConnectionSettings.Name = "radioButtonOldConnectionSettings";
            this.radioButtonOldConnectionSettings.Size = new System.Drawing.Size(203, 17);
            this.radioButtonOldConnectionSettings.TabIndex = 38;
            this.radioButtonOldConnectionSettings.Text = "Use Telerik Data Access connection settings";
            this.radioButtonOldConnectionSettings.UseVisualStyleBackColor = true;
            this.radioButtonOldConnectionSettings.Click += new System.EventHandler(this.radioButtonOldConnectionSettings_Click);
            // 
            // ConnectionSettingsRadioButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonConnectionStrings);
            this.Controls.Add(this.radioButtonOldConnectionSettings);
            this.Name = "ConnectionSettingsRadioButtons";
            this.Size = new System.Drawing.Size(384, 37);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
