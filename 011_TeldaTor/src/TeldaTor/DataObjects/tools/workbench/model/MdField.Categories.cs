/*
 * Gives MdField short constant aliases for the field categories and persistence modifiers in
 * MdStatics, and a nested Key class that aliases extension keys from MDStatics. All of them are
 * compile-time constants, so they are copied into the code that uses them and hold no state of
 * their own.
 */
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.model
{
	/// <summary>
	/// The short names the workbench gives the field categories and persistence modifiers.
	/// </summary>
	public partial class MdField
	{
		public const int SIMPLE = MdStatics.CATEGORY_BASIC;
		public const int REF = MdStatics.CATEGORY_REFERENCE;
		/// <summary>
		/// MANY, COLLECTION and CATEGORY_COLLECTION are one value, so a switch over categories can
		/// use only one of them as a case label; the same holds for ARRAY with CATEGORY_ARRAY and
		/// MAP with CATEGORY_MAP.
		/// </summary>
		public const int MANY = MdStatics.CATEGORY_COLLECTION;
		public const int MAP = MdStatics.CATEGORY_MAP;
		public const int COLLECTION = MdStatics.CATEGORY_COLLECTION;
		public const int ARRAY = MdStatics.CATEGORY_ARRAY;
		public const int DATASTORE_PK = MdStatics.CATEGORY_DATASTORE_PK;
		public const int CATEGORY_COLLECTION = MdStatics.CATEGORY_COLLECTION;
		public const int CATEGORY_ARRAY = MdStatics.CATEGORY_ARRAY;
		public const int CATEGORY_MAP = MdStatics.CATEGORY_MAP;
		public const int CATEGORY_OPT_LOCK = MdStatics.CATEGORY_VERSION;

		public const int PERSISTENT = MdStatics.PM_PERSISTENT;
		public const int NOT_PERSISTENT = MdStatics.PM_NONE;

		/// <summary>
		/// The extension keys of a field's mapping, as the embedded fields read them.
		/// </summary>
		protected static class Key
		{
			/// <summary>
			/// These read MDStatics, which is a different identifier from the MdStatics used for
			/// the categories above, since C# names are case-sensitive.
			/// </summary>
			public const int EMBEDDED = MDStatics.EMBEDDED_EXT;
			public const int NULLVALUE = MDStatics.NULL_VALUE_EXT;
			public const int NULLINDICATOR = MDStatics.NULL_INDICATOR_EXT;
			public const int DEFAULTFETCHGROUP = MDStatics.DEFAULT_FETCH_GROUP_EXT;
			public const int DEPENDENT = MDStatics.DOM_DEPENDENT;
			public const int COLTYPE = MDStatics.COLLECTION_EXT;
			public const int ARRAYTYPE = MDStatics.ARRAY_EXT;
			public const int MAPTYPE = MDStatics.MAP_EXT;
			public const int LINKTABLE = MDStatics.DOM_KEY_LINK_TABLE;
			public const int JDBCUSEJOIN = MDStatics.EXT_JDBC_USE_JOIN;
			public const int JDBCCONSTRAINT = MDStatics.JDBC_CONSTRAINT_EXT;
			public const int FETCHGROUP = MDStatics.DOM_KEY_FETCHGROUP;
			public const int MANAGED = MDStatics.DOM_MANAGED;
			public const int SCOFACTORY = MDStatics.DOM_KEY_SCO_FACTORY;
			public const int EXTERNALIZER = MDStatics.DOM_KEY_EXTERNALIZER;
		}
	}
}
