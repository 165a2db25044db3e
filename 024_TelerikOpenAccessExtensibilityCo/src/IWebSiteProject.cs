namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a VS website project.
    /// </summary>
    public interface IWebSiteProject : IProject
    {
        //Properties
        /// <summary>
        /// Gets or sets a value representing the port of the website.
        /// </summary>
        int Port { get; set; }

        //Methods
        /// <summary>
        /// Adds the specified web directory to the project.
        /// </summary>
        /// <param name="directory">The directory to be added.</param>
        void AddWebDirectory(IWebDirectory directory);

        /// <summary>
        /// Adds the web directory with the specified name to the project.
        /// </summary>
        /// <param name="directoryName">The name of the directory to be added.</param>
        IWebDirectory AddWebDirectory(string directoryName);
    }
}
