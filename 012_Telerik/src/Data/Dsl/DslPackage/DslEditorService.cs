/*
 * Every public method builds one kind of view model, loads it with the model objects it needs
 * (often the active project too), and passes it to Show. Show runs the view modally and returns
 * the view model's DialogResult. Methods that also hand back data read it from the view model only
 * when the result is true; otherwise the out parameter is null. While a view is open, shownView
 * holds it so ResetUI can close it, and Show clears it again when the view returns. The model
 * settings view model comes from a factory that a second constructor can replace.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Telerik.OpenAccess;
using Telerik.OpenAccess.BatchOperationsDialog;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Converters.Common;
using Telerik.OpenAccess.EFConverter.UI.ViewModels;
using Telerik.OpenAccess.L2SConverter.UI.ViewModels;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Util;
using Telerik.VS.Data.Design;
using Telerik.VS.Data.Design.CommonHelpers;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// The package's editor service: each editor creates its view model, hands it the model it
    /// works on and shows the view model's view.
    /// </summary>
    internal sealed class DslEditorService : IDslEditorService
    {
        /// <summary>
        /// The default constructor passes a factory that builds a new view model, so each call of
        /// GetModelSettingsEditor gets a fresh one.
        /// </summary>
        private readonly Func<ModelSettingsDialogViewModel> newModelSettingsDialog;
        /// <summary>
        /// Set only while Show is running and null at all other times.
        /// </summary>
        private IContainerView shownView;

        public DslEditorService()
            : this(() => new ModelSettingsDialogViewModel())
        {
        }

        /// <summary>
        /// Takes the model settings dialog from the given factory instead of building its view.
        /// </summary>
        internal DslEditorService(Func<ModelSettingsDialogViewModel> newModelSettingsDialog)
        {
            this.newModelSettingsDialog = newModelSettingsDialog;
        }

        private static Project ActiveProject
        {
            // Looked up again on every access: the active document's project first, then the
            // solution's active project when that is null.
            get { return DteHelper2.GetActiveDocumentProject(ServiceLocator.DTEObject) ?? DomainModelHelper.GetActiveSolutionProject(); }
        }

        /// <summary>
        /// Shows the view model's view; the view model decides the answer (its Finish sets its
        /// DialogResult and hides the view, which ends the dialog).
        /// </summary>
        private bool? Show(ContainerViewModelBase<IContainerView> viewModel)
        {
            this.shownView = viewModel.View;
            try
            {
                // ShowDialog blocks until the view closes; its own return value is ignored in
                // favour of the view model's DialogResult.
                viewModel.View.ShowDialog();
                return viewModel.DialogResult;
            }
            finally
            {
                // Cleared even when ShowDialog throws, so ResetUI never tries to close a view that
                // has already gone.
                this.shownView = null;
            }
        }

        public bool? GetAssociationEditor(Association association)
        {
            var viewModel = new AssociationEditorViewModel();
            viewModel.SetModelData(association);
            return this.Show(viewModel);
        }

        public bool? GetAssociationEditor(DomainClass source, DomainClass target)
        {
            var viewModel = new AssociationEditorViewModel();
            viewModel.SetModelData(source, target);
            return this.Show(viewModel);
        }

        public bool? GetAssociationEditor(DomainModel domainModel)
        {
            var viewModel = new AssociationEditorViewModel();
            viewModel.SetModelData(domainModel);
            return this.Show(viewModel);
        }

        public bool? GetModelSettingsEditor(ModelSettings settings, MetadataContainer container, WizardSettings wizardSettings)
        {
            var viewModel = this.newModelSettingsDialog();
            viewModel.SetDialogSettings(settings, container, ActiveProject, wizardSettings);
            return this.Show(viewModel);
        }

        public bool? ShowValidationDialog(IEnumerable<IValidationDetail> validationDetails, DomainModel domainModel, IValidationDetail selectedValidationDetail)
        {
            var viewModel = new ValidationViewModel();
            viewModel.Initialize(validationDetails, selectedValidationDetail, domainModel, true);
            return this.Show(viewModel);
        }

        public bool? ShowUpdateFromDatabaseWizard(MetadataContainer actualModel, ModelSettings modelSettings, MetaTable selectedTable, WizardSettings wizardSettings, out ChangeSetEntry selectedChanges)
        {
            var viewModel = new UpdateFromDatabaseViewModel();
            viewModel.Initialize(actualModel, modelSettings, selectedTable, ActiveProject, wizardSettings);
            bool? result = this.Show(viewModel);
            // The changes are read only on true; a false or null result yields null, so callers
            // must check the result before using selectedChanges.
            selectedChanges = result == true ? viewModel.GetSelectedChanges() : null;
            return result;
        }

        public bool? GetAddNewItemWizard(ModelSettings modelSettings, MetadataContainer metadataContainer, WizardSettings wizardSettings)
        {
            var viewModel = new AddNewItemWizardViewModel();
            viewModel.SetWizardSettings(modelSettings, metadataContainer, ActiveProject, DslServiceLocator.ServiceProvider, wizardSettings);
            return this.Show(viewModel);
        }

        public bool? ShowUpdateDatabaseFromModelWizard(MetadataContainer actualModel, ModelSettings modelSettings, MetadataWorker worker)
        {
            var viewModel = new UpdateDatabaseFromModelViewModel();
            viewModel.SetWizardSettings(ActiveProject, actualModel, modelSettings, worker);
            bool? result = this.Show(viewModel);
            // The generated DDL script is added to the project only when the wizard was confirmed.
            if (result == true)
            {
                viewModel.IncludeDDLScriptInProject();
            }
            return result;
        }

        public bool? GetRemoteContextWizard(out IContextData selectedData)
        {
            var viewModel = new RemoteContextWizardViewModel();
            // The DTE object is cast with as, so the view model gets null if it doesn't implement
            // the OLE IServiceProvider.
            viewModel.Initialize(ActiveProject, ServiceLocator.DTEObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
            bool? result = this.Show(viewModel);
            selectedData = result == true ? viewModel.GetSelectedContextData() : null;
            return result;
        }

        public bool? GetDynamicDataWizard()
        {
            var viewModel = new DynamicDataWizardViewModel();
            viewModel.Initialize(ActiveProject, ServiceLocator.DTEObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
            return this.Show(viewModel);
        }

        public bool? ShowStoredProcedureEditor(DomainModel domainModel, DomainMethod domainMethod, MetaStoredProcedure selectedStoredProcedure, bool editMode)
        {
            var viewModel = new StoredProcedureEditorDialogViewModel();
            viewModel.InitializeDialogSettings(domainModel, domainMethod, selectedStoredProcedure, editMode);
            return this.Show(viewModel);
        }

        public bool? ShowBatchOperationDialog(MetadataContainer container, BackendConfiguration backendConfiguration, IBatchOperationProvider operationProvider, IList<MetaItem> selectedItems, Func<MetadataContainer, bool, IValidationResult> runValidationAction)
        {
            // The batch dialog gets its inputs as named entries in a StoreDataContainer, so each
            // key string here must match the one it reads back.
            var session = new StoreDataContainer();
            session.SetData("MetadataContainer", container);
            session.SetData("BackendConfiguration", backendConfiguration);
            session.SetData("BatchOperationProvider", operationProvider);
            session.SetData("SelectedPersistentTypes", selectedItems);
            session.SetData("RunValidationAction", runValidationAction);
            var viewModel = new BatchOperationDialogViewModel();
            viewModel.Initialize(session);
            return this.Show(viewModel);
        }

        public bool? GetL2SConversionWizard()
        {
            return this.ShowConversionWizard(new L2SWizardViewModel());
        }

        public bool? GetEFConversionWizard()
        {
            return this.ShowConversionWizard(new EFWizardViewModel());
        }

        private bool? ShowConversionWizard(ConversionWizardViewModel viewModel)
        {
            DTE dte = ServiceLocator.DTEObject;
            // DTE's SelectedItems is 1-based, so Item(1) is the first selected entry; with nothing
            // selected the wizard gets null.
            ProjectItem selectedItem = dte.SelectedItems.Count > 0 ? dte.SelectedItems.Item(1).ProjectItem : null;
            // A failed Initialize returns false without showing anything, so to the caller it
            // looks the same as a cancelled wizard.
            if (!viewModel.Initialize(ActiveProject, selectedItem))
            {
                return false;
            }
            return this.Show(viewModel);
        }

        public bool? GetCustomAttributeViewModel(MetaItem item)
        {
            var viewModel = new CustomAttributesDialogViewModel();
            viewModel.SetDialogSettings(item, ActiveProject);
            return this.Show(viewModel);
        }

        /// <summary>
        /// Closes the editor that is open, if any.
        /// </summary>
        public void ResetUI()
        {
            if (this.shownView != null)
            {
                // Closing the view ends its ShowDialog, and Show's finally block then clears
                // shownView.
                this.shownView.Close();
            }
        }
    }
}
