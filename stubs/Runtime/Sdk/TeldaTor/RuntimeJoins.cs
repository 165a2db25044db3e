// The members of the older SDK metadata stand-in that name the data-access runtime's own types
// (Reflect.Class, Field and Constructor, Telerik.OpenAccess.SPI.PropertySet, ConnectionPoolType, Config.Sql.ConnectionString,
// RT.sql.Connection, RT.Adonet2Generic.Impl.DBDriver, Upgrade.TypeConverterName), kept apart so
// that they join the runtime's stand-in in one place; written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.sql;
using Telerik.OpenAccess.RT.sql;

namespace TeldaTor
{
	public partial class ConversionHelper
	{
		/// <summary>
		/// Reads properties as LoadProperties does, into a property set.
		/// </summary>
		public static Telerik.OpenAccess.SPI.PropertySet LoadPropertySet(Stream stream, Telerik.OpenAccess.SPI.PropertySet props)
		{
			foreach (DictionaryEntry e in LoadProperties(stream, null))
				props[(string)e.Key] = (string)e.Value;
			return props;
		}
	}
}

namespace TeldaTor.metadata
{
	public partial class MetaDataUtils
	{
		private static IList pmPersistentTypes, dfgTypes, embeddedArrayTypes;

		private static IList Classes(params Type[][] types)
		{
			ArrayList l = new ArrayList();
			foreach (Type[] ts in types)
				foreach (Type t in ts)
					l.Add(TeldaTor.util.classhelper.ClassHelper.get().FromClass(t));
			return l;
		}

		protected static IList DFG_TYPES
		{
			get { return dfgTypes ?? (dfgTypes = Classes(DFG_CLR_TYPES)); }
		}

		protected static IList EMBEDDED_ARRAY_TYPES
		{
			get { return embeddedArrayTypes ?? (embeddedArrayTypes = Classes(EMBEDDED_ARRAY_CLR_TYPES)); }
		}

		protected static IList PM_PERSISTENT_TYPES
		{
			get { return pmPersistentTypes ?? (pmPersistentTypes = Classes(DFG_CLR_TYPES, PM_PERSISTENT_CLR_TYPES)); }
		}
	}

	public abstract partial class MDStaticUtils
	{
		/// <summary>
		/// The class of a simple type name (see toSimpleType), or null.
		/// </summary>
		public static Telerik.OpenAccess.Reflect.Class toSimpleClass(string name)
		{
			Type t = toSimpleType(name);
			return t == null ? null : TeldaTor.util.classhelper.ClassHelper.get().FromClass(t);
		}

		public static int toTypeCode(Telerik.OpenAccess.Reflect.Class cls)
		{
			return toTypeCode(cls.ToType());
		}
	}
}

namespace TeldaTor.util
{
	public class BeanUtils
	{
		/// <summary>
		/// Field types a bean property can hold: primitives, strings, decimals, dates and enums.
		/// </summary>
		public static bool isSupportedFieldType(Telerik.OpenAccess.Reflect.Class cls)
		{
			Type t = cls.ToType();
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime);
		}

		/// <summary>
		/// A new instance of the named class, which must be a kind of the expected class.
		/// </summary>
		public static object newInstance(string className, object loader, Telerik.OpenAccess.Reflect.Class expected)
		{
			Type t = Type.GetType(className, false);
			if (t == null)
				foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((t = a.GetType(className, false)) != null)
						break;
			if (t == null)
				throw new TeldaTor.DataObjects.util.DataObjectsUserException("Could not load class '" + className + "'");
			if (!expected.ToType().IsAssignableFrom(t))
				throw new TeldaTor.DataObjects.util.DataObjectsUserException("Class '" + className + "' is not a " + expected.ToType().FullName);
			return Activator.CreateInstance(t);
		}
	}
}

namespace TeldaTor.Relational.metadata
{
	/// <summary>
	/// Resolves the CLR types of columns for a SQL dialect and the project's properties.
	/// </summary>
	public class RelationalMappingResolver
	{
		public SqlDriver sqlDriver;
		public Telerik.OpenAccess.SPI.PropertySet props;

