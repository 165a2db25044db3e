namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_WebReferences directory of a web project.
    /// </summary>
    public interface IAppWebReferencesProjectDirectory : IWebDirectory
    {
    }
}
