// Stands in for Microsoft.VisualStudio.TextTemplating.VSHost.ITextTemplating (the VS text templating
// service); the rest of the T4 engine comes from the Mono.TextTemplating package (3.0.0). The code generation
// host only takes its assembly and namespace for the templates' references and imports.
namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
    public interface ITextTemplating
    {
    }
}
