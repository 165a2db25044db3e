// Stands in for the older core's type rules (TeldaTor.metadata: MetaDataUtils, the type codes of
// MDStaticUtils; TeldaTor.util.classhelper: DotNetMetaDataHelper): which field modifiers and types
// persist, class ids, simple type names and codes; written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace TeldaTor.metadata
{
	public partial class MetaDataUtils
	{
		// Modifier bits of a field.
		private const int STATIC = 8;
		private const int FINAL = 16;
		private const int TRANSIENT = 128;

		/// <summary>Types stored through an externalizer, kept per project.</summary>
		public IList externalizedTypes = new ArrayList();

		/// <summary>Types registered as stored by the data store, kept per project.</summary>
		protected IList storeTypes = new ArrayList();

		/// <summary>The names of the fields the enhancer adds to a persistent class.</summary>
		public static readonly IList enhancerAddedFieldNames = ArrayList.Synchronized(new ArrayList());

		public static bool isEnhancerAddedField(string name)
		{
			return enhancerAddedFieldNames.Contains(name);
		}

		/// <summary>
		/// Static and final (constant or read-only) fields never persist.
		/// </summary>
		public static bool isPersistentModifiers(int modifiers)
		{
			return (modifiers & (STATIC | FINAL)) == 0;
		}

		/// <summary>
		/// A field persists by default unless its modifiers forbid it or it is transient.
		/// </summary>
		public static bool isDefaultPersistentModifiers(int modifiers)
		{
			return isPersistentModifiers(modifiers) && (modifiers & TRANSIENT) == 0;
		}

		public virtual void clear()
		{
			externalizedTypes.Clear();
		}

		/// <summary>
		/// The default class id of a class: a positive number computed from its name, the same
		/// for the same name.
		/// </summary>
		public virtual int generateClassId(string name)
		{
			int h = 0;
			foreach (char c in name)
				h = unchecked(31 * h + c);
			return h & 0x7fffffff;
		}

		/// <summary>Types whose fields are in the default fetch group.</summary>
		internal static readonly Type[] DFG_CLR_TYPES =
		{
			typeof(bool), typeof(byte), typeof(sbyte), typeof(char), typeof(short), typeof(ushort),
			typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double),
			typeof(decimal), typeof(string), typeof(DateTime), typeof(TimeSpan), typeof(Guid),
			typeof(bool?), typeof(byte?), typeof(sbyte?), typeof(char?), typeof(short?), typeof(ushort?),
			typeof(int?), typeof(uint?), typeof(long?), typeof(ulong?), typeof(float?), typeof(double?),
			typeof(decimal?), typeof(DateTime?), typeof(TimeSpan?), typeof(Guid?), typeof(CultureInfo)
		};

		/// <summary>Element types of arrays stored in the owner's row.</summary>
		internal static readonly Type[] EMBEDDED_ARRAY_CLR_TYPES =
		{
			typeof(bool), typeof(byte), typeof(sbyte), typeof(char), typeof(short), typeof(ushort),
			typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double)
		};

		/// <summary>Types that persist by default: the fetch group types and the collections.</summary>
		internal static readonly Type[] PM_PERSISTENT_CLR_TYPES =
		{
			typeof(IList), typeof(ArrayList), typeof(IDictionary), typeof(Hashtable), typeof(ICollection),
			typeof(IList<>), typeof(List<>), typeof(IDictionary<,>), typeof(Dictionary<,>), typeof(ICollection<>)
		};
	}

	public abstract partial class MDStaticUtils
	{
		private static readonly Dictionary<string, Type> SIMPLE_TYPES = new Dictionary<string, Type>
		{
			{ "boolean", typeof(bool) }, { "bool", typeof(bool) }, { "byte", typeof(byte) }, { "short", typeof(short) },
			{ "int", typeof(int) }, { "long", typeof(long) }, { "float", typeof(float) }, { "double", typeof(double) },
			{ "char", typeof(char) }, { "Boolean", typeof(bool?) }, { "Byte", typeof(byte?) }, { "Short", typeof(short?) },
			{ "Integer", typeof(int?) }, { "Long", typeof(long?) }, { "Float", typeof(float?) }, { "Double", typeof(double?) },
			{ "Character", typeof(char?) }, { "String", typeof(string) }, { "string", typeof(string) },
			{ "BigDecimal", typeof(decimal) }, { "decimal", typeof(decimal) }, { "BigInteger", typeof(System.Numerics.BigInteger) },
			{ "Date", typeof(DateTime) }, { "DateTime", typeof(DateTime) }, { "Locale", typeof(CultureInfo) }, { "CultureInfo", typeof(CultureInfo) }
		};

		private static readonly Type[] TYPE_CODES =
		{
			null, typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float), typeof(double), typeof(char),
			typeof(bool?), typeof(byte?), typeof(short?), typeof(int?), typeof(long?), typeof(float?), typeof(double?), typeof(char?),
			typeof(string), typeof(decimal), typeof(System.Numerics.BigInteger), typeof(DateTime), typeof(CultureInfo)
		};

		/// <summary>
		/// The type a simple type name stands for (e.g. "int", "Integer", "String", "Date"), or null.
		/// </summary>
		public static Type toSimpleType(string name)
		{
			Type t;
			return name != null && SIMPLE_TYPES.TryGetValue(name.Trim(), out t) ? t : null;
		}

		/// <summary>
		/// 1 to 8 the primitive types (bool, byte, short, int, long, float, double, char), 9 to 16
		/// their nullable forms, 17 string, 18 decimal, 19 big integer, 20 date, 21 culture; 0 others.
		/// </summary>
		public static int toTypeCode(Type type)
		{
			int i = Array.IndexOf(TYPE_CODES, type);
			return i < 0 ? 0 : i;
		}
	}
}

namespace TeldaTor.util.classhelper
{
	public class DotNetMetaDataHelper
	{
		/// <summary>
		/// The nullable form of a value type named by its full name (e.g. "System.Int32" gives
		/// System.Nullable of System.Int32); a reference type or unknown name gives the type itself or null.
		/// </summary>
		public static Type GetDotNetNullableType(string typeName)
		{
			Type t = Type.GetType(typeName, false);
			if (t == null || !t.IsValueType || Nullable.GetUnderlyingType(t) != null)
				return t;
			return typeof(Nullable<>).MakeGenericType(t);
		}
	}
}
