using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Xunit;

namespace Tests.Runtime
{
    public class MetadataModelTests
    {
        [Fact]
        public void AColumnMovedToAnotherTableLeavesTheFirstOne()
        {
            IOpenAccessEntityFactory factory = OpenAccessEntityFactory.Instance;
            MetaTable orders = factory.CreateMetaTable("Orders", "dbo", null, false, null, null, null, null, null, null);
            MetaTable archive = factory.CreateMetaTable("Archive", "dbo", null, false, null, null, null, null, null, null);
            MetaColumn column = factory.CreateMetaColumn("Id", orders);

            column.Table = archive;

            Assert.Empty(orders.Columns);
            Assert.Same(column, archive.Columns.Single());
            Assert.Equal("dbo.Archive", archive.FullName);
        }

        [Fact]
        public void AMemberAddedToAnotherTypeLeavesItsFormerType()
        {
            IOpenAccessEntityFactory factory = OpenAccessEntityFactory.Instance;
            MetaPersistentType order = factory.CreateMetaPersistentType("Order", "Shop", null);
            MetaPersistentType customer = factory.CreateMetaPersistentType("Customer", "Shop", null);
            MetaPrimitiveMember name = factory.CreateMetaPrimitiveMember("name", "Name", factory.CreateMetaPrimitiveType(typeof(string)));
            order.Members.Add(name);

            customer.Members.Add(name);

            Assert.Empty(order.Members);
            Assert.Same(customer, name.DeclaringType);
        }

        [Fact]
        public void TheNavigationMembersOfAnAssociationSeeEachOther()
        {
            IOpenAccessEntityFactory factory = OpenAccessEntityFactory.Instance;
            MetaForeignKeyAssociation association = factory.CreateMetaForeignKeyAssociation("Order_Customer", AssociationType.OneToMany, new List<MetaColumn>(), null, null, null);
            MetaNavigationMember orders = factory.CreateMetaNavigationMember("orders", "Orders", true, null, false, DataAccessKind.ReadWrite, NullValueBehavior.Allow, LoadBehavior.Default, false, Multiplicity.Many, association, false, true, false, null);
            MetaNavigationMember customer = factory.CreateMetaNavigationMember("customer", "Customer", true, null, false, DataAccessKind.ReadWrite, NullValueBehavior.Allow, LoadBehavior.Default, false, Multiplicity.One, association, true, false, false, null);

            Assert.Same(orders, association.SourceEnd);
            Assert.Same(customer, association.TargetEnd);
            Assert.Same(customer, orders.GetOppositeMember());

            customer.Association = null;
            Assert.Null(association.TargetEnd);
        }

        [Fact]
        public void TheWalkerReachesEveryItemOfAContainer()
        {
            MetadataContainer container = new MetadataContainer("Shop");
            MetaTable table = new MetaTable("Orders");
            new MetaColumn("Id", table);
            container.Tables.Add(table);
            MetaPersistentType order = new MetaPersistentType("Order", "Shop", table);
            order.Members.Add(new MetaPrimitiveMember("id", "Id", new MetaPrimitiveType(typeof(int))));
            container.PersistentTypes.Add(order);
            MetaStoredProcedure procedure = new MetaStoredProcedure("GetOrders", "dbo", null, true, null);
            procedure.Parameters.Add(new MetaStoredProcedureParameter("top", ParameterMode.In, "int"));
            container.StoredProcedures.Add(procedure);

            DeflateMetaItemVisitor visitor = new DeflateMetaItemVisitor(new MonikerFactory());
            new DepthFirstMetadataWalker().Traverse(container, visitor);

            Assert.Equal(7, visitor.Results.Count);
        }

        [Fact]
        public void ApplyingTheChangesBetweenTwoTablesAddsTheNewColumn()
        {
            MetadataContainer container = new MetadataContainer("Shop");
            MetaTable original = new MetaTable("Orders");
            new MetaColumn("Id", original) { SqlType = "int" };
            container.Tables.Add(original);
            MetaTable edited = MetadataWorker.CloneMetaTable(original, container);
            new MetaColumn("Total", edited) { SqlType = "decimal" };

            ChangeSetWorker worker = new ChangeSetWorker();
            worker.Apply(worker.Create(original, edited), container);

            Assert.Equal(new[] { "Id", "Total" }, original.Columns.Select(c => c.Name));
            Assert.Equal("decimal", original.Columns[1].SqlType);
        }
    }
}
