using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using EntityType = System.Data.Metadata.Edm.EntityType;
using AssociationType = System.Data.Metadata.Edm.AssociationType;
using System.Linq;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Converters.Common.Utils;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.EFConverter.Engine.Engine
{
    /// <summary>
    /// Provides various extensions methods helping to resolving of metadata aggregation functions.
    /// </summary>
    public class EFMetadataService
    {
        /// <summary>
        /// Shared by every caller through Instance. The setter lets a subclass replace it, since
        /// the public members are virtual. Assigning null makes the next get create a new default
        /// instance.
        /// </summary>
        static EFMetadataService instance;

        // Methods
        protected EFMetadataService()
        {
        }

        // Properties
        /// <summary>
        /// The singleton instance of the metadata service class.
        /// </summary>
        public static EFMetadataService Instance
        {
            // The instance is created lazily on first read, not when the type loads.
            get
            {
                if (instance == null)
                {
                    instance = new EFMetadataService();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Returns the association type from the metadata workspace or NULL if it can not find it.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        /// <param name="associationName">The EF association name.</param>
        /// <param name="dataSpace">The metadata workspace data space.</param>
        public virtual AssociationType TryGetAssociationType(MetadataWorkspace metadataWorkspace, string associationName, DataSpace dataSpace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            // Matches on the short Name, not FullName. If two namespaces share a name, the first
            // item GetItems enumerates wins. No match gives null.
            List<AssociationType> associations = metadataWorkspace.GetItems<AssociationType>(dataSpace).ToList();
            return associations.FirstOrDefault(a => a.Name == associationName);
        }

        /// <summary>
        /// Returns the single referential constraint or NULL if none exists.
        /// </summary>
        /// <param name="associationType">The association type.</param>
        public virtual ReferentialConstraint GetSingleReferentialConstraint(AssociationType associationType)
        {
            if (associationType == null)
            {
                throw new ArgumentNullException("associationType", "Cannot be null.");
            }

            // A second constraint is an error rather than being ignored, so callers never silently
            // get an arbitrary one. Zero constraints reaches FirstOrDefault and yields null.
            if (associationType.ReferentialConstraints.Count > 1)
            {
                throw new ArgumentException(string.Format("Association '{0}' has more than one referential constraint defined.", associationType.Name), "associationType");
            }

            return associationType.ReferentialConstraints.FirstOrDefault();
        }

        /// <summary>
        /// Returns the EF entity type or NULL if it can not find it.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        /// <param name="name">The EF diagram entity key name.</param>
        public virtual EntityType TryGetCsdlEntityTypeByName(MetadataWorkspace metadataWorkspace, string name)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            // Comparison is on the short Name and is case-sensitive. If the conceptual part fails
            // to load, the list is empty and the result is null.
            return TryGetCsdlEntityTypes(metadataWorkspace).FirstOrDefault(e => e.Name == name);
        }

        /// <summary>
        /// Returns the collection of EF entity types or an empty list if none exist.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        public virtual List<EntityType> TryGetCsdlEntityTypes(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            List<EntityType> entityTypes = new List<EntityType>();
            // Any exception type is swallowed here, not just the one in the note below.
            try
            {
                entityTypes = metadataWorkspace.GetItems<EntityType>(DataSpace.CSpace).ToList();
            }
            catch (Exception)
            {
                return entityTypes; // this exception is trown when the csdl part is missing (unloaded tables)
            }

            return entityTypes;
        }

        /// <summary>
        /// Returns the EF entity type or NULL if it can not find it.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        /// <param name="fullName">The EF entity full name.</param>
        public virtual EntityType TryGetCsdlEntityTypeByFullName(MetadataWorkspace metadataWorkspace, string fullName)
        {
            // There is no local null check. A null workspace still throws ArgumentNullException
            // from TryGetCsdlEntityTypes.
            return TryGetCsdlEntityTypes(metadataWorkspace).FirstOrDefault(e => e.FullName == fullName);
        }

        /// <summary>
        /// Returns the collection of EF storage entity types or an empty list if none exist.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        public virtual List<EntityType> TryGetSsdlEntityTypes(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            List<EntityType> entityTypes = new List<EntityType>();
            try
            {
                entityTypes = metadataWorkspace.GetItems<EntityType>(DataSpace.SSpace).ToList();
            }
            catch (Exception)
            {
                return entityTypes; // this exception is trown when the ssdl part is missing
            }

            return entityTypes;
        }

        /// <summary>
        /// Returns the multiplicity of the binding.
        /// </summary>
        /// <param name="rm">RelationshipMultiplicity type.</param>
        public virtual Metadata.Multiplicity ConvertToOAMultiplicity(RelationshipMultiplicity rm)
        {
            // Only Many and One are mapped. ZeroOrOne and any other value fall through to None.
            Metadata.Multiplicity multiplicity = Metadata.Multiplicity.None;
            if (rm == RelationshipMultiplicity.Many)
            {
                multiplicity = Metadata.Multiplicity.Many;
            }
            else if (rm == RelationshipMultiplicity.One)
            {
                multiplicity = Metadata.Multiplicity.One;
            }

            return multiplicity;
        }

        /// <summary>
        /// Returns a value indicating whether the one end of the association is protected by the many one (there can not be many without one).
        /// </summary>
        /// <param name="navigationProperty">The navigation property.</param>
        public virtual bool TryGetIsMaster(NavigationProperty navigationProperty)
        {
            if (navigationProperty == null)
            {
                throw new ArgumentNullException("navigationProperty", "Cannot be null.");
            }

            // An end counts as master when the navigation starts from a Many end. For example,
            // Order.Customer (from Many) gives true and Customer.Orders (from One) gives false.
            return navigationProperty.FromEndMember.RelationshipMultiplicity == RelationshipMultiplicity.Many;
        }

        /// <summary>
        /// Returns the EF storage entity set name.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        /// <param name="name">The EF entity set name.</param>
        public virtual EntitySet TryGetSsdlEntitySetByName(MetadataWorkspace metadataWorkspace, string name)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            try
            {
                // Only the first storage container is searched. A workspace with several storage
                // containers is never looked at past the first.
                EntityContainer entityContainer = metadataWorkspace.GetItems<EntityContainer>(DataSpace.SSpace).FirstOrDefault();
                if (entityContainer == null)
                {
                    return null;
                }

                EntitySet entitySet;
                // The true argument makes the set-name lookup case-insensitive, so "orders" finds
                // "Orders".
                if (!entityContainer.TryGetEntitySetByName(name, true, out entitySet))
                {
                    return null;
                }

                return entitySet;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the conceptual entity container or NULL if it cannot find it.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        public virtual EntityContainer TryGetCsdlEntityContainer(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            try
            {
                return metadataWorkspace.GetItems<EntityContainer>(DataSpace.CSpace).FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the conceptual name the entity container set or a default value.Can't be null.
        /// </summary>
        public virtual string TryGetCsdlEntityContainerName(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            // Returned when the container is missing or cannot be loaded, so callers always get a
            // non-null name.
            string result = "ConvertedContext";
            try
            {
                EntityContainer entityContainer = TryGetCsdlEntityContainer(metadataWorkspace);
                if (entityContainer == null)
                {
                    return result;
                }

                result = entityContainer.Name;
            }
            catch (Exception)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// Returns the type of the storage table or NULL if such metadata was not present.
        /// </summary>

        /// <param name="entitySet">The EF entity set.</param>
        public virtual StoreType TryGetStoreType(EntitySet entitySet)
        {
            if (entitySet == null)
            {
                throw new ArgumentNullException("entitySet", "Cannot be null.");
            }

            // The exact name is tried first. If it is missing or has a null value, any namespaced
            // annotation ending in ":Type" is used instead.
            MetadataProperty typeProperty = entitySet.MetadataProperties.FirstOrDefault(p => p.Name == "Type");
            if (typeProperty == null || typeProperty.Value == null)
            {
                typeProperty = entitySet.MetadataProperties.FirstOrDefault(p => p.Name.EndsWith(":Type"));
            }
            if (typeProperty == null || typeProperty.Value == null)
            {
                // Sets with no Type annotation are treated as tables.
                return StoreType.Tables;
            }

            // A value that does not parse as StoreType also falls back to Tables.
            return EnumHelper.ParseEnum<StoreType>(typeProperty.Value.ToString(), StoreType.Tables);
        }

        /// <summary>
        /// Returns the collection of conceptual entity sets  or an empty list if none exist.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        public virtual List<EntitySet> TryGetCsdlEntitySets(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            List<EntitySet> entitySets = new List<EntitySet>();
            EntityContainer entityContainer = TryGetCsdlEntityContainer(metadataWorkspace);
            if (entityContainer != null)
            {
                // BaseEntitySets also holds association sets. Only entity sets are kept.
                foreach (var es in entityContainer.BaseEntitySets)
                {
                    if (es is EntitySet)
                    {
                        entitySets.Add(es as EntitySet);
                    }
                }
            }

            return entitySets;
        }

        /// <summary>
        /// Returns the storage functions or an empty list if none exists.
        /// </summary>
        /// <param name="metadataWorkspace">The EF metadata workspace.</param>
        public virtual List<EdmFunction> TryGetSsdlFunctions(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            // Store functions in the SqlServer namespace are dropped, so only user-defined
            // functions are converted.
            return metadataWorkspace.GetItems<EdmFunction>(DataSpace.SSpace)
                                    .Where(x => !IsBuiltinFunction(x))
                                    .ToList();
        }

        /// <summary>
        /// Returns the storage table schema, or NULL if the schema is part of the schema text.
        /// </summary>

        /// <param name="entitySet">The EF entity set.</param>
        public virtual string TryGetSchema(EntitySet entitySet)
        {
            if (entitySet == null)
            {
                throw new ArgumentNullException("entitySet", "Cannot be null.");
            }

            // Same lookup order as for Type: exact "Schema" first, then a name ending in
            // ":Schema".
            MetadataProperty schemaProperty = entitySet.MetadataProperties.FirstOrDefault(p => p.Name == "Schema");
            if (schemaProperty == null || schemaProperty.Value == null)
            {
                schemaProperty = entitySet.MetadataProperties.FirstOrDefault(m => m.Name.EndsWith(":Schema"));
            }
            // No schema annotation leaves the empty string, which is still passed to
            // IsSchemaPredefined below.
            var result = string.Empty;
            if (schemaProperty != null &&
                schemaProperty.Value != null)
            {
                result = schemaProperty.Value.ToString();
            }

            string ignoredSchemaReplacement;
            // The boolean result is ignored. The out value is returned whether or not the schema
            // was predefined, so that service alone decides the returned schema.
            Telerik.OpenAccess.Converters.Common.Utils.OpenAccessMetadataService.Instance.IsSchemaPredefined(result, out ignoredSchemaReplacement);
            return ignoredSchemaReplacement;
            
        }

        /// <summary>
        /// Returns the storage table schema, or NULL if the schema is part of the schema text.
        /// </summary>

        /// <param name="entitySet">The EF entity set.</param>
        public virtual string TryGetFullName(EntitySet entitySet)
        {
            if (entitySet == null)
            {
                throw new ArgumentNullException("entitySet", "Cannot be null.");
            }

            // The schema goes through the same predefined-schema substitution as TryGetSchema
            // before it is joined with the set name.
            var convertedSchema = this.TryGetSchema(entitySet);
            return OpenAccessMetadataService.Instance.FormatTableName(convertedSchema, entitySet.Name);
        }
        #region Column

        /// <summary>
        /// Returns the storage table column type name.
        /// </summary>
        /// <param name="property">The EF entity property.</param>
        public virtual string TryGetDbType(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }
            // This value is always overwritten, because the out argument below is assigned
            // whatever IsDbTypePredefined returns.
            var result = property.TypeUsage.EdmType.Name;
            OpenAccessMetadataService.Instance.IsDbTypePredefined(property.TypeUsage.EdmType.Name, out result);
            
            return result;
        }

        /// <summary>
        /// Returns a value indicating whether the property is the primary key for the entity type.
        /// </summary>
        /// <param name="property">The EF entity property.</param>
        /// <param name="declaringType">The EF entity type.</param>
        public virtual bool TryGetIsPrimaryKey(EdmProperty property, EntityType declaringType)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }
            if (declaringType == null)
            {
                throw new ArgumentNullException("declaringType");
            }

            // A key member counts only if its name matches, its type is primitive and the target
            // side allows its CLR type as a key. A key of a disallowed type is reported as not
            // primary.
            foreach (var keyMember in declaringType.KeyMembers)
            {
                var primitiveOfKeyType = keyMember.TypeUsage.EdmType as PrimitiveType;
                if (keyMember.Name == property.Name &&
                    primitiveOfKeyType != null &&
                    OpenAccessMetadataService.Instance.IsPrimaryKeyAllowed(primitiveOfKeyType.ClrEquivalentType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the type of the EF storage table column.
        /// </summary>
        /// <param name="property">The EF storage entity property.</param>
        public virtual OpenAccessType TryGetAdoType(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }

            return OpenAccessMetadataService.Instance.ConvertDbTypeToAdoType(property.TypeUsage.EdmType.Name);
        }

        /// <summary>
        /// Returns the length of the EF storage table column.
        /// </summary>
        /// <param name="property">The EF storage entity property.</param>
        public virtual int? TryGetLength(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }
            
            int defaultLength;
            // A length fixed for the store type wins over any facet on the property.
            bool isLengthPredefined = OpenAccessMetadataService.Instance.IsLengthPredefined(property.TypeUsage.EdmType.Name, out defaultLength);
            if (isLengthPredefined)
            {
                return defaultLength;
            }

            // Exact "MaxLength" is tried first, then any namespaced ":MaxLength" facet.
            var maxLengthFacet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name == "MaxLength");
            if (maxLengthFacet == null || maxLengthFacet.Value == null)
            {
                maxLengthFacet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name.EndsWith(":MaxLength"));
            }
            if (maxLengthFacet != null && maxLengthFacet.Value != null)
            {
                int length;
                // A non-numeric value, such as "Max", fails to parse and falls through to the
                // precision and default checks.
                if (int.TryParse(maxLengthFacet.Value.ToString(), out length))
                {
                    return length;
                }
            }

            // Only the exact "Precision" facet is read here. It is used as the length only for
            // decimal and numeric. For example, decimal(18,2) with no numeric MaxLength gives 18.
            var precisionFacet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name == "Precision");
            if (precisionFacet != null && precisionFacet.Value != null)
            {
                if (property.TypeUsage.EdmType.Name == "decimal" ||
                    property.TypeUsage.EdmType.Name == "numeric")
                {
                    int precision;
                    if (int.TryParse(precisionFacet.Value.ToString(), out precision))
                    {
                        return precision;
                    }
                }
            }

            // Reached when no facet gives a usable number. The value comes from the shared
            // OpenAccess settings.
            return OpenAccessMetadataService.Instance.GetDefaultLength();
        }

        /// <summary>
        /// Classifies the key by counting the key members whose primitive CLR type is allowed as a
        /// key. None allowed gives Default, one gives SingleField, two or more give MultipleField.
        /// For example, keys (int Id, int LineNo) give MultipleField. If only Id is allowed, the
        /// result is SingleField.
        /// </summary>
        public virtual IdentityType TryGetIdentityType(EntityType csdlEntityType)
        {
            var primaryKeys = 0;

            foreach (var keyMember in csdlEntityType.KeyMembers)
            {
                var primitiveOfKeyType = keyMember.TypeUsage.EdmType as PrimitiveType;
                if (primitiveOfKeyType != null && OpenAccessMetadataService.Instance.IsPrimaryKeyAllowed(primitiveOfKeyType.ClrEquivalentType))
                {
                    primaryKeys++;
                }
            }

            if (primaryKeys == 0)
            {
                return IdentityType.Default;
            }
            // The count of allowed keys can never exceed KeyMembers.Count. So the result is
            // SingleField exactly when one allowed key was found.
            if (csdlEntityType.KeyMembers.Count <= 1 || primaryKeys <= 1)
            {
                return IdentityType.SingleField;
            }
            return IdentityType.MultipleField;
        }

        /// <summary>
        /// Returns the scale of the EF storage table column.
        /// </summary>
        /// <param name="property">The EF storage entity property.</param>
        public virtual int? TryGetScale(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }
            int defaultScale;
            // As with length, a scale fixed for the store type overrides the Scale facet.
            bool isScalePredefined = OpenAccessMetadataService.Instance.IsScalePredefined(property.TypeUsage.EdmType.Name, out defaultScale);
            if (isScalePredefined)
            {
                return defaultScale;
            }

            var facet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name == "Scale");
            if (facet == null || facet.Value == null)
            {
                facet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name.EndsWith(":Scale"));
            }
            if (facet != null &&
                facet.Value != null)
            {
                int scale;
                // A facet value that is not an integer falls through to the default scale instead
                // of throwing.
                if (int.TryParse(facet.Value.ToString(), out scale))
                {
                    return scale;
                }
            }

            return Telerik.OpenAccess.Converters.Common.Utils.OpenAccessMetadataService.Instance.GetDefaultScale();

        }

        #endregion Column

        #region EdmFunction

        /// <summary>
        /// Returns the storage function name or NULL if such metadata was not present.
        /// </summary>
        /// <param name="edmFunction">The EF function.</param>
        public virtual string TryGetStoreFunctionName(EdmFunction edmFunction)
        {
            if (edmFunction == null)
            {
                throw new ArgumentNullException("edmFunction", "Cannot be null.");
            }

            // The annotation holds the function's real store name when it differs from the EDM
            // name. Without it, the EDM name is used.
            MetadataProperty functionNameProperty = edmFunction.MetadataProperties.FirstOrDefault(p => p.Name == "StoreFunctionNameAttribute");
            if (functionNameProperty == null || functionNameProperty.Value == null)
            {
                functionNameProperty = edmFunction.MetadataProperties.FirstOrDefault(m => m.Name.EndsWith(":StoreFunctionNameAttribute"));
            }
            if (functionNameProperty != null &&
                functionNameProperty.Value != null)
            {
                return functionNameProperty.Value.ToString();
            }
            return edmFunction.Name;
        }

        /// <summary>
        /// Returns the EF storage function schema or NULL if such metadata was not present.
        /// </summary>
        /// <param name="edmFunction">The EF function.</param>
        public virtual string TryGetSchema(EdmFunction edmFunction, bool keepDefaultSchema)
        {
            if (edmFunction == null)
            {
                throw new ArgumentNullException("edmFunction", "Cannot be null.");
            }

            MetadataProperty schemaProperty = edmFunction.MetadataProperties.FirstOrDefault(p => p.Name == "Schema");
            if (schemaProperty == null || schemaProperty.Value == null)
            {
                schemaProperty = edmFunction.MetadataProperties.FirstOrDefault(m => m.Name.EndsWith(":Schema"));
            }
            var result = string.Empty;
            if (schemaProperty != null &&
                schemaProperty.Value != null)
            {
                result = schemaProperty.Value.ToString();
            }

            // With keepDefaultSchema the raw annotation is returned unchanged, and that can be the
            // empty string. Without it, the schema goes through the same predefined-schema
            // substitution as for entity sets.
            if(keepDefaultSchema)
            {
                return result;
            }

            string ignoredSchemaReplacement;
            Telerik.OpenAccess.Converters.Common.Utils.OpenAccessMetadataService.Instance.IsSchemaPredefined(result, out ignoredSchemaReplacement);
            return ignoredSchemaReplacement;
            
        }

        /// <summary>
        /// Returns the storage table schema, or NULL if the schema is part of the schema text.
        /// </summary>

        /// <param name="edmFunction">The EF function.</param>
        public virtual string TryGetFullName(EdmFunction edmFunction, bool keepDefaultSchema)
        {
            // The schema rule follows keepDefaultSchema. The name prefers
            // StoreFunctionNameAttribute over the EDM name.
            var schema = TryGetSchema(edmFunction, keepDefaultSchema);
            var name = TryGetStoreFunctionName(edmFunction);

            return Telerik.OpenAccess.Converters.Common.Utils.OpenAccessMetadataService.Instance.FormatTableName(schema, name);
        }

        /// <summary>
        /// Returns the series of log settings for the specified storage function.
        /// </summary>
        /// <param name="edmFunction">The EF function.</param>
        public LogSettings ToLogSettings(EdmFunction edmFunction, bool keepDefaultSchema)
        {
            if (edmFunction == null)
            {
                throw new ArgumentNullException("edmFunction", "Cannot be null.");
            }

            // The short name is the EDM name. FullName uses the store name and schema, so the two
            // can differ for the same function.
            return new LogSettings
            {
                Name = edmFunction.Name,
                FullName = this.TryGetFullName(edmFunction, keepDefaultSchema)
            };
        }

        #endregion EdmFunction

        #region FunctionParameter

        /// <summary>
        /// Returns the storage function parameter type name.
        /// </summary>
        /// <param name="parameter">The storage function parameter.</param>
        public virtual string TryGetDbType(FunctionParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", "Cannot be null.");
            }
            var result = parameter.TypeUsage.EdmType.Name;

            // As for columns, the out argument always replaces the EDM type name assigned above.
            OpenAccessMetadataService.Instance.IsDbTypePredefined(parameter.TypeUsage.EdmType.Name, out result);

            return result;
        }

        /// <summary>
        /// Returns the type of the EF storage function parameter.
        /// </summary>
        /// <param name="parameter">The storage function parameter.</param>
        public virtual OpenAccessType TryGetAdoType(FunctionParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", "Cannot be null.");
            }

            return OpenAccessMetadataService.Instance.ConvertDbTypeToAdoType(parameter.TypeUsage.EdmType.Name);
        }

        /// <summary>
        /// Returns the scale of the EF storage function parameter.
        /// </summary>
        /// <param name="parameter">The storage function parameter.</param>
        public virtual int? TryGetScale(FunctionParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", "Cannot be null.");
            }

            // Unlike the column overload, no predefined scale is checked. Only the facet or the
            // shared default applies.
            var facet = parameter.TypeUsage.Facets.FirstOrDefault(f => f.Name == "Scale");
            if (facet == null || facet.Value == null)
            {
                facet = parameter.TypeUsage.Facets.FirstOrDefault(f => f.Name.EndsWith(":Scale"));
            }
            if (facet != null &&
                facet.Value != null)
            {
                int scale;
                if (int.TryParse(facet.Value.ToString(), out scale))
                {
                    return scale;
                }
            }

            return Telerik.OpenAccess.Converters.Common.Utils.OpenAccessMetadataService.Instance.GetDefaultScale();
        }

        /// <summary>
        /// Returns the StoreGeneratedPattern of the EF storage table column.
        /// </summary>
        /// <param name="property">The EF storage entity property.</param>
        public virtual StoreGeneratedPattern TryGetStoreGeneratedPattern(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }

            //// here is the way that EF publishes the database generated column information
            //// <Property Name="ID" Type="int" Nullable="false">
            ////    <StoreGeneratedPattern>Identity</StoreGeneratedPattern>
            //// </Property>

            Facet facet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name == "StoreGeneratedPattern");
            if (facet == null || facet.Value == null)
            {
                facet = property.TypeUsage.Facets.FirstOrDefault(f => f.Name.EndsWith(":StoreGeneratedPattern"));
            }
            if (facet != null &&
                facet.Value != null)
            {
                // An unrecognised value maps to None instead of throwing.
                return EnumHelper.ParseEnum(facet.Value.ToString(), StoreGeneratedPattern.None);
            }

            return StoreGeneratedPattern.None;
        }

        /// <summary>
        /// Returns a value that indicates the type of the EF storage column is numeric (byte, int, decimal, etc).
        /// </summary>
        /// <param name="property">The EF storage table column.</param>
        public virtual bool TryGetIsNumericType(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }

            return OpenAccessMetadataService.Instance.IsDBTypeNumeric(property.TypeUsage.EdmType.Name);
        }

        /// <summary>
        /// Returns the length of the EF storage function parameter.
        /// </summary>
        /// <param name="parameter">The storage function parameter.</param>
        public virtual int? TryGetLength(FunctionParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter", "Cannot be null.");
            }
            int defaultLength;
            // A predefined length for the store type wins, as for columns. Parameters take no
            // precision fallback, so an unparseable MaxLength goes straight to the default length.
            bool isLengthPredefined = OpenAccessMetadataService.Instance.IsLengthPredefined(parameter.TypeUsage.EdmType.Name, out defaultLength);
            if (isLengthPredefined)
            {
                return defaultLength;
            }

            var facet = parameter.TypeUsage.Facets.FirstOrDefault(f => f.Name == "MaxLength");
            if (facet == null || facet.Value == null)
            {
                facet = parameter.TypeUsage.Facets.FirstOrDefault(f => f.Name.EndsWith(":MaxLength"));
            }

            if (facet != null && facet.Value != null)
            {
                int result;
                if (int.TryParse(facet.Value.ToString(), out result))
                {
                    return result;
                }
            }

            return OpenAccessMetadataService.Instance.GetDefaultLength();
        }

        /// <summary>
        /// Returns the series of log settings for the specified storage function parameter.
        /// </summary>
        /// <param name="functionParameter">The EF function parameter.</param>
        public virtual LogSettings ToLogSettings(FunctionParameter functionParameter)
        {
            // Parameters are logged under their declaring function's EDM name, not its store name.
            return new LogSettings
            {
                Name = functionParameter.Name,
                DeclaringTypeName = functionParameter.DeclaringFunction.Name,
            };
        }

        #endregion FunctionParameter

        /// <summary>
        /// Returns the series of log settings for the specified EF storage column attribute.
        /// </summary>
        /// <param name="property">The EF property.</param>
        public virtual LogSettings ToLogSettingsColumn(EdmProperty property, EntityType declaringType, bool isDeclaringTypeTable)
        {
            // Derives key, length and type through the same rules used for conversion, so the log
            // shows the values actually applied.
            return new LogSettings
            {
                Name = property.Name,
                DeclaringTypeName = property.DeclaringType.Name,
                
                DeclaringTypeFullName = property.DeclaringType.FullName,
                IsNullable = property.Nullable,
                IsPrimaryKey = this.TryGetIsPrimaryKey(property, declaringType),
                Length = this.TryGetLength(property),
                SqlType = this.TryGetDbType(property),
                IsDeclaringTypeTable = isDeclaringTypeTable
            };
        }

        /// <summary>
        /// Returns the type access modifier of the csdl entity type.
        /// </summary>
        /// <param name="entityType">The EF entity type.</param>
        public virtual TypeAccessModifier TryGetCsdlEntityTypeAccessModifier(EntityType entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType", "Cannot be null.");
            }

            // Exact "TypeAccess" is tried first, then a namespaced ":TypeAccess" annotation.
            // Without either, the result is None.
            MetadataProperty typeAccessProperty = entityType.MetadataProperties.FirstOrDefault(p => p.Name == "TypeAccess");
            if (typeAccessProperty == null || typeAccessProperty.Value == null)
            {
                typeAccessProperty = entityType.MetadataProperties.FirstOrDefault(m => m.Name.EndsWith(":TypeAccess"));
            }

            if (typeAccessProperty != null &&
                typeAccessProperty.Value != null)
            {
                return OAUtility.Instance.ConvertToTypeAccessModifier(typeAccessProperty.Value.ToString());
            }

            return TypeAccessModifier.None;
        }

        /// <summary>
        /// Returns the type inheritance modifier of the EF entity type.
        /// </summary>
        /// <param name="entityType">The EF entity type.</param>
        public virtual TypeInheritanceModifier TryGetCsdlEntityTypeInheritanceModifier(EntityType entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType", "Cannot be null.");
            }
            // Only the Abstract flag is mapped. Sealed or other modifiers never come from EF
            // metadata here.
            if (!entityType.Abstract)
            {
                return TypeInheritanceModifier.None;
            }
            return TypeInheritanceModifier.Abstract;
        }


        /// <summary>
        /// Returns the series of log settings for the specified EF entity type.
        /// </summary>
        /// <param name="csdlEntityType">The EF entity type.</param>
        public virtual LogSettings ToLogSettings(EntityType csdlEntityType)
        {
            if (csdlEntityType == null)
            {
                throw new ArgumentNullException("csdlEntityType", "Cannot be null.");
            }

            var result = new LogSettings
                             {
                                 Name = csdlEntityType.Name,
                                 FullName = csdlEntityType.FullName
                             };

            return result;
        }

        /// <summary>
        /// Returns the parameter direction.
        /// </summary>
        /// <param name="parameterMode">The EF parameter mode.</param>
        public virtual ParameterMode ConvertToOAParameterDirection(System.Data.Metadata.Edm.ParameterMode parameterMode)
        {
            // Any mode other than InOut or Out, including ReturnValue, maps to In.
            ParameterMode result = ParameterMode.In;

            if (parameterMode == System.Data.Metadata.Edm.ParameterMode.InOut)
            {
                result = ParameterMode.InOut;
            }
            else if (parameterMode == System.Data.Metadata.Edm.ParameterMode.Out)
            {
                result = ParameterMode.Out;
            }
            else
            {
                result = ParameterMode.In;
            }

            return result;
        }


        /// <summary>
        /// Returns the csdl property as ReadOnly.
        /// </summary>
        /// <param name="property">The EF property.</param>
        public virtual bool TryGetIsReadOnly(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }

            MetadataProperty typeAccessProperty = property.MetadataProperties.FirstOrDefault(p => p.Name == "SetterAccess");
            if (typeAccessProperty == null || typeAccessProperty.Value == null)
            {
                typeAccessProperty = property.MetadataProperties.FirstOrDefault(m => m.Name.EndsWith(":SetterAccess"));
            }

            // A property is read-only only when a SetterAccess annotation exists and is not
            // "public", compared case-insensitively. With no annotation, it is writable.
            return typeAccessProperty != null &&
                   typeAccessProperty.Value != null &&
                   typeAccessProperty.Value.ToString().ToLower() != "public";
        }

        /// <summary>
        /// Returns the csdl property as Version.
        /// </summary>

        /// <param name="property">The ef storage entity property.</param>
        public virtual bool TryGetIsVersion(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }

            Facet typeAccessProperty = property.TypeUsage.Facets.FirstOrDefault(f => f.Name == "ConcurrencyMode");
            if (typeAccessProperty == null || typeAccessProperty.Value == null)
            {
                typeAccessProperty = property.TypeUsage.Facets.FirstOrDefault(f => f.Name.EndsWith(":ConcurrencyMode"));
            }
            // Only ConcurrencyMode "Fixed", in any case, marks a version property. "None" or a
            // missing facet gives false.
            return typeAccessProperty != null && typeAccessProperty.Value != null && typeAccessProperty.Value.ToString().ToLower() == "fixed";
        }

        /// <summary>
        /// Returns the series of log settings for the specified EF storage column attribute.
        /// </summary>
        /// <param name="property">The EF property.</param>
        public virtual LogSettings ToLogSettingsProperty(EdmProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property", "Cannot be null.");
            }

            return new LogSettings
            {
                DeclaringTypeName = property.DeclaringType.Name,
                Name = property.Name,
            };
        }

        #region EntityFramework 6

        /// <summary>
        /// Returns the function imports from the conceptual model or an empty list.
        /// </summary>
        /// <param name="metadataWorkspace">The metadata workspace.</param>
        public IEnumerable<EdmFunction> GetFunctionImports(MetadataWorkspace metadataWorkspace)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            var entityContainer = TryGetCsdlEntityContainer(metadataWorkspace);
            if (entityContainer == null)
            {
                return Enumerable.Empty<EdmFunction>();
            }

            // In this workspace the imports are read from a container metadata property named
            // exactly "FunctionImports".
            MetadataProperty functionMetadataProperty = entityContainer.MetadataProperties.FirstOrDefault(p => p.Name == "FunctionImports");
            if (functionMetadataProperty == null)
            {
                return Enumerable.Empty<EdmFunction>();
            }

            // A value of any other type gives an empty sequence instead of an exception.
            var functions = functionMetadataProperty.Value as IEnumerable<EdmFunction>;
            return functions ?? Enumerable.Empty<EdmFunction>();
        }

        /// <summary>
        /// Returns the storage association or NULL.
        /// </summary>
        /// <param name="metadataWorkspace">The metadata workspace.</param>
        /// <param name="toEnd">The name of the to association member.</param>
        /// <param name="fromEnd">The name of the from association member.</param>
        public virtual AssociationType TryGetSsdlAssociationByEndNames(MetadataWorkspace metadataWorkspace, string toEnd, string fromEnd)
        {
            if (metadataWorkspace == null)
            {
                throw new ArgumentNullException("metadataWorkspace", "Cannot be null.");
            }

            List<AssociationType> associations = metadataWorkspace.GetItems<AssociationType>(DataSpace.SSpace).ToList();
            foreach (var association in associations)
            {
                // Only the first referential constraint of each storage association is compared.
                ReferentialConstraint relationship = association.ReferentialConstraints.FirstOrDefault();
                if (relationship != null)
                {
                    // Ends match in either direction. For example, fromEnd "Order" and toEnd
                    // "Customer" also match a constraint from Customer to Order. The first match
                    // in workspace order is returned.
                    if (relationship.FromRole.Name == fromEnd && relationship.ToRole.Name == toEnd ||
                        relationship.ToRole.Name == fromEnd && relationship.FromRole.Name == toEnd)
                    {
                        return association;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Tries to get the value from the typeUsage.Facets. If the value cannot be retrieved returns the defaultValue.
        /// </summary>
        public T TryGetFacetValue<T>(TypeUsage typeUsage, string facetName)
        {
            // Uses default(T) as the fallback, so a missing int facet reads as 0 and a missing
            // reference-type facet reads as null.
            return TryGetFacetValue<T>(typeUsage, facetName, default(T));
        }

        /// <summary>
        /// Tries to get the value from the typeUsage.Facets. If the value cannot be retrieved returns the defaultValue.
        /// </summary>
        /// <param name="typeUsage">The type usage collection.</param>
        /// <param name="facetName">The facet name for which the value should be retrieved.</param>
        /// <param name="defaultValue">The defaultValue to return, if the facet name is not found in the typeUsage.Facets.</param>
        public T TryGetFacetValue<T>(TypeUsage typeUsage, string facetName, T defaultValue)
        {
            if (typeUsage != null)
            {
                var facet = typeUsage.Facets
                                     .FirstOrDefault(f => f.Name == facetName);
                if (facet == null || facet.Value == null)
                {
                    // Used only when the exact name is missing or null, so an exact match with a
                    // value always wins over a namespaced one.
                    facet = typeUsage.Facets
                                     .FirstOrDefault(
                                         f =>
                                         f.Name.EndsWith(":" + facetName));
                }
                if (facet != null && facet.Value != null)
                {
                    // This is an unboxing cast, so T must be the facet value's exact runtime type.
                    // Asking for long when the facet holds an int throws InvalidCastException.
                    return (T)facet.Value;
                }
            }

            return defaultValue;
        }

        private static bool IsBuiltinFunction(EdmFunction function)
        {
            string namespaceName = ConversionEngine.GetPropertyValue<string>(function.MetadataProperties, "NamespaceName");
            // Case-insensitive, so "sqlserver" also counts as built-in. A missing NamespaceName is
            // not built-in.
            return string.Equals(namespaceName, "SqlServer", StringComparison.OrdinalIgnoreCase);
        }

        #endregion EntityFramework 6
    }
}
