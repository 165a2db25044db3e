/*
 * Builds a throwaway solution on disk (a solution file, a project whose user properties point at
 * App.config and a connection id, that config with a MySQL connection to a fresh database and a
 * mapping, and a compiled Shop.dll in the project's output path), opens it in the IDE host, and
 * runs the add-in's Create_Database and then Update_Database commands. While the commands run, a
 * timer records and closes each modal box they show. Afterwards information_schema is read to
 * check each column's table, key, type and comment. The finally block drops the database even when
 * a command or query throws.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.CSharp;
using MySqlConnector;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Sdk.Addin.VSAddin;
using Tests.Addin;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Runtime
{
    public class SchemaCreationTests
    {
        [Fact]
        public void CreateDatabaseMakesATableOfTheFieldsOfEachPersistentClass()
        {
            // A random 12-character hex suffix gives each run its own database, so runs never
            // share tables; the finally block drops the database by this same name.
            string database = "rt_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string folder = Path.Combine(Path.GetTempPath(), "schema-" + Guid.NewGuid().ToString("N"));
            // The output folder must exist before compiling, because the compiler writes Shop.dll
            // straight into bin\Debug, which matches the project's OutputPath.
            Directory.CreateDirectory(Path.Combine(folder, "Shop", "bin", "Debug"));
            File.WriteAllText(Path.Combine(folder, "Shop.sln"),
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Shop\", \"Shop\\Shop.csproj\", \"{6B1C4D2E-3F7A-4E55-9A11-2C7D5E8F9A01}\"\nEndProject\n" +
                "Global\n\tGlobalSection(ExtensibilityGlobals) = postSolution\n\t\tOpenAccess.Options.ShowOldMenu = True\n\tEndGlobalSection\nEndGlobal\n");
            // The UserProperties tie the project to App.config and to the connection id
            // ShopConnection, and turn database update on; the config written next must use the
            // same file name and id.
            File.WriteAllText(Path.Combine(folder, "Shop", "Shop.csproj"),
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\"><PropertyGroup><AssemblyName>Shop</AssemblyName><OutputPath>bin\\Debug\\</OutputPath></PropertyGroup>" +
                "<ItemGroup><Compile Include=\"Product.cs\" /><None Include=\"App.config\" /></ItemGroup>" +
                "<ProjectExtensions><VisualStudio><UserProperties OpenAccess_ConfigFile=\"App.config\" OpenAccess_ConnectionId=\"ShopConnection\" OpenAccess_UpdateDatabase=\"True\" /></VisualStudio></ProjectExtensions></Project>");
            // The mapping renames Product's table to ProductTable and its name column to
            // product_name with length 80, and gives price a scale of 2; the final assertion
            // expects these as varchar(80) and decimal(20,2).
            File.WriteAllText(Path.Combine(folder, "Shop", "App.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration>\n  <openaccess>\n    <connections>\n      <connection id=\"ShopConnection\">\n" +
                "        <connectionString>" + MariaDb.ConnectionString(database) + "</connectionString>\n        <backendconfigurationname>mysqlConfiguration</backendconfigurationname>\n      </connection>\n    </connections>\n" +
                "    <backendconfigurations>\n      <backendconfiguration id=\"mysqlConfiguration\" backend=\"mysql\"><mappingname>mysqlMapping</mappingname></backendconfiguration>\n    </backendconfigurations>\n" +
                // The mapping as the mapping window writes it: a table name, a column's name, length and scale.
                "    <mappings current=\"mysqlMapping\">\n      <mapping id=\"mysqlMapping\" xmlns=\"http://www.telerik.com/OpenAccess\"><namespace name=\"Shop\"><class name=\"Product\"><field name=\"name\"><extension vendor-name=\"valvirel\" key=\"jdbc-column\">" +
                "<extension vendor-name=\"valvirel\" key=\"jdbc-column-name\" value=\"product_name\" /><extension vendor-name=\"valvirel\" key=\"jdbc-length\" value=\"80\" /></extension></field>" +
                "<field name=\"price\"><extension vendor-name=\"valvirel\" key=\"jdbc-column\"><extension vendor-name=\"valvirel\" key=\"jdbc-scale\" value=\"2\" /></extension></field>" +
                "<extension vendor-name=\"valvirel\" key=\"jdbc-table-name\" value=\"ProductTable\" /></class></namespace></mapping>\n    </mappings>\n  </openaccess>\n</configuration>\n");
            // The project's output as its build leaves it.
            CompilerParameters options = new CompilerParameters(new[] { typeof(PersistentAttribute).Assembly.Location }, Path.Combine(folder, "Shop", "bin", "Debug", "Shop.dll"));
            // Product names id as its identity field and Category names none; Product.category
            // refers to Category and is expected to come out as an int column of ProductTable.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "namespace Shop\n{\n    [Telerik.OpenAccess.Persistent]\n    public class Category\n    {\n        private string title;\n    }\n\n" +
                "    [Telerik.OpenAccess.Persistent(IdentityField = \"id\")]\n    public class Product\n    {\n        private int id;\n        private string name;\n        private decimal price;\n        private Category category;\n\n" +
                "        public string Name { get { return this.name; } }\n    }\n}\n");
            // A failed build would leave no Shop.dll for the commands to read, so the test stops
            // here.
            Assert.False(built.Errors.HasErrors);

            NewStart start = new NewStart();
            List<string> shown = new List<string>();
            List<string> columns = new List<string>();
            // Each message box the command shows is read and closed.
            Timer timer = new Timer { Interval = 200 };
            // The tick is handled while a command's modal box runs its own message loop, which is
            // what lets the box be closed without blocking Exec forever.
            timer.Tick += (sender, e) =>
            {
                // ToList copies the open forms first, because closing a form while enumerating
                // Application.OpenForms would change the collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // A box is recorded as its controls' texts followed by its caption, joined by
                    // spaces, which is the form compared in the last assertion.
                    shown.Add(string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { form.Text })));
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                // Opening the solution loads the project whose properties and output the commands
                // read.
                start.Dte.SolutionObject.Open(Path.Combine(folder, "Shop.sln"));
                // Exec takes these by ref; the same variables are reused for both commands.
                object varIn = null, varOut = null;
                bool handled = false;
                ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Create_Database", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);

                // The connection string is built without the test database, so every query here
                // names that database explicitly.
                using (MySqlConnection connection = new MySqlConnection(MariaDb.ConnectionString()))
                {
                    connection.Open();
                    // An update of the unchanged project alters no column: one altered would lose its comment.
                    new MySqlCommand("ALTER TABLE `" + database + "`.Category MODIFY category_id int NOT NULL COMMENT 'kept'", connection).ExecuteNonQuery();
                    ((IDTCommandTarget)start.Addin).Exec(typeof(OpenAccessAddin80).FullName + ".Update_Database", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
                    // Ordering by table and then by ordinal position makes the list follow the
                    // declared column order, so it can be compared to the expected array element
                    // by element.
                    MySqlCommand command = new MySqlCommand("SELECT TABLE_NAME, COLUMN_NAME, COLUMN_KEY, COLUMN_TYPE, COLUMN_COMMENT FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @database ORDER BY TABLE_NAME, ORDINAL_POSITION", connection);
                    command.Parameters.AddWithValue("@database", database);
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row becomes "table.column key type comment"; an empty key or
                            // comment leaves a double or trailing space, as in "Category.title
                            // varchar(255) ".
                            columns.Add(reader.GetString(0) + "." + reader.GetString(1) + " " + reader.GetString(2) + " " + reader.GetString(3) + " " + reader.GetString(4));
                        }
                    }
                }
            }
            finally
            {
                // The timer is disposed before the host so that no tick runs against a disposed
                // IDE.
                timer.Dispose();
                start.Dispose();
                MariaDb.Run("DROP DATABASE IF EXISTS `" + database + "`");
            }

            // A class without identity field has the internal key; each class has the version column.
            Assert.Equal(new[] { "Category.category_id PRI int(11) kept", "Category.title  varchar(255) ", "Category.voa_version  smallint(6) ", "ProductTable.id PRI int(11) ",
                "ProductTable.product_name  varchar(80) ", "ProductTable.price  decimal(20,2) ", "ProductTable.category  int(11) ", "ProductTable.voa_version  smallint(6) " }, columns);
            // The commands' information boxes, not error boxes.
            Assert.Equal(new[] { "OK Telerik Data Access Message", "OK Telerik Data Access Message" }, shown);
        }
    }
}
