/*
 * Hosts the .rlinq entity diagram designer package inside Visual Studio: the attributes register
 * its editor, tool windows, code generators, templates and product details, and Initialize wires
 * the package into static locators after the base class has set up the editor factory, toolbox and
 * command set. Selection state links three members. Dispose unadvises selection events using
 * monitorSelectionCookie. IsDocumentContextActive reads the selection service through
 * documentFrameUIContextCookie. OnCmdUIContextChanged uses that result to show or hide
 * viewMappingCmd. DefineCommandHandler lazily caches the menu command service that Dispose later
 * releases.
 */
#pragma warning disable 1591

namespace Telerik.Data.Dsl.DslPackage
{
    using System;
    using System.ComponentModel.Design;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Telerik.VS.Data.Design;

	// These registration attributes are read when the package is registered, not at run time. The
	// ProductID string and the resource numbers 202, #108 and #109 given here must stay in step
	// with the IVsInstalledProduct members below.
	[global::Telerik.Data.Dsl.DslPackage.ProvideToolboxControl("Telerik.OpenAccess.Web", typeof(global::Telerik.OpenAccess.Web.OpenAccessLinqDataSource), false)]
	[global::Microsoft.VisualStudio.Shell.ProvideMenuResource("1000.ctmenu", 61)]
	[global::Microsoft.VisualStudio.Shell.ProvideToolboxItems(1)]
	[global::Microsoft.VisualStudio.Shell.ProvideToolWindowVisibility(typeof(global::Telerik.Data.Dsl.DslPackage.ModelObjectExplorerToolWindow), "efd58ec6-5ccc-420d-a795-a73e650e37dc")]
	[global::Microsoft.VisualStudio.Shell.InstalledProductRegistration("#108", "#109", "2015.1.225.1", IconResourceID=202)]
	[global::Telerik.Data.Dsl.DslPackage.ProvideCodeGenerator(typeof(global::Telerik.Data.Dsl.DslPackage.MetaModelTemplatedCodeGenerator), "MetaModelCodeGenerator", "Generates code for .rlinq files", true, ProjectSystem="{fae04ec1-301f-11d3-bf4b-00c04f79efbc}")]
	[global::Telerik.Data.Dsl.DslPackage.ProvideCodeGenerator(typeof(global::Telerik.Data.Dsl.DslPackage.MetaModelTemplatedCodeGenerator), "MetaModelCodeGenerator", "Generates code for .rlinq files", true, ProjectSystem="{164b10b9-b200-11d0-8c61-00a0c91e29d5}")]
	[global::Microsoft.VisualStudio.Shell.ProvideEditorLogicalView(typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory), "{79E996B8-3A65-48AF-BBF8-D11F8B1C050C}", IsTrusted=true)]
	[global::Microsoft.VisualStudio.TextTemplating.VSHost.ProvideDirectiveProcessorAttribute(typeof(global::Telerik.Data.Dsl.EntityDiagramsDirectiveProcessor), "EntityDiagramsDirectiveProcessor", "A directive processor that provides access to EntityDiagrams files")]
	[global::Microsoft.VisualStudio.Shell.ProvideAutoLoad("{f1536ef8-92ec-443c-9ed7-fdadf150da82}")]
	[global::Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(global::Telerik.Data.Dsl.DslPackage.ModelSchemaExplorerToolWindow), MultiInstances=false, Style=global::Microsoft.VisualStudio.Shell.VsDockStyle.Tabbed, Window="{EB482E51-9E28-4f2e-B400-C8F0CC4DCAA6}", Orientation=global::Microsoft.VisualStudio.Shell.ToolWindowOrientation.Right)]
	[global::Microsoft.VisualStudio.Shell.ProvideToolWindowVisibility(typeof(global::Telerik.Data.Dsl.DslPackage.ModelSchemaExplorerToolWindow), "efd58ec6-5ccc-420d-a795-a73e650e37dc")]
	[global::Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(global::Telerik.Data.Dsl.DslPackage.ModelMappingDetailsToolWindow), MultiInstances=false, Style=global::Microsoft.VisualStudio.Shell.VsDockStyle.Tabbed, Window="{4A9B7E51-AA16-11D0-A8C5-00A0C921A4D2}", Orientation=global::Microsoft.VisualStudio.Shell.ToolWindowOrientation.Right)]
	[global::Microsoft.VisualStudio.Shell.ProvideToolWindowVisibility(typeof(global::Telerik.Data.Dsl.DslPackage.ModelMappingDetailsToolWindow), "efd58ec6-5ccc-420d-a795-a73e650e37dc")]
	[global::Microsoft.VisualStudio.Shell.ProvideToolWindow(typeof(global::Telerik.Data.Dsl.DslPackage.ModelObjectExplorerToolWindow), MultiInstances=false, Style=global::Microsoft.VisualStudio.Shell.VsDockStyle.Tabbed, Window="{3648654B-7D00-4F73-A54C-15A22466B319}", Orientation=global::Microsoft.VisualStudio.Shell.ToolWindowOrientation.Right)]
	[global::Microsoft.VisualStudio.Shell.ProvideEditorFactory(typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory), 103, TrustLevel=global::Microsoft.VisualStudio.Shell.Interop.__VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted, CommonPhysicalViewAttributes=2)]
	[global::Microsoft.VisualStudio.Shell.ProvideLoadKey("Standard", "2.0.0.0", "Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage", "Telerik Corp.", 701)]
	[global::System.Runtime.InteropServices.Guid("0d646c43-ced0-421b-8e65-b293e8bda85b")]
	[global::Telerik.Data.Dsl.DslPackage.VsTemplateRegistration("RlinqModelVSX.zip", "CSharp", "Rlinq")]
	[global::Telerik.Data.Dsl.DslPackage.VsTemplateRegistration("RlinqModelVSX.zip", "VisualBasic", "Rlinq")]
	[global::Telerik.Data.Dsl.DslPackage.VsTemplateRegistration("FluentModelVSX.zip", "CSharp", "Fluent")]
	[global::Telerik.Data.Dsl.DslPackage.VsTemplateRegistration("FluentModelVSX.zip", "VisualBasic", "Fluent")]
	[global::Telerik.Data.Dsl.DslPackage.EditorFactoryNotifyForProject("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", ".rlinq", typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory))]
	[global::Telerik.Data.Dsl.DslPackage.EditorFactoryNotifyForProject("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", ".rlinq", typeof(global::Telerik.Data.Dsl.DslPackage.EntityDiagramsEditorFactory))]
	internal sealed class EntityDiagramsPackage : global::Telerik.Data.Dsl.DslPackage.EntityDiagramsPackageBase, global::Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents, global::Telerik.VS.Data.Design.IDataPackage, global::System.IServiceProvider, global::Microsoft.VisualStudio.Shell.Interop.IVsInstalledProduct
	{
		
        // Selection monitor service. While it is null, IsDocumentContextActive returns false,
        // which hides and disables the mapping command.
        private global::Microsoft.VisualStudio.Shell.Interop.IVsMonitorSelection selection;

        // Identifies the UI context queried in IsDocumentContextActive. It starts at uint.MinValue
        // (zero), the same value as VSConstants.VSCOOKIE_NIL, and Dispose sets it back to that
        // value.
        private uint documentFrameUIContextCookie = uint.MinValue;

        // Cookie for the selection-events subscription. Dispose unadvises only when this differs
        // from VSCOOKIE_NIL, so at its initial zero nothing is unadvised.
        private uint monitorSelectionCookie = uint.MinValue;

        // Mapping command whose Visible and Enabled flags follow the document UI context in
        // OnCmdUIContextChanged. Dispose drops the reference.
        private global::Microsoft.VisualStudio.Shell.OleMenuCommand viewMappingCmd;

        // Filled lazily by DefineCommandHandler and reused for every later command. Dispose
        // disposes it and sets it to null.
        private global::Microsoft.VisualStudio.Shell.OleMenuCommandService _menuService;

        // The order matters. Restricted elements are registered and assemblies are preloaded
        // first. base.Initialize then builds the editor factory, toolbox helper and command set.
        // Only after that is the package published through PackageManager and the service
        // locators.
        protected override void Initialize()
        {
            // This runs before base.Initialize, so the registration is in place before the editor
            // factory and command set are created.
            Telerik.Data.Dsl.ReadOnlyProvider.RegisterAllRestrictedElements<Telerik.Data.Dsl.EntityDiagramsDiagram>();

            // The following lines assure that the listed assemblies are loaded before the MS dlls loads Telerik dlls (e.g MS calls Assembly.Load(Telerik.Windows.Control.Input))
            string txt = string.Empty;

            // Each typeof forces the CLR to resolve and load the assembly that defines the type.
            // The txt assignments only keep the results referenced, and txt is never read
            // afterwards.
            Type calendar = typeof(Microsoft.Windows.Controls.Calendar);
            txt = calendar.FullName;

            Type iud = typeof(Microsoft.Windows.Controls.IntegerUpDown);
            txt = iud.FullName;

            Type numunpDown = typeof(Telerik.Windows.Controls.RadNumericUpDown);
            txt = numunpDown.Name;

            Type gridView = typeof(Telerik.Windows.Controls.RadGridView);
            txt = gridView.Name;

            Type codeClass = typeof(Telerik.OpenAccess.CodeGeneration.CodeClass);
            txt = codeClass.FullName;

            Type autoComplete = typeof(System.Windows.Controls.AutoCompleteBox);
            txt = autoComplete.Name;

            // base.Initialize must run first. PackageManager.Package is set afterwards, so code
            // reaching the package through it finds the editor factory and toolbox helper already
            // created.
            base.Initialize();
            PackageManager.Package = this;

            // Hands the three tool window types to the modeling base class. The properties below
            // then fetch them with GetToolWindow, with create set to true.
            this.AddToolWindow(typeof(ModelMappingDetailsToolWindow));
            this.AddToolWindow(typeof(ModelSchemaExplorerToolWindow));
            this.AddToolWindow(typeof(ModelObjectExplorerToolWindow));
            // Both static locators get this package as their IServiceProvider, so services they
            // resolve come from this package's GetService.
            ServiceLocator.ServiceProvider = this;
            DslServiceLocator.ServiceProvider = this;
            // The manager is built around this package and is kept only in the private property
            // below.
            this.ExtensibilityManager = new Telerik.OpenAccess.Extensibility.ExtensibilityManager(this);
            Telerik.OpenAccess.Common.UI.UIHelper.DisableControlsTrialMessage();
        }

        private Telerik.OpenAccess.Extensibility.IExtensibilityManager ExtensibilityManager { get; set; }

        // Visible and Enabled are set together from one check, so the command is either shown and
        // usable or hidden. With no selection service it ends up hidden.
        int Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents.OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            // This function is called when the active editor window changes.
            this.viewMappingCmd.Visible = this.viewMappingCmd.Enabled = this.IsDocumentContextActive();
            return VSConstants.S_OK;
        }

        // Element value changes are acknowledged with S_OK and otherwise ignored.
        int Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents.OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            return VSConstants.S_OK;
        }

        // Selection changes are acknowledged with S_OK and otherwise ignored. Only UI context
        // changes affect command state.
        int Microsoft.VisualStudio.Shell.Interop.IVsSelectionEvents.OnSelectionChanged(
            IVsHierarchy pHierOld,
            uint itemidOld,
            IVsMultiItemSelect pMISOld,
            ISelectionContainer pSCOld,
            IVsHierarchy pHierNew,
            uint itemidNew,
            IVsMultiItemSelect pMISNew,
            ISelectionContainer pSCNew)
        {
            return VSConstants.S_OK;
        }

        // Returns null in two cases: once the shell has started tearing the package down
        // (Zombied), or when no OleMenuCommandService is available. Callers must handle a null
        // command.
        internal OleMenuCommand DefineCommandHandler(EventHandler handler, CommandID id)
        {
            if (base.Zombied)
            {
                return null;
            }

            if (this._menuService == null)
            {
                // The 'as' cast yields null if the service is some other IMenuCommandService
                // implementation. Because the null check above runs on every call, the lookup is
                // retried on the next call.
                this._menuService = base.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
            }

            OleMenuCommand command = null;
            if (this._menuService != null)
            {
                // The command is registered with the service before it is returned, so the caller
                // receives a live command.
                command = new OleMenuCommand(handler, id);
                this._menuService.AddCommand(command);
            }

            return command;
        }

        /// <summary>
        /// Indicates whether active view is associated with document UI context.
        /// </summary>
        internal bool IsDocumentContextActive()
        {
            // Without the selection service, the context is treated as inactive.
            if (this.selection != null)
            {
                int isActive;
                this.selection.IsCmdUIContextActive(
                    this.documentFrameUIContextCookie,
                    out isActive);
                // Only exactly 1 counts as active. Any other value reported for the cookie gives
                // false.
                return isActive == 1;
            }

            return false;
        }

        /// <summary>
        /// Handles mapping details menu item activation
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="arguments">The arguments.</param>
        private void ShowMappingDetailsWindow(object sender, EventArgs arguments)
        {
        }

        // Teardown runs in this order: drop the command, dispose the menu service, unadvise
        // selection events, then clear PackageManager.Package. base.Dispose sits in finally, so
        // the base class is disposed even if an earlier step throws.
        protected override void Dispose(bool disposing)
        {
            try
            {
                this.viewMappingCmd = null;
                if (this._menuService != null)
                {
                    this._menuService.Dispose();
                    this._menuService = null;
                }

                if (this.monitorSelectionCookie != VSConstants.VSCOOKIE_NIL)
                {
                    this.GetService(typeof(IVsMonitorSelection));
                    if (this.selection != null)
                    {
                        // The UI-context cookie and the selection reference are cleared together
                        // with the unadvise, so IsDocumentContextActive then returns false.
                        this.selection.UnadviseSelectionEvents(this.monitorSelectionCookie);
                        this.documentFrameUIContextCookie = VSConstants.VSCOOKIE_NIL;
                        this.selection = null;
                    }

                    // The cookie is reset even when selection was null, so a second Dispose skips
                    // this block.
                    this.monitorSelectionCookie = VSConstants.VSCOOKIE_NIL;
                }

                // Undoes the assignment made in Initialize, so static consumers no longer reach a
                // disposed package.
                PackageManager.Package = null;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Gets the model mapping details tool window.
        /// </summary>
        /// <value>The model mapping details tool window.</value>
        internal ModelMappingDetailsToolWindow ModelMappingDetailsToolWindow
        {
            get
            {
                // Passing true creates the window on first access. The 'as' cast returns null if
                // the window has a different type.
                return this.GetToolWindow(typeof(ModelMappingDetailsToolWindow), true) as ModelMappingDetailsToolWindow;
            }
        }

        /// <summary>
        /// Gets the mapping details control.
        /// </summary>
        /// <value>The mapping details control.</value>
        internal MappingDetailsViewContainer MappingDetailsEditor
        {
            get
            {
                ModelMappingDetailsToolWindow window = this.ModelMappingDetailsToolWindow;
                // Returns null both when the window is missing and when its ContainerControl is
                // not a MappingDetailsViewContainer.
                return window == null ? null : window.ContainerControl as MappingDetailsViewContainer;
            }
        }

        /// <summary>
        /// Gets the model schema explorer tree container.
        /// </summary>
        /// <value>The model schema explorer tree container.</value>
        internal global::Microsoft.VisualStudio.Modeling.Shell.ModelExplorerTreeContainer ModelSchemaExplorer
        {
            get
            {
                ModelSchemaExplorerToolWindow window = this.ModelSchemaExplorerToolWindow;
                // Null handling is the same as MappingDetailsEditor, applied to the schema
                // explorer tree.
                return window == null ? null : window.ContainerControl as global::Microsoft.VisualStudio.Modeling.Shell.ModelExplorerTreeContainer;
            }
        }

        /// <summary>
        /// Gets the model schema explorer tool window.
        /// </summary>
        /// <value>The model schema explorer tool window.</value>
        internal ModelSchemaExplorerToolWindow ModelSchemaExplorerToolWindow
        {
            get
            {
                return this.GetToolWindow(typeof(ModelSchemaExplorerToolWindow), true) as ModelSchemaExplorerToolWindow;
            }
        }

        /// <summary>
        /// Gets the model object explorer tool window.
        /// </summary>
        /// <value>The model object explorer tool window.</value>
        internal ModelObjectExplorerToolWindow ModelObjectExplorerToolWindow
        {
            get
            {
                return this.GetToolWindow(typeof(ModelObjectExplorerToolWindow), true) as ModelObjectExplorerToolWindow;
            }
        }

        public int IdBmpSplash(out uint pIdBmp)
        {
            // Resource 202 is the same IconResourceID named in the InstalledProductRegistration
            // attribute.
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
            // Resource _108 backs the "#108" name in the InstalledProductRegistration attribute.
            pbstrName = VSPackage._108;
            return VSConstants.S_OK;
        }

        public int ProductDetails(out string pbstrProductDetails)
        {
            // Resource _109 backs the "#109" details text in the InstalledProductRegistration
            // attribute.
            pbstrProductDetails = VSPackage._109;
            return VSConstants.S_OK;
        }

        public int ProductID(out string pbstrPID)
        {
            // This literal repeats the product ID in the InstalledProductRegistration attribute,
            // so the two must be changed together.
            pbstrPID = "2015.1.225.1";
            return VSConstants.S_OK;
        }

		public Telerik.Data.Dsl.IDslServiceLocator DslPackageServiceLocator {
			get {
				// Returns the shared static DslServiceLocator.Instance, not a per-package object.
				// Initialize has already pointed DslServiceLocator.ServiceProvider at this
				// package.
				return Telerik.Data.Dsl.DslPackage.DslServiceLocator.Instance;
			}
		}
	}
}
