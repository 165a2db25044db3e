// Stands in for the older core's mapping handler (TeldaTor.Relational.MappingHandler): the schema
// reader and default schema mapper of a backend.
using System;
using System.Data.Common;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;

namespace TeldaTor.Relational
{
    public static class MappingHandler
    {
        /// <summary>
        /// The reader of the database a settings text "Backend=X[;Driver=D];connectionstring=C"
        /// names; only MySQL/MariaDB databases are read.
        /// </summary>
        public static ISchemaReader GetSchemaReader(string settings, string providerName)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = settings };
            object backend, connection;
            builder.TryGetValue("Backend", out backend);
            builder.TryGetValue("connectionstring", out connection);
            if (!string.Equals(Convert.ToString(backend), "mysql", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("No schema reader for backend '" + backend + "'");
            }
            return new MySqlSchemaReader(Convert.ToString(connection));
        }

        /// <summary>The resolver of the CLR types of a driver's columns.</summary>
        public static ITypeResolver GetTypeResolver(TeldaTor.Relational.sql.SqlDriver sqlDriver, System.Collections.Generic.List<TeldaTor.Relational.metadata.RelationalUDT> userDefinedTypes)
        {
            return new SqlTypeResolver();
        }

        public static IDefaultSchemaMapper GetDefaultSchemaMapper(Backend backend)
        {
            return new DefaultSchemaMapper(backend);
        }

        public static IDefaultSchemaMapper GetDefaultSchemaMapper(BackendConfiguration configuration)
        {
            Backend backend;
            Enum.TryParse(configuration.Backend, true, out backend);
            return new DefaultSchemaMapper(backend);
        }
    }
}
