/*
 * Converts a LINQ to SQL mapping model, together with the parsed dbml metadata, into an OpenAccess
 * metadata container of tables, views, persistent types, associations and stored procedures.
 * InitializeEngine checks the settings and creates the shared state: MetadataWorker, a fresh
 * Mapping, the empty OAMetaModel and L2SMetaModel. The conversion hooks then fill the container in
 * stages. Tables and views are built with their columns, then persistent types with their
 * inheritance hierarchies and primitive members, then navigation members, functions and CRUD
 * procedures. Mapping links the stages: tables registered while tables are built are read back
 * when types are built, and types registered then are read by the navigation and CRUD stages. Each
 * stage therefore needs the entries of the stages before it. Progress is reported through the
 * On...Converted events.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.Converters.Common.Utils;
using Telerik.OpenAccess.L2SConverter.Engine.Dbml;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using MetaTable = Telerik.OpenAccess.Metadata.Relational.MetaTable;
using MetaType = System.Data.Linq.Mapping.MetaType;
using MetaAssociation = Telerik.OpenAccess.Metadata.MetaAssociation;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
	/// <summary>
	/// The main object of the L2SConverter - responsible to convert the L2S entities to OpenAccess entities.
	/// Expose methods used to parse l2s dbml file into the metadata model.
	/// </summary>
	public class ConversionEngine : ConversionEngineBase
	{
		/// <summary>
		/// Initializes a new instance of the ConversionEngine class.
		/// </summary>
		/// <param name="schemaParser">Parser for converting schema names.</param>
		public ConversionEngine(ISchemaParser schemaParser)
		{
			// Every table, view and function name later goes through this parser, so a null is
			// rejected here rather than failing deep inside a conversion step.
			if (schemaParser == null)
			{
				throw new ArgumentNullException("schemaParser");
			}

			this.SchemaParser = schemaParser;
		}

		/// <summary>
		/// Gets the parser for converting schema names.
		/// </summary>
		public virtual ISchemaParser SchemaParser
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the conversion settings for performing the conversion.
		/// </summary>
		protected virtual ConversionSettings Settings
		{
			// Assigned only in InitializeEngine; until then it is null and every hook that reads
			// it would throw.
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the model settings for the metadata model.
		/// </summary>
		protected virtual ModelSettings ModelSettings
		{
			// Filled by CreateModelSettings and handed to the ConversionResult built by
			// CreateConversionResult.
			get;
			set;
		}

		#region Overrides

		protected override void ConvertTables()
		{
			foreach (System.Data.Linq.Mapping.MetaTable metaTable in L2SMetaModel.GetTables())
			{
				// The dbml table is found by the row type's class name, not by the database table
				// name; a missing entry or an empty table name makes the L2S table count as
				// unmapped.
				Table xmlTable = MetadataWorker.TryGetTableByTypeName(metaTable.RowType.Name);
				if (xmlTable == null || string.IsNullOrEmpty(xmlTable.Name))
				{
					// Skipped tables are neither created nor registered in Mapping, so later
					// lookups for their types find no table.
					OnTableConverted(new TableConversionEventArgs(EventType.Skipped, metaTable.ToLogSettings(), string.Format("The creation of MetaTable for {0} is skipped because it's not mapped to any db table.", metaTable.TableName)));
					continue;
				}

				MetaTable oaTable;
				// The user-supplied Views list decides whether the database object becomes a
				// MetaView or a MetaTable; both are registered in Mapping.Tables the same way.
				if (Settings.Views.Contains(metaTable.TableName))
				{
					oaTable = this.CreateHollowMetaView(metaTable);
					OnViewConverted(new TableConversionEventArgs(EventType.Created, metaTable.ToLogSettings(), string.Empty, oaTable));
				}
				else
				{
					oaTable = this.CreateHollowMetaTable(metaTable);
					OnTableConverted(new TableConversionEventArgs(EventType.Created, metaTable.ToLogSettings(), string.Empty, oaTable));
				}

				// Columns are added only after the table is registered. PopulateTableMembers also
				// descends into the derived types, so every column of a single-table hierarchy
				// lands in this one table.
				this.PopulateTableMembers(metaTable.RowType, xmlTable.Class, oaTable);
			}
		}

		protected override void ConvertCrudStoredProcedures()
		{
			// OAMetaModel.PersistentTypes includes the derived types added by
			// ConvertDerivedPersistentTypes, so each type in a hierarchy gets its own CRUD check.
			foreach (MetaPersistentType oaType in OAMetaModel.PersistentTypes)
			{
				this.ConvertCrudProcedures(oaType);
			}
		}

		protected override void ConvertPersistentTypes()
		{
			foreach (System.Data.Linq.Mapping.MetaTable metaTable in L2SMetaModel.GetTables())
			{
				// The table comes from the entries made while tables were converted. If it is
				// null, CreateHollowMetaPersistentType still works: ShouldUpdateSchema returns
				// true and the concurrency strategy starts as None.
				MetaTable oaTable = Mapping.GetOATable(metaTable);
				// A null class here makes CreateHollowMetaPersistentType throw
				// ArgumentNullException, so every L2S table needs a dbml class of the same name.
				Class xmlClass = MetadataWorker.GetClassByName(metaTable.RowType.Name);
				// Create metadata persistent type
				MetaPersistentType oaType = this.CreateHollowMetaPersistentType(oaTable, xmlClass, metaTable.RowType);
				// Populate the meta model with the created type
				OAMetaModel.PersistentTypes.Add(oaType);
				// Cache the mapped types in the mapping dataset
				Mapping.TypesMapping.Add(metaTable.RowType, oaType);
				// Create and populate the inherited types
				this.ConvertDerivedPersistentTypes(oaTable, xmlClass, metaTable.RowType);
				// Raised after the whole derived hierarchy of this root has been created and
				// registered.
				OnPersistentTypeConverted(new PersistentTypeEventArgs(EventType.Created, metaTable.RowType.ToLogSettings(), string.Empty, oaType));
			}

			// The members have to be populated after all persistent types are converted
			foreach (MetaPersistentType oaType in OAMetaModel.PersistentTypes)
			{
				// A second pass, because member population looks types up in Mapping and every
				// type, derived ones included, must be registered first.
				this.PopulatePrimitiveTypeMembers(oaType);
			}
		}

		/// <summary>
		/// Walks the inheritance tree depth first. The root must already be in
		/// Mapping.TypesMapping, because it is fetched from there; the recursive call below is safe
		/// because each derived type is registered before recursing. All derived types share
		/// oaTable, which gives flat single-table inheritance.
		/// </summary>
		protected virtual void ConvertDerivedPersistentTypes(MetaTable oaTable, Class rootXmlClass, MetaType root)
		{
			if (root == null || rootXmlClass == null || root.DerivedTypes == null || root.DerivedTypes.Count == 0)
			{
				return;
			}

			// Get the root persistent type
			MetaPersistentType oaRootType = Mapping.GetOAPersistentTypeByL2SType(root);

			// The column is matched by name in the root's table and may come back null if no such
			// column was converted. In recursive calls an intermediate type acts as root, and its
			// column is set again only if it declares its own discriminator.
			if (root.Discriminator != null)
			{
				// Set the discriminator column
				oaRootType.DiscriminatorColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaRootType.Table, root.Discriminator.MappedName);
			}

			// Set even without a discriminator; it is null when the type has no inheritance code.
			oaRootType.DiscriminatorValue = this.GetDiscriminatorValue(root);

			foreach (MetaType derived in root.DerivedTypes)
			{
				Class subClass = rootXmlClass.GetDerivedClassByName(derived.Name);
				// A derived L2S type with no matching dbml subclass is skipped together with all
				// types below it.
				if (subClass != null)
				{
					// Create the derived type
					MetaPersistentType inheritedPersistentType = CreateHollowMetaPersistentType(oaTable, subClass, derived);
					// Cache the mapped types in the mapping dataset
					Mapping.TypesMapping.Add(derived, inheritedPersistentType);
					// Set the strategy
					inheritedPersistentType.InheritanceStrategy = InheritanceStrategy.Flat;
					// Set the discriminator value
					inheritedPersistentType.DiscriminatorValue = this.GetDiscriminatorValue(derived);
					// Copy the discriminator column
					inheritedPersistentType.DiscriminatorColumn = oaRootType.DiscriminatorColumn;
					// Set the base type
					inheritedPersistentType.BaseType = oaRootType;
					// Add this type to the derived types of the root type
					oaRootType.DerivedTypes.Add(inheritedPersistentType);
					// Populate the meta model with the created type
					OAMetaModel.PersistentTypes.Add(inheritedPersistentType);
					//Recursively convert next bunch of derived types
					this.ConvertDerivedPersistentTypes(oaTable, subClass, derived);
				}
			}
		}

		/// <summary>
		/// Runs over all persistent types. Because matching associations are reused from the other
		/// type's members, the order of this list decides which side creates each shared
		/// MetaAssociation.
		/// </summary>
		protected override void ConvertNavigationMembers()
		{
			//The associations have to be populated after all persistent types are converted
			foreach (MetaPersistentType oaType in OAMetaModel.PersistentTypes)
			{
				this.PopulateNavigationTypeMembers(oaType);
			}
		}

		protected override void ConvertFunctions()
		{
			foreach (MetaFunction l2sFunction in L2SMetaModel.GetFunctions())
			{
				// Every L2S function, composable or not, becomes an entry in StoredProcedures;
				// CRUD procedures are added to the same list later.
				OAMetaModel.StoredProcedures.Add(ConvertFunction(l2sFunction));
			}
		}

		protected override ConversionResultBase CreateConversionResult()
		{
			return new ConversionResult(this.OAMetaModel, this.ModelSettings, Mapping, Settings);
		}

		protected override void CreateModelSettings()
		{
			this.ModelSettings = new ModelSettings();
			// The connection string fields are copied only when the dbml declares a connection;
			// otherwise they keep ModelSettings defaults. The provider is always fixed to
			// SqlClient.
			if (MetadataWorker.Database.ConnectionString != null)
			{
				this.ModelSettings.AppConfigConnectionPropertyName = MetadataWorker.Database.ConnectionString.SettingsPropertyName;
				this.ModelSettings.DesignTimeConnectionString = MetadataWorker.Database.ConnectionString.L2SConnectionString;
				this.ModelSettings.AppConfigConnectionString = MetadataWorker.Database.ConnectionString.L2SConnectionString;
			}
			this.ModelSettings.InitialCatalog = MetadataWorker.Database.Name;
			// OAMetaModel.Name is set in InitializeEngine from the data context type name, so that
			// hook must run first.
			this.ModelSettings.ModelName = this.OAMetaModel.Name;
			this.ModelSettings.ModelNamespace = this.Settings.Namespace;
			this.ModelSettings.SaveConnectionStringInAppConfig = true;
			this.ModelSettings.ProviderName = "System.Data.SqlClient";
		}

		/// <summary>
		/// Checks run in order: null settings, wrong settings type, then MetaModel, MetadataWorker,
		/// Namespace (empty counts as missing) and Views. The engine state is assigned only after
		/// all checks pass.
		/// </summary>
		protected override void InitializeEngine(ConversionSettingsBase conversionSettings)
		{
			if (conversionSettings == null)
			{
				throw new ArgumentNullException("ConversionSettings");
			}

			// A settings object of any other ConversionSettingsBase subtype becomes null here and
			// is rejected with ArgumentException.
			this.Settings = conversionSettings as ConversionSettings;
			if (this.Settings == null)
			{
				throw new ArgumentException("conversionSettings");
			}

			if (this.Settings.MetaModel == null)
			{
				throw new ArgumentNullException("MetaModel");
			}

			if (this.Settings.MetadataWorker == null)
			{
				throw new ArgumentNullException("DbmlMetadataWorker");
			}

			if (string.IsNullOrEmpty(this.Settings.Namespace))
			{
				throw new ArgumentNullException("Namespace");
			}

			if (this.Settings.Views == null)
			{
				throw new ArgumentNullException("Views");
			}

			this.MetadataWorker = this.Settings.MetadataWorker;
			// A new mapping on each initialization, so entries from an earlier run are not carried
			// over.
			this.Mapping = new L2StoOAMapping();
			// The container is named after the L2S data context type and placed in the configured
			// namespace.
			this.OAMetaModel = OpenAccessEntityFactory.Instance.CreateMetadataContainer(this.Settings.MetaModel.ContextType.Name, this.Settings.Namespace, Backend.RuntimeData);
			this.L2SMetaModel = this.Settings.MetaModel;
		}
		#endregion Overrides

		public MetaModel L2SMetaModel
		{
			get;
			set;
		}

		protected virtual DbmlMetadataWorker MetadataWorker
		{
			get;
			private set;
		}

		public L2StoOAMapping Mapping
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the table for the parsed full name, creating it only if absent. Two L2S tables
		/// naming the same database table therefore share one MetaTable, and its schema is added to
		/// Schemas once. The table starts without columns; PopulateTableMembers adds them.
		/// </summary>
		protected virtual MetaTable CreateHollowMetaTable(System.Data.Linq.Mapping.MetaTable l2sTable)
		{
			if (l2sTable == null)
			{
				throw new ArgumentNullException("l2sTable", "Cannot be null.");
			}

			SchemaParserResult parsedResult = SchemaParser.ParseSchema(l2sTable.TableName, false);
			MetaTable oaTable = OpenAccessMetadataService.Instance.GetTableByFullName(this.OAMetaModel, parsedResult.FullItemName);
			if (oaTable == null)
			{
				oaTable = OpenAccessEntityFactory.Instance.CreateMetaTable(
					parsedResult.ItemNameWithoutSchema,
						parsedResult.SchemaName,
						parsedResult.FullItemName,
						false,
						null,
						null,
						null,
						null,
						null,
						null);
				this.OAMetaModel.Tables.Add(oaTable);
				if (!OAMetaModel.Schemas.Contains(oaTable.SchemaName))
				{
					OAMetaModel.Schemas.Add(oaTable.SchemaName);
				}
			}

			// Cache the mapped tables in the mapping dataset
			Mapping.Tables.Add(l2sTable, oaTable);
			return oaTable;
		}

		/// <summary>
		/// Same find-or-create logic as CreateHollowMetaTable, but it searches and fills
		/// OAMetaModel.Views. The result is usable wherever a MetaTable is expected, as
		/// ConvertTables shows.
		/// </summary>
		protected virtual MetaView CreateHollowMetaView(System.Data.Linq.Mapping.MetaTable l2sTable)
		{
			if (l2sTable == null)
			{
				throw new ArgumentNullException("l2sTable", "Cannot be null.");
			}

			SchemaParserResult parsedResult = SchemaParser.ParseSchema(l2sTable.TableName, false);
			MetaView oaTable = OpenAccessMetadataService.Instance.GetViewByFullName(this.OAMetaModel, parsedResult.FullItemName);
			if (oaTable == null)
			{
				oaTable = OpenAccessEntityFactory.Instance.CreateMetaView(
					parsedResult.ItemNameWithoutSchema,
						parsedResult.SchemaName,
						parsedResult.FullItemName,
						false,
						null,
						null,
						null,
						null,
						null);

				this.OAMetaModel.Views.Add(oaTable);
				if (!OAMetaModel.Schemas.Contains(oaTable.SchemaName))
				{
					OAMetaModel.Schemas.Add(oaTable.SchemaName);
				}
			}

			// Cache the mapped tables in the mapping dataset
			Mapping.Tables.Add(l2sTable, oaTable);
			return oaTable;
		}

		/// <summary>
		/// Builds the type shell only: no members and BaseType null. Inheritance links are set by
		/// ConvertDerivedPersistentTypes, and the concurrency strategy set here is provisional;
		/// PopulatePrimitiveTypeMembers replaces it through EvaluateVersionControl unless it
		/// returns early.
		/// </summary>
		protected virtual MetaPersistentType CreateHollowMetaPersistentType(MetaTable oaTable, Class xmlClass, MetaType l2sType)
		{
			if (xmlClass == null)
			{
				throw new ArgumentNullException("xmlClass", "Cannot be null.");
			}

			if (l2sType == null)
			{
				throw new ArgumentNullException("l2sType", "Cannot be null.");
			}

			MetaPersistentType oaType = OpenAccessEntityFactory.Instance.CreateMetaPersistentType(l2sType.Name,
				this.Settings.Namespace,
				oaTable);
			oaType.TypeAccessModifier = OAUtility.Instance.ConvertTypeAccessModifier(xmlClass.AccessModifier);
			oaType.TypeInheritanceModifier = OAUtility.Instance.ConvertTypeInheritanceModifier(xmlClass.InheritanceModifier);

			oaType.DataAccessKind = DataAccessKind.ReadWrite;
			oaType.BaseType = null;
			oaType.IsArtificial = false;
			oaType.CacheStrategy = CacheStrategy.Default;
			oaType.ShouldUpdateSchema = this.ShouldUpdateSchema(oaTable, l2sType);
			oaType.IdentityType = this.GetIdentityType(l2sType);
			// Reads columns already added to oaTable, so tables must be converted before types for
			// Guid or Autoinc to be detected.
			oaType.KeyGeneratorName = this.GetKeyGenerator(oaTable, l2sType);
			oaType.OptimisticConcurrencyControlStrategy = this.GetOptimisticConcurrencyControl(oaType.Table);

			return oaType;
		}

		/// <summary>
		/// Examples: null table gives true; a derived type (has inheritance and a base) gives true;
		/// a hierarchy root or plain type with a table gives false.
		/// </summary>
		protected virtual bool ShouldUpdateSchema(MetaTable oaTable, System.Data.Linq.Mapping.MetaType l2sType)
		{
			// Update the schema if the type is derived or the table is missing		
			return oaTable == null || (l2sType != null && l2sType.HasInheritance && l2sType.InheritanceBase != null);
		}

		/// <summary>
		/// Key count picks the identity: none gives ApplicationDefined, one gives Simple, two or
		/// more give Compound (e.g. OrderId plus ProductId). A derived type keeps
		/// ApplicationDefined even when it has keys; the second condition is true only for a
		/// hierarchy root.
		/// </summary>
		protected virtual IdentityType GetIdentityType(MetaType l2sType)
		{
			if (l2sType == null)
			{
				return IdentityType.ApplicationDefined;
			}

			var identityType = IdentityType.ApplicationDefined;
			if (l2sType.IdentityMembers != null && l2sType.IdentityMembers.Count > 0)
			{
				// Identity type is undefined if this type is derived
				if (!l2sType.HasInheritance || (l2sType.HasInheritance && l2sType.InheritanceBase == null))
				{
					identityType = l2sType.IdentityMembers.Count == 1 ? IdentityType.Simple : IdentityType.Compound;
				}
			}

			return identityType;
		}

		protected virtual KeyGenerator GetKeyGenerator(MetaTable oaTable, MetaType l2sType)
		{
			KeyGenerator keyGenerator = KeyGenerator.Default;
			// Only single-member keys get a generator; composite keys, missing tables and types
			// without keys fall through to Default.
			if (oaTable != null && l2sType != null && l2sType.IdentityMembers != null && l2sType.IdentityMembers.Count == 1)
			{
				MetaColumn idMetaColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaTable, l2sType.IdentityMembers[0].MappedName);
				if (idMetaColumn == null)
				{
					return KeyGenerator.Default;
				}

				// A uniqueidentifier key gives Guid. Otherwise a backend-calculated key gives
				// Autoinc, which by IsColumnBackendCalculated means a numeric database-generated
				// key column.
				if (idMetaColumn.SqlType == "uniqueidentifier")
				{
					keyGenerator = KeyGenerator.Guid;
				}
				else if (idMetaColumn.IsBackendCalculated)
				{
					keyGenerator = KeyGenerator.Autoinc;
				}
			}

			return keyGenerator;
		}

		/// <summary>
		/// Provisional strategy: Changed when the type has a table, None when it has none.
		/// EvaluateVersionControl normally recomputes it.
		/// </summary>
		protected virtual OptimisticConcurrencyControlStrategy GetOptimisticConcurrencyControl(MetaTable oaTable)
		{
			if (oaTable == null)
			{
				return OptimisticConcurrencyControlStrategy.None;
			}

			return OptimisticConcurrencyControlStrategy.Changed;
		}

		protected virtual void PopulateTableMembers(System.Data.Linq.Mapping.MetaType l2sType, Class xmlClass, MetaTable oaTable)
		{
			if (l2sType == null)
			{
				throw new ArgumentNullException("l2sType", "Cannot be null.");
			}

			if (xmlClass == null)
			{
				throw new ArgumentNullException("xmlClass", "Cannot be null.");
			}

			if (oaTable == null)
			{
				throw new ArgumentNullException("oaTable", "Cannot be null.");
			}

			// Views and tables differ only in the log settings and in IsColumnBackendCalculated.
			bool isTable = !(oaTable is MetaView);

			// Create the columns
			foreach (MetaDataMember member in l2sType.DataMembers)
			{
				// Association members carry no column of their own; their key columns are plain
				// data members converted in this same loop.
				if (member.IsAssociation)
				{
					continue;
				}
				string memberName = member.MappedName;
				// A column already added by this type, by a base type sharing the table, or by
				// another L2S type that reused the same MetaTable is not added again.
				if (oaTable.Columns.Count(c => c.Name == memberName) > 0)
				{
					continue;
				}

				// The duplicate check above already ran with the empty name, so empty names reach
				// this skip only when no column has an empty name.
				if (string.IsNullOrEmpty(member.MappedName))
				{
					OnColumnConverted(new ColumnConversionEventArgs(EventType.Skipped, L2SMetadataService.Instance.ToLogSettingsColumn(member, isTable),
														string.Format("The column {0} is skipped because is not mapped to any source",
														member.Name)));
					continue;
				}
				if (string.IsNullOrEmpty(member.DbType))
				{
					OnColumnConverted(new ColumnConversionEventArgs(EventType.Skipped, L2SMetadataService.Instance.ToLogSettingsColumn(member, isTable),
																		string.Format("The column {0} is skipped because it has no server data type defined",
																		member.MappedName)));
					continue;
				}
				// Even a well-formed L2S member is dropped unless the dbml class declares a column
				// of that mapped name.
				Column xmlColumn = xmlClass.GetColumnByName(member.MappedName);
				if (xmlColumn == null)
				{
					OnColumnConverted(new ColumnConversionEventArgs(EventType.Skipped, L2SMetadataService.Instance.ToLogSettingsColumn(member, isTable),
																		string.Format("The column {0} is skipped because is not mapped to any source",
																		member.MappedName)));
					continue;
				}

				MetaColumn oaColumn = this.ConvertColumn(member, oaTable);
				oaTable.Columns.Add(oaColumn);
				OnColumnConverted(new ColumnConversionEventArgs(EventType.Created, L2SMetadataService.Instance.ToLogSettingsColumn(member, isTable), string.Empty, oaColumn));
			}

			if (l2sType.DerivedTypes != null)
			{
				foreach (MetaType derivedType in l2sType.DerivedTypes)
				{
					Class derivedXmlClass = xmlClass.GetDerivedClassByName(derivedType.Name);
					if (derivedXmlClass != null)
					{
						// Derived members go into the same table, so a single-table hierarchy ends
						// up with the union of all columns. Duplicates are filtered by the name
						// check above.
						this.PopulateTableMembers(derivedType, derivedXmlClass, oaTable);
					}
				}
			}
		}

		protected virtual MetaColumn ConvertColumn(MetaDataMember member, MetaTable oaTable)
		{
			if (member == null)
			{
				throw new ArgumentNullException("member", "Cannot be null.");
			}

			if (oaTable == null)
			{
				throw new ArgumentNullException("oaTable", "Cannot be null.");
			}

			// Create the OpenAccess model column
			MetaColumn oaColumn = OpenAccessEntityFactory.Instance.CreateMetaColumn(member.MappedName, oaTable);
			oaColumn.IsNullable = L2SMetadataService.Instance.TryGetIsNullable(member);
			// IsPrimaryKey must be assigned before IsBackendCalculated, which reads it below.
			oaColumn.IsPrimaryKey = member.IsPrimaryKey;
			oaColumn.SqlType = L2SMetadataService.Instance.TryGetSqlType(member);
			oaColumn.AdoType = L2SMetadataService.Instance.TryGetAdoType(member);
			oaColumn.Length = L2SMetadataService.Instance.TryGetLength(member);
			oaColumn.Scale = L2SMetadataService.Instance.TryGetScale(member);
			oaColumn.IsBackendCalculated = this.IsColumnBackendCalculated(member.IsDbGenerated,
				L2SMetadataService.Instance.TryGetIsDbTypeNumeric(member),
				oaTable is MetaView,
				oaColumn.IsPrimaryKey);
			oaColumn.IsBackendVersion = L2SMetadataService.Instance.TryGetIsBackendVersion(member);

			return oaColumn;
		}

		/// <summary>
		/// Examples: a generated numeric key column gives true; a generated numeric non-key column
		/// gives true on a view and false on a table; a column that is not generated or not numeric
		/// always gives false.
		/// </summary>
		protected virtual bool IsColumnBackendCalculated(bool isDbGenerated, bool isDbTypeNumeric, bool isOaTableView, bool isPrimaryKey)
		{
			// A DB generated numeric member is backend calculated when the Table is a View or the member is PK
			if (isDbGenerated && isDbTypeNumeric && (isOaTableView || isPrimaryKey))
			{
				return true;
			}

			return false;
		}

		protected virtual void PopulatePrimitiveTypeMembers(MetaPersistentType oaType)
		{
			if (oaType == null)
			{
				throw new ArgumentNullException("oaType", "Cannot be null.");
			}

			// Types with no L2S counterpart or no data members keep the provisional concurrency
			// strategy from CreateHollowMetaPersistentType.
			var l2sType = Mapping.GetL2STypeByPersistentType(oaType);
			if (l2sType == null || l2sType.DataMembers.Count == 0)
			{
				return;
			}

			// The dbml class is found by the persistent type's name; a missing class also leaves
			// the type without members.
			var xmlClass = MetadataWorker.GetClassByName(oaType.Name);
			if (xmlClass == null)
			{
				return;
			}

			MetaPrimitiveMember versionMember = null;
			foreach (var l2sMember in l2sType.DataMembers)
			{
				if (l2sMember.IsAssociation)
				{
					continue;
				}
				// Uses the mapped column name when present, else the member name, then tries it as
				// a dbml column name and falls back to a member lookup.
				string columnName = this.GetPrimitiveTypeMemberName(l2sMember);
				var xmlColumn = xmlClass.GetColumnByName(columnName) ?? xmlClass.GetColumnByMember(columnName);
				if (xmlColumn == null)
				{
					continue;
				}

				Type memberType = l2sMember.Type;
				MetaColumn metaColumn = null;
				// Types without a table get members with no Column and keep the CLR type declared
				// by L2S.
				if (oaType.Table != null)
				{
					metaColumn = OpenAccessMetadataService.Instance.TryGetColumnByName(oaType.Table, l2sMember.MappedName);
				}

				if (metaColumn != null)
				{
					// With a column, the CLR type is recomputed from the column and the L2S type.
					memberType = OAUtility.Instance.ConvertToOAClrType(metaColumn, l2sMember.Type);
				}

				var name = l2sMember.Member.Name;
				// Invalid identifiers for the project language are rewritten; the field name is
				// then derived from the rewritten name.
				if (!NamingStrategyUtilities.IsValidIdentifier(name, this.Settings.ProjectLanguage))
				{
					name = NamingStrategyUtilities.CreateValidIdentifier(name, this.Settings.ProjectLanguage);
				}

				var fieldName = OAUtility.Instance.GetOAFieldName(name);
				// Create the type of the member
				MetaPrimitiveType oaPrimitiveType = OpenAccessEntityFactory.Instance.CreateMetaPrimitiveType(memberType);
				// Create the member itself
				MetaPrimitiveMember oaPrimitiveMember = OpenAccessEntityFactory.Instance.CreateMetaPrimitiveMember(
					fieldName,
					name,
					oaPrimitiveType);
				oaPrimitiveMember.Column = metaColumn;
				oaPrimitiveMember.IsIdentity = l2sMember.IsPrimaryKey;
				oaPrimitiveMember.DeclaringType = oaType;
				oaPrimitiveMember.IsArtificial = false;
				oaPrimitiveMember.MemberAccessModifier = OAUtility.Instance.ConvertMemberAccessModifier(xmlColumn.AccessModifier);
				oaPrimitiveMember.DataAccessKind = this.GetPrimitiveTypeDataAccessKind(xmlColumn);
				oaPrimitiveMember.IsSerializedToBlob = false;
				oaPrimitiveMember.LoadingBehavior = LoadBehavior.Default;
				oaPrimitiveMember.IsStructMember = false;
				oaPrimitiveMember.NullValueBehavior = NullValueBehavior.DefaultAndUpdate;
				oaPrimitiveMember.MemberInheritanceModifier = MemberInheritanceModifier.Normal;
				oaPrimitiveMember.IsVisible = true;
				oaPrimitiveMember.IsVersion = l2sMember.IsVersion;

				// Populate the model
				oaType.Members.Add(oaPrimitiveMember);
				// If several members are marked as version, the last one in DataMembers wins.
				if (oaPrimitiveMember.IsVersion)
				{
					versionMember = oaPrimitiveMember;
				}

				OnPersistentTypeMemberConverted(new PersistentTypeMemberEventArgs(EventType.Created, L2SMetadataService.Instance.ToLogSettingsProperty(l2sMember), string.Empty, oaPrimitiveMember));
			}

			// Replaces the provisional strategy now that the version member and the columns are
			// known.
			oaType.OptimisticConcurrencyControlStrategy = this.EvaluateVersionControl(oaType, versionMember);
		}

		/// <summary>
		/// Only a present dbml column that is not flagged read-only gives ReadWrite; a null or
		/// read-only column gives ReadOnly.
		/// </summary>
		protected virtual DataAccessKind GetPrimitiveTypeDataAccessKind(Column xmlColumn)
		{
			if (xmlColumn == null)
			{
				return DataAccessKind.ReadOnly;
			}

			if (!xmlColumn.IsReadOnly)
			{
				return DataAccessKind.ReadWrite;
			}

			return DataAccessKind.ReadOnly;
		}

		/// <summary>
		/// Example: MappedName "order_id" and Name "OrderId" give "order_id"; an empty MappedName
		/// gives "OrderId"; a null member gives an empty string.
		/// </summary>
		protected virtual string GetPrimitiveTypeMemberName(MetaDataMember member)
		{
			if (member == null)
			{
				return string.Empty;
			}

			if (string.IsNullOrEmpty(member.MappedName))
			{
				return member.Name;
			}

			return member.MappedName;
		}

		/// <summary>
		/// Precedence, lowest first: None; Changed for a root or plain type with a table; Backend
		/// when any table column is a backend version and no version member exists; Version when a
		/// version member exists; Backend when that member's column is a backend version. Derived
		/// types start at None but can still reach Version or Backend, because they share the
		/// root's table columns.
		/// </summary>
		protected virtual OptimisticConcurrencyControlStrategy EvaluateVersionControl(MetaPersistentType oaType, MetaPrimitiveMember versionMember)
		{
			if (oaType == null)
			{
				throw new ArgumentNullException("oaType", "Cannot be null.");
			}

			var controlStrategy = OptimisticConcurrencyControlStrategy.None;
			if (oaType.Table != null && oaType.BaseType == null)
			{
				controlStrategy = OptimisticConcurrencyControlStrategy.Changed;
			}

			if (versionMember != null)
			{
				controlStrategy = OptimisticConcurrencyControlStrategy.Version;
				if (versionMember.Column != null && versionMember.Column.IsBackendVersion)
				{
					controlStrategy = OptimisticConcurrencyControlStrategy.Backend;
				}
			}
			else if (oaType.Table != null)
			{
				var backendVersion = oaType.Table.Columns.Count(c => c.IsBackendVersion);
				if (backendVersion > 0)
				{
					controlStrategy = OptimisticConcurrencyControlStrategy.Backend;
				}
			}

			return controlStrategy;
		}

		protected virtual void PopulateNavigationTypeMembers(MetaPersistentType oaType)
		{
			if (oaType == null)
			{
				throw new ArgumentNullException("oaType", "Cannot be null.");
			}

			var l2sType = Mapping.GetL2STypeByPersistentType(oaType);
			if (l2sType == null || l2sType.DataMembers.Count == 0)
			{
				return;
			}

			var sourceTable = oaType.Table;
			foreach (var l2sMember in l2sType.DataMembers)
			{
				// Only members that are both flagged and carry an association become navigation
				// members.
				if (l2sMember.Association == null || !l2sMember.IsAssociation)
				{
					continue;
				}

				// Computed before the dbml check, so it is discarded for members the dbml does not
				// describe.
				var multiplicity = this.GetNavigationMemberMultiplicity(l2sMember, sourceTable);
				var xmlClass = MetadataWorker.GetClassByName(l2sType.Name);
				// Matched on both the association's mapped name and the CLR member name; unmatched
				// members get no navigation member.
				var xmlAssociation = xmlClass.GetAssociationByNameAndMember(l2sMember.MappedName, l2sMember.Member.Name);
				if (xmlAssociation == null)
				{
					continue;
				}

				// Both sides of an association resolve to the FK-holding table's columns; see
				// GetAssociationColumns.
				List<MetaColumn> referencedColumns = this.GetAssociationColumns(sourceTable, l2sMember);

				MetaAssociation oaAssociation = null;
				// The other end's type must already be registered in TypesMapping, which every
				// type is after ConvertPersistentTypes.
				MetaPersistentType otherPersistantType = Mapping.TypesMapping[l2sMember.Association.OtherType];
				// Exact type match, so subclasses of MetaNavigationMember on the other type are
				// not considered.
				foreach (MetaNavigationMember availableNavigationMember in otherPersistantType.Members.Where(m => m.GetType().Equals(typeof(MetaNavigationMember))))
				{
					// The other side, when processed earlier, built its name as (its type, shared
					// mapped name, this type, shared mapped name). Building the name from its
					// point of view finds it, so both ends share one MetaAssociation.
					if (availableNavigationMember.Association.Name == OpenAccessMetadataService.Instance.ConstructAssocationName(otherPersistantType.Name, l2sMember.MappedName, oaType.Name, l2sMember.MappedName))
					{
						oaAssociation = availableNavigationMember.Association;
						break;
					}
				}

				if (oaAssociation == null)
				{
					// Created only by whichever side comes first; OneToOne is a starting value
					// that CalculateAssociationType may change to Parent.
					oaAssociation = OpenAccessEntityFactory.Instance.CreateMetaForeignKeyAssociation(
						OpenAccessMetadataService.Instance.ConstructAssocationName(oaType.Name, l2sMember.MappedName, otherPersistantType.Name, l2sMember.MappedName),
						AssociationType.OneToOne,
						referencedColumns, null, null, string.Empty);
				}

				var oaMember = OpenAccessEntityFactory.Instance.CreateMetaNavigationMember(
					l2sMember.StorageMember.Name,
					OAUtility.Instance.GetOAPropertyName(l2sMember.Member.Name),
					true,
					Mapping.GetPersistentTypeByName(l2sMember.Association.OtherMember.DeclaringType.Name),
					false,
					DataAccessKind.ReadWrite,
					NullValueBehavior.DefaultAndUpdate,
					LoadBehavior.Default,
					false,
					multiplicity,
					null,
					l2sMember.Association.IsForeignKey,
					false,
					false,
					null);

				// Must run before CalculateAssociationType, which reads the association's Source.
				this.InitializeAssociationSourceTarget(l2sMember, oaMember, otherPersistantType, oaType, oaAssociation);
				CalculateAssociationType(oaAssociation);
				// The navigation member's target type is found by the declaring type name of the
				// L2S OtherMember through Mapping.
				oaMember.DeclaringType = oaType;
				oaMember.MemberAccessModifier = OAUtility.Instance.ConvertMemberAccessModifier(xmlAssociation.AccessModifier);
				oaType.Members.Add(oaMember);
			}
		}

		/// <summary>
		/// Marks an FK association as Parent when every FK column is a primary key and their count
		/// equals the source table's key count. Example: a details table keyed only by OrderId,
		/// also an FK to Order, gives 1 part and 1 key, so Parent. A key of (OrderId, LineNo) with
		/// FK OrderId gives 1 part and 2 keys, so it is unchanged.
		/// </summary>
		private void CalculateAssociationType(MetaAssociation association)
		{
			var foreignKeyAssociation = association as MetaForeignKeyAssociation;
			if (foreignKeyAssociation != null && foreignKeyAssociation.AssociationParts.Count > 0)
			{
				bool areForeighKeysPrimaryKey = foreignKeyAssociation.AssociationParts.All(p => p.ForeignKeyColumn != null && p.ForeignKeyColumn.IsPrimaryKey);
				if (areForeighKeysPrimaryKey)
				{
					var sourceTable = foreignKeyAssociation.Source != null ? (foreignKeyAssociation.Source as MetaPersistentType).Table : null;
					if (sourceTable != null)
					{
						var numberOfPrimaryKeys = GetNumberOfPrimaryKeys(sourceTable);
						if (numberOfPrimaryKeys > 0 && numberOfPrimaryKeys == foreignKeyAssociation.AssociationParts.Count)
						{
							association.AssociationType = AssociationType.Parent;
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts key columns of the table; a table without keys gives 0, which
		/// CalculateAssociationType treats as no match.
		/// </summary>
		private int GetNumberOfPrimaryKeys(MetaTable sourceTable)
		{
			var numberOfPrimaryKeys = 0;
			foreach (var column in sourceTable.Columns)
			{
				if (column.IsPrimaryKey)
				{
					numberOfPrimaryKeys++;
				}
			}
			return numberOfPrimaryKeys;
		}

		/// <summary>
		/// The FK side is the source: this type becomes Source and fills SourceEnd. The other side
		/// becomes Target and fills TargetEnd. With a shared association, each side fills only its
		/// own end.
		/// </summary>
		protected virtual void InitializeAssociationSourceTarget(MetaDataMember l2sMember, MetaNavigationMember oaNavigationMember, MetaPersistentType otherOaType, MetaPersistentType oaType, MetaAssociation association)
		{
			if (l2sMember == null || l2sMember.Association == null)
			{
				return;
			}

			if (l2sMember.Association.IsForeignKey)
			{
				association.Source = oaType;
				association.Target = otherOaType;
				association.SourceEnd = oaNavigationMember;
			}
			else
			{
				association.Target = oaType;
				association.Source = otherOaType;
				association.TargetEnd = oaNavigationMember;
			}
		}


		/// <summary>
		/// Returns FK columns always taken from the table that holds the key. Example:
		/// Order.Customer (FK side, ThisKey CustomerID) gives Orders.CustomerID; Customer.Orders
		/// (non-FK side, OtherKey CustomerID) also gives Orders.CustomerID. Key names without a
		/// matching column are left out silently, so the list can be shorter than the key. A null
		/// table gives an empty list.
		/// </summary>
		protected virtual List<MetaColumn> GetAssociationColumns(MetaTable oaTable, MetaDataMember l2sMember)
		{
			var columns = new List<MetaColumn>();
			if (oaTable == null)
			{
				return columns;
			}

			foreach (var key in l2sMember.Association.ThisKey)
			{
				var column = OpenAccessMetadataService.Instance.TryGetColumnByName(oaTable, key.MappedName);
				if (column != null)
				{
					columns.Add(column);
				}
			}

			// On the non-FK side this table's key columns are discarded. The other table's columns
			// are used, and the list stays empty if that table was never mapped.
			if (!l2sMember.Association.IsForeignKey)
			{
				columns.Clear();
				MetaTable otherTable;
				if (this.Mapping.Tables.TryGetValue(l2sMember.Association.OtherType.Table, out otherTable))
				{
					foreach (var columnKey in l2sMember.Association.OtherKey)
					{
						var column = OpenAccessMetadataService.Instance.TryGetColumnByName(otherTable, columnKey.MappedName);
						if (column != null)
						{
							columns.Add(column);
						}
					}
				}
			}

			return columns;
		}

		/// <summary>
		/// Examples: a collection gives Many; a one-to-one on both primary keys gives ZeroOne on
		/// the FK side and One on the other; any other reference gives ZeroOne if nullable, else
		/// One. A type without a table always gets ZeroOne for single-valued ends. A null member or
		/// association gives One.
		/// </summary>
		protected virtual Multiplicity GetNavigationMemberMultiplicity(MetaDataMember l2sMember, MetaTable oaTable)
		{
			if (l2sMember == null || l2sMember.Association == null)
			{
				return Multiplicity.One;
			}

			var multiplicity = Multiplicity.One;
			if (l2sMember.Association.IsMany)
			{
				multiplicity = Multiplicity.Many;
			}
			else
			{
				if (l2sMember.Association.ThisKeyIsPrimaryKey && l2sMember.Association.OtherKeyIsPrimaryKey)
				{
					multiplicity = l2sMember.Association.IsForeignKey ? Multiplicity.ZeroOne : Multiplicity.One;
				}
				else
				{
					multiplicity = l2sMember.Association.IsNullable ? Multiplicity.ZeroOne : Multiplicity.One;
				}

				if (oaTable == null)
				{
					multiplicity = Multiplicity.ZeroOne;
				}
			}

			return multiplicity;
		}

		/// <summary>
		/// Builds one stored procedure from an L2S function. Composable functions are flagged as
		/// functions with a return type; non-composable ones get no return type. The event is
		/// raised before parameters are added, so handlers see the procedure without them.
		/// </summary>
		protected virtual MetaStoredProcedure ConvertFunction(MetaFunction l2sFunction)
		{
			if (l2sFunction == null)
			{
				throw new ArgumentNullException("l2sFunction", "Cannot be null.");
			}

			// The composable flag is passed to the parser, so functions and procedures can be
			// named differently.
			SchemaParserResult parsedResult = SchemaParser.ParseSchema(l2sFunction.MappedName, l2sFunction.IsComposable);
			MetaStoredProcedure oaFunction = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(
				parsedResult.ItemNameWithoutSchema,
					parsedResult.SchemaName,
					parsedResult.FullItemName,
					false,
					string.Empty);

			if (l2sFunction.IsComposable)
			{
				oaFunction.IsFunction = true;
				if (l2sFunction.ReturnParameter != null)
				{
					// The nullable wrapper is stripped, e.g. int? gives "System.Int32".
					oaFunction.ReturnType = GetType(l2sFunction.ReturnParameter.ParameterType).FullName;
				}
				// A row-returning function overrides any scalar return type with "TABLE".
				if (l2sFunction.ResultRowTypes != null && l2sFunction.ResultRowTypes.Count > 0)
				{
					oaFunction.ReturnType = "TABLE";
				}
			}

			OnStoredProcedureConverted(new StoredProcedureEventArgs(EventType.Created, L2SMetadataService.Instance.ToLogSettingsFunction(l2sFunction), string.Empty, oaFunction));

			foreach (MetaParameter l2sParameter in l2sFunction.Parameters)
			{
				// The L2S DbType text, e.g. "NVarChar(50)", is parsed into ADO type, SQL type
				// name, length and scale for the parameter.
				DbType dbType = DbTypeService.Instance.ParseExpression(l2sParameter.DbType);
				MetaStoredProcedureParameter oaParameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(
					l2sParameter.MappedName,
					L2SMetadataService.Instance.TryGetParameterMode(l2sParameter),
					(int)dbType.AdoType,
					dbType.TypeName,
					dbType.Length,
					dbType.Scale,
					this.GetIsNullable(l2sParameter),
					string.Empty);
				oaParameter.DeclaringProcedure = oaFunction;
				oaFunction.Parameters.Add(oaParameter);
				OnStoredProcedureParameterConverted(new StoredProcedureParamEventArgs(EventType.Created, L2SMetadataService.Instance.ToLogSettingsParameter(l2sParameter, l2sFunction), string.Empty, oaParameter));
			}

			return oaFunction;
		}

		/// <summary>
		/// Unwraps Nullable&lt;T&gt;: int? gives Int32; int and string come back unchanged.
		/// </summary>
		static Type GetType(Type type)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
			{
				return Nullable.GetUnderlyingType(type);
			}
			return type;
		}
		/// <summary>
		/// Examples: int? gives true; a type whose full name contains "Nullable" in any case gives
		/// true; string gives true; int or byte[] gives false.
		/// </summary>
		private bool GetIsNullable(MetaParameter l2sParameter)
		{
			if (l2sParameter == null)
			{
				throw new ArgumentNullException("l2sParameter", "The given parameter cannot be null.");
			}
			// A Nullable<T> or T.isNullable
			if ((l2sParameter.ParameterType.IsGenericType && l2sParameter.ParameterType.GetGenericTypeDefinition().Equals(typeof(Nullable<>))) ||
				l2sParameter.ParameterType.FullName.IndexOf("Nullable", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return true;
			}

			if (l2sParameter.ParameterType.Equals(typeof(string)))
			{//It's a string
				return true;
			}

			return false;
		}

		protected virtual void ConvertCrudProcedures(MetaPersistentType oaType)
		{
			// Derived types share their root's table, so the root, listed first, fills the
			// procedure slots. The null checks below then stop the derived types from replacing
			// them. Procedure names come from whichever type reaches the table first.
			var l2sType = Mapping.GetL2STypeByPersistentType(oaType);
			MetaTable metaTable = Mapping.GetOATable(l2sType.Table);

			if (metaTable == null)
			{
				return;
			}

			var xmlTable = MetadataWorker.GetTableByName(l2sType.Table.TableName);
			// A procedure is generated only for operations the dbml table declares, and only where
			// the table has none yet.
			var xmlTableOperation = xmlTable.GetTableOperation(OperationType.Insert);
			if (xmlTableOperation != null && metaTable.InsertStoredProcedure == null)
			{
				metaTable.InsertStoredProcedure = this.CreateInsertProcedureMapping(oaType, metaTable);
			}
			xmlTableOperation = xmlTable.GetTableOperation(OperationType.Update);
			if (xmlTableOperation != null && metaTable.UpdateStoredProcedure == null)
			{
				metaTable.UpdateStoredProcedure = this.CreateUpdateProcedureMapping(oaType, metaTable);
			}
			xmlTableOperation = xmlTable.GetTableOperation(OperationType.Delete);
			if (xmlTableOperation != null && metaTable.DeleteStoredProcedure == null)
			{
				metaTable.DeleteStoredProcedure = this.CreateDeleteProcedureMapping(oaType, metaTable);
			}

			// Raised for every type with a table, even when no procedure was created.
			OnCrudStoredProcedureConverted(new TableConversionEventArgs(EventType.Created, l2sType.ToLogSettingsCrud(!(metaTable is MetaView)), string.Empty, metaTable));
		}

		/// <summary>
		/// Takes every column of the table, keys included, as an In parameter of the same name
		/// mapped to the new value. No old-value mappings are used.
		/// </summary>
		protected virtual MetaStoredProcedureMapping CreateInsertProcedureMapping(MetaPersistentType oaType, MetaTable metaTable)
		{
			var procedureName = CrudUtility.Instance.ConstructOpenAccessCRUDProcedureName(oaType.Name, CrudOperationType.Insert);
			var newProcedure = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(procedureName, metaTable.SchemaName, procedureName, false, string.Empty);
			var parameterMappings = new List<MetaParameterMapping>();

			foreach (var metaColumn in metaTable.Columns)
			{
				var parameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(metaColumn.Name, ParameterMode.In, metaColumn.AdoType, metaColumn.SqlType, metaColumn.Length, metaColumn.Scale, null, string.Empty);
				parameter.DeclaringProcedure = newProcedure;
				newProcedure.Parameters.Add(parameter);
				parameterMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(metaColumn.Name, metaColumn.Name, ParameterMappingTarget.NewValue));
			}

			OAMetaModel.StoredProcedures.Add(newProcedure);
			return OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureMapping(newProcedure, parameterMappings, new List<MetaParameterMapping>());
		}
		/// <summary>
		/// Each column gets a new-value parameter, and each non-key column also gets an old-value
		/// parameter. Example: Id (key) and Name give parameters Id, Name and the old-name form of
		/// Name. The new mappings are Id and Name, the old mapping is Name.
		/// </summary>
		protected virtual MetaStoredProcedureMapping CreateUpdateProcedureMapping(MetaPersistentType oaType, MetaTable metaTable)
		{
			var procedureName = CrudUtility.Instance.ConstructOpenAccessCRUDProcedureName(oaType.Name, CrudOperationType.Update);
			var newProcedure = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(procedureName, metaTable.SchemaName, procedureName, false, string.Empty);

			var parameterMappings = new List<MetaParameterMapping>();
			var oldValueMappings = new List<MetaParameterMapping>();
			foreach (var metaColumn in metaTable.Columns)
			{
				var parameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(metaColumn.Name, ParameterMode.In, metaColumn.AdoType, metaColumn.SqlType, metaColumn.Length, metaColumn.Scale, null, string.Empty);
				parameter.DeclaringProcedure = newProcedure;
				newProcedure.Parameters.Add(parameter);
				parameterMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(metaColumn.Name, metaColumn.Name, ParameterMappingTarget.NewValue));

				if (!metaColumn.IsPrimaryKey)
				{
					parameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(CrudUtility.Instance.ConstructOldParameterName(metaColumn.Name), ParameterMode.In, metaColumn.AdoType, metaColumn.SqlType, metaColumn.Length, metaColumn.Scale, null, string.Empty);
					parameter.DeclaringProcedure = newProcedure;
					newProcedure.Parameters.Add(parameter);
					oldValueMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(CrudUtility.Instance.ConstructOldParameterName(metaColumn.Name), metaColumn.Name, ParameterMappingTarget.OldValue));
				}
			}

			OAMetaModel.StoredProcedures.Add(newProcedure);
			return OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureMapping(newProcedure, parameterMappings, oldValueMappings);
		}
		protected virtual MetaStoredProcedureMapping CreateDeleteProcedureMapping(MetaPersistentType oaType, MetaTable metaTable)
		{
			var procedureName = CrudUtility.Instance.ConstructOpenAccessCRUDProcedureName(oaType.Name, CrudOperationType.Delete);
			var newProcedure = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedure(procedureName, metaTable.SchemaName, procedureName, false, string.Empty);

			// A delete is driven by key columns only.
			var metaPrimaryValues = metaTable.Columns.Where(c => c.IsPrimaryKey).ToList();
			if (metaPrimaryValues.Count == 0)
			{
				// With no key the procedure built above is dropped unregistered. The slot stays
				// null, so the next type sharing the table tries again.
				return null;
			}

			var parameterMappings = new List<MetaParameterMapping>();

			foreach (var metaColumn in metaPrimaryValues)
			{
				var parameter = OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureParameter(metaColumn.Name, ParameterMode.In, metaColumn.AdoType, metaColumn.SqlType, metaColumn.Length, metaColumn.Scale, null, string.Empty);
				parameter.DeclaringProcedure = newProcedure;
				newProcedure.Parameters.Add(parameter);
				parameterMappings.Add(OpenAccessEntityFactory.Instance.CreateMetaParameterMapping(metaColumn.Name, metaColumn.Name, ParameterMappingTarget.NewValue));
			}

			OAMetaModel.StoredProcedures.Add(newProcedure);
			return OpenAccessEntityFactory.Instance.CreateMetaStoredProcedureMapping(newProcedure, parameterMappings, new List<MetaParameterMapping>());
		}

		/// <summary>
		/// The L2S inheritance code as text, e.g. 1 gives "1". Types without a code, or a null
		/// type, give null.
		/// </summary>
		protected virtual string GetDiscriminatorValue(MetaType metaType)
		{
			if (metaType == null)
			{
				return null;
			}

			if (metaType.HasInheritanceCode && metaType.InheritanceCode != null)
			{
				return metaType.InheritanceCode.ToString();
			}

			return null;
		}
	}
}
