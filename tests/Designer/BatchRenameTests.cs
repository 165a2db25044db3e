using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class BatchRenameTests
    {
        /// <summary>
        /// The model operations dialog (its view models need WPF) runs the chosen operation like this:
        /// first as a test run on a clone of the model, which is then dropped, and only if accepted on
        /// the model itself.
        /// </summary>
        private static int Run(IBatchOperation operation, MetadataContainer container, bool testRun)
        {
            operation.MetaItems = container.PersistentTypes.ToList();
            operation.SuppressUpdateNotifications = testRun;
            Assert.True(operation.CanExecute);
            operation.Execute();
            return operation.ItemsAffected;
        }

        [Fact]
        public void BridgesRenameOfTheTestRunLeavesTheModelAndTheAcceptedRunRenamesIt()
        {
            var model = new MetadataContainer("Shop");
            model.PersistentTypes.Add(new MetaPersistentType { Name = "tblOrder", Namespace = "Shop" });
            model.PersistentTypes.Add(new MetaPersistentType { Name = "Customer", Namespace = "Shop" });
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel diagramModel;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("model"))
            {
                diagramModel = new DomainModel(store);
                transaction.Commit();
            }
            IBatchOperation rename = new DslBridge(diagramModel).BatchOperationProvider.GetClassBatchOperations().Single(o => o is RenameClassOperation);
            ((IRenameOperation)rename).NamingRules.RemovePrefix = "tbl";

            MetadataContainer clone = MetadataWorker.CloneMetadataContainer(model);
            Assert.Equal(1, Run(rename, clone, true));
            Assert.Equal(new[] { "Order", "Customer" }, clone.PersistentTypes.Select(t => t.Name));
            Assert.Equal(new[] { "tblOrder", "Customer" }, model.PersistentTypes.Select(t => t.Name));

            Assert.Equal(1, Run(rename, model, false));
            Assert.Equal(new[] { "Order", "Customer" }, model.PersistentTypes.Select(t => t.Name));
        }

        /// <summary>A diagram of two classes in namespace Shop and the model's metadata of them, joined by the bridge.</summary>
        private static DomainModel Diagram(MetadataContainer model)
        {
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel diagramModel;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("model"))
            {
                diagramModel = new DomainModel(store);
                foreach (string name in new[] { "tblOrder", "Customer" })
                {
                    DomainClass added = new DomainClass(store);
                    added.Name = name;
                    added.Namespace = "Shop";
                    diagramModel.Types.Add(added);
                    model.PersistentTypes.Add(new MetaPersistentType { Name = name, Namespace = "Shop", Id = added.Id });
                }
                diagramModel.OpenAccessMetadata = model;
                transaction.Commit();
            }
            diagramModel.Bridge.AddEventHandlers();
            return diagramModel;
        }

        /// <summary>
        /// The dialog runs in a store transaction that is rolled back unless it is accepted: the
        /// accepted run reports each rename to the bridge, which renames the diagram's class in that
        /// transaction; the rollback sets the class's name back and the bridge the metadata's.
        /// </summary>
        [Fact]
        public void RollbackOfTheDialogsTransactionRestoresTheRenamedClassesInTheDiagramAndTheModel()
        {
            var model = new MetadataContainer("Shop");
            DomainModel diagramModel = Diagram(model);
            IBatchOperation rename = diagramModel.Bridge.BatchOperationProvider.GetClassBatchOperations().Single(o => o is RenameClassOperation);
            ((IRenameOperation)rename).NamingRules.RemovePrefix = "tbl";

            using (Transaction transaction = diagramModel.Store.TransactionManager.BeginTransaction())
            {
                Assert.Equal(1, Run(rename, model, false));
                Assert.Equal(new[] { "Order", "Customer" }, diagramModel.Types.Select(t => t.Name));
                transaction.Rollback();
            }

            Assert.Equal(new[] { "tblOrder", "Customer" }, diagramModel.Types.Select(t => t.Name));
            Assert.Equal(new[] { "tblOrder", "Customer" }, model.PersistentTypes.Select(t => t.Name));
        }

        /// <summary>
        /// An operation other than a rename reports its change too: the accepted run moves the classes
        /// to another namespace in the diagram as well; the rollback moves them back in both.
        /// </summary>
        [Fact]
        public void RollbackOfTheDialogsTransactionRestoresTheNamespaceOfTheMovedClasses()
        {
            var model = new MetadataContainer("Shop");
            DomainModel diagramModel = Diagram(model);
            var move = (ChangeNamespaceOperation)diagramModel.Bridge.BatchOperationProvider.GetClassBatchOperations().Single(o => o is ChangeNamespaceOperation);
            move.ItemName = "Shop.Sales";

            using (Transaction transaction = diagramModel.Store.TransactionManager.BeginTransaction())
            {
                Assert.Equal(2, Run(move, model, false));
                Assert.Equal(new[] { "Shop.Sales", "Shop.Sales" }, diagramModel.Types.Select(t => t.Namespace));
                transaction.Rollback();
            }

            Assert.Equal(new[] { "Shop", "Shop" }, diagramModel.Types.Select(t => t.Namespace));
            Assert.Equal(new[] { "Shop", "Shop" }, model.PersistentTypes.Select(t => t.Namespace));
        }
    }
}
