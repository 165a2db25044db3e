using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Xunit;

namespace Tests.Runtime
{
    public class TableRenameTests
    {
        [Fact]
        public void ATableRenamedInTheTableEditorStaysTheTableOfItsClass()
        {
            MetadataContainer container = new MetadataContainer();
            MetaTable table = new MetaTable("Product");
            MetaColumn id = new MetaColumn("Id", "int", false, null, null, table, true, false, false, null, null);
            container.Tables.Add(table);
            MetaPersistentType product = new MetaPersistentType("Product", "Shop", table);
            product.Members.Add(new MetaPrimitiveMember("id", "Id", null) { Column = id });
            container.PersistentTypes.Add(product);
            MetaTable working = MetadataWorker.CloneMetaTable(table, container);
            working.Name = "Products";
            working.SchemaName = "sales";

            // What the table editor's OK runs on the model (DomainModelHelper.InvokeTableEditor).
            typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel).Assembly.GetType("Telerik.Data.Dsl.DslPackage.DomainModelHelper")
                .GetMethod("ApplyChangesToTable", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { working, table, container, new Dictionary<string, string>() });

            Assert.Same(table, Assert.Single(container.Tables));
            Assert.Equal("Products", product.Table.Name);
            Assert.Equal("sales", product.Table.SchemaName);
            Assert.Same(id, ((MetaPrimitiveMember)product.Members.Single()).Column);
            Assert.Same(table, id.Table);
        }
    }
}
