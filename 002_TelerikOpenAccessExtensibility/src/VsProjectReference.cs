using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project reference model object.
    /// </summary>
    public class VsProjectReference : VsSolutionModelObject, IProjectReference
    {
        private IProject referencedProject;

        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectReference"/>.
        /// </summary>
        /// <param name="name">The name of the reference.</param>
        public VsProjectReference(string name)
        {
            // A reference created by name has no ReferencedProject.
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsProjectReference"/>.
        /// </summary>
        /// <param name="referencedProject">The referenced project.</param>
        public VsProjectReference(IProject referencedProject)
        {
            // The name is taken from the project's AssemblyName. A null project leaves both the
            // project and the name null.
            ReferencedProject = referencedProject;
        }

        /// <summary>
        /// Gets the name of the project reference.
        /// </summary>
        public virtual string Name
        {
            get;
            protected internal set;
        }

        /// <summary>
        /// Gets the referenced project.
        /// </summary>
        public virtual IProject ReferencedProject
        {
            get { return referencedProject; }
            protected internal set
            {
                if (referencedProject != value)
                {
                    referencedProject = value;
                    // The name always follows the referenced project, and setting null clears it.
                    // No change events are raised and the state is not changed.
                    Name = value != null ? value.AssemblyName : null;
                }
            }
        }

        /// <summary>
        /// Gets the parent project of this reference.
        /// </summary>
        public virtual IProject ParentProject
        {
            get;
            protected internal set;
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                ParentProject = null;
                // Clearing the project also clears Name through the setter.
                ReferencedProject = null;
            }
        }
    }
}
