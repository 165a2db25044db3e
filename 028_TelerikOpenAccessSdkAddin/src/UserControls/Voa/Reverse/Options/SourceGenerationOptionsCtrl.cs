/*
 * Option page with a single checkbox that mirrors the partial-class flag of Settings. The
 * constructor loads it through getPartial and getSettings stores it through setPartial. Category
 * names the page "Source Generation".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options
{
	internal class SourceGenerationOptionsCtrl : System.Windows.Forms.UserControl, Telerik.OpenAccess.Sdk.Addin.Options.IOption
	{
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.Label labelSettings;
		private System.Windows.Forms.CheckBox checkBoxPartialClasses;
		/// <summary>
		/// Never assigned after its null initializer, so Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SourceGenerationOptionsCtrl(TeldaTor.DataObjects.tools.workbench.classgeneration.Settings options)
		{
			InitializeComponent();
			checkBoxPartialClasses.Checked = options.getPartial();
		}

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

		private void InitializeComponent()
		{
			this.groupBoxSettings = new System.Windows.Forms.GroupBox();
			this.labelSettings = new System.Windows.Forms.Label();
			this.checkBoxPartialClasses = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// groupBoxSettings
			// 
			this.groupBoxSettings.Location = new System.Drawing.Point(49, 10);
			this.groupBoxSettings.Name = "groupBoxSettings";
			this.groupBoxSettings.Size = new System.Drawing.Size(359, 5);
			this.groupBoxSettings.TabIndex = 0;
			this.groupBoxSettings.TabStop = false;
			// 
			// labelSettings
			// 
			this.labelSettings.Location = new System.Drawing.Point(8, 6);
			this.labelSettings.Name = "labelSettings";
			this.labelSettings.Size = new System.Drawing.Size(48, 16);
			this.labelSettings.TabIndex = 1;
			this.labelSettings.Text = "Settings";
			// 
			// checkBoxPartialClasses
			// 
			this.checkBoxPartialClasses.Location = new System.Drawing.Point(24, 26);
			this.checkBoxPartialClasses.Name = "checkBoxPartialClasses";
			this.checkBoxPartialClasses.Size = new System.Drawing.Size(160, 24);
			this.checkBoxPartialClasses.TabIndex = 2;
			this.checkBoxPartialClasses.Text = "Generate partial classes";
			this.checkBoxPartialClasses.CheckedChanged += new System.EventHandler(this.checkBoxPartialClasses_CheckedChanged);
			// 
			// SourceGenerationOptionsCtrl
			// 
			this.Controls.Add(this.checkBoxPartialClasses);
			this.Controls.Add(this.labelSettings);
			this.Controls.Add(this.groupBoxSettings);
			this.Name = "SourceGenerationOptionsCtrl";
			this.Size = new System.Drawing.Size(424, 256);
			this.ResumeLayout(false);

		}

		private void checkBoxPartialClasses_CheckedChanged(object sender, System.EventArgs e)
		{}

		#region IOption interface implementation
		/// <summary>
		/// Reachable only through IOption. A non-Settings argument throws InvalidCastException at
		/// the cast.
		/// </summary>
		void Telerik.OpenAccess.Sdk.Addin.Options.IOption.getSettings(object _settings)
		{
			TeldaTor.DataObjects.tools.workbench.classgeneration.Settings settings =
				(TeldaTor.DataObjects.tools.workbench.classgeneration.Settings) _settings;

			settings.setPartial(checkBoxPartialClasses.Checked);
		}

		public string Category
		{
			get { return "Source Generation"; }
		}
		#endregion
	}
}
