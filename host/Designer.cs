// The designer's host part: Visual Studio sites the domain-model package, opens a .rlinq through
// the package's editor factory and runs a command of its command set from a menu.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VisualStudioStandIn;

namespace Host
{
    public static partial class Program
    {
        private const string PackageName = "Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage";

        /// <summary>
        /// Sites the package on the stand-in (which initialises it), opens the model as the editor
        /// does and runs the command named after its id in the package's Constants (AddEntity for
        /// AddEntityCommandId), then prints its menu state and the elements of the open model.
        /// </summary>
        private static int RunDesigner(string folder, string command, string model)
        {
            Dictionary<string, DateTime> before = Snapshot(folder);
            // As the setup leaves it: the product's folder for designer plug-ins, named in the registry
            // and spelt as the package spells it (with its trailing Windows separator).
            string install = Path.Combine(Path.GetTempPath(), "Host.designer");
            Directory.CreateDirectory(Path.Combine(install, "dsl2010", "Extensibility\\"));
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", install);
            Dte dte = new Dte(folder);
            Type[] types = ToolingTypes();
            Guid packageGuid = types.First(t => t.FullName == PackageName).GUID;
            IVsPackage package;
            ((IVsShell)dte.Shell.GetService(typeof(SVsShell))).LoadPackage(ref packageGuid, out package);
            Console.WriteLine("package initialised");
            if (model != null)
            {
                string path = Path.GetFullPath(Path.Combine(folder, model));
                IVsEditorFactory factory = dte.Shell.EditorFactories.Values.Single();
                IntPtr view, data;
                string caption;
                Guid commandUI;
                int flags;
                int hr = factory.CreateEditorInstance(0, path, string.Empty, null, 0, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
                Console.WriteLine("opened " + model + " (" + hr + "): " + caption);
                // As a click on the empty diagram surface: the diagram (and so the model) is selected.
                DiagramDocView opened = new MonitorSelectionService().CurrentDocumentView as DiagramDocView;
                if (opened != null && opened.CurrentDiagram != null)
                {
                    opened.SetSelectedComponents(new object[] { opened.CurrentDiagram });
                }
            }
            Type constants = types.First(t => t.FullName == "Telerik.Data.Dsl.DslPackage.Constants");
            FieldInfo field = constants.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(f => f.FieldType == typeof(CommandID) && (string.Equals(f.Name, command + "CommandId", StringComparison.OrdinalIgnoreCase) || string.Equals(f.Name, command, StringComparison.OrdinalIgnoreCase)));
            if (field == null)
            {
                Console.WriteLine("no command " + command);
                return 2;
            }
            IMenuCommandService menus = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            MenuCommand menu = menus.FindCommand((CommandID)field.GetValue(null));
            if (menu == null)
            {
                Console.WriteLine("the command set has no " + field.Name);
                return 2;
            }
            int status = menu.OleStatus;
            Console.WriteLine(field.Name + ": visible " + menu.Visible + ", enabled " + menu.Enabled);
            if (menu.Enabled)
            {
                menu.Invoke();
                Console.WriteLine(field.Name + " run");
            }
            ModelingDocView active = new MonitorSelectionService().CurrentDocumentView as ModelingDocView;
            if (active != null && active.DocData != null)
            {
                foreach (var group in active.DocData.Store.ElementDirectory.AllElements.GroupBy(e => e.GetType().Name).OrderBy(g => g.Key))
                {
                    Console.WriteLine("model: " + group.Count() + " " + group.Key);
                }
            }
            Report(dte, folder, before);
            return 0;
        }
    }
}
