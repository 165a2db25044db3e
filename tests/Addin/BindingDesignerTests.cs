/*
 * Exercises the add-in's data binding design time. Most tests build a temporary solution with one
 * project and a compiled output, open it through NewStart's Dte, and then call the object
 * provider's designer verb, DesignTimeHelper.GetProxyTypes, or the data context wizard's Page2.
 * Types that are not referenced directly are reached by full name through reflection on the add-in
 * assembly. The interactive test drives its modal form with a WinForms timer whose Tick runs on
 * the UI thread while the modal call blocks; the handler reads controls by name and clicks a
 * button to end the form. NewStart is disposed in finally blocks so a failing step still tears it
 * down.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.CSharp;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class BindingDesignerTests
    {
        /// <summary>
        /// The provider's first designer verb must offer three things: the output's class that
        /// implements both provider interfaces, as a helper type qualified with the assembly name;
        /// the persistent class Product; and, among the proxy's four methods, just the two that
        /// return a ChangeSet and take nothing. After Finish, the chosen values must be written
        /// back onto the ObjectProvider.
        /// </summary>
        [Fact]
        public void TheProviderVerbOffersTheBuiltProjectsPersistentClassHelperAndWebMethodsAndSetsThem()
        {
            // A new GUID-named folder under the temp path per run, so runs do not share files.
            string folder = Path.Combine(Path.GetTempPath(), "binding-" + Guid.NewGuid().ToString("N"));
            // The output is named after its folder: the form resolves a helper's type by its assembly's name, which other tests' outputs share.
            string name = Path.GetFileName(folder);
            // The proxy source is written into Web References\BarnService below; bin\Debug matches
            // the project's OutputPath.
            Directory.CreateDirectory(Path.Combine(folder, "Shop", "Web References", "BarnService"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop", "bin", "Debug"));
            // A one-project solution whose relative path Shop\Shop.csproj must match the folders
            // created above.
            File.WriteAllText(Path.Combine(folder, "Shop.sln"), "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Shop\", \"Shop\\Shop.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n");
            // The project file names its assembly after the folder, lists the proxy as a Compile
            // item that depends on its map file, and sets OpenAccess_ConfigFile and
            // OpenAccess_Enhancing in its UserProperties.
            File.WriteAllText(Path.Combine(folder, "Shop", "Shop.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>" + name + "</AssemblyName><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
                "<ItemGroup><Compile Include=\"Product.cs\" /><None Include=\"App.config\" />" +
                "<Compile Include=\"Web References\\BarnService\\Reference.cs\"><DependentUpon>Reference.map</DependentUpon></Compile>" +
                "<None Include=\"Web References\\BarnService\\Reference.map\"><Generator>MSDiscoCodeGenerator</Generator><LastGenOutput>Reference.cs</LastGenOutput></None></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_Enhancing=\"True\" /></VisualStudio></ProjectExtensions></Project>");
            // The web reference's proxy as Visual Studio generates it: two web methods (they give a ChangeSet and take nothing) and two other methods.
            File.WriteAllText(Path.Combine(folder, "Shop", "Web References", "BarnService", "Reference.cs"), "namespace Shop.BarnService\n{\n    public partial class ObjectContainerService\n    {\n" +
                "        public ChangeSet GetBarns() { return null; }\n        public ChangeSet GetProducts() { return null; }\n        public void Commit(ChangeSet changes) { }\n        public string Ping() { return null; }\n    }\n\n    public partial class ChangeSet\n    {\n    }\n}\n");
            // The project's output as the build and the enhancer leave it.
            CompilerParameters options = new CompilerParameters(new[] { typeof(PersistentAttribute).Assembly.Location }, Path.Combine(folder, "Shop", "bin", "Debug", name + ".dll"));
            // Only Product and ObjectContainerProvider1 go into the output; Reference.cs is not
            // compiled, so the web methods offered can only come from the proxy's source file.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "[assembly: Telerik.OpenAccess.RT.EnhancedEx]\nnamespace Shop\n{\n    [Telerik.OpenAccess.Persistent]\n    public class Product\n    {\n        public string Name { get; set; }\n    }\n\n" +
                "    public class ObjectContainerProvider1 : Telerik.OpenAccess.Util.IObjectScopeProvider, Telerik.OpenAccess.Util.IObjectContainerProvider\n    {\n    }\n}\n");
            // CompilerResults.Errors also holds warnings, so this fails on any diagnostic, not
            // just on errors.
            Assert.Empty(built.Errors);
            NewStart start = new NewStart();
            Dte dte = start.Dte;
            // The solution is opened before the verb runs; the helper, class and web method lists
            // asserted below all come from this project's files and output.
            dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));

            // Mono's designer surface cannot be disposed, so it is left to the collector.
            IDesignerHost host = (IDesignerHost)new DesignSurface(typeof(Form)).GetService(typeof(IDesignerHost));
            // Creating the component with host.Container sites it on the design surface, which is
            // what lets host.GetDesigner return its designer below.
            ObjectProvider provider = new ObjectProvider(host.Container);
            // Filled by the tick handler; they stay null if no modal form ever appears, and the
            // assertions then fail.
            string[] offered = null;
            string[] webMethods = null;
            // A Windows Forms timer ticks on the UI thread, which keeps pumping messages while the
            // verb's modal form is open.
            Timer timer = new Timer { Interval = 100 };
            // Finishes the provider form as a user would: with what it preselected, but Request's second web method.
            timer.Tick += (s, e) =>
            {
                // The newest modal open form is taken as the provider form; until one exists, each
                // tick does nothing and the timer keeps running.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (form != null)
                {
                    // Stopped first so no later tick acts on this form again while the click below
                    // closes it.
                    timer.Stop();
                    // Helper type first, then persistent class, the order the first assertion
                    // expects; Single requires each name to match exactly one combo box anywhere
                    // in the form.
                    offered = new[] { "comboBoxHelperTypes", "comboPersClass" }.Select(n => form.Controls.Find(n, true).Cast<ComboBox>().Single().Text).ToArray();
                    // The result type is switched to Request before the web method list is read
                    // and a method is chosen.
                    form.Controls.Find("comboBoxResultType", true).Cast<ComboBox>().Single().SelectedItem = "Request";
                    ComboBox webMethod = form.Controls.Find("comboBoxWebMethod", true).Cast<ComboBox>().Single();
                    // Copied out here because the form is gone once the click ends it.
                    webMethods = webMethod.Items.Cast<string>().ToArray();
                    webMethod.SelectedItem = "Shop.BarnService.ObjectContainerService.GetProducts";
                    // Finish is refused while no web method is chosen: the form is cancelled then.
                    form.Controls.Find(webMethod.SelectedIndex < 0 ? "buttonCancel" : "buttonFinish", true).Cast<Button>().Single().PerformClick();
                }
            };
            timer.Start();
            try
            {
                // Invoke returns only after the modal form closes, which the tick handler brings
                // about.
                host.GetDesigner(provider).Verbs[0].Invoke();
            }
            finally
            {
                // The surface's root form stays among the open forms until disposed.
                host.RootComponent.Dispose();
                // Runs even if the verb throws.
                start.Dispose();
            }

            // The helper type is assembly-qualified with the folder-derived name, such as
            // "Shop.ObjectContainerProvider1, binding-<guid>"; the persistent class is given by
            // its full name alone.
            Assert.Equal(new[] { "Shop.ObjectContainerProvider1, " + name, "Shop.Product" }, offered);
            Assert.Equal(new[] { "Shop.BarnService.ObjectContainerService.GetBarns", "Shop.BarnService.ObjectContainerService.GetProducts" }, webMethods);
            Assert.Equal("Shop.ObjectContainerProvider1, " + name, provider.ObjectContextProviderTypeName);
            // BaseType is a resolved Type here, not a string, so Product must have been loadable
            // from the built output.
            Assert.Equal("Shop.Product", provider.BaseType.FullName);
            Assert.Equal(ObjectProvider.ResultMethodType.Request, provider.ResultMethod);
            Assert.Equal("Shop.BarnService.ObjectContainerService.GetProducts", provider.RequestName);
        }

        /// <summary>
        /// A context that exposes IQueryable&lt;Product&gt; must not disturb Product's entry:
        /// GetProxyTypes must run through without an exception and still key Product by its full
        /// name.
        /// </summary>
        [Fact]
        public void APersistentClassThatAContextAlsoQueriesIsDescribedOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), "binding-" + Guid.NewGuid().ToString("N"));
            string name = Path.GetFileName(folder);
            Directory.CreateDirectory(Path.Combine(folder, "Shop", "bin", "Debug"));
            File.WriteAllText(Path.Combine(folder, "Shop.sln"), "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Shop\", \"Shop\\Shop.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n");
            File.WriteAllText(Path.Combine(folder, "Shop", "Shop.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>" + name + "</AssemblyName><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
                "<ItemGroup><Compile Include=\"Product.cs\" /></ItemGroup><ProjectExtensions><VisualStudio><UserProperties OpenAccess_Enhancing=\"True\" /></VisualStudio></ProjectExtensions></Project>");
            // An enhanced output whose context offers its persistent class as a queryable property.
            CompilerParameters options = new CompilerParameters(new[] { typeof(PersistentAttribute).Assembly.Location, "System.Core.dll" }, Path.Combine(folder, "Shop", "bin", "Debug", name + ".dll"));
            // System.Core.dll is in the references because the context's property is typed
            // System.Linq.IQueryable<Product>.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "[assembly: Telerik.OpenAccess.RT.EnhancedEx]\nnamespace Shop\n{\n    [Telerik.OpenAccess.Persistent]\n    public class Product\n    {\n        public string Name { get; set; }\n    }\n\n" +
                "    public class ShopContext : Telerik.OpenAccess.OpenAccessContextBase\n    {\n        public ShopContext() : base(null, null, null) { }\n\n        public System.Linq.IQueryable<Product> Products { get { return null; } }\n    }\n}\n");
            Assert.Empty(built.Errors);
            NewStart start = new NewStart();
            // Assigned inside the try; reading it after the try/finally compiles because control
            // only gets there when the assignment ran.
            IDictionary types;
            try
            {
                start.Dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));
                // GetProxyTypes is invoked as a static method with no arguments, hence the two
                // nulls, and its result is cast to IDictionary.
                types = (IDictionary)typeof(OpenAccessAddin80).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.Core.DesignTimeHelper").GetMethod("GetProxyTypes").Invoke(null, null);
            }
            finally
            {
                start.Dispose();
            }

            Assert.Contains("Shop.Product", types.Keys.Cast<string>());
        }

        /// <summary>
        /// FormParameter is created through Activator with nonPublic set to true, which also
        /// reaches a non-public parameterless constructor. Reading SelectStatement must leave the
        /// two values set before it unchanged.
        /// </summary>
        [Fact]
        public void ReadingTheQueryTextKeepsTheScopeAndResultTypeSet()
        {
            Type parameterType = typeof(OpenAccessAddin80).Assembly.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext.FormParameter");
            object parameters = Activator.CreateInstance(parameterType, true);
            parameterType.GetProperty("UsePrivateScope").SetValue(parameters, false);
            parameterType.GetProperty("ResultType").SetValue(parameters, "Query");

            // The statement getter runs first here, so the next two assertions show it did not
            // reset UsePrivateScope or ResultType.
            Assert.Equal("SELECT * FROM %AliasName%Extent AS x", parameterType.GetProperty("SelectStatement").GetValue(parameters));
            Assert.Equal(false, parameterType.GetProperty("UsePrivateScope").GetValue(parameters));
            Assert.Equal("Query", parameterType.GetProperty("ResultType").GetValue(parameters));
        }

        /// <summary>
        /// Page2 is set up for the copied sample, whose project has no web services, and must then
        /// preselect creating a new helper.
        /// </summary>
        [Fact]
        public void TheContextWizardsHelperPageOffersToCreateAHelperInAProjectWithoutWebServices()
        {
            string folder = Samples.CopyOfShop();
            NewStart start = new NewStart();
            RadioButton create;
            try
            {
                start.Dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));
                System.Reflection.Assembly addin = typeof(OpenAccessAddin80).Assembly;
                // The wizard is created by reflection and cast to the wizard library's base type,
                // which Page2's Initialize and InitializeParam both take.
                InsideVSNet.WizardLibrary.WizardLibrary wizard = (InsideVSNet.WizardLibrary.WizardLibrary)Activator.CreateInstance(addin.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext.Wizard"), true);
                Type pageType = addin.GetType("Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext.Page2");
                object page = Activator.CreateInstance(pageType, true);
                // Initialize runs before InitializeParam, the order in which the page is given the
                // wizard and then its parameters.
                pageType.GetMethod("Initialize").Invoke(page, new object[] { wizard });

                pageType.GetMethod("InitializeParam").Invoke(page, new object[] { wizard });
                // searchAllChildren false looks only at the page's direct children; [0] throws
                // IndexOutOfRangeException if the button is not there.
                create = (RadioButton)((Control)page).Controls.Find("radioButtonCreate", false)[0];
            }
            finally
            {
                start.Dispose();
            }

            // No helper exists yet, so creating one is chosen.
            Assert.True(create.Checked);
        }
    }
}
