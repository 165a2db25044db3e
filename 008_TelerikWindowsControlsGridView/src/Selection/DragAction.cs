namespace Telerik.Windows.Controls.GridView.Selection
{
    /// <summary>
    /// Specifies the action that will be taken when drag selection occurs in the GridViewControl.
    /// </summary>
    public enum DragAction
    {
        /// <summary>
        /// Specifies that no action will be performed when drag has started.
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies that grid rows will be selected when drag has started.
        /// </summary>
        Select = 1,

        /// <summary>
        /// Specifies that grid rows will be extended-selected when drag has started.
        /// </summary>
        ExtendedSelect = 2
    }
}
