namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for the Bin directory of a web project.
    /// </summary>
    public interface IBinProjectDirectory : IWebDirectory
    {
    }
}
