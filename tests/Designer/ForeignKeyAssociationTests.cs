using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using MySqlConnector;
using Telerik.Data.Dsl;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.SPI;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Xunit;

namespace Tests.Designer
{
    public class ForeignKeyAssociationTests
    {
        [Fact]
        public void TheModelWizardsReadOfTwoTablesWithAForeignKeyGivesTheModelTheirAssociation()
        {
            // The server is this machine unless MARIADB_SERVER names another; .ci/run makes the user.
            string server = Environment.GetEnvironmentVariable("MARIADB_SERVER") ?? "localhost";
            string database = "h66b_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            using (MySqlConnection connection = new MySqlConnection(new MySqlConnectionStringBuilder { Server = server, UserID = "tooling", Password = "tooling" }.ConnectionString))
            {
                connection.Open();
                new MySqlCommand("CREATE DATABASE `" + database + "`; USE `" + database + "`; CREATE TABLE Category (Id int NOT NULL PRIMARY KEY, Name varchar(50));" +
                    " CREATE TABLE Product (Id int NOT NULL PRIMARY KEY, CategoryId int, FOREIGN KEY (CategoryId) REFERENCES Category (Id))", connection).ExecuteNonQuery();
                try
                {
                    // The tables page's read of the connection's schema, both tables chosen.
                    ISchemaReader reader = new MySqlSchemaReader("Server=" + server + ";Database=" + database + ";User=tooling;Password=tooling");
                    MetadataContainer container = new MetadataContainer("Shop") { DefaultNamespace = "Shop" };
                    foreach (MetaTable table in reader.GetSchema(new SchemaReadParameters(reader.GetSchemas())).Tables)
                    {
                        container.Tables.Add(table);
                    }
                    DomainModel model;
                    using (Transaction transaction = new Store(typeof(EntityDiagramsDomainModel)).TransactionManager.BeginTransaction())
                    {
                        model = new DomainModel(transaction.Store);
                        transaction.Commit();
                    }

                    // What the model wizard's finish runs (ModelItemWizard.UpdateDslModel).
                    model.Bridge.InitializeFromDatabase(container, new ModelSettings());

                    Association association = Assert.Single(model.Store.ElementDirectory.FindElements<Association>());
                    // Product's reference to its Category, Category's collection of its Products.
                    Assert.Equal("Product.Category ZeroOne -> Category.Products ZeroMany", association.Source.Name + "." + association.Source.NavigationalProperties.Single().Name + " " + association.SourceMultiplicity
                        + " -> " + association.Target.Name + "." + association.Target.NavigationalProperties.Single().Name + " " + association.TargetMultiplicity);
                }
                finally
                {
                    new MySqlCommand("DROP DATABASE `" + database + "`", connection).ExecuteNonQuery();
                }
            }
        }
    }
}
