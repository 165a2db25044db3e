/*
 * Drives the add-in's fetch plan browser command against a generated solution and reads what its
 * modal dialog shows. RunFetchPlanBrowser writes the solution, the project, the sources and an
 * App.config that declares a connection, opens the solution through NewStart and executes the
 * command. Exec blocks until the dialog closes, so a WinForms timer started beforehand ticks on
 * the dialog's message loop. On each tick it hands control to the test's callback, which finds
 * forms and controls by name, reads their items and closes the form. Results leave through
 * captured locals and are asserted after the helper returns.
 */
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
    public class FetchPlanBrowserTests
    {
        /// <summary>
        /// Writes a solution of one project Shop, its property group extended by properties, its Product.cs as product
        /// and, where given, its FetchPlans.cs as fetchPlans; opens it and runs the fetch plan browser. The browser is a
        /// modal dialog: onTick is called with the timer on each of its ticks until it stops it.
        /// </summary>
        private static void RunFetchPlanBrowser(string properties, string product, string fetchPlans, Action<Timer> onTick)
        {
            // The GUID suffix keeps each run's solution apart from earlier ones.
            string folder = Path.Combine(Path.GetTempPath(), "fetchplan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop"));
            // The ExtensibilityGlobals entry sets OpenAccess.Options.ShowOldMenu. This is the same
            // setting the menu choice test shows switching the add-in to its old command set when
            // the solution opens.
            File.WriteAllText(Path.Combine(folder, "Shop.sln"),
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Shop\", \"Shop\\Shop.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n" +
                "Global\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\nEndGlobal\n");
            // The properties string is spliced inside the PropertyGroup, so a caller can add
            // elements such as RootNamespace. FetchPlans.cs becomes a Compile item only when
            // fetchPlans is not null, which matches the file written below.
            // OpenAccess_ConnectionId must equal the connection id in App.config.
            File.WriteAllText(Path.Combine(folder, "Shop", "Shop.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>Shop</AssemblyName>" + properties + "<TargetFrameworkVersion>v4.0</TargetFrameworkVersion></PropertyGroup>" +
                "<ItemGroup><Reference Include=\"System\" /><Reference Include=\"Telerik.OpenAccess\" /><Compile Include=\"Product.cs\" />" + (fetchPlans == null ? "" : "<Compile Include=\"FetchPlans.cs\" />") + "<None Include=\"App.config\" /></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" OpenAccess_Enhancing=\"False\" OpenAccess_UpdateDatabase=\"False\" /></VisualStudio></ProjectExtensions></Project>");
            File.WriteAllText(Path.Combine(folder, "Shop", "Product.cs"), product);
            if (fetchPlans != null)
                File.WriteAllText(Path.Combine(folder, "Shop", "FetchPlans.cs"), fetchPlans);
            // The config chains connection ShopConnection to backend configuration
            // mysqlConfiguration, and that to mapping mysqlMapping, which is also named as
            // current. These ids have to match across the elements.
            File.WriteAllText(Path.Combine(folder, "Shop", "App.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <openaccess>\n    <connections>\n      <connection id=\"ShopConnection\">\n" +
                "        <connectionString>Server=localhost;Database=shop</connectionString>\n        <backendconfigurationname>mysqlConfiguration</backendconfigurationname>\n      </connection>\n    </connections>\n" +
                "    <backendconfigurations>\n      <backendconfiguration id=\"mysqlConfiguration\" backend=\"mysql\">\n        <mappingname>mysqlMapping</mappingname>\n      </backendconfiguration>\n    </backendconfigurations>\n" +
                "    <mappings current=\"mysqlMapping\">\n      <mapping id=\"mysqlMapping\" />\n    </mappings>\n  </openaccess>\n</configuration>\n");
            NewStart start = new NewStart();
            start.Dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));
            // The timer is started before Exec because Exec does not return while the modal dialog
            // is open. Its 200 ms ticks run on the message loop the dialog keeps pumping, so the
            // callback can reach the dialog's controls. The callback must stop the timer itself,
            // or it goes on ticking for as long as the dialog runs.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) => onTick(timer);
            timer.Start();
            // Exec takes its input, output and handled values by ref; nothing reads them after the
            // call.
            object varIn = null, varOut = null;
            // The command is addressed as the add-in class's full name, a dot, then the command
            // name, the same prefix-plus-name form the menu tests dispatch on.
            bool handled = false;
            ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".FetchPlan_Browser", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            timer.Dispose();
            start.Dispose();
        }

        [Fact]
        public void TheFetchPlanBrowserShowsTheProjectsPersistentClassesAndTheirFetchGroups()
        {
            // The browser is a modal dialog: the first form it shows is read and closed.
            string shown = null;
            // These stay null when either combo box is missing, and the OrderBy below then throws.
            string[] classes = null, groups = null;
            RunFetchPlanBrowser("",
                "using Telerik.OpenAccess;\nnamespace Shop\n{\n    [Persistent]\n    public class Category\n    {\n        private string title;\n    }\n\n" +
                "    [Persistent]\n    public class Product\n    {\n        private string name;\n        [FetchField(\"detail\")]\n        private Category category;\n    }\n}\n",
                null, timer =>
                {
                    // The last entry of OpenForms is taken as the newest form. When no form is
                    // open yet, the tick returns and the next tick tries again.
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (form == null)
                        return;
                    // Stopping first keeps further ticks from running against a form that is about
                    // to close.
                    timer.Stop();
                    shown = form.GetType().Name;
                    // Find with true searches nested containers too. A missing name leaves null in
                    // its slot instead of throwing, and the All check then skips reading.
                    ComboBox[] combos = new[] { "comboBoxPersistentClasses", "comboBoxFetchGroups" }.Select(n => form.Controls.Find(n, true).OfType<ComboBox>().FirstOrDefault()).ToArray();
                    if (combos.All(c => c != null))
                    {
                        classes = combos[0].Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        groups = combos[1].Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    }
                    form.Close();
                });

            Assert.Equal("FetchPlanForm", shown);
            // Only the two persistent classes are expected. The list is sorted because the combo's
            // own order is not what is asserted.
            Assert.Equal(new[] { "Category", "Product" }, classes.OrderBy(c => c));
            // The detail group comes from the FetchField attribute on Product.category.
            Assert.Contains("detail", groups);
        }

        [Fact]
        public void AStoredPlanWithAllAndAGroupOfTwoClassesListsTheGroupWithBothClasses()
        {
            // Every form shown is closed (an error dialog too); the browser's group list is read.
            string[] groups = null;
            // Unlike the first test, this project sets RootNamespace to Shop, the namespace the
            // sources and FetchPlans use.
            RunFetchPlanBrowser("<RootNamespace>Shop</RootNamespace>",
                "using Telerik.OpenAccess;\nnamespace Shop\n{\n    [Persistent]\n    public class Category\n    {\n        [FetchField(\"detail\")]\n        private string title;\n    }\n\n" +
                "    [Persistent]\n    public class Product\n    {\n        private string name;\n        [FetchField(\"detail\")]\n        private Category category;\n    }\n}\n",
                // The plan is read from the project's FetchPlans class, as the browser writes it.
                "using Telerik.OpenAccess;\nnamespace Shop\n{\n    public class FetchPlans\n    {\n        public static FetchPlan Plan1 = new FetchPlan( new string[] { FetchPlan.All,\"detail\"}, 3, FetchPlan.NoLimit );\n    }\n}\n",
                timer =>
                {
                    // The list is reversed and copied into an array because closing a form changes
                    // OpenForms while it is being iterated. Newest forms are closed first.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                    {
                        // Only the browser's own form stops the timer. Any other form is closed
                        // and ticking goes on until the browser appears.
                        if (form.GetType().Name == "FetchPlanForm")
                        {
                            timer.Stop();
                            // Single requires exactly one list box named listBoxFGps anywhere
                            // under the form.
                            groups = form.Controls.Find("listBoxFGps", true).OfType<ListBox>().Single().Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        }
                        form.Close();
                    }
                });

            // Plan1 lists FetchPlan.All and "detail". Both Category.title and Product.category are
            // in detail, so that group is shown once with both class names in sorted order.
            Assert.Equal(new[] { "All", "detail (Category,Product)" }, groups);
        }
    }
}
