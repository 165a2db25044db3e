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

        /// <summary>
        /// The dialog runs in a store transaction that is rolled back unless it is accepted: the
        /// accepted run reports each rename to the bridge, which renames the diagram's class in that
        /// transaction; the rollback sets the class's name back and the bridge the metadata's.
        /// </summary>
        [Fact]
        public void RollbackOfTheDialogsTransactionRestoresTheRenamedClassesInTheDiagramAndTheModel()
        {
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            var model = new MetadataContainer("Shop");
            DomainModel diagramModel;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("model"))
            {
                diagramModel = new DomainModel(store);
                foreach (string name in new[] { "tblOrder", "Customer" })
                {
                    DomainClass added = new DomainClass(store);
                    added.Name = name;
                    diagramModel.Types.Add(added);
                    model.PersistentTypes.Add(new MetaPersistentType { Name = name, Namespace = "Shop", Id = added.Id });
                }
                diagramModel.OpenAccessMetadata = model;
                transaction.Commit();
            }
            diagramModel.Bridge.AddEventHandlers();
            IBatchOperation rename = diagramModel.Bridge.BatchOperationProvider.GetClassBatchOperations().Single(o => o is RenameClassOperation);
            ((IRenameOperation)rename).NamingRules.RemovePrefix = "tbl";

            using (Transaction transaction = store.TransactionManager.BeginTransaction())
            {
                Assert.Equal(1, Run(rename, model, false));
                Assert.Equal(new[] { "Order", "Customer" }, diagramModel.Types.Select(t => t.Name));
                transaction.Rollback();
            }

            Assert.Equal(new[] { "tblOrder", "Customer" }, diagramModel.Types.Select(t => t.Name));
            Assert.Equal(new[] { "tblOrder", "Customer" }, model.PersistentTypes.Select(t => t.Name));
        }
    }
}
