using System.Reflection;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Xunit;

namespace Tests.Designer
{
    public class DefaultMappingTests
    {
        [Fact]
        public void ADefaultMappedClassesFieldGetsTheColumnOfItsProperty()
        {
            MetadataContainer container = new MetadataContainer("Shop") { BackendType = Backend.MySql };
            MetaPersistentType product = new MetaPersistentType("Product", "Shop");
            MetaPrimitiveMember name = new MetaPrimitiveMember("_name", "Name", new MetaPrimitiveType(typeof(string)));
            product.Members.Add(name);
            container.PersistentTypes.Add(product);

            // What opening a model runs (EntityDiagramsDocData through the package's DefaultMappingHelper).
            typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel).Assembly.GetType("Telerik.OpenAccess.Common.UI.DefaultMappingHelper")
                .GetMethod("ProccessDefaultMapModel", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { container, new BackendConfiguration { Backend = "mysql" }, MetadataWorker.With(container) });

            Assert.Equal("Name", name.Column?.Name);
            Assert.Same(product.Table, name.Column.Table);
        }
    }
}
