using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The add-in of the wizard's ServiceGeneration step.
    /// </summary>
    public interface IServiceGenerationAddIn : IAddIn
    {
    }
}
