// Stand-in for Visual Studio's automation object (DTE2) with its commands, command bars, status
// bar, output window, windows, toolbox, source control, object extenders and add-in object, as far as the add-in and
// the designer call them.
// What they receive is kept, so a run can show it (see host/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

namespace VisualStudioStandIn
{
    public partial class Dte
    {
        private readonly SolutionStandIn solution;
        private readonly CommandsStandIn commands;
        private readonly Microsoft.VisualStudio.Data.Framework.DataConnectionServices dataServices = new Microsoft.VisualStudio.Data.Framework.DataConnectionServices();
        private readonly ShellStandIn shell;
        private readonly ObjectExtenders objectExtenders = StandIn.Of<ObjectExtenders>(new ObjectExtendersStandIn());

        public Dte(string solutionFolder)
        {
            this.Proxy = StandIn.Of<DTE2>(this, typeof(DTE), typeof(IServiceProvider), typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider));
            this.shell = new ShellStandIn(this);
            this.solution = new SolutionStandIn(this, solutionFolder);
            this.commands = new CommandsStandIn(this);
            this.Commands = StandIn.Of<Commands2>(this.commands);
            this.CommandBarsObject = new CommandBarsStandIn();
            this.StatusBarObject = new StatusBarStandIn();
            this.OutputWindowObject = new OutputWindowStandIn();
            this.Windows = StandIn.Of<Windows2>(new WindowsStandIn(this));
            this.Events = StandIn.Of<Events2>(new EventsStandIn());
            this.ToolBoxObject = new ToolBoxStandIn();
        }

        public DTE2 Proxy { get; }
        /// <summary>The version that Visual Studio reports, "12.0" unless set.</summary>
        public string Version { get; set; } = "12.0";
        /// <summary>Visual Studio's installed item templates: one folder per language, each template unpacked in a folder named after its file.</summary>
        public string ItemTemplatesFolder { get; set; }
        public string Name { get { return "Visual Studio stand-in"; } }
        public SolutionStandIn SolutionObject { get { return this.solution; } }
        public Solution Solution { get { return this.solution.Proxy; } }
        /// <summary>The document of the window the user works in: the one the shell opened last.</summary>
        public Document ActiveDocument { get; set; }
        public Commands Commands { get; }
        public CommandsStandIn CommandsObject { get { return this.commands; } }
        public CommandBarsStandIn CommandBarsObject { get; }
        public object CommandBars { get { return this.CommandBarsObject.Proxy; } }
        public StatusBarStandIn StatusBarObject { get; }
        public StatusBar StatusBar { get { return this.StatusBarObject.Proxy; } }
        public OutputWindowStandIn OutputWindowObject { get; }
        public EnvDTE.Windows Windows { get; }
        public ToolWindows ToolWindows { get { return StandIn.Of<ToolWindows>(this); } }
        public OutputWindow OutputWindow { get { return this.OutputWindowObject.Proxy; } }
        public Window MainWindow { get { return StandIn.Of<Window>(new WindowStandIn(null)); } }
        public ItemOperations ItemOperations { get { return StandIn.Of<ItemOperations>(new ItemOperationsStandIn()); } }
        public ObjectExtenders ObjectExtenders { get { return this.objectExtenders; } }
        public object ActiveSolutionProjects { get { return this.solution.Projects.Cast<object>().Take(1).ToArray(); } }
        public DTE DTE { get { return (DTE)(object)this.Proxy; } }
        public Events Events { get; }
        public ShellStandIn Shell { get { return this.shell; } }
        /// <summary>The toolbox window's content, which the toolbox service fills.</summary>
        public ToolBoxStandIn ToolBoxObject { get; }
        /// <summary>Visual Studio without a source control provider: no item is under source control.</summary>
        public SourceControl SourceControl { get { return StandIn.Of<SourceControl>(new SourceControlStandIn()); } }

