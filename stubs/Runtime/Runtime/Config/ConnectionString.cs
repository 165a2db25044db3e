// Stands in for the data-access runtime's parsed connection string: the database it names and the
// backend it is for.
using System;
using System.Data.Common;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Config.Sql
{
    public class ConnectionString
    {
        private readonly DbConnectionStringBuilder builder = new DbConnectionStringBuilder();

        /// <summary>Parses "key=value;..." text; a "backend" key names the backend, else it is guessed from the keys.</summary>
        public ConnectionString(string text)
        {
            this.Text = text;
            try
            {
                this.builder.ConnectionString = text ?? string.Empty;
            }
            catch (ArgumentException)
            {
            }
            this.Backend = this.FindBackend();
        }

        public string Text { get; private set; }

        public Backend Backend { get; private set; }

        public string Database
        {
            get { return this.Get("Initial Catalog") ?? this.Get("Database") ?? this.Get("Data Source"); }
        }

        public override string ToString()
        {
            return this.Text;
        }

        private string Get(string key)
        {
            object value;
            return this.builder.TryGetValue(key, out value) ? Convert.ToString(value) : null;
        }

        private Backend FindBackend()
        {
            Backend backend;
            string name = this.Get("backend");
            if (name != null && Enum.TryParse(name, true, out backend))
            {
                return backend;
            }
            string dataSource = this.Get("Data Source") ?? string.Empty;
            if (dataSource.EndsWith(".vdb5", StringComparison.OrdinalIgnoreCase) || dataSource.EndsWith(".vdb4", StringComparison.OrdinalIgnoreCase))
            {
                return Backend.VistaDB;
            }
            if (dataSource.EndsWith(".sdf", StringComparison.OrdinalIgnoreCase))
            {
                return Backend.SqlCe;
            }
            if (dataSource.EndsWith(".db", StringComparison.OrdinalIgnoreCase) || dataSource.EndsWith(".sqlite", StringComparison.OrdinalIgnoreCase))
            {
                return Backend.SQLite;
            }
            if (this.Get("Initial Catalog") != null || this.Get("Integrated Security") != null)
            {
                return Backend.MsSql;
            }
            return Backend.Default;
        }
    }
}
