using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that represents the Solution Explorer and exposes operations on the solution.
    /// </summary>
    public interface ISolution : ISolutionModelObject
    {
        /// <summary>
        /// Gets a unique string representing the project in the solution.
        /// </summary>
        /// <value>A unique string representing the project in the solution.</value>
        string Name { get; }

        /// <summary>
        /// Gets the name of the solution file without a file path.
        /// </summary>
        /// <value>The name of the solution file without a file path.</value>
        string FileName { get; }

        /// <summary>
        /// Gets a string representing the file extension of the solution.
        /// </summary>
        /// <value>A string representing the file extension of the solution.</value>
        string FileExtension { get; }

        /// <summary>
        /// Gets the full path to the solution project returned.
        /// </summary>
        /// <value>The full path to the solution project returned.</value>
        string FullPath { get; }

        /// <summary>
        /// Gets a collection of the <see cref="ISolutionItem"/> that belong to the solution.
        /// </summary>
        IEnumerable<ISolutionItem> SolutionItems { get; }

        /// <summary>
        /// Adds a solution item to the solution.
        /// </summary>
        /// <param name="solutionItem">The solution item to be added to the solution.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        void AddSolutionItem(ISolutionItem solutionItem);

        /// <summary>
        /// Deletes the solution item from the solution.
        /// </summary>
        /// <param name="solutionItem">The solution item to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteSolutionItem(ISolutionItem solutionItem);

        /// <summary>
        /// Deletes the solution item from the solution.
        /// </summary>
        /// <param name="name">The name of the solution item to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteSolutionItem(string name);
    }
}
