/*
 * Builds the first page of the data context wizards. WizardPage is a base user control that checks
 * the active project and gathers existing helper type names and persistent proxy types from
 * DesignTimeHelper; later it adds a form from item templates and fills in their placeholders.
 * Page2 derives from it and lets the user either pick an existing IObjectContext provider from a
 * combo box or name a new one, with a check box for a container provider. InitializeParam runs
 * from the control's Load event and does nothing until Initialize has stored the wizard.
 * PageLeaved writes the container choice into the wizard Context, where InitializeParam reads it
 * on a page's first load.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;

using System.Windows.Forms;
using System.ComponentModel;


using System.Runtime.InteropServices;

using VSLangProj;
using EnvDTE;


using InsideVSNet.WizardLibrary;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Design;
using Telerik.OpenAccess.Sdk.Addin.Wizards;


namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
	 /// <summary>
	 /// Base page for the wizard; theWizard stays null until Initialize runs, and most members here
	 /// use it without a null check, so Initialize must be called first.
	 /// </summary>
	 internal class WizardPage : System.Windows.Forms.UserControl, IWizardPage  
  {
    protected WizardBase theWizard;
    
    ProjectItem addedProjectItem;
    ProjectItem addedProjectDesignerItem;
    /// <summary>
    /// Null before InitializeParam and whenever no proxy types were found; VerifyNext, PerformWork1
    /// and FormParameter.InitLists all read null as "no classes".
    /// </summary>
    protected ArrayList existingPersistentClasses;
    /// <summary>
    /// Filled by InitializeParam with helper type names; names are appended, so the list keeps
    /// whatever it already held.
    /// </summary>
    protected List<string> existingHelperTypes;

    /// <summary>
    /// Status and error texts added by InitializeParam; the first failing check adds its message
    /// and stops.
    /// </summary>
    protected List<string> errorMessages;

    PageContext context;
    int index;

        public int WizardIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        internal PageContext Context
        {
            get { return context; }
            set { context = value; }
        }

    public ProjectItem AddedProjectItem
    {
      get
      {
        return addedProjectItem;
      }
    }

    public ProjectItem AddedProjectDesignerItem
    {
      get
      {
        return addedProjectDesignerItem;
      }
    }

        public ArrayList ExistingPersistentClasses
    {
      get
      {
        return existingPersistentClasses;
      }
    }

    /// <summary>
    /// Before InitializeParam creates the list this returns a single empty string, which Page2
    /// reads as "no helpers". After that, an empty list yields a zero-length array instead.
    /// </summary>
    public string[] ExistingHelperTypes
    {
      get
      {
          if (existingHelperTypes == null)
          {
              string[] noTypes = new string[1];
              noTypes[0] = "";
              return noTypes;
          }
          else
          {
              return existingHelperTypes.ToArray();
          }
      }
    }

    public WizardPage()
    {
      this.HelpRequested += new HelpEventHandler(this.Page_HelpRequested);
      this.Load += new EventHandler(Base_Load);
    }

        public virtual void InitializePageResources()
        {
        }

    public virtual void Page_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      theWizard.WizardLibrary_HelpRequested (sender, hlpevent);
    }

    public virtual void Base_Load(object sender, EventArgs e)
    {
      InitializeParam (theWizard);
    }

    public virtual void Initialize (WizardLibrary baseWizard)
    {
      theWizard = (WizardBase) baseWizard;
    }

    /// <summary>
    /// The checks run in order and the first failure ends the method: no wizard, then OpenAccess
    /// not enabled, then a context provider wizard. After those, web projects are refused and every
    /// other project gets the proxy type list.
    /// </summary>
    public virtual void InitializeParam(WizardBase baseWizard)
    {
        InitializePageResources();

      if (theWizard == null)
      {
        return;
      }

      bool projectEnabled = true;
      bool persClassesExist = true;

      VAProject project = theWizard.ActiveProject;

      if (errorMessages == null)
      {
          errorMessages = new List<string>();
      }
      if (existingHelperTypes == null)
      {
          existingHelperTypes = new List<string>();
      }
      if (!theWizard.IsOpenAccessEnabled)
      {
          errorMessages.Add(WizardMessages.ProjectNotEnabled);
          return;
      }

      if (theWizard is ContextProviderWizard)
      {
          errorMessages.Add(WizardMessages.GenerateContextProviderImplementation);
          return;
      }



      if ( project.IsWebProject() )
      {
        projectEnabled = false;
      }

      // Get already existing helper types.
      try
      {
        // If fetching the names throws, the error is swallowed and the list stays as it was before
        // the call.
        existingHelperTypes.AddRange(DesignTimeHelper.GetHelperTypeNames ());
        existingHelperTypes.ToArray();
        
      } catch (Exception exc) {   }

      if ( projectEnabled == false)
      {
        errorMessages.Add("The project type is not supported by this wizard.");
      }
      else
      {

        try
        {
            // Get the collection with existing persistent classes.
            this.existingPersistentClasses = new ArrayList (DesignTimeHelper.GetProxyTypes());
            // An empty proxy list is stored as null, which is the state that VerifyNext and
            // PerformWork1 check for.
            if (existingPersistentClasses == null || existingPersistentClasses.Count == 0)
            {
                existingPersistentClasses = null;
                persClassesExist = false;
            }
        }
        catch (System.Exception exc)
        {
            persClassesExist = false;
        }

        if ( persClassesExist == false)
        {
            errorMessages.Add("The project has no persistent class or is not compiled. Please compile it first to reflect the recent changes.");
        }
      }

      // The welcome text is added only when proxy types were actually found.
      if (persClassesExist && existingPersistentClasses != null)
      {
        errorMessages.Add("This wizard will help you to generate a complete data entry form for your persistent classes.");
      }
    }

    public virtual void PageEntered()
    {
      // Do nothing
    }

    public virtual void PageLeaved()
    {
      // Do nothing
    }

    /// <summary>
    /// Next is refused when OpenAccess is off, allowed for a context provider wizard, and otherwise
    /// allowed only when proxy types exist.
    /// </summary>
    public virtual bool VerifyNext()
    {
        if (!theWizard.IsOpenAccessEnabled)
        {
            return false;
        }

        if (theWizard is ContextProviderWizard)
        {
            return true;
        }

        return existingPersistentClasses != null;
    }

    /// <summary>
    /// Disables the wizard and captures the mouse before PerformWork2 runs; PerformWork2 restores
    /// both when it fails.
    /// </summary>
    public virtual void PerformWork1(WizardLibrary baseWizard)
    {
        if (theWizard is ContextProviderWizard)
        {
            return;
        }

        if (existingPersistentClasses == null)
            throw new System.Exception("Project has no compiled persistent class.");

        theWizard.Enabled = false;
        theWizard.Capture = true;
    }

    /// <summary>
    /// Adds the newWinFormDataGridView template as a new item, then nests a .resx file and a
    /// .Designer file under it, naming each by swapping the item extension in newItemName. For
    /// example, "Orders.cs" with extension ".cs" gives "Orders.resx" and "Orders.Designer.cs", and
    /// the class name becomes "Orders".
    /// </summary>
    public virtual void PerformWork2(WizardLibrary baseWizard)
    {
        if (theWizard is ContextProviderWizard)
        {
            return;
        }
        string template = "newWinFormDataGridView";
        Wizard wizard = (Wizard)this.theWizard;

        try
    {
      VAProject project = theWizard.ActiveProject;

      ProjectEnabler pEnabler = new ProjectEnabler (baseWizard.application);
      string itemFileExtension = project.GetProjectItemExtension () ;
      string templateDir = ProjectEnabler.GetTemplatesDir() ;

      ProjectItems items =  baseWizard.projectItems ;

      this.addedProjectItem = items.AddFromTemplate (templateDir + template + itemFileExtension,
                                             baseWizard.newItemName) ;
      items = this.addedProjectItem.ProjectItems;
      string newItemDesignerName = baseWizard.newItemName.Replace (itemFileExtension, ".resx");
      items.AddFromTemplate (templateDir + template + ".resx",
                             newItemDesignerName) ;
      
      // The Designer file is optional. If adding it fails, this stays null and only the main item
      // gets its placeholders replaced.
      addedProjectDesignerItem = null;
      try
      {
      
      string newItemName = baseWizard.newItemName.Replace (itemFileExtension, ".Designer" + itemFileExtension);
      ProjectItem newProjectItem = items.AddFromTemplate (templateDir + template + ".Designer" + itemFileExtension ,
                                                              newItemName) ;
      if ( newProjectItem.ProjectItems.Count > 0 )
      {
        // EnvDTE collections are 1-based, so this deletes the first item that the template nested
        // under the Designer file.
        newProjectItem.ProjectItems.Item(1).Delete();
        }
      this.addedProjectDesignerItem = newProjectItem;

      }
      catch (Exception exc)
      {
      }

        
         // Replace Placeholders
         string defNameSpace = project.GetDefaultNamespace() ;
            string className = baseWizard.newItemName.Replace (itemFileExtension, "");


            ProjectItem projectItem = this.addedProjectItem;

            string comments = GetComments(projectItem);

            if ( this.addedProjectDesignerItem != null)
            {
                ReplacePlaceHolder (className, itemFileExtension, defNameSpace, this.addedProjectDesignerItem, comments);
            }

        ReplacePlaceHolder (className, itemFileExtension, defNameSpace, projectItem, comments);
    }
    catch(System.Runtime.InteropServices.COMException comexc)
    {
      // Both failure paths undo PerformWork1's disable and capture. If the message, read one level
      // into InnerException, contains "cancelled", it goes to the IDE status bar; the original
      // exception is then rethrown.
      wizard.Enabled = true;
      wizard.Capture = false;

      Exception exc = comexc;
      if ( exc.InnerException != null ) exc = exc.InnerException;
      if ( exc.Message.IndexOf ("cancelled") >= 0 )
      {
        ProjectEnabler.GetDTE().StatusBar.Text = exc.Message;
      }

      throw;
    }
    catch (Exception exc)
    {
        wizard.Enabled = true;
        wizard.Capture = false;

        Exception exc1 = exc;
        if ( exc1.InnerException != null ) exc1 = exc1.InnerException;
        if ( exc1.Message.IndexOf ("cancelled") >= 0 )
        {
            ProjectEnabler.GetDTE().StatusBar.Text = exc1.Message;
        }

        throw;
    }

        
    }

    public virtual void ShowHelp()
    {
    }

    virtual public System.Drawing.Image Icon
    {
      get
      {
        return null;
      }
    }

    virtual public string HeadingLabel
    {
      get
      {
        return "Welcome";
      }
    }
    
    virtual public string DescriptionLabel
    {
      get
      {
        if (theWizard is ContextProviderWizard)
        {
            return "Welcome to the Telerik.OpenAccess IObjectContextProvider Wizard.";
        }
        return "Welcome to the Telerik.OpenAccess Data Context Wizard.";
      }
    }
        
  
    /// <summary>
    /// Returns the line comment token for the project language: an apostrophe for VB and // for
    /// anything else. It fills the %Comments% placeholder.
    /// </summary>
    private string GetComments(ProjectItem projectItem)
    {
      bool isResourceItem = false;
      string comments = null;
      if (isResourceItem)
      {
        comments = "";
      }
      else
      {
        if ( this.theWizard.ActiveProject.IsVB() )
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
    /// Opens the item with the view kind given by that GUID and replaces six %Name% tokens in its
    /// text document. The search is case-sensitive, starts from the beginning and includes hidden
    /// text. The window is then closed and its changes saved. A null item is skipped.
    /// </summary>
    static private void ReplacePlaceHolder(string className, string file_ext, string defNameSpace,
                                                                                  ProjectItem projectItem, string comments)
    {
      if ( projectItem != null)
      {
          TextRanges tr = null ;
          System.Int32 varMatchCase = (System.Int32) (vsFindOptions.vsFindOptionsMatchCase |
                                                                              vsFindOptions.vsFindOptionsFromStart |
                                                                              vsFindOptions.vsFindOptionsMatchInHiddenText |
                                                                              vsFindOptions.vsFindOptionsKeepModifiedDocumentsOpen);

        Window window = projectItem.Open("{7651A703-06E5-11D1-8EBD-00A0C90F26EA}") ;
        TextDocument projectTextDocument = (TextDocument) (projectItem.Document.Object("TextDocument")) ;
        


        // Get the name of the company
				OpenAccessAddin80 addin = OpenAccessAddin80.TheAddin;
        string companyName = addin.GetCompanyName();
        projectTextDocument.ReplacePattern("%CompanyName%", companyName,
                                       varMatchCase, ref tr);

        // Get the name of the product
        string productName = addin.GetProductName();
        projectTextDocument.ReplacePattern("%ProductName%", productName,
                                       varMatchCase, ref tr);

        // Get the namespace of the product
        string productNamespace = addin.GetProductNamespace();
        projectTextDocument.ReplacePattern("%ProductNamespace%", productNamespace,
                                       varMatchCase, ref tr);

        projectTextDocument.ReplacePattern("%DefaultNamespace%", defNameSpace,
                                       varMatchCase, ref tr);

        projectTextDocument.ReplacePattern ("%ClassName%", className,
                                      varMatchCase, ref tr);

        projectTextDocument.ReplacePattern ("%Comments%", comments,
                                      varMatchCase, ref tr);

        window.Close(vsSaveChanges.vsSaveChangesYes);
      }
    }
  }



	  /// <summary>
	  /// The page where the user picks or names the IObjectContext provider; CreateNewHelper,
	  /// HelperTypeName and IsContainerHelperType expose the result.
	  /// </summary>
	  [System.Runtime.InteropServices.ComVisible(false)]
	  internal class Page2 : WizardPage  
  {
    private System.Windows.Forms.ComboBox comboBoxHelperTypes;
    private System.Windows.Forms.RadioButton radioButtonCreate;
    private System.Windows.Forms.RadioButton radioButtonUse;
    private System.Windows.Forms.Label labelWhichObjectContextprovider;
    
    private bool isContextProviderWizard;
    /// <summary>
    /// Set when the wizard targets a web service or the Context says services are used; it keeps
    /// the container check box disabled through every ActivateControls call.
    /// </summary>
    private bool usesWebServices;

    /// <summary>
    /// Created on the first InitializeParam only. Its being null marks a first load, so the control
    /// setup below runs once per page instance.
    /// </summary>
    FormParameter param;
    private System.Windows.Forms.TextBox textBoxCreateNew;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.ComponentModel.IContainer components;

    public Page2 ()
    {
      // Required for Windows.Forms Class Composition Designer support
      InitializeComponent();

      this.isContextProviderWizard = false;
    }

    protected override void Dispose( bool disposing )
    {
      // Dispose controls and its children. If parent is disposed (eg. main form) all children controls are disposed
      if( disposing )
      {
        if ( components != null )
          components.Dispose();
      }
      base.Dispose(disposing);
    }


        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode fï¿½r die Designerunterstï¿½tzung - ï¿½ndern Sie
        /// den Inhalt der Methode nicht mit dem Code-Editor.
        /// </summary>
        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          this.comboBoxHelperTypes = new System.Windows.Forms.ComboBox();
          this.textBoxCreateNew = new System.Windows.Forms.TextBox();
          this.radioButtonCreate = new System.Windows.Forms.RadioButton();
          this.radioButtonUse = new System.Windows.Forms.RadioButton();
          this.labelWhichObjectContextprovider = new System.Windows.Forms.Label();
          this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
          this.checkBoxUseContainer = new System.Windows.Forms.CheckBox();
          this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
          ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
					this.SuspendLayout();
					// 
					// comboBoxHelperTypes
					// 
					this.comboBoxHelperTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
					this.errorProvider1.SetIconAlignment(this.comboBoxHelperTypes, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
					this.comboBoxHelperTypes.ItemHeight = 13;
					this.comboBoxHelperTypes.Location = new System.Drawing.Point(48, 192);
					this.comboBoxHelperTypes.Name = "comboBoxHelperTypes";
					this.comboBoxHelperTypes.Size = new System.Drawing.Size(424, 21);
					this.comboBoxHelperTypes.TabIndex = 23;
					this.toolTip1.SetToolTip(this.comboBoxHelperTypes, "A generated class that provides an IObjectContext."); 
					this.comboBoxHelperTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxHelperTypes_SelectedIndexChanged);
					// 
					// textBoxCreateNew
					// 
					this.textBoxCreateNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
					this.errorProvider1.SetIconAlignment(this.textBoxCreateNew, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
					this.textBoxCreateNew.Location = new System.Drawing.Point(48, 96);
					this.textBoxCreateNew.Name = "textBoxCreateNew";
					this.textBoxCreateNew.Size = new System.Drawing.Size(424, 20);
					this.textBoxCreateNew.TabIndex = 24;
					this.toolTip1.SetToolTip(this.textBoxCreateNew, "Enter a name for the ObjectContext provider (without a namespace):");
					this.textBoxCreateNew.TextChanged += new System.EventHandler(this.textBoxCreate_TextChanged);
					this.textBoxCreateNew.Validated += new System.EventHandler(this.textBoxCreateNew_Validated);
					this.textBoxCreateNew.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxCreateNew_KeyDown);
					this.textBoxCreateNew.Leave += new System.EventHandler(this.textBoxCreateNew_Leave);
					this.textBoxCreateNew.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxCreateNew_KeyPress);
					// 
					// radioButtonCreate
					// 
					this.radioButtonCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
					this.radioButtonCreate.Location = new System.Drawing.Point(32, 64);
					this.radioButtonCreate.Name = "radioButtonCreate";
					this.radioButtonCreate.Size = new System.Drawing.Size(144, 24);
					this.radioButtonCreate.TabIndex = 27;
					this.radioButtonCreate.Text = "Create a new";
					this.toolTip1.SetToolTip(this.radioButtonCreate, "Create a new IObjectContext Provider");
					this.radioButtonCreate.CheckedChanged += new System.EventHandler(this.radioButtonCreate_CheckedChanged);
					// 
					// radioButtonUse
					// 
					this.radioButtonUse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
					this.radioButtonUse.Checked = true;
					this.radioButtonUse.Location = new System.Drawing.Point(32, 160);
					this.radioButtonUse.Name = "radioButtonUse";
					this.radioButtonUse.Size = new System.Drawing.Size(128, 24);
					this.radioButtonUse.TabIndex = 28;
					this.radioButtonUse.TabStop = true;
					this.radioButtonUse.Text = "Select an existing";
					this.toolTip1.SetToolTip(this.radioButtonUse, "Select an existing IObjectContext Provider");
					this.radioButtonUse.CheckedChanged += new System.EventHandler(this.radioButtonUse_CheckedChanged);
					// 
					// labelWhichObjectContextprovider
					// 
					this.labelWhichObjectContextprovider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
					this.labelWhichObjectContextprovider.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
					this.labelWhichObjectContextprovider.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(32)), ((System.Byte)(5)));
					this.labelWhichObjectContextprovider.Location = new System.Drawing.Point(32, 32);
					this.labelWhichObjectContextprovider.Name = "labelWhichObjectContextprovider";
					this.labelWhichObjectContextprovider.Size = new System.Drawing.Size(440, 23);
					this.labelWhichObjectContextprovider.TabIndex = 29;
					this.labelWhichObjectContextprovider.Text = "Which ObjectContextProvider do you want to use ?";
					// 
					// checkBoxUseContainer
					// 
					this.checkBoxUseContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
					this.checkBoxUseContainer.Location = new System.Drawing.Point(240, 64);
					this.checkBoxUseContainer.Name = "checkBoxUseContainer";
					this.checkBoxUseContainer.Size = new System.Drawing.Size(232, 24);
					this.checkBoxUseContainer.TabIndex = 30;
					this.checkBoxUseContainer.Text = "Create an ObjectContainerProvider";
					this.toolTip1.SetToolTip(this.checkBoxUseContainer, "Check if you work disconnected using an ObjectContainer."); 
					// 
					// errorProvider1
					// 
					this.errorProvider1.ContainerControl = this;
					// 
					// Page2
					// 
					this.BackColor = System.Drawing.Color.Transparent;
					this.Controls.Add(this.checkBoxUseContainer);
					this.Controls.Add(this.labelWhichObjectContextprovider);
					this.Controls.Add(this.radioButtonUse);
					this.Controls.Add(this.radioButtonCreate);
					this.Controls.Add(this.textBoxCreateNew);
					this.Controls.Add(this.comboBoxHelperTypes);
					this.Name = "Page2";
					this.Size = new System.Drawing.Size(496, 256);
					((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
					this.ResumeLayout(false);
					this.PerformLayout();
				}
				#endregion

				/// <summary>
				/// For a context provider wizard the page shrinks to the name box and the container
				/// check box. Create mode is forced on, the selection controls are hidden, and the
				/// label and check box move up.
				/// </summary>
				public override void Initialize (WizardLibrary baseWizard)
				{
					base.Initialize (baseWizard);
					if (theWizard is ContextProviderWizard)
					{
						this.isContextProviderWizard = true;
						this.radioButtonCreate.Checked = true;
						this.radioButtonCreate.Visible = false;
						this.radioButtonUse.Visible = false;
						this.comboBoxHelperTypes.Visible = false;
						this.labelWhichObjectContextprovider.Text = "Enter a name for the new ObjectContext provider :";
						this.labelWhichObjectContextprovider.Location = new System.Drawing.Point (48, 64);
						this.checkBoxUseContainer.Location = new System.Drawing.Point(48, 128);
					}
				}

				public override void InitializeParam(WizardBase baseWizard)
				{
					base.InitializeParam(baseWizard);
					if (theWizard == null)
					{
						return;
					}

					// The wizard stays disabled while the controls are filled and is re-enabled at
					// the end; exceptions inside the setup are swallowed, so that end is still
					// reached.
					baseWizard.Enabled = false;
					baseWizard.Capture = true;

					// Transfer user entered values to dialog form
					bool formLoaded = false;
					if (param == null)
					{
						formLoaded = true;
						param = new FormParameter();
					}

					if ( formLoaded)
					{
						try
						{
							VAProject project = theWizard.ActiveProject;

							// "UseContainer" and "UsesWebServices" are only in the context when
							// the project has web services; a missing one counts as false.
							this.checkBoxUseContainer.Checked = (bool)(theWizard.Context["UseContainer"] ?? false);
							if (theWizard.IsWebService || (bool)(theWizard.Context["UsesWebServices"] ?? false))
							{
								this.usesWebServices = true;
								this.checkBoxUseContainer.Enabled = false;
							}

							// A project that is not enabled cannot get a new provider, so create
							// mode is switched off and locked.
							if ( project.IsEnabled() == false)
							{
								this.textBoxCreateNew.Enabled = false;
								this.radioButtonCreate.Checked = false;
								this.radioButtonCreate.Enabled = false;

							}

							string [] helperNames = null;
							helperNames = this.ExistingHelperTypes;

							// An empty helper list becomes one empty name so that SelectedIndex 0
							// below is always valid.
							if (helperNames == null || helperNames.Length == 0)
							{
								string [] noTypes = new string[1];
								noTypes[0] = "";
								helperNames = noTypes;
							}
							comboBoxHelperTypes.DataSource = helperNames;
							comboBoxHelperTypes.SelectedIndex = 0;

							// An empty first name is the "no helpers" marker from above, so the
							// page switches to create mode.
							if (helperNames[0].CompareTo("") == 0)
							{
								// No helper exist, enable create
								radioButtonCreate.Checked = true;
								comboBoxHelperTypes.Enabled = false;
							}
							else if (helperNames.Length > 1)
							{
								// Try to determine a helper for this
								// project by comparing the assembly
								// name.
								string defNamespace = project.GetDefaultNamespace() ;
								// Selects the first helper whose name starts with the default
								// namespace plus a dot. For example, namespace "Shop" picks
								// "Shop.Data.Provider" but not "ShopX.Provider". With no match,
								// index 0 stays selected.
								string classPrefix = defNamespace + ".";

								int index = 0;
								foreach (string currentName in helperNames)
								{
									if (currentName.IndexOf(classPrefix) == 0)
									{
										comboBoxHelperTypes.SelectedIndex = index;
										break;
									}
									index++;
								}
							}

						} catch (Exception exc) {  }
					}

					// Activate/deactivate controls
					ActivateControls();
					// Test input fields.
					this.textBoxCreateNew_Validated(null, null);

					baseWizard.Capture = false;
					baseWizard.Enabled = true;
				}

				/// <summary>
				/// Derives enabled states from the radio buttons; the container check box also
				/// needs usesWebServices to be false.
				/// </summary>
				private void ActivateControls()
				{
					this.checkBoxUseContainer.Enabled = this.radioButtonCreate.Checked && !this.usesWebServices;
					this.textBoxCreateNew.Enabled = this.radioButtonCreate.Checked;
					this.comboBoxHelperTypes.Enabled = this.radioButtonUse.Checked;
				}


				public override void PageLeaved()
				{
				  // Saved so that InitializeParam can restore the check box on a page's first
				  // load.
				  theWizard.Context["UseContainer"] = this.checkBoxUseContainer.Checked;
				}

				/// <summary>
				/// Refreshes the error icon, then blocks Next only in create mode with an empty
				/// name. Unlike the base override, it checks neither OpenAccess nor proxy types.
				/// </summary>
				public override bool VerifyNext()
				{
					this.textBoxCreateNew_Validated(null, null);
					if ( this.radioButtonCreate.Checked && this.textBoxCreateNew.Text.CompareTo("") == 0 )
					{
						return false;
					}
					return true;
				}

				/// <summary>
				/// Called with null arguments from several places to re-sync the icon; an empty
				/// error string clears it.
				/// </summary>
				private void textBoxCreateNew_Validated(object sender, System.EventArgs e)
				{
					if ( this.radioButtonCreate.Checked && this.textBoxCreateNew.Text.CompareTo("") == 0 )
					{
						this.errorProvider1.SetError(this.textBoxCreateNew,
							"An IObjectContext Provider name is required.");
					}
					else
					{
						this.errorProvider1.SetError(this.textBoxCreateNew, "");
					}
				}

				/// <summary>
				/// In create mode, finds a free item name by appending a growing counter. If
				/// Provider.cs already exists it tries Provider1.cs, then Provider2.cs, rescanning
				/// the top-level project items after each hit. When a number was needed, the text
				/// box gets the new name, which HelperTypeName then returns. The base is not
				/// called, so the wizard is not disabled here.
				/// </summary>
				public override void PerformWork1 (WizardLibrary baseWizard)
				{
					if (CreateNewHelper)
					{
						VAProject project = theWizard.ActiveProject;
						try
						{
							string itemFileExtension = project.GetProjectItemExtension () ;

							int  cnt = 0;
							string baseName = HelperTypeName;
							string persistenceManagerItemName = baseName;
							bool test = true;
							while ( test )
							{
								test = false;
								string itemName = persistenceManagerItemName  + itemFileExtension ;
								foreach ( object varItem in project.DteProject.ProjectItems )
								{
									ProjectItem item = (ProjectItem) varItem ;
									if ( item.Name.Equals (itemName) )
									{
										cnt++;
										persistenceManagerItemName = HelperTypeName  + cnt;
										test = true;
										break;
									}
								}
							}

							if ( cnt > 0 )
							{
								this.textBoxCreateNew.Text = persistenceManagerItemName;
							}
						}
						catch (Exception exc)
						{

						}
					}
				}

				/// <summary>
				/// Only the context provider wizard does work in this step, by handing off to
				/// RunWork; the base template work is not called from here.
				/// </summary>
				public override void PerformWork2 (WizardLibrary baseWizard)
				{
					if (this.isContextProviderWizard)
					{
						this.theWizard.RunWork();
						return;
					}
				}


				public bool CreateNewHelper
				{
					get
					{
						return (this.radioButtonCreate.Checked);
					}
				}

				/// <summary>
				/// True when an existing helper is chosen, or when creating one with the container
				/// box checked; create mode with the box unchecked is the only false case.
				/// </summary>
				public bool IsContainerHelperType
				{
					get
					{
						return !this.CreateNewHelper || this.checkBoxUseContainer.Checked;
					}
				}

				/// <summary>
				/// In select mode, returns the entry at SelectedIndex from the string array that
				/// InitializeParam set as DataSource. Before that the DataSource is null and this
				/// returns an empty string.
				/// </summary>
				public string HelperTypeName
				{
					get
					{
						if (CreateNewHelper)
						{
							return this.textBoxCreateNew.Text;
						}
						else
						{
							string[] sources = (string[]) comboBoxHelperTypes.DataSource;
							if (sources != null)
								return sources [this.comboBoxHelperTypes.SelectedIndex];
							else
								return string.Empty;
						}
					}
				}

				private void comboBoxHelperTypes_SelectedIndexChanged(object sender, System.EventArgs e)
				{
				}


				private void textBoxCreate_TextChanged(object sender, System.EventArgs e)
				{
					// Typing switches to create mode. Clearing the text in textBoxCreateNew_Leave
					// also lands here.
					this.radioButtonCreate.Checked = true;
				}


				private void Page2_Load(object sender, EventArgs e)
				{
					InitializeParam (theWizard);
				}

				private void radioButtonCreate_CheckedChanged(object sender, System.EventArgs e)
				{
					this.ActivateControls();
					textBoxCreateNew_Validated(null, null);
				}

				private void radioButtonUse_CheckedChanged(object sender, System.EventArgs e)
				{
					this.ActivateControls();
					textBoxCreateNew_Validated(null, null);
				}

				//If the no-numeric key is pressed then don't display it in the textBox
				bool nonNumPressed = false;
				/// <summary>
				/// Decides for the KeyPress that follows whether to swallow the key. Back and the
				/// minus key always pass; any other key passes only if the text plus that key's
				/// character still matches a letter followed by letters, digits or underscores. The
				/// character comes from the key code, so with text "Ord" the A key gives 65, 'A',
				/// and "OrdA" passes. A space gives "Ord ", which fails, and a digit typed into an
				/// empty box also fails.
				/// </summary>
				private void textBoxCreateNew_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
				{
					nonNumPressed = true;
					string inputstr = textBoxCreateNew.Text;
					char enteredChar = (char)e.KeyValue;

					if(e.KeyCode == System.Windows.Forms.Keys.Back || e.KeyValue == (int)System.Windows.Forms.Keys.OemMinus)
					{
						nonNumPressed = false;
					}

					if (System.Text.RegularExpressions.Regex.IsMatch(inputstr + enteredChar.ToString(), @"^[a-zA-Z]+[A-Za-z0-9_]*$"))
					{
						nonNumPressed = false;
					}
				}


				/// <summary>
				/// Compares the name case-insensitively with the keyword list for C# or VB. On a
				/// match it warns, clears the box and puts the focus back, so a name equal to a
				/// listed keyword such as "class" is rejected.
				/// </summary>
				private void textBoxCreateNew_Leave(object sender, System.EventArgs e)
				{
					VAProject project = theWizard.ActiveProject;
					ArrayList keywordarrlst = null;

					if (project.IsCSharp())
					{
						keywordarrlst = Statics.GetKeyWordArrayListForCSharp();
					}
					else if (project.IsVB())
					{
						keywordarrlst = Statics.GetKeyWordArrayListForVB();
					}
					foreach (string keyword in keywordarrlst)
					{
						if (keyword.ToLower().Equals(textBoxCreateNew.Text.ToLower()))
						{
							System.Windows.Forms.MessageBox.Show("ObjectContextProvider name "
								+(char)34 + textBoxCreateNew.Text + (char)34
								+" is a Keyword. Please add ObjectContextProvider with differnt name.", " Keyword Not Allowed");
							textBoxCreateNew.Text = "";
							textBoxCreateNew.Focus();
						}
					}
				}



      private void textBoxCreateNew_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
      {
			// Marking the event handled keeps the character out of the box.
			if(nonNumPressed)
			{
				e.Handled = true;
			}
      }

    public override string HeadingLabel
    {
      get
      {
        return "Specify the IObjectContext Provider";
      }
    }
    
    override public string DescriptionLabel
    {
      get
      {
        return "The IObjectContext Provider specifies the database and manages the objects in a transactional context.";
      }
    }

				/// <summary>
				/// The container provider option; its state goes to and from the wizard Context
				/// under "UseContainer".
				/// </summary>
				private System.Windows.Forms.CheckBox checkBoxUseContainer;
	}
}
