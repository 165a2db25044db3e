/*
 * Records one declared table operation's type plus a back-reference to its owning table.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml {
    public class TableOperation {
        public TableOperation(OperationType operationType) {
            this.OperationType = operationType;
        }

        public OperationType OperationType { get; private set; }

        public Table Parent { get; set; }
    }
}
