using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that exposes project information.
    /// </summary>
    public interface IProject : ISolutionItem
    {
        /// <summary>
        /// Gets a value that represents the name of the project.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Gets a value that represents the extension of the project.
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// Gets or sets a value that contains the build assembly name.
        /// </summary>
        string AssemblyName { get; set; }

        /// <summary>
        /// Gets a value that represents the folder of the project's build output.
        /// </summary>
        string OutputFolder { get; }

        /// <summary>
        /// Gets a value that represents the extension of the project's build output.
        /// </summary>
        string OutputFileExtension { get; }

        /// <summary>
        /// Gets a value that represents the name of the project's build output (without its path and extension).
        /// </summary>
        string OutputFileName { get; }

        /// <summary>
        /// Gets a value that the full file name of the project's build output.
        /// </summary>
        string OutputFileFullPath { get; }

        /// <summary>
        /// Gets or sets a value that contains the default namespace of the assembly build by the project.
        /// </summary>
        string DefaultNamespace { get; set; }

        /// <summary>
        /// Gets a value that represents the core language of the runtime resource.
        /// </summary>
        Language Language { get; }

        /// <summary>
        /// Gets a value that represents the template name of the base App_Code/App_Data folder.
        /// </summary>
        string TemplateName { get; }

        /// <summary>
        /// Gets or sets a value that represents the framework version it needs to resolve its assembly references.
        /// </summary>
        FrameworkVersion TargetFrameworkVersion { get; set; }

        /// <summary>
        /// Gets a collection of the <see cref="IProjectItem"/>s that belong directly to the project.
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

        /// <summary>
        /// Gets a collection of the <see cref="IProjectReference"/>s that belong directly to the project.
        /// </summary>
        IEnumerable<IProjectReference> ProjectReferences { get; }

        /// <summary>
        /// Adds a project reference to the project.
        /// </summary>
        /// <param name="projectReference">The project reference to be added to the project.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        void AddProjectReference(IProjectReference projectReference);

        /// <summary>
        /// Deletes the project reference from the project.
        /// </summary>
        /// <param name="projectReference">The project reference to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteProjectReference(IProjectReference projectReference);

        /// <summary>
        /// Deletes the project reference from the project.
        /// </summary>
        /// <param name="name">The name of the project reference to be deleted.</param>
        /// <remarks>
        /// Be sure to SubmitChanges() on the context that the project file item was created for.
        /// </remarks>
        bool DeleteProjectReference(string name);
    }
}
