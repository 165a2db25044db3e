/*
 * Runs T4 text templates through the Visual Studio text templating engine. Each Process call
 * builds a new host and loads it with the caller's options as template arguments. FileExtension
 * and Errors then read from the host of the most recent call, so Process must run before either is
 * read.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Microsoft.VisualStudio.TextTemplating;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    internal class CodeGenerationHelper : ICodeGenerationHelper
    {
        private readonly Microsoft.VisualStudio.TextTemplating.Engine engine = new Microsoft.VisualStudio.TextTemplating.Engine();

        TextTemplatingHost host;

        public string Process(string templateContent, Dictionary<string, IPropertyData> options)
        {
            // The host is replaced on each call, so arguments from an earlier call do not carry
            // over. The same engine instance is reused.
            host = new TextTemplatingHost();

            foreach (var option in options)
            {
                // Each option is copied into a PropertyData carrying its Value and Type, keyed by
                // the option name. A repeated key simply overwrites the earlier entry.
                host.Arguments[option.Key] = new Telerik.OpenAccess.CodeGeneration.PropertyData(option.Value.Value, option.Value.Type);
            }

            return engine.ProcessTemplate(templateContent, host);
        }

        public string FileExtension
        {
            get { return host.FileExtension; }
        }

        public CompilerErrorCollection Errors
        {
            get { return host.Errors; }
        }
    }
}
