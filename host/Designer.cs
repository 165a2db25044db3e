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
                EnvDTE.ProjectItem item = dte.Solution.FindProjectItem(path);
                if (item != null)
                {
                    // As the shell opens a project's document, through the package's editor; the
                    // editor's window shows the document, which becomes the active one.
                    try
                    {
                        item.Open(EnvDTE.Constants.vsViewKindPrimary);
                        dte.ActiveDocument = item.Document;
                        Console.WriteLine("opened " + model);
                    }
                    catch (System.Runtime.InteropServices.COMException e)
                    {
                        Console.WriteLine("opened " + model + " (" + e.ErrorCode + "): " + e.Message);
                    }
                }
                else
                {
                    IVsEditorFactory factory = dte.Shell.EditorFactories.Values.Single();
                    IntPtr view, data;
                    string caption;
                    Guid commandUI;
                    int flags;
                    int hr = factory.CreateEditorInstance(0, path, string.Empty, null, 0, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
                    Console.WriteLine("opened " + model + " (" + hr + "): " + caption);
                }
                // As clicks on the shapes of the elements named, on a class's property in its
                // compartment (Class.Property: the property itself is selected), or on the empty diagram surface.
                DiagramDocView opened = new MonitorSelectionService().CurrentDocumentView as DiagramDocView;
                if (opened != null && opened.CurrentDiagram != null)
                {
                    string[] names = steps.Where(a => a.StartsWith("select=")).SelectMany(a => a.Substring(7).Split(',')).ToArray();
                    IEnumerable<ModelElement> elements = opened.DocData.Store.ElementDirectory.AllElements;
                    // In the order named: the first is the selection's primary item.
                    List<object> selection = names.SelectMany(n => elements.OfType<PresentationElement>()
                        .Where(e => NameOf(e.Subject) == n)).Cast<object>().ToList();
                    List<object> items = names.SelectMany(n => elements
                        .Where(e => NameOf(DomainClassInfo.FindEmbeddingElement(e)) + "." + NameOf(e) == n)).Cast<object>().ToList();
                    opened.SetSelectedComponents(names.Length > 0 ? selection.Concat(items).ToList() : new List<object> { opened.CurrentDiagram });
                    Console.WriteLine("selected: " + (names.Length > 0 ? selection.Count + " shapes, " + items.Count + " compartment items" : "the diagram"));
                }
            }
            IMenuCommandService menus = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            CommandID id = command.StartsWith("tool=") ? null : FindCommand(types, command);
            MenuCommand menu = id == null ? null : menus.FindCommand(id);
            if (command.StartsWith("tool="))
            {
                UseTool(package, command.Substring(5));
            }
            else if (menu == null)
            {
                Console.WriteLine("the command set has no " + command);
                return 2;
            }
            else
            {
                int status = menu.OleStatus;
                Console.WriteLine(command + " (" + id + "): visible " + menu.Visible + ", enabled " + menu.Enabled);
                // A user can click only a visible, enabled menu item.
                if (menu.Visible && menu.Enabled)
                {
                    menu.Invoke();
                    Console.WriteLine(command + " run");
                    WaitForWindows();
                }
                else
                {
                    Console.WriteLine(command + " not run: the command is " + (menu.Visible ? "not enabled" : "hidden"));
                }
            }
            ModelingDocView active = new MonitorSelectionService().CurrentDocumentView as ModelingDocView;
            if (active != null && active.DocData != null)
            {
                if (steps.Contains("save"))
                {
                    SaveModel(dte, active.DocData);
                }
                foreach (var group in active.DocData.Store.ElementDirectory.AllElements.GroupBy(e => e.GetType().Name).OrderBy(g => g.Key))
                {
                    Console.WriteLine("model: " + group.Count() + " " + group.Key);
                }
            }
            // Visual Studio asks to save what changed when it closes the solution; its default answer is yes.
            dte.SolutionObject.Close(true);
            Report(dte, folder, before);
            return 0;
        }

        /// <summary>Saves the open model as the user does.</summary>
        private static void SaveModel(Dte dte, ModelingDocData model)
        {
            model.SaveAs(model.FileName);
            Console.WriteLine("saved " + model.FileName);
            // As the project system does after the save: the item's custom tool writes its code.
            EnvDTE.ProjectItem saved = dte.Solution.FindProjectItem(model.FileName);
            if (saved != null)
            {
                ((ProjectItemStandIn)StandIn.Target(saved)).RunCustomTool();
            }
        }

        private static string NameOf(ModelElement element)
        {
            string name;
            return element != null && DomainClassInfo.TryGetName(element, out name) ? name : null;
        }

        /// <summary>
        /// As a drag from the designer's toolbox, its item named after the package's registration
        /// ("Inheritance" for its InheritanceToolToolboxItem): the item is selected in the toolbox
        /// and the mouse enters the diagram, which takes the item's connect action; a connector
        /// item ("Item:From,To") is then drawn from the shape of one named element to another's,
        /// an element item ("Comment") dropped on the diagram.
        /// Visual Studio gets the item from the package's GetToolboxItemData through
        /// ToolboxItemContainer, which Mono does not implement, so the package's toolbox helper
        /// builds it here, as it does there, in a store of its own.
        /// </summary>
        private static void UseTool(IVsPackage package, string tool)
        {
            string[] parts = tool.Split(new[] { ':' }, 2);
            string itemId = package.GetType().GetCustomAttributes(typeof(Microsoft.VisualStudio.Shell.ProvideStaticToolboxItemAttribute), true)
                .Cast<Microsoft.VisualStudio.Shell.ProvideStaticToolboxItemAttribute>().Select(a => a.Id).FirstOrDefault(i => i == parts[0] || i.EndsWith("." + parts[0] + "ToolToolboxItem"));
            DiagramDocView view = new MonitorSelectionService().CurrentDocumentView as DiagramDocView;
            if (itemId == null || view == null || view.CurrentDiagram == null)
            {
                Console.WriteLine(itemId == null ? "the toolbox has no " + parts[0] : "no diagram is open");
                return;
            }
            Store store = new Store((IServiceProvider)package, typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel));
            Microsoft.VisualStudio.Modeling.Design.ModelingToolboxItem item;
            using (store.TransactionManager.BeginTransaction("CreateToolboxItems"))
            {
                item = new Telerik.Data.Dsl.EntityDiagramsToolboxHelper((IServiceProvider)package).GetToolboxItem(itemId, store);
            }
            Diagram diagram = view.CurrentDiagram;
            DiagramClientView client = diagram.ActiveDiagramView.DiagramClientView;
            diagram.ActiveDiagramView.SelectedToolboxItem = item;
            diagram.OnViewMouseEnter(new DiagramPointEventArgs(client, new PointD(0, 0)));
            ConnectAction action = client.ActiveMouseAction as ConnectAction;
            Console.WriteLine("toolbox item " + itemId + (action != null ? ", connect action " + action.GetType().Name : string.Empty));
            string[] ends = parts.Length > 1 ? parts[1].Split(',') : new string[0];
            if (action != null && ends.Length == 2)
            {
                ShapeElement[] shapes = ends.Select(n => diagram.NestedChildShapes.FirstOrDefault(s => NameOf(s.ModelElement) == n)).ToArray();
                string warning = null;
                bool made = shapes.All(s => s != null) && action.DrawConnection(client, shapes[0], shapes[1], out warning);
                Console.WriteLine(made ? "connected " + ends[0] + " to " + ends[1] : "not connected: " + (shapes.Any(s => s == null) ? "no shape for " + ends[Array.IndexOf(shapes, null)] : warning));
            }
            else if (item.Prototype != null)
            {
                // The item dragged over the diagram and dropped on it, with the data a toolbox drag carries.
                var drag = new Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.DiagramDragEventArgs(client, new PointD(0, 0), new System.Windows.Forms.DataObject(ElementGroupPrototype.DefaultDataFormatName, item.Prototype));
                drag.AllowedEffect = System.Windows.Forms.DragDropEffects.Copy;
                diagram.OnDragOver(drag);
                if (drag.Effect != System.Windows.Forms.DragDropEffects.None)
                {
                    diagram.OnDragDrop(drag);
                }
                Console.WriteLine(drag.Effect != System.Windows.Forms.DragDropEffects.None ? "dropped on the diagram" : "not dropped: the diagram does not take it");
            }
            diagram.ActiveDiagramView.SelectedToolboxItem = null;
        }

        /// <summary>
        /// A tool window that a command showed stays on the screen, and the run waits, as for a
        /// dialog, until the user has closed every one (closing a tool window hides it).
        /// </summary>
        private static void WaitForWindows()
        {
            Func<List<System.Windows.Forms.Form>> shown = () => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Visible && f.TopLevel).ToList();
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
