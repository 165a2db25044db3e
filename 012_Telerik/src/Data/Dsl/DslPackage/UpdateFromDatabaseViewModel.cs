/*
 * Drives the Update From Database wizard. Initialize seeds a shared session with the current
 * model, the project and a working set of settings, then builds the page sequence: an optional
 * database setup page first, followed by the three fixed pages. Finish copies connection and
 * naming choices from the working settings back to the model's settings, and it rewrites the
 * project config only when a connection value really changed. After the wizard closes,
 * GetSelectedChanges rebuilds a change set from the tree that the preview page stored in the
 * session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Extensibility;
using Telerik.OpenAccess.Extensibility.Contracts;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.VS.Data.Design;
using VSLangProj;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Provides interaction between two or more related views.
    /// </summary>
    /// <remarks>specific to OpenAccess implementation</remarks>
    internal class UpdateFromDatabaseViewModel : WizardViewModelBase<IContainerView>
    {
        /// <summary>
        /// The settings object that Finish writes into; the wizard pages are given a separate
        /// ModelSettings instance through the session.
        /// </summary>
        private ModelSettings actualSettings;
        private IList<IViewModelRegistration> viewModelRegistrations;

        public UpdateFromDatabaseViewModel()
            : base(new WizardView())
        {
        }

        /// <summary>
        /// The list is built once and cached, so repeated calls return the same registrations in
        /// the order choose items, select changes, preview.
        /// </summary>
        public override IList<IViewModelRegistration> RegisterViews()
        {
            if (this.viewModelRegistrations == null)
            {
                this.viewModelRegistrations = new List<IViewModelRegistration>();
                var chooseDatabaseItemsViewRegistration = new ViewModelRegistration<ChooseDatabaseItemsViewModel>();
                this.viewModelRegistrations.Add(chooseDatabaseItemsViewRegistration);

                var selectChangesViewRegistration = new ViewModelRegistration<SelectChangesViewModel>();
                this.viewModelRegistrations.Add(selectChangesViewRegistration);

                var previewChangesViewRegistration = new ViewModelRegistration<PreviewChangesViewModel>();
                this.viewModelRegistrations.Add(previewChangesViewRegistration);
            }

            return this.viewModelRegistrations;
        }

        /// <summary>
        /// Must be called before the wizard runs, since it creates the session and the page
        /// sequence. SelectChangesViewModel reads "ActualModel" and "MetadataContainer" as its two
        /// diff inputs.
        /// </summary>
        public void Initialize(MetadataContainer actualModel, ModelSettings actualSettings, Telerik.OpenAccess.Metadata.Relational.MetaTable selectedTable, EnvDTE.Project project, WizardSettings wizardSettings)
        {
            // Setup session
            this.Session = new StoreDataContainer();
            this.Session.SetData("MetadataContainer", new MetadataContainer());
            this.Session.SetData("Project", project);
            this.Session.SetData("ActualModel", actualModel);
            this.Session.SetData("WizardSettings", wizardSettings);
            if (selectedTable != null)
            {
                // The key is added only for a non-null table, so pages must check ContainsKey
                // before reading it.
                this.Session.SetData<MetaTable>("SelectedTable", selectedTable);
            }

            var registrations = new List<IViewModelRegistration>();

            // Initialize
            this.actualSettings = actualSettings;   
            // With null settings, the session gets no "ModelSettings" or "ServiceProvider" entry
            // and no setup page is added, so the wizard shows only the three registered pages.
            if (this.actualSettings != null) 
            {                
                // A new ModelSettings is filled from the actual ones. Pages edit this instance,
                // and the actual settings change only in Finish.
                var newSettings = new ModelSettings();
                newSettings.ApplyModelSettings(actualSettings);    

                // Store the settings - there is singleton provided
                this.Session.SetData("ModelSettings", newSettings);

                // Setup session with service provider, so that backend configuration request could invoke UI dialog
                this.Session.SetData<IServiceProvider>("ServiceProvider", ServiceLocator.ServiceProvider);

                // Create view models for wizard pages
                // If the database connection is not valid show the setup database page
                var connectionManager = new ConnectionManager(ServiceLocator.ServiceProvider);
                var isValidSettings = DomainModelHelper.ValidateConnectionSettings(newSettings, project, connectionManager);
                // When validation fails, the connection setup page is placed before the registered
                // pages, making it the first page shown.
                if (!isValidSettings)
                {
                    var setupDatabaseViewRegistration = new ViewModelRegistration<SetupDatabaseConnectionViewModel>();
                    registrations.Add(setupDatabaseViewRegistration);
                }
            }

            registrations.AddRange(this.RegisterViews());
            this.InitializeViewModelSequence(registrations);
        }

        /// <summary>
        /// The base Finish runs first and sets DialogResult. A cancelled wizard leaves the actual
        /// settings untouched.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            if (!this.DialogResult)
            {
                return;
            }

            // Store the settings - there is singleton provided
            if (this.actualSettings != null)
            {
                //universal provider settings
                ModelSettings newSettings = this.Session.GetData<ModelSettings>("ModelSettings");
                if (newSettings != null)
                {
                    // These two flags are copied whenever a page stored them, whether or not any
                    // connection value changed.
                    if (this.Session.ContainsKey("UseSchemaAsNamespace"))
                    {
                        this.actualSettings.UseSchemaAsNamespace = this.Session.GetData<bool>("UseSchemaAsNamespace");
                    }

                    if (this.Session.ContainsKey("CreateDiagramPerSchema"))
                    {
                        this.actualSettings.CreateDiagramPerSchema = this.Session.GetData<bool>("CreateDiagramPerSchema");
                    }

                    bool changed = false;                    

                    //App.config Settings, update them only if there is a change in them
                    string userConnectionString = newSettings.AppConfigConnectionString;
                    string actualConnectionString = this.actualSettings.AppConfigConnectionString;
                    // Each of the three connection values is copied only when the user's value is
                    // non-empty and differs from the current one. For example, an empty user
                    // connection string keeps the existing one and does not set changed.
                    if (!string.IsNullOrEmpty(userConnectionString) && userConnectionString != actualConnectionString)
                    {                        
                        this.actualSettings.AppConfigConnectionString = userConnectionString;
                        changed = true;
                    }

                    string userProvider = newSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName;
                    string actualProvider = this.actualSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName;
                    if (!string.IsNullOrEmpty(userProvider) && userProvider != actualProvider)
                    {
                        this.actualSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName = userProvider;
                        changed = true;
                    }

                    string userConnectionPropertyName = newSettings.AppConfigConnectionPropertyName;
                    string actualConnectionPropertyName = this.actualSettings.AppConfigConnectionPropertyName;
                    if (!string.IsNullOrEmpty(userConnectionPropertyName) && userConnectionPropertyName != actualConnectionPropertyName)
                    {
                        this.actualSettings.AppConfigConnectionPropertyName = userConnectionPropertyName;
                        changed = true;
                    }

                    EnvDTE.Project project = this.Session.GetData<EnvDTE.Project>("Project");
                    // The config is rewritten only when something changed and a project is known.
                    // SaveConnectionStringInAppConfig is copied only in this case.
                    if(changed && project != null)
                    {
                        this.actualSettings.SaveConnectionStringInAppConfig = newSettings.SaveConnectionStringInAppConfig;
                        string provider = this.actualSettings.BackendConfigurationSettings.BackendConfiguration.ProviderName;
                        string backend = this.actualSettings.BackendConfigurationSettings.BackendConfiguration.Backend;
                        WizardUtils.UpdateConfig(provider, backend, this.actualSettings.AppConfigConnectionPropertyName, 
                            this.actualSettings.AppConfigConnectionString, 
                            this.actualSettings.SaveConnectionStringInAppConfig, project);
                    }                                      
                }                
            }
        }

        /// <summary>
        /// Returns null when the preview page stored no selection. Otherwise it builds a new change
        /// set from the stored tree.
        /// </summary>
        public ChangeSetEntry GetSelectedChanges()
        {
            if (!this.Session.ContainsKey(
                PreviewChangesViewModel.SelectedChangeSetModelKey))
            {
                return null;
            }

            ChangeSetEntryItem changeSetModel = this.Session.GetData<ChangeSetEntryItem>(PreviewChangesViewModel.SelectedChangeSetModelKey);
            return this.CreateChangeSetFromModel(changeSetModel);
        }

        /// <summary>
        /// Works recursively. The entry is cloned without its children, and its ChildrenChanges and
        /// Changes are then filled only from the tree's visible and hidden children. This means the
        /// result holds exactly what the tree holds.
        /// </summary>
        private ChangeSetEntry CreateChangeSetFromModel(ChangeSetEntryItem changeSetModel)
        {
            if(changeSetModel == null)
            {
                return null;
            }
            var changeEntry = changeSetModel.ChangeSetItem as ChangeSetEntry;
            if (changeEntry == null)
            {
                return null;
            }

            var expectedResult = this.CloneChangeSetEntry(changeEntry);
            this.TraverseChangeEntryChildren(changeSetModel.Children, expectedResult);
            this.TraverseChangeEntryChildren(changeSetModel.HiddenChildren, expectedResult);

            return expectedResult;
        }
               
        /// <summary>
        /// Nested ChangeSetEntryItem nodes become child entries through recursion, and every other
        /// node becomes a detail change of the current entry.
        /// </summary>
        private void TraverseChangeEntryChildren(IEnumerable<ChangeSetDetailItem> childCollection, ChangeSetEntry changeEntry)
        {
            foreach (var child in childCollection)
            {                
                var treeNode = child as ChangeSetEntryItem;
                if (treeNode != null)
                {
                    var changeEntryItem = this.CreateChangeSetFromModel(treeNode);
                    changeEntry.ChildrenChanges.Add(changeEntryItem);
                }
                else
                {                    
                    var changeDetail = this.CloneChangeSetDetail(child.ChangeSetItem as ChangeSetDetail);
                    changeEntry.Changes.Add(changeDetail);
                }
            }
        }

        private ChangeSetDetail CloneChangeSetDetail(ChangeSetDetail changeDetail)
        {
            if(changeDetail == null)
            {
                return null;
            }

            // The new detail takes the attribute pair and change type of the given detail.
            return new ChangeSetDetail(changeDetail.Attribute, changeDetail.OtherAttribute, changeDetail.ChangeType);
        }

        private ChangeSetEntry CloneChangeSetEntry(ChangeSetEntry changeEntry)
        {
            if(changeEntry == null)
            {
                return null;
            }

            // The new entry takes the attribute, both items and the change type, but none of the
            // original's detail or child changes.
            return new ChangeSetEntry(changeEntry.Attribute, changeEntry.ToItem, changeEntry.FromItem, changeEntry.ChangeType);
        }

        public override string Title
        {
            get { return "Update From Database"; }
        }
    }
}
