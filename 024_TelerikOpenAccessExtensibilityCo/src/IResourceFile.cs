using System.Resources;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a Resource File SolutionExplorer item.
    /// </summary>
    public interface IResourceFile : IProjectFile
    {
        //Properties
        //Gets or sets a value that represents the model linked to this file.
        ResourceFileModel Model { get; set; }

        //Methods
        /// <summary>
        /// Submits the changes to the model to the underlying text model.
        /// </summary>
        void SubmitModelChanges();
    }
}
