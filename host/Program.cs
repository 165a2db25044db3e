// The host's part, done by a console program: Visual Studio loads the add-in, the designer package
// and the template wizards, and Windows Installer runs the installer task. Here the Visual Studio
// stand-in of stubs/VisualStudio is built on a solution folder, the code is called as its host
// would call it, and what the host received is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using EnvDTE;
using Extensibility;
using Microsoft.VisualStudio.TemplateWizard;
using Telerik.OpenAccess.AddinInstaller;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;

namespace Host
{
    public static partial class Program
    {
        private const string Usage = @"usage:
  Host addin <solution folder> <command>             load the add-in and run one of its commands
  Host wizard <solution folder> <wizard class> [$token$=value ...]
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
                    return args.Length < 3 ? Fail() : RunAddin(args[1], args[2]);
                case "wizard":
                    return args.Length < 3 ? Fail() : RunWizard(args[1], args[2], args.Skip(3));
                case "install":
                case "uninstall":
                    return args.Length < 2 ? Fail() : RunInstaller(args[0] == "install", args[1]);
                case "designer":
                    return args.Length < 3 ? Fail() : RunDesigner(args[1], args[2], args.Length > 3 ? args[3] : null);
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

        /// <summary>Runs a template wizard on the first project of the solution, as a template run would.</summary>
        private static int RunWizard(string folder, string wizardClass, IEnumerable<string> tokens)
        {
            Dictionary<string, DateTime> before = Snapshot(folder);
            Dte dte = new Dte(folder);
            Type type = ToolingTypes().First(t => t.Name == wizardClass || t.FullName == wizardClass);
            IWizard wizard = (IWizard)Activator.CreateInstance(type);
            Dictionary<string, string> replacements = tokens.Select(t => t.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
            Project project = dte.SolutionObject.ProjectList.FirstOrDefault();
            wizard.RunStarted(dte.Proxy, replacements, WizardRunKind.AsNewProject, new object[0]);
            if (project != null)
            {
                wizard.ProjectFinishedGenerating(project);
            }
            wizard.RunFinished();
            foreach (KeyValuePair<string, string> pair in replacements)
            {
                Console.WriteLine(pair.Key + " = " + pair.Value);
            }
            Report(dte, folder, before);
            return 0;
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
        /// mode), then asks for the status of the named command and executes it, as a click on
        /// its menu item does. A command is named as the add-in registers it (its class's full
        /// name, a dot and the caption with blanks, "&amp;", "." and brackets as "_", outer "_"
        /// trimmed, e.g. "Add_Domain_M_odel"); a short name gets the class name in front.
        /// </summary>
        private static int RunAddin(string folder, string command)
        {
            Dictionary<string, DateTime> before = Snapshot(folder);
            Dte dte = new Dte(null);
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
            string longName = command.StartsWith(type.FullName + ".") ? command : type.FullName + "." + command;
            IDTCommandTarget target = addin;
            vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
            object text = null;
            target.QueryStatus(longName, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            Console.WriteLine("status of " + longName + ": " + status);
            object varIn = null;
            object varOut = null;
            bool handled = false;
            target.Exec(longName, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            Console.WriteLine("handled: " + handled);
            Report(dte, folder, before);
            return 0;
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
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", target);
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
