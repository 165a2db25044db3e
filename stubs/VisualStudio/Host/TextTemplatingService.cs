// Stand-in for Visual Studio's text templating service (STextTemplating): the template is turned into
// a C# class by Mono.TextTemplating's engine, compiled in memory by CodeDom's C# compiler and run;
// errors, and an exception the template's directives or the template throw, go to the caller's callback.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Mono.TextTemplating;

namespace VisualStudioStandIn
{
    public class TextTemplatingService : ITextTemplating, STextTemplating
    {
        public string ProcessTemplate(string inputFile, string content, ITextTemplatingCallback callback = null, IVsHierarchy hierarchy = null)
        {
            Host host = new Host(inputFile);
            string language = null;
            string[] references = null;
            string code = null;
            try
            {
                code = new TemplatingEngine().PreprocessTemplate(content, host, "GeneratedTextTransformation", "Microsoft.VisualStudio.TextTemplating", out language, out references);
            }
            catch (Exception e)
            {
                host.Errors.Add(new CompilerError(inputFile, 0, 0, null, e.ToString()));
            }
            CompilerErrorCollection errors = host.Errors;
            string output = string.Empty;
            if (!errors.HasErrors)
            {
                string[] assemblies = references.Select(((ITextTemplatingEngineHost)host).ResolveAssemblyReference)
                    .Concat(new[] { "System.dll", "System.Core.dll", typeof(ITextTemplatingEngineHost).Assembly.Location }).Distinct().ToArray();
                CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(assemblies) { GenerateInMemory = true }, code);
                errors = compiled.Errors;
                if (!errors.HasErrors)
                {
                    object transformation = compiled.CompiledAssembly.CreateInstance("Microsoft.VisualStudio.TextTemplating.GeneratedTextTransformation");
                    Type type = transformation.GetType();
                    PropertyInfo hostProperty = type.GetProperty("Host");
                    if (hostProperty != null)
                    {
                        hostProperty.SetValue(transformation, host);
                    }
                    errors = (CompilerErrorCollection)type.GetProperty("Errors", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(transformation);
                    try
                    {
                        type.GetMethod("Initialize").Invoke(transformation, null);
                        output = (string)type.GetMethod("TransformText").Invoke(transformation, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        errors.Add(new CompilerError(inputFile, 0, 0, null, e.InnerException.ToString()));
                    }
                }
            }
            foreach (CompilerError error in errors)
            {
                if (callback != null)
                {
                    callback.ErrorCallback(error.IsWarning, error.ErrorText, error.Line, error.Column);
                }
            }
            return output;
        }

        private sealed class Host : TemplateGenerator
        {
            public Host(string templateFile)
            {
                this.TemplateFile = templateFile;
                // As Visual Studio finds an assembly a template names in its own folders.
                this.ReferencePaths.Add(AppDomain.CurrentDomain.BaseDirectory);
                // As Visual Studio registers the directive processors that the installed packages
                // declare: here the packages are the classes of the assemblies loaded.
                foreach (ProvideDirectiveProcessorAttribute processor in AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == typeof(ProvideDirectiveProcessorAttribute).Assembly.GetName().Name))
                    .SelectMany(TypesOf).SelectMany(t => t.GetCustomAttributes(typeof(ProvideDirectiveProcessorAttribute), false)))
                {
                    this.AddDirectiveProcessor(processor.Name, processor.Type.FullName, processor.Type.Assembly.Location);
                }
            }

            // the types that load: those that name types missing here (WPF's under Mono) do not
            private static IEnumerable<Type> TypesOf(Assembly assembly)
            {
                try
                {
                    return assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t != null);
                }
            }

            /// <summary>Visual Studio's modeling text templating assembly is the modeling stand-in.</summary>
            protected override string ResolveAssemblyReference(string assemblyReference)
            {
                return assemblyReference.StartsWith("Microsoft.VisualStudio.TextTemplating.Modeling", StringComparison.Ordinal)
                    ? typeof(ModelingTextTransformation).Assembly.Location
                    : base.ResolveAssemblyReference(assemblyReference);
            }
        }
    }
}
