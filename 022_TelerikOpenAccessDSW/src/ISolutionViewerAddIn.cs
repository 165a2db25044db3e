using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The add-in of the wizard's SolutionViewer step.
    /// </summary>
    public interface ISolutionViewerAddIn : IAddIn
    {
    }
}
