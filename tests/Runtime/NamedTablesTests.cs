using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using Mono.TextTemplating;
using MySqlConnector;
using Telerik.OpenAccess;
using Telerik.OpenAccess.CodeGeneration;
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
            // The server is this machine unless MARIADB_SERVER names another; .ci/run makes the user.
            string server = Environment.GetEnvironmentVariable("MARIADB_SERVER") ?? "localhost";
            string database = "rt_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string admin = new MySqlConnectionStringBuilder { Server = server, UserID = "tooling", Password = "tooling" }.ConnectionString;
            string folder = Samples.CopyOfShop();
            string rlinq = Path.Combine(folder, "Shop", "Shop.rlinq");
            // Product's table "product" and its name's column "title", as the designer saves them (its table marked for default mapping).
            Guid table = Guid.NewGuid(), column = Guid.NewGuid();
            File.WriteAllText(rlinq, File.ReadAllText(rlinq).Replace("UseDefaultMapping=\"False\">", "UseDefaultMapping=\"False\">\n    <Item Kind=\"Telerik.OpenAccess.Metadata.Relational.MetaTable\" Id=\"" + table + "\" Name=\"product\" UseDefaultMapping=\"True\">"
                + "<Item Kind=\"Telerik.OpenAccess.Metadata.Relational.MetaColumn\" Id=\"" + column + "\" Name=\"title\" SqlType=\"varchar\" Length=\"255\" /></Item>")
                .Replace("Name=\"Product\" UseDefaultMapping=\"True\">", "Name=\"Product\" UseDefaultMapping=\"True\" Table=\"" + table + "\">").Replace("Name=\"_name\" ClrType=", "Name=\"_name\" Column=\"" + column + "\" ClrType="));
            string template = File.ReadAllText("../../../../product/dsl2010/CodeGenerationTemplates/CSharp/DefaultTemplateCS.tt");
            string code = new TemplatingEngine().ProcessTemplate(template.Replace("$ModelFile$", rlinq), new TextTemplatingHost((System.IServiceProvider)new Dte(folder).Proxy) { TemplateFile = rlinq });
            var options = new CompilerParameters(new[] { "System.Core.dll", typeof(OpenAccessContext).Assembly.Location });
            options.EmbeddedResources.Add(rlinq);
            Type model = new CSharpCodeProvider().CompileAssemblyFromSource(options, code).CompiledAssembly.GetType("ShopModelNS.ShopModel");
            using (MySqlConnection connection = new MySqlConnection(admin))
            {
                connection.Open();
                new MySqlCommand("CREATE DATABASE `" + database + "`; CREATE TABLE `" + database + "`.product (title varchar(255)); INSERT INTO `" + database + "`.product VALUES ('Tea'), ('Milk')", connection).ExecuteNonQuery();
                try
                {
                    // The generated context on the model its assembly holds, through a connection of the database.
                    object context = Activator.CreateInstance(model, "Server=" + server + ";Database=" + database + ";User=tooling;Password=tooling", ((OpenAccessContext)Activator.CreateInstance(model)).Metadata);
                    IEnumerable products = (IEnumerable)model.GetProperty("Products").GetValue(context, null);
                    Assert.Equal(new object[] { "Tea", "Milk" }, products.Cast<object>().Select(p => p.GetType().GetProperty("Name").GetValue(p, null)));
                }
                finally
                {
                    new MySqlCommand("DROP DATABASE `" + database + "`", connection).ExecuteNonQuery();
                }
            }
        }
    }
}
