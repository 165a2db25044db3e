// Stands in for Microsoft.VisualStudio.TextTemplating.VSHost.ITextTemplating (the VS text templating
// service); the rest of the T4 engine comes from the Mono.TextTemplating package (3.0.0). The code generation
// host only takes its assembly and namespace for the templates' references and imports. The service
// itself (STextTemplating) is handed out by the host stand-in (Host/TextTemplatingService.cs).
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
    public interface ITextTemplating
    {
        string ProcessTemplate(string inputFile, string content, ITextTemplatingCallback callback = null, IVsHierarchy hierarchy = null);
    }

    public interface STextTemplating
    {
    }

    public interface ITextTemplatingCallback
    {
        void ErrorCallback(bool warning, string message, int line, int column);
    }
}
