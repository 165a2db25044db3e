// Stands in for the wizard framework's service provider (PersistentObjects.Extensions) that a
// wizard page is given when it is activated or left; the pages take no service from it.
namespace PersistentObjects.Extensions
{
    public interface IWizardServiceProvider
    {
    }
}
