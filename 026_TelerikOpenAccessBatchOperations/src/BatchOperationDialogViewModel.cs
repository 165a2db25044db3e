using System.Collections.Generic;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    /// <summary>
    /// The model operations dialog: the main page in the dialog view with its buttons, so Finish
    /// runs the page's operation and the dialog answers true.
    /// </summary>
    public class BatchOperationDialogViewModel : DialogViewModelBase<IContainerView>
    {
        public BatchOperationDialogViewModel()
            : base(new DialogView())
        {
        }

        public override string Title
        {
            get { return "Model Operations"; }
        }

        /// <summary>
        /// The session holds the container, the backend configuration, the operation provider,
        /// the selected types and the validation action that the main page reads.
        /// </summary>
        public void Initialize(IStoreDataContainer session)
        {
            this.Session = session;
            this.InitializePages();
        }

        public override IList<IViewModelRegistration> RegisterViews()
        {
            return new List<IViewModelRegistration> { new ViewModelRegistration<BatchOperationMainViewModel>() };
        }
    }
}
