namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a VS Windows Forms project.
    /// </summary>
    public interface IWindowsProject : IProject
    {
    }
}
