namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a special directory of a web project.
    /// </summary>
    public interface IWebDirectory : IProjectDirectory
    {
    }
}
