/*
 * Turns an EDMX conceptual-to-store mapping document into an object model and answers lookups on
 * it. The constructor only records the root element and its default namespace; the first read of
 * Mapping walks the XML top-down, from the container through entity set mappings, entity type
 * mappings, fragments, scalar properties and conditions, and through association set mappings with
 * their end properties. After each object is built, its children get a Parent link back to it.
 * Every element name is qualified with the root's default namespace, so the mapping namespace is
 * not hardcoded. Lookups scan the built lists in document order and return the first match or
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping
{
    public class CSMappingCatalog
    {
        /// <summary>
        /// Root of the mapping document; stays null when the document or its root is missing.
        /// </summary>
        private XElement csElement;
        private XNamespace csDefaultNamespace;
        /// <summary>
        /// Cached model, built on the first read of Mapping.
        /// </summary>
        private CSMapping mapping;

        /// <summary>
        /// A null document or a document without a root leaves every field unset.
        /// </summary>
        public CSMappingCatalog(XDocument csDocument)
        {
            if (csDocument == null)
            {
                return;
            }

            this.csElement = csDocument.Root;

            if (csDocument.Root == null)
            {
                return;
            }

            this.csDefaultNamespace = csDocument.Root.GetDefaultNamespace();
        }

        /// <summary>
        /// Builds the model once; every later read returns the same instance.
        /// </summary>
        public CSMapping Mapping
        {
            get
            {
                if (this.mapping == null)
                {
                    InitMapping();
                }

                return this.mapping;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the EntitySetMapping Name attribute; null when none
        /// matches.
        /// </summary>
        public virtual CSEntitySetMapping GetEntitySetMappingByCsdlEntitySetName(string csdlEntitySetName)
        {
            return this.Mapping.EntityContainerMapping.EntitySetMappings.FirstOrDefault(m => m.Name == csdlEntitySetName);
        }

        /// <summary>
        /// Searches every entity set's type mappings in document order, so when two fragments name
        /// the same store entity set, the first one wins.
        /// </summary>
        public CSEntityTypeMapping GetEntityTypeMappingBySsdlEntityTypeName(string ssdlEntityTypeName)
        {
            foreach (CSEntitySetMapping entitySetMapping in Mapping.EntityContainerMapping.EntitySetMappings)
            {
                foreach (CSEntityTypeMapping entityTypeMapping in entitySetMapping.EntityTypeMappings)
                {
                    if (entityTypeMapping.MappingFragment != null &&
                        entityTypeMapping.MappingFragment.StoreEntitySet == ssdlEntityTypeName)
                    {
                        return entityTypeMapping;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the AssociationSetMapping TypeName attribute exactly and returns the first hit
        /// or null.
        /// </summary>
        public virtual CSAssociationSetMapping GetAssociationSetMappingByTypeName(string typeName)
        {
            foreach (CSAssociationSetMapping associationSetMapping in this.Mapping.EntityContainerMapping.AssociationSetMappings)
            {
                if (associationSetMapping.TypeName == typeName)
                {
                    return associationSetMapping;
                }
            }

            return null;
        }

        /// <summary>
        /// Same scan as above, keyed on the StoreEntitySet attribute instead.
        /// </summary>
        public CSAssociationSetMapping GetAssociationSetMappingByStoreEntitySet(string storeEntitySet)
        {
            foreach (CSAssociationSetMapping associationSetMapping in this.Mapping.EntityContainerMapping.AssociationSetMappings)
            {
                if (associationSetMapping.StoreEntitySet == storeEntitySet)
                {
                    return associationSetMapping;
                }
            }

            return null;
        }

        /// <summary>
        /// Parent links are set after construction because the children exist before the objects
        /// that own them.
        /// </summary>
        private void InitMapping()
        {
            this.mapping = new CSMapping(
                (string) this.csElement.Attribute("Space"),
                CreateEntityContainerMapping(this.csElement.Element(this.csDefaultNamespace + "EntityContainerMapping")));

            this.mapping.Parent = this;
            this.mapping.EntityContainerMapping.Parent = this.mapping;
        }

        /// <summary>
        /// Parent is set on each entity set mapping here; association set mappings are returned as
        /// built.
        /// </summary>
        private CSEntityContainerMapping CreateEntityContainerMapping(XElement entityContainerMappingElement)
        {
            CSEntityContainerMapping containerMapping = new CSEntityContainerMapping(
                (string)entityContainerMappingElement.Attribute("StorageEntityContainer"),
                (string)entityContainerMappingElement.Attribute("CdmEntityContainer"),
                CreateEntitySetMappings(entityContainerMappingElement.Elements(this.csDefaultNamespace + "EntitySetMapping")),
                CreateAssociationSetMappings(entityContainerMappingElement.Elements(this.csDefaultNamespace + "AssociationSetMapping")));

            containerMapping.EntitySetMappings.ForEach(e =>
            {
                e.Parent = containerMapping;
            });

            return containerMapping;
        }

        private List<CSAssociationSetMapping> CreateAssociationSetMappings(IEnumerable<XElement> associationSetMappingElements)
        {
            List<CSAssociationSetMapping> result = new List<CSAssociationSetMapping>();

            foreach (XElement associationSetMappingElement in associationSetMappingElements)
            {
                result.Add(CreateAssociationSetMapping(associationSetMappingElement));
            }

            return result;
        }

        /// <summary>
        /// Any missing attribute becomes null through the explicit string cast.
        /// </summary>
        private CSAssociationSetMapping CreateAssociationSetMapping(XElement associationSetMappingElement)
        {
            CSAssociationSetMapping associationSetMapping = new CSAssociationSetMapping(
                (string)associationSetMappingElement.Attribute("Name"),
                (string)associationSetMappingElement.Attribute("TypeName"),
                (string)associationSetMappingElement.Attribute("StoreEntitySet"),
                CreateAssociationEndProperties(associationSetMappingElement.Elements(this.csDefaultNamespace + "EndProperty")));

            return associationSetMapping;
        }

        private List<CSEndProperty> CreateAssociationEndProperties(IEnumerable<XElement> endPropertyElements)
        {
            List<CSEndProperty> result = new List<CSEndProperty>();

            foreach (XElement endPropertyElement in endPropertyElements)
            {
                result.Add(CreateAssociationEndProperty(endPropertyElement));
            }

            return result;
        }

        /// <summary>
        /// Element returns only the first ScalarProperty child, so an end with several of them
        /// keeps just one.
        /// </summary>
        private CSEndProperty CreateAssociationEndProperty(XElement endPropertyElement)
        {
            CSEndProperty endProperty = new CSEndProperty(
                (string)endPropertyElement.Attribute("Name"),
                CreateEndPropertyScalarProperty(endPropertyElement.Element(this.csDefaultNamespace + "ScalarProperty")));

            return endProperty;
        }

        /// <summary>
        /// Builds the same type as a fragment's scalar property, but no Parent is assigned here.
        /// </summary>
        private CSScalarProperty CreateEndPropertyScalarProperty(XElement scalarPropertyElement)
        {
            return new CSScalarProperty(
                (string)scalarPropertyElement.Attribute("Name"),
                (string)scalarPropertyElement.Attribute("ColumnName"));
        }

        private List<CSEntitySetMapping> CreateEntitySetMappings(IEnumerable<XElement> entitySetMappingElements)
        {
            List<CSEntitySetMapping> result = new List<CSEntitySetMapping>();

            foreach (var entitySetMappingElement in entitySetMappingElements)
            {
                result.Add(CreateEntitySetMapping(entitySetMappingElement));
            }

            return result;
        }

        private CSEntitySetMapping CreateEntitySetMapping(XElement entitySetMappingElement)
        {
            CSEntitySetMapping entitySetMapping = new CSEntitySetMapping(
                (string)entitySetMappingElement.Attribute("Name"),
                CreateEntityTypeMappings(entitySetMappingElement.Elements(this.csDefaultNamespace + "EntityTypeMapping")));

            entitySetMapping.EntityTypeMappings.ForEach(t =>
            {
                t.Parent = entitySetMapping;
            });

            return entitySetMapping;
        }

        /// <summary>
        /// An EntityTypeMapping with a MappingFragment becomes a new entry. One without a fragment
        /// is treated as a function mapping and merged into an earlier entry with the same
        /// TypeName. The search covers only entries added so far, so order matters. For elements [A
        /// with fragment, A with ModificationFunctionMapping], one entry for A gets the function
        /// flags. If the order is reversed, the function mapping is dropped. Elements with neither
        /// child are skipped.
        /// </summary>
        private List<CSEntityTypeMapping> CreateEntityTypeMappings(IEnumerable<XElement> entityTypeMappingElements)
        {
            List<CSEntityTypeMapping> result = new List<CSEntityTypeMapping>();

            foreach (XElement entityTypeMappingElement in entityTypeMappingElements)
            {
                CSEntityTypeMapping entityTypeMapping = CreateEntityTypeMapping(entityTypeMappingElement);

                if (entityTypeMapping != null)
                {
                    result.Add(entityTypeMapping);

                    continue;
                }

                XElement modificationFunctionElement = entityTypeMappingElement.Element(this.csDefaultNamespace + "ModificationFunctionMapping");

                XAttribute typeNameAttribute = entityTypeMappingElement.Attribute("TypeName");

                if (modificationFunctionElement != null && typeNameAttribute != null)
                {
                    CSEntityTypeMapping entityTypeMappingToModify = result.FirstOrDefault(t => t.TypeName == typeNameAttribute.Value);

                    if (entityTypeMappingToModify != null)
                    {
                        CreateModificationFunctionMapping(entityTypeMappingToModify, modificationFunctionElement);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only the presence of each function element is recorded. For example, InsertFunction and
        /// DeleteFunction without UpdateFunction give (true, false, true). Any earlier value on the
        /// entry is replaced.
        /// </summary>
        private void CreateModificationFunctionMapping(CSEntityTypeMapping entityTypeMapping, XElement modificationFunctionElement)
        {
            XElement insertFunctionElement = modificationFunctionElement.Element(this.csDefaultNamespace + "InsertFunction");
            XElement updateFunctionElement = modificationFunctionElement.Element(this.csDefaultNamespace + "UpdateFunction");
            XElement deleteFunctionElement = modificationFunctionElement.Element(this.csDefaultNamespace + "DeleteFunction");

            entityTypeMapping.ModificationFunctionMapping = new CSModificationFunctionMapping(
                                                                    insertFunctionElement != null, 
                                                                    updateFunctionElement != null, 
                                                                    deleteFunctionElement != null);
        }

        /// <summary>
        /// Returning null is how the caller tells a function-only mapping from a fragment mapping.
        /// Only the first MappingFragment child is used.
        /// </summary>
        private CSEntityTypeMapping CreateEntityTypeMapping(XElement entityTypeMappingElement)
        {
            XAttribute typeNameAttribute = entityTypeMappingElement.Attribute("TypeName");
            XElement mappingFragmentElement = entityTypeMappingElement.Element(this.csDefaultNamespace + "MappingFragment");

            if (mappingFragmentElement == null)
            {
                return null;
            }

            CSEntityTypeMapping entityTypeMapping = new CSEntityTypeMapping(
                                                            typeNameAttribute != null ? typeNameAttribute.Value : string.Empty, 
                                                            CreateCSMappingFragment(mappingFragmentElement));
            entityTypeMapping.MappingFragment.Parent = entityTypeMapping;
            return entityTypeMapping;
        }

        private CSMappingFragment CreateCSMappingFragment(XElement mappingFragmentElement)
        {
            CSMappingFragment mappingFragment = new CSMappingFragment(
                (string)mappingFragmentElement.Attribute("StoreEntitySet"),
                CreateScalarProperties(mappingFragmentElement.Elements(this.csDefaultNamespace + "ScalarProperty")),
                CreateCSConditions(mappingFragmentElement.Elements(this.csDefaultNamespace + "Condition")));

            // Only scalar properties get a Parent; conditions stay unlinked.
            mappingFragment.ScalarProperties.ForEach(s =>
            {
                s.Parent = mappingFragment;
            });

            return mappingFragment;
        }

        private List<CSScalarProperty> CreateScalarProperties(IEnumerable<XElement> scalarPropertyElements)
        {
            List<CSScalarProperty> result = new List<CSScalarProperty>();

            foreach (XElement scalarPropertyElement in scalarPropertyElements)
            {
                result.Add(CreateScalarProperty(scalarPropertyElement));
            }

            return result;
        }

        private CSScalarProperty CreateScalarProperty(XElement scalarPropertyElement)
        {
            CSScalarProperty scalarProperty = new CSScalarProperty(
                (string)scalarPropertyElement.Attribute("Name"),
                (string)scalarPropertyElement.Attribute("ColumnName"));

            return scalarProperty;
        }

        private List<CSCondition> CreateCSConditions(IEnumerable<XElement> conditionElements)
        {
            List<CSCondition> result = new List<CSCondition>();

            // Count enumerates the sequence once just to test for emptiness; an empty input gives
            // an empty list rather than null.
            if (conditionElements == null || conditionElements.Count() == 0)
            {
                return result;
            }

            foreach (XElement conditionElement in conditionElements)
            {
                result.Add(CreateCSCondition(conditionElement));
            }

            return result;
        }

        private CSCondition CreateCSCondition(XElement conditionElement)
        {
            // Only ColumnName and Value are read; a Condition without a Value attribute gets a
            // null value.
            return new CSCondition(
                (string)conditionElement.Attribute("ColumnName"),
                (string)conditionElement.Attribute("Value"));
        }
    }
}
