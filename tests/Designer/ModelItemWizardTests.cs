using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EnvDTE;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TemplateWizard;
using MySqlConnector;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.SPI;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class ModelItemWizardTests
    {
        /// <summary>The new model wizard without its pages (their views need WPF): the user's answers go where the pages leave them.</summary>
        private class NewModelWizard : AddNewItemWizardViewModel
        {
            public NewModelWizard(IContainerView view)
                : base(view)
            {
            }

            public IStoreDataContainer Pages
            {
                get { return this.Session; }
            }

            public override IList<IViewModelRegistration> RegisterViews()
            {
                return new List<IViewModelRegistration>();
            }
        }

        /// <summary>
        /// The package's editor service showing the new model wizard, where the user sets up the
        /// connection and the model's namespace, chooses tables of the schema that the pages' reader
        /// gives, and clicks Finish.
        /// </summary>
        private class EditorService
        {
            public Project Project;
            public string ConnectionString;
            public string[] Tables;

            public bool? GetAddNewItemWizard(ModelSettings modelSettings, MetadataContainer metadataContainer, WizardSettings wizardSettings)
            {
                AnsweredView window = new AnsweredView();
                NewModelWizard wizard = new NewModelWizard(StandIn.Of<IContainerView>(window));
                wizard.SetWizardSettings(modelSettings, metadataContainer, this.Project, null, wizardSettings);
                window.UserAction = () =>
                {
                    ModelSettings settings = wizard.Pages.GetData<ModelSettings>("ModelSettings");
                    settings.BackendConfigurationSettings.BackendConfiguration.Backend = "MySql";
                    settings.BackendConfigurationSettings.BackendConfiguration.ProviderName = "MySql.Data.MySqlClient";
                    settings.AppConfigConnectionString = this.ConnectionString;
                    settings.AppConfigConnectionPropertyName = "OrdersConnection";
                    settings.SaveConnectionStringInAppConfig = true;
                    ISchemaReader reader = (ISchemaReader)typeof(ModelItemWizard).Assembly.GetType("Telerik.VS.Data.Design.CommonHelpers.SchemaReaderHelper")
                        .GetMethod("GetReaderFromModelSettings", new[] { typeof(Project), typeof(ModelSettings) }).Invoke(null, new object[] { this.Project, settings });
                    string database = new MySqlConnectionStringBuilder(this.ConnectionString).Database;
                    MetadataContainer chosen = wizard.Pages.GetData<MetadataContainer>("MetadataContainer");
                    chosen.DefaultNamespace = "OrdersModel";
                    chosen.Schemas.Add(database);
                    foreach (MetaTable table in reader.GetSchema(new SchemaReadParameters(new[] { database }) { TablesAndViews = true }).Tables.Where(t => this.Tables.Contains(t.Name)))
                    {
                        chosen.Tables.Add(table);
                    }
                    wizard.Finish();
                };
                wizard.View.ShowDialog();
                return wizard.DialogResult;
            }
        }

        [Fact]
        public void ModelOfTheChosenTablesOpensInTheDesignerWithItsConnectionInAppConfigAndSavesWithTheVbProjectsRootNamespace()
        {
            string database = "mw_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string connectionString = MariaDb.ConnectionString(database);
            MariaDb.Run("CREATE DATABASE `" + database + "`; USE `" + database + "`; CREATE TABLE Category (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY, Name varchar(50) NOT NULL);" +
                " CREATE TABLE Product (Id int NOT NULL AUTO_INCREMENT PRIMARY KEY, Name varchar(80) NOT NULL, Price decimal(10,2), CategoryId int, FOREIGN KEY (CategoryId) REFERENCES Category (Id));" +
                " CREATE TABLE Supplier (Id int NOT NULL PRIMARY KEY, Name varchar(50))");
            // A Visual Basic copy of the sample, its project file a .vbproj.
            string folder = Samples.CopyOfShop();
            File.Move(Path.Combine(folder, "Shop", "Shop.csproj"), Path.Combine(folder, "Shop", "Shop.vbproj"));
            File.WriteAllText(Path.Combine(folder, "Shop.sln"), File.ReadAllText(Path.Combine(folder, "Shop.sln")).Replace("Shop.csproj", "Shop.vbproj"));
            // The template's model file, as Visual Studio writes it for the item name given.
            string model = Path.Combine(folder, "Shop", "Orders.rlinq");
            File.WriteAllText(model, File.ReadAllText("../../../../product/ItemTemplates/VisualBasic/EntityDiagrams.zip/EntitiesModel.rlinq").Replace("$safeitemname$", "Orders"));
            // As the setup leaves the builds: its targets in their extensions folder, which the wizard finds the project importing.
            string extensions = Environment.GetEnvironmentVariable("MSBuildExtensionsPath");
            Environment.SetEnvironmentVariable("MSBuildExtensionsPath", Path.GetFullPath("../../../../product/MSBuild"));
            // As Visual Studio has the designer package: loaded from the setup's install folder.
            Dte dte = new Dte(folder);
            PackageTests.LoadPackage(dte);
            Project project = dte.SolutionObject.ProjectList.First();
            IDslServiceLocator locator = PackageManager.Package.DslPackageServiceLocator;
            IDslEditorService editors = locator.EditorService;
            locator.RegisterService<IDslEditorService>(StandIn.Of<IDslEditorService>(new EditorService { Project = project, ConnectionString = connectionString, Tables = new[] { "Category", "Product" } }));
            ProjectItem item;
            try
            {
                // As Visual Studio runs the item template.
                IWizard wizard = new ModelItemWizard();
                var tokens = new Dictionary<string, string> { { "$rootname$", "Orders.rlinq" }, { "$itemname$", "Orders.rlinq" }, { "$safeitemname$", "Orders" } };
                wizard.RunStarted(dte.Proxy, tokens, WizardRunKind.AsNewItem, new object[0]);
                item = ((ProjectItemsStandIn)StandIn.Target(project.ProjectItems)).Add(model, (uint)__EFNFLAGS.EFN_ClonedFromTemplate);
                wizard.ProjectItemFinishedGenerating(item);
                wizard.BeforeOpeningFile(item);
                wizard.RunFinished();
                // The user saves the model that the wizard opened.
                ModelingDocData data = (ModelingDocData)((ProjectItemStandIn)StandIn.Target(item)).DocData;
                data.SaveAs(data.FileName);
            }
            finally
            {
                locator.RegisterService<IDslEditorService>(editors);
                Environment.SetEnvironmentVariable("MSBuildExtensionsPath", extensions);
                MariaDb.Run("DROP DATABASE IF EXISTS `" + database + "`");
            }

            XElement entry = XDocument.Load(Path.Combine(folder, "Shop", "App.config")).Descendants("add").Single(e => (string)e.Attribute("name") == "OrdersConnection");
            Assert.Equal(connectionString, (string)entry.Attribute("connectionString"));
            Assert.Equal("MySql.Data.MySqlClient", (string)entry.Attribute("providerName"));
            // Told of the added item, the model's editor made it a deployed model with the model's code generator.
            Assert.Equal(new object[] { "OpenAccessDeploy", "MetaModelCodeGenerator" }, new[] { "ItemType", "CustomTool" }.Select(n => item.Properties.Item(n).Value));
            // The model open in the designer holds a class of each table chosen, a property of each column.
            DomainModel opened = ((DslExtensibleObject)item.Document.Object("MetaModel")).MetaModel;
            Assert.Equal(new[] { "Category: Id, Name", "Product: Id, CategoryId, Name, Price" },
                opened.Types.OfType<DomainClass>().Select(c => c.Name + ": " + string.Join(", ", c.Properties.Select(p => p.Name))));
            // Product's foreign key gives Product its reference to its Category, Category its collection of Products.
            Association association = Assert.Single(opened.Store.ElementDirectory.FindElements<Association>());
            Assert.Equal("Product.Category ZeroOne -> Category.Products ZeroMany", association.Source.Name + "." + association.Source.NavigationalProperties.Single().Name + " " + association.SourceMultiplicity
                + " -> " + association.Target.Name + "." + association.Target.NavigationalProperties.Single().Name + " " + association.TargetMultiplicity);
            // Saved in the Visual Basic project, the model has the project's root namespace.
            Assert.Equal("Shop", (string)XDocument.Load(model).Root.Element(XName.Get("orm", "http://www.telerik.com/ORM")).Attribute("RootNamespace"));
        }

        [Fact]
        public void TheNavigationNamingPreviewAddsThePrefixOnceTheReferenceIsNamedByTheForeignKey()
        {
            // The wizard's navigation naming rules, the prefix typed while both modes name by class.
            NamingRulesNavigationViewModel page = new NamingRulesNavigationViewModel(StandIn.Of<INamingRulesView>(new AnsweredView()), NamingRulesType.NavigationProperty);
            page.PrefixToAdd = "Ref";

            page.SelectedNavigationReferenceMode = ReferenceNavigationMode.ForeignKeyProperty;

            Assert.StartsWith("Ref", page.ExamplePropertyTextAfter);
        }

        [Fact]
        public void AnEmptiedModelNameLeavesTheBackendAndModelPageInvalidWithItsMessage()
        {
            // The wizard's Backend and Model page, opened on the new model's settings.
            BackendModelViewModel page = new BackendModelViewModel(StandIn.Of<IBackendModelView>(new AnsweredView()));
            Dte dte = new Dte(Samples.CopyOfShop());
            StoreDataContainer session = new StoreDataContainer();
            session.SetData("Project", dte.SolutionObject.ProjectList.First());
            session.SetData("ModelSettings", new ModelSettings());
            session.SetData("MetadataContainer", new MetadataContainer("Orders"));
            page.Initialize(session);

            // The user empties the name's box; its binding sets the name and asks the page for the name's error.
            page.ModelName = "";

            Assert.Equal("EmptyModelName", ((IDataErrorInfo)page)["ModelName"]);
            Assert.False(page.IsDataValid);
        }
    }
}
