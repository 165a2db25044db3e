using System;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Telerik.Data.Dsl.Schema;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.CodeGeneration;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Represents a settings object for the <see cref="OpenAccessDesigner">Developer Convenience Model designer</see>
    /// </summary>
    
    [Serializable()]
    public class ModelSettings
    {
        /// <summary>
        /// Clone and AreModelSettingsEqual both work on the XML form of this class. Only public
        /// read/write properties without XmlIgnore take part in copies and comparisons.
        /// </summary>
        private string appConfigConnectionPropertyName = String.Empty;
        /// <summary>
        /// Gets or sets the name of the connection string configuration setting in the App.Config file
        /// </summary>
        /// <value>The name of the configuration setting in the App.Config file for a specific connection string.</value>
        [DefaultValue("")]
        public string AppConfigConnectionPropertyName
        {
            get { return this.appConfigConnectionPropertyName; }
            set { this.appConfigConnectionPropertyName = value; }
        }

        private string appConfigConnectionString = String.Empty;
        /// <summary>
        /// Gets or sets the connection that is used for Code-Only scenarios.
        /// </summary>
        /// <value>The connection string that will be used for Code-Only scenarios.</value>
        [DefaultValue("")]
        public string AppConfigConnectionString
        {
            get { return this.appConfigConnectionString; }
            set { this.appConfigConnectionString = value; }
        }
                
        private string initialCatalog = string.Empty;
        /// <summary>
        /// Gets or sets the value of the initial catalog.
        /// </summary>
        /// <value>The initial catalog.</value>
        [DefaultValue("")]
        public string InitialCatalog
        {
            get { return this.initialCatalog; }
            set { this.initialCatalog = value; }
        }

        private bool saveConnectionStringInAppConfig = true;
        /// <summary>
        /// Gets or sets a value indicating whether to ensure that the Visual Studio model's connection string is injected into the app.config.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [save connection string in app config]; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(true)]
        public bool SaveConnectionStringInAppConfig
        {
            get { return this.saveConnectionStringInAppConfig; }
            set { this.saveConnectionStringInAppConfig = value; }
        }

        /// <summary>
        /// Copies all settings from the given settings to this one.
        /// </summary>
        /// <param name="settings">The settings holding the values to copy</param>
        public void ApplyModelSettings(ModelSettings settings)
        {
            // A null source leaves every current value unchanged.
            if (settings == null)
            {
                return;
            }

            // directly applicable
            this.AppConfigConnectionPropertyName = settings.AppConfigConnectionPropertyName;
            this.AppConfigConnectionString = settings.AppConfigConnectionString;
            this.InitialCatalog = settings.InitialCatalog;
            this.SaveConnectionStringInAppConfig = settings.SaveConnectionStringInAppConfig;
            this.UseSchemaAsNamespace = settings.UseSchemaAsNamespace;
            this.CreateDiagramPerSchema = settings.CreateDiagramPerSchema;

            // copy contained configs
            if (settings.NamingSettings != null)
            {
                // The existing naming object is kept and only these five members are replaced.
                // Each rule set is deep-copied, so the two settings never share a NamingRules
                // instance.
                this.NamingSettings.PropertyRules = Clone<NamingRules>(settings.NamingSettings.PropertyRules);
                this.NamingSettings.FieldRules = Clone<NamingRules>(settings.NamingSettings.FieldRules);
                this.NamingSettings.ClassRules = Clone<NamingRules>(settings.NamingSettings.ClassRules);
                this.NamingSettings.NavigationPropertyRules = Clone<NamingRules>(settings.NamingSettings.NavigationPropertyRules);
                this.NamingSettings.ProjectLanguage = settings.NamingSettings.ProjectLanguage;
            }

            // Each nested object is replaced by an XML copy. The source getters create a default
            // object when theirs is empty, so Clone never receives null here.
            this.CodeGenerationSettings = Clone<CodeGenerationSettings>(settings.CodeGenerationSettings);
            this.BackendConfigurationSettings = Clone<BackendConfigurationSettings>(settings.BackendConfigurationSettings);
            this.SchemaUpdateSettings = Clone<SchemaUpdateSettings>(settings.SchemaUpdateSettings);

            // This must follow the clone above, because the copy drops these XmlIgnore paths. They
            // are carried over by hand from the source instance.
            this.CodeGenerationSettings.AbsolutePath = settings.CodeGenerationSettings.AbsolutePath;
            this.CodeGenerationSettings.TemplateAbsolutePath = settings.CodeGenerationSettings.TemplateAbsolutePath;
        }

        /// <summary>
        /// This is a security save way to clone (deep copy) any serializable type. Primitive types are simply copied.
        /// Remember that only public properties or data members can be deep-copied.
        /// </summary>
        /// <returns>a deep copy of the given type - no references</returns>
        public static T Clone<T>(T source)
        {
            // ReferenceEquals sidesteps any overloaded == on T. A null source returns default(T)
            // without serializing. T needs a public parameterless constructor for XmlSerializer to
            // rebuild it.
            if (ReferenceEquals(source, null))
            {
                return default(T);
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, source);
                // Serialize leaves the position at the end of the stream. Without rewinding,
                // Deserialize would find no data to read.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)serializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Two settings are equal when they serialize to identical XML bytes. The XmlIgnore paths
        /// are not compared. Serializing calls the lazy getters, so a missing nested object is
        /// created on the argument itself and then compares equal to a default one.
        /// </summary>
        public static bool AreModelSettingsEqual(ModelSettings settingsA, ModelSettings settingsB)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ModelSettings));
            MemoryStream stream = new MemoryStream();
            serializer.Serialize(stream, settingsA);

            byte[] settingsABytes = stream.ToArray();

            MemoryStream streamB = new MemoryStream();
            serializer.Serialize(streamB, settingsB);

            byte[] settingsBBytes = streamB.ToArray();

            int settingsASize = settingsABytes.Length;

            // The length check comes first, so the loop below can index both arrays with the same
            // bound.
            if(settingsASize != settingsBBytes.Length)
            {
                return false;
            }

            for (int index = 0; index < settingsASize; index++)
            {
                if(settingsABytes[index] != settingsBBytes[index])
                {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Gets the name of the connection string to use in generated code
        /// </summary>
        /// <value>
        /// <list type="ordered">
        /// <item><description>If AppConfigConnectionPropertyName
        /// is not empty, that value is returned</description></item>
        /// <item><description>Otherwise, returns
        /// the empty string</description></item>
        /// </list>
        /// </value>
        [XmlIgnore()]
        public string ModelContextName
        {
            get
            {
                // A null name and an empty name both give String.Empty, so the result is never
                // null.
                if (!String.IsNullOrEmpty(this.AppConfigConnectionPropertyName))
                {
                    return this.AppConfigConnectionPropertyName;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// This object and the three nested settings below are created on first read. Assigning
        /// null only lasts until the next read, which returns a fresh default object.
        /// </summary>
        private ModelNamingSettings namingSettings;
        /// <summary>
        /// Gets or sets the naming settings to use for code generation
        /// </summary>
        /// <value>
        /// The current <see cref="ModelNamingSettings"/>
        /// </value>
        /// <remarks>Never <c>null</c></remarks>
        [DefaultValue(null)]
        public ModelNamingSettings NamingSettings
        {
            get
            {
                if (this.namingSettings == null)
                {
                    this.namingSettings = new ModelNamingSettings();
                }

                return this.namingSettings;
            }

            set
            {
                this.namingSettings = value;
            }
        }


        private CodeGenerationSettings codeGenerationSettings = null;
        /// <summary>
        /// Gets or sets the code generation settings to use for code generation in the diagram
        /// </summary>
        /// <value>
        /// The current <see cref="CodeGenerationSettings"/>
        /// </value>
        /// <remarks>Never <c>null</c></remarks>
        [DefaultValue(null)]
        public CodeGenerationSettings CodeGenerationSettings
        {
            get
            {
                if (this.codeGenerationSettings == null)
                {
                    this.codeGenerationSettings = new CodeGenerationSettings();
                }

                return this.codeGenerationSettings;
            }

            set
            {
                this.codeGenerationSettings = value;
            }
        }

        private SchemaUpdateSettings schemaUpdateSettings = null;
        /// <summary>
        /// Gets or sets the code generation settings to use for code generation in the diagram.
        /// </summary>
        /// <value>The current <see cref="SchemaUpdateSettings"/></value>
        /// <remarks>Never <c>null</c></remarks>
        [DefaultValue(null)]
        public SchemaUpdateSettings SchemaUpdateSettings
        {
            get
            {
                if (this.schemaUpdateSettings == null)
                {
                    this.schemaUpdateSettings = new SchemaUpdateSettings();
                }

                return this.schemaUpdateSettings;
            }

            set
            {
                this.schemaUpdateSettings = value;
            }
        }

        private BackendConfigurationSettings backendConfigurationSettings;
        /// <summary>
        /// Gets or sets the backend settings to use for configuring the model
        /// </summary>
        /// <value>
        /// The current <see cref="BackendConfigurationSettings"/>
        /// </value>
        /// <remarks>Never <c>null</c></remarks>
        [DefaultValue(null)]
        public BackendConfigurationSettings BackendConfigurationSettings
        {
            get
            {
                if (this.backendConfigurationSettings == null)
                {
                    this.backendConfigurationSettings = new BackendConfigurationSettings();
                }

                return this.backendConfigurationSettings;
            }

            set
            {
                this.backendConfigurationSettings = value;
            }
        }

        /// <summary>
        /// Determines if the database schema is used as namespace for content of that schema.
        /// </summary> 
        [DefaultValue(false)]
        public bool UseSchemaAsNamespace
        {
            get
            {
                return this.useSchemaAsNamespace;
            }
            set
            {
                this.useSchemaAsNamespace = value;
            }
        }

        private bool useSchemaAsNamespace = false;

        /// <summary>
        /// Determines if for each db schema is created a separate file that contains only the content of that schema.
        /// </summary>
        [DefaultValue(false)]
        public bool CreateDiagramPerSchema
        {
            get
            {
                return this.createDiagramPerSchema;
            }
            set
            {
                this.createDiagramPerSchema = value;
            }
        }

        private bool createDiagramPerSchema = false;
    }
}
