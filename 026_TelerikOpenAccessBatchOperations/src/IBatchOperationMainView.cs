namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// The main page of the model operations dialog.
    /// </summary>
    public interface IBatchOperationMainView : IView
    {
    }
}
