// Stands in for the data-access runtime's backend registry and schema adapter
// (Telerik.OpenAccess.SPI): the backends with a provider here, and the creation of a database and
// of a project's schema (the tables of its persistent classes), run through MySqlConnector.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using MySqlConnector;
using Telerik.OpenAccess.Config;
using Telerik.OpenAccess.Config.Connection;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.SPI
{
    public static class Backends
    {
        public static bool HasBackend(Telerik.OpenAccess.Config.ConfigDefs.BackendType type)
        {
            return type == Telerik.OpenAccess.Config.ConfigDefs.BackendType.SQL;
        }

        public static GenieBackend GetGenieBackend()
        {
            return new GenieBackend();
        }
    }

    public class GenieBackend
    {
        public ISchemaAdapter GetSchemaAdapter()
        {
            return new SchemaAdapter();
        }
    }

    public interface ISchemaAdapter
    {
        Dictionary<string, object> Create(Assembly assembly, List<string> referencedAssemblies, SchemaProperties properties, SchemaCreateProperties createProperties, object context);

        Dictionary<string, object> Update(Assembly assembly, List<string> referencedAssemblies, SchemaProperties properties, SchemaUpdateProperties updateProperties, object context);

        Dictionary<string, object> CreateDatabase(Assembly assembly, List<string> referencedAssemblies, SchemaProperties properties, DatabaseCreationProperties creationProperties, object context);
    }

    [Serializable]
    public class SchemaProperties
    {
        public string Url { get; set; }

        public string Config { get; set; }

        public string ConnectionId { get; set; }

        public string OutputDir { get; set; }

        public bool Direct { get; set; }
    }

    [Serializable]
    public class SchemaCreateProperties
    {
    }

    [Serializable]
    public class SchemaUpdateProperties
    {
    }

    [Serializable]
    public class DatabaseCreationProperties
    {
        public bool CheckOnly { get; set; }

        public bool DatabaseExisted { get; set; }

        public string DatabaseName { get; set; }

        public string Server { get; set; }

        public string Backend { get; set; }

        public string Driver { get; set; }

        public string Params { get; set; }

        public bool IntegratedSecurity { get; set; }

        public string User { get; set; }

        public string Pass { get; set; }
    }

    /// <summary>
    /// The schema of a project follows the persistent classes of its assembly: their tables are
    /// their default mapping under the names and sizes that the config's mapping gives. These
    /// tables are created, or the database migrated to them, on the connection that the project's
    /// config names. A database is looked up on the server and created when it is missing.
    /// </summary>
    internal class SchemaAdapter : ISchemaAdapter
    {
        public Dictionary<string, object> Create(Assembly assembly, List<string> referencedAssemblies, SchemaProperties properties, SchemaCreateProperties createProperties, object context)
        {
            ISchemaHandler handler = GetSchemaHandler(assembly, properties);
            handler.ExecuteDDLScript(handler.CreateDDLScript());
            return new Dictionary<string, object> { { "WARNINGS", new ArrayList() } };
        }

        public Dictionary<string, object> Update(Assembly assembly, List<string> referencedAssemblies, SchemaProperties properties, SchemaUpdateProperties updateProperties, object context)
        {
            ISchemaHandler handler = GetSchemaHandler(assembly, properties);
            string script = handler.CreateUpdateDDLScript(null);
            if (script.Length > 0)
            {
                handler.ExecuteDDLScript(script);
            }
            return new Dictionary<string, object> { { "WARNINGS", new ArrayList() } };
        }

        /// <summary>The schema handler of the connection that the config names, for the tables of the assembly's persistent classes as its mapping names them.</summary>
        private static ISchemaHandler GetSchemaHandler(Assembly assembly, SchemaProperties properties)
        {
            ConfigManager manager = new ConfigManager(properties.Config, false, assembly, null, properties.ConnectionId);
            ConnectionData data = manager.GetConnectionData(null, null, false);
            MySqlConnectionStringBuilder builder = data.ConnectionString
                ? new MySqlConnectionStringBuilder(data.ConnectionParams)
                : new MySqlConnectionStringBuilder { Server = data.ServerName, Database = data.DatabaseName, UserID = data.User, Password = data.Password };
            MetadataContainer model = Database.GetSchema(assembly, manager.GetMappingNodesFromBackendConfiguration(manager.GetBackendConfigurationNode(), true));
            return Database.Get(builder.ConnectionString, null, model).GetSchemaHandler();
        }

        public Dictionary<string, object> CreateDatabase(Assembly assembly, List<string> referencedAssemblies, SchemaProperties properties, DatabaseCreationProperties creationProperties, object context)
        {
            MySqlConnectionStringBuilder builder = string.IsNullOrEmpty(creationProperties.Params)
                ? new MySqlConnectionStringBuilder { Server = creationProperties.Server, UserID = creationProperties.User, Password = creationProperties.Pass }
                : new MySqlConnectionStringBuilder(creationProperties.Params);
            // A connection string names the database itself.
            string database = string.IsNullOrEmpty(creationProperties.DatabaseName) ? builder.Database : creationProperties.DatabaseName;
            builder.Database = "";
            using (MySqlConnection connection = new MySqlConnection(builder.ConnectionString))
            {
                connection.Open();
                MySqlCommand command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name", connection);
                command.Parameters.AddWithValue("@name", database);
                creationProperties.DatabaseExisted = Convert.ToInt32(command.ExecuteScalar()) > 0;
                if (creationProperties.DatabaseExisted && !creationProperties.CheckOnly)
                {
                    throw new ApplicationException("DatabaseExisted");
                }
                if (!creationProperties.CheckOnly)
                {
                    new MySqlCommand("CREATE DATABASE `" + database.Replace("`", "``") + "`", connection).ExecuteNonQuery();
                }
            }
            return new Dictionary<string, object> { { "WARNINGS", new ArrayList() } };
        }
    }
}
