using System;
using System.Xml.Serialization;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Represents and online log data source configuration.
    /// </summary>
    [Serializable]
    public class OnlineSourceConfiguration
    {
		/// <summary>
		/// Gets or sets the server name.
		/// </summary>
		/// <value>The server.</value>
        [XmlAttribute]
        public string Server { get; set; }

		/// <summary>
		/// Gets or sets the port number.
		/// </summary>
		/// <value>The port.</value>
        [XmlAttribute]
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        [XmlAttribute]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Applies the configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public void ApplyConfiguration(OnlineSourceConfiguration config)
        {
            // A null source leaves the connection unchanged.
            if (config == null)
            {
                return;
            }

            this.Server = config.Server;
            this.Port = config.Port;
            this.DatabaseName = config.DatabaseName;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// True if <paramref name="obj"/> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var config = obj as OnlineSourceConfiguration;

            if (config == null)
            {
                return false;
            }

            // Server and database names are compared ordinally and are case-sensitive.
            return this.Port == config.Port &&
                   string.Equals(this.Server, config.Server) &&
                   string.Equals(this.DatabaseName, config.DatabaseName);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="string"/> representing the current online source configuration.
        /// </summary>
        public override string ToString()
        {
            // The format is database@server:port, for example Db@host:1433.
            return string.Format("{2}@{0}:{1}", this.Server, this.Port, this.DatabaseName);
        }
    }
}
