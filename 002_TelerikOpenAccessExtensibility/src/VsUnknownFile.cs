using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project unknown file model object.
    /// </summary>
    public class VsUnknownFile : VsProjectFile
    {
        /// <summary>
        /// Initializes a new instance of <see cref="VsUnknownFile"/>.
        /// </summary>
        /// <param name="name">The project file item name.</param>
        public VsUnknownFile(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsUnknownFile"/>.
        /// </summary>
        /// <param name="name">The project file item name.</param>
        /// <param name="content">The content.</param>
        public VsUnknownFile(string name, string content)
            : base(name, content)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsUnknownFile"/>.
        /// </summary>
        /// <param name="name">The project file item name.</param>
        /// <param name="contentBytes">The content as bytes.</param>
        public VsUnknownFile(string name, byte[] contentBytes)
            : base(name, contentBytes)
        {
        }

        /// <summary>
        /// Gets the unknown file kind type.
        /// </summary>
        public override ProjectItemKind Kind
        {
            // Content loads lazily only if a models manager is registered for UnknownFile.
            // Otherwise it stays null.
            get { return ProjectItemKind.UnknownFile; }
        }
    }
}
