namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the web server that runs a web project.
    /// </summary>
    public enum WebServer
    {
        /// <summary>
        /// The Visual Studio development server.
        /// </summary>
        Cassini,

        /// <summary>
        /// IIS Express.
        /// </summary>
        IISExpress
    }
}
