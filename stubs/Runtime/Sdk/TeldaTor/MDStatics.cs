// Stands in for the older metadata core's constants (TeldaTor.metadata.MDStatics, MdStatics):
// the names of the metadata XML, the field categories and persistence modifiers, and the
// vendor extension keys. Values are derived from the constant names; written from the callers.
namespace TeldaTor.metadata
{
	public abstract class MDStatics
	{
		// XML element, attribute and value names of the metadata files.
		public const string DOM_ADD = "add";
		public const string DOM_ARRAY = "array";
		public const string DOM_AUTO = "auto";
		public const string DOM_AUTOINC = "autoinc";
		public const string DOM_BACKEND = "backend";
		public const string DOM_BEHAVIOR = "behavior";
		public const string DOM_BEHAVIOR_INSERTONLY = "behavior-insertonly";
		public const string DOM_BEHAVIOR_READONLY = "behavior-readonly";
		public const string DOM_BEHAVIOR_READWRITE = "behavior-readwrite";
		public const string DOM_BOTH = "both";
		public const string DOM_CC = "cc";
		public const string DOM_CLASS = "class";
		public const string DOM_CLEAR = "clear";
		public const string DOM_COLL = "coll";
		public const string DOM_COLUMN = "column";
		public const string DOM_CREATE = "create";
		public const string DOM_CREATED = "created";
		public const string DOM_DATASTORE = "datastore";
		public const string DOM_DEFAULT = "default";
		public const string DOM_DELETE = "delete";
		public const string DOM_DEPENDENT = "dependent";
		public const string DOM_DFG = "dfg";
		public const string DOM_ELEMTYPE = "elemtype";
		public const string DOM_EMBELEM = "embelem";
		public const string DOM_EMBKEY = "embkey";
		public const string DOM_EMBVALUE = "embvalue";
		public const string DOM_EXTENSION = "extension";
		public const string DOM_FALSE = "false";
		public const string DOM_FETCHDEPTH = "fetchdepth";
		public const string DOM_FETCHGROUP = "fetchgroup";
		public const string DOM_FIELD = "field";
		public const string DOM_FIELD_NAME = "field-name";
		public const string DOM_IDTYPE = "idtype";
		public const string DOM_IGNORE = "ignore";
		public const string DOM_INDEXED = "indexed";
		public const string DOM_INSERT = "insert";
		public const string DOM_JDBC_CLUSTERED = "jdbc-clustered";
		public const string DOM_JDBC_COLUMN = "jdbc-column";
		public const string DOM_JDBC_COLUMN_NAME = "jdbc-column-name";
		public const string DOM_JDBC_DO_NOT_CREATE_TABLE = "jdbc-do-not-create-table";
		public const string DOM_JDBC_INDEX = "jdbc-index";
		public const string DOM_JDBC_KEY_GENERATOR = "jdbc-key-generator";
		public const string DOM_JDBC_LENGTH = "jdbc-length";
		public const string DOM_JDBC_OPTIMISTIC_LOCKING = "jdbc-optimistic-locking";
		public const string DOM_JDBC_SCALE = "jdbc-scale";
		public const string DOM_JDBC_SORT_ORDER = "jdbc-sort-order";
		public const string DOM_JDBC_SQL_TYPE = "jdbc-sql-type";
		public const string DOM_JDBC_TABLE_NAME = "jdbc-table-name";
		public const string DOM_JDBC_TYPE = "jdbc-type";
		public const string DOM_JDBC_UNIQUE = "jdbc-unique";
		public const string DOM_KEY = "key";
		public const string DOM_KEYTYPE = "keytype";
		public const string DOM_MAP = "map";
		public const string DOM_MODIFIED = "modified";
		public const string DOM_MULTIPLEFIELD = "multiplefield";
		public const string DOM_NAME = "name";
		public const string DOM_NIASINGLE = "niasingle";
		public const string DOM_NO = "no";
		public const string DOM_NONE = "none";
		public const string DOM_NULL = "null";
		public const string DOM_NV = "nv";
		public const string DOM_OBJIDCLASS = "objidclass";
		public const string DOM_OUTER = "outer";
		public const string DOM_PARAMETER = "parameter";
		public const string DOM_PCSUPER = "pcsuper";
		public const string DOM_PERSISTENT = "persistent";
		public const string DOM_PERSMOD = "persmod";
		public const string DOM_PK = "pk";
		public const string DOM_PROCEDURES = "procedures";
		public const string DOM_QUERY = "query";
		public const string DOM_REFERENCE = "reference";
		public const string DOM_REMOVE = "remove";
		public const string DOM_REQUIRESEXTENT = "requiresextent";
		public const string DOM_ROWSAFFECTEDPARAM = "rowsaffectedparam";
		public const string DOM_SINGLEFIELD = "singlefield";
		public const string DOM_TABLE = "table";
		public const string DOM_TIMESTAMP = "timestamp";
		public const string DOM_TRANSACTIONAL = "transactional";
		public const string DOM_TRUE = "true";
		public const string DOM_TYPE = "type";
		public const string DOM_UPDATE = "update";
		public const string DOM_VALUE = "value";
		public const string DOM_VALUETYPE = "valuetype";
		public const string DOM_VENDORNAME = "vendor-name";
		public const string DOM_VERSION = "version";
		public const string DOM_VIEW = "view";
		public const string IDENTITY_COMPOSITEFIELD = "compositefield";
		public const string IDENTITY_INTERNAL = "internal";
		public const string IDENTITY_SINGLEFIELD = "singlefield";
		// Field categories, the same numbers as MdStatics.CATEGORY_*.
		public const int ARRAY = MdStatics.CATEGORY_ARRAY;
		public const int COLLECTION = MdStatics.CATEGORY_COLLECTION;
		public const int MAP = MdStatics.CATEGORY_MAP;
		public const int SIMPLE = MdStatics.CATEGORY_BASIC;
		// Vendor extension keys; DataObjectsExtension.toKeyString gives the key text of each.
		public const int CACHE_STRATEGY_EXT = 12;
		public const int CLASS_ID_EXT = 200;
		public const int CONSTRAINT_DEP_EXT = 20;
		public const int DATASTORE_PK_EXT = 201;
		public const int DELETE_ORPHANS_EXT = 202;
		public const int DOM_FETCHGROUP_EXT = 6;
		public const int DOM_INDEX_EXT = 203;
		public const int DOM_KEY_AUTO_SET_VALUE = 204;
		public const int DOM_KEY_CLASS_FROM = 205;
		public const int DOM_KEY_CLASS_TO = 206;
		public const int DOM_KEY_CONSTRAINT = 207;
		public const int DOM_KEY_EXTERNALIZER = 208;
		public const int DOM_KEY_FETCHGROUP = 6;
		public const int DOM_KEY_INVERSE = 209;
		public const int DOM_KEY_INVERSE_TABLE_JDBCINDEX = 210;
		public const int DOM_KEY_KEYS_DEPENDENT = 211;
		public const int DOM_KEY_LINK_TABLE = 212;
		public const int DOM_KEY_LINK_TABLE_NAME = 213;
		public const int DOM_KEY_ORDERED = 214;
		public const int DOM_KEY_ORDERING = 215;
		public const int DOM_KEY_SCO_FACTORY = 216;
		public const int DOM_KEY_USE_JOIN_FOR_REF = 217;
		public const int DOM_MANAGED = 218;
		public const int EMBEDDED_ONLY_EXT = 219;
		public const int EXT_JDBC_USE_JOIN = 220;
		public const int EXT_JDBC_USE_KEY_JOIN = 221;
		public const int EXT_NEXT_FETCHGROUP = 222;
		public const int EXT_NEXT_KEY_FETCHGROUP = 223;
		public const int JDBC_CLASS_ID_EXT = 135;
		public const int JDBC_COLUMN_EXT = 104;
		public const int JDBC_CREATE_TABLE_EXT = 141;
		public const int JDBC_INH_EXT = 139;
		public const int JDBC_TABLE_NAME_EXT = 126;
		public const int JDBC_USE_JOIN_EXT = 224;
		public const int JDBC_USE_SUBCLASS_JOIN_EXT = 225;
		public const int KEY_GENERATOR_EXT = 115;
		public const int OPTIMISTIC_LOCKING_EXT = 120;
		public const int REFS_IN_DEFAULT_FETCH_GROUP_EXT = 13;
	}

	public abstract class MdStatics
	{
		public const int PM_UNKNOWN = 0;
		public const int PM_PERSISTENT = 1;
		public const int PM_TRANSACTIONAL = 2;
		public const int PM_NONE = 3;

		public const int CATEGORY_UNKNOWN_FIELD = 0;
		public const int CATEGORY_BASIC = 1;
		public const int CATEGORY_TRANSACTIONAL_FIELD = 2;
		public const int CATEGORY_NOT_PERSISTENT_FIELD = 3;
		public const int CATEGORY_ARRAY = 4;
		public const int CATEGORY_COLLECTION = 5;
		public const int CATEGORY_EXTERNALIZED_FIELD = 6;
		public const int CATEGORY_REFERENCE = 7;
		public const int CATEGORY_POLY_REFERENCE = 8;
		public const int CATEGORY_MAP = 9;
		public const int CATEGORY_VERSION = 10;
		public const int CATEGORY_DATASTORE_PK = 11;
		public const int CATEGORY_CLASSID = 12;
	}
}
