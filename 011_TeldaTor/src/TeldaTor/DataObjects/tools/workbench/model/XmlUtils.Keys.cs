/*
 * Gives XmlUtils constant aliases for the relational-mapping extension keys and DOM value names
 * held in MDStatics, so mapping code can refer to them by tag-style names. All are compile-time
 * constants with no state, so code built against them picks up a changed MDStatics value only when
 * it is rebuilt.
 */
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.model
{
    /// <summary>
    /// The extension keys of the relational mapping, under the names the workbench reads them by.
    /// </summary>
    public partial class XmlUtils
    {
        public const int TAG_JDBC_LINK_TABLE = MDStatics.JDBC_LINK_TABLE_EXT;
        public const int TAG_JDBC_COLLECTION = MDStatics.JDBC_COLLECTION_EXT;
        public const int TAG_JDBC_ARRAY = MDStatics.JDBC_ARRAY_EXT;
        public const int TAG_JDBC_MAP = MDStatics.JDBC_MAP_EXT;
        public const int TAG_JDBC_INDEX = MDStatics.JDBC_INDEX_EXT;
        public const int TAG_JDBC_INDEX_FIELD = MDStatics.JDBC_INDEX_FIELD_EXT;
        public const int TAG_JDBC_UNIQUE = MDStatics.JDBC_UNIQUE_EXT;
        public const int TAG_JDBC_CLUSTERED = MDStatics.JDBC_CLUSTERED_EXT;
        public const int TAG_JDBC_INTERFACE = MDStatics.JDBC_INTERFACE_EXT;
        public const int TAG_JDBC_LINK_COLLECTION_OWNER = MDStatics.JDBC_LINK_COLLECTION_OWNER_EXT;
        public const int TAG_JDBC_LINK_COLLECTION_ORDER = MDStatics.JDBC_LINK_COLLECTION_ORDER_EXT;
        public const int TAG_JDBC_LINK_MAP_KEY = MDStatics.JDBC_LINK_MAP_KEY_EXT;
        public const int TAG_JDBC_LINK_ELEMENT = MDStatics.JDBC_LINK_ELEMENT_EXT;
        /// <summary>
        /// Several aliases share one source: join_NAME and constraint_NAME equal
        /// MdField.Key.JDBCUSEJOIN and JDBCCONSTRAINT, EXT_LINKTABLE equals MdField.Key.LINKTABLE,
        /// and TAG_JDBC_INDEX equals EXT_JDBC_INDEX, so these pairs can never be told apart by
        /// value.
        /// </summary>
        public const int ref_NAME = MDStatics.JDBC_REF_EXT;
        public const int class_id_NAME = MDStatics.JDBC_CLASS_ID_EXT;
        public const int join_NAME = MDStatics.EXT_JDBC_USE_JOIN;
        public const int constraint_NAME = MDStatics.JDBC_CONSTRAINT_EXT;
        public const int cls_NAME = MDStatics.VALID_CLASS_EXT;
        /// <summary>
        /// These are the only string constants here, and both are the same MDStatics.DOM_VALUE, so
        /// they are compared with string keys, not integer ones.
        /// </summary>
        public const string value_NAME = MDStatics.DOM_VALUE;
        public const string ATTRIB_VALUE = MDStatics.DOM_VALUE;
        public const int ATTRIB_ORDERED = MDStatics.DOM_KEY_ORDERED;
        public const int EXT_INVERSE = MDStatics.DOM_KEY_INVERSE;
        public const int EXT_LINKTABLE = MDStatics.DOM_KEY_LINK_TABLE;
        public const int EXT_JDBC_LINK_TABLE_NAME = MDStatics.DOM_KEY_LINK_TABLE_NAME;
        public const int EXT_JDBC_INDEX = MDStatics.JDBC_INDEX_EXT;
        public const int MD_ORDER_BY = MDStatics.DOM_KEY_ORDERING;
        public const int EXT_KEY_TYPE = MDStatics.KEY_TYPE_EXT;
        public const int EXT_VAL_TYPE = MDStatics.VALUE_TYPE_EXT;
    }
}
