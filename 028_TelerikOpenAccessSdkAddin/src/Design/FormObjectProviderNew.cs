/*
 * Shows a read-only message with Create and Back buttons. Create closes it with DialogResult.OK,
 * and Back, which also answers the Cancel key, closes it with DialogResult.Retry, so the caller
 * can tell the two apart. SetError turns it into a one-button error notice.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.Images;

namespace Telerik.OpenAccess.Sdk.Addin.Design
{
	class FormObjectProviderNew : Form
	{
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.TextBox textBoxInfo;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;

		private System.ComponentModel.IContainer components;

		public FormObjectProviderNew()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = ProductImages.Icon;

			helpProvider1.HelpNamespace = "http://www.vendor.example/help/product/walkthroughs-single-binding-elements-object-provider.html";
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormObjectProviderNew));
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // textBoxInfo
            // 
            this.textBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxInfo.Location = new System.Drawing.Point(16, 8);
            this.textBoxInfo.Multiline = true;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.ReadOnly = true;
            this.textBoxInfo.Size = new System.Drawing.Size(392, 80);
            this.textBoxInfo.TabIndex = 0;
            this.textBoxInfo.Text = "";
            // 
            // buttonFinish
            // 
            this.buttonFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFinish.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.helpProvider1.SetHelpKeyword(this.buttonFinish, "CreateButton");
            this.helpProvider1.SetHelpNavigator(this.buttonFinish, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonFinish.Location = new System.Drawing.Point(332, 100);
            this.buttonFinish.Name = "buttonFinish";
            this.helpProvider1.SetShowHelp(this.buttonFinish, true);
            this.buttonFinish.TabIndex = 2;
            this.buttonFinish.Text = "Create";
            this.toolTip1.SetToolTip(this.buttonFinish, "Create file and build project");
            // 
            // buttonBack
            // 
            this.buttonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBack.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.helpProvider1.SetHelpKeyword(this.buttonBack, "BackButton");
            this.helpProvider1.SetHelpNavigator(this.buttonBack, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonBack.Location = new System.Drawing.Point(8, 100);
            this.buttonBack.Name = "buttonBack";
            this.helpProvider1.SetShowHelp(this.buttonBack, true);
            this.buttonBack.TabIndex = 4;
            this.buttonBack.Text = "<<< Back";
            this.toolTip1.SetToolTip(this.buttonBack, "Back to previous.");
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "";
            // 
            // FormObjectProviderNew
            // 
            this.AcceptButton = this.buttonFinish;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonBack;
            this.ClientSize = new System.Drawing.Size(416, 133);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.textBoxInfo);
            this.ShowIcon = false;
            this.Name = "FormObjectProviderNew";
            this.Text = "ObjectProvider - New";
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Puts the caret at the start so no text is highlighted.
		/// </summary>
		internal void SetInfo(string text)
		{
			textBoxInfo.Text = text;
			textBoxInfo.SelectionStart = 0;
			textBoxInfo.SelectionLength = 0;
		}

		/// <summary>
		/// Shows the text in red and hides Back, leaving one button relabelled OK, which still
		/// closes with DialogResult.OK. SetInfo does not undo the red colour or the hidden Back.
		/// </summary>
		internal void SetError(string text)
		{
			textBoxInfo.ForeColor = Color.Red;
			textBoxInfo.Text = text;
			textBoxInfo.SelectionStart = 0;
			textBoxInfo.SelectionLength = 0;
			buttonBack.Enabled = false;
			buttonBack.Visible = false;
			buttonFinish.Text = "OK";			
		}
	}
}
