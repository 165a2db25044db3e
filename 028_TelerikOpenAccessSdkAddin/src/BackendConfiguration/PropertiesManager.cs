/*
 * Registers the full set of backend configuration options in the shared backendProps table, once.
 * Each option is a PropertySpec that carries a key, a display name, a value type, a category, a
 * description, a default value and, for some, a converter or editor type. The category strings
 * group the options into sections for a property grid. GetProperties exposes the registered keys.
 * ValidateBackend is attached to the "backend" option, so changing the backend keeps the "driver"
 * option within the drivers that backendDriverMap lists for that backend.
 */
using Telerik.OpenAccess.Sdk.Addin.BackendConfiguration.TypeMapping;
using Telerik.OpenAccess.Sdk.Design.BackendConfiguration;
using Telerik.OpenAccess.Sdk.Design.UIBinding;
using System;
using System.Collections;
using System.ComponentModel;
using Telerik.OpenAccess.Sdk.IDEMetaData;

namespace Telerik.OpenAccess.Sdk.Addin.BackendConfiguration
{
	/// <summary>
	/// The PropertiesManager provides all available options of the database backend configuration.
	/// Also the sections are provided which are distinct categories the properties are divided into.
	/// </summary>
	class PropertiesManager : PropertiesManagerBase
	{
		/// <summary>
		/// These are category names shared by several options below, passed as each PropertySpec's
		/// fourth argument; the Backend, Connection and Type Mapping sections use inline literals
		/// instead.
		/// </summary>
		private const string SECTION_HIGHLOWKeyGenerator = "HighLow Key Generator";
		private const string SECTION_ClassMetadata = "Class Metadata";
		private const string SECTION_StoredProcedures = "Stored Procedures";
        private const string SECTION_NameGenerator = "Name Generation";

