namespace Telerik.OpenAccess.BatchOperationsDialog
{
    using Telerik.OpenAccess.Common.UI;

    /// <summary>
    /// The page where an operation is chosen and run.
    /// </summary>
    public interface IBatchOperationRefactoringView : IView
    {
    }
}
