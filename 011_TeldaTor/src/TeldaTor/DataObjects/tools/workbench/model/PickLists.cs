/*
 * Supplies fixed lists of choice strings for workbench pick lists, built once in the static
 * constructor and shared through static readonly fields. The class cannot be instantiated. Most
 * lists come from literal string arrays. JDBC_TYPE is built from SqlDriver's type table, and the
 * identity and behavior lists reuse MDStatics constants. Only EMPTY is wrapped read-only; every
 * other list is a plain ArrayList, so an edit by any caller is seen by every other user of that
 * list.
 */
using System;
using System.Collections;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.sql;
using TeldaTor.util;
using TeldaTor.metadata;
using TeldaTor.DataObjects.util;

namespace TeldaTor.DataObjects.tools.workbench.model
{
		/// <summary> Contains all picklists for the workbench and various variants.
		/// </summary>
		public class PickLists
		{
			/// <summary>
			/// Read-only and empty, so any attempt to add to it throws NotSupportedException.
			/// </summary>
			public static readonly IList EMPTY;
			public static readonly IList BOOLEAN;
			/// <summary>
			/// FALSE and TRUE each hold one entry, spelled exactly as the matching entry of
			/// BOOLEAN.
			/// </summary>
			public static readonly IList FALSE;
			public static readonly IList TRUE;
			public static readonly IList CACHE_STRATEGY;
			public static readonly IList JDBC_OPTIMISTIC_LOCKING;
			public static readonly IList JDBC_KEY_GENERATOR;
			public static readonly IList IDENTITY_TYPE;
			public static readonly IList PERSISTENCE_MODIFIER;
			public static readonly IList NULL_VALUE;
			public static readonly IList JDBC_USE_JOIN;
			public static readonly IList JDBC_TYPE;
			public static readonly IList AUTOSET;
			public static readonly IList NO;
			public static readonly IList DB;
			/// <summary>
			/// TRI_STATE puts "not set" ahead of BOOLEAN's two entries, so its indexes for "false"
			/// and "true" run one higher than BOOLEAN's.
			/// </summary>
			public static readonly IList TRI_STATE;
			public static readonly IList JDBC_CONVERTER;
			public static readonly System.Collections.IList LOG_EVENTS;
			public static readonly System.Collections.IList DATASTORE_TX_LOCKING;
			public static readonly System.Collections.IList ISOLATION_LEVEL;
			public static readonly System.Collections.IList JDBC_INHERITANCE;
			/// <summary>
			/// BEHAVIORS_RI drops read-write from BEHAVIORS and BEHAVIORS_R also drops insert-only,
			/// with the remaining entries in the same order.
			/// </summary>
			public static readonly System.Collections.IList BEHAVIORS;
			public static readonly System.Collections.IList BEHAVIORS_RI;
			public static readonly System.Collections.IList BEHAVIORS_R;
			public static readonly System.Collections.IList JDBC_CLASS_ID;
			public static readonly System.Collections.IList CLUSTER_TRANSPORT;
			public static readonly System.Collections.IList PM_CACHE_REF_TYPE;
			public static readonly System.Collections.IList EXTERNALIZER;
			public static readonly System.Collections.IList REMOTE_ACCESS;
			
			// Don't let it be created.
			private PickLists()
			{
			}
			
			/// <summary>
			/// Maps each entry of SqlDriver.JDBC_TYPES through RelationalTypes.toString and keeps
			/// its position, so entry i of JDBC_TYPE names JDBC_TYPES[i].
			/// </summary>
			private static String[] GetADOTypes()
			{
				String[] list = new String[SqlDriver.JDBC_TYPES.Length];
				
				for (int i = 0; i < SqlDriver.JDBC_TYPES.Length; i++)
					list[i] = RelationalTypes.toString(SqlDriver.JDBC_TYPES[i]);
					
				return list;
			}
			
