using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Telerik.Data.Dsl.Schema;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Represents settings for the schema update (schema synchronization) functionality.
    /// </summary>
    [Serializable()]
    public class SchemaUpdateSettings
    {
        /// <summary>
        /// This is copied and compared through XmlSerializer as part of ModelSettings, so each
        /// initializer here matches its DefaultValue. A value equal to the default is left out of
        /// the XML, and the copy falls back to the initializer.
        /// </summary>
        private string deploymentProject = string.Empty;
        /// <summary>
        /// Gets or sets the project to use for deployment.
        /// </summary>
        /// <value>The selected deployment project in the deployment wizard.</value>
        [DefaultValue("")]
        public string DeploymentProject
        {
            get
            {
                return this.deploymentProject;
            }
            set
            {
                this.deploymentProject = value;
            }
        }

        private string deploymentDirectory = string.Empty;
        /// <summary>
        /// Gets or sets the directory to use for deployment.
        /// </summary>
        /// <value>The selected deployment directory in the deployment wizard.</value>
        [DefaultValue("")]
        public string DeploymentDirectory
        {
            get
            {
                return this.deploymentDirectory;
            }
            set
            {
                this.deploymentDirectory = value;
            }
        }

        private string namePrefix = string.Empty;
        /// <summary>
        /// Gets or sets the name prefix to use for the generated upgrade scripts.
        /// </summary>
        /// <value>The name prefix that will be used for update script generation.</value>
        [DefaultValue("")]
        public string NamePrefix
        {
            get
            {
                return this.namePrefix;
            }
            set
            {
                this.namePrefix = value;
            }
        }

        /// <summary>
        /// Starts true, matching its attribute, so a copy of an untouched setting still appends the
        /// stamp.
        /// </summary>
        private bool appendDateTimeStamp = true;
        /// <summary>
        /// Gets or sets a value indicating whether to append the date and time to the script name.
        /// </summary>
        /// <value><c>true</c> if [append date time stamp]; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        public bool AppendDateTimeStamp
        {
            get
            {
                return this.appendDateTimeStamp;
            }
            set
            {
                this.appendDateTimeStamp = value;
            }
        }

        private SchemaUpdateScriptNamingEnumeration namingScheme = SchemaUpdateScriptNamingEnumeration.UseDefaultNaming;
        /// <summary>
        /// Gets or sets the script naming scheme.
        /// </summary>
        /// <value>The script naming scheme.</value>
        [DefaultValue(SchemaUpdateScriptNamingEnumeration.UseDefaultNaming)]
        public SchemaUpdateScriptNamingEnumeration NamingScheme
        {
            get
            {
                return this.namingScheme;
            }
            set
            { 
                this.namingScheme = value;
            }
        }

        /// <summary>
        /// Create is both the initial value and the declared default. Changing one without the
        /// other changes what a copy holds after a round trip.
        /// </summary>
        private UpdateDatabaseOperation updateDatabaseOperation = UpdateDatabaseOperation.Create;
        /// <summary>
        /// Gets or sets the type of update database operation, which can be used to generate the update script.
        /// </summary>
        [DefaultValue(UpdateDatabaseOperation.Create)]
        public UpdateDatabaseOperation UpdateDatabaseOperation
        {
            get
            {
                return this.updateDatabaseOperation;
            }
            set
            {
                this.updateDatabaseOperation = value;
            }
        }

        /// <summary>
        /// Starts false, so a new settings object does not request immediate script execution, and
        /// the deployment flag below starts off too.
        /// </summary>
        private bool executeScript = false;
        /// <summary>
        /// Gets or sets a value indicating whether to execute the script immediately.
        /// </summary>
        /// <value><c>true</c> if [execute script]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool ExecuteScript
        {
            get
            {
                return this.executeScript;
            }
            set
            {
                this.executeScript = value;
            }
        }

        private bool enableDeployment = false;
        /// <summary>
        /// Gets or sets a value indicating whether to enable the deployment.
        /// </summary>
        /// <value><c>true</c> if [enable deployment]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool EnableDeployment
        {
            get
            {
                return this.enableDeployment;
            }
            set
            {
                this.enableDeployment = value;
            }
        }

        private bool showAllTables = false;
        /// <summary>
        /// Gets or sets a value indicating whether to SHOW ALL TABLES.
        /// </summary>
        /// <value><c>true</c> if [SHOW ALL TABLES]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool ShowAllTables
        {
            get { return this.showAllTables; }
            set { this.showAllTables = value; }
        }
    }
}