        /// <summary>
        /// The services of Visual Studio that the code asks for: the automation object, the text
        /// templating service, the shell's services and the data connection services; any other is not offered.
        /// </summary>
        public object GetService(Type serviceType)
        {
            object service = this.shell.GetService(serviceType);
            if (service != null)
            {
                return service;
            }
            if (serviceType == typeof(DTE) || serviceType == typeof(_DTE) || serviceType == typeof(DTE2) || serviceType == typeof(Microsoft.VisualStudio.Shell.Interop.SDTE))
            {
                return this.Proxy;
            }
            if (serviceType == typeof(Microsoft.VisualStudio.TextTemplating.VSHost.STextTemplating))
            {
                return new TextTemplatingService();
            }
            return this.GetOwnService(serviceType.GUID) ?? this.dataServices.GetService(serviceType);
        }

        /// <summary>
        /// The shell library asks by GUID for an IUnknown pointer: the shell's services are handed
        /// out so; any other is refused and the caller goes on without it.
        /// </summary>
        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            object service = this.shell.GetService(guidService) ?? this.GetOwnService(guidService)
                ?? (guidService == typeof(System.Drawing.Design.IToolboxService).GUID ? this.ToolBoxObject.Service : null);
            ppvObject = service != null ? System.Runtime.InteropServices.Marshal.GetIUnknownForObject(service) : IntPtr.Zero;
            return service != null ? 0 : unchecked((int)0x80004002);
        }

        public void ExecuteCommand(string commandName, string commandArgs)
        {
            this.commands.Raise(commandName);
        }

        /// <summary>The add-in object that Visual Studio hands to OnConnection.</summary>
        public AddIn CreateAddIn(object addinObject, string progId)
        {
            return StandIn.Of<AddIn>(new AddInStandIn(this, addinObject));
        }
    }

    public class AddInStandIn
    {
        private readonly Dte dte;

        public AddInStandIn(Dte dte, object addinObject)
        {
            this.dte = dte;
            this.Object = addinObject;
        }

        public object Object { get; set; }
        public DTE DTE { get { return this.dte.DTE; } }
    }

    /// <summary>The host's event sources; a run can raise them through the sources' Raise methods.</summary>
    public class EventsStandIn
    {
        public EventsStandIn()
        {
            this.SolutionEvents = StandIn.Of<SolutionEvents>(new SolutionEventsStandIn());
            this.BuildEvents = StandIn.Of<BuildEvents>(new BuildEventsStandIn());
            this.ProjectItemsEvents = StandIn.Of<ProjectItemsEvents>(new ProjectItemsEventsStandIn());
        }

        public SolutionEvents SolutionEvents { get; }
        public BuildEvents BuildEvents { get; }
        public ProjectItemsEvents ProjectItemsEvents { get; }

        public TaskListEvents get_TaskListEvents(string filter)
        {
            return StandIn.Of<TaskListEvents>(new TaskListEventsStandIn());
        }
    }

    public class SolutionEventsStandIn
    {
        public event _dispSolutionEvents_OpenedEventHandler Opened;

        public void RaiseOpened()
        {
            if (this.Opened != null)
            {
                this.Opened();
            }
        }

        public event _dispSolutionEvents_BeforeClosingEventHandler BeforeClosing;
        public event _dispSolutionEvents_AfterClosingEventHandler AfterClosing;
        public event _dispSolutionEvents_ProjectAddedEventHandler ProjectAdded;
        public event _dispSolutionEvents_ProjectRemovedEventHandler ProjectRemoved;
        public event _dispSolutionEvents_ProjectRenamedEventHandler ProjectRenamed;
    }

    public class BuildEventsStandIn
    {
        public event _dispBuildEvents_OnBuildBeginEventHandler OnBuildBegin;
        public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;
        public event _dispBuildEvents_OnBuildProjConfigBeginEventHandler OnBuildProjConfigBegin;
        public event _dispBuildEvents_OnBuildProjConfigDoneEventHandler OnBuildProjConfigDone;

        public void RaiseOnBuildBegin(vsBuildScope scope, vsBuildAction action) { if (this.OnBuildBegin != null) this.OnBuildBegin(scope, action); }
        public void RaiseOnBuildDone(vsBuildScope scope, vsBuildAction action) { if (this.OnBuildDone != null) this.OnBuildDone(scope, action); }
        public void RaiseOnBuildProjConfigBegin(string project, string projectConfig, string platform, string solutionConfig) { if (this.OnBuildProjConfigBegin != null) this.OnBuildProjConfigBegin(project, projectConfig, platform, solutionConfig); }
        public void RaiseOnBuildProjConfigDone(string project, string projectConfig, string platform, string solutionConfig, bool success) { if (this.OnBuildProjConfigDone != null) this.OnBuildProjConfigDone(project, projectConfig, platform, solutionConfig, success); }
    }

    public class ProjectItemsEventsStandIn
    {
        public event _dispProjectItemsEvents_ItemAddedEventHandler ItemAdded;
        public event _dispProjectItemsEvents_ItemRemovedEventHandler ItemRemoved;
        public event _dispProjectItemsEvents_ItemRenamedEventHandler ItemRenamed;
    }

    public class TaskListEventsStandIn
    {
        public event _dispTaskListEvents_TaskNavigatedEventHandler TaskNavigated;
    }

    public class StatusBarStandIn
    {
        public StatusBarStandIn()
        {
            this.Proxy = StandIn.Of<StatusBar>(this);
            this.Texts = new List<string>();
        }

        public StatusBar Proxy { get; }
        public List<string> Texts { get; }
        public string Text
        {
            get { return this.Texts.LastOrDefault() ?? ""; }
            set { this.Texts.Add(value); }
        }
    }

    public class OutputWindowStandIn
    {
        private const string BuildPane = "{1BD8A850-02D1-11d1-bee7-00a0c913d1f8}";
        private readonly List<OutputWindowPane> panes = new List<OutputWindowPane>();

        public OutputWindowStandIn()
        {
            this.Proxy = StandIn.Of<OutputWindow>(this);
        }

        public OutputWindow Proxy { get; }
        public OutputWindowPanes OutputWindowPanes { get { return StandIn.Of<OutputWindowPanes>(this); } }
        public IEnumerable<PaneStandIn> Panes { get { return this.panes.Select(p => (PaneStandIn)StandIn.Target(p)); } }
        public OutputWindowPane Add(string name)
        {
            OutputWindowPane pane = StandIn.Of<OutputWindowPane>(new PaneStandIn(name));
            this.panes.Add(pane);
            return pane;
        }

        public OutputWindowPane Item(object index)
        {
            // As Visual Studio does, a name that no pane has is an invalid argument.
            OutputWindowPane pane = index is string ? this.panes.FirstOrDefault(p => p.Name == (string)index || string.Equals(p.Guid, (string)index, StringComparison.OrdinalIgnoreCase)) : this.panes[(int)index - 1];
            if (pane == null && string.Equals((string)index, BuildPane, StringComparison.OrdinalIgnoreCase))
            {
                // Visual Studio's own Build pane, asked for by its GUID.
                pane = this.Add("Build");
                ((PaneStandIn)StandIn.Target(pane)).Guid = BuildPane;
            }
            if (pane == null)
            {
                throw new ArgumentException("No output window pane " + index, "index");
            }
            return pane;
        }

        public IEnumerator GetEnumerator() { return this.panes.GetEnumerator(); }
    }

    public class PaneStandIn
    {
        private readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        public PaneStandIn(string name) { this.Name = name; }

        public string Name { get; }
        public string Guid { get; set; } = "";
        public string Text { get { return this.text.ToString(); } }
        public void OutputString(string text) { this.text.Append(text); }
        public void Clear() { this.text.Clear(); }
        public void Activate() { }
        public void OutputTaskItemString(string text, vsTaskPriority priority, string subCategory, vsTaskIcon icon, string fileName, int line, string description, bool force)
        {
            this.text.Append(text);
        }
    }

    public class WindowsStandIn
    {
        private readonly Dte dte;
        private readonly Dictionary<string, Window> windows = new Dictionary<string, Window>();

        /// <summary>Visual Studio's tool windows are there from its start: the output window, the task list and the error list.</summary>
        public WindowsStandIn(Dte dte)
        {
            this.dte = dte;
            this.Item(EnvDTE.Constants.vsWindowKindOutput);
            this.Item(EnvDTE.Constants.vsWindowKindTaskList);
            this.Item(EnvDTE80.WindowKinds.vsWindowKindErrorList);
        }

        public int Count { get { return this.windows.Count; } }

        public Window Item(object index)
        {
            string key = index.ToString().ToUpperInvariant();
            Window window;
            if (!this.windows.TryGetValue(key, out window))
            {
                // The output window, the task list, the toolbox and Solution Explorer show their content; other kinds are empty windows.
                object content = key == EnvDTE.Constants.vsWindowKindOutput ? (object)this.dte.OutputWindow
                    : key == EnvDTE.Constants.vsWindowKindSolutionExplorer ? this.dte.SolutionExplorer
                    : key == EnvDTE.Constants.vsWindowKindTaskList ? StandIn.Of<TaskList>(new TaskListStandIn())
                    : key == EnvDTE.Constants.vsWindowKindToolbox ? this.dte.ToolBoxObject.Proxy : null;
                window = StandIn.Of<Window>(new WindowStandIn(content), typeof(EnvDTE80.Window2));
                this.windows.Add(key, window);
            }
            return window;
        }

        public Window CreateToolWindow2(AddIn addin, string assemblyLocation, string progId, string caption, string guidPosition, ref object controlObject)
        {
            controlObject = Activator.CreateInstance(Type.GetType(progId + ", " + System.Reflection.AssemblyName.GetAssemblyName(assemblyLocation).FullName));
            Window window = StandIn.Of<Window>(new WindowStandIn(controlObject) { Caption = caption });
            this.windows[guidPosition.ToUpperInvariant()] = window;
            return window;
        }
    }

    /// <summary>
    /// A window. A tool window holding a control is shown on the screen while visible: the control
    /// under a bar with the caption and the frame's close button, which hides it, as Visual Studio
    /// hides a closed tool window.
    /// </summary>
    public class WindowStandIn
    {
        private System.Windows.Forms.Form form;
        private bool visible;
        private int width;
        private int height;

        public WindowStandIn(object content)
        {
            this.Object = content;
        }

        public object Object { get; }
        /// <summary>What is selected in the window: in Solution Explorer its selected nodes; other windows here have none.</summary>
        public object Selection { get { return this.Object is UIHierarchy ? ((UIHierarchy)this.Object).SelectedItems : null; } }
        public string Caption { get; set; } = "";
        public IntPtr HWnd { get { return IntPtr.Zero; } }
        public int Width { get { return this.Form != null ? this.Form.Width : this.width; } set { this.width = value; if (this.Form != null) this.Form.Width = value; } }
        public int Height { get { return this.Form != null ? this.Form.Height : this.height; } set { this.height = value; if (this.Form != null) this.Form.Height = value; } }
        /// <summary>Shows the window; a document's window becomes the active document, as in Visual Studio.</summary>
        public void Activate() { this.Visible = true; if (this.Item != null) ((Dte)StandIn.Target(this.Item.DTE)).ActiveDocument = this.Document; }
        /// <summary>Makes the tool window a floating one, which it is here.</summary>
        public void Detach() { }

        public bool Visible
        {
            get { return this.Form != null ? this.Form.Visible : this.visible; }
            set
            {
                this.visible = value;
                if (this.Form != null)
                {
                    this.Form.Visible = value;
                }
            }
        }

        private System.Windows.Forms.Form Form
        {
            get
            {
                System.Windows.Forms.Control control = this.Object as System.Windows.Forms.Control;
                if (this.form == null && control != null)
                {
                    this.form = new System.Windows.Forms.Form { Text = this.Caption };
                    control.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.form.Controls.Add(control);
                    System.Windows.Forms.Panel bar = new System.Windows.Forms.Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = 26 };
                    System.Windows.Forms.Button close = new System.Windows.Forms.Button { Text = "Close", Dock = System.Windows.Forms.DockStyle.Right };
                    close.Click += (sender, e) => this.form.Hide();
                    bar.Controls.Add(new System.Windows.Forms.Label { Text = this.Caption, Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
                    bar.Controls.Add(close);
                    this.form.Controls.Add(bar);
                }
                return this.form;
            }
        }

        /// <summary>The item whose document the window shows, or null.</summary>
        internal ProjectItemStandIn Item { get; set; }
        public Document Document { get { return this.Item != null ? this.Item.Document : null; } }

        /// <summary>Closes the window; a document's window saves its text on a yes and closes the document.</summary>
        public void Close(vsSaveChanges saveChanges)
        {
            this.Visible = false;
            if (this.Item != null)
            {
                if (saveChanges == vsSaveChanges.vsSaveChangesYes)
                {
                    this.Item.Save("");
                }
                this.Item.Buffer = null;
            }
        }
    }

    /// <summary>
    /// The toolbox: its tabs in order, each with its items. The toolbox service (IToolboxService)
    /// puts an item on the tab named by its category, making the tab where there is none, as Visual
    /// Studio does; each change is printed.
    /// </summary>
    public class ToolBoxStandIn
    {
        private readonly List<ToolBoxTab> tabs = new List<ToolBoxTab>();

        public ToolBoxStandIn()
        {
            this.Proxy = StandIn.Of<ToolBox>(this);
            this.Service = StandIn.Of<System.Drawing.Design.IToolboxService>(this);
        }

        public ToolBox Proxy { get; }
        public object Service { get; }
        public ToolBoxTabs ToolBoxTabs { get { return StandIn.Of<ToolBoxTabs>(this); } }

        /// <summary>A tab by its name; as Visual Studio does, a name that no tab has is an invalid argument.</summary>
        public ToolBoxTab Item(object index)
        {
            ToolBoxTab tab = this.tabs.FirstOrDefault(t => t.Name == (string)index);
            if (tab == null)
            {
                throw new ArgumentException("No toolbox tab " + index, "index");
            }
            return tab;
        }

        public void AddToolboxItem(System.Drawing.Design.ToolboxItem toolboxItem, string category)
        {
            ToolBoxTab tab = this.tabs.FirstOrDefault(t => t.Name == category);
            if (tab == null)
            {
                tab = StandIn.Of<ToolBoxTab>(new ToolBoxTabStandIn(this, category));
                this.tabs.Add(tab);
                Console.WriteLine("toolbox: tab " + category + " added");
            }
            ((ToolBoxTabStandIn)StandIn.Target(tab)).Add(toolboxItem.DisplayName, toolboxItem.TypeName + ", " + toolboxItem.AssemblyName.Name);
        }

        internal void Remove(ToolBoxTabStandIn tab)
        {
            this.tabs.RemoveAll(t => StandIn.Target(t) == tab);
            Console.WriteLine("toolbox: tab " + tab.Name + " deleted");
        }
    }

    public class ToolBoxTabStandIn
    {
        private readonly ToolBoxStandIn toolBox;
        private readonly List<ToolBoxItem> items = new List<ToolBoxItem>();

        public ToolBoxTabStandIn(ToolBoxStandIn toolBox, string name)
        {
            this.toolBox = toolBox;
            this.Name = name;
        }

        public string Name { get; }
        public ToolBoxItems ToolBoxItems { get { return StandIn.Of<ToolBoxItems>(this); } }

        public IEnumerator GetEnumerator() { return this.items.ToList().GetEnumerator(); }

        public void Activate() { }

        public void Delete() { this.toolBox.Remove(this); }

        internal void Add(string name, string data)
        {
            ToolBoxItem item = null;
            item = StandIn.Of<ToolBoxItem>(new ToolBoxItemStandIn(() =>
            {
                this.items.Remove(item);
                Console.WriteLine("toolbox [" + this.Name + "]: " + name + " deleted");
            }));
            this.items.Add(item);
            Console.WriteLine("toolbox [" + this.Name + "]: " + name + " (" + data + ") added");
        }
    }

    public class ToolBoxItemStandIn
    {
        private readonly Action delete;

        public ToolBoxItemStandIn(Action delete)
        {
            this.delete = delete;
        }

        public void Delete() { this.delete(); }
    }

    /// <summary>Source control without a provider: Visual Studio answers that no item is under it.</summary>
    public class SourceControlStandIn
    {
        public bool IsItemUnderSCC(string itemName) { return false; }
    }

    public class ItemOperationsStandIn
    {
        public vsPromptResult PromptToSave { get { return vsPromptResult.vsPromptResultYes; } }
        /// <summary>Opens the file in an editor window: printed with its text, as the user sees it.</summary>
        public Window OpenFile(string fileName, string viewKind)
        {
            Console.WriteLine("editor: " + fileName);
            foreach (string line in System.IO.File.ReadAllLines(fileName))
            {
                Console.WriteLine("  " + line);
            }
            return StandIn.Of<Window>(new WindowStandIn(null));
        }
    }

    /// <summary>
    /// The extender providers registered per category and name; as Visual Studio does, an object of a
    /// category has the extenders whose provider says it can extend it, made by that provider.
    /// </summary>
    public class ObjectExtendersStandIn
    {
        private readonly List<Tuple<string, string, IExtenderProvider>> providers = new List<Tuple<string, string, IExtenderProvider>>();

        public int RegisterExtenderProvider(string catId, string extenderName, IExtenderProvider provider, string localizedName)
        {
            this.providers.Add(Tuple.Create(catId, extenderName, provider));
            return this.providers.Count;
        }

        public void UnregisterExtenderProvider(int cookie) { this.providers[cookie - 1] = null; }

        private IEnumerable<Tuple<string, string, IExtenderProvider>> Providers(string catId, object extendee)
        {
            return this.providers.Where(p => p != null && string.Equals(p.Item1, catId, StringComparison.OrdinalIgnoreCase) && p.Item3.CanExtend(catId, p.Item2, extendee));
        }

        public IEnumerable<string> Names(string catId, object extendee) { return this.Providers(catId, extendee).Select(p => p.Item2).Distinct(); }

        /// <summary>The extender of that name, from its provider with a site whose object is the automation object.</summary>
        public object GetExtender(string catId, string extenderName, object extendee, DTE dte)
        {
            Tuple<string, string, IExtenderProvider> provider = this.Providers(catId, extendee).FirstOrDefault(p => p.Item2 == extenderName);
            return provider == null ? null : provider.Item3.GetExtender(catId, extenderName, extendee, StandIn.Of<IExtenderSite>(new ExtenderSiteStandIn(dte)), this.providers.IndexOf(provider) + 1);
        }
    }

    public class ExtenderSiteStandIn
    {
        private readonly DTE dte;

        public ExtenderSiteStandIn(DTE dte) { this.dte = dte; }

        public object GetObject(string name) { return this.dte; }
        /// <summary>An extender gone: the stand-in keeps none, so there is nothing to drop.</summary>
        public void NotifyDelete(int cookie) { }
    }

    /// <summary>The host's command table: named commands that the add-in adds and the package offers.</summary>
    public class CommandsStandIn
    {
        private readonly Dte dte;
        private readonly List<Command> commands = new List<Command>();

        public CommandsStandIn(Dte dte) { this.dte = dte; }

        public IEnumerable<string> Names { get { return this.commands.Select(c => c.Name); } }

        public IEnumerator GetEnumerator() { return this.commands.ToList().GetEnumerator(); }

        public Command AddNamedCommand2(AddIn addin, string name, string buttonText, string tooltip, bool msoButton, object bitmap, ref object[] contextUIGuids, int vsCommandStatusValue, int commandStyleFlags, vsCommandControlType controlType)
        {
            string fullName = addin.Object.GetType().FullName + "." + name;
            if (this.commands.Any(c => c.Name == fullName))
            {
                throw new ArgumentException("A command named " + fullName + " exists already.");
            }
            Command command = StandIn.Of<Command>(new CommandStandIn(this, fullName, buttonText, this.commands.Count + 1));
            this.commands.Add(command);
            return command;
        }

        public object AddCommandBar(string name, vsCommandBarType type, CommandBar commandBarParent, int position)
        {
            CommandBarStandIn parent = (CommandBarStandIn)StandIn.Target(commandBarParent);
            return parent.AddPopup(name, position).CommandBar;
        }

        /// <summary>A command of a loaded package's menu command service, named after its command set and number.</summary>
        public void Add(System.ComponentModel.Design.MenuCommand menu)
        {
            this.commands.Add(StandIn.Of<Command>(new CommandStandIn(this, menu.CommandID.ToString(), null, menu.CommandID.ID) { Menu = menu }));
        }

        /// <summary>As Visual Studio runs a command by name: a package's command is asked for its status and invoked when enabled.</summary>
        public void Raise(string name)
        {
            CommandStandIn command = this.commands.Select(c => (CommandStandIn)StandIn.Target(c)).FirstOrDefault(c => c.Name == name);
            // The status query runs the command's status handler; 2 is its enabled flag (OLECMDF_ENABLED).
            if (command == null || (command.Menu != null && (command.Menu.OleStatus & 2) == 0))
            {
                throw new ArgumentException("Command \"" + name + "\" is not available.");
            }
            if (command.Menu != null)
            {
                command.Menu.Invoke();
            }
        }

        /// <summary>A command by its group and number: a package's as above; Visual Studio's own (such as the task list's view of a category) only change what a window shows, and the stand-in's windows print everything.</summary>
        public void Raise(string guid, int id, ref object customIn, ref object customOut)
        {
            string name = new System.ComponentModel.Design.CommandID(new Guid(guid), id).ToString();
            if (this.commands.Any(c => c.Name == name))
            {
                this.Raise(name);
            }
        }

        internal void Remove(string name) { this.commands.RemoveAll(c => c.Name == name); }
    }

    public class CommandStandIn
    {
        private readonly CommandsStandIn owner;

        public CommandStandIn(CommandsStandIn owner, string name, string caption, int id)
        {
            this.owner = owner;
            this.Name = name;
            this.Caption = caption;
            this.ID = id;
        }

        public string Name { get; }
        public string Caption { get; }
        public int ID { get; }
        public System.ComponentModel.Design.MenuCommand Menu { get; set; }

        public object AddControl(object owner, int position)
        {
            CommandBarStandIn bar = (CommandBarStandIn)StandIn.Target(owner);
            return bar.AddButton(this.Caption, position);
        }

        public void Delete()
        {
            this.owner.Remove(this.Name);
        }
    }

    /// <summary>The menus and tool bars: the top-level bars that the add-in looks for, created on demand.</summary>
    public class CommandBarsStandIn
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        public CommandBarsStandIn()
        {
            this.Proxy = StandIn.Of<_CommandBars>(this, typeof(CommandBars));
        }

        public object Proxy { get; }

        public CommandBar get_Item(object index)
        {
            if (!(index is string))
            {
                return this.bars[(int)index - 1];
            }
            CommandBar bar = this.bars.FirstOrDefault(b => b.Name == (string)index);
            if (bar == null)
            {
                bar = new CommandBarStandIn((string)index).Proxy;
                this.bars.Add(bar);
            }
            return bar;
        }
    }

    public class CommandBarStandIn
    {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        public CommandBarStandIn(string name)
        {
            this.Name = name;
            this.Proxy = StandIn.Of<CommandBar>(this);
        }

        public CommandBar Proxy { get; }
        public string Name { get; set; }
        public CommandBarControls Controls { get { return StandIn.Of<CommandBarControls>(this); } }
        public int Count { get { return this.controls.Count; } }

        public IEnumerator GetEnumerator() { return this.controls.ToList().GetEnumerator(); }

        public CommandBarControl AddButton(string caption, int position)
        {
            return this.Insert(StandIn.Of<CommandBarControl>(new ControlStandIn(this, caption, null), typeof(CommandBarButton)), position);
        }

        public CommandBarPopup AddPopup(string caption, int position)
        {
            CommandBarStandIn sub = new CommandBarStandIn(caption);
            return (CommandBarPopup)this.Insert(StandIn.Of<CommandBarControl>(new ControlStandIn(this, caption, sub), typeof(CommandBarPopup)), position);
        }

        private CommandBarControl Insert(CommandBarControl control, int position)
        {
            this.controls.Insert(Math.Max(0, Math.Min(position <= 0 ? this.controls.Count : position - 1, this.controls.Count)), control);
            return control;
        }

        internal void Remove(ControlStandIn control)
        {
            this.controls.RemoveAll(c => StandIn.Target(c) == control);
        }
    }

    public class ControlStandIn
    {
        private readonly CommandBarStandIn parent;
        private readonly CommandBarStandIn subBar;

        public ControlStandIn(CommandBarStandIn parent, string caption, CommandBarStandIn subBar)
        {
            this.parent = parent;
            this.Caption = caption;
            this.subBar = subBar;
            this.Enabled = true;
        }

        public string Caption { get; set; }
        public string TooltipText { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public object Picture { get; set; }
        public CommandBar CommandBar { get { return this.subBar.Proxy; } }

        public void Delete(object temporary) { this.parent.Remove(this); }
    }
}
