using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class ForwardMappingTests
    {
        [Fact]
        public void TheMappingWindowListsTheProjectsPersistentClassWithItsFieldsAndMapsAPlainFieldsColumnUnderTheField()
        {
            string folder = Path.Combine(Path.GetTempPath(), "forward-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop"));
            File.WriteAllText(Path.Combine(folder, "Shop.sln"),
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Shop\", \"Shop\\Shop.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n" +
                "Global\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\nEndGlobal\n");
            File.WriteAllText(Path.Combine(folder, "Shop", "Shop.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>Shop</AssemblyName><TargetFrameworkVersion>v4.0</TargetFrameworkVersion></PropertyGroup>" +
                "<ItemGroup><Reference Include=\"System\" /><Reference Include=\"Telerik.OpenAccess\" /><Compile Include=\"Product.cs\" /><None Include=\"App.config\" /></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" OpenAccess_Enhancing=\"False\" OpenAccess_UpdateDatabase=\"False\" /></VisualStudio></ProjectExtensions></Project>");
            File.WriteAllText(Path.Combine(folder, "Shop", "Product.cs"),
                "using Telerik.OpenAccess;\nnamespace Shop\n{\n    [Persistent]\n    public class Product\n    {\n        private int id;\n        private string name;\n        private Helper helper;\n    }\n\n    public class Helper\n    {\n    }\n}\n");
            File.WriteAllText(Path.Combine(folder, "Shop", "App.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <configSections>\n    <section name=\"openaccess\" type=\"Telerik.OpenAccess.Config.ConfigSectionHandler, Telerik.OpenAccess.Config\" requirePermission=\"false\" />\n  </configSections>\n" +
                "  <openaccess>\n    <references />\n    <connections>\n      <connection id=\"ShopConnection\">\n        <connectionString>valvirel:mysql:Server=localhost;Database=shop</connectionString>\n        <backendconfigurationname>mysqlConfiguration</backendconfigurationname>\n      </connection>\n    </connections>\n" +
                "    <backendconfigurations>\n      <backendconfiguration id=\"mysqlConfiguration\" backend=\"mysql\"><mappingname>mysqlMapping</mappingname></backendconfiguration>\n    </backendconfigurations>\n    <mappings current=\"mysqlMapping\">\n      <mapping id=\"mysqlMapping\" />\n    </mappings>\n  </openaccess>\n</configuration>\n");
            NewStart start = new NewStart();
            Dte dte = start.Dte;
            dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));
            object varIn = null, varOut = null;
            bool handled = false;
            ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Forward_Mapping__Classes_to_Tables", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);

            Control view = (Control)dte.Windows.Item("{9516231A-7B33-46c6-A50B-D8AF1BA3300A}").Object;
            TreeView tree = (TreeView)view.Controls.Find("classTreeView", true).First(c => c is TreeView);
            TreeNode persistent = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Persistent");
            TreeNode product = persistent.Nodes.Cast<TreeNode>().Single();
            Assert.Contains("Product", product.Text);
            Assert.Equal(new[] { "helper", "id", "name" }, product.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));

            // A field the metadata holds nothing for (its class is not persistent) opens its page with
            // the transient box alone and the reason to tick it.
            tree.SelectedNode = product.Nodes.Cast<TreeNode>().Single(n => n.Text == "helper");
            Control page = view.Controls.Find("variableUserControl", true).Single();
            Assert.True(page.Visible);
            Assert.False(page.Controls.Find("mainFieldUserControl", false).Single().Visible);
            Control warning = page.Controls.Find("LabelErrorText", false).Single();
            Assert.True(warning.Visible);
            Assert.StartsWith("Make this field [Transient]", warning.Text);

            // A plain field's page after it shows no warning; its column goes under the field itself, not into a reference of it.
            tree.SelectedNode = product.Nodes.Cast<TreeNode>().Single(n => n.Text == "name");
            Assert.False(warning.Visible);
            Assert.False(view.Controls.Find("embeddedReferenceUserControl", true).Single().Visible);
            view.Controls.Find("dbColumnUserControl", true).Single(c => c.Visible).Controls.Find("textBoxColumnName", true).Single().Text = "product_name";
            dte.SolutionObject.Close(true);
            start.Dispose();
            Assert.Matches("<field name=\"name\">\\s*<extension vendor-name=\"valvirel\" key=\"jdbc-column\">\\s*<extension vendor-name=\"valvirel\" key=\"jdbc-column-name\" value=\"product_name\" />", File.ReadAllText(Path.Combine(folder, "Shop", "App.config")));
        }
    }
}
