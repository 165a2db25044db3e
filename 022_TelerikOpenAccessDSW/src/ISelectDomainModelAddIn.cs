using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The add-in of the wizard's SelectDomainModel step.
    /// </summary>
    public interface ISelectDomainModelAddIn : IAddIn
    {
    }
}
