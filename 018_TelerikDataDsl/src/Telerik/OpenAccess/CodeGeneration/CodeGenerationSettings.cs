namespace Telerik.OpenAccess.CodeGeneration
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    /// <summary>
    /// Represents a settings object for the <see cref="OpenAccessDesigner">Developer Convenience Model designer</see>
    /// </summary>
    [Serializable()]
    public class CodeGenerationSettings
    {
        /// <summary>
        /// Every public read/write property here is copied by ModelSettings.Clone through
        /// XmlSerializer, and the XML element is named after the property. Renaming a property
        /// therefore drops its stored value. XmlSerializer leaves out a value equal to its
        /// DefaultValue, and the copy then keeps the field initializer, so each initializer must
        /// match its attribute.
        /// </summary>
        private bool shouldGenerateContext = true;
        /// <summary>
        /// Gets or sets a value that determines if the designer should generate a context compatible with OpenAccess domain model.
        /// </summary>
        /// <value><c>true</c> if the context should be generated; otherwise <c>false</c>.</value>
        [DefaultValue(true)]
        public bool ShouldGenerateContext
        {
            get { return this.shouldGenerateContext; }
            set { this.shouldGenerateContext = value; }
        }

        /// <summary>
        /// Starts as the empty string rather than null, which matches DefaultValue(""), so an
        /// untouched value is left out of the XML.
        /// </summary>
        private string outputProjectName = string.Empty;
        /// <summary>
        /// Gets or sets the name of the project named where the files should be generated.
        /// </summary>
        /// <value>The name of the output project.</value>
        [DefaultValue("")]
        public string OutputProjectName
        {
            get { return this.outputProjectName; }
            set { this.outputProjectName = value; }
        }

        private string outputProjectFolder = string.Empty;
        /// <summary>
        /// Gets or sets the folder where the code should be generated, if it does not exist the designer will create each folder needed.
        /// This path is relative to the project root OR to the bin directory of the generated project.
        /// </summary>
        /// <example>generated/code/ </example>
        /// <value>The output path for the generated files.</value>
        [DefaultValue("")]
        public string OutputProjectFolder
        {
            get { return this.outputProjectFolder; }
            set { this.outputProjectFolder = value; }
        }

        private string outputPath = string.Empty;
        /// <summary>
        /// Gets or sets the folder where the code should be generated, if it does not exist the designer will create each folder needed.
        /// This path is absolute from the disk root (or the UNC folder).
        /// </summary>
        /// <example>C:\ProjectFolder\ or \\ProjectVolume\ProjectFolder\ </example>
        /// <value>The output path for the generated files.</value>
        [DefaultValue("")]
        public string OutputPath
        {
            get { return this.outputPath; }
            set { this.outputPath = value; }
        }

        private string customTemplateFileName = string.Empty;
        /// <summary>
        /// Gets or sets a path to the file to be used for generating all code using Texttemplate.
        /// This path is always relative.
        /// </summary>
        /// <value>The custom template file name.</value>
        [DefaultValue("")]
        public string CustomTemplateFileName
        {
            get { return this.customTemplateFileName; }
            set { this.customTemplateFileName = value; }
        }
        
        private bool useCustomTemplate = false;
        /// <summary>
        /// Gets or sets a value indicating whether to use a custom template file.
        /// </summary>
        /// <value><c>true</c> if [use custom template]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool UseCustomTemplate
        {
            get { return this.useCustomTemplate; }
            set { this.useCustomTemplate = value; }
        }

        /// <summary>
        /// This property has no DefaultValue attribute, so its value is always written to the XML,
        /// even when it is Xml.
        /// </summary>
        private Telerik.OpenAccess.Metadata.MappingDefinitionType mappingDefinitionType = Telerik.OpenAccess.Metadata.MappingDefinitionType.Xml;
		/// <summary>
        /// Gets or sets what definition should be generated for properties and types
        /// </summary>
		public Telerik.OpenAccess.Metadata.MappingDefinitionType MappingDefinitionType
		{
			get { 
                return this.mappingDefinitionType; 
            }
			set {
				this.mappingDefinitionType = value;
			}
		}

        private bool generateMultipleFiles = true;
        /// <summary>
        /// Gets or sets a value indicating whether to multiple files for the generated code.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if generate multiple files; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(true)]
        public bool GenerateMultipleFiles
        {
            get { return this.generateMultipleFiles; }
            set { this.generateMultipleFiles = value; }
        }

        private bool overwriteExistingFiles = true;
        /// <summary>
        /// Gets or sets a value indicating whether to overwrite existing files.
        /// </summary>
        /// <value><c>true</c> if [overwrite existing files]; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        public bool OverwriteExistingFiles
        {
            get { return this.overwriteExistingFiles; }
            set { this.overwriteExistingFiles = value; }
        }

        private bool overrideToAutoProperties = true;
        /// <summary>
        /// Gets or sets a value indicating whether to override generated properties to auto-properties if a field pattern corresponds to the property name.
        /// </summary>
        /// <value>
        ///     <c>true</c> if override generated properties to auto-properties; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(true)]
        public bool OverrideToAutoProperties
        {
            get
            {
                return this.overrideToAutoProperties;
            }
            set
            {
                this.overrideToAutoProperties = value;
            }
        }

        /// <summary>
        /// There is no initializer, so this starts false and matches the declared default; the
        /// three flags below do the same.
        /// </summary>
        private bool implementINotifyPropertyChanging;
        /// <summary>
        /// Gets or sets a value indicating whether to implement INotifyPropertyChanging for the generated code.
        /// </summary>
        /// <value><c>true</c> if [implement INotifyPropertyChanging]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool ImplementINotifyPropertyChanging
        {
            get { return this.implementINotifyPropertyChanging; }
            set { this.implementINotifyPropertyChanging = value; }
        }

        private bool implementINotifyPropertyChanged;
        /// <summary>
        /// Gets or sets a value indicating whether to implement INotifyPropertyChanged for the generated code.
        /// </summary>
        /// <value><c>true</c> if [implement INotifyPropertyChanged]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool ImplementINotifyPropertyChanged
        {
            get { return this.implementINotifyPropertyChanged; }
            set { this.implementINotifyPropertyChanged = value; }
        }

        private bool implementIDataErrorInfo;
        /// <summary>
        /// Gets or sets a value indicating whether to implement IDataErrorInfo for the generated code.
        /// </summary>
        /// <value><c>true</c> if [implement IDataErrorInfo]; otherwise, <c>false</c>.</value>
        [DefaultValue(false)]
        public bool ImplementIDataErrorInfo
        {
            get { return this.implementIDataErrorInfo; }
            set { this.implementIDataErrorInfo = value; }
        }

        private bool generateDataAnnotationAttributes;
        /// <summary>
        /// Gets or sets a value indicating whether to generate attributes compatible with the System.ComponentModel.DataAnnotations libraries
        /// to enable out-of-the-box validation and visualization in tools like DomainDataSource, Dynamic Data and ASP.NET MVC.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [add data annotation attributes]; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(false)]
        public bool GenerateDataAnnotationAttributes
        {
            get { return this.generateDataAnnotationAttributes; }
            set { this.generateDataAnnotationAttributes = value; }
        }

        /// <summary>
        /// The field name differs from the property, but XML uses the property name, so the element
        /// is ImplementISerializable.
        /// </summary>
        private bool generateSerializableAttributes = false;
        /// <summary>
        /// Gets or sets a value indicating whether to implement ISerializable for the generated code.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the generated code for the domain model should
        ///     implement <see cref="System.Runtime.Serialization.ISerializable"/>.
        /// </value>
        [DefaultValue(false)]
        public bool ImplementISerializable
        {
            get
            {
                return this.generateSerializableAttributes;
            }

            set
            {
                this.generateSerializableAttributes = value;
            }
        }

        /// <summary>
        /// Both navigation sides start as ignored. A copy agrees with the original only because
        /// these initializers equal their DefaultValue attributes.
        /// </summary>
        private bool ignoreReferenceSide = true;
        /// <summary>
        /// Gets or sets a value indicating whether to ignore the reference side of the navigation property
        /// </summary>
        /// <value>
        ///     <c>true</c> if the generated code for the domain model should
        ///     ignore the the reference part of the navigation property.
        /// </value>
        [DefaultValue(true)]
        public bool IgnoreReferenceSide
        {
            get
            {
                return this.ignoreReferenceSide;
            }

            set
            {
                this.ignoreReferenceSide = value;
            }
        }

        private bool ignoreCollectionSide = true;
        /// <summary>
        /// Gets or sets a value indicating whether to ignore the collection side of the navigation property
        /// </summary>
        /// <value>
        ///     <c>true</c> if the generated code for the domain model should
        ///     ignore the the collection part of the navigation property.
        /// </value>
        [DefaultValue(true)]
        public bool IgnoreCollectionSide
        {
            get
            {
                return this.ignoreCollectionSide;
            }

            set
            {
                this.ignoreCollectionSide = value;
            }
        }

        /// <summary>
        /// There is no initializer, so a new instance holds the enum's zero value. Serialization
        /// leaves the value out when it equals ProjectFolder, and a copy then gets the initial
        /// value back, so the initial value and the declared default must stay in step.
        /// </summary>
        private OutputFileMode outputMode;
        /// <summary>
        /// Determines what type of file(s) should be generated, typically you want one file per project folder on disk combination.
        /// If you have two projects generating code in the same folder you want multiple files for that combination etc.
        /// </summary>
        [DefaultValue(OutputFileMode.ProjectFolder)]
        public OutputFileMode OutputMode
        {
            get { 
                return this.outputMode; 
            }
            set {
                this.outputMode = value;
            }
        }

        /// <summary>
        /// This is excluded from XML, so a Clone of this object comes back with it empty.
        /// ModelSettings.ApplyModelSettings copies it separately, and it plays no part in
        /// ModelSettings.AreModelSettingsEqual.
        /// </summary>
        [XmlIgnore()]
        public string TemplateAbsolutePath
        {
            get { return this.templateAbsolutePath; }
            set { this.templateAbsolutePath = value; }
        }

        /// <summary>
        /// This is also XmlIgnore, with the same copy and equality consequences as
        /// TemplateAbsolutePath.
        /// </summary>
        [XmlIgnore()]
        public string AbsolutePath
        {
            get { return this.absolutePath; }
            set { this.absolutePath = value; }
        }

        /// <summary>
        /// Both start empty, so on a fresh or cloned instance the ignored paths read as an empty
        /// string, not null.
        /// </summary>
        private string absolutePath = string.Empty;
        private string templateAbsolutePath = string.Empty;
    }
}
