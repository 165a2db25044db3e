// Stands in for the older core's metadata compiler and storage manager factories
// (TeldaTor.storagemanager: StorageManagerFactory, StorageManagerFactoryBuilder;
// TeldaTor.Relational.sql: RelationalStorageManagerFactory; TeldaTor.common.config: ConfigInfo;
// TeldaTor.logging: LogEventStore, LogDownloader): the metadata files of a project compiled into
// classes, fields and tables; written from the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using TeldaTor.metadata;
using TeldaTor.metadata.parser;
using TeldaTor.Relational.metadata;
using TeldaTor.Relational.sql;

namespace TeldaTor.common.config
{
	/// <summary>
	/// The settings a storage manager factory is built from.
	/// </summary>
	public class ConfigInfo
	{
		public string url;
		public DataObjectsRoot[] dataObjectsMetaData = new DataObjectsRoot[0];
	}
}

namespace TeldaTor.logging
{
	/// <summary>
	/// Keeps the events of a run; LogEvents names the events kept ("none", "errors", "all", ...).
	/// </summary>
	public class LogEventStore
	{
		public string LogEvents { get; set; }
	}

	/// <summary>
	/// The default component that downloads logged events from a running server.
	/// </summary>
	public class LogDownloader
	{
	}
}

namespace TeldaTor.storagemanager
{
	/// <summary>
	/// A project's running engine.
	/// </summary>
	public interface OpenAccessPersistenceManagerFactory : TeldaTor.PersistenceManagerFactory
	{
	}

	public class StorageManagerFactory
	{
		protected ModelMetaData modelMetaData;

		public virtual ModelMetaData getModelMetaData()
		{
			return modelMetaData;
		}

		/// <summary>
		/// The factory this one wraps, or null for the innermost.
		/// </summary>
		public virtual StorageManagerFactory getInnerStorageManagerFactory()
		{
			return null;
		}

		public virtual void destroy()
		{
			modelMetaData = null;
		}
	}

	/// <summary>
	/// Compiles the metadata files of the configuration: each class element of a namespace element
	/// gives a class with its fields and a relational mapping to its table; a table's comment names
	/// its class and a column's comment its field.
	/// </summary>
	public class StorageManagerFactoryBuilder
	{
		public TeldaTor.common.config.ConfigInfo Config { get; set; }
		public TeldaTor.logging.LogEventStore LogEventStore { get; set; }
		public object Loader { get; set; }
		public bool OnlyMetaData { get; set; }
		public bool IgnoreConFactoryProperties { get; set; }
		public bool ContinueAfterMetaDataError { get; set; }

		public virtual StorageManagerFactory createStorageManagerFactory()
		{
			SqlDriver driver = new SqlDriver(SqlDriver.getNameFromURL(Config.url) ?? "mssql");
			ModelMetaData model = new ModelMetaData();
			List<ClassMetaData> classes = new List<ClassMetaData>();
			Dictionary<FieldMetaData, string> fieldTypes = new Dictionary<FieldMetaData, string>();
			foreach (DataObjectsRoot root in Config.dataObjectsMetaData)
			{
				if (root == null || root.document == null || root.document.DocumentElement == null)
					continue;
				foreach (object ns in Children(root.document.DocumentElement, "namespace"))
				{
					string nsName = Attribute(ns, MDStatics.DOM_NAME);
					foreach (object cls in Children(ns, MDStatics.DOM_CLASS))
					{
						string name = Attribute(cls, MDStatics.DOM_NAME);
						if (string.IsNullOrEmpty(name))
						{
							model.addError(new ExceptionWrapper(new DataObjectsFatalUserException("A class in namespace '" + nsName + "' of " + root.sourceName + " has no name")), false);
							if (!ContinueAfterMetaDataError)
								break;
							continue;
						}
						classes.Add(CompileClass(cls, string.IsNullOrEmpty(nsName) ? name : nsName + "." + name, driver, fieldTypes));
					}
				}
			}
			model.classes = classes.ToArray();
			foreach (KeyValuePair<FieldMetaData, string> f in fieldTypes)
				f.Key.typeMetaData = model.getClassMetaData(f.Value);
			return new RelationalStorageManagerFactory(model, driver) { url = Config.url };
		}

		private ClassMetaData CompileClass(object cls, string qname, SqlDriver driver, Dictionary<FieldMetaData, string> fieldTypes)
		{
			ClassMetaData cmd = new ClassMetaData(qname);
			RelationalClass rc = new RelationalClass(driver);
			string tableName = ExtensionValue(cls, MDStatics.JDBC_TABLE_NAME_EXT) ?? cmd.shortName;
			rc.table = new RelationalTable(tableName, driver);
			rc.table.comment = qname;
			rc.allTables = new RelationalTable[] { rc.table };
			rc.doNotCreateTable = MDStatics.DOM_TRUE.Equals(ExtensionValue(cls, MDStatics.JDBC_CREATE_TABLE_EXT));
			cmd.storeClass = rc;
			Dictionary<string, object> named = new Dictionary<string, object>();
			foreach (object f in Children(cls, MDStatics.DOM_FIELD))
				named[Attribute(f, MDStatics.DOM_NAME)] = f;
			// The fields are the class's declared fields but the static ones, read through the class
			// helper of the current mode (at design time, the IDE's code model, whose wrappers answer
			// as the runtime's Class and Field); a field element of the metadata may make one not
			// persistent or part of the primary key.
			List<FieldMetaData> fields = new List<FieldMetaData>();
			foreach (Telerik.OpenAccess.Reflect.Field f in TeldaTor.util.classhelper.ClassHelper.get().classForName(qname, false, Loader).getDeclaredFields())
			{
				object e;
				named.TryGetValue(f.getName(), out e);
				if (!Telerik.OpenAccess.Reflect.Modifier.isStatic(f.getModifiers()))
				{
					FieldMetaData fmd = CompileField(cmd, rc, f.getName(), e == null || !MDStatics.DOM_NONE.Equals(Attribute(e, MDStatics.DOM_PERSMOD)), e != null && MDStatics.DOM_TRUE.Equals(Attribute(e, MDStatics.DOM_PK)));
					fields.Add(fmd);
					fieldTypes[fmd] = f.getType().getName();
				}
			}
			cmd.fields = fields.ToArray();
			List<RelationalColumn> pk = new List<RelationalColumn>();
			foreach (RelationalColumn c in rc.table.cols)
				if (c.pk)
					pk.Add(c);
			rc.table.pk = pk.ToArray();
			List<string> dfg = new List<string>();
			foreach (FieldMetaData f in cmd.fields)
				dfg.Add(f.name);
			cmd.fGroups[FetchGroup.DFG_NAME] = new FetchGroup(cmd, FetchGroup.DFG_NAME, dfg.ToArray(), false);
			return cmd;
		}

