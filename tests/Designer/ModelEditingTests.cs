/*
 * Exercises the designer's model rules on a store holding a DomainModel named ShopModel in
 * namespace Shop. xUnit creates a new instance per test, so each test gets a fresh one from the
 * constructor. AddClass adds a class and its properties in one committed transaction, so the rules
 * that run on commit have already set namespaces, field names and context entity sets before the
 * assertions read them. The tests cover adding, connecting, inheriting, validating, renaming and
 * deleting. The last one builds its own store with the diagram domain model so that shapes and
 * connectors can be checked.
 */
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Telerik.Data.Dsl;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class ModelEditingTests
    {
        /// <summary>
        /// One store per test instance; every change to it below happens inside a transaction.
        /// </summary>
        private readonly Store store = new Store(typeof(EntityDiagramsDomainModel));
        private readonly DomainModel model;

        public ModelEditingTests()
        {
            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("model"))
            {
                this.model = new DomainModel(this.store);
                this.model.Name = "ShopModel";
                this.model.Namespace = "Shop";
                transaction.Commit();
            }
        }

        /// <summary>
        /// Adds the class and all its properties in one transaction named after the class and
        /// returns the element once it is committed.
        /// </summary>
        private DomainClass AddClass(string name, params string[] properties)
        {
            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("add " + name))
            {
                DomainClass added = new DomainClass(this.store);
                added.Name = name;
                this.model.Types.Add(added);
                foreach (string property in properties)
                {
                    Property p = new Property(this.store);
                    p.Name = property;
                    added.Properties.Add(p);
                }
                transaction.Commit();
                return added;
            }
        }

        [Fact]
        public void AddedClassTakesTheModelsNamespaceAContextEndpointAndFieldNames()
        {
            DomainClass order = this.AddClass("Order", "Total");

            Assert.Equal("Shop", order.Namespace);
            // The field name is derived from the property name: "Total" gives "_total".
            Assert.Equal("_total", order.Properties.Single().FieldName);
            // Adding a class also adds one entity set to the model's DomainContext, whose Type is
            // the class name.
            EntitySetProperty endpoint = Assert.Single(this.model.DomainContext.EntitySets);
            Assert.Equal("Order", endpoint.Type);
        }

        [Fact]
        public void AssociationToolConnectsTwoClasses()
        {
            DomainClass order = this.AddClass("Order");
            DomainClass customer = this.AddClass("Customer");
            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("connect"))
            {
                // The first argument becomes the association's source and the second its target.
                ConnectAssociation.Connect(order, customer);
                transaction.Commit();
            }

            Association association = Assert.Single(Association.GetLinks(order, customer));
            Assert.Same(customer, association.Target);
        }

        [Fact]
        public void InheritanceToolLinksBaseAndDerivedAndRefusesASecondBase()
        {
            DomainClass order = this.AddClass("Order");
            DomainClass bigOrder = this.AddClass("BigOrder");
            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("inherit"))
            {
                // The first argument is the base class and the second the derived one.
                ConnectGeneralization.Connect(order, bigOrder);
                transaction.Commit();
            }

            Assert.Same(order, Inheritance.GetLinkToBaseType(bigOrder).BaseType);
            // bigOrder already has a base, so linking Customer as another base is refused.
            Assert.False(ConnectGeneralization.CanAcceptSourceAndTarget(this.AddClass("Customer"), bigOrder));
        }

        [Fact]
        public void ValidationPassesAValidModelAndReportsADuplicateProperty()
        {
            DomainClass order = this.AddClass("Order", "Total");
            // A single property with a unique name passes validation in the Menu category.
            Assert.True(new ValidationController().Validate(this.store, ValidationCategories.Menu));

            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("duplicate"))
            {
                Property duplicate = new Property(this.store);
                duplicate.Name = "Total";
                order.Properties.Add(duplicate);
                transaction.Commit();
            }
            // A new controller is used so its ErrorMessages hold only this run's results.
            ValidationController controller = new ValidationController();

            Assert.False(controller.Validate(this.store, ValidationCategories.Menu));
            // The duplicate is reported under code "ClassDiagramError 02", lists the class among
            // its elements and quotes both the class and the property name.
            Assert.Contains(controller.ErrorMessages, m => m.Code == "ClassDiagramError 02" && m.Elements.Contains(order) && m.Description.Contains("'Order'") && m.Description.Contains("'Total'"));
        }

        [Fact]
        public void RenamedModelRenamesItsContext()
        {
            this.AddClass("Order");
            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("rename"))
            {
                // Renaming the model renames its DomainContext to match when the transaction
                // commits.
                this.model.Name = "StoreModel";
                transaction.Commit();
            }

            Assert.Equal("StoreModel", this.model.DomainContext.Name);
        }

        [Fact]
        public void DeletedClassLeavesTheContextAndTakesItsAssociation()
        {
            DomainClass order = this.AddClass("Order");
            DomainClass customer = this.AddClass("Customer");
            using (Transaction transaction = this.store.TransactionManager.BeginTransaction("delete"))
            {
                // Connecting and deleting in one transaction: on commit, the association goes with
                // the deleted class and only Order's entity set remains.
                ConnectAssociation.Connect(order, customer);
                customer.Delete();
                transaction.Commit();
            }

            Assert.Equal("Order", Assert.Single(this.model.DomainContext.EntitySets).Type);
            Assert.Empty(this.store.ElementDirectory.FindElements<Association>());
        }

        [Fact]
        public void DiagramRulesGiveAddedClassesShapesAndTheirAssociationAConnector()
        {
            // Shapes and connectors need the core design surface domain model alongside the
            // entity-diagrams one.
            Store diagramStore = new Store(typeof(CoreDesignSurfaceDomainModel), typeof(EntityDiagramsDomainModel));
            EntityDiagramsDiagram diagram;
            DomainClass order;
            DomainClass customer;
            using (Transaction transaction = diagramStore.TransactionManager.BeginTransaction("model"))
            {
                DomainModel diagramModel = new DomainModel(diagramStore);
                diagram = new EntityDiagramsDiagram(diagramStore);
                diagram.ModelElement = diagramModel;
                order = new DomainClass(diagramStore);
                customer = new DomainClass(diagramStore);
                diagramModel.Types.Add(order);
                diagramModel.Types.Add(customer);
                // Enabled inside the same transaction, after the classes were added; the
                // assertions show shapes are still made for both classes and a connector for the
                // association.
                EntityDiagramsDomainModel.EnableDiagramRules(diagramStore);
                ConnectAssociation.Connect(order, customer);
                transaction.Commit();
            }

            // The shapes appear in the order the classes were added to the model.
            Assert.Equal(new ModelElement[] { order, customer }, diagram.NestedChildShapes.OfType<ClassShape>().Select(s => s.ModelElement));
            AssociationConnector connector = diagram.NestedChildShapes.OfType<AssociationConnector>().Single();
            // The connector starts at the shape of the association's source class.
            Assert.Same(order, connector.FromShape.ModelElement);
        }
    }
}
