namespace Telerik.OpenAccess.L2SConverter.Engine.Dbml
{
    /// <summary>
    /// Holds information about the connection string mode and its settings.
    /// </summary>
    public class ConnectionString
    {
        /// <summary>
        /// Initializes a new instance of the ConnectionString class.
        /// </summary>
        /// <param name="mode">Indicates the mode in which the connection string is set (e.g. AppSettings)</param>
        /// <param name="l2sConnectionString">Indicates the name of the connection string in LINQ to SQL (e.g. NorthWindConnectionString)</param>
        /// <param name="settingsObjectName">Indicates the name of the connection string setting in LINQ to SQL (e.g. NorthWind.Properties.Settings)</param>
        /// <param name="settingsPropertyName">Indicates the name of the connection string property in LINQ to SQL (e.g. NorthWindConnectionString)</param>
        /// <param name="provider">Indicates the name of the connection string provider in LINQ to SQL (e.g. local)</param>
        public ConnectionString(string mode, string l2sConnectionString, string settingsObjectName, string settingsPropertyName, string provider)
        {
            // All values are stored as given, with no validation; any of them may be null or
            // empty.
            this.Mode = mode;
            // This holds the connection string's name, not the connection string text itself.
            this.L2SConnectionString = l2sConnectionString;
            this.SettingsObjectName = settingsObjectName;
            this.SettingsPropertyName = settingsPropertyName;
            this.Provider = provider;
        }

        /// <summary>
        /// Gets or sets the mode in which the connection string is set.
        /// </summary>
        /// <value>Indicates the mode in which the connection string is set (e.g. AppSettings)</value> 
        public string Mode { get; set; }

        /// <summary>
        /// Gets or sets the connection string entity that contains the name of the connection string in LINQ to SQL.
        /// </summary>
        /// <value>Indicates the name of the connection string in LINQ to SQL (e.g. NorthWindConnectionString)</value> 
        public string L2SConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the connection string entity that contains the name of the connection string setting in LINQ to SQL.
        /// </summary>
        /// <value>Indicates the name of the connection string setting in LINQ to SQL (e.g. NorthWind.Properties.Settings)</value> 
        public string SettingsObjectName { get; set; }

        /// <summary>
        /// Gets or sets the connection string entity that contains the name of the connection string property in LINQ to SQL.
        /// </summary>
        /// <value>Indicates the name of the connection string property in LINQ to SQL (e.g. NorthWindConnectionString)</value> 
        public string SettingsPropertyName { get; set; }

        /// <summary>
        /// Gets or sets the connection string entity that contains the name of the connection string provider for LINQ to SQL.
        /// </summary>
        /// <value>Indicates the name of the connection string provider in LINQ to SQL (e.g. local)</value> 
        public string Provider { get; set; }
    }
}
