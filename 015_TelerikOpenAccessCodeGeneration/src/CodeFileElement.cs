using System.CodeDom;
using System.CodeDom.Compiler;

namespace Telerik.OpenAccess.CodeGeneration
{
    /// <summary>
    /// Base class for all code file elements, such as using statements, namespaces, classes, properties, methods, etc.
    /// </summary>
    public class CodeFileElement : CodeElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CodeFileElement" /> class and associates it with the specified 
        /// code file context.
        /// </summary>
        /// <param name="context">the code file context to associate the element with</param>
        internal CodeFileElement(LanguageContext context) : base(context) {
        }
    }
}
