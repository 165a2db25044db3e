namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a directory of a project.
    /// </summary>
    public interface IProjectDirectory : IProjectItem
    {
    }
}
