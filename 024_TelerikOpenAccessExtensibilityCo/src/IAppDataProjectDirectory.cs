namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_Data directory of a web project.
    /// </summary>
    public interface IAppDataProjectDirectory : IWebDirectory
    {
    }
}
