namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_LocalResources directory of a web project.
    /// </summary>
    public interface IAppLocalResourcesProjectDirectory : IWebDirectory
    {
    }
}
