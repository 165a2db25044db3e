/*
 * Adapts the general naming-rules panel to the batch dialog's resolution-action interfaces, and
 * writes the panel's settings into the rename operation on demand.
 */
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Common.UI.ViewModels;
using Telerik.OpenAccess.Common.UI;


namespace Telerik.OpenAccess.BatchOperationsDialog
{
    class NameRefactoringViewModel : NamingRulesViewModel, IResolutionActionViewModel, IResolutionActionUI
    {
        public IRenameOperation RefactoringOperation { get; set; }

        public NameRefactoringViewModel()
            : base(new NamingRulesSmallView(), NamingRulesType.General)
        {
        }

        #region IResolutionActionViewModel

        IView IResolutionActionViewModel.View
        {
            get { return base.View; }
        }

        /// <summary>
        /// Does nothing until RefactoringOperation is assigned. After that, each call hands the
        /// operation's NamingRules to the inherited SetFromViewModelToNamingRules.
        /// </summary>
        public void UpdateResolutionActionSettings()
        {
            if (this.RefactoringOperation != null)
            {
                base.SetFromViewModelToNamingRules(this.RefactoringOperation.NamingRules);
            }
        }
        #endregion
    }
}
