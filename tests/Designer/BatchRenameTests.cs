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
    }
}
