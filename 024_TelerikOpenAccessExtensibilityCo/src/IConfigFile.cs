using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the Config File SolutionExplorer item.
    /// </summary>
    public interface IConfigFile : IProjectFile
    {
        //Properties
        //Gets or sets a value that represents the model linked to this file.
        ConfigFileModel Model { get; set; }

        //Methods
        /// <summary>
        /// Submits the changes to the model to the underlying text model.
        /// </summary>
        void SubmitModelChanges();
    }
}
