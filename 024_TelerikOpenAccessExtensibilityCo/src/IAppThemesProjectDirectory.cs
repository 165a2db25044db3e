namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the App_Themes directory of a web project.
    /// </summary>
    public interface IAppThemesProjectDirectory : IWebDirectory
    {
    }
}
