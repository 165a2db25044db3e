using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Telerik.OpenAccess.Sdk.IDEMetaData;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Addin
{
    public class ForwardMappingTests
    {
        /// <summary>
        /// Writes a solution of one project named project, its Product.cs as product, opens it and the forward mapping
        /// window; gives the window, the add-in's start and the solution's folder.
        /// </summary>
        private static Control OpenMappingWindow(string project, string product, out NewStart start, out string folder)
        {
            // A new GUID-named folder under the temp path gives each call its own solution, so
            // runs never share files; nothing here deletes it, and a caller reads App.config back
            // from it afterwards.
            folder = Path.Combine(Path.GetTempPath(), "forward-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, project));
            // The project entry's relative path must match the folder and file written next; for
            // "Shop" it is Shop\Shop.csproj.
            File.WriteAllText(Path.Combine(folder, project + ".sln"),
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"" + project + "\", \"" + project + "\\" + project + ".csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n" +
                "Global\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\nEndGlobal\n");
            // The user properties name App.config and the connection id ShopConnection, which must
            // match the connection element written into App.config below; Product.cs is a compile
            // item so the class under test is in the project.
            File.WriteAllText(Path.Combine(folder, project, project + ".csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>" + project + "</AssemblyName><TargetFrameworkVersion>v4.0</TargetFrameworkVersion></PropertyGroup>" +
                "<ItemGroup><Reference Include=\"System\" /><Reference Include=\"Telerik.OpenAccess\" /><Compile Include=\"Product.cs\" /><None Include=\"App.config\" /></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" OpenAccess_Enhancing=\"False\" OpenAccess_UpdateDatabase=\"False\" /></VisualStudio></ProjectExtensions></Project>");
            // The product source is written exactly as given, so each test sets the class and its
            // fields through this text.
            File.WriteAllText(Path.Combine(folder, project, "Product.cs"), product);
            // The connection names mysqlConfiguration, which names mysqlMapping, also the current
            // mapping; the field extensions a test edits are expected to end up in this file.
            File.WriteAllText(Path.Combine(folder, project, "App.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <configSections>\n    <section name=\"openaccess\" type=\"Telerik.OpenAccess.Config.ConfigSectionHandler, Telerik.OpenAccess.Config\" requirePermission=\"false\" />\n  </configSections>\n" +
                "  <openaccess>\n    <references />\n    <connections>\n      <connection id=\"ShopConnection\">\n        <connectionString>valvirel:mysql:Server=localhost;Database=shop</connectionString>\n        <backendconfigurationname>mysqlConfiguration</backendconfigurationname>\n      </connection>\n    </connections>\n" +
                "    <backendconfigurations>\n      <backendconfiguration id=\"mysqlConfiguration\" backend=\"mysql\"><mappingname>mysqlMapping</mappingname></backendconfiguration>\n    </backendconfigurations>\n    <mappings current=\"mysqlMapping\">\n      <mapping id=\"mysqlMapping\" />\n    </mappings>\n  </openaccess>\n</configuration>\n");
            // NewStart clears the add-in's static DTE and cached solution before connecting, so
            // the solution opened next is the first one the add-in sees.
            start = new NewStart();
            start.Dte.SolutionObject.Open(Path.Combine(folder, project + ".sln"));
            object varIn = null, varOut = null;
            bool handled = false;
            ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Forward_Mapping__Classes_to_Tables", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            return (Control)start.Dte.Windows.Item("{9516231A-7B33-46c6-A50B-D8AF1BA3300A}").Object;
        }

        [Fact]
        public void ADesignTimeConstructorTakingAClassIsGivenItsCompiledType()
        {
            // Each forName call wraps a framework type by its full name, giving design-time
            // classes for the attribute, for Type and for IDisposable.
            Telerik.OpenAccess.Reflect.Class attribute = Telerik.OpenAccess.Sdk.CodeModelWrapper.DesigntimeClass.forName(typeof(System.Runtime.InteropServices.ComDefaultInterfaceAttribute).FullName, false);
            Telerik.OpenAccess.Reflect.Class type = Telerik.OpenAccess.Sdk.CodeModelWrapper.DesigntimeClass.forName(typeof(Type).FullName, false);
            Telerik.OpenAccess.Reflect.Class disposable = Telerik.OpenAccess.Sdk.CodeModelWrapper.DesigntimeClass.forName(typeof(IDisposable).FullName, false);

            // The constructor is chosen by its Type parameter, but the argument passed is the
            // wrapper for IDisposable, not a System.Type; the assertion checks that newInstance
            // handed the real constructor typeof(IDisposable).
            object made = ((Telerik.OpenAccess.Sdk.CodeModelWrapper.DesigntimeConstructor)attribute.getConstructor(new[] { type })).newInstance(new object[] { disposable });

            Assert.Equal(typeof(IDisposable), ((System.Runtime.InteropServices.ComDefaultInterfaceAttribute)made).Value);
        }

        [Fact]
        public void TheMappingWindowListsTheProjectsPersistentClassWithItsFieldsAndMapsAPlainFieldsColumnUnderTheField()
        {
            // Product has an int, a string and a Helper field, and Helper has no [Persistent], so
            // three fields are expected in the tree but only helper lacks metadata.
            Control view = OpenMappingWindow("Shop", "using Telerik.OpenAccess;\nnamespace Shop\n{\n    [Persistent]\n    public class Product\n    {\n        private int id;\n        private string name;\n        private Helper helper;\n    }\n\n    public class Helper\n    {\n    }\n}\n", out NewStart start, out string folder);
            // Find with true searches all descendants, and the type test picks the TreeView among
            // any controls of that name.
            TreeView tree = (TreeView)view.Controls.Find("classTreeView", true).First(c => c is TreeView);
            // Classes sit under a top node labelled Persistent; Single fails the test if there is
            // none or more than one.
            TreeNode persistent = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Persistent");
            TreeNode product = persistent.Nodes.Cast<TreeNode>().Single();
            Assert.Contains("Product", product.Text);
            // The tree's field order is not asserted, so the texts are sorted: helper, id, name.
            Assert.Equal(new[] { "helper", "id", "name" }, product.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));

            // A field the metadata holds nothing for (its class is not persistent) opens its page with
            // the transient box alone and the reason to tick it.
            tree.SelectedNode = product.Nodes.Cast<TreeNode>().Single(n => n.Text == "helper");
            // Setting SelectedNode above is what brings up the field page that is checked here.
            Control page = view.Controls.Find("variableUserControl", true).Single();
            Assert.True(page.Visible);
            // The search is limited to the page's direct children, so it finds the page's own main
            // field control only.
            Assert.False(page.Controls.Find("mainFieldUserControl", false).Single().Visible);
            Control warning = page.Controls.Find("LabelErrorText", false).Single();
            Assert.True(warning.Visible);
            Assert.StartsWith("Make this field [Transient]", warning.Text);

            // A plain field's page after it shows no warning; its column goes under the field itself, not into a reference of it.
            tree.SelectedNode = product.Nodes.Cast<TreeNode>().Single(n => n.Text == "name");
            Assert.False(warning.Visible);
            Assert.False(view.Controls.Find("embeddedReferenceUserControl", true).Single().Visible);
            // For a plain field exactly one column editor is visible, and its name box takes the
            // new column name.
            view.Controls.Find("dbColumnUserControl", true).Single(c => c.Visible).Controls.Find("textBoxColumnName", true).Single().Text = "product_name";
            start.Dte.SolutionObject.Close(true);
            start.Dispose();
            // App.config is read only after the solution is closed and NewStart disposed; the
            // pattern needs the column name nested in a jdbc-column extension directly under field
            // name, with any whitespace between the elements.
            Assert.Matches("<field name=\"name\">\\s*<extension vendor-name=\"valvirel\" key=\"jdbc-column\">\\s*<extension vendor-name=\"valvirel\" key=\"jdbc-column-name\" value=\"product_name\" />", File.ReadAllText(Path.Combine(folder, "Shop", "App.config")));
        }

        [Fact]
        public void CancellingTheFetchGroupDialogPutsBackAGroupNameChangedInItsGrid()
        {
            // name is in group detail, note in group extra and id in none, so the class starts
            // with exactly those two groups.
            Control view = OpenMappingWindow("Store", "using Telerik.OpenAccess;\nnamespace Shop\n{\n    [Persistent]\n    public class Product\n    {\n        private int id;\n        [FetchField(\"detail\")]\n        private string name;\n        [FetchField(\"extra\")]\n        private string note;\n    }\n}\n", out NewStart start, out string folder);
            TreeView tree = (TreeView)view.Controls.Find("classTreeView", true).First(c => c is TreeView);
            // Nodes[0] is Product, the source's only class.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Persistent").Nodes[0];
            Control groupsPage = view.Controls.Find("fetchGroupCtrl", true).Single();
            ((TabControl)groupsPage.Parent.Parent).SelectedTab = (TabPage)groupsPage.Parent;

            // In the Add/Remove dialog the first group is renamed in its grid, then Cancel is pressed.
            Exception thrown = null;
            bool seen = false;
            // PerformClick on btnAddRemove opens the dialog modally and returns only when it
            // closes, so the dialog is worked from a Windows Forms Timer, whose ticks still run in
            // the modal loop.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Ticks before the dialog exists return at once; LastOrDefault takes the newest
                // open form of that type.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "AddRemoveFetchGroupForm");
                if (dialog == null)
                    return;
                // The timer stops first so a later tick cannot work the same dialog a second time.
                timer.Stop();
                seen = true;
                // The private bindingList holds the grid's rows; setting FetchGroups on the first
                // row changes its group name to "renamed", as an edit in its grid would.
                object row = ((System.Collections.IList)dialog.GetType().GetField("bindingList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog))[0];
                row.GetType().GetProperty("FetchGroups").SetValue(row, "renamed");
                // An exception inside the modal loop would not reach the test, so it is kept in
                // thrown and the dialog closed so that the click below returns.
                try { dialog.Controls.Find("btnCancel", true).OfType<Button>().Single().PerformClick(); }
                catch (Exception ex) { thrown = ex; dialog.Close(); }
            };
            timer.Start();
            groupsPage.Controls.Find("btnAddRemove", true).OfType<Button>().Single().PerformClick();
            timer.Dispose();
            // The page's private mdClass holds the metadata the dialog edited; its group names are
            // sorted for the comparison.
            IMdClass mdClass = (IMdClass)groupsPage.GetType().GetField("mdClass", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(groupsPage);
            string[] names = mdClass.getFetchGroupList().Cast<IMdFetchGroup>().Select(g => g.getName()).OrderBy(n => n).ToArray();
            start.Dte.SolutionObject.Close(true);
            Array custom = new object[0];
            // The add-in is disconnected as at host shutdown before NewStart puts back the static
            // fields.
            start.Addin.OnDisconnection(global::Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            start.Dispose();

            // seen makes the test fail if the dialog never appeared and the other assertions
            // passed without it.
            Assert.True(seen);
            Assert.Null(thrown);
            // Both names are back as they started, with no group called "renamed".
            Assert.Equal(new[] { "detail", "extra" }, names);
        }
    }
}
