/*
 * Holds one MappingFragment: the store entity set it targets, its property-to-column pairs and its
 * conditions, plus a Parent link to the owning entity type mapping, which CSMappingCatalog sets
 * after construction.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
    public class CSMappingFragment : EdmxItem
    {
        internal CSMappingFragment(string storeEntitySet, List<CSScalarProperty> scalarProperties, List<CSCondition> csConditions)
        {
            this.StoreEntitySet = storeEntitySet;
            this.ScalarProperties = scalarProperties;
            this.CSConditions = csConditions;
        }

        public string StoreEntitySet { get; protected set; }

        public List<CSScalarProperty> ScalarProperties { get; protected set; }

        public CSEntityTypeMapping Parent { get; set; }

        public List<CSCondition> CSConditions { get; protected set; }
    }
}
