/*
 * Runs the update-from-database wizard end to end, against a live database, through the designer
 * package's menu commands. EditorService replaces the package's editor service: it builds the
 * wizard by reflection, hands it prepared pages whose views are answered, scripts the user's
 * clicks and returns the chosen changes. The first test creates a scratch database and points a
 * copy of the Shop sample at it. It then updates the whole model twice and a single class once,
 * checking the classes and persistent types after each step. The second test checks that the
 * connection lookup gets past a config entry that names no provider.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using EnvDTE;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;

namespace Tests.Designer
{
    public class UpdateFromDatabaseTests
    {
        /// <summary>
        /// This assembly holds the internal wizard and helper types, which are reached from it by
        /// name.
        /// </summary>
        private static readonly Assembly Tooling = typeof(EntityDiagramsDomainModel).Assembly;

        /// <summary>The schema list's view: each change of the selected schemas is reported through the list's command.</summary>
        private class SchemaListView
        {
            private object model;

            public object DataContext
            {
                get
                {
                    return this.model;
                }

                // Assigning the view model is what wires the list: each change to SelectedSchemas
                // then runs SelectionChangedCommand.
                set
                {
                    this.model = value;
                    SchemaListViewModel list = (SchemaListViewModel)value;
                    list.SelectedSchemas.CollectionChanged += (sender, e) => list.SelectionChangedCommand.Execute(null);
                }
            }
        }

        /// <summary>The choose-items page whose schema list and table tree have their views answered too.</summary>
        private class ChooseItemsPage : ChooseDatabaseItemsViewModel
        {
            private SchemaListViewModel schemas;
            private RelationalTreeViewModel tree;

            public ChooseItemsPage()
                : base(StandIn.Of<IChooseDatabaseItemsView>(new AnsweredView()))
            {
            }

            public override SchemaListViewModel SchemaListViewModel
            {
                // The list is created on first read and kept, so every later read sees the same
                // list and its selection.
                get { return this.schemas ?? (this.schemas = new SchemaListViewModel(StandIn.Of<ISchemaListView>(new SchemaListView()))); }
                set { this.schemas = value; }
            }

            public override RelationalTreeViewModel RelationalTreeViewModel
            {
                // The tree is created lazily in the same way and reused until the setter replaces
                // it.
                get { return this.tree ?? (this.tree = new RelationalTreeViewModel(StandIn.Of<IRelationalTreeView>(new AnsweredView()))); }
                set { this.tree = value; }
            }
        }

        /// <summary>
        /// The package's editor service showing the update wizard as its own does, with the wizard's
        /// and its pages' views answered: the user waits for the database's tables, ticks them all
        /// (with a class selected the wizard has ticked its table), goes on to the changes, which the
        /// wizard has ticked, and finishes past their preview.
        /// </summary>
        private class EditorService
        {
            public Project Project;

            public bool? ShowUpdateFromDatabaseWizard(MetadataContainer actualModel, ModelSettings modelSettings, MetaTable selectedTable, WizardSettings wizardSettings, out ChangeSetEntry selectedChanges)
            {
                Type type = Tooling.GetType("Telerik.Data.Dsl.DslPackage.UpdateFromDatabaseViewModel");
                AnsweredView window = new AnsweredView();
                using (WindowThread thread = new WindowThread())
                {
                    // The wizard is made without running its own constructor. Only the base class
                    // constructor is then run on that object, with the answered window as its
                    // container view.
                    var wizard = (WizardViewModelBase<IContainerView>)FormatterServices.GetUninitializedObject(type);
                    typeof(WizardViewModelBase<IContainerView>).GetConstructors().Single().Invoke(wizard, new object[] { StandIn.Of<IContainerView>(window) });
                    // The instances below must follow the order of these registrations, because
                    // the script expects the choose page first and then the changes page.
                    IList<IViewModelRegistration> pages = wizard.RegisterViews();
                    ChooseItemsPage choose = new ChooseItemsPage();
                    SelectChangesViewModel changes = AnsweredView.Made<SelectChangesViewModel>(StandIn.Of<ISelectChangesView>(new AnsweredView()));
                    // The rest of the changes page's constructor: its worker that compares the model with the database.
                    BackgroundWorker diff = new BackgroundWorker { WorkerSupportsCancellation = true };
                    // The worker's handlers are bound by name to the page's own non-public methods
                    // on changes.
                    diff.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), changes, "diffBgWorker_DoWork");
                    diff.RunWorkerCompleted += (RunWorkerCompletedEventHandler)Delegate.CreateDelegate(typeof(RunWorkerCompletedEventHandler), changes, "diffBgWorker_RunWorkerCompleted");
                    // The worker then replaces the page's private diffBgWorker field.
                    typeof(SelectChangesViewModel).GetField("diffBgWorker", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(changes, diff);
                    object[] instances = { choose, changes, AnsweredView.Made<PreviewChangesViewModel>(StandIn.Of<IPreviewChangesView>(new AnsweredView())) };
                    for (int i = 0; i < pages.Count; i++)
                    {
                        // Each registration's private viewModelInstance is set to the prepared
                        // page at the same index.
                        pages[i].GetType().GetField("viewModelInstance", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pages[i], instances[i]);
                    }
                    // Initialize is called after the pages are in place, with the arguments passed
                    // through in order.
                    type.GetMethod("Initialize").Invoke(wizard, new object[] { actualModel, modelSettings, selectedTable, this.Project, wizardSettings });
                    window.UserAction = () =>
                    {
                        Assert.Same(choose, wizard.CurrentPageViewModel);
                        // Waits until the page is valid and its Tables root lists at least one
                        // table before acting on it.
                        thread.RunUntil(() => choose.IsDataValid && choose.RelationalTreeViewModel.RelationalItemRoots.Any(r => r.Name == "Tables" && r.Items.Count > 0));
                        if (selectedTable == null)
                        {
                            choose.RelationalTreeViewModel.RelationalItemRoots.Single(r => r.Name == "Tables").IsChecked = true;
                        }
                        wizard.NextCommand.Execute(null);
                        Assert.Same(changes, wizard.CurrentPageViewModel);
                        // Waits until the changes page has a ChangeSetModel before moving on to
                        // the preview and Finish.
                        thread.RunUntil(() => changes.ChangeSetModel != null);
                        wizard.NextCommand.Execute(null);
                        wizard.FinishCommand.Execute(null);
                    };
                    wizard.View.ShowDialog();
                    // Changes are read only on a true dialog result; otherwise selectedChanges is
                    // null and the result is returned as it is.
                    selectedChanges = wizard.DialogResult ? (ChangeSetEntry)type.GetMethod("GetSelectedChanges").Invoke(wizard, null) : null;
                    return wizard.DialogResult;
                }
            }
        }

        [Fact]
        public void UpdateFromDatabaseBringsANewTableAndANewColumnIntoTheModel()
        {
            // A fresh name, "ufd_" plus the first 12 hex digits of a new GUID, keeps runs apart;
            // the finally drops the database.
            string database = "ufd_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The database starts with Category only; the sample's Product table is not in it.
            MariaDb.Run("CREATE DATABASE `" + database + "`; CREATE TABLE `" + database + "`.Category (Id int NOT NULL PRIMARY KEY, Name varchar(50))");
            // The sample's model (its classes' tables named without schema, as the designer makes them) over MariaDB, whose connection App.config holds.
            string folder = Samples.CopyOfShop();
            string model = Path.Combine(folder, "Shop", "Shop.rlinq");
            File.Delete(model + ".diagram");
            // Makes three edits to the model file: MySql as the backend type, ShopConnection as
            // the App.config connection name, and a backend configuration naming MySql and its
            // provider.
            File.WriteAllText(model, File.ReadAllText(model).Replace("BackendType=\"MsSql\"", "BackendType=\"MySql\"")
                .Replace("<ModelSettings xmlns=\"\">", "<ModelSettings xmlns=\"\"><AppConfigConnectionPropertyName>ShopConnection</AppConfigConnectionPropertyName>")
                .Replace("<BackendConfiguration />", "<BackendConfiguration><Backend>MySql</Backend><ProviderName>MySql.Data.MySqlClient</ProviderName></BackendConfiguration>"));
            string config = Path.Combine(folder, "Shop", "App.config");
            // The sample's connection string and its Npgsql provider are replaced with the scratch
            // database's connection string and the MySql provider.
            File.WriteAllText(config, File.ReadAllText(config).Replace("Host=localhost;Database=shop;Username=shop", MariaDb.ConnectionString(database)).Replace("\"Npgsql\"", "\"MySql.Data.MySqlClient\""));
            // As Visual Studio has the designer package: loaded from the setup's install folder, the model open in its editor.
            Dte dte = new Dte(folder);
            IVsPackage package = PackageTests.LoadPackage(dte);
            Project project = dte.SolutionObject.ProjectList.First();
            ProjectItem item = dte.Solution.FindProjectItem(model);
            item.Open(EnvDTE.Constants.vsViewKindPrimary);
            dte.ActiveDocument = item.Document;
            DiagramDocView view = (DiagramDocView)new MonitorSelectionService().CurrentDocumentView;
            DomainModel opened = (DomainModel)view.DocData.RootElement;
            IMenuCommandService menus = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            // The model's classes and their properties, and the persistent types of its metadata.
            Func<string[]> classes = () => opened.Types.OfType<DomainClass>().Select(c => c.Name + ": " + string.Join(", ", c.Properties.Select(p => p.Name)))
                .Concat(new[] { string.Join(", ", opened.Bridge.MetaModel.PersistentTypes.Select(t => t.Name)) }).ToArray();
            Func<string, MenuCommand> command = name => menus.FindCommand((CommandID)Tooling.GetType("Telerik.Data.Dsl.DslPackage.Constants").GetField(name).GetValue(null));
            IDslServiceLocator locator = PackageManager.Package.DslPackageServiceLocator;
            IDslEditorService editors = locator.EditorService;
            // The package's own editor service is saved and replaced, so the menu commands open
            // the scripted wizard. The finally puts the saved service back.
            locator.RegisterService<IDslEditorService>(StandIn.Of<IDslEditorService>(new EditorService { Project = project }));
            try
            {
                // The whole model, from the diagram.
                view.SetSelectedComponents(new object[] { view.CurrentDiagram });
                command("UpdateModelFromDatabase").Invoke();
                // Category comes in with its two columns, while Product, which is not in the
                // database, is left as it was.
                Assert.Equal(new[] { "Product: Name", "Category: Id, Name", "Product, Category" }, classes());

                // The second round adds a new column on Category and a new Supplier table.
                MariaDb.Run("ALTER TABLE `" + database + "`.Category ADD Description varchar(200); CREATE TABLE `" + database + "`.Supplier (Id int NOT NULL PRIMARY KEY, Name varchar(50))");
                command("UpdateModelFromDatabase").Invoke();
                Assert.Equal(new[] { "Product: Name", "Category: Id, Name, Description", "Supplier: Id, Name", "Product, Category, Supplier" }, classes());
                // Only the sample's two tables have no schema name, and no table added by the
                // updates joins them.
                Assert.Equal(new[] { "Product", "Category" }, opened.Bridge.MetaModel.Tables.Where(t => string.IsNullOrEmpty(t.SchemaName)).Select(t => t.Name));

                // The class selected on the diagram: only its table is compared.
                MariaDb.Run("ALTER TABLE `" + database + "`.Supplier ADD Phone varchar(20); CREATE TABLE `" + database + "`.Customer (Id int NOT NULL PRIMARY KEY)");
                view.SetSelectedComponents(new object[] { view.CurrentDiagram.NestedChildShapes.Single(s => ((DomainClass)s.ModelElement).Name == "Supplier") });
                command("UpdateClassFromDatabaseCommandId").Invoke();
                // Supplier gains Phone, while Customer, created in the same step, stays out of the
                // model.
                Assert.Equal(new[] { "Product: Name", "Category: Id, Name, Description", "Supplier: Id, Name, Phone", "Product, Category, Supplier" }, classes());
            }
            finally
            {
                // The editor service is restored first, then the database is dropped, even when an
                // assertion has failed.
                locator.RegisterService<IDslEditorService>(editors);
                MariaDb.Run("DROP DATABASE IF EXISTS `" + database + "`");
            }
        }

        [Fact]
        public void TheModelsConnectionIsFoundInAppConfigBehindAConnectionThatNamesNoProvider()
        {
            // The sample's App.config with a connection that names no provider (as machine.config's LocalSqlServer) before the model's.
            string folder = Samples.CopyOfShop();
            string config = Path.Combine(folder, "Shop", "App.config");
            // The entry without a provider is inserted first in connectionStrings, ahead of
            // ShopConnection.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<connectionStrings>", "<connectionStrings>\n    <add name=\"LocalSqlServer\" connectionString=\"data source=.\\SQLEXPRESS;Integrated Security=SSPI\" />"));
            Dte dte = new Dte(folder);
            IVsPackage package = PackageTests.LoadPackage(dte);
            Project project = dte.SolutionObject.ProjectList.First();
            ModelSettings settings = new ModelSettings { AppConfigConnectionPropertyName = "ShopConnection" };
            // Npgsql is the provider that the sample's App.config names for ShopConnection.
            settings.BackendConfigurationSettings.BackendConfiguration.ProviderName = "Npgsql";

            // What the update wizard asks before its pages: does the project's config hold the model's connection?
            bool found = (bool)Tooling.GetType("Telerik.Data.Dsl.DslPackage.DomainModelHelper").GetMethod("ValidateConnectionSettings", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { settings, project, new ConnectionManager((IServiceProvider)package) });

            Assert.True(found);
            // The lookup also fills AppConfigConnectionString from the ShopConnection entry, which
            // is compared here ignoring case.
            Assert.Equal("Host=localhost;Database=shop;Username=shop", settings.AppConfigConnectionString, ignoreCase: true);
        }
    }
}