		public virtual void init(SqlDriver sqlDriver, Telerik.OpenAccess.SPI.PropertySet props)
		{
			this.sqlDriver = sqlDriver;
			this.props = props;
		}
	}
}

namespace TeldaTor.util.classhelper
{
	public abstract partial class ClassHelper
	{
		public abstract Telerik.OpenAccess.Reflect.Class classForName(string clazz, bool validate, object loader);

		public abstract Telerik.OpenAccess.Reflect.Class classForName(string className, bool isPartialClassName);

		public abstract Telerik.OpenAccess.Reflect.Class FromClass(Type cls);

		public abstract Telerik.OpenAccess.Reflect.Class GetGenericTypeDefinition(Telerik.OpenAccess.Reflect.Class cls);

		public abstract void setAccessible(Telerik.OpenAccess.Reflect.Field field, bool value);

		public abstract void setAccessible(Telerik.OpenAccess.Reflect.Constructor ctor, bool value);
	}
}

namespace TeldaTor.common.config
{
	public class ConfigParser
	{
		/// <summary>
		/// The configuration of a project's properties: its connection URL.
		/// </summary>
		public virtual ConfigInfo parse(Telerik.OpenAccess.SPI.PropertySet props)
		{
			ConfigInfo info = new ConfigInfo();
			if (props != null && props.ContainsKey("Telerik.OpenAccess.RT.option.ConnectionURL"))
				info.url = props["Telerik.OpenAccess.RT.option.ConnectionURL"] as string;
			return info;
		}
	}
}

namespace TeldaTor.storagemanager
{
	/// <summary>
	/// The engine of a project: its metadata compiled from the properties, until closed.
	/// </summary>
	public class PersistenceManagerFactoryImp : Telerik.OpenAccess.SourceGeneration.OpenAccessPMFInternal
	{
		private StorageManagerFactory smf;

		public PersistenceManagerFactoryImp(Telerik.OpenAccess.SPI.PropertySet props, object loader)
		{
			StorageManagerFactoryBuilder builder = new StorageManagerFactoryBuilder();
			builder.Config = new TeldaTor.common.config.ConfigParser().parse(props);
			if (props.ContainsKey("valvirel.dataObjectsMetaData"))
				builder.Config.dataObjectsMetaData = props["valvirel.dataObjectsMetaData"] as TeldaTor.metadata.parser.DataObjectsRoot[] ?? new TeldaTor.metadata.parser.DataObjectsRoot[0];
			builder.Loader = loader;
			smf = builder.createStorageManagerFactory();
		}

		public void close(string reason)
		{
			if (smf != null)
				smf.destroy();
			smf = null;
		}
	}
}

namespace TeldaTor.Relational.metadata
{
	public partial class RelationalUDT
	{
		public Telerik.OpenAccess.Upgrade.TypeConverterName ConverterName { get; private set; }

		public RelationalUDT(string fullName, string baseSqlType, int? length, int? scale, string defaultValue, string assemblyQualifiedName, Telerik.OpenAccess.Upgrade.TypeConverterName converterName)
		{
			FullName = fullName;
			BaseSqlType = baseSqlType;
			Length = length;
			Scale = scale;
			DefaultValue = defaultValue;
			AssemblyQualifiedName = assemblyQualifiedName;
			ConverterName = converterName;
		}
	}

	public partial class RelationalTypeMapping
	{
		public Telerik.OpenAccess.Upgrade.TypeConverterName ConverterFactory { get; set; } = new Telerik.OpenAccess.Upgrade.TypeConverterName();
	}

	public partial class RelationalJavaTypeMapping
	{
		private readonly Telerik.OpenAccess.Upgrade.TypeConverterName converterType = new Telerik.OpenAccess.Upgrade.TypeConverterName();

		public Telerik.OpenAccess.Upgrade.TypeConverterName getConverterType()
		{
			return converterType;
		}
	}
}

