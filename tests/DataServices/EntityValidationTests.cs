/*
 * Tests the checks that decide which entities a data service is generated for. Each test builds
 * persistent types through the shared entity factory, wraps them in Entity objects and runs one
 * validator. It then reads ValidationErrors, HasErrors, Generate and the Insert, Update and Delete
 * flags.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.DSW;
using Telerik.OpenAccess.DSW.AddIns.ServiceGenerationAddIns;
using Telerik.OpenAccess.Metadata;
using Xunit;

namespace Tests.DataServices
{
    public class EntityValidationTests
    {
        [Fact]
        public void AnEntityWithoutAPrimaryKeyIsLeftOutOfTheService()
        {
            var factory = Telerik.OpenAccess.Converters.Common.OpenAccessEntityFactory.Instance;
            // The third argument, a table elsewhere in this file, is null here.
            MetaPersistentType order = factory.CreateMetaPersistentType("Order", "Shop", null);
            // Order's only member is a string that is not marked IsIdentity, so Order has no
            // primary key.
            order.Members.Add(factory.CreateMetaPrimitiveMember("name", "Name", factory.CreateMetaPrimitiveType(typeof(string))));
            MetaPersistentType customer = factory.CreateMetaPersistentType("Customer", "Shop", null);
            MetaPrimitiveMember id = factory.CreateMetaPrimitiveMember("id", "Id", factory.CreateMetaPrimitiveType(typeof(int)));
            id.IsIdentity = true;
            customer.Members.Add(id);
            // entities[0] is Order and entities[1] is Customer; the asserts below rely on this
            // order.
            var entities = new[] { new Entity(order, new List<Property>()), new Entity(customer, new List<Property>()) };

            new EntitiesPrimaryKeyValidationEngine().Validate(entities);

            // Order gets exactly one error, NoPKDefinedError, and its Generate is turned off.
            // Customer, whose Id is an identity, keeps Generate with no errors.
            Assert.Equal(EntitiesPrimaryKeyValidationEngine.NoPKDefinedError, entities[0].ValidationErrors.Single());
            Assert.False(entities[0].Generate);
            Assert.False(entities[1].HasErrors);
            Assert.True(entities[1].Generate);
        }

        [Fact]
        public void AClassMappedToAViewGetsNoMethodsThatAlterDataOnceTheEngineHasValidatedIt()
        {
            var factory = Telerik.OpenAccess.Converters.Common.OpenAccessEntityFactory.Instance;
            MetaPersistentType summary = factory.CreateMetaPersistentType("ProductSummary", "Shop", null);
            MetaPrimitiveMember id = factory.CreateMetaPrimitiveMember("id", "Id", factory.CreateMetaPrimitiveType(typeof(int)));
            id.IsIdentity = true;
            summary.Members.Add(id);
            // Setting Table to a MetaView is what marks the class as mapped to a view.
            summary.Table = new Telerik.OpenAccess.Metadata.Relational.MetaView { Name = "ProductSummary" };
            var entity = new Entity(summary, new List<Property>());

            // As the service page validates its entities before it generates.
            new Astoria1ServiceGenerationEngine().ValidateEntities(new[] { entity });

            Assert.False(entity.HasErrors);
            Assert.True(entity.Generate);
            // Generate stays true while all three data-altering flags are false, so the view's
            // entity is in the service but read-only.
            Assert.Equal(new[] { false, false, false }, new[] { entity.Insert, entity.Update, entity.Delete });
        }

        [Fact]
        public void AMemberNotMappedToAColumnKeepsItsEntityOutOfTheService()
        {
            var factory = Telerik.OpenAccess.Converters.Common.OpenAccessEntityFactory.Instance;
            var table = new Telerik.OpenAccess.Metadata.Relational.MetaTable("Product");
            MetaPersistentType product = factory.CreateMetaPersistentType("Product", "Shop", table);
            // With default mapping off, Id is given a column of the table and Name is given none.
            product.UseDefaultMapping = false;
            MetaPrimitiveMember id = factory.CreateMetaPrimitiveMember("id", "Id", factory.CreateMetaPrimitiveType(typeof(int)));
            id.Column = new Telerik.OpenAccess.Metadata.Relational.MetaColumn("id", table);
            MetaPrimitiveMember name = factory.CreateMetaPrimitiveMember("name", "Name", factory.CreateMetaPrimitiveType(typeof(string)));
            var entity = new Entity(product, new List<Property> { new Property(id, "System.Int32"), new Property(name, "System.String") });

            new EntityTypeMappingValidator().Validate(new[] { entity });

            // The expected message is the validator's format string filled with the property name
            // "Name". The entity with the unmapped member is also dropped from generation.
            Assert.Equal(string.Format(EntityTypeMappingValidator.MemberIsNotMappedToColumn, "Name"), entity.ValidationErrors.Single());
            Assert.False(entity.Generate);
        }
    }
}
