/*
 * Represents one DBML table: its name, member name, mapped class and the operations declared for
 * it, with lookup of a single operation by type.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml {
    using System;
    using System.Linq;
    using System.Collections.Generic;

    public class Table {
        public Table(string name, string member, List<TableOperation> operations, Class mappedType) {
            this.Name = name;
            this.Member = member;
            this.Operations = operations;
            this.Class = mappedType;
        }

        public string Name { get; private set; }

        public string Member { get; private set; }

        public List<TableOperation> Operations { get; private set; }

        public Class Class { get; private set; }

        /// <summary>
        /// Returns null when the operation is not declared and throws when the same operation type
        /// appears twice under one table.
        /// </summary>
        public TableOperation GetTableOperation(OperationType operationType) {
            var operations = this.Operations.Where(o => o.OperationType == operationType);
            if (operations.Count() > 1) {
                throw new InvalidOperationException(string.Format("Table '{0}' contains more than one '{1}' operation.", this.Name, operationType.ToString()));
            }

            return operations.FirstOrDefault();
        }
    }
}
