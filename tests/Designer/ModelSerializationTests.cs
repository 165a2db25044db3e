/*
 * Round-trips models through the .rlinq serializer. The first test saves Product, with a Price
 * property and an association to Category, to a temp file. It loads the file into a separate store
 * and expects the class, its property and one association with the same source and target. The
 * second test adds a diagram with a shape per class and a connector for the association, saves
 * model and diagram to two files, and loads both into a fresh store. It expects the connector to
 * be rebuilt against the loaded association and shapes.
 */
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Telerik.Data.Dsl;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class ModelSerializationTests
    {
        [Fact]
        public void ModelSavedBySerializerLoadsBackWithItsClassesPropertiesAndAssociations()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel model;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("build"))
            {
                model = new DomainModel(store);
                DomainClass product = new DomainClass(store);
                product.Name = "Product";
                model.Types.Add(product);
                Property price = new Property(store);
                price.Name = "Price";
                product.Properties.Add(price);
                DomainClass category = new DomainClass(store);
                category.Name = "Category";
                model.Types.Add(category);
                // Product is the source and Category the target, which the assertions after
                // loading check.
                ConnectAssociation.Connect(product, category);
                transaction.Commit();
            }
            SerializationResult saved = new SerializationResult();
            EntityDiagramsSerializationHelper.Instance.SaveModel(saved, model, file);
            // Checked before loading, so a failed save is not reported as a failed load.
            Assert.False(saved.Failed);

            // A separate store makes sure everything asserted below comes from the file rather
            // than from the first store.
            Store other = new Store(typeof(EntityDiagramsDomainModel));
            SerializationResult loaded = new SerializationResult();
            DomainModel read;
            // The second argument opens a serialization transaction, which is the kind of
            // transaction the load runs in.
            using (Transaction transaction = other.TransactionManager.BeginTransaction("load", true))
            {
                read = EntityDiagramsSerializationHelper.Instance.LoadModel(loaded, other, file, null, null, null);
                transaction.Commit();
            }
            Assert.False(loaded.Failed);
            DomainType type = read.Types.Single(t => t.Name == "Product");
            Assert.Equal("Price", Assert.Single(type.Properties).Name);
            Association association = Assert.Single(other.ElementDirectory.FindElements<Association>());
            Assert.Same(type, association.Source);
            Assert.Equal("Category", association.Target.Name);
        }

        [Fact]
        public void DiagramSavedWithItsModelLoadsBackWithItsShapesAndConnectors()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            // Shapes and connectors need the core design surface domain model as well as the
            // entity-diagrams one.
            Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(EntityDiagramsDomainModel));
            DomainModel model;
            EntityDiagramsDiagram diagram;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("build"))
            {
                model = new DomainModel(store);
                DomainClass product = new DomainClass(store);
                product.Name = "Product";
                model.Types.Add(product);
                DomainClass category = new DomainClass(store);
                category.Name = "Category";
                model.Types.Add(category);
                diagram = new EntityDiagramsDiagram(store);
                diagram.ModelElement = model;
                ClassShape productShape = new ClassShape(store);
                productShape.ModelElement = product;
                ClassShape categoryShape = new ClassShape(store);
                categoryShape.ModelElement = category;
                AssociationConnector connector = new AssociationConnector(store);
                // Connect returns the new Association, which becomes the connector's element
                // before the connector is attached from the Product shape to the Category shape.
                connector.ModelElement = ConnectAssociation.Connect(product, category);
                connector.Connect(productShape, categoryShape);
                diagram.NestedChildShapes.Add(productShape);
                diagram.NestedChildShapes.Add(categoryShape);
                diagram.NestedChildShapes.Add(connector);
                transaction.Commit();
            }
            SerializationResult saved = new SerializationResult();
            // The diagram goes to its own file, named after the model with ".diagram" added, and
            // the load below is given the same two paths.
            EntityDiagramsSerializationHelper.Instance.SaveModelAndDiagram(saved, model, file, diagram, file + ".diagram");

            Store other = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(EntityDiagramsDomainModel));
            SerializationResult loaded = new SerializationResult();
            DomainModel read;
            using (Transaction transaction = other.TransactionManager.BeginTransaction("load", true))
            {
                read = EntityDiagramsSerializationHelper.Instance.LoadModelAndDiagram(loaded, other, file, file + ".diagram", null, null, null);
                transaction.Commit();
            }
            // Both results are checked together, so a failed save or a failed load fails the test.
            Assert.False(saved.Failed || loaded.Failed);
            EntityDiagramsDiagram readDiagram = Assert.Single(other.ElementDirectory.FindElements<EntityDiagramsDiagram>());
            Assert.Same(read, readDiagram.ModelElement);
            AssociationConnector readConnector = readDiagram.NestedChildShapes.OfType<AssociationConnector>().Single();
            // The connector must refer to the only association in the loaded store, and its ends
            // must resolve to the loaded Product and Category classes.
            Assert.Same(Assert.Single(other.ElementDirectory.FindElements<Association>()), readConnector.ModelElement);
            Assert.Same(read.Types.Single(t => t.Name == "Product"), readConnector.FromShape.ModelElement);
            Assert.Same(read.Types.Single(t => t.Name == "Category"), readConnector.ToShape.ModelElement);
        }
    }
}
