/*
 * Hosts a Visual Studio add-in. The host calls OnConnection, which stores the DTE and registers
 * menus. Outside UI setup and the restricted free-license case, it also calls Init, which attaches
 * the solution wrapper plus build and solution event handling; OnDisconnection undoes this.
 * QueryStatus and Exec route each command to one of two MenuOperations sets. The host version and
 * newMenuRegistered pick the set, and UpdateMenuAndExtender switches it when a solution opens or
 * closes. Static fields keep the first DTE, the last constructed instance, a shared build output
 * and whether toolbox items were added, so static helpers such as GetDTE, TheAddin and Help work
 * without an instance.
 */
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.Core;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.Extender;
using Telerik.OpenAccess.Sdk.Addin.Model;
using Telerik.OpenAccess.Sdk.Addin.Sql;
using Telerik.OpenAccess.Sdk.Addin.ToolWindow;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse;
using Telerik.OpenAccess.Sdk.Addin.UserOutput;
using Telerik.OpenAccess.Sdk.Addin.VSAddin.Menu;
using Telerik.OpenAccess.Sdk.Addin.Wizards.WalkThroughs;
using Telerik.OpenAccess.Sdk.Design.Helper;
using IHelp = Telerik.OpenAccess.Sdk.Design.Helper.IHelp;
using Telerik.OpenAccess.Upgrade;
using Telerik.OpenAccess.Sdk.Enhancer;
using DomainCaller = Telerik.OpenAccess.Sdk.Addin.Sql.DomainCaller;

namespace Telerik.OpenAccess.Sdk.Addin.VSAddin
{
    [Guid("0A8083C0-70CB-44e3-AF55-04CFCA5341B5")]
    [ProgId("OpenAccessAddin80")]
    public partial class OpenAccessAddin80 : IDTExtensibility2, IDTCommandTarget
    {
        /// <summary>
        /// One handle per extender registration made in AddExtender, in the same order; a zero slot
        /// means there is nothing to unregister.
        /// </summary>
        private readonly int[] providerHandle = new int[5];
        /// <summary>
        /// Set in the constructor to the runtime type's full name plus a dot, and prepended to
        /// command names by GetLongCommand.
        /// </summary>
        private readonly string longcommandPrefix = "";
        /// <summary>
        /// Starts true; on hosts whose version does not start with "8." it makes QueryStatus and
        /// Exec use dslMenus rather than oldMenus, and UpdateMenuAndExtender keeps it in step with
        /// the registered set.
        /// </summary>
        protected bool newMenuRegistered = true;
        private ResolveEventHandler resolveEventHandler;
        /// <summary>
        /// Both menu sets are built once in OnConnection and kept; both stay null when the
        /// restricted license path skipped generation.
        /// </summary>
        private MenuOperations oldMenus;
        private MenuOperations dslMenus;
        private OpenAccessExtenderProvider extender;
        /// <summary>
        /// Static, so toolbox items are added once per process rather than once per instance;
        /// RemoveToolboxComponents resets it.
        /// </summary>
        private static bool itemsAdded;
        private BuildOutput buildOutput;
        /// <summary>
        /// Shared build output exposed through Output; Disengage clears it only when it is the same
        /// object as this instance's buildOutput.
        /// </summary>
        private static BuildOutput staticBuildOutput;
        private BuildEvents buildEvents;

        private SolutionEventsSink solutionEvents;
        /// <summary>
        /// Cookie that UnadviseSolutionEvents needs in Disengage to detach solutionEvents.
        /// </summary>
        private uint eventsSinkCookie;

        /// <summary>
        /// Handlers attached to buildEvents; Disengage detaches each one that is set before
        /// clearing them all.
        /// </summary>
        private BuildEventHandlerBase buildEventHandler;
        private _dispBuildEvents_OnBuildBeginEventHandler buildBeginHandler;
        private _dispBuildEvents_OnBuildDoneEventHandler buildDoneHandler;
        private _dispBuildEvents_OnBuildProjConfigBeginEventHandler buildProjConfigBeginEventHandler;
        private _dispBuildEvents_OnBuildProjConfigDoneEventHandler buildProjConfigDoneEventHandler;
        private VASolution theSolution;
        /// <summary>
        /// Assigned by every constructor call, so TheAddin returns the most recently constructed
        /// instance.
        /// </summary>
        private static OpenAccessAddin80 theAddin;

