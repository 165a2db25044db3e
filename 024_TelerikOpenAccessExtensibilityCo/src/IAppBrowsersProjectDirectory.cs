namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_Browsers directory of a web project.
    /// </summary>
    public interface IAppBrowsersProjectDirectory : IWebDirectory
    {
    }
}
