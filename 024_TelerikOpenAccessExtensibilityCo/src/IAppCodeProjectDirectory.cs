namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_Code directory of a web project.
    /// </summary>
    public interface IAppCodeProjectDirectory : IWebDirectory
    {
    }
}
