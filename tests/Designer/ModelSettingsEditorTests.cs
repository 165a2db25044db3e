/*
 * Drives the model settings dialog through the package's editor service and checks that a backend
 * picked in the dialog reaches the domain model. The nested classes answer the DTE chain that runs
 * from the active document to its project. SettingsDialog exposes the settings object the dialog
 * edits. The test builds a model with an MsSql backend inside a store transaction and scripts the
 * user's edit and Finish on the dialog's view. It then runs the settings action and reads the
 * model back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EnvDTE;
using Microsoft.VisualStudio.Modeling;
using Telerik.Data.Dsl;
using Telerik.Data.Dsl.DslPackage;
using Telerik.Data.Dsl.Editors;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;
using Telerik.VS.Data.Design;
using VisualStudioStandIn;
using Xunit;
using DomainModel = Telerik.Data.Dsl.DomainModel;

namespace Tests.Designer
{
    public class ModelSettingsEditorTests
    {
        /// <summary>The model settings dialog without its tab pages (their views need WPF).</summary>
        private class SettingsDialog : ModelSettingsDialogViewModel
        {
            public SettingsDialog(IContainerView view)
                : base(view)
            {
            }

            public ModelSettings Edited
            {
                // The dialog's session holds the settings object it edits under the key
                // "ModelSettings". Writing to this object before Finish is how the test plays the
                // user's change.
                get { return this.Session.GetData<ModelSettings>("ModelSettings"); }
            }

            public override IList<IViewModelRegistration> RegisterViews()
            {
                return new List<IViewModelRegistration>();
            }
        }

        /// <summary>Visual Studio with the model's document active in the Shop project.</summary>
        private class Ide : IServiceProvider
        {
            public DTE DTE;
            public Document ActiveDocument { get; set; }

            public object GetService(Type serviceType)
            {
                // Only DTE is answered; a request for any other service type gets null.
                return serviceType == typeof(DTE) ? this.DTE : null;
            }
        }

        private class ModelDocument
        {
            public ProjectItem ProjectItem { get; set; }
        }

        private class ModelItem
        {
            public Project ContainingProject { get; set; }
            public string get_FileNames(short index) { return "Shop.rlinq"; }
        }

        private class ShopProject
        {
            public DTE DTE { get; set; }
        }

        [Fact]
        public void BackendChosenInTheModelSettingsDialogIsAppliedToTheModel()
        {
            Ide ide = new Ide();
            ide.DTE = StandIn.Of<DTE>(ide);
            Project project = StandIn.Of<Project>(new ShopProject { DTE = ide.DTE });
            // Each link is built before the next, so the active document's item leads back to a
            // project whose DTE is the same ide.DTE.
            ide.ActiveDocument = StandIn.Of<Document>(new ModelDocument { ProjectItem = StandIn.Of<ProjectItem>(new ModelItem { ContainingProject = project }) });
            ServiceLocator.ServiceProvider = ide;
            Store store = new Store(typeof(EntityDiagramsDomainModel));
            DomainModel model;
            using (Transaction transaction = store.TransactionManager.BeginTransaction("model"))
            {
                // Store elements can only be created inside a transaction, so the model and its
                // metadata with the MsSql backend are committed before the dialog runs.
                model = new DomainModel(store) { OpenAccessMetadata = new MetadataContainer("Shop") { BackendType = Backend.MsSql } };
                transaction.Commit();
            }
            AnsweredView window = new AnsweredView();
            SettingsDialog dialog = new SettingsDialog(StandIn.Of<IContainerView>(window));
            window.UserAction = () =>
            {
                dialog.Edited.BackendConfigurationSettings.BackendConfiguration.Backend = "MySql";
                dialog.FinishCommand.Execute(null);
            };
            // The service type is not public, so it is created by name through a non-public
            // constructor that takes a factory. That factory hands back this prepared dialog
            // rather than a new one.
            IDslEditorService service = (IDslEditorService)Activator.CreateInstance(typeof(ModelSettingsDialogViewModel).Assembly.GetType("Telerik.Data.Dsl.DslPackage.DslEditorService"), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { (Func<ModelSettingsDialogViewModel>)(() => dialog) }, null);

            DomainModelSettingsEditor.OnModelSettingsAction(model, service);

            Assert.True(window.Hidden);
            // The string "MySql" set in the dialog must come back both as the Backend enum on the
            // metadata and as the unchanged string in the model's settings.
            Assert.Equal(Backend.MySql, model.OpenAccessMetadata.BackendType);
            Assert.Equal("MySql", model.Settings.BackendConfigurationSettings.BackendConfiguration.Backend);
        }
    }
}
