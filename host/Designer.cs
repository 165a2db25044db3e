// The designer's host part: Visual Studio sites the domain-model package, opens a .rlinq through
// the package's editor factory and runs a command of its command set from a menu.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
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
        /// does, selects the shapes of the elements named (else the diagram) and runs the command:
        /// named after its id in the package's Constants (AddEntity for AddEntityCommandId), a
        /// standard command (Delete, AlignLeft, ...) or a number in the package's command group
        /// ("0x0900", or "group:id"). Then "save" saves the model as the user does; the menu
        /// state and the elements of the open model are printed.
        /// </summary>
        private static int RunDesigner(string folder, string command, string model, List<string> steps)
        {
            Dictionary<string, DateTime> before = Snapshot(folder);
            Dte dte = NewDte(folder);
            // As the setup leaves it: the product's folder for designer plug-ins, spelt as the
            // package spells it (with its trailing Windows separator).
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Host.install", "dsl2010", "Extensibility\\"));
            Type[] types = ToolingTypes();
            Guid packageGuid = types.First(t => t.FullName == PackageName).GUID;
            IVsPackage package;
            ((IVsShell)dte.Shell.GetService(typeof(SVsShell))).LoadPackage(ref packageGuid, out package);
            Console.WriteLine("package initialised");
            if (model != null)
            {
                string path = Path.GetFullPath(Path.Combine(folder, model));
                // As the shell opens a project's document: with the project's hierarchy and the item's id in it.
                IVsSolution solution = dte.GetService(typeof(SVsSolution)) as IVsSolution;
                IVsHierarchy hierarchy = null;
                uint itemId = 0;
                EnvDTE.ProjectItem item = dte.Solution.FindProjectItem(path);
                if (solution != null && item != null)
                {
                    solution.GetProjectOfUniqueName(item.ContainingProject.UniqueName, out hierarchy);
                    hierarchy.ParseCanonicalName(path, out itemId);
                }
                IVsEditorFactory factory = dte.Shell.EditorFactories.Values.Single();
                IntPtr view, data;
                string caption;
                Guid commandUI;
                int flags;
                int hr = factory.CreateEditorInstance(0, path, string.Empty, hierarchy, itemId, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
                Console.WriteLine("opened " + model + " (" + hr + "): " + caption);
                if (item != null)
                {
                    // The editor's window shows the document, which becomes the active one.
                    item.Open(EnvDTE.Constants.vsViewKindPrimary);
                    dte.ActiveDocument = item.Document;
                }
                // As clicks on the shapes of the elements named, or on the empty diagram surface.
                DiagramDocView opened = new MonitorSelectionService().CurrentDocumentView as DiagramDocView;
                if (opened != null && opened.CurrentDiagram != null)
                {
                    string[] names = steps.Where(a => a.StartsWith("select=")).SelectMany(a => a.Substring(7).Split(',')).ToArray();
                    List<object> selection = opened.DocData.Store.ElementDirectory.AllElements.OfType<PresentationElement>()
                        .Where(e => { string name; return e.Subject != null && DomainClassInfo.TryGetName(e.Subject, out name) && names.Contains(name); }).Cast<object>().ToList();
                    opened.SetSelectedComponents(names.Length > 0 ? selection : new List<object> { opened.CurrentDiagram });
                    Console.WriteLine("selected: " + (names.Length > 0 ? selection.Count + " shapes" : "the diagram"));
                }
            }
            IMenuCommandService menus = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            CommandID id = FindCommand(types, command);
            MenuCommand menu = id == null ? null : menus.FindCommand(id);
            if (menu == null)
            {
                Console.WriteLine("the command set has no " + command);
                return 2;
            }
            int status = menu.OleStatus;
            Console.WriteLine(command + " (" + id + "): visible " + menu.Visible + ", enabled " + menu.Enabled);
            if (menu.Enabled)
            {
                menu.Invoke();
                Console.WriteLine(command + " run");
                WaitForWindows();
            }
            ModelingDocView active = new MonitorSelectionService().CurrentDocumentView as ModelingDocView;
            if (active != null && active.DocData != null)
            {
                if (steps.Contains("save"))
                {
                    active.DocData.SaveAs(active.DocData.FileName);
                    Console.WriteLine("saved " + active.DocData.FileName);
                    // As the project system does after the save: the item's custom tool writes its code.
                    EnvDTE.ProjectItem saved = dte.Solution.FindProjectItem(active.DocData.FileName);
                    if (saved != null)
                    {
                        ((ProjectItemStandIn)StandIn.Target(saved)).RunCustomTool();
                    }
                }
                foreach (var group in active.DocData.Store.ElementDirectory.AllElements.GroupBy(e => e.GetType().Name).OrderBy(g => g.Key))
                {
                    Console.WriteLine("model: " + group.Count() + " " + group.Key);
                }
            }
            Report(dte, folder, before);
            return 0;
        }

        /// <summary>
        /// A tool window that a command showed stays on the screen, and the run waits, as for a
        /// dialog, until the user has closed every one (closing a tool window hides it).
        /// </summary>
        private static void WaitForWindows()
        {
            Func<List<System.Windows.Forms.Form>> shown = () => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible).ToList();
            foreach (System.Windows.Forms.Form form in shown())
            {
                Console.WriteLine("window shown: " + form.Text);
            }
            while (shown().Count > 0)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>The command of a name (a field of the package's Constants, a standard command) or of an id.</summary>
        private static CommandID FindCommand(Type[] types, string command)
        {
            Type constants = types.First(t => t.FullName == "Telerik.Data.Dsl.DslPackage.Constants");
            string[] parts = command.Split(':');
            int number;
            if (int.TryParse(parts.Last().StartsWith("0x") ? parts.Last().Substring(2) : parts.Last(), parts.Last().StartsWith("0x") ? NumberStyles.HexNumber : NumberStyles.Integer, null, out number))
            {
                return new CommandID(parts.Length > 1 ? new Guid(parts[0]) : (Guid)constants.GetField("guidEntityDiagramsCommandSet").GetValue(null), number);
            }
            return new[] { constants, typeof(StandardCommands), typeof(CommonModelingCommands) }.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => f.FieldType == typeof(CommandID) && (string.Equals(f.Name, command + "CommandId", StringComparison.OrdinalIgnoreCase) || string.Equals(f.Name, command, StringComparison.OrdinalIgnoreCase)))
                .Select(f => (CommandID)f.GetValue(null)).FirstOrDefault();
        }
    }
}
