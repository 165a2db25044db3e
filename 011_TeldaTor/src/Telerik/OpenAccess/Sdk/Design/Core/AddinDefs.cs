/*
 * Holds the shared constants, enums and lookups of the design-time code: image indexes, project
 * extender property names, backend display names with their lowercase kind keys, attribute name
 * fragments, and attribute, item type and auto value categories. The static methods translate
 * between the parallel arrays BackendKinds and BackendStrings by position. GetDriver chooses a
 * driver name from a display name by comparing it with entries read through the BackendVOA_*Index
 * constants. The two arrays and the index constants must therefore keep the same order. Several
 * enums also give extra names to values they already have.
 */
using System;

namespace Telerik.OpenAccess.Sdk.Design.Core
{
    static public class AddinDefs
    {
        /// <summary>
        /// Values run consecutively from CSharp at 0 to HeaderFile at 23, because no member before
        /// the aliases has an initializer; inserting a member in the middle shifts every later
        /// value by one.
        /// </summary>
        public enum ImageIndexes
        {
            CSharp = 0,
            CSProject,
            VBProject,
            VCProject,
            Project,
            CSFile,
            VBFile,
            VCFile,
            File,
            Namespace,
            Class,
            Interface,
            Delegate,
            Struct,
            Enum,
            Function,
            Property,
            Variable,
            FolderClosed,
            FolderOpen,
            Unknown,
            VJProject,
            VJFile,
            HeaderFile,
            // The names the language classes use for their file icons.
            CS = CSFile,
            VB = VBFile,
            Language = File,
        }

        #region Constants

        public const string OpenAccess = "Telerik.OpenAccess";

        public const string ProjectExtenderProperty_ConnectionId = "ConnectionId";
        public const string ProjectExtenderProperty_ConfigFile = "ConfigFile";
        public const string ProjectExtenderProperty_Enhancing = "Enhancing";
        public const string ProjectExtenderProperty_UpdateDatabase = "UpdateDatabase";
        public const string ProjectExtenderProperty_EnhancementOutputLevel = "EnhancementOutputLevel";
        public const string ProjectExtenderProperty_UseMSBuild = "UseMSBuild";

        public const string ReverseEngineeringConfigFilename = "reversemapping.config";

		public const string DesignerFileFilter = ".rlinq";

        public const string StorageTypeMSSQL = "MSSQL";
        public const string StorageTypeDB2 = "DB2";
        public const string StorageTypeOracle = "ORACLE";
        public const string StorageTypeMySql = "MYSQL";
        public const string StorageTypeADS = "ADS";
		public const string StorageTypeSqlAnywhere = "SQLANYWHERE";
        public const string StorageTypeFirebird = "FIREBIRD";
		public const string StorageTypeAzure = "AZURE";
        public const string StorageTypeSqlCe = "SQLCE";

        public const string BackendVOA_MSSQLStr = "Microsoft SQL Server";
		/// <summary>
		/// The initializer can use constants declared further down, because const fields are
		/// compile-time values. Position i must name the same backend as position i of BackendKinds
		/// and match the BackendVOA_*Index constants; for example, index 9 holds
		/// BackendVOA_SQLiteStr here and "sqlite" there.
		/// </summary>
		public static string[] BackendStrings = new string[] { BackendVOA_MSSQLStr, 
                                                               BackendVOA_OracleStr, 
															   BackendVOA_MYSQLStr, 
															   BackendVOA_ADSStr, 
                                                               BackendVOA_SQLANYWHEREStr,
                                                               BackendVOA_FirebirdStr,
															   BackendVOA_AzureStr,
                                                               BackendVOA_SqlCeStr,
                                                               BackendVOA_VistaDBStr,
                                                               BackendVOA_SQLiteStr,
															   BackendVOA_PostgresqlStr};

        /// <summary>
        /// These keys are compared case-sensitively by GetBackendString. A kind spelled like
        /// StorageTypeMSSQL, "MSSQL", therefore does not match "mssql", and the lookup returns an
        /// empty string.
        /// </summary>
        public static string[] BackendKinds = new string[] { "mssql",
                                                             "oracle",
                                                             "mysql",
                                                             "ads",
															 "sqlanywhere",
                                                             "firebird",
                                                             "azure",
                                                             "sqlce",
                                                             "vistadb",
                                                             "sqlite",
                                                             "postgresql"};