		/// <summary>
		/// Runs before the class is first used and fills backendProps with every option the
		/// property grid can show.
		/// </summary>
		static PropertiesManager()
		{
			// If a "backend" entry is already present, the table is treated as filled and nothing
			// is added, so none of the keys below is added a second time.
			if (backendProps["backend"] != null)
				return;

		    // The backend option is built separately because it needs ValidateBackend as its
		    // validation callback and an extra attribute before it is added.
		    PropertySpec backendProp = new PropertySpec("backend", "Database backend", typeof(string), "Backend", "Specifies the database backend.", "Microsoft SQL Server", typeof(PropertyTypeConverter), new PropertySpec.ValidateProperty(ValidateBackend));
            // RefreshProperties.All makes a property grid re-read every property after this value
            // changes, so a driver value replaced by ValidateBackend shows up at once.
            backendProp.Attributes = new Attribute[] { new RefreshPropertiesAttribute(RefreshProperties.All) };
		    
			backendProps.Add("backend", backendProp);
		    
			// The valid values for this option depend on the chosen backend; ValidateBackend
			// resets it when a backend change makes the current driver invalid.
			backendProps.Add("driver", new PropertySpec("driver", "Database driver", typeof(string), "Backend", "Specifies the low-level driver to be used for actual communication with the database system.", "genericADO2", typeof(PropertyTypeConverter)));

			// From here on, options pass the value type as a type-name string with a default whose
			// runtime type matches it, for example true for System.Boolean and 64 for
			// System.Int32.
			backendProps.Add("ext.db-key-generator.createTable", new PropertySpec("ext.db-key-generator.createTable", "Create table", "System.Boolean", SECTION_HIGHLOWKeyGenerator, "Indicates whether the table is created.", true));
			backendProps.Add("ext.db-key-generator.tableName", new PropertySpec("ext.db-key-generator.tableName", "Table name", "System.String", SECTION_HIGHLOWKeyGenerator, "Specifies the name of the table.", "voa_keygen"));
			backendProps.Add("ext.db-key-generator.keyColumnName", new PropertySpec("ext.db-key-generator.keyColumnName", "Key column name", "System.String", SECTION_HIGHLOWKeyGenerator, "Specifies the name of the primary key column.", "table_name"));
			backendProps.Add("ext.db-key-generator.keyColumnLength", new PropertySpec("ext.db-key-generator.keyColumnLength", "Key column length", "System.Int32", SECTION_HIGHLOWKeyGenerator, "Specifies the length of the primary key column.If your table names are not unique in the first 64 characters you should increase this value appropriately.", 64));
            backendProps.Add("ext.db-key-generator.valueColumnName", new PropertySpec("ext.db-key-generator.valueColumnName", "Value column name", "System.String", SECTION_HIGHLOWKeyGenerator, "Specifies the name of the 'Last used number' column.", "last_used_id"));
			backendProps.Add("ext.db-key-generator.pkConstraint", new PropertySpec("ext.db-key-generator.pkConstraint", "Primary-Key constraint name", "System.String", SECTION_HIGHLOWKeyGenerator, "Specifies the name of the primary-key constraint of the table.", ""));
			backendProps.Add("ext.db-key-generator.grabSize", new PropertySpec("ext.db-key-generator.grabSize", "Grab size", "System.Int32", SECTION_HIGHLOWKeyGenerator, "Specifies the number of instances that can be created per update of the table. Values greater than 1 improve performance but might generate holes in the sequence.", 10));
            backendProps.Add("ext.db-key-generator.start", new PropertySpec("ext.db-key-generator.start", "Start", "System.Int32", SECTION_HIGHLOWKeyGenerator, "Specifies the value to be used as primary key when the table has no row. Otherwise, max(id) + 1 is used to generate the primary keyvalue.", 0));
			// The (string)null cast selects the overload whose next parameter is a string, leaving
			// that argument null while still attaching PropertyTypeConverter to the option.
			backendProps.Add("ext.db-optimistic-locking", new PropertySpec("ext.db-optimistic-locking", "Optimistic locking mode", "System.String", SECTION_ClassMetadata, "Specifies the default optimistic locking mode.", "version", (string)null, typeof(PropertyTypeConverter)));
			backendProps.Add("ext.db-do-not-create", new PropertySpec("ext.db-do-not-create", "Do not create table", "System.Boolean", SECTION_ClassMetadata, "Specifies the default 'do not create table' setting. Note that if you set this to true then Telerik.OpenAccess will only create tables for classes that explicitly set it to false in the metadata. This is useful when working with legacy databases.", false));
			backendProps.Add("ext.cache-strategy", new PropertySpec("ext.cache-strategy", "Cache strategy", "System.String", SECTION_ClassMetadata, "Specifies the default cache strategy for persistence capable classes. This can be set to 'no' to not cache instances, 'yes' to cache instances and 'all' to cache all instances the first time an instance is loaded.", "yes", (string)null, typeof(PropertyTypeConverter)));
			backendProps.Add("ext.oids-in-default-fetch-group", new PropertySpec("ext.oids-in-default-fetch-group", "OIDs in default fetch group", "System.Boolean", SECTION_ClassMetadata, "Specifies the default 'OIDs in default fetch group' setting.", true));
			backendProps.Add("ext.db-inheritance", new PropertySpec("ext.db-inheritance", "Inheritance strategy", "System.String", SECTION_ClassMetadata, "Specifies the default inheritance strategy for persistence capable classes.", "flat", (string)null, typeof(PropertyTypeConverter)));
			backendProps.Add("ext.db-class-id", new PropertySpec("ext.db-class-id", "Discriminator value", "System.String", SECTION_ClassMetadata, "Specifies the value to be used for the Discriminator column (voa_class) or {no} to not use a descriminator.", "{hash}", (string)null, typeof(PropertyTypeConverter)));
			backendProps.Add("managedOneToMany", new PropertySpec("managedOneToMany", "Managed one-to-many", "System.Boolean", SECTION_ClassMetadata, "Manage one-to-many relationships for Telerik.OpenAccess managed instances automatically.", false));
			backendProps.Add("managedManyToMany", new PropertySpec("managedManyToMany", "Managed many-to-many", "System.Boolean", SECTION_ClassMetadata, "Manage many-to-many relationships for Telerik.OpenAccess managed instances automatically.", false));
			// The same converted string serves as both the table key and the PropertySpec name, so
			// a lookup by either one matches.
			backendProps.Add(convert("valvirel.initSql"), new PropertySpec(convert("valvirel.initSql"), "Connection init SQL", "System.String", "Connection", "Specifies an SQL statement to be executed on each newly created connection,directly after connecting. This can be used for application role restrictions.", ""));
			backendProps.Add(convert("valvirel.validateSql"), new PropertySpec(convert("valvirel.validateSql"), "Connection validation SQL", "System.String", "Connection", "Specifies an SQL statement to be executed when a connection is validated. This must return at least one row. If nothing is specified then Telerik.OpenAccess will supply a suitable query.", ""));
            // Both type mapping options hold an ArrayList edited through TypeMappingUIEditor, and
            // each starts with its own empty list. Their keys come from constants in
            // PropertiesManagerBase so that other code can find them.
            backendProps.Add(PropertiesManagerBase.CLRMappingProperty, new PropertySpec(PropertiesManagerBase.CLRMappingProperty, "CLR Type Mapping", "System.Collections.ArrayList", "Type Mapping", "Specifies the mapping of a source code type to the underlying ADO.NET type.", new ArrayList(), typeof(TypeMappingUIEditor), null));
            backendProps.Add(PropertiesManagerBase.ADOMappingProperty, new PropertySpec(PropertiesManagerBase.ADOMappingProperty, "ADO Type Mapping", "System.Collections.ArrayList", "Type Mapping", "Specifies the mapping of a ADO.NET type to the corresponding SQL type.", new ArrayList(), typeof(TypeMappingUIEditor), null));
			backendProps.Add("useStoredProceduresForInsert", new PropertySpec("useStoredProceduresForInsert", "Use stored procedures for insert operations", "System.Boolean", SECTION_StoredProcedures, "Sets the default for all insert operations. Set to true if all insert operations should be done with an stored procedure call, false otherwise.", false));
			backendProps.Add("useStoredProceduresForUpdate", new PropertySpec("useStoredProceduresForUpdate", "Use stored procedures for update operations", "System.Boolean", SECTION_StoredProcedures, "Sets the default for all update operations. Set to true if all update operations should be done with an stored procedure call, false otherwise.", false));
			backendProps.Add("useStoredProceduresForDelete", new PropertySpec("useStoredProceduresForDelete", "Use stored procedures for delete operations", "System.Boolean", SECTION_StoredProcedures, "Sets the default for all delete operations. Set to true if all delete operations should be done with an stored procedure call, false otherwise.", false));
            backendProps.Add("dbNamegen.appendDisambiguation", new PropertySpec("dbNamegen.appendDisambiguation", "Append a numerical value when duplicate names are generated because no user defined mapping exists.", "System.Boolean", SECTION_NameGenerator, "When set to true, the generated table, column, index, constraint names will be disambiguated by an increasing number. This can cause problem later when the order in which the disambiguation is done changes. When set to true, warnings are generated that describe the needed changes. When set to false (recommended), no disambiguation is done automatically and errors will occur during database open. Default: true", true));
            backendProps.Add("dbNamegen.useModelNames", new PropertySpec("dbNamegen.useModelNames", "Use model field names for column names", "System.Boolean", SECTION_NameGenerator, "When set to true, the generated table, column, index, constraint names will use the unmangled class model names. This requires to delimit the SQL so that reserved keywords in the various SQL dialects won't confuse the database backend. When set to true, a model field with name 'name' will generate a column named 'name'; when not set to true, the column is named 'nme'. Default: false", false));
            backendProps.Add("dbNamegen.spDeleteLinkRowFormat", new PropertySpec("dbNamegen.spDeleteLinkRowFormat", "Unlink link table rows SP name format", "System.String", SECTION_NameGenerator, "Format to be used when the name for the unlink link table rows stored procedure is calculated. The parameters are 0=tablename 1=classname 2=action. Default:  sp_oa_unlink_{0}", "sp_oa_unlink_{0}"));
            backendProps.Add("dbNamegen.spDeleteFormat", new PropertySpec("dbNamegen.spDeleteFormat", "Delete SP name format", "System.String", SECTION_NameGenerator, "Format to be used when the name for the delete stored procedure is calculated. The parameters are 0=tablename 1=classname 2=action. Default:  sp_oa_del_{0}", "sp_oa_del_{0}"));
            backendProps.Add("dbNamegen.spInsertFormat", new PropertySpec("dbNamegen.spInsertFormat", "Insert SP name format", "System.String", SECTION_NameGenerator, "Format to be used when the name for the insert stored procedure is calculated. The parameters are 0=tablename 1=classname 2=action. Default:  sp_oa_ins_{0}", "sp_oa_ins_{0}"));
            backendProps.Add("dbNamegen.spUpdateFormat", new PropertySpec("dbNamegen.spUpdateFormat", "Update SP name format", "System.String", SECTION_NameGenerator, "Format to be used when the name for the update stored procedure is calculated. The parameters are 0=tablename 1=classname 2=action. Default:  sp_oa_upd_{0}", "sp_oa_upd_{0}"));
		}

