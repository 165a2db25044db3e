using System.CodeDom;
using System.CodeDom.Compiler;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// a file context element (namespaces, using blocks, classes, etc.)
    /// </summary>
    internal class CodeFileContext : CodeFileElement
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="CodeFileContext" /> class and associates it with the specified 
		/// code file context.
		/// </summary>
		/// <param name="context">the code file context to associate the element with</param>
		internal CodeFileContext(LanguageContext context) : base(context) {
        }
    }
}
