// The host's part, done by a console program: Visual Studio loads the add-in, the designer package
// and the template wizards, and Windows Installer runs the installer task. Here the Visual Studio
// stand-in of stubs/VisualStudio is built on a solution folder, the code is called as its host
// would call it, and what the host received is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using EnvDTE;
using Extensibility;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.OpenAccess.AddinInstaller;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;

namespace Host
{
    public static partial class Program
    {
        private const string Usage = @"usage:
  Host addin <solution folder> <step> ...            load the add-in, open the solution and take the steps in turn:
                                                    an add-in command, build, place=<component>[:<verb>], drop=<component>,
                                                    properties (the active project's Properties window)
  Host wizard <solution folder> <wizard class> ... [item=<file>] [$token$=value ...] [save]
  Host designer <solution folder> <command>|tool=<item>[:<from>,<to>] <model> [select=<name>|<class>.<property>,...] [save]
  Host install|uninstall <target folder>            run the installer task
  Host check                                        show the installer's check form";

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine(Usage);
                return 2;
            }
            switch (args[0])
            {
                case "addin":
                    return args.Length < 3 ? Fail() : RunAddin(args[1], args.Skip(2));
                case "wizard":
                    return args.Length < 3 ? Fail() : RunWizard(args[1], args.Skip(2).ToList());
                case "install":
                case "uninstall":
                    return args.Length < 2 ? Fail() : RunInstaller(args[0] == "install", args[1]);
                case "designer":
                    return args.Length < 3 ? Fail() : RunDesigner(args[1], args[2], args.Length > 3 ? args[3] : null, args.Skip(4).ToList());
                case "check":
                    System.Windows.Forms.Application.Run(new CheckForm());
                    return 0;
                default:
                    return Fail();
            }
        }

        private static int Fail()
        {
            Console.WriteLine(Usage);
            return 2;
        }

        /// <summary>
        /// Runs template wizards as Visual Studio runs a template: RunStarted with the template's
        /// tokens, the item or project added, ProjectItemFinishedGenerating (item=, an item template
        /// whose item is that file of the first project) or ProjectFinishedGenerating, RunFinished.
        /// Several wizards are a multi-project template's: the first is the parent's, run around
        /// the others, which are its projects' and run on the solution's projects in turn.
        /// </summary>
        private static int RunWizard(string folder, List<string> args)
        {
            Dictionary<string, DateTime> before = Snapshot(folder);
            Dte dte = NewDte(folder);
            Type[] types = ToolingTypes();
            List<IWizard> wizards = args.Where(a => !a.Contains("=") && a != "save").Select(n => (IWizard)Activator.CreateInstance(types.First(t => t.Name == n || t.FullName == n))).ToList();
            string item = args.Where(a => a.StartsWith("item=")).Select(a => Path.GetFullPath(Path.Combine(folder, a.Substring(5)))).FirstOrDefault();
            IEnumerable<string> tokens = args.Where(a => a.StartsWith("$"));
            List<Project> projects = dte.SolutionObject.ProjectList.ToList();
            if (wizards.Count == 1)
            {
                RunTemplate(dte, wizards[0], projects.FirstOrDefault(), item, tokens);
            }
            else
            {
                Dictionary<string, string> replacements = Tokens(dte, projects.FirstOrDefault(), null, tokens);
                wizards[0].RunStarted(dte.Proxy, replacements, WizardRunKind.AsMultiProject, new object[0]);
                for (int i = 1; i < wizards.Count; i++)
                {
                    RunTemplate(dte, wizards[i], projects[(i - 1) % projects.Count], null, tokens);
                }
                wizards[0].RunFinished();
            }
            // "save": the user saves the model that the item's wizard left open in the designer, and
            // closes the solution with a yes to saving the project its code joined.
            ModelingDocView opened = new MonitorSelectionService().CurrentDocumentView as ModelingDocView;
            if (args.Contains("save") && opened != null && opened.DocData != null)
            {
                SaveModel(dte, opened.DocData);
                dte.SolutionObject.Close(true);
            }
            Report(dte, folder, before);
            return 0;
        }

