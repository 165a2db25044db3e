/*
 * Shows six checkboxes that edit class-generation flags of a Settings object for the Mapping page
 * of the options dialog. The constructor copies the flags into the boxes and getSettings copies
 * the boxes back, so the two lists of assignments must stay paired field for field. Category
 * supplies the page's name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Options
{
	internal class MappingOptionsCtrl : System.Windows.Forms.UserControl, Telerik.OpenAccess.Sdk.Addin.Options.IOption
	{
		private System.Windows.Forms.Label labelSettings;
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.CheckBox checkBoxGenerateIDClass;
		private System.Windows.Forms.GroupBox groupBoxProcedure;
		private System.Windows.Forms.CheckBox checkBoxCreateDel;
		private System.Windows.Forms.CheckBox checkBoxCreateUpd;
		private System.Windows.Forms.CheckBox checkBoxCreateIns;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox checkBoxGenerateIDField;
		private System.Windows.Forms.CheckBox checkBoxAlwaysGenerateVersion;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Reads options only here, so later changes to that object are not reflected in the boxes
		/// until a new control is built.
		/// </summary>
		public MappingOptionsCtrl(TeldaTor.DataObjects.tools.workbench.classgeneration.Settings options)
		{
			InitializeComponent();

			checkBoxGenerateIDClass.Checked = options.explicitIDClass;
			checkBoxGenerateIDField.Checked = options.generateFKIDField;
			checkBoxAlwaysGenerateVersion.Checked = options.generateVersionField;
			checkBoxCreateIns.Checked = options.createInsertSP;
			checkBoxCreateUpd.Checked = options.createUpdateSP;
			checkBoxCreateDel.Checked = options.createDeleteSP;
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
			this.components = new System.ComponentModel.Container();
			this.labelSettings = new System.Windows.Forms.Label();
			this.groupBoxSettings = new System.Windows.Forms.GroupBox();
			this.checkBoxGenerateIDClass = new System.Windows.Forms.CheckBox();
			this.groupBoxProcedure = new System.Windows.Forms.GroupBox();
			this.checkBoxCreateDel = new System.Windows.Forms.CheckBox();
			this.checkBoxCreateUpd = new System.Windows.Forms.CheckBox();
			this.checkBoxCreateIns = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.checkBoxGenerateIDField = new System.Windows.Forms.CheckBox();
			this.checkBoxAlwaysGenerateVersion = new System.Windows.Forms.CheckBox();
			this.groupBoxProcedure.SuspendLayout();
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
			// checkBoxGenerateIDClass
			// 
			this.checkBoxGenerateIDClass.Location = new System.Drawing.Point(24, 26);
			this.checkBoxGenerateIDClass.Name = "checkBoxGenerateIDClass";
			this.checkBoxGenerateIDClass.Size = new System.Drawing.Size(192, 24);
			this.checkBoxGenerateIDClass.TabIndex = 0;
			this.checkBoxGenerateIDClass.Text = "Always generate explicit ID class";
			// 
			// groupBoxProcedure
			// 
			this.groupBoxProcedure.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxProcedure.Controls.Add(this.checkBoxCreateDel);
			this.groupBoxProcedure.Controls.Add(this.checkBoxCreateUpd);
			this.groupBoxProcedure.Controls.Add(this.checkBoxCreateIns);
			this.groupBoxProcedure.Location = new System.Drawing.Point(24, 120);
			this.groupBoxProcedure.Name = "groupBoxProcedure";
			this.groupBoxProcedure.Size = new System.Drawing.Size(384, 114);
			this.groupBoxProcedure.TabIndex = 5;
			this.groupBoxProcedure.TabStop = false;
			this.groupBoxProcedure.Text = "Stored Procedures";
			// 
			// checkBoxCreateDel
			// 
			this.checkBoxCreateDel.AutoSize = true;
			this.checkBoxCreateDel.Location = new System.Drawing.Point(27, 25);
			this.checkBoxCreateDel.Name = "checkBoxCreateDel";
			this.checkBoxCreateDel.Size = new System.Drawing.Size(185, 17);
			this.checkBoxCreateDel.TabIndex = 0;
			this.checkBoxCreateDel.Text = "Create DELETE stored procedure";
			this.toolTip1.SetToolTip(this.checkBoxCreateDel, "Create the \'Delete\'/\'Clear\' stored procedure in the schema update step for tables " +
                    "that use stored procedures.");
			this.checkBoxCreateDel.UseVisualStyleBackColor = true;
			// 
			// checkBoxCreateUpd
			// 
			this.checkBoxCreateUpd.AutoSize = true;
			this.checkBoxCreateUpd.Location = new System.Drawing.Point(27, 87);
			this.checkBoxCreateUpd.Name = "checkBoxCreateUpd";
			this.checkBoxCreateUpd.Size = new System.Drawing.Size(187, 17);
			this.checkBoxCreateUpd.TabIndex = 2;
			this.checkBoxCreateUpd.Text = "Create UPDATE stored procedure";
			this.toolTip1.SetToolTip(this.checkBoxCreateUpd, "Create the \'Update\'/\'Remove\' stored procedure in the schema update step for table" +
                    "s that use stored procedures.");
			this.checkBoxCreateUpd.UseVisualStyleBackColor = true;
			// 
			// checkBoxCreateIns
			// 
			this.checkBoxCreateIns.AutoSize = true;
			this.checkBoxCreateIns.Location = new System.Drawing.Point(27, 56);
			this.checkBoxCreateIns.Name = "checkBoxCreateIns";
			this.checkBoxCreateIns.Size = new System.Drawing.Size(183, 17);
			this.checkBoxCreateIns.TabIndex = 1;
			this.checkBoxCreateIns.Text = "Create INSERT stored procedure";
			this.toolTip1.SetToolTip(this.checkBoxCreateIns, "Create the \'Insert\'/\'Add\' stored procedure in the schema update step for tables t" +
                    "hat use stored procedures.");
			this.checkBoxCreateIns.UseVisualStyleBackColor = true;
			// 
			// checkBoxGenerateIDField
			// 
			this.checkBoxGenerateIDField.AutoSize = true;
			this.checkBoxGenerateIDField.Location = new System.Drawing.Point(24, 57);
			this.checkBoxGenerateIDField.Name = "checkBoxGenerateIDField";
			this.checkBoxGenerateIDField.Size = new System.Drawing.Size(220, 17);
			this.checkBoxGenerateIDField.TabIndex = 1;
			this.checkBoxGenerateIDField.Text = "Always generate ID field for FK constraint";
			this.checkBoxGenerateIDField.UseVisualStyleBackColor = true;
			// 
			// checkBoxAlwaysGenerateVersion
			// 
			this.checkBoxAlwaysGenerateVersion.AutoSize = true;
			this.checkBoxAlwaysGenerateVersion.Location = new System.Drawing.Point(24, 85);
			this.checkBoxAlwaysGenerateVersion.Name = "checkBoxAlwaysGenerateVersion";
			this.checkBoxAlwaysGenerateVersion.Size = new System.Drawing.Size(164, 17);
			this.checkBoxAlwaysGenerateVersion.TabIndex = 2;
			this.checkBoxAlwaysGenerateVersion.Text = "Always generate Version field";
			this.checkBoxAlwaysGenerateVersion.UseVisualStyleBackColor = false;
			// 
			// MappingOptionsCtrl
			// 
			this.Controls.Add(this.checkBoxAlwaysGenerateVersion);
			this.Controls.Add(this.checkBoxGenerateIDField);
			this.Controls.Add(this.groupBoxProcedure);
			this.Controls.Add(this.checkBoxGenerateIDClass);
			this.Controls.Add(this.labelSettings);
			this.Controls.Add(this.groupBoxSettings);
			this.Name = "MappingOptionsCtrl";
			this.Size = new System.Drawing.Size(424, 256);
			this.groupBoxProcedure.ResumeLayout(false);
			this.groupBoxProcedure.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#region IOption interface implementation

		/// <summary>
		/// Explicit interface member, reachable only through an IOption reference, as OptionsForm
		/// uses it. Overwrites all six flags unconditionally. An argument that is not a Settings
		/// throws InvalidCastException at the cast.
		/// </summary>
		void Telerik.OpenAccess.Sdk.Addin.Options.IOption.getSettings(object _settings)
		{
			TeldaTor.DataObjects.tools.workbench.classgeneration.Settings settings = (TeldaTor.DataObjects.tools.workbench.classgeneration.Settings) _settings;

			settings.explicitIDClass = checkBoxGenerateIDClass.Checked;
			settings.generateFKIDField = checkBoxGenerateIDField.Checked;
			settings.generateVersionField = checkBoxAlwaysGenerateVersion.Checked;
			settings.createInsertSP = checkBoxCreateIns.Checked;
			settings.createUpdateSP = checkBoxCreateUpd.Checked;
			settings.createDeleteSP = checkBoxCreateDel.Checked;
		}

		public string Category
		{
			get { return "Mapping"; }
		}
		#endregion
	}
}
