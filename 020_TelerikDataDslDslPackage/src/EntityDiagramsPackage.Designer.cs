namespace Telerik.Data.Dsl.DslPackage {
    using System;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using Microsoft.VisualStudio.Modeling.Shell;
    using Microsoft.VisualStudio.Shell;
    
    /// <summary>
    /// VSPackage implements the basic serialization, menus, and property view integration.
    /// </summary>
    [EditorFactoryNotifyForProject("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", ".rlinq", typeof(EntityDiagramsEditorFactory))]
    [global::Microsoft.VisualStudio.Shell.ProvideMenuResource("1000.ctmenu", 62)]
    [VsTemplateRegistration("RlinqModelVSX.zip", "VisualBasic", "Rlinq")]
    [VsTemplateRegistration("FluentModelVSX.zip", "CSharp", "Fluent")]
    [global::Microsoft.VisualStudio.Shell.ProvideEditorLogicalView(typeof(EntityDiagramsEditorFactory), "{79E996B8-3A65-48AF-BBF8-D11F8B1C050C}", IsTrusted = true)]
    [global::Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(ModelSchemaExplorerToolWindow), MultiInstances = false, Style = global::Microsoft.VisualStudio.Shell.VsDockStyle.Tabbed, Orientation = global::Microsoft.VisualStudio.Shell.ToolWindowOrientation.Right, Window = "{EB482E51-9E28-4f2e-B400-C8F0CC4DCAA6}")]
    [global::Microsoft.VisualStudio.Shell.ProvideToolWindowVisibility(typeof(ModelSchemaExplorerToolWindow), "efd58ec6-5ccc-420d-a795-a73e650e37dc")]
    [global::Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(ModelMappingDetailsToolWindow), MultiInstances = false, Style = global::Microsoft.VisualStudio.Shell.VsDockStyle.Tabbed, Orientation = global::Microsoft.VisualStudio.Shell.ToolWindowOrientation.Right, Window = "{4A9B7E51-AA16-11D0-A8C5-00A0C921A4D2}")]
    [global::Microsoft.VisualStudio.Shell.ProvideToolWindowVisibility(typeof(ModelMappingDetailsToolWindow), "efd58ec6-5ccc-420d-a795-a73e650e37dc")]
    [global::Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(ModelObjectExplorerToolWindow), MultiInstances = false, Style = global::Microsoft.VisualStudio.Shell.VsDockStyle.Tabbed, Orientation = global::Microsoft.VisualStudio.Shell.ToolWindowOrientation.Right, Window = "{3648654B-7D00-4F73-A54C-15A22466B319}")]
    [global::Microsoft.VisualStudio.Shell.ProvideToolWindowVisibility(typeof(ModelObjectExplorerToolWindow), "efd58ec6-5ccc-420d-a795-a73e650e37dc")]
    [global::Microsoft.VisualStudio.Shell.InstalledProductRegistration("#108", "#109", "2015.1.225.1", IconResourceID = 202)]
    [ProvideCodeGenerator(typeof(MetaModelTemplatedCodeGenerator), "MetaModelCodeGenerator", "Generates code for .rlinq files", true, ProjectSystem = "{fae04ec1-301f-11d3-bf4b-00c04f79efbc}")]
    [ProvideCodeGenerator(typeof(MetaModelTemplatedCodeGenerator), "MetaModelCodeGenerator", "Generates code for .rlinq files", true, ProjectSystem = "{164b10b9-b200-11d0-8c61-00a0c91e29d5}")]
    [VsTemplateRegistration("FluentModelVSX.zip", "VisualBasic", "Fluent")]
    [EditorFactoryNotifyForProject("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", ".rlinq", typeof(EntityDiagramsEditorFactory))]
    [global::Microsoft.VisualStudio.Shell.ProvideLoadKey("Standard", "2.0.0.0", "Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage", "Telerik Corp.", 701)]
    [ProvideToolboxControl("Telerik.OpenAccess.Web", typeof(global::Telerik.OpenAccess.Web.OpenAccessLinqDataSource), false)]
    [VsTemplateRegistration("RlinqModelVSX.zip", "CSharp", "Rlinq")]
    [global::Microsoft.VisualStudio.TextTemplating.VSHost.ProvideDirectiveProcessor(typeof(global::Telerik.Data.Dsl.EntityDiagramsDirectiveProcessor), "EntityDiagramsDirectiveProcessor", "A directive processor that provides access to EntityDiagrams files")]
    [global::Microsoft.VisualStudio.Shell.ProvideAutoLoad("{f1536ef8-92ec-443c-9ed7-fdadf150da82}")]
    [global::Microsoft.VisualStudio.Shell.ProvideToolboxItems(1)]
    [global::System.Runtime.InteropServices.Guid("0d646c43-ced0-421b-8e65-b293e8bda85b")]
    internal sealed class EntityDiagramsPackage : global::Telerik.Data.Dsl.DslPackage.EntityDiagramsPackageBase, Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents, global::Telerik.VS.Data.Design.IDataPackage, IServiceProvider, Microsoft.VisualStudio.Shell.Interop.IVsInstalledProduct
    {
        /// <summary>
        /// VSPackage initialization of the <see cref="EntityDiagramsPackage">modeling package</see>.
        /// </summary>
        protected override void Initialize()
        {
            global::Telerik.Data.Dsl.ReadOnlyProvider.RegisterAllRestrictedElements<global::Telerik.Data.Dsl.EntityDiagramsDiagram>();
            global::System.String string2 = System.String.Empty; // workaround to suppress warning for no-runtime reference of string2 variable
			global::System.Type calendar = typeof(Microsoft.Windows.Controls.Calendar); //this forces .Net loading of WPFtookit
			global::System.String string3 = calendar.FullName; // workaround to suppress warning for no-runtime reference of string3 variable
			global::System.Type integerUpDown = typeof(Microsoft.Windows.Controls.IntegerUpDown); //this forces .Net loading of WPFtookit
			global::System.String string4 = integerUpDown.FullName; // workaround to suppress warning for no-runtime reference of string variable	
			global::System.Type numericUpDown = typeof(Telerik.Windows.Controls.RadNumericUpDown);
			string p4 = numericUpDown.Name;
			
			global::System.Type gridView = typeof(global::Telerik.Windows.Controls.RadGridView);
			string p5 = gridView.Name;
			global::System.Type openAccessCodeClass = typeof(Telerik.OpenAccess.CodeGeneration.CodeClass);
			string p6 = openAccessCodeClass.FullName;
			
			global::System.Type radComboBox = typeof(System.Windows.Controls.AutoCompleteBox); //this forces .Net loading of WPFtookit
			string p7 = radComboBox.Name; // workaround to suppress warning for no-runtime reference of string variable

            base.Initialize();
            global::Telerik.VS.Data.Design.PackageManager.Package = this;
            this.AddToolWindow(typeof(global::Telerik.Data.Dsl.DslPackage.ModelMappingDetailsToolWindow));

			this.AddToolWindow(typeof(global::Telerik.Data.Dsl.DslPackage.ModelSchemaExplorerToolWindow));
			this.AddToolWindow(typeof(global::Telerik.Data.Dsl.DslPackage.ModelObjectExplorerToolWindow));
			global::Telerik.VS.Data.Design.ServiceLocator.ServiceProvider = this;
			DslServiceLocator.ServiceProvider=this;
			ExtensibilityManager = new global::Telerik.OpenAccess.Extensibility.ExtensibilityManager(this);
			Telerik.OpenAccess.Common.UI.UIHelper.DisableControlsTrialMessage();
        }

		private global::Telerik.OpenAccess.Extensibility.IExtensibilityManager ExtensibilityManager { get; set; }

        #region IVsSelectionEvents

        int Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents.OnCmdUIContextChanged(uint dwCmdUICookie, int fActive) {
            viewMappingCmd.Visible = viewMappingCmd.Enabled = this.IsDocumentContextActive();
            return VSConstants.S_OK;
        }
        int Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents.OnElementValueChanged(uint elementid, object varValueOld, object varValueNew) {
            return VSConstants.S_OK;
        }
        int Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents.OnSelectionChanged(Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierOld, uint itemidOld, Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect pMISOld, Microsoft.VisualStudio.Shell.Interop.ISelectionContainer pSCOld, Microsoft.VisualStudio.Shell.Interop.IVsHierarchy pHierNew, uint itemidNew, Microsoft.VisualStudio.Shell.Interop.IVsMultiItemSelect pMISNew, Microsoft.VisualStudio.Shell.Interop.ISelectionContainer pSCNew){
            return VSConstants.S_OK;
        }
        #endregion


        private Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection selection;
        private uint documentFrameUIContextCookie;
        private uint monitorSelectionCookie;
        private OleMenuCommand viewMappingCmd;
        private OleMenuCommandService _menuService;
        #region CommandHandlers
        internal OleMenuCommand DefineCommandHandler(EventHandler handler, CommandID id){
            if (this.Zombied) {
                return null;
            }
            if(_menuService == null){
                    _menuService = (GetService(typeof(IMenuCommandService)) as OleMenuCommandService);
            }
            OleMenuCommand oleMenuCommand = null;
            if (_menuService != null)
            {
                oleMenuCommand = new OleMenuCommand(handler, id);
                _menuService.AddCommand(oleMenuCommand);
            }
            return oleMenuCommand;
        }
        internal bool IsDocumentContextActive() {
            if (selection != null) {
                int pfActive;
                selection.IsCmdUIContextActive(documentFrameUIContextCookie, out pfActive);
                return pfActive == 1;
            }
            return false;
        }
        #endregion

        private void ShowMappingDetailsWindow(object sender, EventArgs arguments) {

        }

        /// <summary>
        /// Clean up resources allocated by the DSL package.
        /// </summary>
        protected override void Dispose(bool disposing) {
            try {
                this.viewMappingCmd = null;
                if(_menuService != null){
                    _menuService.Dispose();
                    _menuService = null;
                }
                // Unregister from UI context changes
                if (this.monitorSelectionCookie != 0)
                {
                    this.GetService(typeof(Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection));
                    if (this.selection != null) {
                        this.selection.UnadviseSelectionEvents(this.monitorSelectionCookie);
                        this.documentFrameUIContextCookie = 0;
                        this.selection = null;
                    }
                    this.monitorSelectionCookie = 0;
                }
                global::Telerik.VS.Data.Design.PackageManager.Package = null;
            }
            finally {
                base.Dispose(disposing);
            }
        }

		internal ModelMappingDetailsToolWindow ModelMappingDetailsToolWindow
		{
			get
			{
				return this.GetToolWindow(typeof(ModelMappingDetailsToolWindow), true) as ModelMappingDetailsToolWindow;
			}
		}
		
		internal MappingDetailsViewContainer MappingDetailsEditor
		{
			get
			{
				ModelMappingDetailsToolWindow toolWindow = this.ModelMappingDetailsToolWindow;
				if (toolWindow != null)
				{
					return toolWindow.ContainerControl as MappingDetailsViewContainer;
				}
				return null;
			}
		}
		
		internal global::Microsoft.VisualStudio.Modeling.Shell.ModelExplorerTreeContainer ModelSchemaExplorer
		{
			get
			{
				ModelSchemaExplorerToolWindow toolWindow = this.ModelSchemaExplorerToolWindow;
				if (toolWindow != null)
				{
					return toolWindow.ContainerControl as Microsoft.VisualStudio.Modeling.Shell.ModelExplorerTreeContainer;
				}
				return null;
			}
		}

		internal ModelSchemaExplorerToolWindow ModelSchemaExplorerToolWindow
		{
			get
			{
				return this.GetToolWindow(typeof(ModelSchemaExplorerToolWindow), true) as ModelSchemaExplorerToolWindow;
			}
		}
		
		internal ModelObjectExplorerToolWindow ModelObjectExplorerToolWindow
		{
			get
			{
				return this.GetToolWindow(typeof(ModelObjectExplorerToolWindow), true) as ModelObjectExplorerToolWindow;
			}
		}

        #region IVsInstalledProduct Members
        public int IdBmpSplash(out uint pIdBmp)
        {
            pIdBmp = 202; 
            return VSConstants.S_OK;
        }

        public int IdIcoLogoForAboutbox(out uint pIdIco)
        {
            pIdIco = 202; 
            return VSConstants.S_OK;
        }

        public int OfficialName(out string pbstrName)
        {
            pbstrName = global::Telerik.Data.Dsl.DslPackage.VSPackage._108; 
            return VSConstants.S_OK;
        }

        public int ProductDetails(out string pbstrProductDetails)
        {
            pbstrProductDetails = global::Telerik.Data.Dsl.DslPackage.VSPackage._109; 
            return VSConstants.S_OK;
        }

        public int ProductID(out string pbstrPID)
        {
            pbstrPID = "2015.1.225.1";
            return VSConstants.S_OK;
        }
        #endregion

        #region IDataPackage Members

		public Telerik.Data.Dsl.IDslServiceLocator DslPackageServiceLocator
		{
			get {
				return DslServiceLocator.Instance; 
			}
		}

		#endregion
	}
}
