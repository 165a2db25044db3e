/*
 * Contract for turning template text plus named option data into generated text, exposing a file
 * extension and a CompilerErrorCollection.
 */
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public interface ICodeGenerationHelper
    {
        string Process(string templateContent, Dictionary<string, IPropertyData> options);

        string FileExtension
        {
            get;
        }

        CompilerErrorCollection Errors
        {
            get;
        }
    }
}
