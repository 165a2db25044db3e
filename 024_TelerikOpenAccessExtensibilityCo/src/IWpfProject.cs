namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a VS WPF project.
    /// </summary>
    public interface IWpfProject : IProject
    {
    }
}
