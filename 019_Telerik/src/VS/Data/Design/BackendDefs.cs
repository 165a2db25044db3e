/*
 * Maps a backend's display name to a driver name for the design tools. BackendStrings and
 * BackendKinds are parallel arrays in the same order, and the Index constants give positions into
 * both. GetDriver compares a display name against entries picked by those indexes. It returns null
 * for the eleven listed backends, except Oracle, where a null or "odp" driver argument is passed
 * back. Any other string yields "ntds".
 */
using System;
using Telerik.OpenAccess.Metadata;

namespace Telerik.VS.Data.Design
{
    public static class BackendDefs
    {
        /// <summary>
        /// Used in the UI, user-facing strings
        /// </summary>
        public static readonly string[] BackendStrings = new string[]
        {
            BackendVOA_MSSQLStr,
            BackendVOA_OracleStr,
            BackendVOA_MYSQLStr,
            BackendVOA_ADSStr,
            BackendVOA_SQLANYWHEREStr,
            BackendVOA_FirebirdStr,
            BackendVOA_AzureStr,
            BackendVOA_SqlCeStr,
            BackendVOA_VistaDBStr,
            BackendVOA_SQLiteStr,
            BackendVOA_PostgreSQLStr
        };

        /// <summary>
        /// Enum values for internally referring to the implemented backends by a non-user facing string.
        /// </summary>
        public static readonly Backend[] BackendKinds = new Backend[]
        {
            Backend.MSSQL,
            Backend.ORACLE,
            Backend.MYSQL,
            Backend.ADS,
            Backend.SQLANYWHERE,
            Backend.FIREBIRD,
            Backend.AZURE,
            Backend.SQLCE,
            Backend.VISTADB,
            Backend.SQLITE,
            Backend.POSTGRE
        };

        public const string StorageTypeMSSQL = "MSSQL";
        /// <summary>
        /// StorageTypeDB2 has no matching entry in BackendStrings or BackendKinds.
        /// </summary>
        public const string StorageTypeDB2 = "DB2";
        public const string StorageTypeOracle = "ORACLE";
        public const string StorageTypeMySql = "MYSQL";
        public const string StorageTypeADS = "ADS";
        public const string StorageTypeSqlAnywhere = "SQLANYWHERE";
        public const string StorageTypeFirebird = "FIREBIRD";
        public const string StorageTypeAzure = "AZURE";
        public const string StorageTypeSqlCe = "SQLCE";

        public const string BackendVOA_MSSQLStr = "Microsoft SQL Server";
        public const string BackendVOA_OracleStr = "Oracle";
        public const string BackendVOA_MYSQLStr = "MySql";
        public const string BackendVOA_ADSStr = "Advantage Database Server";
        public const string BackendVOA_SQLANYWHEREStr = "SQL Anywhere Server";
        public const string BackendVOA_FirebirdStr = "Firebird";
        public const string BackendVOA_AzureStr = "Microsoft SQL Azure";
        public const string BackendVOA_SqlCeStr = "Microsoft SQL Server Compact";
        public const string BackendVOA_VistaDBStr = "VistaDB";
        public const string BackendVOA_SQLiteStr = "SQLite";
        public const string BackendVOA_PostgreSQLStr = "PostgreSQL";

        /// <summary>
        /// Each index must equal the position of its backend in both arrays. If either array is
        /// reordered without updating these, GetDriver compares against the wrong display name.
        /// </summary>
        public const int BackendVOA_MSSQLIndex = 0;
        public const int BackendVOA_OracleIndex = 1;
        public const int BackendVOA_MySqlIndex = 2;
        public const int BackendVOA_ADSIndex = 3;
        public const int BackendVOA_SQLANYWHEREIndex = 4;
        public const int BackendVOA_FirebirdIndex = 5;
        public const int BackendVOA_AzureIndex = 6;
        public const int BackendVOA_SqlCeIndex = 7;
        public const int BackendVOA_VistaDBIndex = 8;
        public const int BackendVOA_SQLiteIndex = 9;
        public const int BackendVOA_PostgreSQLIndex = 10;

        public static string GetDriver(string backendString)
        {
            // Passing a null driver means an Oracle lookup returns null through the overload
            // below.
            return GetDriver(backendString, null);
        }

        public static string GetDriver(string backendString, string pDriver)
        {
            // Stays null, so every early return in this method yields null.
            string driver = null;
            // backendString must not be null, because Equals is called on it. The comparison is
            // ordinal and case-sensitive, so "microsoft sql server" matches nothing here and ends
            // up returning "ntds".
            if (backendString.Equals(BackendStrings[BackendVOA_MSSQLIndex])
                  || backendString.Equals(BackendStrings[BackendVOA_AzureIndex])
                  || backendString.Equals(BackendStrings[BackendVOA_SqlCeIndex])
                  || backendString.Equals(BackendStrings[BackendVOA_VistaDBIndex])
                  || backendString.Equals(BackendStrings[BackendVOA_SQLiteIndex])
                  || backendString.Equals(BackendStrings[BackendVOA_PostgreSQLIndex]))
            {
                return driver;
            }

            if (backendString.Equals(BackendStrings[BackendVOA_OracleIndex]))
            {
                // For example, "odp" returns "odp", "ODP" or "oci" returns null, and a null
                // pDriver returns null through the next line.
                if (pDriver != null && !pDriver.Equals("odp"))
                {
                    return driver;
                }

                return pDriver;
            }
            else if (backendString == BackendStrings[BackendVOA_MySqlIndex]
                  || backendString == BackendStrings[BackendVOA_ADSIndex]
                  || backendString == BackendStrings[BackendVOA_SQLANYWHEREIndex]
                  || backendString == BackendStrings[BackendVOA_FirebirdIndex])
            {
                // == on strings compares values, so this branch behaves like the Equals checks
                // above.
                return driver;
            }
            
            // Reached only by strings outside the eleven display names, for example "DB2" or
            // "mysql", which give "ntds".
            return "ntds";
        }
    }
}