        private static void RunTemplate(Dte dte, IWizard wizard, Project project, string item, IEnumerable<string> tokens)
        {
            Dictionary<string, string> replacements = Tokens(dte, project, item, tokens);
            try
            {
                wizard.RunStarted(dte.Proxy, replacements, item != null ? WizardRunKind.AsNewItem : WizardRunKind.AsNewProject, new object[0]);
            }
            catch (Exception e) when (e is WizardCancelledException || e.HResult == unchecked((int)0x80004004))
            {
                // As Visual Studio does with a cancel or E_ABORT: the template is not added.
                Console.WriteLine(wizard.GetType().Name + " cancelled: " + (e.Message.Length > 0 ? e.Message : "0x" + e.HResult.ToString("X8")));
                return;
            }
            if (item != null && wizard.ShouldAddProjectItem(item))
            {
                // As Visual Studio adds the file its item template wrote: cloned from the template.
                ProjectItem added = ((ProjectItemsStandIn)StandIn.Target(project.ProjectItems)).Add(item, (uint)Microsoft.VisualStudio.Shell.Interop.__EFNFLAGS.EFN_ClonedFromTemplate);
                wizard.ProjectItemFinishedGenerating(added);
                wizard.BeforeOpeningFile(added);
            }
            else if (item == null && project != null)
            {
                wizard.ProjectFinishedGenerating(project);
            }
            wizard.RunFinished();
            if (item == null)
            {
                // Visual Studio saves the projects that a project template created or changed.
                foreach (Project changed in dte.SolutionObject.ProjectList.Where(p => !p.Saved))
                {
                    changed.Save("");
                }
            }
            Console.WriteLine(wizard.GetType().Name + (project != null ? " on " + project.Name : "") + ":");
            foreach (KeyValuePair<string, string> pair in replacements)
            {
                Console.WriteLine("  " + pair.Key + " = " + pair.Value);
            }
        }

