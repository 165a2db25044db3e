/*
 * Carries the database-level settings read from a DBML root element: its name, context class name,
 * XML namespace, context namespace and connection settings, all set once through the constructor
 * but left writable.
 */
namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml {
    public class Database {
        public Database(string name, string className, string xmlNamespace, ConnectionString connectionString, string contextNamespace) {
            Name = name;
            this.Class = className;
            XmlNamespace = xmlNamespace;
            this.ConnectionString = connectionString;
            ContextNamespace = contextNamespace;
        }

        public string Name { get; set; }

        public string Class { get; set; }

        public string XmlNamespace { get; set; }

        public ConnectionString ConnectionString { get; set; }

        public string ContextNamespace { get; set; }
    }
}
