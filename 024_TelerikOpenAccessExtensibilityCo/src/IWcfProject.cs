namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a VS WCF project.
    /// </summary>
    public interface IWcfProject : IProject
    {
    }
}
