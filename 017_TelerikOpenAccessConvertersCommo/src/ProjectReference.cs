using System;

namespace Telerik.OpenAccess.Converters.Common
{
    /// <summary>
    /// Represents a project (assembly) reference.
    /// </summary>
    public class ProjectReference
    {
        /// <summary>
        /// The assembly reference string format.
        /// </summary>
        private const string AssemblyReferenceFormat = "{0}, Version={1}, Culture={2}, PublicKeyToken={3}";

        /// <summary>
        /// Gets or sets the reference name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the reference version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the reference culture.
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets the reference public key token.
        /// </summary>
        public string PublicKeyToken { get; set; }

        /// <summary>
        /// Returns the project reference string which is ready to be added in reference node
        /// of the project XML document.
        /// </summary>
        /// <returns>The project reference string in format: 'ASSEMBLY_NAME, Version=VERSION, Culture=CULTURE, PublicKeyToken=PUBLIC_KEY_TOKEN'.</returns>
        public override string ToString()
        {
            // With a null part the placeholder becomes empty, for example "Name, Version=,
            // Culture=neutral, PublicKeyToken=abc".
            return string.Format(AssemblyReferenceFormat, this.Name, this.Version, this.Culture, this.PublicKeyToken);
        }
    }
}