		private static FieldMetaData CompileField(ClassMetaData cmd, RelationalClass rc, string name, bool persistent, bool pk)
		{
			FieldMetaData fmd = new FieldMetaData(cmd, name);
			if (persistent)
			{
				RelationalSimpleField rf = new RelationalSimpleField();
				rf.fmd = fmd;
				rf.col = new RelationalColumn(fmd.name);
				rf.col.comment = fmd.name;
				rf.col.pk = pk;
				rf.mainTableCols = new RelationalColumn[] { rf.col };
				rc.table.AddColumn(rf.col);
				fmd.storeField = rf;
			}
			return fmd;
		}

		private static string ExtensionValue(object element, int key)
		{
			string keyString = DataObjectsExtension.toKeyString(key);
			foreach (object ext in Children(element, MDStatics.DOM_EXTENSION))
				if (keyString.Equals(Attribute(ext, MDStatics.DOM_KEY)) && MetaDataParser.isOurVendorName(Attribute(ext, MDStatics.DOM_VENDORNAME)))
					return Attribute(ext, MDStatics.DOM_VALUE);
			return null;
		}

		// The metadata files arrive as the XML the parser read (DataObjectsRoot.document).

		private static IEnumerable Children(object element, string name)
		{
			List<System.Xml.XmlElement> children = new List<System.Xml.XmlElement>();
			foreach (System.Xml.XmlNode child in ((System.Xml.XmlElement)element).ChildNodes)
				if (child is System.Xml.XmlElement && child.LocalName == name)
					children.Add((System.Xml.XmlElement)child);
			return children;
		}

		private static string Attribute(object element, string name)
		{
			System.Xml.XmlElement e = (System.Xml.XmlElement)element;
			return e.HasAttribute(name) ? e.GetAttribute(name) : null;
		}
	}
}

namespace TeldaTor.Relational.sql
{
	/// <summary>
	/// The storage manager factory of a relational store: its compiled metadata, its SQL dialect and
	/// the tables of its classes.
	/// </summary>
	public class RelationalStorageManagerFactory : TeldaTor.storagemanager.StorageManagerFactory
	{
		/// <summary>
		/// The schema the classes map to.
		/// </summary>
		public class JdbcMetaData
		{
			private readonly List<RelationalTable> tables;

			public JdbcMetaData(List<RelationalTable> tables)
			{
				this.tables = tables;
			}

			public virtual List<RelationalTable> getTables()
			{
				return getTables(true);
			}

			/// <summary>
			/// The tables, sorted by name; without includeDoNotCreate the tables marked not to be
			/// created are left out.
			/// </summary>
			public virtual List<RelationalTable> getTables(bool includeDoNotCreate)
			{
				List<RelationalTable> l = new List<RelationalTable>();
				foreach (RelationalTable t in tables)
					if (includeDoNotCreate || !doNotCreate.Contains(t))
						l.Add(t);
				l.Sort();
				return l;
			}

			internal readonly List<RelationalTable> doNotCreate = new List<RelationalTable>();
		}

		private readonly SqlDriver sqlDriver;
		private readonly JdbcMetaData jdbcMetaData;

		public RelationalStorageManagerFactory(ModelMetaData model, SqlDriver sqlDriver)
		{
			this.modelMetaData = model;
			this.sqlDriver = sqlDriver;
			List<RelationalTable> tables = new List<RelationalTable>();
			jdbcMetaData = new JdbcMetaData(tables);
			foreach (ClassMetaData c in model.classes)
			{
				RelationalClass rc = c.storeClass as RelationalClass;
				if (rc == null || rc.table == null || tables.Contains(rc.table))
					continue;
				tables.Add(rc.table);
				if (rc.doNotCreateTable)
					jdbcMetaData.doNotCreate.Add(rc.table);
			}
		}

		public virtual SqlDriver getSqlDriver()
		{
			return sqlDriver;
		}

		public virtual JdbcMetaData getJdbcMetaData()
		{
			return jdbcMetaData;
		}

		internal string url;

		/// <summary>
		/// The source of connections to the configured URL's database, once createPool has run.
		/// </summary>
		public Telerik.OpenAccess.RT.sql.RelationalConnectionSource ConnectionSource { get; private set; }

		public virtual void createPool()
		{
			if (ConnectionSource == null)
				ConnectionSource = new Telerik.OpenAccess.RT.sql.RelationalConnectionSource(() => new Telerik.OpenAccess.RT.Adonet2Generic.Impl.DBDriver().connect(new Telerik.OpenAccess.Config.Sql.ConnectionString(url), new Telerik.OpenAccess.SPI.PropertySet(), default(Telerik.OpenAccess.ConnectionPoolType), null));
		}
	}
}
