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
        /// names, C being the whole rest of the text; only MySQL/MariaDB databases are read.
        /// </summary>
        public static ISchemaReader GetSchemaReader(string settings, string providerName)
        {
            int connection = settings.IndexOf(";connectionstring=", StringComparison.OrdinalIgnoreCase);
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = settings.Substring(0, connection) };
            object backend;
            builder.TryGetValue("Backend", out backend);
            if (!string.Equals(Convert.ToString(backend), "mysql", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("No schema reader for backend '" + backend + "'");
            }
            return new MySqlSchemaReader(settings.Substring(connection + ";connectionstring=".Length));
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
