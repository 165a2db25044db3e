using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that represents an item in a project. Can represent a project file, project directory or special project folder.
    /// </summary>
    public interface IProjectItem : ISolutionModelObject
    {
        // Properties
        /// <summary>
        /// Gets a value that represents the name of the project item.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value that represents the full path of the entity.
        /// </summary>
        string FullPath { get; }

        /// <summary>
        /// Gets a value that indicates the kind of the project item.
        /// </summary>
        ProjectItemKind Kind { get; }

        /// <summary>
        /// Gets a value that represents the project that the project item belongs to.
        /// </summary>
        IProject Project { get; }

        /// <summary>
        /// Gets a value that represents the parent project item.
        /// </summary>
        IProjectItem ParentItem { get; }

        /// <summary>
        /// Gets a value that represents the children project items.
        /// </summary>
        IEnumerable<IProjectItem> ProjectItems { get; }

        /// <summary>
        /// Adds a project item to the project.
        /// </summary>
        /// <param name="projectItem">The project item to be added to the project.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        void AddProjectItem(IProjectItem projectItem);

        /// <summary>
        /// Deletes the project item from the project.
        /// </summary>
        /// <param name="projectItem">The project item to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteProjectItem(IProjectItem projectItem);

        /// <summary>
        /// Deletes the project item from the project.
        /// </summary>
        /// <param name="name">The name of the project item to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteProjectItem(string name);
    }
}
