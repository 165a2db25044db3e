namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a code file of a project.
    /// </summary>
    public interface ICodeFile : IProjectFile
    {
    }
}
