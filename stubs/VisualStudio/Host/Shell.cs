// Stand-in for the services of Visual Studio's shell that a package asks for when it is sited:
// the activity log (SVsActivityLog), whose entries are printed on the console, the
// editor registry (SVsRegisterEditors), which keeps the editor factories that packages register,
// the shell (SVsShell), which loads a package by its GUID, the UI shell (SVsUIShell), whose
// message boxes are printed, the task list (SVsTaskList) and the error list (SVsErrorList), whose
// items are printed, and the automation object (SDTE).
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudioStandIn
{
    public class ShellStandIn
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        private readonly Dte dte;
        private readonly Dictionary<Guid, IVsPackage> packages = new Dictionary<Guid, IVsPackage>();
        private readonly List<IVsTaskProvider> taskProviders = new List<IVsTaskProvider>();
        private readonly HashSet<IVsTaskItem> printedTasks = new HashSet<IVsTaskItem>();

        public ShellStandIn(Dte dte)
        {
            this.dte = dte;
            this.EditorFactories = new Dictionary<Guid, IVsEditorFactory>();
            this.services[typeof(SVsActivityLog)] = StandIn.Of<IVsActivityLog>(this);
            this.services[typeof(SVsRegisterEditors)] = StandIn.Of<IVsRegisterEditors>(this);
            this.services[typeof(SVsShell)] = StandIn.Of<IVsShell>(this);
            this.services[typeof(SVsUIShell)] = StandIn.Of<IVsUIShell>(this);
            this.services[typeof(SVsTaskList)] = StandIn.Of<IVsTaskList>(this);
            // The error list is a task list of its own kind; its providers' items are printed as the task list's.
            this.services[typeof(SVsErrorList)] = StandIn.Of<IVsErrorList>(this, typeof(IVsTaskList));
            this.services[typeof(SDTE)] = dte.Proxy;
        }

        public Dictionary<Guid, IVsEditorFactory> EditorFactories { get; }

        /// <summary>The single-file generators (custom tools) that the loaded packages register, by name.</summary>
        public Dictionary<string, Type> CodeGenerators { get; } = new Dictionary<string, Type>();

        /// <summary>The editor factory that the loaded packages register for a file extension, by extension.</summary>
        public Dictionary<string, Guid> EditorExtensions { get; } = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);

        public object GetService(Type serviceType)
        {
            object service;
            return this.services.TryGetValue(serviceType, out service) ? service : null;
        }

        /// <summary>The service whose type has the GUID that a caller asks for by GUID.</summary>
        public object GetService(Guid serviceGuid)
        {
            return this.services.Where(s => s.Key.GUID == serviceGuid).Select(s => s.Value).FirstOrDefault();
        }

        public int LogEntry(uint actType, string pszSource, string pszDescription)
        {
            Console.WriteLine("activity log: " + (__ACTIVITYLOG_ENTRYTYPE)actType + " " + pszSource + ": " + pszDescription);
            return 0;
        }

        public int RegisterEditor(ref Guid rguidEditor, IVsEditorFactory pVsPF, out uint pdwCookie)
        {
            this.EditorFactories[rguidEditor] = pVsPF;
            pdwCookie = (uint)this.EditorFactories.Count;
            return 0;
        }

        public int IsPackageLoaded(ref Guid guidPackage, out IVsPackage ppPackage)
        {
            this.packages.TryGetValue(guidPackage, out ppPackage);
            return 0;
        }

        /// <summary>
        /// Loads a package once: creates the package class that carries the GUID (from the assemblies
        /// loaded), lists the commands its menu command service gets among the automation object's
        /// commands, and sites it on the automation object, which initialises it.
        /// </summary>
        public int LoadPackage(ref Guid guidPackage, out IVsPackage ppPackage)
        {
            if (this.packages.TryGetValue(guidPackage, out ppPackage))
            {
                return 0;
            }
            Guid guid = guidPackage;
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(TypesOf)
                .FirstOrDefault(t => !t.IsAbstract && typeof(IVsPackage).IsAssignableFrom(t) && t.GUID == guid);
            if (type == null)
            {
                return unchecked((int)0x80004005);
            }
            ppPackage = (IVsPackage)Activator.CreateInstance(type, true);
            MenuCommandService menus = ((IServiceProvider)ppPackage).GetService(typeof(IMenuCommandService)) as MenuCommandService;
            if (menus != null)
            {
                menus.MenuCommandsChanged += (sender, e) =>
                {
                    if (e.ChangeType == MenuCommandsChangedType.CommandAdded)
                    {
                        this.dte.CommandsObject.Add(e.Command);
                    }
                };
            }
            this.packages[guid] = ppPackage;
            // As the package's registration (ProvideCodeGenerator) names its custom tools: the generator's type, then its name.
            foreach (CustomAttributeData registration in type.GetCustomAttributesData().Where(a => a.AttributeType.Name == "ProvideCodeGeneratorAttribute"))
            {
                this.CodeGenerators[(string)registration.ConstructorArguments[1].Value] = (Type)registration.ConstructorArguments[0].Value;
            }
            // As its registration (ProvideEditorExtension, also on its base classes) names the editor of a file extension.
            foreach (Microsoft.VisualStudio.Shell.ProvideEditorExtensionAttribute registration in type.GetCustomAttributes(typeof(Microsoft.VisualStudio.Shell.ProvideEditorExtensionAttribute), true))
            {
                this.EditorExtensions[registration.Extension] = registration.Factory;
            }
            ppPackage.SetSite((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)this.dte.Proxy);
            return 0;
        }

        /// <summary>
        /// The shell is running, not shutting down (the shell library's TaskProvider refreshes the
        /// task list only then, and takes a failed query as a shutdown); other properties it has
        /// none to give (E_NOTIMPL), and the caller goes on without them.
        /// </summary>
        public int GetProperty(int propid, out object pvar)
        {
            pvar = propid == (int)__VSSPROPID6.VSSPROPID_ShutdownStarted ? (object)false : null;
            return pvar != null ? 0 : unchecked((int)0x80004001);
        }

        /// <summary>Takes a sink for the shell's property changes; none change while the stand-in runs, so none is told.</summary>
        public int AdviseShellPropertyChanges(IVsShellPropertyEvents pSink, out uint pdwCookie)
        {
            pdwCookie = 1;
            return 0;
        }

        public int UnadviseShellPropertyChanges(uint dwCookie)
        {
            return 0;
        }

        internal static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // The WPF views cannot be loaded where WPF is missing; the rest are usable.
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>A message box is printed and answered with its default button.</summary>
        public int ShowMessageBox(uint dwCompRole, ref Guid rclsidComp, string pszTitle, string pszText, string pszHelpFile, uint dwHelpContextID, OLEMSGBUTTON msgbtn, OLEMSGDEFBUTTON msgdefbtn, OLEMSGICON msgicon, int fSysAlert, out int pnResult)
        {
            Console.WriteLine("message box: " + msgicon + " " + (string.IsNullOrEmpty(pszTitle) ? string.Empty : pszTitle + ": ") + pszText);
            // IDOK 1, IDCANCEL 2, IDABORT 3, IDRETRY 4, IDIGNORE 5, IDYES 6, IDNO 7, in the order shown.
            int[] buttons = msgbtn == OLEMSGBUTTON.OLEMSGBUTTON_OKCANCEL ? new[] { 1, 2 }
                : msgbtn == OLEMSGBUTTON.OLEMSGBUTTON_ABORTRETRYIGNORE ? new[] { 3, 4, 5 }
                : msgbtn == OLEMSGBUTTON.OLEMSGBUTTON_YESNOCANCEL ? new[] { 6, 7, 2 }
                : msgbtn == OLEMSGBUTTON.OLEMSGBUTTON_YESNO ? new[] { 6, 7 }
                : msgbtn == OLEMSGBUTTON.OLEMSGBUTTON_RETRYCANCEL ? new[] { 4, 2 }
                : new[] { 1 };
            pnResult = buttons[Math.Min((int)msgdefbtn, buttons.Length - 1)];
            return 0;
        }

        public int RegisterTaskProvider(IVsTaskProvider pProvider, out uint pdwProviderCookie)
        {
            this.taskProviders.Add(pProvider);
            pdwProviderCookie = (uint)this.taskProviders.Count;
            return 0;
        }

        public int UnregisterTaskProvider(uint dwProviderCookie)
        {
            this.taskProviders[(int)dwProviderCookie - 1] = null;
            return 0;
        }

        /// <summary>The error list's tool window is shown.</summary>
        public int BringToFront()
        {
            this.dte.Windows.Item(EnvDTE80.WindowKinds.vsWindowKindErrorList).Activate();
            return 0;
        }

        /// <summary>The list reads the provider's items again; those it had not shown are printed.</summary>
        public int RefreshTasks(uint dwProviderCookie)
        {
            IVsEnumTaskItems items;
            if (this.taskProviders[(int)dwProviderCookie - 1].EnumTaskItems(out items) != 0 || items == null)
            {
                return 0;
            }
            IVsTaskItem[] item = new IVsTaskItem[1];
            uint[] fetched = new uint[1];
            while (items.Next(1, item, fetched) == 0 && fetched[0] == 1)
            {
                if (this.printedTasks.Add(item[0]))
                {
                    string text, document;
                    int line;
                    item[0].get_Text(out text);
                    item[0].Document(out document);
                    item[0].Line(out line);
                    uint category = 2;
                    IVsErrorItem error = item[0] as IVsErrorItem;
                    if (error != null)
                    {
                        error.GetCategory(out category);
                    }
                    Console.WriteLine("error list: " + (__VSERRORCATEGORY)category + " " + document + "(" + (line + 1) + "): " + text);
                }
            }
            return 0;
        }
    }
}
