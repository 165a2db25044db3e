// Stands in for the data-access runtime's database handle, object scope and queries
// (Telerik.OpenAccess.Database, IObjectScope, IQuery, IQueryResult): a connection string of the
// runtime's form ("Backend=...;Server=...;Database=...;USER=...;PASSWORD=..." or
// "Backend=...;ConnectionString=...") is opened through MySqlConnector and SQL queries run there.
// OQL is compiled by the runtime's query engine, which the stand-in has not: only "SELECT * FROM
// <Class>Extent" is answered, from the class's table; any other query fails.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using MySqlConnector;
using Telerik.OpenAccess.Config;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    public partial class Database : IDisposable
    {
        private Assembly assembly;
        private XmlElement[] mappings = new XmlElement[0];

        private Database(string connectionUrl)
        {
            this.ConnectionURL = connectionUrl;
            this.Properties = new DatabaseProperties();
        }

        public string ConnectionURL { get; private set; }

        public DatabaseProperties Properties { get; private set; }

        public static Database Get(string connectionUrl)
        {
            return new Database(connectionUrl);
        }

        /// <summary>
        /// The connection named connectionId in the "openaccess" section that the assembly carries
        /// (embedded, or in the config file beside it).
        /// </summary>
        public static Database Get(string connectionId, XmlElement references, Assembly assembly)
        {
            string location = null;
            XmlElement root = Config.References.ReferenceData.GetConfigRoot(assembly, ref location);
            if (root == null && File.Exists(assembly.Location + ".config"))
            {
                XmlDocument document = new XmlDocument();
                document.Load(assembly.Location + ".config");
                root = document.DocumentElement.LocalName == "openaccess" ? document.DocumentElement : document.DocumentElement["openaccess"];
            }
            // The section is read in its own namespace, if it has one (the enable project wizard writes one).
            XmlElement connections = root == null ? null : root["connections", root.NamespaceURI];
            XmlElement element = connections == null ? null : connections.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "connection" && e.GetAttribute("id") == connectionId);
            if (element == null)
            {
                throw new OpenAccessException("No connection '" + connectionId + "' is configured for " + assembly.GetName().Name + ".", null);
            }
            ConnectionData data = ConnectionData.FromElement(element);
            // A connection that names no backend has its backend configuration's.
            XmlElement configuration = root.GetElementsByTagName("backendconfiguration", root.NamespaceURI).OfType<XmlElement>().FirstOrDefault(e => e.GetAttribute("id") == data.BackendConfigurationName);
            data.Backend = data.Backend ?? (configuration == null ? null : configuration.GetAttribute("backend"));
            string url = data.ConnectionString
                ? "Backend=" + data.Backend + ";ConnectionString=" + data.ConnectionParams
                : "Backend=" + data.Backend + ";Server=" + data.ServerName + ";Database=" + data.DatabaseName + ";USER=" + data.User + ";PASSWORD=" + data.Password;
            XmlElement[] mappings = new ConfigManager(root).GetMappingNodesFromBackendConfiguration(configuration, true);
            return new Database(url) { assembly = assembly, mappings = mappings };
        }

        public IObjectScope GetObjectScope()
        {
            return new ObjectScope(this);
        }

        public void Dispose()
        {
        }

        internal MySqlConnection Open()
        {
            DbConnectionStringBuilder url = new DbConnectionStringBuilder { ConnectionString = this.ConnectionURL };
            object value;
            MySqlConnectionStringBuilder builder = url.TryGetValue("ConnectionString", out value)
                ? new MySqlConnectionStringBuilder((string)value)
                : new MySqlConnectionStringBuilder();
            foreach (string key in new[] { "Server", "Database", "USER", "PASSWORD" })
            {
                if (url.TryGetValue(key, out value) && !string.IsNullOrEmpty((string)value))
                {
                    builder[key] = value;
                }
            }
            builder.ConnectionTimeout = (uint)this.Properties.ConnectionTimeout;
            MySqlConnection connection = new MySqlConnection(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch (MySqlException e)
            {
                connection.Dispose();
                if (e.ErrorCode == MySqlErrorCode.UnknownDatabase)
                {
                    throw new DatabaseNotFoundException(e.Message, e);
                }
                throw new DataStoreException(e.Message, e, new BackendError(e.Number, e.Message));
            }
            return connection;
        }

        /// <summary>The persistent types of the assembly the database was opened for, else of the model it was opened with.</summary>
        internal IEnumerable<Type> PersistentTypes
        {
            get
            {
                if (this.assembly != null)
                {
                    return this.assembly.GetTypes().Where(t => t.IsDefined(typeof(PersistentAttribute), false));
                }
                return this.metadataContainer == null ? new Type[0] : this.metadataContainer.PersistentTypes.Select(p => RT.TypeResolver.ResolveTypeName(p.FullName, false)).Where(t => t != null);
            }
        }

        /// <summary>The tables of the model the database was opened with (mapped by default where it names none), else of the assembly's classes.</summary>
        internal MetadataContainer Mapping
        {
            get
            {
                if (this.metadataContainer == null)
                {
                    return this.Schema;
                }
                // A table the model names is read as it is, though the designer marks it for its own default mapping.
                MetadataContainer model = MetadataWorker.CloneMetadataContainer(this.metadataContainer);
                foreach (Metadata.Relational.MetaTable table in model.Tables)
                {
                    table.UseDefaultMapping = false;
                }
                return new SPI.DefaultSchemaMapper(Backend.MySql).GetDefaultMappedSchema(model, null).DefaultRelationalModel;
            }
        }
    }

    public class DatabaseProperties
    {
        public DatabaseProperties()
        {
            this.ConnectionTimeout = 15;
        }

        public int ConnectionTimeout { get; set; }
    }

    public partial interface IObjectScope : IDisposable
    {
        PersistentMetaData PersistentMetaData { get; }

        IQuery GetSqlQuery(string sql, string parameters, string resultType);

        IQuery GetOqlQuery(string oql);
    }

    public interface IQuery
    {
        string BackendQuery { get; }

        Type RootType { get; }

        IQueryResult Execute();
    }

    public interface IQueryResult : IList
    {
        new IMovableEnumerator GetEnumerator();
    }

    public interface IMovableEnumerator : IEnumerator, IDisposable
    {
    }

    /// <summary>Several errors of one query, each with its own message.</summary>
    public class QueryExceptionHelper : Exception
    {
        public Exception[] exceptions;
    }

    /// <summary>The persistent types that a scope knows, by name.</summary>
    public class PersistentMetaData
    {
        private readonly Dictionary<string, Type> types;

        internal PersistentMetaData(IEnumerable<Type> types)
        {
            this.types = types.ToDictionary(t => t.FullName);
        }

        public string[] GetPersistentTypeNames()
        {
            return this.types.Keys.ToArray();
        }

        public IPersistentTypeDescriptor GetPersistentTypeDescriptor(string name)
        {
            Type type;
            return this.types.TryGetValue(name, out type) ? new TypeDescriptorOfType(type, this) : null;
        }

        private class TypeDescriptorOfType : IPersistentTypeDescriptor
        {
            private readonly Type type;
            private readonly PersistentMetaData owner;

            public TypeDescriptorOfType(Type type, PersistentMetaData owner)
            {
                this.type = type;
                this.owner = owner;
            }

            public IPersistentTypeDescriptor BaseType
            {
                get { return this.type.BaseType == null ? null : this.owner.GetPersistentTypeDescriptor(this.type.BaseType.FullName); }
            }

            public string GetComponentName()
            {
                return this.type.Name;
            }

            public PropertyDescriptorCollection GetProperties()
            {
                return TypeDescriptor.GetProperties(this.type);
            }
        }
    }

    internal class ObjectScope : IObjectScope
    {
        private readonly Database database;

        public ObjectScope(Database database)
        {
            this.database = database;
            this.PersistentMetaData = new PersistentMetaData(database.PersistentTypes);
        }

        public Database Database
        {
            get { return this.database; }
        }

        public PersistentMetaData PersistentMetaData { get; private set; }

        public IQuery GetSqlQuery(string sql, string parameters, string resultType)
        {
            return new SqlQuery(this.database, sql);
        }

        /// <summary>
        /// Only the simplest OQL form, "SELECT * FROM &lt;Class&gt;Extent" with or without an alias:
        /// the class's objects, read from its table as the schema names it; any other form
        /// fails, as the stand-in has no OQL compiler.
        /// </summary>
        public IQuery GetOqlQuery(string oql)
        {
            Match match = Regex.Match(oql ?? string.Empty, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)Extent(\s+(AS\s+)?\w+)?\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new OpenAccessException("Only 'SELECT * FROM <Class>Extent [AS alias]' is understood: no OQL query compiler is present for '" + oql + "'.");
            }
            Type type = this.database.PersistentTypes.FirstOrDefault(t => t.Name == match.Groups[1].Value);
            if (type == null)
            {
                throw new OpenAccessException("No persistent class '" + match.Groups[1].Value + "' for the extent '" + match.Groups[1].Value + "Extent'.");
            }
            MetaPersistentType metaType = this.database.Mapping.PersistentTypes.First(p => p.Name == type.Name && p.Namespace == (type.Namespace ?? string.Empty));
            // Into the field a member names, else (a class the model generated) into its property.
            return SqlQuery.Extent(this.database, metaType, type, m => type.GetField(m.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null ? m.Name : m.PropertyName);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A SQL statement run as written; each row comes back as an array of its values, or for a
    /// root type as an object of it whose members, named in the order of the columns, hold them.
    /// </summary>
    internal class SqlQuery : IQuery
    {
        private readonly Database database;
        private readonly Type rootType;
        private readonly string[] members;

        public SqlQuery(Database database, string sql)
        {
            this.database = database;
            this.BackendQuery = sql;
        }

        public SqlQuery(Database database, string sql, Type rootType, string[] members)
            : this(database, sql)
        {
            this.rootType = rootType;
            this.members = members;
        }

        /// <summary>
        /// The objects of a persistent type: the columns of its table, as its metadata names them,
        /// into the members that memberName names.
        /// </summary>
        internal static SqlQuery Extent(Database database, MetaPersistentType metaType, Type type, Func<MetaPrimitiveMember, string> memberName)
        {
            List<MetaPrimitiveMember> members = MetadataWorker.GetPrimitiveMembers(metaType).Where(m => m.Column != null).ToList();
            string sql = "SELECT " + string.Join(", ", members.Select(m => SchemaHandler.Quote(m.Column.Name))) + " FROM " + SchemaHandler.Quote(metaType.Table);
            return new SqlQuery(database, sql, type, members.Select(memberName).ToArray());
        }

        public string BackendQuery { get; private set; }

        public Type RootType
        {
            get { return this.rootType ?? typeof(object[]); }
        }

        public IQueryResult Execute()
        {
            QueryResult rows = new QueryResult();
            using (MySqlConnection connection = this.database.Open())
            using (MySqlCommand command = new MySqlCommand(this.BackendQuery, connection))
            {
                try
                {
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(this.rootType == null ? row : this.ToObject(row));
                        }
                    }
                }
                catch (MySqlException e)
                {
                    throw new DataStoreException(e.Message, e, new BackendError(e.Number, e.Message));
                }
            }
            return rows;
        }

        private object ToObject(object[] row)
        {
            object item = Activator.CreateInstance(this.rootType, true);
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            for (int i = 0; i < this.members.Length; i++)
            {
                PropertyInfo property = this.rootType.GetProperty(this.members[i], flags);
                FieldInfo field = property == null ? this.rootType.GetField(this.members[i], flags) : null;
                Type memberType = property != null ? property.PropertyType : field != null ? field.FieldType : null;
                if (memberType == null)
                {
                    continue;
                }
                object value = row[i] is DBNull ? null : row[i];
                if (value != null && this.database.PersistentTypes.Contains(memberType))
                {
                    // A reference: the referenced object, its identity field holding the key read.
                    object referenced = Activator.CreateInstance(memberType, true);
                    FieldInfo key = Database.IdentityKey(memberType);
                    if (key != null)
                    {
                        key.SetValue(referenced, Convert.ChangeType(value, key.FieldType));
                    }
                    value = referenced;
                }
                else if (value != null && !memberType.IsInstanceOfType(value))
                {
                    value = Convert.ChangeType(value, Nullable.GetUnderlyingType(memberType) ?? memberType);
                }
                if (property != null)
                {
                    property.SetValue(item, value, null);
                }
                else
                {
                    field.SetValue(item, value);
                }
            }
            return item;
        }
    }

    internal class QueryResult : ArrayList, IQueryResult
    {
        public new IMovableEnumerator GetEnumerator()
        {
            return new Enumerator(base.GetEnumerator());
        }

        private class Enumerator : IMovableEnumerator
        {
            private readonly IEnumerator inner;

            public Enumerator(IEnumerator inner)
            {
                this.inner = inner;
            }

            public object Current
            {
                get { return this.inner.Current; }
            }

            public bool MoveNext()
            {
                return this.inner.MoveNext();
            }

            public void Reset()
            {
                this.inner.Reset();
            }

            public void Dispose()
            {
            }
        }
    }
}
