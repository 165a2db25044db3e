using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.Data.Dsl;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class PackageTests
    {
        private static readonly Assembly Tooling = typeof(EntityDiagramsDomainModel).Assembly;

        private static string CopyShopModel()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../samples/Shop/Shop/Shop.rlinq");
            File.Copy(sample, file);
            File.Copy(sample + ".diagram", file + ".diagram");
            return file;
        }

        private static object Create(string type, params object[] args)
        {
            return Activator.CreateInstance(Tooling.GetType("Telerik.Data.Dsl.DslPackage." + type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        [Fact]
        public void DocDataOpensTheShopModelWithItsDiagram()
        {
            string file = CopyShopModel();
            Dte dte = new Dte(Path.GetTempPath());
            ModelingDocData docData = (ModelingDocData)Create("EntityDiagramsDocData", (IServiceProvider)dte.Proxy, Guid.NewGuid());

            docData.LoadFile(file);

            DomainModel model = Assert.IsType<DomainModel>(docData.RootElement);
            Assert.Equal(new[] { "Category", "Product" }, model.Types.Select(t => t.Name).OrderBy(n => n));
            EntityDiagramsDiagram diagram = Assert.Single(docData.Store.ElementDirectory.FindElements<EntityDiagramsDiagram>());
            Assert.Equal(3, diagram.NestedChildShapes.Count);
        }

        [Fact]
        public void AddEntityCommandOfThePackagesCommandSetAddsAClassWithItsShape()
        {
            string file = CopyShopModel();
            // What the package's Initialize builds over itself: its editor factory and its command set.
            object package = Create("EntityDiagramsPackage");
            IVsEditorFactory factory = (IVsEditorFactory)Create("EntityDiagramsEditorFactory", package);
            object commandSet = Create("EntityDiagramsCommandSet", package);
            commandSet.GetType().GetMethod("Initialize").Invoke(commandSet, null);
            IntPtr view, data;
            string caption;
            Guid commandUI;
            int flags;
            factory.CreateEditorInstance(0, file, string.Empty, null, 0, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
            DiagramDocView docView = (DiagramDocView)new MonitorSelectionService().CurrentDocumentView;
            docView.SetSelectedComponents(new object[] { docView.CurrentDiagram });
            CommandID addEntity = (CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("AddEntityCommandId").GetValue(null);
            MenuCommand command = ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(addEntity);

            command.Invoke();

            DomainModel model = (DomainModel)docView.DocData.RootElement;
            Assert.Equal(3, model.Types.OfType<DomainClass>().Count());
            Assert.Equal(4, docView.CurrentDiagram.NestedChildShapes.Count);
        }

        [Fact]
        public void LayoutCommandMovesTheOverlappingShapesApartAndRoutesTheConnectorBetweenThem()
        {
            // The sample's two class shapes lie on each other at the origin.
            string file = CopyShopModel();
            object package = Create("EntityDiagramsPackage");
            IVsEditorFactory factory = (IVsEditorFactory)Create("EntityDiagramsEditorFactory", package);
            object commandSet = Create("EntityDiagramsCommandSet", package);
            commandSet.GetType().GetMethod("Initialize").Invoke(commandSet, null);
            IntPtr view, data;
            string caption;
            Guid commandUI;
            int flags;
            factory.CreateEditorInstance(0, file, string.Empty, null, 0, IntPtr.Zero, out view, out data, out caption, out commandUI, out flags);
            DiagramDocView docView = (DiagramDocView)new MonitorSelectionService().CurrentDocumentView;
            docView.SetSelectedComponents(new object[] { docView.CurrentDiagram });
            CommandID layout = (CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("LayoutDiagramCommandId").GetValue(null);

            ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(layout).Invoke();

            RectangleD[] classes = docView.CurrentDiagram.NestedChildShapes.OfType<ClassShape>().Select(s => s.AbsoluteBounds).ToArray();
            Assert.Equal(2, classes.Length);
            Assert.All(classes, r => Assert.True(r.Width > 0 && r.Height > 0));
            Assert.True(classes[0].Right <= classes[1].Left || classes[1].Right <= classes[0].Left || classes[0].Bottom <= classes[1].Top || classes[1].Bottom <= classes[0].Top);
            RectangleD connector = docView.CurrentDiagram.NestedChildShapes.OfType<AssociationConnector>().Single().AbsoluteBounds;
            Assert.Equal(Math.Min(classes[0].Right, classes[1].Right), connector.Left, 6);
            Assert.Equal(Math.Max(classes[0].Left, classes[1].Left), connector.Right, 6);
        }
    }
}
