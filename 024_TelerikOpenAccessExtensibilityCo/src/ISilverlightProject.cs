namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a VS Silverlight project.
    /// </summary>
    public interface ISilverlightProject : IProject
    {
    }
}
