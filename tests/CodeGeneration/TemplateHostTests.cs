/*
 * Tests the text-templating host in two ways. The first test preprocesses a host-specific template
 * into C# source, compiles it in memory, gives the generated class the host whose Arguments carry
 * the model, and checks the text written for each persistent type. The second test skips the
 * engine's own directive handling. It asks a subclass of the model directive processor for the
 * code it would inject, wraps that code in a class by hand, compiles it, and checks that
 * Initialize loads the model of a copied config file. The template reads the host through the
 * static TextTemplatingHost.CurrentHost, and the collection attribute stops these tests from
 * running in parallel with other tests of the same collection.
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
            // "Model" is the key that the template text looks up in Arguments; the template reads
            // the wrapped object back through Value and casts it to MetadataContainer.
            host.Arguments["Model"] = new PropertyData(model, typeof(MetadataContainer));
            // hostspecific="true" gives the generated class the Host property that is set below.
            // The foreach writes "public partial class X { }\n" once per persistent type, so with
            // the single type Product the output is exactly the string asserted at the end.
            string template = "<#@ template hostspecific=\"true\" #>\n<# foreach (var t in ((Telerik.OpenAccess.Metadata.MetadataContainer)TextTemplatingHost.CurrentHost.Arguments[\"Model\"].Value).PersistentTypes) { #>public partial class <#= t.Name #> { }\n<# } #>";

            string language;
            string[] references;
            // PreprocessTemplate does not run the template; it returns C# source of class
            // EntityTemplate in namespace Generated. The language and references outputs are not
            // used.
            string code = new TemplatingEngine().PreprocessTemplate(template, host, "EntityTemplate", "Generated", out language, out references);
            // GenerateInMemory lets CompiledAssembly load the result directly, with no output
            // file.
            var options = new CompilerParameters(host.StandardAssemblyReferences.Concat(new[] { "System.Core.dll" }).ToArray()) { GenerateInMemory = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, code);
            // CompilerErrorCollection also holds warnings, so a warning fails the test as well. A
            // failure stops the test here, before CreateInstance could return null.
            Assert.Empty(compiled.Errors);
            // The type name joins the namespace and class name given to PreprocessTemplate.
            // dynamic lets the test reach Host, Initialize and TransformText without referencing
            // the generated type.
            dynamic generator = compiled.CompiledAssembly.CreateInstance("Generated.EntityTemplate");
            generator.Host = host;
            generator.Initialize();

            Assert.Equal("public partial class Product { }\n", generator.TransformText());
        }

        /// <summary>
        /// The code that the dom directive adds to a template's class, as the engine places it: its
        /// members in the class and its initialization code in Initialize. (The engine's own directive
        /// handling is left out: Mono's stops at the processor's required ConfigFile.)
        /// </summary>
        [Fact]
        public void DomDirectiveGivesTheTemplateTheModelOfItsConfigFile()
        {
            // A random file name keeps runs from colliding, and File.Copy, which does not
            // overwrite by default, cannot fail on a leftover file.
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rlinq");
            // The relative path climbs four folders from the test output folder to the sample
            // model. The directive reads only the copy, so the sample is left unchanged.
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../samples/Shop/Shop/Shop.rlinq"), config);
            var host = new TextTemplatingHost { TemplateFile = Path.Combine(Path.GetTempPath(), "Entities.tt") };
            var processor = new DomProcessor();
            processor.Initialize(host);
            // StartProcessingRun is called before any code is requested, with the C# provider,
            // empty template contents and a fresh error collection.
            processor.StartProcessingRun(new CSharpCodeProvider(), string.Empty, new CompilerErrorCollection());
            // The Transform part supplies the class members, including the Model property read
            // below. The PostInitialization part goes inside Initialize, matching where the engine
            // places each part.
            string code = "using System; using Microsoft.VisualStudio.TextTemplating; namespace Generated { public class EntityTemplate {\n"
                + processor.Code("Transform", config) + "public void Initialize() {\n" + processor.Code("PostInitialization", config) + "}\n} }";

            // The references cover the types that the injected code uses: the metadata assembly
            // and the assembly of ITextTemplatingEngineHost are found by their Location.
            var options = new CompilerParameters(new[] { "System.dll", "System.Xml.dll", typeof(MetadataContainer).Assembly.Location, typeof(Microsoft.VisualStudio.TextTemplating.ITextTemplatingEngineHost).Assembly.Location }) { GenerateInMemory = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, code);
            Assert.Empty(compiled.Errors);
            dynamic generator = compiled.CompiledAssembly.CreateInstance("Generated.EntityTemplate");
            generator.Initialize();

            MetadataContainer model = generator.Model;
            // The expected names and their order are those of the sample's model file.
            Assert.Equal(new[] { "Product", "Category" }, model.PersistentTypes.Select(t => t.Name));
        }

        private class DomProcessor : MetaModelDirectiveProcessor
        {
            /// <summary>
            /// Any part other than "Transform" yields the post-initialization code. ConfigFile is
            /// the processor's required parameter, and each provided name maps to itself, so the
            /// generated members keep the names Model, ServiceProvider and TemplatingHost.
            /// </summary>
            public string Code(string part, string config)
            {
                var requires = new System.Collections.Generic.Dictionary<string, string> { { "ConfigFile", config } };
                var provides = new System.Collections.Generic.Dictionary<string, string> { { "Model", "Model" }, { "ServiceProvider", "ServiceProvider" }, { "TemplatingHost", "TemplatingHost" } };
                var code = new System.Text.StringBuilder();
                if (part == "Transform")
                {
                    // "dom" is passed as the directive name to both generators.
                    this.GenerateTransformCode("dom", code, new CSharpCodeProvider(), requires, provides);
                }
                else
                {
                    this.GeneratePostInitializationCode("dom", code, new CSharpCodeProvider(), requires, provides);
                }
                return code.ToString();
            }
        }
    }
}
