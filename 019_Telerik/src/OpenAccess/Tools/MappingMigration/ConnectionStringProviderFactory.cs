/*
 * Picks the connection string provider class for a backend name. The lookup is an exact,
 * case-sensitive match on the lowercase keys, so "Oracle" misses. Any unmatched name falls back to
 * the base AdoConnectionStringProvider, so callers never receive null from a name that is not in
 * the map.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Tools.MappingMigration
{
    /// <summary>
    /// provides backend specific connection string provider
    /// </summary>
    internal static class ConnectionStringProviderFactory
    {
        /// <summary>
        /// Each type is created through Activator.CreateInstance, so it needs a public
        /// parameterless constructor.
        /// </summary>
        private static Dictionary<string, Type> backendProviderMap = new Dictionary<string, Type>()
        {
            { "oracle", typeof(OracleConnectionStringProvider) },
            { "mysql", typeof(MySqlConnectionStringProvider) },
            { "sqlanywhere", typeof(SqlAnywhereConnectionStringProvider) },
            { "firebird", typeof(FirebirdConnectionStringProvider) },
            { "azure", typeof(AzureConnectionStringProvider) },
            { "sqlce", typeof(SqlCeConnectionStringProvider) },
            { "vistadb", typeof(VistaDbConnectionStringProvider) },
            { "sqlite", typeof(SQLiteConnectionStringProvider) },
            { "postgresql", typeof(PostgreSQLConnectionStringProvider) },
        };

        public static AdoConnectionStringProvider GetConnectionStringProvider(string backend)
        {
            if (backendProviderMap.ContainsKey(backend))
            {
                // The as cast yields null if a mapped type does not derive from
                // AdoConnectionStringProvider.
                return Activator.CreateInstance(backendProviderMap[backend]) as AdoConnectionStringProvider;
                
            }

            return new AdoConnectionStringProvider();
        }
    }
}
