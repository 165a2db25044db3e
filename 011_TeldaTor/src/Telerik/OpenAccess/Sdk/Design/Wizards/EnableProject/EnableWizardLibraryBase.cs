using System;
using System.Windows.Forms;
using System.Drawing;

using Telerik.OpenAccess.Sdk.Design.Wizards;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Design.Helper;

namespace Telerik.OpenAccess.Sdk.Design.Wizards.EnableProject
{
	/// <summary>
	/// Adds the expert shortcut and a rule that skips the page at index 2 when proxies are
	/// generated.
	/// </summary>
	public abstract class EnableWizardLibraryBase : WizardLibrary
    {
        /// <summary>
        /// holds all parameters i must know to do the wizard. they are 
        /// taken from the caller, so they are compatible :)
        /// </summary>
        public Parameters parameters;

        /// <summary>
        /// sets this wizard to a different skin
        /// </summary>
        public static Bitmap topImage = null;

		// expert mode
		private System.Windows.Forms.Button expertButton;


        /// <summary>
        /// TO WIZARD DEVELOPERS:     
        /// is the first constructor. should not ever be used. it exists only because it has to.
        /// </summary>
        /// <param name="topImage"></param>
		public EnableWizardLibraryBase(Image topImage) : base(topImage)
		{}


        /// <summary>
        /// This constructor is used. Create a wizard by that way
        /// </summary>
        /// <param name="parameters"></param>
        public EnableWizardLibraryBase(ref Parameters parameters) 
				: base((Image) EnableWizardLibraryBase.topImage)
		{
            // parameters must be set here because GetNextPageIndex, GetPrevPageIndex and
            // GetSummary read it.
            this.parameters = parameters;
            initialize();
        }

		public EnableWizardLibraryBase(ref Parameters parameters, IHelp vshelp) 
				: base((Image) EnableWizardLibraryBase.topImage, vshelp)
		{
			this.parameters = parameters;
			initialize();
		}

    

        /// <summary>
        /// override. the framework uses this to find the next page.
        /// this implementation skips the sql-page
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public override int GetNextPageIndex ( int index )
		{
			// On the last page the index is returned unchanged.
			if (index + 1 == _wizardPages.Count)
			{
				return index;
			}
			else
			{
				// cut page 3
				if (parameters.GenerateProxy && (_wizardPages.Count == 4) && ((index+1)==2))
					return (index = index + 2);
				else
					return (index = index + 1);
			}
		}

		/// <summary>
		/// override. the framework uses this to find the previous page.
		/// this implementation skips the sql (page index 2) page if it was disabled
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public override int GetPrevPageIndex ( int index )
		{
			// wenn auf der ersten Seite, dann ist der index schon am anfang.
			if ( index == 0 )
			{
				return index;
			}
			//check if the sql service enabling was disabled. than the last page must be page index one and not two.
			else
			{
				// skip 3?
				if (parameters.GenerateProxy && (_wizardPages.Count == 4) && ((index-1)==2))
					return (index = index - 2);
				else
					return (index = index - 1);
			}
		}


		/// <summary>
		/// Puts the expert button just right of Help (Help ends at x = 87) and between Help and
		/// Back in tab order.
		/// </summary>
		public void initialize ()
		{
			//
			// expertButton:
			//
			this.expertButton = new System.Windows.Forms.Button();
			this.expertButton.Location = new System.Drawing.Point(93, 375);
			this.expertButton.Name = "expertButton";
			this.expertButton.Size = new System.Drawing.Size(75, 23);
			this.expertButton.TabIndex = 1;
			this.expertButton.Text = "&Expert Wizard";
			this.expertButton.Visible = true;
			this.expertButton.Click += new System.EventHandler(this.expertButton_Click);
			this.expertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			// 
			// WizardLibrary changes
			//
			this.Controls.Add(this.expertButton);
		}

		/// <summary>
		/// This leaves the current page without VerifyNext and without any PerformWork, and reports
		/// BackOut to the caller of Execute.
		/// </summary>
		private void expertButton_Click(object sender, System.EventArgs e)
		{
			Control ctrl = (Control) currentPage;
			
			// leave the current page
			currentPage.PageLeaved();

			wizardResult = WizardResult.wizardResultBackOut;
			this.Close();
		}


        /// <summary>
        /// Steps are numbered only for the options that are enabled, and the last two steps are
        /// always listed. For example, with only GenerateOCP and AddConfigFile set, the numbers run
        /// 1 provider file, 2 config, 3 assemblies, 4 properties.
        /// </summary>
        public static void GetSummary(Parameters parameters, Control header, Control text)
        {
            string newl = Environment.NewLine;

            // generating info
                        
            bool reenabled = parameters.IsProjectEnabled;

            // VB or C#
            string ext = parameters.ProjectItemExtension;

            // --- OCP
            int number = 1;

            // For an already enabled project, the wording changes to "re-enable" and "or update".
            string sLine1 = "This Wizard will "
				+ (reenabled ? "re-" : "")
				+"enable this project to use Telerik.OpenAccess";
            string sLine2 = "It will take the following steps:" + newl + newl;

            if (parameters.GenerateOCP) {
                sLine2+=" "+(number ++)+". Add "+(reenabled ? "or update " : "")+"a source file 'ObjectScopeProvider1"+ext+"'"+newl
                          +"    to the project."+newl
                          +"    This optional class helps to simplify the user code."+newl;
            }

            // --- OCPC
            if (parameters.UseContainer) {
                sLine2+=" "+(number ++)+". Add "+(reenabled ? "or update " : "")+"a source file 'ObjectContainerProvider1"+ext+"'"+newl
                          +"    to the project."+newl
                          +"    This optional class helps to simplify the user code."+newl;
            }

            // --- OCPCP
            if (parameters.GenerateProxy) {
                sLine2+=" "+(number ++)+". Add "+(reenabled ? "or update " : "")+"a source file 'ObjectContainerProviderProxy1"+ext+"'"+newl
                          +"    to the project."+newl
                          +"    This optional class helps to simplify the user code."+newl;
            }

            if (parameters.GenerateWebservice) {

                // ObjectContainerService
                string serviceNameDefault = "ObjectContainerService";
                string srcFileName = serviceNameDefault+".asmx";
                sLine2+=" "+(number ++)+". Add "+(reenabled ? "or update " : "")+"a service '"+srcFileName+"'"+newl
                          +"    to the project."+newl
                          +"    This service implements some predefined Webmethods."+newl;
            }

			// --- config file
			if (parameters.AddConfigFile)
			{
				sLine2+=" "+(number ++)+". Add or update a config file '"+parameters.ConfigName+"' to the project."+newl
					+"    It contains information to establish a connection to a"+newl
					+"    database."+newl;
			}

			sLine2+=" "+(number ++)+". Add the assemblies needed by Telerik.OpenAccess to the project"+newl
                      +"    References"+(reenabled ? " if neccessary" : "")+"."+newl;

            sLine2+=" "+(number ++)+". Set "+(reenabled ? "or update " : "")+"the project properties used by Telerik.OpenAccess."+newl
                      +"    They are needed by the enhancer and other tools."+newl+newl;

            header.Text = sLine1;
            
			// When text is null, the steps are appended to header after a line break, so header
			// must not be null.
			if (text != null) 
			{
				text.Text = sLine2;
			} 
			else 
			{
				header.Text += newl+sLine2;
			}
		}
    }
}
