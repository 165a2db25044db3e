/*
 * Tests the association editor's data model and its conceptual page without their WPF views. Each
 * test builds metadata for two classes and sets it on a diagram DomainModel created inside a
 * committed store transaction. A DslBridge over that DomainModel gives the editor the model and
 * its naming settings. The first test chooses types and key members on AssociationDataModel and
 * builds a new association. The second test puts an existing join-table association into a session
 * container, activates the conceptual page with that session, and checks the names the page shows.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class AssociationEditorTests
    {
        /// <summary>
        /// The association editor (its pages need WPF) keeps its choices in the data model and builds
        /// the association from it when the dialog is accepted.
        /// </summary>
        [Fact]
        public void NewForeignKeyAssociationGetsEndsNamedByTheModelsRulesAndPairsTheChosenKeys()
        {
            var model = new MetadataContainer("Shop");
            var order = new MetaPersistentType { Name = "Order", Namespace = "Shop" };
            var customer = new MetaPersistentType { Name = "Customer", Namespace = "Shop" };
            var customerId = new MetaPrimitiveMember("customerId", "CustomerId", new MetaPrimitiveType(typeof(int)));
            var id = new MetaPrimitiveMember("id", "Id", new MetaPrimitiveType(typeof(int))) { IsIdentity = true };
            order.Members.Add(customerId);
            customer.Members.Add(id);
            model.PersistentTypes.Add(order);
            model.PersistentTypes.Add(customer);
            // Elements of a modeling store can only be created inside a transaction, so the
            // DomainModel is made in one that is committed before use.
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel diagramModel;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("model"))
            {
                diagramModel = new DomainModel(store) { OpenAccessMetadata = model };
                transaction.Commit();
            }
            // Pluralizing collection ends is what turns the collection end on Customer into
            // "Orders" rather than "Order".
            diagramModel.Settings.NamingSettings.NavigationPropertyRules.PluralizationModeCollections = PluralizationModes.Pluralize;

            // The source is Order, which holds the foreign key CustomerId; the target is Customer,
            // whose Id is the identity.
            var data = new AssociationDataModel { Bridge = new DslBridge(diagramModel) };
            data.SourcePersistentType = order;
            data.TargetPersistentType = customer;
            data.SourceMembers = new List<MetaPrimitiveMember> { customerId };
            data.TargetMembers = new List<MetaPrimitiveMember> { id };
            MetaAssociation association = data.GetNewAssociation();

            // In the result, the source end on Order is named after the target class ("Customer"),
            // and the target end on Customer is the pluralized source ("Orders").
            Assert.Equal(AssociationType.Association, association.AssociationType);
            Assert.Equal("Customer", association.SourceEnd.PropertyName);
            Assert.Equal("Orders", association.TargetEnd.PropertyName);
            // Assert.Single checks that there is one part and returns it, pairing the chosen
            // foreign key member with the chosen identity member by reference.
            MetaAssociationPart part = Assert.Single(association.AssociationParts);
            Assert.Same(customerId, part.ForeignKeyMember);
            Assert.Same(id, part.IdentityMember);
        }

        /// <summary>
        /// The conceptual page, shown for an existing join-table association, keeps the ends' stored names.
        /// </summary>
        [Fact]
        public void ConceptualPageShowingAnExistingJoinTableAssociationKeepsItsStoredNames()
        {
            var model = new MetadataContainer("Shop");
            var order = new MetaPersistentType { Name = "Order", Namespace = "Shop" };
            var product = new MetaPersistentType { Name = "Product", Namespace = "Shop" };
            order.Members.Add(new MetaPrimitiveMember("id", "Id", new MetaPrimitiveType(typeof(int))) { IsIdentity = true });
            product.Members.Add(new MetaPrimitiveMember("id", "Id", new MetaPrimitiveType(typeof(int))) { IsIdentity = true });
            model.PersistentTypes.Add(order);
            model.PersistentTypes.Add(product);
            var lines = new MetaNavigationMember { Name = "lines", PropertyName = "Lines" };
            var buyers = new MetaNavigationMember { Name = "buyers", PropertyName = "Buyers" };
            // Order is the source with end lines (property Lines), and Product is the target with
            // end buyers (property Buyers).
            var existing = new MetaJoinTableAssociation("OrderProduct", AssociationType.Association, order, product, lines, buyers, null, null, false, null);
            model.Associations.Add(existing);
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel diagramModel;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("model"))
            {
                diagramModel = new DomainModel(store) { OpenAccessMetadata = model };
                transaction.Commit();
            }
            var bridge = new DslBridge(diagramModel);
            var data = new AssociationDataModel { Bridge = bridge, ExistingAssociation = existing };
            var session = new StoreDataContainer();
            // The data model and the bridge go into the session under these keys, and Activate
            // receives that session.
            session.SetData("AssociationDataModel", data);
            session.SetData("DslBridge", bridge);

            // The page already shows the two classes, as the dialog leaves it.
            var page = new AssociationConceptualViewModel(new ConceptualView()) { Bridge = bridge, TargetPersistentType = product };
            page.SourcePersistentType = order;
            page.Activate(session);

            // For the existing join-table association, the page shows the stored property names of
            // the ends.
            Assert.True(page.IsJoinTableAssociation);
            Assert.Equal("Lines", page.SourcePropertyName);
            Assert.Equal("Buyers", page.TargetPropertyName);
        }

        /// <summary>
        /// The page needs a view object, and this one has only the DataContext property of the
        /// interface.
        /// </summary>
        private class ConceptualView : Telerik.OpenAccess.Common.UI.IAssociationConceptualView
        {
            public object DataContext { get; set; }
        }
    }
}