namespace TeldaTor.Relational.sql
{
	public partial class SqlDriver
	{
		/// <summary>
		/// The dialect of the URL's database kind. The runtime's driver named by the URL is created
		/// (dbDriver, null if it cannot be loaded), and unless driverOnly a connection is opened with it.
		/// </summary>
		public static SqlDriver InitializeFor(string url, bool driverOnly, Telerik.OpenAccess.SPI.PropertySet props, out Telerik.OpenAccess.RT.Adonet2Generic.Impl.DBDriver dbDriver, out Connection connection, Telerik.OpenAccess.ConnectionPoolType poolType)
		{
			string name = getNameFromURL(url);
			if (name == null)
				throw new DataObjectsFatalUserException("Not a database URL: '" + url + "'");
			dbDriver = null;
			connection = null;
			string driverName = getDriverFromURL(url);
			// The name is the ADO.NET provider's, which the runtime's generic driver opens.
			if (driverName != null)
				dbDriver = new Telerik.OpenAccess.RT.Adonet2Generic.Impl.DBDriver();
			if (!driverOnly && dbDriver != null)
				connection = dbDriver.connect(new Telerik.OpenAccess.Config.Sql.ConnectionString(url), props, poolType, null);
			return new SqlDriver(name);
		}

		private static readonly object[][] CLR_TYPES =
		{
			new object[] { typeof(bool), JdbcTypes.BIT }, new object[] { typeof(byte), JdbcTypes.TINYINT },
			new object[] { typeof(short), JdbcTypes.SMALLINT }, new object[] { typeof(int), JdbcTypes.INTEGER },
			new object[] { typeof(long), JdbcTypes.BIGINT }, new object[] { typeof(float), JdbcTypes.REAL },
			new object[] { typeof(double), JdbcTypes.DOUBLE }, new object[] { typeof(decimal), JdbcTypes.DECIMAL },
			new object[] { typeof(char), JdbcTypes.CHAR }, new object[] { typeof(string), JdbcTypes.VARCHAR },
			new object[] { typeof(DateTime), JdbcTypes.TIMESTAMP }, new object[] { typeof(byte[]), JdbcTypes.VARBINARY }
		};

		/// <summary>
		/// The ADO and SQL type of each CLR type this dialect stores; value types and their
		/// nullable forms both, only the nullable forms (and reference types) allowing nulls.
		/// </summary>
		public virtual Dictionary<Telerik.OpenAccess.Reflect.Class, RelationalJavaTypeMapping> CreateClrTypeMapping()
		{
			Dictionary<int, RelationalTypeMapping> sql = CreateOpenAccessTypeMapping();
			Dictionary<Telerik.OpenAccess.Reflect.Class, RelationalJavaTypeMapping> m = new Dictionary<Telerik.OpenAccess.Reflect.Class, RelationalJavaTypeMapping>();
			TeldaTor.util.classhelper.ClassHelper helper = TeldaTor.util.classhelper.ClassHelper.get();
			foreach (object[] e in CLR_TYPES)
			{
				Type t = (Type)e[0];
				RelationalTypeMapping s = sql[(int)e[1]];
				m[helper.FromClass(t)] = new RelationalJavaTypeMapping(s.JdbcType, s.SqlType, s.Length, s.Scale, t.IsValueType ? 1 : 2, 0, 2);
				if (t.IsValueType)
					m[helper.FromClass(typeof(Nullable<>).MakeGenericType(t))] = new RelationalJavaTypeMapping(s.JdbcType, s.SqlType, s.Length, s.Scale, 2, 0, 2);
			}
			return m;
		}

		/// <summary>
		/// Writes the CREATE TABLE script of the tables of the first list into the action. Without
		/// a connection nothing is executed.
		/// </summary>
		public virtual void generateDDL(List<RelationalTable> tables, Connection connection, DDLAction action, bool comments)
		{
			generateDDL(new List<RelationalTable>[] { tables, tables }, connection, action, comments);
		}

		public virtual void generateDDL(List<RelationalTable>[] tables, Connection connection, DDLAction action, bool comments)
		{
			foreach (RelationalTable t in tables[0])
			{
				if (comments && !string.IsNullOrEmpty(t.comment))
					action.addStatement("-- " + t.comment.Replace('\n', ' '));
				action.addStatement(createTable(t));
			}
		}
	}
}
