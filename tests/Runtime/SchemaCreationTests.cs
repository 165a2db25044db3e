using System;
using System.Collections.Generic;
using System.IO;
using MySqlConnector;
using Telerik.OpenAccess;
using Telerik.OpenAccess.SPI;
using Xunit;

namespace Tests.Runtime
{
    public class SchemaCreationTests
    {
        [Fact]
        public void CreateSchemaMakesTheTableOfAPersistentClass()
        {
            // The server is this machine unless MARIADB_SERVER names another; .ci/run makes the user.
            string server = Environment.GetEnvironmentVariable("MARIADB_SERVER") ?? "localhost";
            string database = "rt_test";
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".config");
            File.WriteAllText(config, "<configuration><openaccess><connections><connection id=\"rt\"><databasename>" + database + "</databasename><servername>" + server
                + "</servername><user>tooling</user><password>tooling</password><backendconfigurationname>mysqlConfiguration</backendconfigurationname></connection></connections>"
                + "<backendconfigurations><backendconfiguration id=\"mysqlConfiguration\" backend=\"mysql\" /></backendconfigurations></openaccess></configuration>");
            string admin = new MySqlConnectionStringBuilder { Server = server, UserID = "tooling", Password = "tooling" }.ConnectionString;
            using (MySqlConnection connection = new MySqlConnection(admin))
            {
                connection.Open();
                new MySqlCommand("DROP DATABASE IF EXISTS " + database, connection).ExecuteNonQuery();
            }
            ISchemaAdapter adapter = Backends.GetGenieBackend().GetSchemaAdapter();
            SchemaProperties properties = new SchemaProperties { Config = config, ConnectionId = "rt", Direct = true };
            adapter.CreateDatabase(null, null, properties, new DatabaseCreationProperties { DatabaseName = database, Server = server, User = "tooling", Pass = "tooling" }, null);

            adapter.Create(typeof(Customer).Assembly, new List<string>(), properties, new SchemaCreateProperties(), null);

            List<string> columns = new List<string>();
            using (MySqlConnection connection = new MySqlConnection(admin))
            {
                connection.Open();
                MySqlCommand command = new MySqlCommand("SELECT TABLE_NAME, COLUMN_NAME, COLUMN_KEY FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @database ORDER BY TABLE_NAME, ORDINAL_POSITION", connection);
                command.Parameters.AddWithValue("@database", database);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add(reader.GetString(0) + "." + reader.GetString(1) + " " + reader.GetString(2));
                    }
                }
            }
            Assert.Equal(new[] { "Customer.Id PRI", "Customer.Name " }, columns);
        }

        [Persistent(IdentityField = "id")]
        public class Customer
        {
            public int Id { get; set; }

            public string Name { get; set; }
        }
    }
}