		/// <summary>
		/// Returns the keys under which the static constructor registered each option, such as
		/// "backend" and "driver".
		/// </summary>
		public static ICollection GetProperties()
		{
			return backendProps.Keys;
		}

        /// <summary>
        /// The method ValidateBackend provides the function to implement consistency requirements between
        /// the backend selection and the backend driver selection. It makes sure that no wrong combinations
        /// can be selected.
        /// </summary>
        /// <param name="props">The PropertyBag which holds the property table.</param>
        /// <param name="value">The value to be validated.</param>
        public static void ValidateBackend(PropertyBag props, object value)
        {
            // Only a PropertyTable carries the driver entry to check; any other PropertyBag is
            // left unchanged.
            PropertyTable pTable = props as PropertyTable;
            if (pTable == null)
                return;
            // value is the newly chosen backend and serves as the key into backendDriverMap, whose
            // entry is the list of drivers allowed with that backend.
            string driver = (string)pTable["driver"];
            ArrayList drivers = (ArrayList)backendDriverMap[value];
            // Example: if the new backend's list is [d1, d2] and the current driver is d3, driver
            // becomes d1, the first listed entry; if the current driver is d2, it is kept.
            if(!drivers.Contains(driver))
            {
                pTable["driver"] = drivers[0];
            }
        }
	}
}
