using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Encapsulates a visual studio project code file model object.
    /// </summary>
    public class VsCodeFile : VsProjectFile, ICodeFile
    {
        /// <summary>
        /// Initializes a new instance of <see cref="VsCodeFile"/>.
        /// </summary>
        /// <param name="name">The code file item name.</param>
        public VsCodeFile(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsCodeFile"/>.
        /// </summary>
        /// <param name="name">The code file item name.</param>
        /// <param name="content">The code content.</param>
        public VsCodeFile(string name, string content)
            : base(name, content)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VsCodeFile"/>.
        /// </summary>
        /// <param name="name">The code file item name.</param>
        /// <param name="contentBytes">The code content as bytes.</param>
        public VsCodeFile(string name, byte[] contentBytes)
            : base(name, contentBytes)
        {
        }

        /// <summary>
        /// Gets the code file kind type.
        /// </summary>
        public override ProjectItemKind Kind
        {
            // The kind selects the models manager that LoadModels uses to fill the content lazily.
            get { return ProjectItemKind.CodeFile; }
        }

        /// <summary>
        /// Disposes the model object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Adds nothing. VsProjectFile.Dispose clears the content caches.
            base.Dispose(disposing);
        }
    }
}
