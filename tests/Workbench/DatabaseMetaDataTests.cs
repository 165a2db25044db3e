/*
 * Builds a schema of two tables keyed by lowercase name, remaps it with one mapped table, and
 * checks that only the unmapped table and the unmapped column are still offered.
 */
using System.Collections;
using System.Collections.Generic;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.Relational.metadata;
using Xunit;

namespace Tests.Workbench
{
    public class DatabaseMetaDataTests
    {
        /// <summary>
        /// The helper gives the table a null second argument and adds one RelationalColumn per
        /// name, in order.
        /// </summary>
        private static RelationalTable Table(string name, params string[] columns)
        {
            RelationalTable table = new RelationalTable(name, null);
            foreach (string column in columns)
                table.AddColumn(new RelationalColumn(column));
            return table;
        }

        [Fact]
        public void OnlyTablesNoClassMapsAreOfferedAfterRemap()
        {
            Dictionary<string, RelationalTable> schema = new Dictionary<string, RelationalTable>();
            schema["orders"] = Table("dbo.Orders", "ID", "Total");
            schema["customers"] = Table("dbo.Customers", "ID");
            DatabaseMetaData db = new DatabaseMetaData(schema, true);
            // The mapped table's comment holds the class name and its column's comment the field
            // name; its column is id in lower case while the schema has ID.
            RelationalTable mapped = Table("dbo.Orders", "id");
            mapped.comment = "shop.Order";
            mapped.cols[0].comment = "orderId";

            db.remap(new List<RelationalTable> { mapped });

            // Orders has ID and Total, and ID is mapped, so Customers is the only table offered
            // and total is the only Orders column offered. Both come back lower-cased, and
            // StartsWith allows text after the name.
            IList offered = db.getTableNames(null);
            Assert.Single(offered);
            Assert.StartsWith("dbo.customers", (string)offered[0]);
            IList columns = db.getColumnNames("dbo.Orders", null);
            Assert.Single(columns);
            Assert.StartsWith("total", (string)columns[0]);
        }
    }
}
