/*
 * Runs the shipped C# default T4 template on variants of the Shop sample model and checks that the
 * code it writes compiles and holds the expected declarations. Each test copies the sample and
 * edits the rlinq XML by string replacement. It then processes the template either through
 * MetaModelTemplatedCodeGenerator as a custom tool, or directly with TemplatingEngine and a
 * TextTemplatingHost built on the Dte proxy as its service provider. The template's $ModelFile$
 * placeholder is replaced by the model's path, and the output is compiled with CSharpCodeProvider
 * against System.Core and the runtime assembly.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.CSharp;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using Mono.TextTemplating;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.CodeGeneration
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel. The first test here changes
    /// process-wide state: an environment variable, a registry value and PackageManager.Package.
    /// </summary>
    [Collection("TextTemplatingHost")]
    public class DefaultTemplateTests
    {
        [Fact]
        public void CustomToolWritesTheSampleModelsContextEntityClassesAndInterfacesThroughTheShippedDefaultTemplate()
        {
            string folder = Samples.CopyOfShop();
            // As the setup leaves it: the product's folder named in the registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            // The install folder points at the product folder four levels above the working
            // directory. The template paths below use the same relative root.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", Path.GetFullPath("../../../../product"));
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            // An interface of the model, with Product's property, that Product implements; Product names no namespace.
            Guid named = Guid.NewGuid();
            // Three replacements are made. The first drops the Namespace attribute of the item
            // whose Id starts as shown. The second gives Product an Interfaces attribute holding
            // the new id. The third adds interface INamed, with a Name member, before the closing
            // orm element. A Replace whose text is absent changes nothing, and the assertions then
            // fail instead.
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace("Namespace=\"ShopModelNS\" Id=\"2c1d", "Id=\"2c1d").Replace("Name=\"Product\" UseDefaultMapping=\"True\">", "Name=\"Product\" UseDefaultMapping=\"True\" Interfaces=\"" + named + "\">").Replace("  </orm>", "    <Item Kind=\"Telerik.OpenAccess.Metadata.MetaInterface\" TypeAccessModifier=\"Public\" Namespace=\"ShopModelNS\" Id=\"" + named + "\" Name=\"INamed\">"
                + "<Item Kind=\"Telerik.OpenAccess.Metadata.MetaPrimitiveMember\" PropertyName=\"Name\" Id=\"" + Guid.NewGuid() + "\" Name=\"_name\" ClrType=\"" + typeof(string).AssemblyQualifiedName + "\" /></Item>\n  </orm>"));
            Dte dte = new Dte(folder);
            EnvDTE.ProjectItem item = dte.Solution.Projects.Item(1).ProjectItems.Item("Shop.rlinq");
            // The generator takes its package from this static field, which is set back to null
            // once generation is done.
            PackageManager.Package = new LoadedPackage();

            // The generator is sited on the model's project item. Generate then writes its output
            // to unmanaged memory and stores the byte count in size.
            var generator = new MetaModelTemplatedCodeGenerator();
            ((IObjectWithSite)generator).SetSite(item);
            IntPtr[] output = new IntPtr[1];
            uint size;
            ((IVsSingleFileGenerator)generator).Generate(rlinq, File.ReadAllText(rlinq), "Shop", output, out size, null);
            // size bytes are copied out of the native buffer, decoded as UTF-8 and stripped of
            // carriage returns, so the assertions match on \n alone.
            byte[] bytes = new byte[size];
            Marshal.Copy(output[0], bytes, 0, (int)size);
            string code = Encoding.UTF8.GetString(bytes).Replace("\r", "");
            PackageManager.Package = null;

            Assert.Contains("public partial class ShopModel : OpenAccessContext", code);
            Assert.Contains("public IQueryable<Product> Products", code);
            // Product is still generated inside namespace ShopModelNS, and it declares INamed as
            // its interface.
            Assert.Contains("namespace ShopModelNS\n{\n    public partial class Product : INamed\n", code);
            Assert.Contains("public virtual string Name { get; set; }", code);
            Assert.Contains("public partial class Category\n", code);
            Assert.Contains("public partial interface INamed\n    {\n        string Name { get; set; }\n    }", code);
            // The code builds against the runtime, and part 015's host (I1), which imports EnvDTE into
            // every template, writes the same, as on a designer save into the file named, which the
            // project lists under the model's item.
            var options = new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location });
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, code).Errors);
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            // A second run through the host must give the same text. With newItemFullName set in
            // its session, it also writes that text to Shop.cs, which is then listed under the
            // rlinq item.
            var host = new TextTemplatingHost((System.IServiceProvider)dte.Proxy) { TemplateFile = rlinq };
            host.CreateSession();
            host.Session["newItemFullName"] = Path.Combine(folder, "Shop", "Shop.cs");
            // The ?. makes a null result fail the equality instead of throwing.
            Assert.Equal(code, new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), host)?.Replace("\r", ""));
            Assert.Equal(code, File.ReadAllText(Path.Combine(folder, "Shop", "Shop.cs")).Replace("\r", ""));
            Assert.NotNull(item.ProjectItems.Item("Shop.cs"));
        }

        [Fact]
        public void TheDefaultTemplatesContextOpensWithoutArgumentsOnTheModelFileThatItsAssemblyHolds()
        {
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            // The connection name added to ModelSettings is expected as the ConnectionString of a
            // context built with its parameterless constructor.
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace("<ModelSettings xmlns=\"\">", "<ModelSettings xmlns=\"\"><AppConfigConnectionPropertyName>ShopConnection</AppConfigConnectionPropertyName>"));
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            var host = new TextTemplatingHost((System.IServiceProvider)new Dte(folder).Proxy) { TemplateFile = rlinq };
            string code = new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), host);

            // Built as the project's build builds it: the model file a resource named after the file.
            var options = new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location });
            // The rlinq is embedded as a resource in the compiled assembly. The
            // default-constructed context is then expected to expose Product and Category as its
            // persistent types, in that order.
            options.EmbeddedResources.Add(rlinq);
            var context = (OpenAccessContext)Activator.CreateInstance(new CSharpCodeProvider().CompileAssemblyFromSource(options, code).CompiledAssembly.GetType("ShopModelNS.ShopModel"));
            Assert.Equal("ShopConnection", context.ConnectionString);
            Assert.Equal(new[] { "ShopModelNS.Product", "ShopModelNS.Category" }, context.Metadata.PersistentTypes.Select(t => t.FullName));
        }

        [Fact]
        public void TheDefaultTemplatesCodeOfAModelWithAToManyAssociationBuilds()
        {
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            // Category's Products: an IList<Product>, whose System.Collections.Generic only the code namespace imports.
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace("Name=\"Category\" UseDefaultMapping=\"True\" />", "Name=\"Category\" UseDefaultMapping=\"True\"><Item Kind=\"Telerik.OpenAccess.Metadata.MetaNavigationMember\" Multiplicity=\"Many\" PropertyName=\"Products\" Id=\"" + Guid.NewGuid() + "\" Name=\"_products\" MemberType=\"2c1d69e6-1d60-4218-9c50-7d1b08ff1a01\" /></Item>"));
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            string code = new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), new TextTemplatingHost((System.IServiceProvider)new Dte(folder).Proxy) { TemplateFile = rlinq });

            // Compiling the code without an added using confirms that the generated file imports
            // the namespace IList needs.
            Assert.Contains("IList<Product> Products", code);
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location }), code).Errors);
        }

        [Fact]
        public void TheDefaultTemplatesCodeOfAModelWithoutDefaultNamespaceWhoseTypesNameNoneBuilds()
        {
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            // As a converted classic model of classes outside any namespace: the context in the project's root namespace.
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace(" Namespace=\"ShopModelNS\"", "").Replace(" DefaultNamespace=\"ShopModelNS\"", "").Replace("<domainContainer name=\"ShopModel\"", "<domainContainer name=\"ShopModel\" namespace=\"Shop\""));
            // Both Namespace and DefaultNamespace are removed and the domainContainer gets
            // namespace Shop; only a clean compile is asserted.
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            string code = new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), new TextTemplatingHost((System.IServiceProvider)new Dte(folder).Proxy) { TemplateFile = rlinq });

            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location }), code).Errors);
        }

        [Fact]
        public void TheDefaultTemplateWritesTheNewItemOfAModelFileThatNoProjectLists()
        {
            string folder = Samples.CopyOfShop();
            // A copy of the model beside the project's, which the project does not list.
            string rlinq = Path.Combine(folder, "Shop", "Copy.rlinq");
            // File.Copy throws if Copy.rlinq already exists in the folder.
            File.Copy(Path.Combine(folder, "Shop", "Shop.rlinq"), rlinq);
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            var host = new TextTemplatingHost((System.IServiceProvider)new Dte(folder).Proxy) { TemplateFile = rlinq };
            host.CreateSession();
            host.Session["newItemFullName"] = Path.Combine(folder, "Shop", "Copy.cs");
            string code = new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), host);

            Assert.Contains("public partial class ShopModel : OpenAccessContext", code);
            // The file is written to the path in newItemFullName even though no project item owns
            // the model. It matches the returned text exactly, carriage returns included.
            Assert.Equal(code, File.ReadAllText(Path.Combine(folder, "Shop", "Copy.cs")));
        }

        /// <summary>
        /// The minimal package the generator is given; its service locator is null.
        /// </summary>
        private class LoadedPackage : IDataPackage
        {
            public IDslServiceLocator DslPackageServiceLocator { get { return null; } }
        }
    }
}
