namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using System.Windows.Controls;
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// The page with the search criteria; it shows its view model through data binding.
    /// </summary>
    public class BatchOperationSearchView : UserControl, IBatchOperationSearchView
    {
    }

    /// <summary>
    /// The page that lists the found classes or properties.
    /// </summary>
    public class BatchOperationMetadataView : UserControl, IBatchOperationMetadataView
    {
        public void RefreshItems()
        {
            BatchOperationMetadataViewModel model = this.DataContext as BatchOperationMetadataViewModel;
            if (model != null && model.BindingItems != null)
            {
                System.Windows.Data.CollectionViewSource.GetDefaultView(model.BindingItems).Refresh();
            }
        }
    }

    /// <summary>
    /// The page where an operation is chosen and run.
    /// </summary>
    public class BatchOperationRefactoringView : UserControl, IBatchOperationRefactoringView
    {
    }

    /// <summary>
    /// The page of the custom attributes operations.
    /// </summary>
    public class CustomAttributeModelOperationView : UserControl, IView
    {
    }
}
