/*
 * Runs the add-in's reverse mapping, from database tables to classes, against a MariaDB server. A
 * UI test first builds a database through MariaDb.Run, then ReverseMap writes a one-project
 * solution whose App.config connects to it. ReverseMap runs the reverse mapping command and
 * answers its forms from a timer until the main form has generated the classes. Results are
 * checked in the generated sources, compiled in memory, and in the rewritten App.config. Two tests
 * skip the UI: one round-trips saved settings through SettingsHelper, the other builds the
 * internal ModelLoader by reflection and checks the schema list it fills.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using EnvDTE;
using Microsoft.CSharp;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Xunit;

namespace Tests.Addin
{
    public class ReverseMappingTests
    {
        [Fact]
        public void TheReverseMappingListsTheTablesOfTheProjectsDatabase()
        {
            string database = "reverse_test";
            // The database is dropped and created again so tables from an earlier run cannot show
            // up; product's CategoryID is a foreign key to category.
            MariaDb.Run("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database + "; CREATE TABLE " + database + ".category (CategoryID INT PRIMARY KEY, Title VARCHAR(50), Notes LONGTEXT);"
                + " CREATE TABLE " + database + ".product (ProductID INT PRIMARY KEY, Name VARCHAR(50), Price DECIMAL(10,2), CategoryID INT, FOREIGN KEY (CategoryID) REFERENCES " + database + ".category (CategoryID))");
            string[] tables = null;
            // The callback runs on the loaded main form and only reads the first grid; generation
            // and closing are done by ReverseMap after it returns.
            string folder = ReverseMap(database, "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", "Shop.csproj", form =>
            {
                DataGridView grid = Descendants(form).OfType<DataGridView>().First();
                // The second cell of each row holds the table name qualified by its database, such
                // as reverse_test.category.
                tables = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
            });

            Assert.Equal(new[] { database + ".category", database + ".product" }, tables);
            // The generated classes build, the product with its category's reference.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromFile(new CompilerParameters(new[] { typeof(Telerik.OpenAccess.PersistentAttribute).Assembly.Location }) { GenerateInMemory = true },
                Directory.GetFiles(Path.Combine(folder, "Shop"), "*.cs"));
            Assert.False(built.Errors.HasErrors);
            // A Category property of type Category on Product shows the foreign key became an
            // object reference.
            Assert.Equal("Category", built.CompiledAssembly.GetType("Shop.Product").GetProperty("Category").PropertyType.Name);
            // The config maps them, in the mapping its backend configuration now names.
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(folder, "Shop", "App.config"));
            // ReverseMap's config gives the backend configuration no mappingname, so this value
            // was written by the reverse mapping.
            Assert.Equal("mysqlMapping", config.SelectSingleNode("//backendconfiguration/mappingname").InnerText);
            Assert.Equal(new[] { database + ".category", database + ".product" }, config.SelectNodes("//mapping[@id='mysqlMapping']/namespace[@name='Shop']/class/extension[@key='jdbc-table-name']/@value").Cast<XmlNode>().Select(n => n.Value));
            // Each column has its data type's code; the reference holds its column under the referenced key field.
            Assert.Equal(new[] { "categoryID INTEGER", "notes LONGVARCHAR", "title VARCHAR", "productID INTEGER", "categoryID INTEGER", "name VARCHAR", "price DECIMAL" }, config.SelectNodes("//class/field/extension[@key='jdbc-column']/extension[@key='jdbc-type']/@value").Cast<XmlAttribute>().Select(a => ((XmlElement)a.OwnerElement.ParentNode.ParentNode).GetAttribute("name") + " " + a.Value));
            // In Product, the category field's jdbc-ref names the key field categoryID, and the
            // database column name CategoryID sits two extension levels below it.
            Assert.Equal("CategoryID", config.SelectSingleNode("//class[@name='Product']/field[@name='category']/extension[@key='jdbc-ref' and @value='categoryID']/extension/extension[@key='jdbc-column-name']/@value").Value);
        }

        [Fact]
        public void TablesLeftUnmappedInTheSavedOptionsStayUnmappedWhenTheOptionsAreLoadedAgain()
        {
            // The options the main form saves in reversemapping.config, with tables not reverse mapped.
            FileInfo file = new FileInfo(Path.Combine(Path.GetTempPath(), "reversemapping-" + Guid.NewGuid().ToString("N") + ".config"));
            TeldaTor.DataObjects.tools.workbench.classgeneration.Settings saved = new TeldaTor.DataObjects.tools.workbench.classgeneration.Settings();
            // Only mapTables is changed from a fresh Settings, so a false after loading can only
            // come from the file.
            saved.mapTables = false;
            TeldaTor.DataObjects.tools.workbench.classgeneration.SettingsHelper.saveSettings(file, saved);

            // The next run loads them into its settings as the model loader does.
            TeldaTor.DataObjects.tools.workbench.classgeneration.Settings loaded = new TeldaTor.DataObjects.tools.workbench.classgeneration.Settings();
            // The assertion is made on the instance CopyTo is called on, with the parsed settings
            // as its argument, not on the parsed settings themselves.
            loaded.CopyTo(TeldaTor.DataObjects.tools.workbench.classgeneration.SettingsHelper.parse(file));

            Assert.False(loaded.mapTables);
        }

        [Fact]
        public void ANamespaceEnteredAsTheGridShowsItIsMappedAsEnteredInAVisualBasicProject()
        {
            string database = "reverse_vb_test";
            // The VB test uses a database of its own so it does not disturb the C# test's tables.
            MariaDb.Run("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database + "; CREATE TABLE " + database + ".category (CategoryID INT PRIMARY KEY, Title VARCHAR(50))");
            // The class's namespace cell, showing the root namespace, gets ".Model" appended before
            // the classes are generated.
            string folder = ReverseMap(database, "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", "Shop.vbproj", form =>
            {
                // The cell is found by its column name, not by position.
                DataGridViewCell cell = Descendants(form).OfType<DataGridView>().First().Rows[0].Cells["namespaceNameDataGridViewTextBoxColumn"];
                // With the root namespace Shop shown, the cell becomes "Shop.Model".
                cell.Value = cell.Value + ".Model";
            });

            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(folder, "Shop", "App.config"));
            // Exactly one namespace is mapped, and it is the edited name, not the root namespace.
            Assert.Equal(new[] { "Shop.Model" }, config.SelectNodes("//mapping/namespace/@name").Cast<XmlNode>().Select(n => n.Value));
        }

        [Fact]
        public void TheDatabaseListGivesEachDatabaseTheSchemasReadThroughAConnectionToIt()
        {
            // IF NOT EXISTS keeps reruns from failing on databases left from earlier runs.
            MariaDb.Run("CREATE DATABASE IF NOT EXISTS proxies_a; CREATE DATABASE IF NOT EXISTS proxies_b");
            Assembly addin = typeof(OpenAccessAddin80).Assembly;
            Type propertiesType = addin.GetType("Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.ReverseProperties");
            // Passing true lets Activator use a non-public parameterless constructor.
            object properties = Activator.CreateInstance(propertiesType, true);
            // The connection and Base name proxies_a, so proxies_b can only be seen through the
            // database list.
            propertiesType.GetField("Url").SetValue(properties, "valvirel:mysql:Server=" + MariaDb.Server + ";Database=proxies_a;User Id=tooling;Password=tooling");
            propertiesType.GetField("Base").SetValue(properties, "proxies_a");
            TeldaTor.DataObjects.tools.workbench.classgeneration.Settings settings = new TeldaTor.DataObjects.tools.workbench.classgeneration.Settings();
            Type loaderType = addin.GetType("Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.ModelLoader");
            // The loader is built through a constructor that may be non-public, taking the
            // properties and the settings it fills.
            object loader = Activator.CreateInstance(loaderType, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new[] { properties, settings }, null);

            // GetDatabaseList is private and takes no arguments; its result is read from
            // settings.allSchemata, whose entries are written as 'database'.'schema'.
            loaderType.GetMethod("GetDatabaseList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(loader, null);

            // The other database's own schema is its default, not one more of its schemas.
            Assert.Contains("'proxies_b'.'(default)'", settings.allSchemata);
            // The schema named like its database is listed only as '(default)', never under its
            // own name as well.
            Assert.DoesNotContain("'proxies_b'.'proxies_b'", settings.allSchemata);
        }

        // Runs the reverse mapping on a solution of one Shop project (of the given type and file)
        // whose config connects to the database; returns the solution's folder.
        private static string ReverseMap(string database, string projectType, string projectFile, Action<Form> atMainForm)
        {
            string folder = Path.Combine(Path.GetTempPath(), "reverse-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop"));
            File.WriteAllText(Path.Combine(folder, "Shop.sln"),
                "Project(\"" + projectType + "\") = \"Shop\", \"Shop\\" + projectFile + "\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n" +
                "Global\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\nEndGlobal\n");
            File.WriteAllText(Path.Combine(folder, "Shop", projectFile),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>Shop</AssemblyName><RootNamespace>Shop</RootNamespace></PropertyGroup>" +
                "<ItemGroup><None Include=\"App.config\" /></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" /></VisualStudio></ProjectExtensions></Project>");
            File.WriteAllText(Path.Combine(folder, "Shop", "App.config"),
                "<configuration><openaccess><connections><connection id=\"ShopConnection\"><databasename>" + database + "</databasename><servername>" + MariaDb.Server + "</servername>" +
                "<user>tooling</user><password>tooling</password><backendconfigurationname>mysqlConfiguration</backendconfigurationname></connection></connections>" +
                "<backendconfigurations><backendconfiguration id=\"mysqlConfiguration\" backend=\"mysql\" /></backendconfigurations></openaccess></configuration>");
            // The class generator's templates are below the install folder that the setup registers
            // (in a registry of the test's own).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            // The install folder is the product folder four levels up from the current directory,
            // made absolute before it is stored in the registry.
            Microsoft.Win32.Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", Path.GetFullPath("../../../../product"));
            NewStart start = new NewStart();
            start.Dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));

            // No window manager activates the windows (forms with a handle; a designer's root form has
            // none): each is activated once, as it would be, the schema choice is taken as offered,
            // the main form is handed to atMainForm once loaded and its classes generated.
            MethodInfo onActivated = typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance);
            // activated lasts across ticks, so each form gets its activation call only once.
            HashSet<Form> activated = new HashSet<Form>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // ToArray takes a snapshot, because the actions below can open or close forms
                // while the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated).ToArray())
                {
                    // These two forms get their DialogResult on every tick they are open, which
                    // ends a modal dialog without its being activated.
                    if (form.GetType().Name == "OptionsForm")
                        form.DialogResult = DialogResult.OK;
                    else if (form.GetType().Name == "ConfirmationForm")
                        form.DialogResult = DialogResult.Yes;
                    else if (activated.Add(form))
                    {
                        // A form is activated after the tick, as the main form loads the schema
                        // then, in the progress form's modal loop.
                        form.BeginInvoke((Action)(() =>
                        {
                            // OnActivated is protected, so it is called by reflection to raise
                            // what a window manager would.
                            onActivated.Invoke(form, new object[] { EventArgs.Empty });
                            // A form may have closed before the posted call ran; the IsDisposed
                            // check keeps atMainForm from working on a closed main form.
                            if (form.GetType().Name == "MainForm" && !form.IsDisposed)
                            {
                                atMainForm(form);
                                // Generation runs after atMainForm, so grid edits made there reach
                                // the generated classes and config.
                                Descendants(form).OfType<Button>().First(b => b.Name == "buttonGenerate").PerformClick();
                                form.Close();
                            }
                        }));
                    }
                }
            };
            timer.Start();
            object varIn = null, varOut = null;
            bool handled = false;
            ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Reverse_Mapping__Tables_to_Classes", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            timer.Dispose();
            // The solution is closed before NewStart puts back the static fields, and the caller
            // then reads the written files from the folder.
            start.Dte.SolutionObject.Close(true);
            start.Dispose();
            return folder;
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Each child is followed by all of its own descendants, so the walk goes depth first
            // and includes every nested control.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
