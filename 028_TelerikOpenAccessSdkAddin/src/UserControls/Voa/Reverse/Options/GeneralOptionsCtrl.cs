/*
 * Provides the "General" options page that edits two reverse-mapping flags of a Settings object:
 * whether tables are mapped and whether views are mapped. The constructor copies the flags into
 * the check boxes, and getSettings writes the check box states back into a Settings instance.
 */
namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options
{
	using Telerik.OpenAccess.Sdk.Addin.Options;
	using System.ComponentModel;
	using System.Windows.Forms;
	using TeldaTor.DataObjects.tools.workbench.classgeneration;

    internal class GeneralOptionsCtrl : UserControl, IOption
    {
		public GeneralOptionsCtrl(Settings options)
			: base()
		{
			InitializeComponent();

			this.checkBoxMapTables.Checked = options.mapTables;
			this.checkBoxReadViews.Checked = options.mapViews;
		}


		/// <summary>
		/// The argument must be a Settings instance; any other type makes the cast throw
		/// InvalidCastException. Only mapViews and mapTables are overwritten.
		/// </summary>
		public void getSettings(object _settings)
		{
			Settings options = (Settings)_settings;
			options.mapViews = this.checkBoxReadViews.Checked;
			options.mapTables = this.checkBoxMapTables.Checked;
		}

        #region IOption Members

        /// <summary>
        /// Fixed category name under which this page is grouped.
        /// </summary>
        public string Category
        {
            get { return "General"; }
        }

		#endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private Label labelSettings;
        private GroupBox groupBoxSettings;
		private CheckBox checkBoxReadViews;
		private CheckBox checkBoxMapTables;
        private void InitializeComponent()
        {
            this.labelSettings = new System.Windows.Forms.Label();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.checkBoxReadViews = new System.Windows.Forms.CheckBox();
            this.checkBoxMapTables = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelSettings
            // 
            this.labelSettings.Location = new System.Drawing.Point(8, 6);
            this.labelSettings.Name = "labelSettings";
            this.labelSettings.Size = new System.Drawing.Size(48, 16);
            this.labelSettings.TabIndex = 3;
            this.labelSettings.Text = "Settings";
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Location = new System.Drawing.Point(49, 10);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(359, 5);
            this.groupBoxSettings.TabIndex = 2;
            this.groupBoxSettings.TabStop = false;
            // 
            // checkBoxReadViews
            // 
            this.checkBoxReadViews.AutoSize = true;
            this.checkBoxReadViews.Location = new System.Drawing.Point(24, 58);
            this.checkBoxReadViews.Name = "checkBoxReadViews";
            this.checkBoxReadViews.Size = new System.Drawing.Size(124, 17);
            this.checkBoxReadViews.TabIndex = 4;
            this.checkBoxReadViews.Text = "Reverse map \'Views\'";
            this.checkBoxReadViews.UseVisualStyleBackColor = true;
			// 
			// checkBoxMapTables
			// 
			this.checkBoxMapTables.AutoSize = true;
			this.checkBoxMapTables.Location = new System.Drawing.Point(24, 29);
			this.checkBoxMapTables.Name = "checkBoxMapTables";
			this.checkBoxMapTables.Size = new System.Drawing.Size(128, 17);
			this.checkBoxMapTables.TabIndex = 5;
			this.checkBoxMapTables.Text = "Reverse map \'Tables\'";
			this.checkBoxMapTables.UseVisualStyleBackColor = true;
			// 
            // GeneralOptionsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxMapTables);
            this.Controls.Add(this.checkBoxReadViews);
            this.Controls.Add(this.labelSettings);
            this.Controls.Add(this.groupBoxSettings);
            this.Name = "GeneralOptionsCtrl";
            this.Size = new System.Drawing.Size(424, 256);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
