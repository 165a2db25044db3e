using System;
using MySqlConnector;

namespace Tests
{
    /// <summary>The tests' MariaDB: this machine unless MARIADB_SERVER names another; .ci/run makes the user.</summary>
    internal static class MariaDb
    {
        public static readonly string Server = Environment.GetEnvironmentVariable("MARIADB_SERVER") ?? "localhost";

        /// <summary>The user's connection string to the database, or to the server where none is named.</summary>
        public static string ConnectionString(string database = null)
        {
            return "Server=" + Server + ";Database=" + database + ";User=tooling;Password=tooling";
        }

        public static void Run(string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString()))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}