        protected DTE2 applicationObject;
        /// <summary>
        /// Takes only the first non-null DTE assigned through ApplicationObject; later assignments
        /// change applicationObject but not this.
        /// </summary>
        private static DTE2 theDTE;
        private AddIn addInInstance;
        private SourceControl2 sourceControl;

        private static VSHelpHelper helpHelper;

        public OpenAccessAddin80()
        {
            this.longcommandPrefix = this.GetType().FullName + ".";
            OpenAccessAddin80.theAddin = this;
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>
        /// Never throws to the host: a failure while setting up menus is traced and does not stop
        /// Init, and any other failure is shown in a message box.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                DateTime now1 = DateTime.Now;
                this.ApplicationObject = (DTE2)application;
                this.AddInInstance = (AddIn)addInInst;
                MyMessageBox.SetApplicationObject(this.ApplicationObject);
                ToolWindowManager.Init(this.ApplicationObject, this.AddInInstance);
                OpenAccessExtenderProvider.SetSupportedExtenderForAddin("OpenAccessExtender80");
                // Restricted mode: a license text equal to "Free License" on a host whose version
                // starts with "8." or "9." skips the resolver, menus and Init, and only shows the
                // warning below.
                bool flag1 = Telerik.OpenAccess.Tools.Enhancer.GetLicenseText().Equals("Free License") && (this.IsVs2005() || this.IsVs2008());
                // Init runs for every connect mode except UI setup, unless restricted;
                // OnDisconnection mirrors this by skipping Deinit for UISetupComplete.
                bool flag2 = connectMode != ext_ConnectMode.ext_cm_UISetup && !flag1;
                // Menus are set up only on startup connections: hosts starting with "8." get
                // oldMenus plus the extender, all others dslMenus.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup || connectMode == ext_ConnectMode.ext_cm_Startup)
                {
                    try
                    {
                        if (!flag1)
                        {
                            this.AddResolveHelper();
                            if (this.IsVs2005())
                                this.AddExtender();
                            // Both menu sets are generated even though only one is registered, so
                            // UpdateMenuAndExtender can switch later without regenerating.
                            if (this.oldMenus == null)
                                this.oldMenus = MenuDefs.GenerateOldMenus(this);
                            if (this.dslMenus == null)
                                this.dslMenus = MenuDefs.GenerateDslMenus(this);
                            if (this.IsVs2005())
                                this.oldMenus.RegisterMenus();
                            else
                                this.dslMenus.RegisterMenus();
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(">OpenAccess add-in OnConnection throws:" + (object)ex);
                    }
                }
                if (flag2)
                {
                    this.Init();
                    try
                    {
                        DateTime now2 = DateTime.Now;
                        // Elapsed milliseconds truncated to int, e.g. 1234.7 ms shows as 1234; a
                        // status bar failure is ignored.
                        this.ApplicationObject.StatusBar.Text = "Telerik Data Access addin loaded (" + (object)(int)(now2 - now1).TotalMilliseconds + ")";
                    }
                    catch (Exception ex)
                    {
                    }
                }
                if (flag1)
                {
                    string text = string.Format("The {0} add-in is not available in Visual Studio 2005 and 2008 with the Free edition of the product.\r\nTo use the add-in in Visual Studio 2005 or 2008, download the unrestricted Trial edition from http://www.vendor.example/download.", (object)"Telerik Data Access");
                    int num = (int)MessageBox.Show(text, "Telerik Data Access", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                int num = (int)MessageBox.Show(ex.ToString(), "Telerik Data Access addin fatal error in Load");
            }
        }

        /// <summary>
        /// Menus, toolbox items and the extender are removed only when the host shuts down or the
        /// user unloads the add-in, and in that case the resolver is removed even if an earlier
        /// step fails.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                // Matches the connect side: Init ran unless the add-in was loaded only for UI
                // setup.
                bool initRan = disconnectMode != ext_DisconnectMode.ext_dm_UISetupComplete;
                switch (disconnectMode)
                {
                    case ext_DisconnectMode.ext_dm_HostShutdown:
                    case ext_DisconnectMode.ext_dm_UserClosed:
                        try
                        {
                            if (this.dslMenus != null)
                                this.dslMenus.DeleteMenus();
                            if (this.oldMenus != null)
                                this.oldMenus.DeleteMenus();
                            this.RemoveToolboxComponents();
                            this.RemoveExtender();
                            break;
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(">Telerik OnDisconnection throws:" + ex);
                            // Rethrown after tracing, so the outer catch writes it to the status
                            // bar and Deinit plus the tool-window cleanup below are skipped.
                            throw;
                        }
                        finally
                        {
                            this.RemoveResolveHelper();
                        }
                }
                if (initRan)
                    this.Deinit();
                // Runs for every disconnect mode, including UI setup completion.
                ToolWindowManager.Deinit();
                WalkThroughMain.DeInit();
            }
            catch (Exception ex)
            {
                this.ApplicationObject.StatusBar.Text = ex.ToString();
            }
        }

