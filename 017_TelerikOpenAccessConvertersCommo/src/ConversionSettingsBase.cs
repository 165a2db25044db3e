using System.ComponentModel.Design.Serialization;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Common conversion settings.
    /// </summary>
    public abstract class ConversionSettingsBase 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConversionSettingsBase"/> class.
        /// </summary>
        public ConversionSettingsBase()
        {
        }

        /// <summary>
        /// Gets or sets the namespace for the OpenAccess-based data model classes.
        /// </summary>
        public string Namespace { get; set; }

        /// <summary>
        /// Gets or sets the programming language of the project. 
        /// Could be "C#" or "VB.NET" depending on the type of the project specified.
        /// </summary>
        public string ProjectLanguage { get; set; }
    }
}
