namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for an ASPX SolutionExplorer item.
    /// </summary>
    public interface IWebPageFile : IProjectFile
    {
        //Properties
        /// <summary>
        /// Gets or sets a value that represents the page model.
        /// </summary>
        WebPageFileModel Model { get; set; }
    }
}