        public const string BackendVOA_OracleStr = "Oracle";
        public const string BackendVOA_MYSQLStr = "MySql";
        public const string BackendVOA_ADSStr = "Advantage Database Server";
		public const string BackendVOA_SQLANYWHEREStr = "SQL Anywhere Server";
        public const string BackendVOA_FirebirdStr = "Firebird";
		public const string BackendVOA_AzureStr = "Microsoft SQL Azure";
        public const string BackendVOA_SqlCeStr = "Microsoft SQL Server Compact";
        public const string BackendVOA_VistaDBStr = "VistaDB";
        public const string BackendVOA_SQLiteStr = "SQLite";
        public const string BackendVOA_PostgresqlStr = "PostgreSQL";

        /// <summary>
        /// These are positions in BackendStrings and BackendKinds. GetDriver reads entries through
        /// them, so reordering the arrays without renumbering these changes which driver a display
        /// name gets.
        /// </summary>
        public const int BackendVOA_MSSQLIndex = 0;
        public const int BackendVOA_OracleIndex = 1;
        public const int BackendVOA_MySqlIndex = 2;
        public const int BackendVOA_ADSIndex = 3;
        public const int BackendVOA_SQLANYWHEREIndex = 4;
        public const int BackendVOA_FirebirdIndex = 5;
		public const int BackendVOA_AzureIndex = 6;
        public const int BackendVOA_SqlCeIndex = 7;
        public const int BackendVOA_VistaDBIndex = 8;
        public const int BackendVOA_SQLiteIndex = 9;
        public const int BackendVOA_PostgresqlIndex = 10;
        
        public const string Attr_NamespaceStr = "Telerik.OpenAccess.";
        public const string Attr_AttributeStr = "Attribute";
        public const string Attr_IndexStr = "Index";
        public const string Attr_PersistentStr = "Persistent";
        public const string Attr_ItemTypeStr = "ItemType";
        public const string Attr_TransientStr = "Transient";
        public const string Attr_SerializeToBlobStr = "SerializeToBlob";
        public const string Attr_DFGStr = "DefaultFetchGroup";
        public const string Attr_DependStr = "Depend";
        public const string Attr_AutoValueStr = "AutoValue";
        public const string Attr_FFStr = "FetchField";
        public const string LexicalOrderStr = "LexicalOrder";
        public const string UniqueStr = "Unique";
        public const string DescStr = "DESCENDING";
        public const string AscStr = "ASCENDING";
        public const string AscDisplayStr = "ascending";
		public const string DescDisplayStr = "descending";
        public const string BasesStr = "Bases";
        public const string KeyStr = "Key";
        public const string ValueStr = "Value";

        public const string DefaultSignificanceStr = "10";

        public const string CollectionKeyStr = "key";
        public const string CollectionValueStr = "value";

        public const string AliasStr = "Alias";
        public const string HasExtentStr = "HasExtent";
        public const string VerifiableStr = "Verifiable";
        public const string IdentityStr = "Identity";
        public const string IdentityClassNameStr = "IdentityClassName";
        public const string IdentityFieldStr = "IdentityField";
        public const string VersionFieldStr = "VersionField";
        public const string NextFetchGroupStr = "Next";
        public const string PathStr = "Path";
        public const string DepthStr = "Depth";
        public const string NextKeyFetchGroupStr = "KeyNext";
        public const string KeyPathStr = "KeyPath";
        public const string KeyDepthStr = "KeyDepth";
		public const string BuildOutputWindowGuid = "{1BD8A850-02D1-11d1-bee7-00a0c913d1f8}";

        #endregion

        #region enum AttributeCategory

