namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// The page that lists the found classes or properties.
    /// </summary>
    public interface IBatchOperationMetadataView : IView
    {
        /// <summary>
        /// Shows the listed items again after an operation changed them.
        /// </summary>
        void RefreshItems();
    }
}
