/*
 * Shows a class's DDL text in a read-only rich text box filling a "DDL" group box.
 * `ActivateUserControl` switches the class helper to design-time mode, reads the text and restores
 * the earlier mode afterwards.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Telerik.OpenAccess.Sdk.Addin.Model;
using TeldaTorClassHelper = TeldaTor.util.classhelper.ClassHelper;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls
{
	internal class DDLUserControl : System.Windows.Forms.UserControl
	{
		TeldaTor.DataObjects.tools.workbench.model.MdClass mdClass;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RichTextBox richTextBox;
		public DDLUserControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}		

		internal void ActivateUserControl(VSMetadata metadata)
		{			
			// `SetMode` returns the previous mode, which the finally block restores even if
			// reading the DDL throws.
			TeldaTorClassHelper.Mode mode = TeldaTorClassHelper.SetMode(TeldaTorClassHelper.Mode.DESIGNTIME);
			try
			{
				mdClass = metadata.MdClass as TeldaTor.DataObjects.tools.workbench.model.MdClass;
				// When the metadata's class is not this concrete type, the box keeps whatever text
				// it had before.
				if(mdClass != null)
				{
					richTextBox.Text = mdClass.getDDLText();
				}
			}
			finally
			{
				TeldaTorClassHelper.SetMode(mode);
			}
		}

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
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.richTextBox = new System.Windows.Forms.RichTextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();

			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.richTextBox);
			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(397, 420);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "DDL";
			// 
			// richTextBox
			// 
			
			this.richTextBox.Dock = DockStyle.Fill;
			this.richTextBox.Location = new System.Drawing.Point(3, 16);
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.ReadOnly = true;
			this.richTextBox.Size = new System.Drawing.Size(391, 401);
			this.richTextBox.TabIndex = 1;
			this.richTextBox.Text = "";
			
			// 
			// DDLUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Name = "DDLUserControl";
			this.Size = new System.Drawing.Size(397, 420);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