        /// <summary>
        /// Implicit values run from UNKNOWN at 0 through AUTOVALUE_ATTRIBUTE at 8, RES2 to RES9 at
        /// 9 to 16, FF_ATTRIBUTE at 17 and DeleteAction at 18. Every name after the comment below
        /// is an alias, so Blob, SerializeToBlob and FieldSerializeToBlob all equal 5.
        /// </summary>
        public enum AttributeCategory
        {
            UNKNOWN = 0,
            INDEX_ATTRIBUTE,
            PERSISTENT_ATTRIBUTE,
            ITEMTYPE_ATTRIBUTE,
            TRANSIENT_ATTRIBUTE,
            SERIALIZE_TO_BLOB,
            DFG_ATTRIBUTE,
            DEPEND_ATTRIBUTE,
            AUTOVALUE_ATTRIBUTE,
            RES2_ATTRIBUTE,
            RES3_ATTRIBUTE,
            RES4_ATTRIBUTE,
            RES5_ATTRIBUTE,
            RES6_ATTRIBUTE,
            RES7_ATTRIBUTE,
            RES8_ATTRIBUTE,
            RES9_ATTRIBUTE,
            FF_ATTRIBUTE,
            DeleteAction,
            // The names the metadata classes use for the categories above.
            Index = INDEX_ATTRIBUTE,
            Persistent = PERSISTENT_ATTRIBUTE,
            ItemType = ITEMTYPE_ATTRIBUTE,
            Transient = TRANSIENT_ATTRIBUTE,
            SerializeToBlob = SERIALIZE_TO_BLOB,
            Blob = SERIALIZE_TO_BLOB,
            DefaultFetchGroup = DFG_ATTRIBUTE,
            Depend = DEPEND_ATTRIBUTE,
            AutoValue = AUTOVALUE_ATTRIBUTE,
            FetchField = FF_ATTRIBUTE,
            FieldTransient = TRANSIENT_ATTRIBUTE,
            FieldSerializeToBlob = SERIALIZE_TO_BLOB,
            // The names the field controls use; cascading delete is the DeleteAction attribute.
            DEFAULT_FETCH_GROUP = DFG_ATTRIBUTE,
            ReferenceType_In_Default_FetchGroup = DFG_ATTRIBUTE,
            /// <summary>
            /// Three cascade names share DeleteAction's value 18, so a switch on this enum cannot
            /// tell them apart and can hold only one case for that value.
            /// </summary>
            CascadeDelete = DeleteAction,
            UnidirectionalCascadeDelete = DeleteAction,
            ReferenceType_Cascade_Delete = DeleteAction,
        }
        #endregion

        #region enum ItemTypeKind

        /// <summary>
        /// There are only five distinct values, 0 to 4, and every later name is an alias; IList,
        /// ItemTypeAttribute and Collection are all 1.
        /// </summary>
        public enum ItemTypeKind
        {
            NoItemType,
            OneItemType,
            TwoItemTypes,
            GenericOneItemType,
            GenericTwoItemTypes,
            // The names the language classes use: the kind of collection a field is.
            Invalid = NoItemType,
            IList = OneItemType,
            IDictionary = TwoItemTypes,
            GenericIList = GenericOneItemType,
            GenericIDictionary = GenericTwoItemTypes,
            // The names the variable page and item type dialog use: an item type from an attribute
            // (editable) or from generic arguments (shown read-only); a map or a collection.
            None = NoItemType,
            ItemTypeAttribute = OneItemType,
            MapKeyValueAttribute = TwoItemTypes,
            ItemTypeWithComplex = GenericOneItemType,
            MapKeyValueWithComplex = GenericTwoItemTypes,
            /// <summary>
            /// Collection and Table repeat values that already have aliases above. A member added
            /// after Table without an initializer would get 3, the same value as
            /// GenericOneItemType.
            /// </summary>
            Collection = OneItemType,
            Table = TwoItemTypes,
        }
        #endregion

        #region enum AutoValue

        /// <summary>
        /// NotSupported, Number and TimeStamp are aliases of 0, 1 and 2, not further values.
        /// </summary>
        public enum AutoValueKind
        {
            NoAutoValue = 0,
            IncrementOnCreate, // 1
            TimestampOnCreate, // 2
            NotSupported = NoAutoValue,
            Number = IncrementOnCreate,
            TimeStamp = TimestampOnCreate,
        }

