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
                ConnectAssociation.Connect(product, category);
                transaction.Commit();
            }
            SerializationResult saved = new SerializationResult();
            EntityDiagramsSerializationHelper.Instance.SaveModel(saved, model, file);
            Assert.False(saved.Failed);

            Store other = new Store(typeof(EntityDiagramsDomainModel));
            SerializationResult loaded = new SerializationResult();
            DomainModel read;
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
        public void DiagramSavedWithItsModelLoadsBackOnTheModel()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            Store store = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(EntityDiagramsDomainModel));
            DomainModel model;
            EntityDiagramsDiagram diagram;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("build"))
            {
                model = new DomainModel(store);
                diagram = new EntityDiagramsDiagram(store);
                diagram.ModelElement = model;
                transaction.Commit();
            }
            SerializationResult saved = new SerializationResult();
            EntityDiagramsSerializationHelper.Instance.SaveModelAndDiagram(saved, model, file, diagram, file + ".diagram");

            Store other = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(EntityDiagramsDomainModel));
            SerializationResult loaded = new SerializationResult();
            DomainModel read;
            using (Transaction transaction = other.TransactionManager.BeginTransaction("load", true))
            {
                read = EntityDiagramsSerializationHelper.Instance.LoadModelAndDiagram(loaded, other, file, file + ".diagram", null, null, null);
                transaction.Commit();
            }
            Assert.False(saved.Failed || loaded.Failed);
            Assert.Same(read, Assert.Single(other.ElementDirectory.FindElements<EntityDiagramsDiagram>()).ModelElement);
        }
    }
}
