// The members of the older SDK metadata stand-in that name the data-access runtime's own types
// (Telerik.OpenAccess.SPI.PropertySet, ConnectionPoolType, Config.Sql.ConnectionString,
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
