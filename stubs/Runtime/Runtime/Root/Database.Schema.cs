// Stands in for the data-access runtime's database opened for a model's metadata and its schema
// handler (Telerik.OpenAccess.Database, ISchemaHandler): the database is looked up and created
// through the schema adapter, the DDL script is written from the container's tables and columns
// (for an update, from their difference against the database's current schema, dropping the tables
// of the classes marked for dropping) and run through
// MySqlConnector.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;
using System.Text;
using MySqlConnector;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess
{
    public partial class Database
    {
        private string connectionString;
        private MetadataContainer metadataContainer;

        /// <summary>The database that the ADO.NET connection string (or the name of one in the application's config) names, for the given model metadata.</summary>
        public static Database Get(string connectionString, BackendConfiguration configuration, MetadataContainer metadata)
        {
            ConnectionStringSettings named = ConfigurationManager.ConnectionStrings[connectionString];
            connectionString = named == null ? connectionString : named.ConnectionString;
            DbConnectionStringBuilder url = new DbConnectionStringBuilder();
            url["Backend"] = configuration == null ? null : configuration.Backend;
            url["ConnectionString"] = connectionString ?? string.Empty;
            return new Database(url.ConnectionString) { connectionString = connectionString, metadataContainer = metadata };
        }

        public ISchemaHandler GetSchemaHandler()
        {
            return new SchemaHandler(this, this.connectionString, this.metadataContainer);
        }
    }

    public interface ISchemaHandler
    {
        bool DatabaseExists();

        void CreateDatabase();

        string CreateDDLScript();

        /// <summary>The script that brings the database from <paramref name="current"/> (read from the database when null) to the model.</summary>
        string CreateUpdateDDLScript(MetadataContainer current);

        void ExecuteDDLScript(string script);
    }

    internal class SchemaHandler : ISchemaHandler
    {
        private readonly Database database;
        private readonly MySqlConnectionStringBuilder builder;
        private readonly MetadataContainer metadata;

        public SchemaHandler(Database database, string connectionString, MetadataContainer metadata)
        {
            this.database = database;
            this.builder = new MySqlConnectionStringBuilder(connectionString ?? string.Empty);
            this.metadata = metadata ?? new MetadataContainer();
        }

        public bool DatabaseExists()
        {
            return this.RunAdapter(true).DatabaseExisted;
        }

        public void CreateDatabase()
        {
            this.RunAdapter(false);
        }

        public string CreateDDLScript()
        {
            StringBuilder script = new StringBuilder();
            foreach (MetaTable table in this.TablesToUpdate())
            {
                AppendCreateTable(script, table);
            }
            return script.ToString();
        }

        public string CreateUpdateDDLScript(MetadataContainer current)
        {
            if (current == null)
            {
                SchemaReadParameters parameters = new SchemaReadParameters(new[] { this.builder.Database }) { TablesAndViews = true };
                current = new MySqlSchemaReader(this.builder.ConnectionString).GetSchema(parameters);
            }
            StringBuilder script = new StringBuilder();
            foreach (MetaTable table in this.TablesToUpdate())
            {
                if (this.metadata.PersistentTypes.Any(p => p.IsMarkedForDropping && p.Table != null && p.Table.FullName == table.FullName))
                {
                    script.AppendFormat("DROP TABLE {0};\r\n", Quote(table));
                    continue;
                }
                MetaTable existing = current.Tables.FirstOrDefault(t => string.Equals(t.Name, table.Name, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                {
                    AppendCreateTable(script, table);
                    continue;
                }
                foreach (MetaColumn column in table.Columns)
                {
                    MetaColumn old = existing.Columns.FirstOrDefault(c => string.Equals(c.Name, column.Name, StringComparison.OrdinalIgnoreCase));
                    if (old == null || !string.Equals(ColumnDefinition(old), ColumnDefinition(column), StringComparison.OrdinalIgnoreCase))
                    {
                        script.AppendFormat("ALTER TABLE {0} {1} {2};\r\n", Quote(table), old == null ? "ADD" : "MODIFY", ColumnDefinition(column));
                    }
                }
                foreach (MetaColumn old in existing.Columns.Where(c => !table.Columns.Any(n => string.Equals(n.Name, c.Name, StringComparison.OrdinalIgnoreCase))))
                {
                    script.AppendFormat("ALTER TABLE {0} DROP COLUMN {1};\r\n", Quote(table), Quote(old.Name));
                }
            }
            return script.ToString();
        }

        /// <summary>
        /// This stub always runs the script over a MySqlConnector connection, whatever Backend the
        /// configuration names, while the library runs it against the configured backend, which
        /// need not be MySQL.
        /// </summary>
        public void ExecuteDDLScript(string script)
        {
            using (MySqlConnection connection = this.database.Open())
            using (MySqlCommand command = new MySqlCommand(script, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        private DatabaseCreationProperties RunAdapter(bool checkOnly)
        {
            DatabaseCreationProperties properties = new DatabaseCreationProperties { CheckOnly = checkOnly, DatabaseName = this.builder.Database, Params = this.builder.ConnectionString };
            new SchemaAdapter().CreateDatabase(null, null, null, properties, null);
            return properties;
        }

        /// <summary>The tables whose schema is updated: those of no class, or of a class that updates its schema.</summary>
        private IEnumerable<MetaTable> TablesToUpdate()
        {
            return this.metadata.Tables.Where(t => t.ShouldUpdateSchema)
                .Where(t => this.metadata.PersistentTypes.All(p => p.Table == null || p.Table.FullName != t.FullName || p.ShouldUpdateSchema));
        }

        private static void AppendCreateTable(StringBuilder script, MetaTable table)
        {
            List<string> lines = table.Columns.Select(ColumnDefinition).ToList();
            if (table.Columns.Any(c => c.IsPrimaryKey))
            {
                lines.Add("PRIMARY KEY (" + string.Join(", ", table.Columns.Where(c => c.IsPrimaryKey).Select(c => Quote(c.Name))) + ")");
            }
            script.Append("CREATE TABLE ").Append(Quote(table)).Append(" (\r\n    ").Append(string.Join(",\r\n    ", lines)).Append("\r\n);\r\n");
        }

        private static string ColumnDefinition(MetaColumn column)
        {
            string type = column.SqlType ?? "varchar";
            if (!type.Contains("(") && column.Length > 0)
            {
                type += "(" + column.Length + (column.Scale > 0 ? "," + column.Scale : string.Empty) + ")";
            }
            return Quote(column.Name) + " " + type + (column.IsNullable == false ? " NOT NULL" : " NULL");
        }

        internal static string Quote(MetaTable table)
        {
            return string.IsNullOrEmpty(table.SchemaName) ? Quote(table.Name) : Quote(table.SchemaName) + "." + Quote(table.Name);
        }

        /// <summary>
        /// In this stub every name is quoted with MySQL backticks, so the DDL it writes is always
        /// MySQL syntax, while the library writes DDL in the dialect of the configured backend,
        /// such as SQL Server or Oracle.
        /// </summary>
        internal static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }
}
