/*
 * Checks that a hostspecific template can read a MetadataContainer passed as the host's Model
 * argument and write one partial class line for each persistent type. The template is preprocessed
 * to C#, compiled in memory and created by its Generated.EntityTemplate name, then given the host
 * and initialized before TransformText. Here the container is used directly, with no translators.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using Mono.TextTemplating;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Metadata;
using Xunit;

namespace Tests.CodeGeneration
{
    [Collection("TextTemplatingHost")]
    public class TemplateHostTests
    {
        [Fact]
        public void TemplateReadsTheModelArgumentAndWritesAClassPerPersistentType()
        {
            var model = new MetadataContainer("Shop");
            model.PersistentTypes.Add(new MetaPersistentType { Name = "Product" });
            var host = new TextTemplatingHost { TemplateFile = Path.Combine(Path.GetTempPath(), "Entities.tt") };
            host.Arguments["Model"] = new PropertyData(model, typeof(MetadataContainer));
            // The template casts the argument's value back to MetadataContainer through the static
            // CurrentHost, so the key and the type must match those set above.
            string template = "<#@ template hostspecific=\"true\" #>\n<# foreach (var t in ((Telerik.OpenAccess.Metadata.MetadataContainer)TextTemplatingHost.CurrentHost.Arguments[\"Model\"].Value).PersistentTypes) { #>public partial class <#= t.Name #> { }\n<# } #>";

            string language;
            string[] references;
            string code = new TemplatingEngine().PreprocessTemplate(template, host, "EntityTemplate", "Generated", out language, out references);
            var options = new CompilerParameters(host.StandardAssemblyReferences.Concat(new[] { "System.Core.dll" }).ToArray()) { GenerateInMemory = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, code);
            Assert.Empty(compiled.Errors);
            dynamic generator = compiled.CompiledAssembly.CreateInstance("Generated.EntityTemplate");
            generator.Host = host;
            generator.Initialize();

            // One persistent type gives exactly one line, and an empty container would give an
            // empty string.
            Assert.Equal("public partial class Product { }\n", generator.TransformText());
        }
    }
}
