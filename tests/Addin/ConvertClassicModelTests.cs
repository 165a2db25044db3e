/*
 * Converts a classic project into a model and checks what the conversion leaves behind. Convert
 * turns a copy of the sample into a classic reverse-mapped project, compiles its output with
 * App.config embedded, and calls the update controller's ShuwUpgradeProjectView. A timer reads the
 * modal upgrade view's items and confirms the view. The tests then read the .rlinq model, the
 * regenerated scope provider, the project file, App.config and the update log.
 * ServiceLocator.ServiceProvider is shared static state: Convert points it at the Dte's proxy for
 * the call and restores the previous value in a finally block.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class ConvertClassicModelTests
    {
        /// <summary>A classic reverse-mapped copy of the sample, its backend configuration and mappings as given, built and converted; the upgrade view's items.</summary>
        private static string[] Convert(string backendConfiguration, string mappings, out string project, string backendConfigurationName = "backendConfiguration")
        {
            string folder = Samples.CopyOfShop();
            // Returned through out so the tests can read the converted files from this folder.
            project = Path.Combine(folder, "Shop");
            // The project file sets up the classic arrangement: App.config as an embedded
            // resource, a reversemapping.config, OpenAccess_ConnectionId naming ShopConnection,
            // and enhancing and database update both off.
            File.WriteAllText(Path.Combine(project, "Shop.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><RootNamespace>Shop</RootNamespace><AssemblyName>" + Path.GetFileName(folder) + "</AssemblyName><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
                "<ItemGroup><Reference Include=\"System\" /></ItemGroup><ItemGroup><Compile Include=\"Product.cs\" /><Compile Include=\"ObjectScopeProvider1.cs\" /></ItemGroup>" +
                "<ItemGroup><EmbeddedResource Include=\"App.config\" /><None Include=\"reversemapping.config\" /></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" OpenAccess_Enhancing=\"False\" OpenAccess_UpdateDatabase=\"False\" /></VisualStudio></ProjectExtensions></Project>");
            // Product declares id as its identity field; the public properties over its two
            // private fields are what the model's PropertyName values come from.
            File.WriteAllText(Path.Combine(project, "Product.cs"),
                "using Telerik.OpenAccess;\nnamespace Shop\n{\n    [Persistent(IdentityField = \"id\")]\n    public class Product\n    {\n        private int id;\n        private string name;\n" +
                "        public int Id { get { return id; } set { id = value; } }\n        public string Name { get { return name; } set { name = value; } }\n    }\n}\n");
            // backendConfiguration text goes inside the first backendconfiguration element, and
            // mappings right after backendconfigurations. A caller can therefore close that
            // element and open another, as two tests below do. backendConfigurationName picks
            // which one the connection names.
            File.WriteAllText(Path.Combine(project, "App.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <openaccess xmlns=\"http://www.vendor.example/OpenAccess\">\n    <connections>\n      <connection id=\"ShopConnection\">\n" +
                "        <connectionString>Server=localhost;Database=shop;User Id=shop;Password=shop</connectionString>\n        <backendconfigurationname>" + backendConfigurationName + "</backendconfigurationname>\n      </connection>\n    </connections>\n" +
                "    <backendconfigurations>\n      <backendconfiguration id=\"backendConfiguration\" backend=\"mssql\">" + backendConfiguration + "</backendconfiguration>\n    </backendconfigurations>" + mappings + "\n  </openaccess>\n</configuration>\n");
            File.WriteAllText(Path.Combine(project, "reversemapping.config"), "<reversemapping />");
            // The classic scope provider, known by its four methods.
            File.WriteAllText(Path.Combine(project, "ObjectScopeProvider1.cs"), "namespace Shop\n{\n    public class ObjectScopeProvider1\n    {\n" +
                "        public static void AdjustForDynamicLoad() { }\n        public static object Database() { return null; }\n" +
                "        public static object ObjectScope() { return null; }\n        public static object GetNewObjectScope() { return null; }\n    }\n}\n");
            // The project as built: its classes and, embedded, its config; named after its folder, as the
            // migration loads a copy of it from one temporary path per name.
            CompilerParameters build = new CompilerParameters(new[] { typeof(Telerik.OpenAccess.Database).Assembly.Location }, Path.Combine(project, "bin", "Debug", Path.GetFileName(folder) + ".dll"));
            // App.config is embedded in the output as a resource, beside the compiled classes.
            build.EmbeddedResources.Add(Path.Combine(project, "App.config"));
            // bin\Debug is created first so the output path's folder exists when the compiler
            // writes the assembly.
            Directory.CreateDirectory(Path.GetDirectoryName(build.OutputAssembly));
            // Only Product.cs is compiled; ObjectScopeProvider1.cs stays out of the output.
            Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromFile(build, Path.Combine(project, "Product.cs")).Errors.HasErrors);

            Dte dte = new Dte(folder);
            // The previous provider is kept so the finally block can put it back for other tests.
            IServiceProvider before = ServiceLocator.ServiceProvider;
            ServiceLocator.ServiceProvider = (IServiceProvider)dte.Proxy;
            Type controllerType = typeof(ServiceLocator).Assembly.GetType("Telerik.Data.Dsl.DslPackage.UpdateModelFormController");
            // The controller type is looked up by name in the assembly that holds ServiceLocator.
            // It is constructed with the solution's first project; Projects.Item is 1-based in the
            // automation model.
            object controller = Activator.CreateInstance(controllerType, dte.Solution.Projects.Item(1));
            // The upgrade view is modal: its items are read and it is confirmed.
            string[] listed = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // No Modal filter here: the newest open form is taken to be the upgrade view.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null)
                    return;
                timer.Stop();
                // The view must hold exactly one CheckedListBox; each item's text is trimmed
                // before it is compared.
                listed = form.Controls.OfType<CheckedListBox>().Single().Items.Cast<object>().Select(i => i.ToString().Trim()).ToArray();
                ((Button)form.AcceptButton).PerformClick();
            };
            timer.Start();
            try
            {
                // Blocks until the view is confirmed and the conversion has run.
                controllerType.GetMethod("ShuwUpgradeProjectView").Invoke(controller, null);
            }
            finally
            {
                timer.Dispose();
                ServiceLocator.ServiceProvider = before;
            }
            // null if the view never opened.
            return listed;
        }

        [Fact]
        public void AReverseMappedClassicProjectBecomesARlinqModelWhenTheUpgradeViewIsConfirmed()
        {
            string project;
            // Empty backend configuration and no mappings, so the model is derived from the class
            // alone.
            string[] listed = Convert("", "", out project);
            // Only items containing a dot, the file names, are compared, and in the view's order.
            // The new model takes the connection id's name, ShopConnection.rlinq.
            Assert.Equal(new[] { "Shop.csproj", "App.config", "ObjectScopeProvider1.cs", "Product.cs", "reversemapping.config", "ShopConnection.rlinq" }, listed.Where(i => i.Contains('.')));
            string model = File.ReadAllText(Path.Combine(project, "ShopConnection.rlinq"));
            Assert.Contains("Name=\"Product\"", model);
            Assert.Contains("BackendType=\"MsSql\"", model);
            // Each member has the name of the class's property over its field.
            Assert.Contains("PropertyName=\"Id\"", model);
            // The converted class's source and the reverse mapping file are deleted from disk.
            Assert.False(File.Exists(Path.Combine(project, "Product.cs")) || File.Exists(Path.Combine(project, "reversemapping.config")));
            string provider = File.ReadAllText(Path.Combine(project, "ObjectScopeProvider1.cs"));
            // The scope provider is rewritten to implement IObjectScopeProvider over a context
            // class named after the connection.
            Assert.Contains("public class ObjectScopeProvider1 : IObjectScopeProvider", provider);
            Assert.Contains("Shop.ShopConnection context = new Shop.ShopConnection();", provider);
            Assert.Contains("Database.Get(\"ShopConnection\", context.BackendConfiguration, context.Metadata)", provider);
            string projectFile = File.ReadAllText(Path.Combine(project, "Shop.csproj"));
            Assert.Contains("<OpenAccessDeploy Include=\"ShopConnection.rlinq\">", projectFile);
            // The project file drops the deleted class and the classic connection property, and
            // deploys the new model.
            Assert.DoesNotContain("Product.cs", projectFile);
            Assert.DoesNotContain("OpenAccess_ConnectionId", projectFile);
            string config = File.ReadAllText(Path.Combine(project, "App.config"));
            Assert.DoesNotContain("<openaccess", config);
            // The openaccess section leaves App.config and its connection moves to
            // connectionStrings. The expected text is lower-case:
            // "Server=localhost;Database=shop;..." becomes "server=localhost;database=shop;...".
            Assert.Contains("<add name=\"ShopConnection\" connectionString=\"server=localhost;database=shop;user id=shop;password=shop\"", config);
            Assert.Contains("Creating rlinq model", File.ReadAllText(Path.Combine(project, "Log_OpenAccessUpdate.xml")));
        }

        [Fact]
        public void TheConvertedModelHoldsTheTableAndColumnNamesOfTheClassicMapping()
        {
            string project;
            // Mapping m maps Product to table tbl_product and the private field name to column
            // product_name; the connection's backend configuration refers to m through
            // mappingname.
            Convert("<mappingname>m</mappingname>", "<mappings><mapping id=\"m\"><namespace name=\"Shop\"><class name=\"Product\"><extension key=\"jdbc-table-name\" value=\"tbl_product\" />" +
                "<field name=\"name\"><extension key=\"jdbc-column-name\" value=\"product_name\" /></field></class></namespace></mapping></mappings>", out project);
            string model = File.ReadAllText(Path.Combine(project, "ShopConnection.rlinq"));
            Assert.Contains("Name=\"tbl_product\"", model);
            Assert.Contains("Name=\"product_name\"", model);
        }

        [Fact]
        public void ABackendConfigurationBesidesTheMigratedOneIsKeptInTheConfig()
        {
            string project;
            // The given text closes the sample's backend configuration and opens a second one.
            Convert("<maxActive>30</maxActive></backendconfiguration>\n      <backendconfiguration id=\"reportConfiguration\" backend=\"mssql\"><maxActive>5</maxActive>", "", out project);
            // The configuration the connection names is migrated; reportConfiguration, with its
            // maxActive of 5, stays in App.config beside the new connection string.
            string config = File.ReadAllText(Path.Combine(project, "App.config"));
            Assert.Contains("<backendconfiguration id=\"reportConfiguration\" backend=\"mssql\">", config);
            Assert.Contains("<maxActive>5</maxActive>", config);
            Assert.Contains("<add name=\"ShopConnection\"", config);
        }

        [Fact]
        public void TheModelTakesTheBackendConfigurationThatItsConnectionNames()
        {
            string project;
            // The given text closes the sample's backend configuration and opens the one the connection names.
            Convert("</backendconfiguration>\n      <backendconfiguration id=\"named\" backend=\"mssql\"><maxActive>5</maxActive>", "", out project, "named");
            string model = File.ReadAllText(Path.Combine(project, "ShopConnection.rlinq"));
            // The 5 from "named" appears as MaxActiveConnections, so the model took the
            // connection's configuration and not the first one.
            Assert.Contains("<MaxActiveConnections>5</MaxActiveConnections>", model);
        }
    }
}
