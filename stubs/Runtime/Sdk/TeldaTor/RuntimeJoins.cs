// The members of the older SDK metadata stand-in that name the data-access runtime's own types
// (Reflect.Class, Field and Constructor, Telerik.OpenAccess.SPI.PropertySet, ConnectionPoolType, Config.Sql.ConnectionString,
// RT.sql.Connection, RT.Adonet2Generic.Impl.DBDriver, Upgrade.TypeConverterName), kept apart so
// that they join the runtime's stand-in in one place; written from the callers. They compile once
// the runtime's stand-in has these types (define RUNTIME_JOINED, or drop the #if, when merged).
#if RUNTIME_JOINED
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TeldaTor.Relational.metadata;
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
			object url;
			if (props != null && props.TryGetValue("Telerik.OpenAccess.RT.option.ConnectionURL", out url))
				info.url = url as string;
			return info;
		}
	}
}

namespace TeldaTor.storagemanager
{
	public interface OpenAccessPersistenceManagerFactory : TeldaTor.PersistenceManagerFactory
	{
	}

	/// <summary>
	/// The engine of a project: its metadata compiled from the properties, until closed.
	/// </summary>
	public class PersistenceManagerFactoryImp : OpenAccessPersistenceManagerFactory
	{
		private StorageManagerFactory smf;

		public PersistenceManagerFactoryImp(Telerik.OpenAccess.SPI.PropertySet props, object loader)
		{
			StorageManagerFactoryBuilder builder = new StorageManagerFactoryBuilder();
			builder.Config = new TeldaTor.common.config.ConfigParser().parse(props);
			object roots;
			if (props.TryGetValue("valvirel.dataObjectsMetaData", out roots) && roots is TeldaTor.metadata.parser.DataObjectsRoot[])
				builder.Config.dataObjectsMetaData = (TeldaTor.metadata.parser.DataObjectsRoot[])roots;
			builder.Loader = loader;
			smf = builder.createStorageManagerFactory();
		}

		public bool isClosed()
		{
			return smf == null;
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
			Type driverType = driverName == null ? null : Type.GetType(driverName);
			if (driverType != null && typeof(Telerik.OpenAccess.RT.Adonet2Generic.Impl.DBDriver).IsAssignableFrom(driverType))
				dbDriver = (Telerik.OpenAccess.RT.Adonet2Generic.Impl.DBDriver)Activator.CreateInstance(driverType);
			if (!driverOnly && dbDriver != null)
				connection = dbDriver.connect(new Telerik.OpenAccess.Config.Sql.ConnectionString(url), props, poolType, null);
			return new SqlDriver(name);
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
#endif
