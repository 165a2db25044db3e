using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Shell.Interop;
using MySqlConnector;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;
using DomainModel = Telerik.Data.Dsl.DomainModel;
using Property = Telerik.Data.Dsl.Property;

namespace Tests.Designer
{
    public class UpdateDatabaseFromModelTests
    {
        /// <summary>A page of the wizard, made with its view answered.</summary>
        private class Page : IViewModelRegistration
        {
            public IPartViewModel ViewModelInstance { get; set; }

            public Action SequenceTransitionAction { get; set; }

            public IList<IViewModelRegistration> ChildRegistrations { get; } = new List<IViewModelRegistration>();

            public string Title { get; set; }
        }

        /// <summary>The wizard with its two pages made with their views answered.</summary>
        private class Wizard : UpdateDatabaseFromModelViewModel
        {
            public UpdateDatabaseSetupViewModel Setup;
            public UpdateDatabaseSummaryViewModel Summary;

            public override IList<IViewModelRegistration> RegisterViews()
            {
                return new List<IViewModelRegistration> { new Page { ViewModelInstance = this.Setup }, new Page { ViewModelInstance = this.Summary } };
            }
        }

        /// <summary>
        /// The package's editor service showing the wizard, where the user takes the changes that
        /// the Select Changes page lists for the database the model's connection names, and on the
        /// summary page has the script file created in the folder given and executed.
        /// </summary>
        private class EditorService
        {
            public Project Project;
            public string Folder;
            public IList<ChangeSetEntryItem> Listed;

