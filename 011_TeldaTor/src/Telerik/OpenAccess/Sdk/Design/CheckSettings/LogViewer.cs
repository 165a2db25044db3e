/*
 * Modal dialog that shows the check settings log in a read-only rich text box and closes with OK
 * through the Fix button or with Cancel through the Cancel button. Callers write into the box
 * through RichTextBoxLog, enable and retitle Fix, and move focus with changeFocus. Help opens the
 * address set in the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.Images;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.OpenAccess.Sdk.Design.VisualStudio;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
	/// <summary>
	/// Summary description for LogViewer.
	/// </summary>
	public class LogViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RichTextBox richTextBoxLog;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonFix;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LogViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because helpProvider1 only exists once that method
			// has run.
			this.Icon = ProductImages.Icon;
			this.helpProvider1.HelpNamespace = @"http://help.example/openaccess-orm/check-settings.html";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		public delegate Boolean LoggerDel(int type);
		/// <summary>
		/// Lets a logger write to the box directly; the setter only swaps the field, so a new box
		/// is not placed on the form.
		/// </summary>
		public System.Windows.Forms.RichTextBox RichTextBoxLog
		{
			get { return this.richTextBoxLog; }
			set { this.richTextBoxLog = value; }
		}

		/// <summary>
		/// Refresh follows Clear so the emptied box repaints at once.
		/// </summary>
		public void clearLog()
		{
			this.richTextBoxLog.Clear();
            this.richTextBoxLog.Refresh();
		}
		public void EnableFix(bool isFix)
		{
            this.buttonFix.Enabled = isFix;
		}
        public void ChangeEnableFixTitle(String title)
        {
            this.buttonFix.Text = title;
        }
		/// <summary>
		/// Focus goes to Fix when it is enabled and otherwise to Cancel, so the focused button can
		/// always be pressed.
		/// </summary>
		public void changeFocus()
		{
            if (this.buttonFix.Enabled == true)
            {
                this.buttonFix.Select();
            }
            else
                this.buttonCancel.Select();	
		}
	
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonFix = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.radioButton2);
			this.groupBox1.Controls.Add(this.radioButton1);
			this.groupBox1.Controls.Add(this.richTextBoxLog);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(504, 376);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Check settings log";
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(112, 16);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(104, 16);
			this.radioButton2.TabIndex = 2;
			this.radioButton2.Text = "show Error info";
			this.radioButton2.Visible = false;
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(8, 16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(104, 16);
			this.radioButton1.TabIndex = 1;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "show all info";
			this.radioButton1.Visible = false;
			// 
			// richTextBoxLog
			// 
            this.richTextBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBoxLog.Location = new System.Drawing.Point(8, 40);
			this.richTextBoxLog.Name = "richTextBoxLog";
			this.richTextBoxLog.ReadOnly = true;
			this.richTextBoxLog.Size = new System.Drawing.Size(488, 328);
			this.richTextBoxLog.TabIndex = 3;
			this.richTextBoxLog.Text = "";
			// 
			// buttonCancel
			// 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(437, 392);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "&Cancel";
			// 
			// buttonFix
			// 
            this.buttonFix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonFix.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonFix.Location = new System.Drawing.Point(344, 392);
			this.buttonFix.Name = "buttonFix";
			this.buttonFix.Size = new System.Drawing.Size(72, 24);
			this.buttonFix.TabIndex = 1;
			this.buttonFix.Text = "&Fix";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonHelp.Location = new System.Drawing.Point(8, 392);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(72, 24);
			this.buttonHelp.TabIndex = 2;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.Click += new System.EventHandler(this.OnHelpButtonClick);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonSave.Location = new System.Drawing.Point(96, 392);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(80, 24);
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "Save as Rtf...";
			this.buttonSave.Visible = false;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// LogViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(520, 428);
			this.Controls.Add(this.buttonSave);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonFix);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.groupBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(528, 456);
			this.Name = "LogViewer";
			this.helpProvider1.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Check Settings";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Saves the log as RTF only when the user confirms and gives a non-empty name; the
		/// designer keeps this button hidden.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog  saveFileDialog = new SaveFileDialog ();
			saveFileDialog.DefaultExt="*.rtf";
			saveFileDialog.Filter="RTF Files|*.rtf";

			DialogResult result=	saveFileDialog.ShowDialog();
			if (result==DialogResult.OK && saveFileDialog.FileName.Length>0)
			{
				this.richTextBoxLog.SaveFile(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Opens the HelpNamespace address set in the constructor.
		/// </summary>
		private void OnHelpButtonClick(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, helpProvider1.HelpNamespace);
		}
	}
}