        /// <summary>The tokens that Visual Studio gives a template of the project (and item), then those given.</summary>
        private static Dictionary<string, string> Tokens(Dte dte, Project project, string item, IEnumerable<string> given)
        {
            Dictionary<string, string> tokens = new Dictionary<string, string>();
            tokens["$solutiondirectory$"] = Path.GetDirectoryName(dte.Solution.FullName);
            if (project != null)
            {
                tokens["$projectname$"] = tokens["$safeprojectname$"] = project.Name;
                tokens["$destinationdirectory$"] = Path.GetDirectoryName(project.FullName);
            }
            if (item != null)
            {
                tokens["$itemname$"] = tokens["$rootname$"] = Path.GetFileName(item);
                tokens["$safeitemname$"] = Path.GetFileNameWithoutExtension(item);
            }
            foreach (string[] pair in given.Select(t => t.Split(new[] { '=' }, 2)))
            {
                tokens[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }
            return tokens;
        }

        /// <summary>
        /// The stand-in as the user finds it: the product installed (see InstallProduct), its
        /// item templates among Visual Studio's and its build targets (MSBuild/OpenAccess.targets)
        /// in the builds' extensions folder (MSBuildExtensionsPath, which xbuild takes from the
        /// environment).
        /// </summary>
        private static Dte NewDte(string folder)
        {
            string install = InstallProduct(Path.Combine(Path.GetTempPath(), "Host.install"));
            Environment.SetEnvironmentVariable("MSBuildExtensionsPath", Path.Combine(install, "MSBuild"));
            return new Dte(folder) { ItemTemplatesFolder = Path.Combine(install, "ItemTemplates") };
        }

        /// <summary>
        /// Lays the product's installed files (the tree's product/ folder, copied beside the host)
        /// into an install folder as the setup does, and names that folder in the registry.
        /// </summary>
        private static string InstallProduct(string install)
        {
            string product = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "product");
            foreach (string file in Directory.Exists(product) ? Directory.GetFiles(product, "*", SearchOption.AllDirectories) : new string[0])
            {
                string target = Path.Combine(install, file.Substring(product.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            Directory.CreateDirectory(install);
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", install);
            return install;
        }

        private static Type[] ToolingTypes()
        {
            try
            {
                return typeof(AddinMsiInstallerTask).Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                // The WPF views cannot be loaded where WPF is missing; the rest are usable.
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// Loads the add-in as Visual Studio does after its start (OnConnection in after-startup
        /// mode), opens the solution, then takes the steps in turn: a command is run as a click on
        /// its menu item (QueryStatus, then Exec), "build" builds the solution, "place=" drops a
        /// component on a form (see Place). A command is named as the add-in registers it (its
        /// class's full name, a dot and the caption with blanks, "&amp;", "." and brackets as "_",
        /// outer "_" trimmed, e.g. "Add_Domain_M_odel"); a short name gets the class name in front.
        /// </summary>
        private static int RunAddin(string folder, IEnumerable<string> steps)
        {
            Dictionary<string, DateTime> before = Snapshot(folder);
            Dte dte = NewDte(null);
            Type type = typeof(OpenAccessAddin80);
            OpenAccessAddin80 addin = new OpenAccessAddin80();
            Array custom = new object[0];
            addin.OnConnection(dte.Proxy, ext_ConnectMode.ext_cm_AfterStartup, dte.CreateAddIn(addin, "OpenAccessAddin80"), ref custom);
            // The solution is opened once the add-in is loaded, as when Visual Studio starts.
            dte.SolutionObject.Open(Directory.GetFiles(folder, "*.sln").First());
            foreach (string name in dte.CommandsObject.Names)
            {
                Console.WriteLine("command: " + name);
            }
            foreach (string step in steps)
            {
                if (step == "build")
                {
                    dte.SolutionObject.SolutionBuild.Build(true);
                    continue;
                }
                if (step.StartsWith("place="))
                {
                    Place(step.Substring(6));
                    continue;
                }
                if (step.StartsWith("drop="))
                {
                    Drop(step.Substring(5));
                    continue;
                }
                if (step == "properties")
                {
                    ShowProperties(dte);
                    continue;
                }
                string longName = step.StartsWith(type.FullName + ".") ? step : type.FullName + "." + step;
                IDTCommandTarget target = addin;
                vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
                object text = null;
                target.QueryStatus(longName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
                Console.WriteLine("status of " + longName + ": " + status);
                // A user can click only a visible, enabled menu item.
                if ((status & vsCommandStatus.vsCommandStatusEnabled) == 0 || (status & vsCommandStatus.vsCommandStatusInvisible) != 0)
                {
                    Console.WriteLine("not run: the command is " + ((status & vsCommandStatus.vsCommandStatusInvisible) != 0 ? "hidden" : "not enabled"));
                    continue;
                }
                object varIn = null;
                object varOut = null;
                bool handled = false;
                target.Exec(longName, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
                Console.WriteLine("handled: " + handled);
                WaitForWindows();
            }
            // Visual Studio asks to save what changed when it closes the solution; its default answer is yes.
            dte.SolutionObject.Close(true);
            Report(dte, folder, before);
            return 0;
        }

        /// <summary>The component type of the tooling or the runtime with that name or full name.</summary>
        private static Type ComponentType(string name)
        {
            return ToolingTypes().Concat(typeof(Telerik.OpenAccess.ObjectProvider).Assembly.GetTypes()).First(t => t.Name == name || t.FullName == name);
        }

        /// <summary>
        /// As a drop from the toolbox onto a form in the WinForms designer: the component is
        /// created on a design surface whose root is a form, which creates the designer that its
        /// type names; the designer's verb named after a colon (or its first) is invoked, then the
        /// component's properties that the designer set are printed.
        /// </summary>
        private static void Place(string component)
        {
            string[] parts = component.Split(new[] { ':' }, 2);
            Type type = ComponentType(parts[0]);
            DesignSurface surface = new DesignSurface(typeof(System.Windows.Forms.Form));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            // As Visual Studio's designer host does, a component is made through its constructor that takes the container, where it has one.
            IComponent placed = type.GetConstructor(new[] { typeof(IContainer) }) != null ? (IComponent)Activator.CreateInstance(type, host.Container) : host.CreateComponent(type);
            IDesigner designer = host.GetDesigner(placed);
            Console.WriteLine("placed " + type.Name + ", designer " + designer.GetType().FullName);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(placed);
            Dictionary<string, object> values = properties.Cast<PropertyDescriptor>().ToDictionary(p => p.Name, p => p.GetValue(placed));
            DesignerVerb verb = designer.Verbs.Cast<DesignerVerb>().FirstOrDefault(v => parts.Length < 2 || v.Text == parts[1]);
            Console.WriteLine(verb == null ? "no verb" : "verb: " + verb.Text);
            if (verb != null)
            {
                verb.Invoke();
            }
            foreach (PropertyDescriptor property in properties.Cast<PropertyDescriptor>().Where(p => !Equals(values[p.Name], p.GetValue(placed))))
            {
                Console.WriteLine("  " + property.Name + " = " + property.GetValue(placed));
            }
        }

        /// <summary>
        /// Drops a component from the toolbox on a form as Visual Studio's toolbox does: the toolbox
        /// item that its type names makes the components; their own properties are printed.
        /// </summary>
        private static void Drop(string component)
        {
            Type type = ComponentType(component);
            FormDesigner designer = new FormDesigner();
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(ITypeResolutionService), StandIn.Of<ITypeResolutionService>(designer));
            services.AddService(typeof(System.ComponentModel.Design.Serialization.INameCreationService), StandIn.Of<System.ComponentModel.Design.Serialization.INameCreationService>(designer));
            IDesignerHost host = (IDesignerHost)new DesignSurface(services, typeof(System.Windows.Forms.Form)).GetService(typeof(IDesignerHost));
            // As ToolboxService.GetToolboxItem does, which Mono does not implement.
            System.Drawing.Design.ToolboxItem item = (System.Drawing.Design.ToolboxItem)Activator.CreateInstance(((ToolboxItemAttribute)TypeDescriptor.GetAttributes(type)[typeof(ToolboxItemAttribute)]).ToolboxItemType);
            item.Initialize(type);
            Console.WriteLine("dropped " + type.Name + ", toolbox item " + item.GetType().FullName);
            foreach (IComponent made in item.CreateComponents(host))
            {
                Console.WriteLine("made " + made.GetType().Name);
                foreach (System.Reflection.PropertyInfo property in made.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    Console.WriteLine("  " + property.Name + " = " + property.GetValue(made));
                }
            }
        }

        /// <summary>Visual Studio's form designer: a new component is named after its type, and a reference that a toolbox item adds to the project is printed.</summary>
        private sealed class FormDesigner
        {
            public void ReferenceAssembly(System.Reflection.AssemblyName name)
            {
                Console.WriteLine("reference: " + name.Name);
            }

            public string CreateName(IContainer container, Type type)
            {
                string name = char.ToLowerInvariant(type.Name[0]) + type.Name.Substring(1);
                return name + Enumerable.Range(1, int.MaxValue).First(i => container.Components[name + i] == null);
            }
        }

        /// <summary>
        /// Runs the installer task as Windows Installer's custom action does: the setup has laid
        /// out the product's folders below the target and stored the target in the registry, and
        /// the Visual Studio stand-in is registered as an installed Visual Studio 12.0.
        /// </summary>
        private static int RunInstaller(bool install, string target)
        {
            target = Path.GetFullPath(target);
            Dictionary<string, DateTime> before = Snapshot(target);
            foreach (string folder in new[] { "bin", "sdk", "AddIn", Path.Combine("VisualStudio", "Common7", "IDE", "ItemTemplates", "CSharp"), Path.Combine("VisualStudio", "Xml", "Schemas") })
            {
                Directory.CreateDirectory(Path.Combine(target, folder));
            }
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\VisualStudio\12.0", "InstallDir", Path.Combine(target, "VisualStudio", "Common7", "IDE"));
            InstallProduct(target);
            AddinMsiInstallerTask task = new AddinMsiInstallerTask();
            task.Context = new InstallContext(null, new[] { "/TARGETDIR=" + target, "/LogToConsole=true" });
            if (install)
            {
                task.Install(new Hashtable());
            }
            else
            {
                task.Uninstall(new Hashtable());
            }
            PrintChanges(target, before);
            return 0;
        }

        private static void Report(Dte dte, string folder, Dictionary<string, DateTime> before)
        {
            foreach (string text in dte.StatusBarObject.Texts)
            {
                Console.WriteLine("status bar: " + text);
            }
            foreach (PaneStandIn pane in dte.OutputWindowObject.Panes)
            {
                Console.WriteLine("output [" + pane.Name + "]: " + pane.Text);
            }
            PrintChanges(folder, before);
        }

        private static Dictionary<string, DateTime> Snapshot(string folder)
        {
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.GetLastWriteTimeUtc)
                : new Dictionary<string, DateTime>();
        }

        private static void PrintChanges(string folder, Dictionary<string, DateTime> before)
        {
            foreach (KeyValuePair<string, DateTime> file in Snapshot(folder))
            {
                DateTime time;
                if (!before.TryGetValue(file.Key, out time))
                {
                    Console.WriteLine("added: " + file.Key);
                }
                else if (time != file.Value)
                {
                    Console.WriteLine("changed: " + file.Key);
                }
            }
            foreach (string file in before.Keys.Where(f => !File.Exists(f)))
            {
                Console.WriteLine("removed: " + file);
            }
        }
    }
}
