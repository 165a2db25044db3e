using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using EntityType = System.Data.Metadata.Edm.EntityType;
using System.Linq;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.EFConverter.Engine.Edmx.CSMapping;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.EFConverter.Engine
{
    using Telerik.OpenAccess.Converters.Common.Utils;

    /// <summary>
    /// Provides the conversion logic for Exposing an EF model through OpenAccess.
    /// </summary>
    public class ConversionEngine : ConversionEngineBase
    {
        #region ConversionEngineBase implementation

        /// <summary>
        /// Initializes the engine.
        /// </summary>
        /// <param name="conversionSettings">The conversion settings.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="conversionSettings"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="conversionSettings"/> is not of the expected type.</exception>
        protected override void InitializeEngine(ConversionSettingsBase conversionSettings)
        {
            if (conversionSettings == null)
            {
                throw new ArgumentNullException("ConversionSettings");
            }

            // Any settings object that is not a ConversionSettings is rejected below, even when it
            // is non-null.
            this.Settings = conversionSettings as ConversionSettings;
            if (this.Settings == null)
            {
                throw new ArgumentException("conversionSettings");
            }

            if (this.Settings.MetadataWorkspace == null)
            {
                throw new ArgumentNullException("ConversionSettings", "MetadataWorkspace cannot be null.");
            }

            if (string.IsNullOrEmpty(this.Settings.Namespace))
            {
                throw new ArgumentNullException("ConversionSettings", "Namespace cannot be null or empty.");
            }

            this.CsMappingCatalog = this.Settings.CSMappingCatalog;
            this.EfMetaModel = this.Settings.MetadataWorkspace;
            // The container takes its name from the CSDL entity container and is always created
            // for the portable backend, whatever provider the settings name.
            this.OAMetaModel = OpenAccessEntityFactory.Instance.CreateMetadataContainer(
                Engine.EFMetadataService.Instance.TryGetCsdlEntityContainerName(this.EfMetaModel),
                this.Settings.Namespace,
                Telerik.OpenAccess.Metadata.Backend.Portable);
            this.NavPropConverterFactory = new NavigationPropertyConverterFactory(this.EfMetaModel, this.OAMetaModel, this.CsMappingCatalog);
            // The mapping is a shared singleton. It is cleared on every initialization so lookups
            // from an earlier conversion do not resolve against this model.
            OaToEfMapping.Instance.Clear();
            this.DomainMethods = new List<DomainMethod>();
        }

        /// <summary>
        /// Creates the model settings.
        /// </summary>
        protected override void CreateModelSettings()
        {
            this.ModelSettings = new ModelSettings();

            this.ModelSettings.AppConfigConnectionPropertyName = this.Settings.ConnectionStringName;
            this.ModelSettings.DesignTimeConnectionString = this.Settings.ConnectionString;
            // The same connection string is used at design time and in the application
            // configuration, and it is always saved to the configuration.
            this.ModelSettings.AppConfigConnectionString = this.Settings.ConnectionString;
            this.ModelSettings.InitialCatalog = this.Settings.InitialCatalog;
            this.ModelSettings.ModelName = Engine.EFMetadataService.Instance.TryGetCsdlEntityContainerName(this.EfMetaModel);
            this.ModelSettings.ModelNamespace = this.Settings.Namespace;
            this.ModelSettings.SaveConnectionStringInAppConfig = true;
            this.ModelSettings.ProviderName = this.Settings.Provider;
        }

        /// <summary>
        /// Converts EF tables and views to OpenAccess tables and views.
        /// </summary>
        protected override void ConvertTables()
        {
            foreach (EntityType entityType in Engine.EFMetadataService.Instance.TryGetSsdlEntityTypes(this.EfMetaModel))
            {
                MetaTable oaTable;
                // Entity sets are found by the entity type's name, so a store type with no set of
                // that name yields no table or view.
                EntitySet entitySet = Engine.EFMetadataService.Instance.TryGetSsdlEntitySetByName(this.EfMetaModel, entityType.Name);
                if (entitySet != null)
                {
                    // Only sets whose store type is reported as views become views. Everything
                    // else, including an unknown store type, becomes a table.
                    if (Engine.EFMetadataService.Instance.TryGetStoreType(entitySet) == StoreType.Views)
                    {
                        oaTable = this.CreateHollowMetaView(entityType, entitySet);
                        this.OnViewConverted(new TableConversionEventArgs(Telerik.OpenAccess.Converters.Common.EventType.Converted, Engine.EFMetadataService.Instance.ToLogSettings(entityType), string.Empty, oaTable));
                    }
                    else
                    {
                        oaTable = this.CreateHollowMetaTable(entityType, entitySet);
                        this.OnTableConverted(new TableConversionEventArgs(Telerik.OpenAccess.Converters.Common.EventType.Converted, Engine.EFMetadataService.Instance.ToLogSettings(entityType), string.Empty, oaTable));
                    }

                    if (oaTable != null)
                    {
                        this.PopulateTableMembers(entityType, oaTable);
                    }
                }
            }
        }

        /// <summary>
        /// Converts stored procedures used for CRUD operations.
        /// </summary>
        protected override void ConvertCrudStoredProcedures()
        {
            // This relies on OAMetaModel.PersistentTypes already holding the converted types,
            // because the procedure mappings read their columns from each type's table.
            foreach (MetaPersistentType type in this.OAMetaModel.PersistentTypes)
            {
                this.ConvertCrudProcedures(type);
            }
        }

        /// <summary>
        /// Converts the persistent types.
        /// </summary>
        protected override void ConvertPersistentTypes()
        {
            foreach (EntitySet entitySet in Engine.EFMetadataService.Instance.TryGetCsdlEntitySets(this.EfMetaModel))
            {
                CSEntitySetMapping csEntitySetMapping = this.CsMappingCatalog.GetEntitySetMappingByCsdlEntitySetName(entitySet.Name);
                if (csEntitySetMapping != null)
                {
                    foreach (CSEntityTypeMapping csEntityTypeMapping in csEntitySetMapping.EntityTypeMappings)
                    {
                        EntitySet ssdlEntitySet = Engine.EFMetadataService.Instance.TryGetSsdlEntitySetByName(
                            this.EfMetaModel,
                            csEntityTypeMapping.MappingFragment.StoreEntitySet);

                        // This lookup only succeeds because ConvertTables has already recorded
                        // each table against its SSDL entity set. Running persistent-type
                        // conversion first would leave every type without a table.
                        MetaTable oaTable = OaToEfMapping.Instance.GetOaTableByEntitySet(ssdlEntitySet);

                        EntityType entityType = Engine.EFMetadataService.Instance.TryGetCsdlEntityTypeByFullName(
                            this.EfMetaModel,
                            csEntityTypeMapping.TypeNameNormalized);

                        // One persistent type is created per entity type mapping, not per entity
                        // set. A set holding a hierarchy therefore yields one type for each mapped
                        // entity type.
                        MetaPersistentType oaType = this.CreateHollowMetaPersistentType(oaTable, entityType, csEntityTypeMapping);

                        this.OAMetaModel.PersistentTypes.Add(oaType);
                        OaToEfMapping.Instance.AddOaTypeMetadata(oaType, entityType, csEntityTypeMapping);

                        this.OnPersistentTypeConverted(new PersistentTypeEventArgs(Telerik.OpenAccess.Converters.Common.EventType.Converted, Engine.EFMetadataService.Instance.ToLogSettings(entitySet.ElementType), string.Empty, oaType));
                    }
                }
                else
                {
                    // In case the entity is not mapped to any table/view.
                    MetaPersistentType oaType = this.CreateHollowMetaPersistentType(null, entitySet.ElementType, null);

                    this.OAMetaModel.PersistentTypes.Add(oaType);
                    OaToEfMapping.Instance.AddOaTypeMetadata(oaType, entitySet.ElementType, null);

                    this.OnPersistentTypeConverted(new PersistentTypeEventArgs(Telerik.OpenAccess.Converters.Common.EventType.Converted, Engine.EFMetadataService.Instance.ToLogSettings(entitySet.ElementType), string.Empty, oaType));
                }
            }

            // The hierarchy must be linked before primitive members are built.
            // EvaluateVersionControl reads BaseType to decide whether a type gets
            // KeepChangesOnRetry.
            this.PopulateDerivedTypes();

            // This is a second pass over all persistent types. It includes types whose base type
            // was found in the loop above, so every type exists before any members are created.
            foreach (MetaPersistentType oaType in this.OAMetaModel.PersistentTypes)
            {
                this.PopulatePrimitiveTypeMembers(oaType);
            }
        }

        /// <summary>
        /// Populates the derivation hierarchy.
        /// </summary>
        protected virtual void PopulateDerivedTypes()
        {
            foreach (MetaPersistentType oaType in this.OAMetaModel.PersistentTypes)
            {
                var csdlType = OaToEfMapping.Instance.GetEntityType(oaType);
                if (csdlType != null && csdlType.BaseType != null)
                {
                    var baseType = csdlType.BaseType as EntityType;
                    if (baseType != null)
                    {
                        var parentOaType = OaToEfMapping.Instance.GetPersistentTypeByCsdlEntityType(baseType);
                        // Returning here ends the whole pass, not just this type. Types later in
                        // the list get no base type, derived-type link or discriminator.
                        if (parentOaType == null)
                        {
                            // No base type is generated, definitely something is wrong. Stop generation.
                            return;
                        }
    
                        oaType.BaseType = parentOaType;
                        parentOaType.DerivedTypes.Add(oaType);
    
                        // Every derived type starts as vertical with no identity of its own, since
                        // its identity comes from the base type. Only the condition check below
                        // can change this to flat.
                        oaType.InheritanceStrategy = InheritanceStrategy.Vertical;
                        oaType.IdentityType = IdentityType.None;

                        // set discriminator column
                        var entityMapping = OaToEfMapping.Instance.GetCsEntityTypeMapping(oaType);
                        // A non-empty set of mapping conditions marks the type as sharing its
                        // parent's table, so the vertical default set above is replaced by flat
                        // inheritance. Only the first condition is used as the discriminator; any
                        // further conditions are not carried over.
                        if (entityMapping != null && entityMapping.MappingFragment.CSConditions.Count > 0)
                        {
                            oaType.InheritanceStrategy = InheritanceStrategy.Flat;
                            oaType.ShouldUpdateSchema = true;
                            oaType.KeyGeneratorName = KeyGenerator.None;

                            var condition = entityMapping.MappingFragment.CSConditions.First();
                            // A type with no mapped table keeps flat inheritance but gets no
                            // discriminator column or value.
                            if (oaType.Table != null)
                            {
                                oaType.DiscriminatorColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaType.Table, condition.ColumnName);
                                oaType.DiscriminatorValue = condition.Value;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the navigation properties.
        /// </summary>
        protected override void ConvertNavigationMembers()
        {
            foreach (MetaPersistentType oaType in this.OAMetaModel.PersistentTypes)
            {
                this.PopulateNavigationTypeMembers(oaType);
            }
        }

        /// <summary>
        /// Converts the functions.
        /// </summary>
        protected override void ConvertFunctions()
        {
            foreach (EdmFunction function in Engine.EFMetadataService.Instance.TryGetSsdlFunctions(this.EfMetaModel))
            {
                this.OAMetaModel.StoredProcedures.Add(this.ConvertFunction(function));
            }
        }

        /// <summary>
        /// Creates the instance of the <see cref="ConversionResultBase"/> implementation that the engine will use.
        /// </summary>
        /// <returns>Instance of ConversionResult.</returns>
        protected override ConversionResultBase CreateConversionResult()
        {
            // The result holds the same model and settings objects the engine built, so any later
            // change to them is visible through it.
            return new ConversionResult(this.OAMetaModel, this.ModelSettings, this.Settings);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a <see cref="MetaView"/> based on the provided CSDL <see cref="EntityType"/> and SSDL <see cref="EntitySet"/>.
        /// </summary>
        /// <param name="entityType">The CSDL <see cref="EntityType"/> to use as data basefor populating the <see cref="MetaTable"/>.</param>
        /// <param name="entitySet">The SSDL <see cref="EntitySet"/> to use as data basefor populating the <see cref="MetaTable"/>.</param>
        /// <returns>The created MetaView.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="entitySet"/> is null.</exception>
        protected virtual MetaTable CreateHollowMetaView(EntityType entityType, EntitySet entitySet)
        {
            if (entitySet == null)
            {
                throw new ArgumentNullException("entitySet", "Cannot be null.");
            }

            // Views are looked up by full name first. When several SSDL entity types map to the
            // same full name, they reuse one view and each is still recorded in the mapping.
            MetaView oaView = OpenAccessMetadataService.Instance.GetViewByFullName(this.OAMetaModel, Engine.EFMetadataService.Instance.TryGetFullName(entitySet));

            if (oaView == null)
            {
                oaView = OpenAccessEntityFactory.Instance.CreateMetaView(
                entitySet.Name,
                Engine.EFMetadataService.Instance.TryGetSchema(entitySet),
                Engine.EFMetadataService.Instance.TryGetFullName(entitySet),
                false,
                null,
                null,
                null,
                null,
                null);

                // avoid duplicate views 
                this.OAMetaModel.Views.Add(oaView);
                if (!this.OAMetaModel.Schemas.Contains(oaView.SchemaName))
                {
                    this.OAMetaModel.Schemas.Add(oaView.SchemaName);
                }
            }

            OaToEfMapping.Instance.AddOaTableMetadata(oaView, entityType, entitySet);
            return oaView;
        }

        /// <summary>
        /// Creates a <see cref="MetaTable"/> based on the provided CSDL <see cref="EntityType"/> and SSDL <see cref="EntitySet"/>.
        /// The generated <see cref="MetaTable"/> has no columns.
        /// </summary>
        /// <param name="entityType">The CSDL <see cref="EntityType"/> to use as data basefor populating the <see cref="MetaTable"/>.</param>
        /// <param name="entitySet">The SSDL <see cref="EntitySet"/> to use as data basefor populating the <see cref="MetaTable"/>.</param>
        /// <returns>The created MetaTable.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="entitySet"/> is null.</exception>
        protected virtual MetaTable CreateHollowMetaTable(EntityType entityType, EntitySet entitySet)
        {
            if (entitySet == null)
            {
                throw new ArgumentNullException("entitySet", "Cannot be null.");
            }

            // Tables are reused by full name, so a second entity set with the same full name adds
            // columns to the existing table instead of creating a new one.
            var oaTable = OpenAccessMetadataService.Instance.GetTableByFullName(this.OAMetaModel, Engine.EFMetadataService.Instance.TryGetFullName(entitySet));
            if (oaTable == null)
            {
                oaTable = OpenAccessEntityFactory.Instance.CreateMetaTable(
                entitySet.Name,
                Engine.EFMetadataService.Instance.TryGetSchema(entitySet),
                Engine.EFMetadataService.Instance.TryGetFullName(entitySet),
                false,
                null,
                null,
                null,
                null,
                null,
                null);

                // avoid duplicate tables 
                this.OAMetaModel.Tables.Add(oaTable);
                if (!this.OAMetaModel.Schemas.Contains(oaTable.SchemaName))
                {
                    this.OAMetaModel.Schemas.Add(oaTable.SchemaName);
                }
            }

            OaToEfMapping.Instance.AddOaTableMetadata(oaTable, entityType, entitySet);
            return oaTable;
        }

        /// <summary>
        /// Populates the columns of the provided OpenAccess table using the CSDL <see cref="EntityType"/> as source.
        /// Also, the reverse referencies between the OpenAccess table and the CSDL <see cref="EntityType"/> are set.
        /// </summary>
        /// <param name="entityType">The CSDL <see cref="EntityType"/> to use as data base for populating the table.</param>
        /// <param name="oaTable">The OpenAccess wrapper over table.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="entityType"/> or <paramref name="oaTable"/> is null.</exception>
        protected virtual void PopulateTableMembers(EntityType entityType, MetaTable oaTable)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType", "Cannot be null.");
            }

            if (oaTable == null)
            {
                throw new ArgumentNullException("oaTable", "Cannot be null.");
            }

            foreach (EdmProperty property in entityType.Properties)
            {
                // Columns already present by name are skipped silently. This covers tables reused
                // across entity types, which can see the same property twice.
                if (OpenAccessMetadataService.Instance.TryGetColumnByName(oaTable, property.Name) == null)
                {
                    // Views get no primary key flags, and for views the backend-calculated rule
                    // below does not depend on a primary key.
                    bool isTableType = !(oaTable is MetaView);

                    if (string.IsNullOrEmpty(property.Name))
                    {
                        this.OnColumnConverted(
                            new ColumnConversionEventArgs(
                            EventType.Skipped,
                            Engine.EFMetadataService.Instance.ToLogSettingsColumn(property, entityType, isTableType),
                            string.Format("The '{0}' column will be skipped because does not have a name.", property.Name),
                            null));
                    }
                    else if (string.IsNullOrEmpty(Engine.EFMetadataService.Instance.TryGetDbType(property)))
                    {
                        this.OnColumnConverted(
                            new ColumnConversionEventArgs(
                            EventType.Skipped,
                            Engine.EFMetadataService.Instance.ToLogSettingsColumn(property, entityType, isTableType),
                            string.Format("The '{0}' column will be skipped because does not have a database type specified.", property.Name),
                            null));
                    }
                    else
                    {
                        MetaColumn oaColumn = OpenAccessEntityFactory.Instance.CreateMetaColumn(property.Name, oaTable);
                        var isPk = Engine.EFMetadataService.Instance.TryGetIsPrimaryKey(property, entityType);

                        // A column is non-nullable when it is part of the key or when the property
                        // is declared non-nullable. A nullable key property still yields a
                        // non-nullable column.
                        oaColumn.IsNullable = true;
                        if (isPk || !property.Nullable)
                        {
                            oaColumn.IsNullable = false;
                        }

                        if (isTableType)
                        {
                            // set this property only for tables - in wiews there is no PK
                            oaColumn.IsPrimaryKey = isPk;
                        }

                        oaColumn.SqlType = Engine.EFMetadataService.Instance.TryGetDbType(property);
                        oaColumn.AdoType = (int)Engine.EFMetadataService.Instance.TryGetAdoType(property);
                        oaColumn.Length = Engine.EFMetadataService.Instance.TryGetLength(property);
                        oaColumn.Scale = Engine.EFMetadataService.Instance.TryGetScale(property);
                        // IsPrimaryKey must be set before this call, because for tables the
                        // backend-calculated result depends on it.
                        oaColumn.IsBackendCalculated = this.IsBackendCalculated(property, oaTable, oaColumn);
                        oaColumn.IsBackendVersion = this.IsBackendVersion(property, oaColumn);
                        oaTable.Columns.Add(oaColumn);
                        OaToEfMapping.Instance.AddOaColumnMetadata(oaColumn, property);
                        this.OnColumnConverted(
                            new ColumnConversionEventArgs(
                            EventType.Converted,
                            Engine.EFMetadataService.Instance.ToLogSettingsColumn(property, entityType, isTableType),
                            string.Empty,
                            oaColumn));
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the property should be marked as IsBackendCalculated in the OpenAccess metadata.
        /// </summary>
        /// <param name="property">EdmProperty from EF metadata.</param>
        /// <param name="oaTable">OpenAccess table.</param>
        /// <param name="column">OpenAccess column.</param>
        /// <returns>Whether the property should be marked as IsBackendCalculated in the OpenAccess metadata.</returns>
        protected virtual bool IsBackendCalculated(EdmProperty property, MetaTable oaTable, MetaColumn column)
        {
            // The result is true only for identity-pattern numeric properties. On a table the
            // column must also be a primary key; for example, an identity int column that is not a
            // key gives false.
            return Engine.EFMetadataService.Instance.TryGetStoreGeneratedPattern(property) == StoreGeneratedPattern.Identity && 
                Engine.EFMetadataService.Instance.TryGetIsNumericType(property) &&
                (oaTable is MetaView || column.IsPrimaryKey);
        }

        /// <summary>
        /// Determines whether the property should be maked as Version in the OpenAccess metadata.
        /// </summary>
        /// <param name="property">EdmProperty from EF metadata.</param>
        /// <param name="column">OpenAccess column.</param>
        /// <returns>Whether the property should be marked as Version in the OpenAccess metadata.</returns>
        protected virtual bool IsBackendVersion(EdmProperty property, MetaColumn column)
        {
            // The SQL type is compared exactly with the lowercase name "timestamp", so a computed
            // column of any other SQL type, or one spelled in another case, is not a version
            // column.
            return Engine.EFMetadataService.Instance.TryGetStoreGeneratedPattern(property) == StoreGeneratedPattern.Computed &&
                column.SqlType == "timestamp";
        }

        /// <summary>
        /// Creates a <see cref="MetaPersistentType"/> and partially populates it.
        /// </summary>
        /// <param name="oaTable">The OpenAccess table.</param>
        /// <param name="csdlEntityType">The CSDL <see cref="EntityType"/>.</param>
        /// <param name="entityTypeMapping">The mapping information <see cref="CSEntityTypeMapping"/>.</param>
        /// <returns>MetaPersistentType.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="csdlEntityType"/> is null.</exception>
        protected virtual MetaPersistentType CreateHollowMetaPersistentType(MetaTable oaTable, EntityType csdlEntityType, CSEntityTypeMapping entityTypeMapping)
        {
            if (csdlEntityType == null)
            {
                throw new ArgumentNullException("csdlEntityType", "Cannot be null.");
            }

            var oaType = OpenAccessEntityFactory.Instance.CreateMetaPersistentType(csdlEntityType.Name, this.Settings.Namespace, oaTable);
            oaType.TypeAccessModifier = Engine.EFMetadataService.Instance.TryGetCsdlEntityTypeAccessModifier(csdlEntityType);
            oaType.TypeInheritanceModifier = Engine.EFMetadataService.Instance.TryGetCsdlEntityTypeInheritanceModifier(csdlEntityType);
            oaType.DataAccessKind = DataAccessKind.ReadWrite;
            oaType.BaseType = null;

            oaType.IsArtificial = false;
            oaType.CacheStrategy = CacheStrategy.NoCaching;
            // Types without a table are flagged for schema update, while mapped types leave the
            // existing schema alone.
            oaType.ShouldUpdateSchema = this.ShouldUpdateSchema(oaTable);

            // A null table also takes this branch, because a null reference is not a MetaView.
            // Unmapped types therefore still get an identity type, but their key generator stays
            // None.
            if (!(oaTable is MetaView))
            {
                // views have no identity
                oaType.IdentityType = Engine.EFMetadataService.Instance.TryGetIdentityType(csdlEntityType);

                KeyGenerator keyGenerator = KeyGenerator.None;
                if (oaType.IdentityType == IdentityType.Single && oaTable != null && entityTypeMapping != null)
                {
                    // Only the first key member is examined. This is reached only for single
                    // identity, where there is exactly one key member.
                    var scalarPropertyMapping = entityTypeMapping.GetScalarPropertyByPropertyName(csdlEntityType.KeyMembers[0].Name);
                    var column = OpenAccessMetadataService.Instance.TryGetColumnByName(oaTable, scalarPropertyMapping.ColumnName);
                    // A GUID key column takes priority. Otherwise an identity column marked
                    // backend-calculated uses the database identity generator, and anything else
                    // gets no generator.
                    if (column.SqlType == "uniqueidentifier")
                    {
                        keyGenerator = KeyGenerator.Guid;
                    }
                    else if (column.IsBackendCalculated)
                    {
                        keyGenerator = KeyGenerator.IdentityColumn;
                    }
                }

                oaType.KeyGeneratorName = keyGenerator;
            }

            // This value is provisional. PopulatePrimitiveTypeMembers replaces it once the version
            // members are known.
            oaType.OptimisticConcurrencyControlStrategy = this.GetOptimisticConcurrencyControl(oaTable);

            return oaType;
        }

        /// <summary>
        /// Determines whether the ShouldUpdateSchema propert should be set to true or false.
        /// </summary>
        /// <param name="metaTable">The OpenAccess table.</param>
        /// <returns>Value indicating whether the schema should be updated.</returns>
        protected virtual bool ShouldUpdateSchema(MetaTable metaTable)
        {
            return metaTable == null;
        }

        /// <summary>
        /// Gets the optimistic concurrency control.
        /// </summary>
        /// <param name="oaTable"> The OpenAccess table.</param>
        /// <returns>The default value of <see cref="OptimisticConcurrencyControlStrategy"/>.</returns>
        protected virtual OptimisticConcurrencyControlStrategy GetOptimisticConcurrencyControl(MetaTable oaTable)
        {
            // Unmapped types have nothing to check against, so they get no concurrency control.
            if (oaTable == null)
            {
                return OptimisticConcurrencyControlStrategy.None;
            }

            // Expectation: should work on all OK-provider.
            return OptimisticConcurrencyControlStrategy.KeepChangesOnRetry;
        }

        /// <summary>
        /// Populates the primitive type members for the OpenAccess type.
        /// </summary>
        /// <param name="oaType">The OpenAccess persistent type.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="oaType"/> is null.</exception>
        protected virtual void PopulatePrimitiveTypeMembers(MetaPersistentType oaType)
        {
            if (oaType == null)
            {
                throw new ArgumentNullException("oaType", "Cannot be null.");
            }

            EntityType csdlType = OaToEfMapping.Instance.GetEntityType(oaType);
            if (csdlType == null)
            {
                // This should not happen since all types should exist in edmx.
                return;
            }

            MetaPrimitiveMember versionMember = null;
            foreach (EdmProperty csdlProperty in csdlType.Properties)
            {
                // Check if property is declared in current type and not in a base one.
                if (ReferenceEquals(csdlProperty.DeclaringType, csdlType))
                {
                    PrimitiveType csdlPrimitiveType = csdlProperty.TypeUsage.EdmType as PrimitiveType;
                    // Non-primitive properties, such as complex types, fall back to string so that
                    // a member can still be created for them.
                    Type propertyType = csdlPrimitiveType != null ? csdlPrimitiveType.ClrEquivalentType : typeof(string);

                    // find the coresponding Column and use the OpenAccessMetadataService.
                    MetaColumn oaColumn = null;
                    if (oaType.Table != null)
                    {
                        // A type with a table is assumed to have an entity type mapping; only the
                        // scalar property lookup is checked for null.
                        CSEntityTypeMapping entityMapping = OaToEfMapping.Instance.GetCsEntityTypeMapping(oaType);
                        CSScalarProperty scalarPropertyMapping = entityMapping.GetScalarPropertyByPropertyName(csdlProperty.Name);
                        if (scalarPropertyMapping != null)
                        {
                            oaColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaType.Table, scalarPropertyMapping.ColumnName);
                        }
                    }

                    if (oaColumn != null)
                    {
                        // When a column is found, the column together with the declared
                        // nullability decides the CLR type. The EDM type is only the starting
                        // point.
                        propertyType = OpenAccessMetadataService.Instance.ConvertToOAClrType(oaColumn, propertyType, csdlProperty.Nullable);
                    }

                    string propertyName = csdlProperty.Name;
                    string projectLanguage = this.Settings.ProjectLanguage;
                    // Property names that are not valid identifiers in the project language are
                    // rewritten. The field name is then derived from the rewritten name, not from
                    // the original.
                    if (!NamingStrategyUtilities.IsValidIdentifier(propertyName, projectLanguage))
                    {
                        propertyName = NamingStrategyUtilities.CreateValidIdentifier(propertyName, projectLanguage);
                    }

                    var fieldName = OAUtility.Instance.GetOAFieldName(propertyName);

                    var oaPrimitiveType = OpenAccessEntityFactory.Instance.CreateMetaPrimitiveType(propertyType);

                    // Create Generated Primitive Member, using Metadata Accessor, the type and the factory for creation
                    var oaPrimitiveMember = OpenAccessEntityFactory.Instance.CreateMetaPrimitiveMember(
                        fieldName,
                        propertyName,
                        oaPrimitiveType);
                    oaPrimitiveMember.Column = oaColumn;
                    // A null table also counts as "not a view" here, so unmapped types still get
                    // identity members.
                    if (!(oaType.Table is MetaView))
                    {
                        // set this property only for tables - in wiews there is no PK
                        oaPrimitiveMember.IsIdentity = Engine.EFMetadataService.Instance.TryGetIsPrimaryKey(csdlProperty, csdlType);
                    }

                    oaPrimitiveMember.DeclaringType = oaType;

                    oaPrimitiveMember.IsArtificial = false;

                    oaPrimitiveMember.MemberAccessModifier = MemberAccessModifier.Public;
                    oaPrimitiveMember.DataAccessKind = Engine.EFMetadataService.Instance.TryGetIsReadOnly(csdlProperty) ? DataAccessKind.ReadOnly : DataAccessKind.ReadWrite;

                    // Affects column type
                    oaPrimitiveMember.IsSerializedToBlob = false;

                    oaPrimitiveMember.LoadingBehavior = LoadBehavior.Eager;

                    oaPrimitiveMember.IsStructMember = false;
                    oaPrimitiveMember.NullValueBehavior = NullValueBehavior.ThrowException;
                    oaPrimitiveMember.MemberInheritanceModifier = MemberInheritanceModifier.None;
                    oaPrimitiveMember.IsVisible = true;
                    oaPrimitiveMember.IsVersion = Engine.EFMetadataService.Instance.TryGetIsVersion(csdlProperty);

                    // Complex-type properties are still added as string members, but they are
                    // reported as skipped and carry a description asking for manual completion.
                    if (csdlProperty.TypeUsage.EdmType is ComplexType)
                    {
                        oaPrimitiveMember.Description = string.Format("This property is converted from Entity Framework Model where it was of Complex Type. Please copy the {0} Complex Type manually and add the property in a partial class.", csdlProperty.TypeUsage.EdmType.FullName);
                        var message = string.Format("The {0} property is of {1} complex type which cannot be converted. Please copy this class manually and add the property in a partial class.", csdlProperty.Name, csdlProperty.TypeUsage.EdmType.FullName);
                        this.OnPersistentTypeMemberConverted(
                            new PersistentTypeMemberEventArgs(
                                EventType.Skipped,
                                Engine.EFMetadataService.Instance.ToLogSettingsProperty(csdlProperty),
                                message,
                                oaPrimitiveMember));
                    }
                    else
                    {
                        this.OnPersistentTypeMemberConverted(
                            new PersistentTypeMemberEventArgs(
                                EventType.Converted,
                                Engine.EFMetadataService.Instance.ToLogSettingsProperty(csdlProperty),
                                string.Empty,
                                oaPrimitiveMember));
                    }

                    oaType.Members.Add(oaPrimitiveMember);
                    OaToEfMapping.Instance.AddOaPrimitiveMemberMetadata(oaPrimitiveMember, csdlProperty, csdlType);

                    // If several properties are version properties, the last one in property order
                    // wins.
                    if (oaPrimitiveMember.IsVersion)
                    {
                        versionMember = oaPrimitiveMember;
                    }
                }
            }

            // This overrides the strategy set when the type was created.
            oaType.OptimisticConcurrencyControlStrategy = this.EvaluateVersionControl(oaType, versionMember);
        }

        /// <summary>
        /// Determines the type of optimistic control based on what information is provided.
        /// </summary>
        /// <param name="oaType">The OpenAccess type.</param>
        /// <param name="versionMember">OpenAccess member marked as version member.</param>
        /// <returns>The OptimisticConcurrencyControlStrategy.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="oaType"/> is null.</exception>
        protected virtual OptimisticConcurrencyControlStrategy EvaluateVersionControl(MetaPersistentType oaType, MetaPrimitiveMember versionMember)
        {
            if (oaType == null)
            {
                throw new ArgumentNullException("oaType", "Cannot be null.");
            }

            // Mapped root types default to KeepChangesOnRetry. Derived types and unmapped types
            // default to None unless a version member or column is found.
            var retVal = OptimisticConcurrencyControlStrategy.None;
            if (oaType.Table != null && oaType.BaseType == null)
            {
                retVal = OptimisticConcurrencyControlStrategy.KeepChangesOnRetry;
            }

            if (versionMember != null)
            {
                retVal = OptimisticConcurrencyControlStrategy.VersionOnUpdate;
                // A version member whose column is filled in by the store makes the store supply
                // the version. A version member without such a column is versioned on update
                // instead.
                if (versionMember.Column != null && versionMember.Column.IsBackendVersion)
                {
                    retVal = OptimisticConcurrencyControlStrategy.GetVersionFromStore;
                }
            }
            else if (oaType.Table != null)
            {
                // search for a Version (Timestamp) attribute in the table
                if (oaType.Table.Columns.Count(c => c.IsBackendVersion) > 0)
                {
                    retVal = OptimisticConcurrencyControlStrategy.GetVersionFromStore;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Populates the navigation type members of the provided OpenAccess <see cref="PersistentType"/>.
        /// </summary>
        /// <param name="oaType">The OpenAccess <see cref="PersistentType"/>.</param>
        protected virtual void PopulateNavigationTypeMembers(MetaPersistentType oaType)
        {
            EntityType csdlType = OaToEfMapping.Instance.GetEntityType(oaType);
            if (csdlType == null)
            {
                // This should not happen since all types should exist in edmx.
                return;
            }

            foreach (NavigationProperty navigationPropery in csdlType.NavigationProperties)
            {
                // Inherited navigation properties are skipped so each association end is converted
                // only once, on its declaring type.
                if (ReferenceEquals(navigationPropery.DeclaringType, csdlType))
                {
                    // The factory picks a converter per navigation property, so different
                    // association kinds can be populated differently.
                    var converter = this.NavPropConverterFactory.GetConverter(navigationPropery);
                    converter.PopulateNavigationTypeMembers(oaType, navigationPropery);
                }
            }
        }

        /// <summary>
        /// Converts the provided CSDL <see cref="EdmFunction"/> to OpenAccess <see cref="MetaStoredProcedure"/>.
        /// </summary>
        /// <param name="ssdlFunction">EF CSDL <see cref="EdmFunction"/>.</param>
        /// <returns>OpenAccess <see cref="MetaFunction"/></returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="ssdlFunction"/> is null.</exception>
        protected virtual MetaStoredProcedure ConvertFunction(EdmFunction ssdlFunction)
        {
            if (ssdlFunction == null)
            {
                throw new ArgumentNullException("ssdlFunction", "Cannot be null.");
            }

            // When the attribute is missing this reads as false, so the function is treated as a
            // stored procedure.
            bool isComposable =
                GetPropertyValue<bool>(ssdlFunction.MetadataProperties, "IsComposableAttribute");
            var oaFunction = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(
                Engine.EFMetadataService.Instance.TryGetStoreFunctionName(ssdlFunction),
                Engine.EFMetadataService.Instance.TryGetSchema(ssdlFunction, isComposable),
                Engine.EFMetadataService.Instance.TryGetFullName(ssdlFunction, isComposable),
                false,
                string.Empty);

            if (isComposable)
            {
                oaFunction.IsFunction = isComposable;
                // Only composable functions get a return type. It is taken from the metadata
                // "Name" of the return parameter's EDM type, and when there is no return parameter
                // it is left unset.
                if (ssdlFunction.ReturnParameter != null)
                {
                    oaFunction.ReturnType = GetPropertyValue<string>(ssdlFunction.ReturnParameter.TypeUsage.EdmType.MetadataProperties, "Name");
                }
            }

            // The procedure is reported before its parameters are added, so listeners see it
            // without parameters at that point.
            this.OnStoredProcedureConverted(new StoredProcedureEventArgs(EventType.Converted, Engine.EFMetadataService.Instance.ToLogSettings(ssdlFunction, isComposable), string.Empty, oaFunction));

            foreach (FunctionParameter parameter in ssdlFunction.Parameters)
            {
                var oaFunctionParam = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(
                    parameter.Name,
                    Engine.EFMetadataService.Instance.ConvertToOAParameterDirection(parameter.Mode),
                    (int)Engine.EFMetadataService.Instance.TryGetAdoType(parameter),
                    Engine.EFMetadataService.Instance.TryGetDbType(parameter),
                    Engine.EFMetadataService.Instance.TryGetLength(parameter),
                    Engine.EFMetadataService.Instance.TryGetScale(parameter),
                    Engine.EFMetadataService.Instance.TryGetFacetValue<bool>(parameter.TypeUsage, "Nullable", true),
                    string.Empty);

                oaFunctionParam.DeclaringProcedure = oaFunction;

                oaFunction.Parameters.Add(oaFunctionParam);

                this.OnStoredProcedureParameterConverted(
                    new StoredProcedureParamEventArgs(
                    EventType.Converted,
                    Engine.EFMetadataService.Instance.ToLogSettings(parameter),
                    string.Empty,
                    oaFunctionParam));
            }

            return oaFunction;
        }

        /// <summary>
        /// Converts the CRUD stored procedures assoctiated with the type.
        /// </summary>
        /// <param name="oaType">The OpenAccess type for which the procedures shoud be generated.</param>
        protected virtual void ConvertCrudProcedures(MetaPersistentType oaType)
        {
            if (oaType == null)
            {
                return;
            }

            var csMapping = OaToEfMapping.Instance.GetCsEntityTypeMapping(oaType);
            var oaTable = oaType.Table;

            // Types with no entity type mapping, or no modification function mapping, keep their
            // table's procedures unchanged.
            if (csMapping == null || csMapping.ModificationFunctionMapping == null)
            {
                return;
            }

            // Each flag adds a generated procedure to the model. The EF function names are not
            // reused; names come from CrudUtility.
            if (csMapping.ModificationFunctionMapping.InsertFunction)
            {
                oaTable.InsertStoredProcedure = this.CreateInsertProcedureMapping(oaType, oaTable);
            }

            if (csMapping.ModificationFunctionMapping.UpdateFunction)
            {
                oaTable.UpdateStoredProcedure = this.CreateUpdateProcedureMapping(oaType, oaTable);
            }

            if (csMapping.ModificationFunctionMapping.DeleteFunction)
            {
                oaTable.DeleteStoredProcedure = this.CreateDeleteProcedureMapping(oaType, oaTable);
            }
        }

        /// <summary>
        /// Creates the insert procedure mapping.
        /// </summary>
        /// <param name="oaType">The OpenAccess type</param>
        /// <param name="metaTable">The OpenAccess table.</param>
        /// <returns>The generated stored procedure mapping.</returns>
        protected virtual MetaStoredProcedureMapping CreateInsertProcedureMapping(MetaPersistentType oaType, MetaTable metaTable)
        {
            // The procedure's full name is the bare generated name, without the schema, while the
            // schema is passed separately.
            var procedureName = CrudUtility.Instance.ConstructOpenAccessCRUDProcedureName(oaType.Name, CrudOperationType.Insert);
            var procedure = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(
                procedureName,
                metaTable.SchemaName,
                procedureName,
                false,
                string.Empty);

            // Insert has no "old" values, so the second mapping list stays empty.
            var procedureColumnMappings = new List<MetaParameterMapping>();

            // Iterate column by column because of TFS item://707343. This will set each parameter it's corresponding column by just using a simple name check.
            foreach (var column in metaTable.Columns)
            {
                var procedureParameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(
                        column.Name,
                        ParameterMode.Input,
                        column.AdoType,
                        column.SqlType,
                        column.Length,
                        column.Scale,
                        null,
                        string.Empty);

                procedureParameter.DeclaringProcedure = procedure;

                procedure.Parameters.Add(procedureParameter);

                procedureColumnMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(
                    column.Name,
                    column.Name,
                    ParameterMappingTarget.Parameter));
            }

            this.OAMetaModel.StoredProcedures.Add(procedure);

            return OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureMapping(
                procedure,
                procedureColumnMappings,
                new List<MetaParameterMapping>());
        }

        /// <summary>
        /// Creates the update procedure mapping.
        /// </summary>
        /// <param name="oaType">The OpenAccess type</param>
        /// <param name="metaTable">The OpenAccess table.</param>
        /// <returns>The generated stored procedure mapping.</returns>
        protected virtual MetaStoredProcedureMapping CreateUpdateProcedureMapping(MetaPersistentType oaType, MetaTable metaTable)
        {
            var procedureName = CrudUtility.Instance.ConstructOpenAccessCRUDProcedureName(oaType.Name, CrudOperationType.Update);
            var procedure = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(
                procedureName,
                metaTable.SchemaName,
                procedureName,
                false,
                string.Empty);

            var procedureColumnMappings = new List<MetaParameterMapping>();
            var oldProcedureColumnMappings = new List<MetaParameterMapping>();

            // iterate column by column because of TFS item://707343
            foreach (var column in metaTable.Columns)
            {
                var procedureParameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(
                        column.Name,
                        ParameterMode.Input,
                        column.AdoType,
                        column.SqlType,
                        column.Length,
                        column.Scale,
                        null,
                        string.Empty);

                procedureParameter.DeclaringProcedure = procedure;

                procedure.Parameters.Add(procedureParameter);

                procedureColumnMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(
                    column.Name,
                    column.Name,
                    ParameterMappingTarget.Parameter));

                // Key columns get no old-value parameter, because their value is assumed not to
                // change on update.
                if (!column.IsPrimaryKey)
                {
                    // for each persistent column generate a "old" parameter - one frol tne "new" values and one from the "old" values
                    var procedureParameterBackup = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(
                        CrudUtility.Instance.ConstructOldParameterName(column.Name),
                        ParameterMode.Input,
                        column.AdoType,
                        column.SqlType,
                        column.Length,
                        column.Scale,
                        null,
                        string.Empty);

                    procedureParameterBackup.DeclaringProcedure = procedure;

                    procedure.Parameters.Add(procedureParameterBackup);

                    oldProcedureColumnMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(
                        CrudUtility.Instance.ConstructOldParameterName(column.Name), // name comes from CrudUtility
                        column.Name,
                        ParameterMappingTarget.Parameter));
                }
            }

            this.OAMetaModel.StoredProcedures.Add(procedure);

            return OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureMapping(
                procedure,
                procedureColumnMappings,
                oldProcedureColumnMappings);
        }

        /// <summary>
        /// Creates the delete procedure mapping.
        /// </summary>
        /// <param name="oaType">The OpenAccess type</param>
        /// <param name="metaTable">The OpenAccess table.</param>
        /// <returns>The generated stored procedure mapping.</returns>
        protected virtual MetaStoredProcedureMapping CreateDeleteProcedureMapping(MetaPersistentType oaType, MetaTable metaTable)
        {
            var procedureName = CrudUtility.Instance.ConstructOpenAccessCRUDProcedureName(oaType.Name, CrudOperationType.Delete);
            var procedure = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(
                procedureName,
                metaTable.SchemaName,
                procedureName,
                false,
                string.Empty);

            var procedureColumnMappings = new List<MetaParameterMapping>();

            // find all primary key columns
            var primaryKeyColumns = metaTable.Columns.Where(c => c.IsPrimaryKey).ToList();
            // A table without primary key columns gets no delete procedure. The null result leaves
            // DeleteStoredProcedure null, and no procedure is added to the model.
            if (primaryKeyColumns.Count == 0)
            {
                return null;
            }

            // iterate column by column because of TFS item://707343
            foreach (var column in primaryKeyColumns)
            {
                var procedureParameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(
                        column.Name,
                        ParameterMode.Input,
                        column.AdoType,
                        column.SqlType,
                        column.Length,
                        column.Scale,
                        null,
                        string.Empty);

                procedureParameter.DeclaringProcedure = procedure;

                procedure.Parameters.Add(procedureParameter);

                procedureColumnMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(
                    column.Name,
                    column.Name,
                    ParameterMappingTarget.Parameter));
            }

            this.OAMetaModel.StoredProcedures.Add(procedure);

            return OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureMapping(
                procedure,
                procedureColumnMappings,
                new List<MetaParameterMapping>());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Gets the property value / metadata.
        /// </summary>
        /// <typeparam name="T">Type of the value.</typeparam>
        /// <param name="properties">The properties.</param>
        /// <param name="key">The key.</param>
        /// <returns>Property value of the provided type or null if key is not present in properties.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="properties"/> is null or <paramref name="key"/> is null or empty.</exception>
        internal static T GetPropertyValue<T>(ReadOnlyMetadataCollection<MetadataProperty> properties, string key)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }

            // missing keys are not here
            if (properties[key] == null)
            {
                return default(T);
            }
            // The cast assumes the stored value already has type T; no conversion is attempted.
            return (T)properties[key].Value;
        }
        #endregion Helpers

        #region Properties

        /// <summary>
        /// Gets or sets the model settings.
        /// </summary>
        /// <value>The model settings.</value>
        internal ModelSettings ModelSettings { get; set; }

        /// <summary>
        /// Gets or sets the EF meta model.
        /// </summary>
        /// <value>The EF meta model.</value>
        internal MetadataWorkspace EfMetaModel { get; set; }

        /// <summary>
        /// Gets or sets the navigation property converter factory.
        /// </summary>
        /// <value>The navigation property converter.</value>
        internal NavigationPropertyConverterFactory NavPropConverterFactory { get; set; }

        /// <summary>
        /// Gets or sets the conversion settings.
        /// </summary>
        /// <value>The conversion settings.</value>
        internal ConversionSettings Settings { get; set; }

        /// <summary>
        /// Gets or sets the CS mapping catalog.
        /// </summary>
        /// <value>The CS mapping catalog.</value>
        internal CSMappingCatalog CsMappingCatalog { get; set; }

        /// <summary>
        /// Gets or sets the domain methods list.
        /// </summary>
        /// <value>The generated domain methods.</value>
        internal List<DomainMethod> DomainMethods { get; set; }
        #endregion
    }
}
