/*
 * Implements the first page of a code-generating wizard, which checks whether the active project
 * can be used and reports the result in its only label. When the page loads, InitializeParam reads
 * the wizard's state and collects helper type names and persistent proxy types through
 * DesignTimeHelper. VerifyNext then uses those results to allow or block moving on. PerformWork1
 * locks the wizard, and PerformWork2 adds a form, its resource file and its designer file from
 * templates, then fills in their placeholders. The collected lists and the added project items are
 * exposed as properties so that later pages can read them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.Model;
using WizardLib = InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataForm
{
	/// <summary>
	/// Hides this control from COM, although it lives inside a COM-visible add-in assembly.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	internal class Page1 : System.Windows.Forms.UserControl, InsideVSNet.WizardLibrary.IWizardPage
	{
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Assigned only by Initialize, so the Load and HelpRequested handlers need Initialize to
		/// have run before the page is shown.
		/// </summary>
		private AddWizard theWizard;

        /// <summary>
        /// Set by PerformWork2 to the generated form item and exposed through AddedProjectItem.
        /// </summary>
        private EnvDTE.ProjectItem addedProjectItem = null;
        /// <summary>
        /// Stays null when the designer template could not be added, and PerformWork2 then skips
        /// placeholder replacement for it.
        /// </summary>
        private EnvDTE.ProjectItem addedProjectDesignerItem = null;

        /// <summary>
        /// Null means that no persistent class was found, that the lookup failed or that it never
        /// ran; VerifyNext treats each of these the same way.
        /// </summary>
        private ArrayList existingPersistentClasses = null;
        private System.Windows.Forms.Label labelInfo;
        /// <summary>
        /// Left null if the lookup throws; ExistingHelperTypes turns null into a single empty
        /// string.
        /// </summary>
        private string[] existingHelperTypes = null;

		public Page1()
		{
			InitializeComponent();

            // Control won't receive the messages automatically; you have to
            // Hook in the HelpRequested event handler and call the WizardLibrary.

            this.HelpRequested += new HelpEventHandler(Page1_HelpRequested);
            this.SuspendLayout();
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Forwards F1 help to the wizard, which dereferences theWizard and so relies on
        /// Initialize.
        /// </summary>
        private void Page1_HelpRequested (object sender, HelpEventArgs hlpevent) {
            theWizard.WizardLibrary_HelpRequested(sender, hlpevent);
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInfo.Location = new System.Drawing.Point(0, 0);
            this.labelInfo.MaximumSize = new System.Drawing.Size(498, 256);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(51, 16);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "label1";
            // 
            // Page1
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.labelInfo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(32)))), ((int)(((byte)(5)))));
            this.Name = "Page1";
            this.Size = new System.Drawing.Size(498, 256);
            this.Load += new System.EventHandler(this.Page1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region IWizardPage Member

        /// <summary>
        /// Throws InvalidCastException if the page is hosted by a wizard that is not an AddWizard.
        /// </summary>
        public void Initialize(WizardLib.WizardLibrary baseWizard) {
            theWizard = (AddWizard)baseWizard;
        }

        /// <summary>
        /// Reads theWizard rather than its parameter, and only sets the label text and colour and
        /// the two cached lists, so it can run again on each Load.
        /// </summary>
        public void InitializeParam(AddWizard baseWizard) {
            bool ok = true;
            bool okDeclaration = true;
            bool okHelper = true;

            VAProject vaProject = theWizard.theActiveProject;
            // Neither list is loaded on this path, so existingPersistentClasses stays null and
            // VerifyNext returns false.
            if (!theWizard.isOpenAccessEnabled)
            { // not OA enabled
                labelInfo.Text="The project is not enabled for usage of Telerik.OpenAccess API. Please enable and compile it first";
            }
            else
            {
                // The context-provider wizard needs neither the helper types nor the persistent
                // classes, so both lookups are skipped.
                if (theWizard is ContextProviderWizard)
                {
                    string infoText = "This wizard will generate code for a class that implements the IObjectContextProvider interface.";
                    labelInfo.Text = infoText;
                    this.Name = "ContextProvider_Page1";
                }
                else {
                    this.Name = "DataForm_Page1";
                    // wizard supports only some project types
                    if (vaProject.IsWebProject() ) { 
                        ok = false;
                    }

                    try
                    { 
                        // get existing helper types
                        existingHelperTypes = DesignTimeHelper.GetHelperTypeNames();
                        string[] theHelperTypeNames = null;
                        theHelperTypeNames = existingHelperTypes;
                        if (theHelperTypeNames == null || theHelperTypeNames.Length == 0)
                        { //no helper types available
                            okHelper = false;
                        }
                    }
                    catch (Exception e)
                    { //no helperTypes enabled or error while reading config
                        okHelper = false;
                        if (!okHelper)
                        {
                            okHelper = false;
                        }
                    }

                    // On an unsupported project the persistent-class lookup is skipped, leaving
                    // existingPersistentClasses null so that Next stays blocked.
                    if (!ok)
                    {
                        labelInfo.ForeColor=Color.Red;
                        labelInfo.Text="The project type is not supported by this wizard.";
                    }
                    else {
                        string infoTextDeclaration=@"The project has no persistent class or is not compiled. Please compile it first to reflect the recent changes.";
                        // get existing persistent classes
                        try
                        {
                            // Copies the proxy types into a new list. An empty result is turned
                            // into null below, so callers have one condition to test; a null
                            // result makes the ArrayList constructor throw, which lands in the
                            // catch.
                            existingPersistentClasses = new ArrayList(DesignTimeHelper.GetProxyTypes());
                            if (existingPersistentClasses == null || existingPersistentClasses.Count == 0)
                            { //no persistent classes available
                                existingPersistentClasses=null;
                                okDeclaration = false;
                            }
                        }
                        catch (Exception e)
                        { //no mapping
                            okDeclaration = false;
                        }
                        if (!okDeclaration)
                        {
                            labelInfo.ForeColor=Color.Red;
                            labelInfo.Text=infoTextDeclaration;
                        }
                    }
                    // Runs only after a successful lookup and overwrites the error text; ForeColor
                    // is set red only on the error paths above.
                    if ( okDeclaration && existingPersistentClasses != null) {
                        string infoText="This wizard will help you to generate a complete data entry form for your persistent classes.";
                        labelInfo.Text=infoText;
                    }
                }
            }

            labelInfo.Select (); // cancel selection
            // Forces the label to repaint with the text just set.
            labelInfo.Invalidate();
        }

        public void PageEntered() {}
        public void PageLeaved() {}

        /// <summary>
        /// For the context-provider wizard, Next depends only on the project being enabled. For the
        /// data-form wizard it also needs at least one persistent class.
        /// </summary>
        public bool VerifyNext() { // property, but direct event handler needed for Finish button
            if (!theWizard.isOpenAccessEnabled)
            { // not OA enabled
                return false;
            }
            if (theWizard is ContextProviderWizard)
            {
                return true;
            }
            return existingPersistentClasses != null;
        }

        /// <summary>
        /// Runs before PerformWork2. In this file only the catch blocks of PerformWork2 turn
        /// Enabled and Capture back.
        /// </summary>
        public void PerformWork1(InsideVSNet.WizardLibrary.WizardLibrary baseWizard) {
            if (theWizard is ContextProviderWizard)
            {
                return;
            }
            if (existingPersistentClasses == null)
            {
                throw new Exception("Project has no compiled persistent class.");
            }
            // disable controls, will reenable at end
            theWizard.Enabled = false;
            theWizard.Capture = true;
        }

        public void PerformWork2(InsideVSNet.WizardLibrary.WizardLibrary baseWizard) {
            if (theWizard is ContextProviderWizard)
            {
                return;
            }
            // Acts as the fallback template when DataFormStyle matches none of the cases below.
            string itemTemplateName = "newWinFormDataGridView";

            Wizard theWizardLibrary = (Wizard)theWizard;
            try
            {
                // VS
                VAProject theActiveProject = theWizard.theActiveProject;
                ProjectEnabler projectEnabler = new ProjectEnabler(baseWizard.application);
                string pi_ext = theActiveProject.GetProjectItemExtension();

                switch (theWizardLibrary.DataFormStyle)
                {
                    case FormStyle.ALLOBJECTINDATAGRIDVIEW:
                        itemTemplateName = "newWinFormDataGridView";
                        break;
                    case FormStyle.ALLOBJECTINDATAGRID:
                        itemTemplateName = "newWinFormGrid";
                        break;
                    case FormStyle.ONEOBJECTPERPAGE:
                        itemTemplateName = "newWinFormReport";
                        break;
                    case FormStyle.ONEOBJECTPERPAGEDATAGRIDVIEW:
                        itemTemplateName = "newWinFormNavigator";
                        break;
                    default:
                        break;
                }
                // templates
                string theTemplatesDir = ProjectEnabler.GetTemplatesDir();
                // add  the new DataForm
                EnvDTE.ProjectItems theProjectItems = baseWizard.projectItems; // Project
                // The template path is directory plus template name plus extension; for example,
                // FormStyle.ALLOBJECTINDATAGRID with extension ".cs" gives templatesDir +
                // "newWinFormGrid.cs", added under the name the user entered.
                this.addedProjectItem = theProjectItems.AddFromTemplate(theTemplatesDir + itemTemplateName + pi_ext, baseWizard.newItemName);

                // add the Resource
                theProjectItems = this.addedProjectItem.ProjectItems;
                // Replace swaps every occurrence of the extension, so "Orders.cs" becomes
                // "Orders.resx"; the item is nested under the new form item, not at project level.
                string resxItemName = baseWizard.newItemName.Replace(pi_ext, ".resx");
                theProjectItems.AddFromTemplate(theTemplatesDir + itemTemplateName + ".resx", resxItemName);

                // add the Designer

                this.addedProjectDesignerItem = null;
                string designerName;
                EnvDTE.ProjectItem designerItem;
                try
                {
                    // Built the same way, so "Orders.cs" becomes "Orders.Designer.cs" and is also
                    // nested under the form item.
                    designerName = baseWizard.newItemName.Replace(pi_ext, ".Designer" + pi_ext);
                    designerItem = theProjectItems.AddFromTemplate(theTemplatesDir + itemTemplateName + ".Designer" + pi_ext,
                                                                                                designerName);
                    // If the template brought a child item with it, the first child is deleted;
                    // ProjectItems.Item is 1-based.
                    if (designerItem.ProjectItems.Count > 0) {
                        designerItem.ProjectItems.Item(1).Delete();
                    }
                    // Any failure before this line is swallowed by the catch below and leaves the
                    // designer item null.
                    this.addedProjectDesignerItem = designerItem;
                }
                catch (Exception e)
                { // maybe no designer: ignore
                }

                string theDefaultNamespace = theActiveProject.GetDefaultNamespace();
                // Derives the class name by stripping the extension, so "Orders.cs" gives
                // "Orders".
                string className=baseWizard.newItemName.Replace(pi_ext, "");
                EnvDTE.ProjectItem projectItem = this.addedProjectItem;
                // Computed once, so the designer file and the code file both receive the same
                // %Comments% value.
                string comments = GetComments(projectItem);
                if (this.addedProjectDesignerItem != null) {
                    ReplacePlaceHolder(className, pi_ext, theDefaultNamespace, this.addedProjectDesignerItem, comments);
                }
                ReplacePlaceHolder(className, pi_ext, theDefaultNamespace, projectItem, comments);
            }
            catch (System.Runtime.InteropServices.COMException catchedException)
            {
                theWizard.Enabled = true;
                theWizard.Capture = false;
                Exception ioe = catchedException;
                if (ioe.InnerException != null)
                {
                    ioe = ioe.InnerException;
                }
                if (ioe.Message.IndexOf("cancelled") >= 0)
                {
                    ProjectEnabler.GetDTE().StatusBar.Text = ioe.Message;
                }
                else
                {
                    MyMessageBox.UnexpectedError(ioe.ToString(), ioe);
                }
                throw;
            }
            catch (Exception exc)
            {
                theWizard.Enabled = true;
                theWizard.Capture = false;
                Exception ioe = exc;
                if (ioe.InnerException != null)
                {
                    ioe = ioe.InnerException;
                }
                if (ioe.Message.IndexOf("cancelled") >= 0)
                {
                    ProjectEnabler.GetDTE().StatusBar.Text = ioe.Message;
                }
                else
                {
                    MyMessageBox.UnexpectedError(ioe.ToString(), exc);
                }
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string when any selected column is a collection or a reference type.
        /// Otherwise it returns the project language's line-comment token ("'" for VB, "//" for
        /// other languages). The value is what the %Comments% placeholder receives; for example, a
        /// C# project with only simple columns gets "//".
        /// </summary>
        private string GetComments(EnvDTE.ProjectItem projectItem) {
            string comments;
            bool hasComplexCompositeKeyReferenceOrEnum = false;
            IList columns = ((Wizard)theWizard).SelectedColumns;
            foreach (System.ComponentModel.PropertyDescriptor pd in columns)
            {
                bool isCollection = typeof(ICollection).IsAssignableFrom(pd.PropertyType);
                bool isReference = PropertyDescriptorHelper.IsReference(pd.PropertyType);
                if (isCollection || isReference)
                {
                    hasComplexCompositeKeyReferenceOrEnum = true;
                    break;
                }
            }

            if (hasComplexCompositeKeyReferenceOrEnum)
            {
                comments = "";
            }
            else
            {
                if (theWizard.theActiveProject.IsVB())
                {
                    comments = "'";
                }
                else
                {
                    comments = "//";
                }
            }
            return comments;
        }

        /// <summary>
        /// Does nothing for a null item. Otherwise it opens the code view, replaces each
        /// placeholder across the whole document with case-sensitive matching, and closes the
        /// window while saving the changes.
        /// </summary>
        private static void ReplacePlaceHolder(string className, string file_ext, string defNameSpace, EnvDTE.ProjectItem projectItem, string comments) {
            if (projectItem != null)
            {
                EnvDTE.TextRanges textRanges = null;
                // The flags are combined and passed as an int, the form ReplacePattern takes them
                // in.
                int vsFindOptions = (int)(EnvDTE.vsFindOptions.vsFindOptionsMatchCase | EnvDTE.vsFindOptions.vsFindOptionsFromStart | EnvDTE.vsFindOptions.vsFindOptionsMatchInHiddenText | EnvDTE.vsFindOptions.vsFindOptionsKeepModifiedDocumentsOpen);
                EnvDTE.Window window = projectItem.Open(EnvDTE.Constants.vsViewKindCode);
                EnvDTE.TextDocument textDocument = (EnvDTE.TextDocument)projectItem.Document.Object("TextDocument");
                // replace Company Placeholder
                OpenAccessAddin80 theAddin = OpenAccessAddin80.TheAddin;
                string comanyName = theAddin.GetCompanyName();
                textDocument.ReplacePattern("%CompanyName%", comanyName, vsFindOptions, ref textRanges);
                // replace ProductName Placeholder
                string productName = theAddin.GetProductName();
                textDocument.ReplacePattern("%ProductName%", productName, vsFindOptions, ref textRanges);                
                // replace ProductNamespace Placeholder
                string productNamespace = theAddin.GetProductNamespace();
                textDocument.ReplacePattern("%ProductNamespace%", productNamespace, vsFindOptions, ref textRanges);
                // replace DefaultNamespace Placeholder
                textDocument.ReplacePattern("%DefaultNamespace%", defNameSpace, vsFindOptions, ref textRanges);
                // replace ClassName and Comments Placeholder
                textDocument.ReplacePattern("%ClassName%", className, vsFindOptions, ref textRanges);
                textDocument.ReplacePattern("%Comments%", comments, vsFindOptions, ref textRanges);

                // Closing with vsSaveChangesYes writes the replacements to disk, so the generated
                // file keeps them after the window is gone.
                window.Close(EnvDTE.vsSaveChanges.vsSaveChangesYes);
            }
        }


        #endregion

        #region Public methods
        public System.Collections.ArrayList ExistingPersistentClasses
        {
            get
            {
                return this.existingPersistentClasses;
            }
        }

        /// <summary>
        /// An array holding a single empty string tells Page2 that no existing helper type is
        /// available, which makes it default to creating a new one.
        /// </summary>
        public string[] ExistingHelperTypes
        {
            get
            {
                // a single empty string: no generation
                if (existingHelperTypes == null) {
                    string[] r = { "" };
                    return r;
                }
                return existingHelperTypes;
            }
        }
        #endregion Public methods

        #region IWizardPage Members

        public void ShowHelp()
        {
        }

       

        private void textBoxInfo_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Load runs InitializeParam on every load of the control.
        /// </summary>
        private void Page1_Load(object sender, System.EventArgs e)
        {
            InitializeParam(theWizard);
        }

        public string HeadingLabel
        {
            get
            {
                return "Welcome";
            }
        }

        /// <summary>
        /// Page2 also changes its layout depending on the wizard type, so both pages check for
        /// ContextProviderWizard.
        /// </summary>
        public string DescriptionLabel
        {
            get
            {
                if (theWizard is ContextProviderWizard)
                {
                    return "Welcome to the Telerik.OpenAccess IObjectContextProvider Wizard.";
                }
                else
                {
                    return "Welcome to the Telerik.OpenAccess Data Form Wizard.";
                }
            }
        }

        /// <summary>
        /// Always null here; Page2's Icon reads this property, so it returns null too.
        /// </summary>
        public Image Icon
        {
            get
            {
                return null;
            }
        }

        public EnvDTE.ProjectItem AddedProjectItem
        {
            get {
                return this.addedProjectItem;
            }
        }

        public EnvDTE.ProjectItem AddedProjectDesignerItem
        {
            get
            {
                return this.addedProjectDesignerItem;
            }
        }
        #endregion
    }
}
