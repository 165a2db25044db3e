using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines an entity that exposes the solution folder information.
    /// </summary>
    public interface ISolutionDirectory : ISolutionItem
    {
        /// <summary>
        /// Gets a collection of project files that belong to the solution directory.
        /// </summary>
        IEnumerable<IProjectFile> ProjectFiles { get; }

        /// <summary>
        /// Adds a project file to the solution directory.
        /// </summary>
        /// <param name="projectFile">The project item to be added to the solution.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        void AddProjectFile(IProjectFile projectFile);

        /// <summary>
        /// Deletes the project file from the solution directory.
        /// </summary>
        /// <param name="projectFile">The project item to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteProjectFile(IProjectFile projectFile);

        /// <summary>
        /// Deletes the project file from the solution directory.
        /// </summary>
        /// <param name="name">The name of the project file to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteProjectFile(string name);

        /// <summary>
        /// Gets a collection of the solution items that belong directly to the solution.
        /// </summary>
        IEnumerable<ISolutionItem> SolutionItems { get; }

        /// <summary>
        /// Adds a solution folder to the solution.
        /// </summary>
        /// <param name="solutionItem">The solution folder to be added to the solution.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        void AddSolutionItem(ISolutionItem solutionItem);

        /// <summary>
        /// Deletes the solution folder from the solution.
        /// </summary>
        /// <param name="solutionItem">The solution folder to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteSolutionItem(ISolutionItem solutionItem);

        /// <summary>
        /// Deletes the solution folder from the solution.
        /// </summary>
        /// <param name="name">The name of the solution folder to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteSolutionItem(string name);
    }
}