            public bool? ShowUpdateDatabaseFromModelWizard(MetadataContainer actualModel, ModelSettings modelSettings, MetadataWorker worker)
            {
                AnsweredView window = new AnsweredView();
                using (WindowThread thread = new WindowThread())
                {
                    Wizard wizard = AnsweredView.Made<Wizard>(StandIn.Of<IContainerView>(window), typeof(WizardViewModelBase<IContainerView>));
                    wizard.Setup = new UpdateDatabaseSetupViewModel(StandIn.Of<IUpdateDatabaseSetupView>(new AnsweredView()));
                    // The summary page as its constructor makes it: its deployment options, and the
                    // background work that executes the script (whose end it tells in a message box,
                    // left out here).
                    wizard.Summary = AnsweredView.Made<UpdateDatabaseSummaryViewModel>(StandIn.Of<IUpdateDatabaseSummaryView>(new AnsweredView()), typeof(PartViewModel<IUpdateDatabaseSummaryView>));
                    wizard.Summary.DeploymentOptionsViewModel = new UpdateDatabaseDeploymentOptionsViewModel(StandIn.Of<IUpdateDatabaseDeploymentOptionsView>(new AnsweredView()));
                    BackgroundWorker execute = new BackgroundWorker();
                    execute.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), wizard.Summary, "BackgroundWorkerDoWork");
                    typeof(UpdateDatabaseSummaryViewModel).GetField("executeScriptBgWorker", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard.Summary, execute);
                    wizard.SetWizardSettings(this.Project, actualModel, modelSettings, worker);
                    window.UserAction = () =>
                    {
                        // Select Changes (Migrate, as the model's settings keep it): the changes
                        // shown once the database is read; Next.
                        thread.RunUntil(() => wizard.Setup.ChangeSetEntryItems != null);
                        this.Listed = wizard.Setup.ChangeSetEntryItems;
                        wizard.NextAction();
                        // Summary: create the script file without a time stamp, in the folder
                        // given, and execute it; Finish.
                        wizard.Summary.DeploymentOptionsViewModel.ShouldCreateFileAndExecuteScript = true;
                        wizard.Summary.DeploymentOptionsViewModel.AppendDateTimeStamp = false;
                        wizard.Summary.DeploymentOptionsViewModel.DeploymentFolder = this.Folder;
                        bool executed = false;
                        execute.RunWorkerCompleted += (s, e) =>
                        {
                            Assert.Null(e.Error);
                            executed = true;
                        };
                        wizard.Finish();
                        thread.RunUntil(() => executed);
                    };
                    window.ShowDialog();
                    return wizard.DialogResult;
                }
            }
        }

        private static void AddProperty(DomainClass owner, string name, string type, bool identity)
        {
            Property property = new Property(owner.Store) { Name = name };
            owner.Properties.Add(property);
            property.Type = type;
            property.Identity = identity;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ScriptOfANewPropertyAndClassIsSavedWhereTheOptionSaysAndRunOnTheModelsDatabase(bool tablesNameTheSchema)
        {
            string database = "udm_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string connectionString = MariaDb.ConnectionString(database);
            MariaDb.Run("CREATE DATABASE `" + database + "`; USE `" + database + "`; CREATE TABLE Product (Id int NOT NULL PRIMARY KEY, Name varchar(255));" +
                " CREATE TABLE Category (Id int NOT NULL PRIMARY KEY)");
            // The sample's model over that database, its connection in App.config.
            string folder = Samples.CopyOfShop();
            string config = Path.Combine(folder, "Shop", "App.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("Host=localhost;Database=shop;Username=shop", connectionString).Replace("Npgsql", "MySql.Data.MySqlClient"));
            string model = Path.Combine(folder, "Shop", "Shop.rlinq");
            File.WriteAllText(model, File.ReadAllText(model).Replace("BackendType=\"MsSql\"", "BackendType=\"MySql\"")
                .Replace("<ModelSettings xmlns=\"\">", "<ModelSettings xmlns=\"\"><AppConfigConnectionPropertyName>ShopConnection</AppConfigConnectionPropertyName>")
                .Replace("<SchemaUpdateSettings />", "<SchemaUpdateSettings><UpdateDatabaseOperation>Migrate</UpdateDatabaseOperation></SchemaUpdateSettings>")
                .Replace("<BackendConfiguration />", "<BackendConfiguration><Backend>MySql</Backend><ProviderName>MySql.Data.MySqlClient</ProviderName></BackendConfiguration>"));
            Directory.CreateDirectory(Path.Combine(folder, "Shop", "Scripts"));
            // As Visual Studio has the designer package, the model open in it.
            Dte dte = new Dte(folder);
            IVsPackage package = PackageTests.LoadPackage(dte);
            ProjectItem item = dte.Solution.FindProjectItem(model);
            item.Open(EnvDTE.Constants.vsViewKindPrimary);
            dte.ActiveDocument = item.Document;
            DomainModel opened = ((DslExtensibleObject)item.Document.Object("MetaModel")).MetaModel;
            // The classes' keys, as the database has them; then the user adds a property and a class.
            using (Transaction transaction = opened.Store.TransactionManager.BeginTransaction("edit"))
            {
                DomainClass product = opened.Types.OfType<DomainClass>().Single(c => c.Name == "Product");
                AddProperty(product, "Id", "Int32", true);
                AddProperty(opened.Types.OfType<DomainClass>().Single(c => c.Name == "Category"), "Id", "Int32", true);
                AddProperty(product, "Price", "Decimal", false);
                DomainClass supplier = new DomainClass(opened.Store) { Name = "Supplier" };
                opened.Types.Add(supplier);
                AddProperty(supplier, "Id", "Int32", true);
                AddProperty(supplier, "Name", "String", false);
                transaction.Commit();
            }
            // The model's tables name the database as their schema, as the model item wizard and
            // update from database leave a MySQL model, or none, as the designer leaves them.
            if (tablesNameTheSchema)
            {
                foreach (MetaTable table in opened.Bridge.MetaModel.Tables)
                {
                    table.SchemaName = database;
                }
            }
            MetadataWorker.UpdateSchemasCollection(opened.Bridge.MetaModel);
            IDslServiceLocator locator = PackageManager.Package.DslPackageServiceLocator;
            IDslEditorService editors = locator.EditorService;
            EditorService shown = new EditorService { Project = dte.SolutionObject.ProjectList.First(), Folder = "Scripts" };
            locator.RegisterService<IDslEditorService>(StandIn.Of<IDslEditorService>(shown));
            List<string> columns = new List<string>();
            try
            {
                // Update Database from Model on the designer's menu.
                CommandID id = (CommandID)typeof(EntityDiagramsDomainModel).Assembly.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField("UpdateDatabaseFromModelId").GetValue(null);
                ((IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService))).FindCommand(id).Invoke();
            }
            finally
            {
                locator.RegisterService<IDslEditorService>(editors);
                using (MySqlConnection connection = new MySqlConnection(MariaDb.ConnectionString()))
                {
                    connection.Open();
                    MySqlCommand command = new MySqlCommand("SELECT CONCAT(TABLE_NAME, '.', COLUMN_NAME) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @database ORDER BY TABLE_NAME, ORDINAL_POSITION", connection);
                    command.Parameters.AddWithValue("@database", database);
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            columns.Add(reader.GetString(0));
                        }
                    }
                    new MySqlCommand("DROP DATABASE IF EXISTS `" + database + "`", connection).ExecuteNonQuery();
                }
            }

            // Select Changes listed the existing table with the new column as changed (a table named without
            // schema is the database's), the new class's table as new.
            Assert.Equal(new[] { "Create Supplier", "Updated Product" },
                ((ChangeSetEntryItem)Assert.Single(shown.Listed)).Children.Select(t => t.Operation + " " + t.DatabaseItemName.Split('.').Last()));
            Assert.Equal(new[] { "Category.Id", "Product.Id", "Product.Name", "Product.Price", "Supplier.Id", "Supplier.Name" }, columns);
            string file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "Shop", "Scripts")));
            string script = File.ReadAllText(file);
            Assert.Contains("ALTER TABLE `" + database + "`.`Product` ADD `Price`", script);
            Assert.Contains("CREATE TABLE `Supplier`", script);
        }
    }
}
