/*
 * Tests how model metadata is filled in when a model is opened or imported from a database. The
 * first test invokes the internal default-mapping helper by reflection on a MySQL-backed container
 * holding one class with one string field. It expects the field to get a column named after its
 * property, in the class's table. The second test builds two tables, each with an int Id column,
 * and expects the database import to give one domain class per table, in the order the tables were
 * added.
 */
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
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

            // The null-conditional makes an unmapped field fail this assertion rather than throw
            // before reaching it.
            Assert.Equal("Name", name.Column?.Name);
            Assert.Same(product.Table, name.Column.Table);
        }

        [Fact]
        public void TheModelWizardsImportOfTwoTablesGivesTwoClasses()
        {
            MetadataContainer container = new MetadataContainer("Shop") { DefaultNamespace = "Shop" };
            foreach (string name in new[] { "Product", "Customer" })
            {
                MetaTable table = new MetaTable(name);
                new MetaColumn("Id", "int", false, null, null, table, true, false, false, null, null);
                container.Tables.Add(table);
            }
            Telerik.Data.Dsl.DomainModel model;
            // This store exists only so the DomainModel can be created in a committed transaction;
            // the import itself runs after the transaction ends.
            using (Transaction transaction = new Store(typeof(EntityDiagramsDomainModel)).TransactionManager.BeginTransaction())
            {
                model = new Telerik.Data.Dsl.DomainModel(transaction.Store);
                transaction.Commit();
            }

            // What the model wizard's finish runs (ModelItemWizard.UpdateDslModel).
            model.Bridge.InitializeFromDatabase(container, new ModelSettings());

            // "Product" and "Customer" come back in the order their tables were added to the
            // container.
            Assert.Equal(new[] { "Product", "Customer" }, model.Types.Select(t => t.Name));
        }
    }
}
