/*
 * Checks the custom tool that generates code from an .rlinq model through a template the user
 * chooses. The test copies the sample solution and writes a small T4 template that loads the model
 * file as XML and emits a partial class per DomainClass, with an object property per property. It
 * saves a one-class, one-property model pointing at that template and calls Generate on a project
 * item taken from the DTE built over the copy. It then swaps in a template that cannot compile,
 * reruns the item's custom tool with console output captured, and expects an error naming the
 * .rlinq file.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using ProjectItem = EnvDTE.ProjectItem;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class CodeGeneratorTests
    {
        [Fact]
        public void CustomToolRunsTheModelsTemplateThroughTheTextTemplatingService()
        {
            string folder = Samples.CopyOfShop();
            string template = Path.Combine(folder, "Shop", "Entities.tt");
            // The template can only load the model if the generator replaces these two tokens with
            // the model file's path, which the expected output below relies on.
            File.WriteAllText(template, @"<#@ assembly name=""System.Xml"" #>
<#@ assembly name=""System.Xml.Linq"" #>
<#@ import namespace=""System.Linq"" #>
<#@ import namespace=""System.Xml.Linq"" #>
<# foreach (var c in XDocument.Load(@""$TemplatesRootPath$$ModelFile$"").Descendants().Where(e => e.Name.LocalName == ""DomainClass"")) { #>
public partial class <#= c.Attribute(""name"").Value #>
{
<# foreach (var p in c.Descendants().Where(e => e.Name.LocalName == ""property"")) { #>
    public object <#= p.Attribute(""name"").Value #> { get; set; }
<# } #>
}
<# } #>");
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel model;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("build"))
            {
                model = new DomainModel(store);
                DomainClass product = new DomainClass(store);
                product.Name = "Product";
                model.Types.Add(product);
                Property price = new Property(store);
                price.Name = "Price";
                product.Properties.Add(price);
                // These two settings point code generation at the template file written above, by
                // its full path.
                model.Settings.CodeGenerationSettings.UseCustomTemplate = true;
                model.Settings.CodeGenerationSettings.CustomTemplateFileName = template;
                transaction.Commit();
            }
            SerializationResult saved = new SerializationResult();
            // The model is written to disk before generating because the template reads the .rlinq
            // file itself with XDocument.Load.
            EntityDiagramsSerializationHelper.Instance.SaveModel(saved, model, rlinq);
            // The DTE is built over the copied folder, so the solution's first project contains
            // Shop.rlinq and its project item can be the generator's site.
            Dte dte = new Dte(folder);
            ProjectItem item = dte.Solution.Projects.Item(1).ProjectItems.Item("Shop.rlinq");
            // The generator reads the package through PackageManager.Package; this one returns a
            // null service locator and is cleared again after the run.
            PackageManager.Package = new LoadedPackage();

            var generator = new MetaModelTemplatedCodeGenerator();
            ((IObjectWithSite)generator).SetSite(item);
            // Generate allocates the output buffer, puts its pointer in output[0] and its length
            // in bytes in size; the bytes are copied to managed memory and decoded as UTF-8.
            IntPtr[] output = new IntPtr[1];
            uint size;
            ((IVsSingleFileGenerator)generator).Generate(rlinq, File.ReadAllText(rlinq), "Shop", output, out size, null);
            byte[] bytes = new byte[size];
            Marshal.Copy(output[0], bytes, 0, (int)size);
            string code = Encoding.UTF8.GetString(bytes);
            // A template that does not compile: the item's custom tool (the sample's MetaModelCodeGenerator,
            // as the package registers it) lists its error in the Error List.
            File.WriteAllText(template, "<#= NoSuchThing.Value #>");
            // Registering the generator type under its tool name lets RunCustomTool create it for
            // the item.
            dte.Shell.CodeGenerators[MetaModelTemplatedCodeGenerator.CodeGenToolName] = typeof(MetaModelTemplatedCodeGenerator);
            // Error-list entries come out on the console, so Console.Out is swapped for a
            // StringWriter and put back in finally even when the tool throws.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                ((ProjectItemStandIn)StandIn.Target(item)).RunCustomTool();
            }
            finally
            {
                Console.SetOut(console);
            }
            PackageManager.Package = null;

            // Carriage returns are removed so the template's line endings do not matter; Product
            // with Price gives one class holding one auto-property.
            Assert.Equal("public partial class Product\n{\n    public object Price { get; set; }\n}\n", code.Replace("\r", ""));
            // Regex.Escape keeps the path's backslashes and dots literal; the line number in
            // parentheses may be any digits.
            Assert.Matches("error list: EC_ERROR " + Regex.Escape(rlinq) + @"\(\d+\): .*NoSuchThing", printed.ToString());
        }

        /// <summary>
        /// Minimal package whose only member, the DSL service locator, is null.
        /// </summary>
        private class LoadedPackage : IDataPackage
        {
            public IDslServiceLocator DslPackageServiceLocator { get { return null; } }
        }
    }
}
