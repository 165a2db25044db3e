/*
 * Shows a summary of what finishing the wizard will do and then triggers the generation.
 * InitializeParam builds the summary from the wizard's DataFormStyle and addFinalBuild and from
 * the helper settings on the second page. It runs from Initialize, on Load and whenever the page
 * becomes visible, so the text reflects the latest choices. PerformWork2 calls the wizard's
 * RunWork and then hands control back to the wizard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Final wizard page that summarizes and runs the data form generation.
	/// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Page5 : UserControl, IWizardPage
	{
		#region IWizardPage Members

		public void Initialize(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			theWizard = (Wizard)baseWizard;
			// Building the text here fills the label before the page is first shown.
			this.InitializeParam(theWizard);
		}

		public void InitializeParam(Wizard baseWizard)
		{
			bool  createNewHelper = false;
			string helperTypeName = "";
			try
			{
				Page2 myPage2 = null;
				// The second page (index 1) is expected to be a Page2. If it is missing or of
				// another type, the defaults stay false and empty, so no helper line is added.
				myPage2 = (Page2)baseWizard.getPage(null, 1);
				createNewHelper = myPage2.CreateNewHelper;
				helperTypeName = myPage2.HelperTypeName;
			}
			catch (Exception)
			{
			}

			string sc = System.Environment.NewLine;
			labelInfo5.ForeColor = System.Drawing.Color.DarkBlue;
			string infoLabel = "Completing the wizard will:";
			// Both grid styles share one line; every other style is described as one object per
			// page.
			if (theWizard.DataFormStyle == FormStyle.ALLOBJECTINDATAGRID || theWizard.DataFormStyle == FormStyle.ALLOBJECTINDATAGRIDVIEW)
			{
				infoLabel += sc + " - Generate a new form that displays the objects in a grid style manner.";
			}
			else
			{
				infoLabel += sc + " - Generate a new form that displays one object per page.";
			}

			if (createNewHelper)
			{
				infoLabel = infoLabel + sc + " - Generate a new ObjectScopeProvider class " + helperTypeName + ".";
			}
			if (theWizard.addFinalBuild)
				infoLabel = infoLabel + sc + " - Build the current project.";
			labelInfo5.Text = infoLabel;
			labelInfo5.Invalidate();
		}

		public void PageEntered()
		{
		}

		public void PageLeaved()
		{
		}

		public bool VerifyNext()
		{
			return true;
		}

		public void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
		}

		public void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard)
		{
			try
			{
				// Any exception from RunWork is swallowed, so the lines below still run.
				theWizard.RunWork();
			}
			catch (Exception)
			{
			}

			// Re-enables the wizard and releases mouse capture whatever RunWork did, in case
			// either was left disabled or captured.
			theWizard.Enabled = true;
			theWizard.Capture = false;
		}

		public void ShowHelp()
		{
		}
		#endregion

		private void Page5_Load(object sender, System.EventArgs e)
		{
			InitializeParam(theWizard);
		}

		/// <summary>
		/// Rebuilds the summary on every show, since earlier pages can change between visits.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			if (this.Visible)
				InitializeParam(theWizard);
		}

		#region IWizardPage Properties

		public string HeadingLabel
		{
			get
			{
				return "DataForm";
			}
		}

		public string DescriptionLabel
		{
			get
			{
				return "Generate the Data Form";
			}
		}

		public System.Drawing.Image Icon
		{
			get
			{
				try
				{
					Page1 page1 = null;
					page1 = (Page1)theWizard.getPage(null, 0);
					return page1.Icon;
				}
				catch (Exception)
				{
				}
				return null;
			}
		}

		#endregion

		#region Designer generated
		private System.Windows.Forms.Label labelInfo5;
        private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components;
        private Wizard theWizard;

		/// <summary> 
		/// Required method for Designer support 
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelInfo5 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelInfo5
            // 
            this.labelInfo5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInfo5.BackColor = System.Drawing.Color.Transparent;
            this.labelInfo5.Location = new System.Drawing.Point(16, 16);
            this.labelInfo5.Name = "labelInfo5";
            this.labelInfo5.Size = new System.Drawing.Size(464, 224);
            this.labelInfo5.TabIndex = 0;
            this.toolTip1.SetToolTip(this.labelInfo5, "Press Finish to complete the wizard");
            // 
            // Page5
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelInfo5);
            this.Name = "Page5";
            this.Size = new System.Drawing.Size(496, 256);
            this.Load += new System.EventHandler(this.Page5_Load);
            this.ResumeLayout(false);

		}
		#endregion

		#region

		public Page5()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Default help event handler
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Page5_HelpRequested);
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
		#endregion
		private void Page5_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
