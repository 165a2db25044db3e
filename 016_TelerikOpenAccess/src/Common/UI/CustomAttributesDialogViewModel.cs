/*
 * View model for a dialog that edits the custom attributes of one metadata item. It has a single
 * page, ManageAttributesViewModel, a fixed title and a 500 by 500 size. SetDialogSettings puts the
 * project and the item into the shared session, then initializes the pages so that they can read
 * them.
 */
using System.Collections.Generic;
using EnvDTE;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    public class CustomAttributesDialogViewModel : DialogViewModelBase<IContainerView>
    {
        private const string DIALOG_TITLE = "Attributes Editor";
        private const int DIALOG_WIDTH = 500;
        private const int DIALOG_HEIGHT = 500;

        internal Project Project { get; set; }

        internal ICustomAttributable ManupulationItem { get; set; }

        public CustomAttributesDialogViewModel()
            : base(new CustomAttributesDialogView())
        {
        }

        public override string Title
        {
            get => DIALOG_TITLE;
        }

        public override int DialogWidth
        {
            get => DIALOG_WIDTH;
        }

        public override int DialogHeight
        {
            get => DIALOG_HEIGHT;
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            IList<IViewModelRegistration> result = new List<IViewModelRegistration>();
            ViewModelRegistration<ManageAttributesViewModel> attributesDialogRegistration = new ViewModelRegistration<ManageAttributesViewModel>();
            result.Add(attributesDialogRegistration);

            return result;
        }

        internal void SetDialogSettings(MetaItem metaItem, Project project)
        {
            // The keys must match the ones the pages read; ManageAttributesViewModel.Initialize
            // looks up "SelectedMembers".
            this.Session.SetData<Project>("Project", project);
            this.Session.SetData<MetaItem>("SelectedMembers", metaItem);

            // Runs the base initialization, which sets up every part and the header, selects the
            // first page and activates it with the session just filled.
            InitializePages();
        }

        public override void Finish()
        {
            base.Finish();
        }
    }
}
