/*
 * Builds a one-class metadata model, wraps it in a ModelContext with the C# translators, and
 * checks the text that a template reading that context writes. The template reaches the context
 * through the host's Model argument. It is preprocessed into C# source, compiled in memory and
 * created by its Generated.EntityTemplate name, then given the host and initialized before
 * TransformText runs. The class is in the TextTemplatingHost collection, so xUnit runs it one at a
 * time with the other tests that use the host's static CurrentHost.
 */
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using Mono.TextTemplating;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Metadata;
using Xunit;

namespace Tests.CodeGeneration
{
    [Collection("TextTemplatingHost")]
    public class ModelContextTemplateTests
    {
        [Fact]
        public void TemplateWritesTheEntityClassesTheTranslatorMakesOfTheMetadata()
        {
            var container = new MetadataContainer("Shop");
            var product = new MetaPersistentType { Name = "Product", Namespace = "Shop.Model" };
            product.Members.Add(new MetaPrimitiveMember("_name", "Name", new MetaPrimitiveType(typeof(string))));
            container.PersistentTypes.Add(product);
            // The translators turn the container into namespaces, classes and properties, and the
            // template only walks that output. The expected text therefore shows what they
            // produce.
            var model = new ModelContext(container, new ModelSettings(), ProjectLanguage.CSharp, new ContextClassTranslator(), new EntityClassesTranslator(), new AttributesTranslator());
            var host = new TextTemplatingHost { TemplateFile = Path.Combine(Path.GetTempPath(), "Entities.tt") };
            host.Arguments["Model"] = new PropertyData(model, typeof(ModelContext));
            string template = "<#@ template hostspecific=\"true\" #>\n<#@ import namespace=\"Telerik.OpenAccess.CodeGeneration\" #>\n<#@ import namespace=\"Telerik.OpenAccess.CodeGeneration.CSharp\" #>\n" +
                "<# foreach (var ns in ((ModelContext)TextTemplatingHost.CurrentHost.Arguments[\"Model\"].Value).Namespaces) foreach (var c in ns.Classes) { #>namespace <#= ns.Name #> { public partial class <#= c.Name #> {<# foreach (var p in c.Properties) { #> <#= p.PropertyAccessModifier.ToCode() #> <#= p.Type #> <#= p.Name #>;<# } #> } }\n<# } #>";

            string language;
            string[] references;
            string code = new TemplatingEngine().PreprocessTemplate(template, host, "EntityTemplate", "Generated", out language, out references);
            // The generated code uses the model types, so both of their assemblies are referenced
            // along with the host's standard references and System.Core for LINQ.
            var options = new CompilerParameters(host.StandardAssemblyReferences.Concat(new[] { "System.Core.dll", typeof(ModelContext).Assembly.Location, typeof(MetadataContainer).Assembly.Location }).ToArray()) { GenerateInMemory = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, code);
            Assert.Empty(compiled.Errors);
            dynamic generator = compiled.CompiledAssembly.CreateInstance("Generated.EntityTemplate");
            // Host is set before Initialize because the class of a hostspecific template expects a
            // host.
            generator.Host = host;
            generator.Initialize();

            // One namespace holding one class gives one line. The string member becomes its access
            // modifier, the type name String and Name.
            Assert.Equal("namespace Shop.Model { public partial class Product { public String Name; } }\n", generator.TransformText());
        }
    }
}
