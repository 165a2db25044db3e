using System;
using Telerik.OpenAccess.Converters.Common.Resources;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Represents a config file managing service.
    /// It delegates the tasks to UpdateConfigFileService but at the same time logs events to the given logger service.
    /// </summary>
    public class UpdateConfigFileServiceManager : ProjectService, IUpdateConfigFileService
    {
        /// <summary>
        /// Specifies the UpdateConfigFileService instance.
        /// </summary>
        private IUpdateConfigFileService configFileService;

        /// <summary>
        /// Specifies the ILoggerService instance.
        /// </summary>
        private ILoggerService loggerService;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateConfigFileServiceManager" /> class.
        /// </summary>
        /// <param name="configFileService">The configuration file service.</param>
        /// <param name="loggerService">The logger service.</param>
        /// <param name="projectFileFullName">Full name of the project file.</param>
        public UpdateConfigFileServiceManager(IUpdateConfigFileService configFileService, ILoggerService loggerService, string projectFileFullName)
            : base(projectFileFullName)
        {
            if (configFileService == null)
            {
                throw new ArgumentNullException("configFileService", "Value cannot be null.");
            }

            if (loggerService == null)
            {
                throw new ArgumentNullException("loggerService", "Value cannot be null.");
            }

            this.configFileService = configFileService;
            this.loggerService = loggerService;
        }

        /// <summary>
        /// Gets the configuration file full path.
        /// </summary>
        /// <value>The configuration file full path.</value>
        public string ConfigFileFullPath
        {
            get
            {
                return this.configFileService.ConfigFileFullPath;
            }
        }

        /// <summary>
        /// Adds the new connection string.
        /// </summary>
        /// <param name="connectionString">The connection string value.</param>
        /// <param name="connectionStringName">Name of the  new connection string.</param>
        /// <param name="providerName">Name of the provider.</param>
        public void AddNewConnectionString(string connectionString, string connectionStringName, string providerName)
        {
            // Logging happens after the delegated call, so a thrown exception leaves no success
            // entry.
            this.configFileService.AddNewConnectionString(connectionString, connectionStringName, providerName);

            // Logs success even when the entry already existed and nothing was written.
            this.loggerService.LogEvent(EventType.Success, SourceType.Project, PathHelper.GetFileRelativePathIncludingDirectory(this.ConfigFileFullPath), Resources.Resources.ConnectionStringAddedMessage);
        }

        /// <summary>
        /// Deletes the connection string if it exists.
        /// </summary>
        /// <param name="connectionStringName">Name of the connection string.</param>
        /// <returns>True if the connection string was deleted; otherwise false.</returns>
        public bool DeleteConnectionString(string connectionStringName)
        {
            // Only an actual removal is logged; a missing name stays silent.
            var deleted = this.configFileService.DeleteConnectionString(connectionStringName);
            if (deleted)
            {
                this.loggerService.LogEvent(EventType.Success, SourceType.Project, PathHelper.GetFileRelativePathIncludingDirectory(this.ConfigFileFullPath), Resources.Resources.ConnectionStringDeletedMessage);
            }

            return deleted;
        }
    }
}
