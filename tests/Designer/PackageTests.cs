using System;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Shell;
using Telerik.Data.Dsl;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class PackageTests
    {
        [Fact]
        public void DocDataOpensTheShopModelWithItsDiagram()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../samples/Shop/Shop/Shop.rlinq");
            File.Copy(sample, file);
            File.Copy(sample + ".diagram", file + ".diagram");
            Dte dte = new Dte(Path.GetTempPath());
            Type docDataType = typeof(EntityDiagramsDomainModel).Assembly.GetType("Telerik.Data.Dsl.DslPackage.EntityDiagramsDocData");
            ModelingDocData docData = (ModelingDocData)Activator.CreateInstance(docDataType, (IServiceProvider)dte.Proxy, Guid.NewGuid());

            docData.LoadFile(file);

            DomainModel model = Assert.IsType<DomainModel>(docData.RootElement);
            Assert.Equal(new[] { "Category", "Product" }, model.Types.Select(t => t.Name).OrderBy(n => n));
            EntityDiagramsDiagram diagram = Assert.Single(docData.Store.ElementDirectory.FindElements<EntityDiagramsDiagram>());
            Assert.Equal(3, diagram.NestedChildShapes.Count);
        }
    }
}
