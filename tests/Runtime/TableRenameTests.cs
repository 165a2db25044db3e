/*
 * Two tests call the table editor's non-public members by reflection. The first builds a one-table
 * model with Product mapped to it and clones the table as the editor does. It then renames the
 * clone, gives it a schema, and runs ApplyChangesToTable. The change must land on the original
 * table object, so that the container, the class and its member's column keep sharing one table.
 * The second test types the name of another schema-less table into the editor and checks that the
 * editor's name check rejects it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.Data.Dsl.DslPackage;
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
            MetaTable table = new MetaTable("Product") { FullName = "Product" };
            MetaColumn id = new MetaColumn("Id", "int", false, null, null, table, true, false, false, null, null);
            container.Tables.Add(table);
            MetaPersistentType product = new MetaPersistentType("Product", "Shop", table);
            product.Members.Add(new MetaPrimitiveMember("id", "Id", null) { Column = id });
            container.PersistentTypes.Add(product);
            // The editor works on a clone, so the rename and schema set on working leave the model
            // untouched until ApplyChangesToTable copies them across.
            MetaTable working = MetadataWorker.CloneMetaTable(table, container);
            working.Name = "Products";
            working.SchemaName = "sales";

            // What the table editor's OK runs on the model (DomainModelHelper.InvokeTableEditor).
            typeof(Telerik.Data.Dsl.EntityDiagramsDomainModel).Assembly.GetType("Telerik.Data.Dsl.DslPackage.DomainModelHelper")
                .GetMethod("ApplyChangesToTable", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { working, table, container, new Dictionary<string, string>() });

            // Single proves that no second table was added under the new name, and Same proves
            // that the original object was kept rather than replaced.
            Assert.Same(table, Assert.Single(container.Tables));
            Assert.Equal("Products", product.Table.Name);
            Assert.Equal("sales", product.Table.SchemaName);
            // FullName is expected to be rebuilt as schema, dot, name: "sales" + "." + "Products".
            Assert.Equal("sales.Products", product.Table.FullName);
            // The member's column and the column's table must still be the original objects after
            // the rename.
            Assert.Same(id, ((MetaPrimitiveMember)product.Members.Single()).Column);
            Assert.Same(table, id.Table);
        }

        [Fact]
        public void TheTableEditorRefusesARenameToTheNameOfATableThatNamesNoSchema()
        {
            MetadataContainer container = new MetadataContainer();
            MetaTable table = new MetaTable("product");
            new MetaColumn("id", "int", false, null, null, table, true, false, false, null, null);
            container.Tables.Add(table);
            // This second table, also without a schema, is the name the rename will clash with.
            container.Tables.Add(new MetaTable("category"));
            MetaTable working = MetadataWorker.CloneMetaTable(table, container);
            TableEditorController editor = new TableEditorController(working, container);
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            ((TextBox)typeof(TableEditor).GetProperty("TextBoxTableName", flags).GetValue(editor.View, null)).Text = "category";

            // What the table editor's OK runs before it closes (buttonOK_Click); the Schema box is left empty.
            typeof(TableEditorController).GetMethod("UpdateSettingsFromGui", flags).Invoke(editor, null);
            // After UpdateSettingsFromGui the clone is named category with an empty schema, the
            // same as the existing table, so validation must return false.
            Assert.False((bool)typeof(TableEditorController).GetMethod("IsTableNameValid", flags).Invoke(editor, new object[] { working }));
        }
    }
}
