/*
 * Builds an ADO.NET style connection string for one backend from a server, database, user,
 * password, integrated-security flag and extra parameters. The base class chooses between two
 * template forms by the flag, and each subclass overrides the two CreateConnectionString overloads
 * to use its own key names, argument order and set of arguments. The extra parameters always come
 * last, after a semicolon. Because String.Format writes a null argument as nothing, a null user
 * gives a key with an empty value, such as "User Id=;".
 */
using System;
using System.Linq;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    class AdoConnectionStringProvider
    {
        const string csIntegratedSecurity = "Data Source={0};Initial Catalog={1};Integrated Security=True;{2}";
        const string csStandardSecurity = "Data Source={0};Initial Catalog={1};User Id={2};Password={3};{4}";

        /// <summary>
        /// Compared against the lower-cased flag. Any other value, such as "false" or "1", and a
        /// null flag, select the user and password form.
        /// </summary>
        private string[] trueFlags = new string[] { "true", "yes", "sspi" };

        /// <summary>
        /// For example, ("srv", "db", "u", "p", "Yes", "Pooling=false") lowers "Yes" to "yes",
        /// matches, and gives "Data Source=srv;Initial Catalog=db;Integrated
        /// Security=True;Pooling=false". With "No" instead, it gives "Data Source=srv;Initial
        /// Catalog=db;User Id=u;Password=p;Pooling=false".
        /// </summary>
        public string GetConnectionString(string server, string database, string user, string password, string integratedSecurity, string connectionParams)
        {
            if (integratedSecurity != null && trueFlags.Contains(integratedSecurity.ToLower()))
            {
                return CreateConnectionString(server, database, connectionParams);
            }
            else
            {
                return CreateConnectionString(server, database, user, password, connectionParams);
            }
        }

        /// <summary>
        /// Virtual, so the call in GetConnectionString reaches the subclass override. The constants
        /// of the same name declared in each subclass are read only by that subclass's overrides.
        /// </summary>
        protected virtual string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, database, connectionParams);
        }

        protected virtual string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, database, user, password, connectionParams);
        }
    }

    class OracleConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// Oracle identifies the target by the data source alone, so both overrides drop the
        /// database argument.
        /// </summary>
        const string csIntegratedSecurity = "Data Source={0};Integrated Security=True;{1}";
        const string csStandardSecurity = "Data Source={0};User Id={1};Password={2};{3}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, user, password, connectionParams);
        }
    }

    class MySqlConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// The no-credentials form holds only server and database and adds no security key.
        /// </summary>
        const string csIntegratedSecurity = "Server={0};Database={1};{2}";
        const string csStandardSecurity = "Server={0};Database={1};Uid={2};Pwd={3};{4}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, database, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, database, user, password, connectionParams);
        }
    }
    
    class SqlAnywhereConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// As with MySQL, the no-credentials form names only the data source and database.
        /// </summary>
        const string csIntegratedSecurity = "Data Source={0};Database={1};{2}";
        const string csStandardSecurity = "Data Source={0};Database={1};Uid={2};Pwd={3};{4}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, database, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, database, user, password, connectionParams);
        }
    }

    class FirebirdConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// The no-credentials form still writes a fixed User and Password. The standard form places
        /// Database after the credentials, so the override passes its arguments in the order
        /// server, user, password, database.
        /// </summary>
        const string csIntegratedSecurity = "Server={0};User=SYSDBA;Password=masterkey;Database={1};{2}";
        const string csStandardSecurity = "Server={0};User={1};Password={2};Database={3};{4}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, database, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            // For example, ("srv", "db", "u", "p", "") gives
            // "Server=srv;User=u;Password=p;Database=db;", which ends in a semicolon because the
            // extra parameters are empty.
            return String.Format(csStandardSecurity, server, user, password, database, connectionParams);
        }
    }

    class AzureConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// Both forms turn Trusted_Connection off and Encrypt on. The no-credentials form writes
        /// fixed text for User ID and Password instead of taking them from the caller.
        /// </summary>
        const string csIntegratedSecurity = "Server={0};Database={1};User ID=userId;Password=password;Trusted_Connection=False;Encrypt=True;{2}";
        const string csStandardSecurity = "Server={0};Database={1};User ID={2};Password={3};Trusted_Connection=False;Encrypt=True;{4}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, database, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, database, user, password, connectionParams);
        }
    }

    class SqlCeConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// The server argument becomes the data source, and the user and database are ignored.
        /// Persist Security Info is False without a password and True with one.
        /// </summary>
        const string csIntegratedSecurity = "Data Source={0};Persist Security Info=False;{1}";
        const string csStandardSecurity = "Data Source={0};Password={1};Persist Security Info=True;{2}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            // For example, ("file.sdf", "db", "u", "p", "") gives "Data
            // Source=file.sdf;Password=p;Persist Security Info=True;".
            return String.Format(csStandardSecurity, server, password, connectionParams);
        }
    }

    class VistaDbConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// Only the data source and, in the standard form, the password are used; user and database
        /// are ignored.
        /// </summary>
        const string csIntegratedSecurity = "Data Source={0};{1}";
        const string csStandardSecurity = "Data Source={0};Password={1};{2}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, password, connectionParams);
        }
    }

    class SQLiteConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// Identical in shape to the VistaDB provider: a data source, plus a password in the
        /// standard form.
        /// </summary>
        const string csIntegratedSecurity = "Data Source={0};{1}";
        const string csStandardSecurity = "Data Source={0};Password={1};{2}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, password, connectionParams);
        }
    }

    class PostgreSQLConnectionStringProvider : AdoConnectionStringProvider
    {
        /// <summary>
        /// Unlike the base, which writes "Initial Catalog", this uses the Server and Database keys,
        /// with a lower-case "true" in the integrated form.
        /// </summary>
        const string csIntegratedSecurity = "Server={0};Database={1};Integrated Security=true;{2}";
        const string csStandardSecurity = "Server={0};Database={1};User Id={2};Password={3};{4}";

        protected override string CreateConnectionString(string server, string database, string connectionParams)
        {
            return String.Format(csIntegratedSecurity, server, database, connectionParams);
        }

        protected override string CreateConnectionString(string server, string database, string user, string password, string connectionParams)
        {
            return String.Format(csStandardSecurity, server, database, user, password, connectionParams);
        }
    }
}
