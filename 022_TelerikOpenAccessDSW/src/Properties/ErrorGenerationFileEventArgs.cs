using System;
using System.CodeDom.Compiler;

namespace Telerik.OpenAccess.DSW.Properties
{
    /// <summary>
    /// Tells which generated file failed and the errors of its template.
    /// </summary>
    public class ErrorGenerationFileEventArgs : EventArgs
    {
        public ErrorGenerationFileEventArgs(string fileName, CompilerErrorCollection errors)
        {
            this.FileName = fileName;
            this.Errors = errors;
        }

        public string FileName { get; private set; }

        public CompilerErrorCollection Errors { get; private set; }
    }
}
