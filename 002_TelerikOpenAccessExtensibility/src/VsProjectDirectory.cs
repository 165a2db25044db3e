using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project directory model object.
    /// </summary>
    public class VsProjectDirectory : VsProjectItem, IProjectDirectory
    {
        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectDirectory"/>.
        /// </summary>
        /// <param name="name">The project directory item name.</param>
        public VsProjectDirectory(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Gets the project directory item kind type.
        /// </summary>
        public override ProjectItemKind Kind
        {
            // Subclasses such as VsWebDirectory inherit this kind unless they override it.
            get { return ProjectItemKind.PhysicalFolder; }
        }
    }
}
