namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that represents an reference in a project or website.
    /// </summary>
    public interface IProjectReference : ISolutionModelObject
    {
        // Properties
        /// <summary>
        /// Gets a value that represents the uniqure name of the reference.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value that represents the referenced project.
        /// </summary>
        IProject ReferencedProject { get; }

        /// <summary>
        /// Gets a value that represents the parent project.
        /// </summary>
        IProject ParentProject { get; }
    }
}
