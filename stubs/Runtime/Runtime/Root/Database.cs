// Stands in for the data-access runtime's database handle, object scope and queries
// (Telerik.OpenAccess.Database, IObjectScope, IQuery, IQueryResult): a connection string of the
// runtime's form ("Backend=...;Server=...;Database=...;USER=...;PASSWORD=..." or
// "Backend=...;ConnectionString=...") is opened through MySqlConnector and SQL queries run there.
// OQL is compiled by the runtime's query engine, which the stand-in has not; such a query fails.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using MySqlConnector;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess
{
    public partial class Database : IDisposable
    {
        private Assembly assembly;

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
            string url = data.ConnectionString
                ? "Backend=" + data.Backend + ";ConnectionString=" + data.ConnectionParams
                : "Backend=" + data.Backend + ";Server=" + data.ServerName + ";Database=" + data.DatabaseName + ";USER=" + data.User + ";PASSWORD=" + data.Password;
            return new Database(url) { assembly = assembly };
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

        /// <summary>The persistent types of the assembly the database was opened for.</summary>
        internal IEnumerable<Type> PersistentTypes
        {
            get { return this.assembly == null ? new Type[0] : this.assembly.GetTypes().Where(t => t.IsDefined(typeof(PersistentAttribute), false)); }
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

        public IQuery GetOqlQuery(string oql)
        {
            throw new NotSupportedException("No OQL query compiler is present.");
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A SQL statement run as written; each row comes back as an array of its values.</summary>
    internal class SqlQuery : IQuery
    {
        private readonly Database database;

        public SqlQuery(Database database, string sql)
        {
            this.database = database;
            this.BackendQuery = sql;
        }

        public string BackendQuery { get; private set; }

        public Type RootType
        {
            get { return typeof(object[]); }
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
                            rows.Add(row);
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
