namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that exposes solution item information.
    /// </summary>
    public interface ISolutionItem : ISolutionModelObject
    {
        //Properties
        /// <summary>
        /// Gets a value that represents the unique name of the solution item.
        /// </summary>
        string UniqueName { get; }

        /// <summary>
        /// Gets a value that represents the name of the solution item.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value that represents the full path to the entity.
        /// </summary>
        string FullPath { get; set; }

        /// <summary>
        /// Gets a value that indicates the type of the solution item.
        /// </summary>
        SolutionItemKind Kind { get; }

        /// <summary>
        /// Gets a value that represents the parent solution the item belongs to.
        /// </summary>
        ISolution Solution { get; }

        /// <summary>
        /// Gets a value that represents the containing solution directory the item belongs to, or null if none.
        /// </summary>
        ISolutionDirectory SolutionDirectory { get; }
    }
}
