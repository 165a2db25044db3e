// Stands in for the namespace Microsoft.VisualStudio.TemplateWizardInterface, named after its assembly
// and imported by the add-in; none of its members is called, this only makes the namespace exist.
namespace Microsoft.VisualStudio.TemplateWizardInterface
{
    internal static class AssemblyNamespace
    {
    }
}
