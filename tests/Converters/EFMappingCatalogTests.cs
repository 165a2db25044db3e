/*
 * Tests the catalog built from a C-S mapping document. One test looks up an entity type mapping by
 * the store entity set it writes to, then reads its normalized type name, a property's column and
 * the fragment's condition. The other test checks that the parent links lead from the mapping back
 * to the catalog.
 */
using System.Xml.Linq;
using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
using Xunit;

namespace Tests.Converters
{
    public class EFMappingCatalogTests
    {
        [Fact]
        public void FragmentConditionGivesTheDiscriminatorOfASharedTable()
        {
            // The TypeName is wrapped in IsTypeOf(...), which TypeNameNormalized strips to give
            // "Shop.Book". The Condition on column Kind with value B is the discriminator that the
            // test reads back.
            var catalog = new CSMappingCatalog(XDocument.Parse(@"<Mapping Space=""C-S"" xmlns=""http://schemas.microsoft.com/ado/2008/09/mapping/cs"">
  <EntityContainerMapping StorageEntityContainer=""ShopStore"" CdmEntityContainer=""ShopEntities"">
    <EntitySetMapping Name=""Products"">
      <EntityTypeMapping TypeName=""IsTypeOf(Shop.Book)"">
        <MappingFragment StoreEntitySet=""Product"">
          <ScalarProperty Name=""Id"" ColumnName=""ProductId"" />
          <Condition ColumnName=""Kind"" Value=""B"" />
        </MappingFragment>
      </EntityTypeMapping>
    </EntitySetMapping>
  </EntityContainerMapping>
</Mapping>"));

            // The lookup key is the StoreEntitySet "Product", not the conceptual set name
            // "Products".
            CSEntityTypeMapping book = catalog.GetEntityTypeMappingBySsdlEntityTypeName("Product");

            Assert.Equal("Shop.Book", book.TypeNameNormalized);
            Assert.Equal("ProductId", book.GetScalarPropertyByPropertyName("Id").ColumnName);
            CSCondition discriminator = Assert.Single(book.MappingFragment.CSConditions);
            Assert.Equal("Kind", discriminator.ColumnName);
            Assert.Equal("B", discriminator.Value);
        }

        [Fact]
        public void TheMappingAndItsContainerMappingLeadBackToTheCatalog()
        {
            var catalog = new CSMappingCatalog(XDocument.Parse(@"<Mapping Space=""C-S"" xmlns=""http://schemas.microsoft.com/ado/2008/09/mapping/cs"">
  <EntityContainerMapping StorageEntityContainer=""ShopStore"" CdmEntityContainer=""ShopEntities"" />
</Mapping>"));

            Assert.Same(catalog, catalog.Mapping.Parent);
            // An EntityContainerMapping with no children is enough to check both links, and
            // Assert.Same compares them by reference.
            Assert.Same(catalog.Mapping, catalog.Mapping.EntityContainerMapping.Parent);
        }
    }
}
