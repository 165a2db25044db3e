namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_GlobalResources directory of a web project.
    /// </summary>
    public interface IAppGlobalResourcesProjectDirectory : IWebDirectory
    {
    }
}
