// Stands in for the data-access runtime, namespace Telerik.OpenAccess.RT.Adonet2Generic.Impl: the
// generic ADO.NET driver, here opening connections through MySqlConnector.
using System;
using MySqlConnector;
using Telerik.OpenAccess.Config.Sql;
using Telerik.OpenAccess.RT.sql;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess.RT.Adonet2Generic.Impl
{
    public class DBDriver
    {
        /// <summary>
        /// Opens a connection to the database the connection string names; "user" and "password"
        /// of the properties override those of the text. A URL "valvirel:&lt;kind&gt;:&lt;text&gt;" gives its text.
        /// </summary>
        public virtual Connection connect(ConnectionString connectionString, PropertySet props, ConnectionPoolType poolType, object context)
        {
            string text = connectionString.Text ?? string.Empty;
            if (TeldaTor.common.Utils.isValvirelURL(text))
            {
                text = text.Substring(text.IndexOf(':', TeldaTor.common.Utils.URL_PREFIX.Length) + 1);
            }
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(text);
            if (props != null && props.ContainsKey("user"))
            {
                builder.UserID = props["user"] as string;
            }
            if (props != null && props.ContainsKey("password"))
            {
                builder.Password = props["password"] as string;
            }
            MySqlConnection connection = new MySqlConnection(builder.ConnectionString);
            connection.Open();
            return new Connection(connection);
        }
    }
}
