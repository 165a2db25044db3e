/*
 * Hosts the stored procedure editor page in a dialog. InitializeDialogSettings puts the domain
 * model, the domain method, the selected stored procedure and the edit-mode flag into the Session
 * before calling InitializePages, so it must run before the dialog is used. RegisterViews supplies
 * that single editor page.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Common.UI;
using StoredProcedure = Telerik.OpenAccess.Metadata.Relational.MetaStoredProcedure;

namespace Telerik.Data.Dsl.DslPackage
{
    public class StoredProcedureEditorDialogViewModel : DialogViewModelBase<IContainerView>
    {
        public StoredProcedureEditorDialogViewModel()
            : base(new StoredProcedureEditorDialogView())
        {
        }

        public override string Title
        {
            get
            {
                return "Domain Method Editor";
            }
        }

        public void InitializeDialogSettings(DomainModel domainModel, DomainMethod domainMethod, StoredProcedure selectedStoredProcedure, bool editMode)
        {
            Session.SetData<DomainModel>(StoredProcedureData.DomainModel, domainModel);
            Session.SetData<DomainMethod>(StoredProcedureData.DomainMethod, domainMethod);
            Session.SetData<StoredProcedure>(StoredProcedureData.StoredProcedure, selectedStoredProcedure);
            Session.SetData<bool>(StoredProcedureData.EditMode, editMode);
            InitializePages();
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            IList<IViewModelRegistration> registrations = new List<IViewModelRegistration>();
            var storedProcedureEditorViewModel = new ViewModelRegistration<StoredProcedureEditorViewModel>();

            registrations.Add(storedProcedureEditorViewModel);

            return registrations;
        }

        public override void Cancel()
        {
            // Only the first part view model is checked. If there is none, or it is not an editor
            // page, the cast gives null and only the base cancel runs. Otherwise the page is
            // deactivated against the Session before base.Cancel.
            var viewModel = PartViewModels.FirstOrDefault() as PartViewModel<IStoredProcedureEditorView>;
            if (viewModel != null)
            {
                viewModel.Deactivate(Session);
            }

            base.Cancel();
        }
    }
}
