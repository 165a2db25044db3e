namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// The page with the search criteria.
    /// </summary>
    public interface IBatchOperationSearchView : IView
    {
    }
}