        #endregion

        /// <summary>
        /// Provides the backend name that corresponds to the specified kind.
        /// </summary>
        /// <param name="backendKind">The backend kind.</param>
        /// <returns>The backend name.</returns>
        public static string GetBackendString(string backendKind)
        {
            // A linear search over the parallel arrays: the matching position in BackendKinds
            // selects the display name at the same position, so "oracle" at index 1 gives
            // BackendVOA_OracleStr.
            for (int i = 0; i < BackendKinds.Length; i++)
            {
                // String == compares ordinally and case-sensitively and is false against null, so
                // a null or differently cased kind falls through to the empty result.
                if (backendKind == BackendKinds[i])
                {
                    return BackendStrings[i];
                }
            }
            // An unknown kind gives an empty string rather than null. Passed on to GetDriver, this
            // empty name matches no entry and comes back as "ntds".
            return string.Empty;
        }

        /// <summary>
        /// Provides the name of the driver that corresponds to the specified backend name.
        /// </summary>
        /// <param name="backendString">The name of the backend.</param>
        /// <returns>The name of the driver.</returns>
        public static string GetDriver(string backendString, string pDriver)
        {
            // The driver variable stays null throughout; every matched branch returns it, except
            // where the BackendVOA_OracleIndex branch passes pDriver through.
            string driver = null;
            
            // backendString must not be null, since Equals is called on it. This test and the two
            // branches below match all eleven BackendStrings entries, so only a name outside the
            // array reaches the final return.
            if (backendString.Equals(AddinDefs.BackendStrings[BackendVOA_MSSQLIndex]) ||
                backendString.Equals(AddinDefs.BackendStrings[BackendVOA_AzureIndex]) ||
                backendString.Equals(AddinDefs.BackendStrings[BackendVOA_SqlCeIndex]) ||
                backendString.Equals(AddinDefs.BackendStrings[BackendVOA_VistaDBIndex]) ||
                backendString.Equals(AddinDefs.BackendStrings[BackendVOA_SQLiteIndex]) ||
				backendString.Equals(AddinDefs.BackendStrings[BackendVOA_PostgresqlIndex]))
            {
                return driver;
            }
            else if (backendString.Equals(AddinDefs.BackendStrings[BackendVOA_OracleIndex]))
            {
                // Only the exact, case-sensitive value "odp" is passed through; "ODP", any other
                // text or null gives null.
                if (pDriver == null || !pDriver.Equals("odp"))
                {
                    return driver;
                }
                return pDriver;
            }
			else if (backendString == AddinDefs.BackendStrings[BackendVOA_MySqlIndex] ||
                     backendString == AddinDefs.BackendStrings[BackendVOA_ADSIndex] ||
                     backendString == AddinDefs.BackendStrings[BackendVOA_SQLANYWHEREIndex] ||
					 backendString == AddinDefs.BackendStrings[BackendVOA_FirebirdIndex]) 
			{
				return driver;
			}
            // Reached only by names that are not in BackendStrings, such as the empty string that
            // GetBackendString returns for an unknown kind.
            return "ntds";
        }

        /// <summary>
        /// Provides the backend kind that corresponds to the specified backend name.
        /// </summary>
        /// <param name="backendString">The backend name.</param>
        /// <returns>The backend kind.</returns>
        public static string GetBackendKind(string backendString)
        {
            // The inverse of GetBackendString: BackendVOA_MYSQLStr matches index 2 and returns
            // "mysql". The match is case-sensitive, and a null backendString throws because Equals
            // is called on it.
            for (int i = 0; i < BackendStrings.Length; i++)
            {
                if (backendString.Equals(BackendStrings[i]))
                {
                    return BackendKinds[i];
                }
            }
            // An empty string when no display name matches.
            return string.Empty;
        }

		/// <summary>
		/// CheckClassInterface is an alias with the value 1 of CheckClassStructInterface, not a
		/// fourth distinct value.
		/// </summary>
		public enum CheckMethodFunction { CheckPersClassStruct, CheckClassStructInterface, None, CheckClassInterface = CheckClassStructInterface };
    }
}
