/*
 * Runs two end-to-end checks against a MariaDB server. Each creates a uniquely named database and
 * generates a context, either from the C# T4 template over an edited .rlinq or through the fluent
 * model item wizard. It then compiles the context with CSharpCodeProvider and reads the rows
 * through it. The finally block drops the database whatever happens. The collection attribute
 * keeps these tests from running in parallel with the other tests of the same collection.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TemplateWizard;
using Microsoft.Win32;
using Mono.TextTemplating;
using Telerik.Data.Dsl;
using Telerik.OpenAccess;
using Telerik.OpenAccess.CodeGeneration;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.SPI;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Runtime
{
    [Collection("TextTemplatingHost")]
    public class NamedTablesTests
    {
        [Fact]
        public void AModelWhoseTableIsNamedApartFromItsClassReadsItsRowsThroughTheGeneratedContext()
        {
            // "rt_" plus the first 12 hex digits of a new Guid gives a fresh database name for
            // each run.
            string database = "rt_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            // Product's table "product" and its name's column "title", as the designer saves them (its table marked for default mapping).
            Guid table = Guid.NewGuid(), column = Guid.NewGuid();
            // Adds a table item "product" with a column "title", then points the Product class's
            // Table and its _name field's Column at their Ids. Each Replace depends on the exact
            // attribute text in the sample file; if that text is not found, the file is left
            // unchanged without an error.
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace("UseDefaultMapping=\"False\">", "UseDefaultMapping=\"False\">\n    <Item Kind=\"Telerik.OpenAccess.Metadata.Relational.MetaTable\" Id=\"" + table + "\" Name=\"product\" UseDefaultMapping=\"True\">"
                + "<Item Kind=\"Telerik.OpenAccess.Metadata.Relational.MetaColumn\" Id=\"" + column + "\" Name=\"title\" SqlType=\"varchar\" Length=\"255\" /></Item>")
                .Replace("Name=\"Product\" UseDefaultMapping=\"True\">", "Name=\"Product\" UseDefaultMapping=\"True\" Table=\"" + table + "\">").Replace("Name=\"_name\" ClrType=", "Name=\"_name\" Column=\"" + column + "\" ClrType="));
            // The template file is read relative to the test's working directory, and its
            // $ModelFile$ placeholder is replaced with the edited model's path.
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            string code = new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), new TextTemplatingHost((System.IServiceProvider)new Dte(folder).Proxy) { TemplateFile = rlinq });
            var options = new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location });
            // The model file is embedded as a resource of the compiled assembly.
            options.EmbeddedResources.Add(rlinq);
            Type model = new CSharpCodeProvider().CompileAssemblyFromSource(options, code).CompiledAssembly.GetType("ShopModelNS.ShopModel");
            // The table and column names differ from the class and property names, and the rows
            // are inserted in the order the assert expects.
            MariaDb.Run("CREATE DATABASE `" + database + "`; CREATE TABLE `" + database + "`.product (title varchar(255)); INSERT INTO `" + database + "`.product VALUES ('Tea'), ('Milk')");
            try
            {
                // The generated context on the model its assembly holds, through a connection of the database.
                object context = Activator.CreateInstance(model, MariaDb.ConnectionString(database), ((OpenAccessContext)Activator.CreateInstance(model)).Metadata);
                IEnumerable products = (IEnumerable)model.GetProperty("Products").GetValue(context, null);
                // The Name property reads the title column, so the values come back as inserted.
                Assert.Equal(new object[] { "Tea", "Milk" }, products.Cast<object>().Select(p => p.GetType().GetProperty("Name").GetValue(p, null)));
            }
            finally
            {
                MariaDb.Run("DROP DATABASE `" + database + "`");
            }
        }

        [Fact]
        public void AFluentModelOverATableNamedApartFromItsClassReadsItsRowsThroughTheGeneratedContext()
        {
            string database = "rt_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string connectionString = MariaDb.ConnectionString(database);
            string folder = Samples.CopyOfShop();
            // The fluent template is below the install folder that the setup registers (in a registry of the test's own).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            // The install directory points at the product folder, resolved from the working
            // directory.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Telerik\OpenAccess\5.0", "OPENACCESSINSTALLDIR", Path.GetFullPath("../../../../product"));
            // A table Products, whose class the wizard's default mapping names Product.
            MariaDb.Run("CREATE DATABASE `" + database + "`; CREATE TABLE `" + database + "`.Products (ProductID int PRIMARY KEY, ProductName varchar(255)); INSERT INTO `" + database + "`.Products VALUES (1, 'Tea'), (2, 'Milk')");
            try
            {
                // What RunStarted and the wizard's pages leave in a C# project: the settings, the tables read from the
                // database; then the item the item template adds.
                var wizard = new FluentModelItemWizard();
                ModelSettings settings = new ModelSettings { NamingSettings = ModelNamingSettings.GetDefaultNamingSettings(EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp) };
                settings.BackendConfigurationSettings.BackendConfiguration.Backend = "MySql";
                MetadataContainer container = new MetadataContainer { Name = "ShopModel", DefaultNamespace = "ShopModel" };
                // Only this database's schema is read, and its tables and views fill the container
                // that the wizard maps.
                foreach (var table in new MySqlSchemaReader(connectionString).GetSchema(new SchemaReadParameters(new[] { database }) { TablesAndViews = true }).Tables) container.Tables.Add(table);
                EnvDTE.Project project = new Dte(folder).Solution.Projects.Item(1);
                // Writes private fields by reflection; a field name that does not exist makes
                // GetField return null and SetValue throw.
                Action<string, object> set = (field, value) => typeof(FluentModelItemWizard).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard, value);
                set("modelSettings", settings);
                set("metadataContainer", container);
                set("projectLanguage", EnvDTE.CodeModelLanguageConstants.vsCMLanguageCSharp);
                set("activeSolutionProject", project);
                ((IWizard)wizard).ProjectItemFinishedGenerating(project.ProjectItems.AddFromFile(Path.Combine(folder, "Shop", "ShopModel.cs")));
                // What RunFinished calls: the wizard's default mapping, then its template, which writes the new item.
                typeof(FluentModelItemWizard).GetMethod("OnNewItemCreated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wizard, null);
                var options = new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location });
                // Compiles the file the template wrote. The type name comes from the container's
                // DefaultNamespace and Name.
                Type model = new CSharpCodeProvider().CompileAssemblyFromFile(options, Path.Combine(folder, "Shop", "ShopModel.cs")).CompiledAssembly.GetType("ShopModel.ShopModel");
                // The fluent context is built from the connection string alone.
                IEnumerable products = (IEnumerable)model.GetProperty("Products").GetValue(Activator.CreateInstance(model, connectionString), null);
                // ProductName follows the ProductName column, and the rows are expected in the
                // order they were inserted.
                Assert.Equal(new object[] { "Tea", "Milk" }, products.Cast<object>().Select(p => p.GetType().GetProperty("ProductName").GetValue(p, null)));
            }
            finally
            {
                MariaDb.Run("DROP DATABASE `" + database + "`");
            }
        }
    }
}