        /// <summary>
        /// Answers only when the host asks for no text; requests for name or status text leave
        /// status unchanged. On hosts starting with "8." oldMenus always answers, even though
        /// newMenuRegistered starts true.
        /// </summary>
        public void QueryStatus(string longcommandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
        {
            if (neededText != vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
                return;
            if (this.newMenuRegistered && !this.IsVs2005())
                status = this.dslMenus.QueryStatus(longcommandName);
            else
                status = this.oldMenus.QueryStatus(longcommandName);
        }

        /// <summary>
        /// handled is reset first, so it stays false when the chosen menu set throws; the exception
        /// goes to ExceptionHelper rather than back to the host.
        /// </summary>
        public void Exec(string longcommandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            handled = false;
            try
            {
                if (this.newMenuRegistered && !this.IsVs2005())
                    handled = this.dslMenus.ExecuteCommand(longcommandName);
                else
                    handled = this.oldMenus.ExecuteCommand(longcommandName);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Returns the concrete BuildEventHandler bound to the given DTE and output; callers see it
        /// only through the base type.
        /// </summary>
        internal BuildEventHandlerBase CreateBuildEventHandler(_DTE _applicationObject, BuildOutput _buildOutput)
        {
            return new BuildEventHandler(_applicationObject, _buildOutput);
        }

        public string GetInstallationDir()
        {
            // Strips a trailing "\sdk" folder, or else "\bin", in any case, from the assembly
            // folder; e.g. "c:\prod\bin" becomes "c:\prod". Returns an empty string when the
            // location is unknown.
            string directoryName = "";
            string location = Assembly.GetExecutingAssembly().Location;
            if (location != null)
            {
                FileInfo fileInfo = new FileInfo(location);
                if (fileInfo.Directory != null)
                {
                    // Replace removes every occurrence of \sdk in the path, ignoring case, not
                    // only a final folder; e.g. c:\prod\SDK becomes c:\prod.
                    directoryName = System.Text.RegularExpressions.Regex.Replace(fileInfo.Directory.ToString(), @"\\sdk", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The bin rule applies only when no \sdk was found; e.g. c:\prod\sdk\bin loses
                    // just \sdk and becomes c:\prod\bin.
                    if (directoryName == fileInfo.Directory.ToString())
                        directoryName = System.Text.RegularExpressions.Regex.Replace(fileInfo.Directory.ToString(), @"\\bin", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }
            }
            return directoryName;
        }

        internal IList CreateOrUpdateSchema(AppDomain domain, VAProject project)
        {
            // Runs schema creation or update in the given application domain with the false flag,
            // tagged as a post-build call; the list comes straight from DomainCaller.
            return DomainCaller.createOrUpdateSchemaWithDomain(domain, false, project, DomainCaller.CreateOrUpdateCaller.PostBuildEvent);
        }

        internal string GetCompanyName()
        {
            return "Telerik AD";
        }

        internal string GetProductName()
        {
            return "Telerik Data Access";
        }

        internal string GetProductNamespace()
        {
            return "Telerik.OpenAccess";
        }

        /// <summary>
        /// Static, so it needs no add-in instance; the whole run happens inside
        /// ExecuteReverseEngineering.
        /// </summary>
        internal static void StartReverseEngineering(VAProject project)
        {
            new ReverseEngineering(project).ExecuteReverseEngineering();
        }

        /// <summary>
        /// Registers the same provider object five times, once per category GUID, all under the
        /// extender name that OnConnection passed to SetSupportedExtenderForAddin, storing each
        /// returned handle in providerHandle.
        /// </summary>
        private void AddExtender()
        {
            this.extender = new OpenAccessExtenderProvider();
            this.providerHandle[0] = this.applicationObject.ObjectExtenders.RegisterExtenderProvider("{4EF9F003-DE95-4d60-96B0-212979F2A857}", "OpenAccessExtender80", this.extender, null);
            this.providerHandle[1] = this.applicationObject.ObjectExtenders.RegisterExtenderProvider("{E0FDC879-C32A-4751-A3D3-0B3824BD575F}", "OpenAccessExtender80", this.extender, null);
            this.providerHandle[2] = this.applicationObject.ObjectExtenders.RegisterExtenderProvider("{E6FDF86C-F3D1-11D4-8576-0002A516ECE8}", "OpenAccessExtender80", this.extender, null);
            this.providerHandle[3] = this.applicationObject.ObjectExtenders.RegisterExtenderProvider("{EE8299CB-19B6-4f20-ABEA-E1FD9A33B683}", "OpenAccessExtender80", this.extender, null);
            this.providerHandle[4] = this.ApplicationObject.ObjectExtenders.RegisterExtenderProvider("{E24C65DC-7377-472B-9ABA-BC803B73C61A}", "OpenAccessExtender80", this.extender, null);
        }

        /// <summary>
        /// Unregisters each nonzero handle and zeroes every slot, so a second call, or one made
        /// when AddExtender never ran, unregisters nothing.
        /// </summary>
        private void RemoveExtender()
        {
            for (int index = 0; index < this.providerHandle.Length; ++index)
            {
                if (this.providerHandle[index] != 0)
                    this.applicationObject.ObjectExtenders.UnregisterExtenderProvider(this.providerHandle[index]);
                this.providerHandle[index] = 0;
            }
            this.extender = null;
        }

        /// <summary>
        /// Hooks a single ResolveHelper into the current domain's AssemblyResolve; the stored
        /// delegate makes repeat calls do nothing and lets RemoveResolveHelper detach exactly this
        /// handler.
        /// </summary>
        private void AddResolveHelper()
        {
            if (this.resolveEventHandler != null)
                return;
            this.resolveEventHandler = new ResolveEventHandler(new ResolveHelper().GetAssembly);
            AppDomain.CurrentDomain.AssemblyResolve += this.resolveEventHandler;
        }

        private void RemoveResolveHelper()
        {
            if (this.resolveEventHandler == null)
                return;
            AppDomain.CurrentDomain.AssemblyResolve -= this.resolveEventHandler;
            this.resolveEventHandler = null;
        }

        /// <summary>
        /// Raised by SolutionEventsSink after a solution closes; outside hosts starting with "8."
        /// it switches back to dslMenus and drops the extender, showing any error instead of
        /// passing it to the host.
        /// </summary>
        internal void OnSolutionClosed()
        {
            if (this.IsVs2005())
                return;
            try
            {
                this.UpdateMenuAndExtender(true);
            }
            catch (Exception ex)
            {
                MyMessageBox.UnexpectedError(ex.ToString(), ex);
            }
        }

        /// <summary>
        /// Toolbox items are added on every host version, before the version check. Then the
        /// solution wrapper is told of the opening, and the saved saveShowOldMenu option picks the
        /// menu set: true means oldMenus with the extender.
        /// </summary>
        internal void OnSolutionOpened()
        {
            this.AddToolboxComponents();
            if (this.IsVs2005())
                return;
            try
            {
                this.Solution.SolutionOpened();
                this.UpdateMenuAndExtender(!this.Solution.Options.saveShowOldMenu);
            }
            catch (Exception ex)
            {
                MyMessageBox.UnexpectedError(ex.ToString(), ex);
            }
        }

        /// <summary>
        /// Does nothing when the requested set is already current or the host version starts with
        /// "8.". The flag is updated before the null checks, so QueryStatus and Exec follow the
        /// request even if that menu set was never generated.
        /// </summary>
        internal void UpdateMenuAndExtender(bool newMenus)
        {
            if (this.IsVs2005() || this.newMenuRegistered == newMenus)
                return;
            this.newMenuRegistered = newMenus;
            if (newMenus)
            {
                this.RemoveExtender();
                if (this.dslMenus == null)
                    return;
                this.dslMenus.RegisterMenus();
            }
            else
            {
                this.AddExtender();
                if (this.oldMenus == null)
                    return;
                this.oldMenus.RegisterMenus();
            }
        }

        /// <summary>
        /// The solution wrapper is fetched before Engage and initialised after it; Deinit reverses
        /// this by deinitialising the solution before Disengage.
        /// </summary>
        public void Init()
        {
            this.theSolution = VASolution.GetSolution(this);
            this.Engage();
            if (this.theSolution != null)
                this.theSolution.Init();
            HelpHelper.AddinVersion = this.applicationObject.Version;
        }

        public void Deinit()
        {
            if (this.theSolution != null)
                this.theSolution.Deinit();
            this.Disengage();
        }

        /// <summary>
        /// Writes only the exception's Message to the build output, casting ExceptionObject to
        /// Exception and using buildOutput directly.
        /// </summary>
        private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception exceptionObject = (Exception)args.ExceptionObject;
            this.buildOutput.WriteOutputWindow("OpenAccess unhandled Exception caught: " + exceptionObject.Message);
        }

        /// <summary>
        /// Each build event handler that is set is detached before all references are cleared; the
        /// build output is deinitialised; the solution event sink is unadvised with its cookie.
        /// Each part is skipped when its field is null, so a repeated call does nothing.
        /// </summary>
        internal void Disengage()
        {
            if (this.buildEvents != null)
            {
                if (this.buildBeginHandler != null)
                    ((_dispBuildEvents_Event)this.buildEvents).OnBuildBegin -= this.buildBeginHandler;
                if (this.buildDoneHandler != null)
                    ((_dispBuildEvents_Event)this.buildEvents).OnBuildDone -= this.buildDoneHandler;
                if (this.buildProjConfigBeginEventHandler != null)
                    ((_dispBuildEvents_Event)this.buildEvents).OnBuildProjConfigBegin -= this.buildProjConfigBeginEventHandler;
                if (this.buildProjConfigDoneEventHandler != null)
                    ((_dispBuildEvents_Event)this.buildEvents).OnBuildProjConfigDone -= this.buildProjConfigDoneEventHandler;
                this.buildBeginHandler = null;
                this.buildDoneHandler = null;
                this.buildProjConfigBeginEventHandler = null;
                this.buildProjConfigDoneEventHandler = null;
                this.buildEventHandler = null;
                this.buildEvents = null;
            }
            if (this.buildOutput != null)
            {
                // Reference comparison, so the shared output is cleared only when this instance
                // owns it; another instance's output stays in place.
                if ((object)OpenAccessAddin80.staticBuildOutput == (object)this.buildOutput)
                    OpenAccessAddin80.staticBuildOutput = null;
                this.buildOutput.Deinit();
                this.buildOutput = null;
            }
            if (this.solutionEvents != null)
            {
                try
                {
                    // An unadvise failure is reported, and solutionEvents is cleared afterwards
                    // either way.
                    IVsSolution vsSolution = this.GetVsSolution();
                    if (vsSolution != null)
                        vsSolution.UnadviseSolutionEvents(this.eventsSinkCookie);
                }
                catch (Exception ex)
                {
                    MyMessageBox.UnexpectedError(ex.ToString(), ex);
                }
                this.solutionEvents = null;
            }
        }

        private IVsSolution GetVsSolution()
        {
            // Wraps the host's OLE service provider and asks for the solution service; the as cast
            // gives null when the service is not an IVsSolution.
            return new ServiceProvider(this.applicationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider).GetService(typeof(SVsSolution)) as IVsSolution;
        }

        /// <summary>
        /// Adds three component types to the "OpenAccess" toolbox category through the host's
        /// toolbox service. itemsAdded is set only when QueryService returned S_OK, the COM pointer
        /// is released in every case, and any exception is reported in the status bar as the items
        /// being already registered.
        /// </summary>
        public void AddToolboxComponents()
        {
            if (OpenAccessAddin80.itemsAdded)
                return;
            // Stops without any status message if the toolbox window has no automation object.
            object windows = this.ApplicationObject.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}").Object;
            if (windows == null)
                return;
            string text;
            try
            {
                string category = "OpenAccess";
                Guid iidIUnknown = new Guid("00000000-0000-0000-C000-000000000046");
                Guid toolboxServiceGuid = typeof(IToolboxService).GUID;
                IntPtr punk = IntPtr.Zero;
                try
                {
                    // Queries through the static first DTE, not this instance's ApplicationObject,
                    // cast to the OLE service provider interface.
                    int hresult = ((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)OpenAccessAddin80.theDTE).QueryService(ref toolboxServiceGuid, ref iidIUnknown, out punk);
                    IToolboxService toolboxService = (IToolboxService)Marshal.GetObjectForIUnknown(punk);
                    toolboxService.AddToolboxItem(System.Drawing.Design.ToolboxService.GetToolboxItem(typeof(ObjectView)), category);
                    toolboxService.AddToolboxItem(System.Drawing.Design.ToolboxService.GetToolboxItem(typeof(ObjectProvider)), category);
                    toolboxService.AddToolboxItem(System.Drawing.Design.ToolboxService.GetToolboxItem(typeof(OpenAccessDataSource)), category);
                    System.Drawing.Design.ToolboxService.UnloadToolboxItems();
                    if (hresult != VSConstants.S_OK)
                    {
                        MyMessageBox.UnexpectedError("Can not load ToolBox service", null);
                        text = "Failed to add components of Telerik Data Access to the Toolbox";
                    }
                    else
                    {
                        text = "Telerik Data Access Controls registered.";
                        OpenAccessAddin80.itemsAdded = true;
                    }
                }
                finally
                {
                    Marshal.Release(punk);
                }
            }
            catch (Exception ex)
            {
                text = "Telerik Data Access Controls already registered";
            }
            this.ApplicationObject.StatusBar.Text = text;
        }

        /// <summary>
        /// Deletes each item in the "OpenAccess" tab and then the tab itself. A missing tab or a
        /// failing item is ignored, and any other failure is swallowed without a status message.
        /// itemsAdded is reset even when no tab was found, so the next AddToolboxComponents call
        /// adds the items again.
        /// </summary>
        protected void RemoveToolboxComponents()
        {
            object windows = this.ApplicationObject.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}").Object;
            if (windows == null)
                return;
            try
            {
                ToolBox toolBox = (ToolBox)windows;
                ToolBoxTab toolBoxTab = null;
                ToolBoxTabs toolBoxTabs = toolBox.ToolBoxTabs;
                try
                {
                    toolBoxTab = toolBoxTabs.Item("OpenAccess");
                }
                catch (Exception ex)
                {
                }
                if (toolBoxTab != null)
                {
                    toolBoxTab.Activate();
                    foreach (ToolBoxItem toolBoxItem in (IEnumerable)toolBoxTab.ToolBoxItems)
                    {
                        try
                        {
                            toolBoxItem.Delete();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    toolBoxTab.Delete();
                }
                OpenAccessAddin80.itemsAdded = false;
                this.ApplicationObject.StatusBar.Text = "Telerik Data Access Controls removed from Toolbox";
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Invisible by default and on any error; supported and enabled only when exactly one item
        /// is selected in the hierarchy window and that item reports IsSelected with a non-null
        /// Object.
        /// </summary>
        internal vsCommandStatus CheckSolnExplCommandBarVisible()
        {
            vsCommandStatus vsCommandStatus = vsCommandStatus.vsCommandStatusInvisible;
            try
            {
                UIHierarchy uiHierarchy = (UIHierarchy)this.ApplicationObject.Windows.Item("{3AE79031-E1BC-11D0-8F78-00A0C9110057}").Object;
                if (uiHierarchy.SelectedItems != null && ((ICollection)uiHierarchy.SelectedItems).Count == 1)
                {
                    foreach (object selectedItem in (ICollection)uiHierarchy.SelectedItems)
                    {
                        UIHierarchyItem uiHierarchyItem = (UIHierarchyItem)selectedItem;
                        if (uiHierarchyItem.IsSelected && uiHierarchyItem.Object != null)
                        {
                            vsCommandStatus = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return vsCommandStatus;
        }

        /// <summary>
        /// Null when no solution wrapper exists, otherwise the wrapper's active project.
        /// </summary>
        internal VAProject getCurrentProject()
        {
            if (this.theSolution != null)
                return this.theSolution.GetActiveProject();
            return null;
        }

        /// <summary>
        /// Virtual so a subclass can change the naming; e.g. "Enabled" becomes
        /// "OpenAccess_Enabled".
        /// </summary>
        public virtual string GetProjectExtenderPropertyFullname(string propertyName)
        {
            return "OpenAccess_" + propertyName;
        }

        /// <summary>
        /// E.g. "Foo" becomes the full type name followed by ".Foo"; because the prefix comes from
        /// GetType, a subclass yields its own type name.
        /// </summary>
        public string GetLongCommand(string commandName)
        {
            return this.longcommandPrefix + commandName;
        }

        /// <summary>
        /// Static, so callers need no instance.
        /// </summary>
        public static string GetInstallDir()
        {
            string directoryName = "";
            string location = Assembly.GetExecutingAssembly().Location;
            if (location != null)
            {
                // Unlike GetInstallationDir, this strips only "\sdk" (in any case), never "\bin".
                FileInfo fileInfo = new FileInfo(location);
                if (fileInfo.Directory != null)
                    directoryName = System.Text.RegularExpressions.Regex.Replace(fileInfo.Directory.ToString(), @"\\sdk", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            }
            return directoryName;
        }

        public static DTE2 GetDTE()
        {
            return OpenAccessAddin80.theDTE;
        }

        /// <summary>
        /// True once any instance has assigned a non-null ApplicationObject.
        /// </summary>
        public static bool IsLoaded()
        {
            return OpenAccessAddin80.GetDTE() != null;
        }

        public DTE2 ApplicationObject
        {
            get
            {
                return this.applicationObject;
            }
            // Each assignment updates the instance field, but the static theDTE takes only the
            // first non-null value.
            set
            {
                this.applicationObject = value;
                if (OpenAccessAddin80.theDTE != null)
                    return;
                OpenAccessAddin80.theDTE = this.applicationObject;
            }
        }

        public AddIn AddInInstance
        {
            get
            {
                return this.addInInstance;
            }
            set
            {
                this.addInInstance = value;
            }
        }

        internal static BuildOutput Output
        {
            get
            {
                return OpenAccessAddin80.staticBuildOutput;
            }
        }

        public static OpenAccessAddin80 TheAddin
        {
            get
            {
                return OpenAccessAddin80.theAddin;
            }
        }

        internal VASolution Solution
        {
            get
            {
                return this.theSolution;
            }
        }

        /// <summary>
        /// False when no instance exists, when it has no active project, or when that project is
        /// not enabled.
        /// </summary>
        public static bool IsActualProjectEnabled()
        {
            OpenAccessAddin80 theAddin = OpenAccessAddin80.TheAddin;
            if (theAddin != null)
            {
                VAProject currentProject = theAddin.getCurrentProject();
                if (currentProject != null && currentProject.IsEnabled())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Created on first use; its constructor queries the help service through GetDTE, so it
        /// relies on a DTE already having been assigned.
        /// </summary>
        internal static OpenAccessAddin80.VSHelpHelper Help
        {
            get
            {
                if (OpenAccessAddin80.helpHelper == null)
                    OpenAccessAddin80.helpHelper = new OpenAccessAddin80.VSHelpHelper();
                return OpenAccessAddin80.helpHelper;
            }
        }

        public SourceControl2 SourceControl
        {
            get
            {
                return this.sourceControl;
            }
        }

        /// <summary>
        /// Each check tests the host version's leading major number with its dot; e.g. "9.0"
        /// matches only IsVs2008, and "18.0" matches none.
        /// </summary>
        internal bool IsVs2005()
        {
            return this.ApplicationObject.Version.StartsWith("8.");
        }

        internal bool IsVs2008()
        {
            return this.ApplicationObject.Version.StartsWith("9.");
        }

        internal bool IsVs2010()
        {
            return this.ApplicationObject.Version.StartsWith("10.");
        }

        internal bool IsVs2012()
        {
            return this.ApplicationObject.Version.StartsWith("11.");
        }

        internal bool IsVs2013()
        {
            return this.ApplicationObject.Version.StartsWith("12.");
        }

        /// <summary>
        /// Returns the first matching major version; any other host version, e.g. "14.0", gives an
        /// empty string.
        /// </summary>
        internal string GetVsVersion()
        {
            if (this.IsVs2005())
                return "8.0";
            if (this.IsVs2008())
                return "9.0";
            if (this.IsVs2010())
                return "10.0";
            if (this.IsVs2012())
                return "11.0";
            if (this.IsVs2013())
                return "12.0";
            return string.Empty;
        }

        /// <summary>
        /// Wraps the host's help service behind IHelp; both display methods report a null argument
        /// or any help-service failure to the user instead of throwing.
        /// </summary>
        [Serializable]
        internal class VSHelpHelper : IHelp
        {
            private readonly Microsoft.VisualStudio.VSHelp.Help helpService;

            /// <summary>
            /// Looks up the help service through the static DTE and keeps the wrapped object; the
            /// raw COM pointer is released right after wrapping.
            /// </summary>
            public VSHelpHelper()
            {
                Guid iidIUnknown = new Guid("00000000-0000-0000-C000-000000000046");
                Guid helpServiceGuid = new Guid("{4a791148-19e4-11d3-b86b-00c04f79f802}");
                IntPtr punk = IntPtr.Zero;
                Microsoft.VisualStudio.OLE.Interop.IServiceProvider theDte = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)OpenAccessAddin80.GetDTE();
                theDte.QueryService(ref helpServiceGuid, ref iidIUnknown, out punk);
                this.helpService = (Microsoft.VisualStudio.VSHelp.Help)Marshal.GetObjectForIUnknown(punk);
                Marshal.Release(punk);
            }

            public void DisplayTopicFromF1Keyword(string str)
            {
                try
                {
                    if (str != null)
                        this.helpService.DisplayTopicFromF1Keyword(str);
                    else
                        MyMessageBox.UserError("Help URL Not Set For The Parent Control");
                }
                catch (Exception ex)
                {
                    // Failures are wrapped with the help-provider error code and shown as the
                    // message followed by the suggested fix.
                    AddinException addinException = new AddinException(ex);
                    addinException.Add(AddinException.ErrorCode.ErrorHelpProvider, "");
                    MyMessageBox.UserError(addinException.Message + addinException.SuggestedFix);
                }
            }

            public void DisplayTopicFromURL(string str)
            {
                try
                {
                    if (str != null)
                        this.helpService.DisplayTopicFromURL(str);
                    else
                        MyMessageBox.UserError("Help URL Not Set For The Parent Control");
                }
                catch (Exception ex)
                {
                    AddinException addinException = new AddinException(ex);
                    addinException.Add(AddinException.ErrorCode.ErrorHelpProvider, "");
                    MyMessageBox.UserError(addinException.Message + addinException.SuggestedFix);
                }
            }
        }
    }
}
