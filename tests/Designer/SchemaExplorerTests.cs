/*
 * Loads the sample Shop model with two tables added that name no schema, then fills a WinForms
 * tree the way the schema explorer does. It checks that such tables are grouped under a single
 * schema node named Default. The model is loaded in a serializing store transaction.
 * SchemaTreeViewBuilder then adds schema nodes under a root built from the metamodel's name.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using Telerik.VS.Data.Design;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class SchemaExplorerTests
    {
        [Fact]
        public void TablesThatNameNoSchemaAreListedUnderDefault()
        {
            string rlinq = Path.Combine(Samples.CopyOfShop(), "Shop", "Shop.rlinq");
            // The sample's model with the tables Product and Category, neither naming a schema.
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace("UseDefaultMapping=\"False\">", "UseDefaultMapping=\"False\">"
                + "<Item Kind=\"Telerik.OpenAccess.Metadata.Relational.MetaTable\" Id=\"6d1f5b3e-0c1a-4c55-9f43-3f0c6f3a0a01\" Name=\"Product\" UseDefaultMapping=\"False\" />"
                + "<Item Kind=\"Telerik.OpenAccess.Metadata.Relational.MetaTable\" Id=\"6d1f5b3e-0c1a-4c55-9f43-3f0c6f3a0a02\" Name=\"Category\" UseDefaultMapping=\"False\" />"));
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel model;
            // The true argument marks the transaction as serializing, which is what loading a
            // model from a file uses.
            using (Transaction transaction = store.TransactionManager.BeginTransaction("load", true))
            {
                model = EntityDiagramsSerializationHelper.Instance.LoadModel(new SerializationResult(), store, rlinq, null, null, null);
                transaction.Commit();
            }

            // As the schema explorer fills its tree.
            TreeView tree = new TreeView();
            ModelRootTreeNode root = new ModelRootTreeNode(model.Bridge.MetaModel.Name);
            tree.Nodes.Add(root);
            new SchemaTreeViewBuilder(tree).BuildSchemaNodes(root, model.Bridge.MetaModel);

            TreeNode schema = Assert.Single(root.Nodes.Cast<TreeNode>());
            Assert.Equal("Default", schema.Text);
            GroupTablesTreeNode tables = schema.Nodes.OfType<GroupTablesTreeNode>().Single();
            // Tables keep the order they were written in the file, not alphabetical order.
            Assert.Equal(new[] { "Product", "Category" }, tables.Nodes.Cast<TreeNode>().Select(n => n.Text));
        }
    }
}
