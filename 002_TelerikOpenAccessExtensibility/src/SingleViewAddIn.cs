/*
 * Adapts the multi-view add-in base to exactly one view: CreateViewModels is sealed and wraps the
 * single view model from CreateViewModel in a list.
 */
namespace Telerik.OpenAccess.Extensibility
{
    using System.Collections.Generic;
    using Telerik.OpenAccess.Common.UI;

    public abstract class SingleViewAddIn : BaseViewAddIn
    {
        #region Protected methods

        protected sealed override List<IViewModel> CreateViewModels()
        {
            IViewModel viewModel = this.CreateViewModel();
            return new List<IViewModel>() { viewModel };
        }

        protected abstract IViewModel CreateViewModel();

        #endregion
    }
}