			static PickLists()
			{
				// The capacity of 1 has no effect on content; the wrapper holds no items and
				// rejects any change.
				EMPTY = System.Collections.ArrayList.ReadOnly(new System.Collections.ArrayList(1));
				BOOLEAN = new System.Collections.ArrayList(new System.String[]{"false", "true"});
				FALSE = new System.Collections.ArrayList(new System.String[]{"false"});
				TRUE = new System.Collections.ArrayList(new System.String[]{"true"});
				CACHE_STRATEGY = new System.Collections.ArrayList(new System.String[]{"no", "yes", "all"});
				JDBC_OPTIMISTIC_LOCKING = new System.Collections.ArrayList(new System.String[]{"none", "version", "timestamp", "changed", "all", "backend"});
				JDBC_KEY_GENERATOR = new System.Collections.ArrayList(new System.String[]{"HIGHLOW", "AUTOINC", "VERIFY", "GUID"});
				// The entries come from MDStatics, so changing those constants changes what is
				// offered here.
				IDENTITY_TYPE = new System.Collections.ArrayList(new System.String[]{MDStatics.IDENTITY_INTERNAL, MDStatics.IDENTITY_SINGLEFIELD, MDStatics.IDENTITY_COMPOSITEFIELD});
				PERSISTENCE_MODIFIER = new System.Collections.ArrayList(new System.String[]{"none", "persistent", "transactional"});
				NULL_VALUE = new System.Collections.ArrayList(new System.String[]{"default", "exception"});
				JDBC_USE_JOIN = new System.Collections.ArrayList(new System.String[]{"no", "outer", "inner"});
				// Filled by GetADOTypes, which reads SqlDriver.JDBC_TYPES while this constructor
				// runs.
				JDBC_TYPE = new System.Collections.ArrayList(GetADOTypes());
				AUTOSET = new System.Collections.ArrayList(new System.String[]{"no", "created", "modified", "both"});
				// The braced text is stored literally as a choice; "{no}" also appears in
				// JDBC_CLASS_ID.
				NO = new System.Collections.ArrayList(new System.String[]{"{no}"});
				// The trailing comma adds no element; the list holds sixteen names, alphabetical
				// except for the last.
				DB = new System.Collections.ArrayList(new System.String[]{"cache", "db2", "firebird", "hypersonic", "informix", "informixse", "interbase", "mssql", "mysql", "oracle", "pointbase", "postgres", "sapdb", "sybase", "versant", "azure", });
				TRI_STATE = new System.Collections.ArrayList(new System.String[]{"not set", "false", "true"});
				JDBC_CONVERTER = new System.Collections.ArrayList(new System.String[]{"default"});
				LOG_EVENTS = new System.Collections.ArrayList(new System.String[]{"none", "errors", "normal", "verbose", "all"});
				DATASTORE_TX_LOCKING = new System.Collections.ArrayList(new System.String[]{"LOCKING_NONE", "LOCKING_FIRST", "LOCKING_ALL"});
				ISOLATION_LEVEL = new System.Collections.ArrayList(new System.String[]{"READ_COMMITTED", "REPEATABLE_READ", "SERIALIZABLE"});
				JDBC_INHERITANCE = new System.Collections.ArrayList(new System.String[]{"flat", "vertical"});
				// Collection initializers call Add in order, so these lists keep the same written
				// order as the array-based ones.
				BEHAVIORS = new System.Collections.ArrayList(){MDStatics.DOM_BEHAVIOR_READWRITE, MDStatics.DOM_BEHAVIOR_INSERTONLY, MDStatics.DOM_BEHAVIOR_READONLY};
				BEHAVIORS_RI = new System.Collections.ArrayList(){MDStatics.DOM_BEHAVIOR_INSERTONLY, MDStatics.DOM_BEHAVIOR_READONLY};
				BEHAVIORS_R = new System.Collections.ArrayList(){MDStatics.DOM_BEHAVIOR_READONLY};
				// Holds four literal braced choices, the last shared with NO.
				JDBC_CLASS_ID = new System.Collections.ArrayList(new System.String[]{"{hash}", "{name}", "{fullname}", "{no}"});
				CLUSTER_TRANSPORT = new System.Collections.ArrayList{"JGROUPS", "TANGOSOL_COHERENCE"};
				PM_CACHE_REF_TYPE = new System.Collections.ArrayList(new System.String[]{"AUTO", "WEAK", "STRONG"});
				EXTERNALIZER = new System.Collections.ArrayList(new System.String[]{"SERIALIZED", "BYTES", "STRING"});
				REMOTE_ACCESS = new System.Collections.ArrayList(new System.String[]{"false", "socket"});
			}
		}
	}
