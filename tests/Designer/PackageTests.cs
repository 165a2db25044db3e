using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Telerik.Data.Dsl;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class PackageTests
    {
        /// <summary>
        /// The package type and the Constants class are looked up by name in this assembly, and
        /// plug-ins are compiled against its location.
        /// </summary>
        private static readonly Assembly Tooling = typeof(EntityDiagramsDomainModel).Assembly;

        private static string CopyShopModel()
        {
            // A random temporary name gives each test its own copy, so edits made by commands
            // never touch the sample.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            // Climbs four folders from the test's base directory to reach the repository's samples
            // folder.
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../samples/Shop/Shop/Shop.rlinq");
            File.Copy(sample, file);
            // The diagram file is copied beside the model under the same name plus ".diagram", so
            // the copy keeps the same pairing as the sample.
            File.Copy(sample + ".diagram", file + ".diagram");
            return file;
        }

        // As Visual Studio loads the package: the setup's plug-in folder named in the registry,
        // the package sited on the shell, whose Initialize registers its editor factory and command set.
        // A plug-in source given is built into that folder, as a user lays a plug-in there.
        internal static IVsPackage LoadPackage(Dte dte, string plugin = null)
        {
            // A new random install folder is made on every call, and its Extensibility folder is
            // created even without a plug-in, so the package finds it empty.
            string install = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(install, "dsl2010", "Extensibility\\"));
            if (plugin != null)
            {
                // References the tooling assembly, System and the MEF library, and names the
                // output after the source, so ShowSelection.cs becomes ShowSelection.dll in
                // Extensibility.
                CompilerParameters options = new CompilerParameters(new[] { Tooling.Location, "System.dll", "System.ComponentModel.Composition.dll" }, Path.Combine(install, "dsl2010", "Extensibility", Path.GetFileNameWithoutExtension(plugin) + ".dll"));
                // If the source does not build, the test fails here with the compiler errors,
                // before the package is loaded.
                Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromFile(options, plugin).Errors);
            }
            // Each call overwrites this value, so the package reads the install folder of the most
            // recent LoadPackage.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", install);
            // Type.GUID gives the identifier the shell uses to find and load the package.
            Guid guid = Tooling.GetType("Telerik.Data.Dsl.DslPackage.EntityDiagramsPackage").GUID;
            IVsPackage package;
            ((IVsShell)dte.Shell.GetService(typeof(SVsShell))).LoadPackage(ref guid, out package);
            return package;
        }

        // Opens the model as the editor does, with the diagram selected.
        private static DiagramDocView Open(Dte dte, string file)
        {
            IntPtr view, data;
            string caption;
            Guid commandUI;
            int flags;
            // The out values and the returned code are ignored; Single throws unless exactly one
            // editor factory is registered.
            dte.Shell.EditorFactories.Values.Single().CreateEditorInstance(0, file, string.Empty, null, 0, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
            // The view that was just created is taken from the selection monitor's current
            // document view, not from the returned pointer.
            DiagramDocView docView = (DiagramDocView)new MonitorSelectionService().CurrentDocumentView;
            docView.SetSelectedComponents(new object[] { docView.CurrentDiagram });
            return docView;
        }

        [Fact]
        public void DocDataOpensTheShopModelWithItsDiagram()
        {
            string file = CopyShopModel();
            Dte dte = new Dte(Path.GetTempPath());
            LoadPackage(dte);

            ModelingDocData docData = Open(dte, file).DocData;

            DomainModel model = Assert.IsType<DomainModel>(docData.RootElement);
            // Sorting the names makes the check independent of the order in which the model stores
            // its types.
            Assert.Equal(new[] { "Category", "Product" }, model.Types.Select(t => t.Name).OrderBy(n => n));
            EntityDiagramsDiagram diagram = Assert.Single(docData.Store.ElementDirectory.FindElements<EntityDiagramsDiagram>());
            // Three shapes: the two class shapes plus the one association connector that the
            // layout test finds between them.
            Assert.Equal(3, diagram.NestedChildShapes.Count);
        }

        [Fact]
        public void AddEntityCommandOfThePackagesCommandSetAddsAClassWithItsShape()
        {
            string file = CopyShopModel();
            Dte dte = new Dte(Path.GetTempPath());
            IVsPackage package = LoadPackage(dte);
            DiagramDocView docView = Open(dte, file);
            // The field is static, so it is read with a null target.
            CommandID addEntity = (CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("AddEntityCommandId").GetValue(null);
            // FindCommand gives null for an unknown ID, which would make Invoke throw a
            // NullReferenceException.
            MenuCommand command = ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(addEntity);

            command.Invoke();

            DomainModel model = (DomainModel)docView.DocData.RootElement;
            // The sample's two classes become three and its three shapes become four, so one class
            // was added together with its shape.
            Assert.Equal(3, model.Types.OfType<DomainClass>().Count());
            Assert.Equal(4, docView.CurrentDiagram.NestedChildShapes.Count);
        }

        [Fact]
        public void InheritanceLinksTwoInterfacesAddedByThePackagesCommandSet()
        {
            string file = CopyShopModel();
            Dte dte = new Dte(Path.GetTempPath());
            IVsPackage package = LoadPackage(dte);
            DiagramDocView docView = Open(dte, file);
            CommandID addInterface = (CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("AddInterfaceCommandId").GetValue(null);
            MenuCommand command = ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(addInterface);
            command.Invoke();
            // Invoked twice to add two interfaces; OfType then separates them from the sample's
            // classes.
            command.Invoke();
            Interface[] interfaces = ((DomainModel)docView.DocData.RootElement).Types.OfType<Interface>().ToArray();
            Assert.Equal(2, interfaces.Length);

            // Store changes must happen inside a transaction, and disposing one that was not
            // committed rolls its changes back.
            using (Microsoft.VisualStudio.Modeling.Transaction transaction = docView.DocData.Store.TransactionManager.BeginTransaction("inherit"))
            {
                ConnectGeneralization.Connect(interfaces[0], interfaces[1]);
                transaction.Commit();
            }

            Assert.Same(interfaces[0], Inheritance.GetLinkToBaseType(interfaces[1]).BaseType);
        }

        [Fact]
        public void AddDiagramAndAddServiceAreTwoCommandsOfTheCommandSet()
        {
            Type constants = Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants");

            // Only checks that the two IDs are distinct; neither command is invoked.
            Assert.NotEqual(constants.GetField("AddDiagramCommandId").GetValue(null), constants.GetField("AddServiceCommandId").GetValue(null));
        }

        [Fact]
        public void ValidateCommandPrintsTheModelsErrorsFromTheErrorList()
        {
            // The sample's classes have no identity members.
            string file = CopyShopModel();
            Dte dte = new Dte(Path.GetTempPath());
            IVsPackage package = LoadPackage(dte);
            Open(dte, file);
            CommandID validate = (CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("ValidateCommandId").GetValue(null);
            // Console output is captured, and the old writer is restored in finally so a failing
            // command leaves the other tests printing normally.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(validate).Invoke();
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("error list: EC_ERROR " + file + "(0): The persistent type 'ShopModelNS.Category' has no identity member.", printed.ToString());
        }

        [Fact]
        public void LayoutCommandMovesTheOverlappingShapesApartAndAlignLeftLinesThemUpOnThePrimary()
        {
            // The sample's two class shapes lie on each other at the origin.
            string file = CopyShopModel();
            Dte dte = new Dte(Path.GetTempPath());
            IVsPackage package = LoadPackage(dte);
            DiagramDocView docView = Open(dte, file);
            CommandID layout = (CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("LayoutDiagramCommandId").GetValue(null);

            ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(layout).Invoke();

            RectangleD[] classes = docView.CurrentDiagram.NestedChildShapes.OfType<ClassShape>().Select(s => s.AbsoluteBounds).ToArray();
            Assert.Equal(2, classes.Length);
            Assert.All(classes, r => Assert.True(r.Width > 0 && r.Height > 0));
            // The shapes do not overlap: one lies wholly left of, right of, above or below the
            // other.
            Assert.True(classes[0].Right <= classes[1].Left || classes[1].Right <= classes[0].Left || classes[0].Bottom <= classes[1].Top || classes[1].Bottom <= classes[0].Top);
            RectangleD connector = docView.CurrentDiagram.NestedChildShapes.OfType<AssociationConnector>().Single().AbsoluteBounds;
            // The connector spans the horizontal gap to six digits; for shapes spanning 0–2 and
            // 3–5, it runs from 2 to 3.
            Assert.Equal(Math.Min(classes[0].Right, classes[1].Right), connector.Left, 6);
            Assert.Equal(Math.Max(classes[0].Left, classes[1].Left), connector.Right, 6);

            // Both shapes selected, the second first: the command is enabled (status 3), and the
            // primary's left edge is taken by both.
            ClassShape[] shapes = docView.CurrentDiagram.NestedChildShapes.OfType<ClassShape>().Reverse().ToArray();
            docView.SetSelectedComponents(shapes);
            OleMenuCommand alignLeft = (OleMenuCommand)((IMenuCommandService)((IServiceProvider)package)
                .GetService(typeof(IMenuCommandService))).FindCommand(StandardCommands.AlignLeft);
            // Bits 1 and 2 of OleStatus are the supported and enabled flags.
            Assert.Equal(3, alignLeft.OleStatus & 3);
            alignLeft.Invoke();
            // classes holds the bounds from before alignment, so both shapes must now share the
            // primary's original left edge.
            Assert.Equal(new[] { classes[1].Left, classes[1].Left }, shapes.Select(s => s.AbsoluteBounds.Left));
        }

        [Fact]
        public void PluginCommandRunsOnTheItemSelectedInSolutionExplorer()
        {
            // The user has the model open, so Solution Explorer selects its item, and runs the plug-in's command from its menu.
            string shop = Samples.CopyOfShop();
            Dte dte = new Dte(shop);
            IVsPackage package = LoadPackage(dte, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../samples/Plugin/ShowSelection.cs"));
            EnvDTE.ProjectItem item = dte.Solution.FindProjectItem(Path.Combine(shop, "Shop", "Shop.rlinq"));
            item.Open(EnvDTE.Constants.vsViewKindPrimary);
            // Making the opened item the active document gives the plug-in the selection it
            // reports.
            dte.ActiveDocument = item.Document;
            IMenuCommandService menus = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            Guid group = (Guid)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("guidEntityDiagramsCommandSet").GetValue(null);
            // Plug-in commands take IDs counting up from 0x0900; a status of 0 marks an unused
            // slot, and matching by prefix allows for the file name added to the caption.
            OleMenuCommand command = Enumerable.Range(0x0900, 16).Select(id => menus.FindCommand(new CommandID(group, id)) as OleMenuCommand)
                .First(c => c != null && c.OleStatus != 0 && c.Text.StartsWith("Show selection"));
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                command.Invoke();
            }
            finally
            {
                Console.SetOut(console);
            }

            // The caption is completed with the selected item's name once its status has been
            // queried.
            Assert.Equal("Show selection of Shop.rlinq", command.Text);
            // The plug-in reports the item's name and its folder in the copied project.
            Assert.Contains("plug-in: Shop.rlinq in " + Path.Combine(shop, "Shop"), printed.ToString());
        }

        [Fact]
        public void PluginSubGroupsCommandsGetOneMenuCommandEachAsTheirGroupsCommandsDo()
        {
            // A plug-in whose group holds two commands and a sub-group of one, and whose second group
            // holds only a sub-group of one; each command's menu item is captioned with its name.
            string plugin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cs");
            // Group Top holds commands A and B plus sub-group Sub with C; group Empty holds no
            // commands of its own, only Inner with D.
            File.WriteAllText(plugin, @"using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
[Export(typeof(IOpenAccessAddin))]
public class Groups : IOpenAccessAddin
{
    public void Initialize(IServiceContainer serviceContainer) { }
    private static ICommandGroup Group(string name, ICommandGroup sub, params string[] commands)
    {
        CommandGroup group = new CommandGroup() { Name = name };
        foreach (string command in commands)
        {
            ExtensibilityCommand made = new ExtensibilityCommand(command, command, command, 0);
            made.QueryStatus = parameters => new CommandStatus() { Caption = command, Enabled = true, Visible = true };
            group.Commands.Add(made);
        }
        if (sub != null)
        {
            group.Groups.Add(sub);
        }
        return group;
    }
    public IList<ICommandGroup> GetCommands(ContextLevels level)
    {
        return new List<ICommandGroup>() { Group(""Top"", Group(""Sub"", null, ""C""), ""A"", ""B""), Group(""Empty"", Group(""Inner"", null, ""D"")) };
    }
}");
            string shop = Samples.CopyOfShop();
            IVsPackage package = LoadPackage(new Dte(shop), plugin);
            IMenuCommandService menus = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            Guid group = (Guid)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("guidEntityDiagramsCommandSet").GetValue(null);
            // A wider range of 64 IDs is scanned, and only commands with a nonzero status are
            // kept, as active plug-in commands.
            string[] captions = Enumerable.Range(0x0900, 64).Select(id => menus.FindCommand(new CommandID(group, id)) as OleMenuCommand)
                .Where(c => c != null && c.OleStatus != 0).Select(c => c.Text).ToArray();

            int each = captions.Count(c => c == "A");
            // Guards against every count being zero, which would make the next assertion pass
            // trivially.
            Assert.NotEqual(0, each);
            // Sub-group commands C and D must each appear exactly as often as top-level A and B;
            // if A appears once, then B, C and D each appear once.
            Assert.Equal(new[] { each, each, each, each }, new[] { "A", "B", "C", "D" }.Select(n => captions.Count(c => c == n)));
        }
    }
}
