using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// The view model of the input a resolution action needs from the user.
    /// </summary>
    public interface IResolutionActionViewModel
    {
        IView View { get; }

        bool IsDataValid { get; }

        /// <summary>
        /// Writes what the user entered into the resolution action.
        /// </summary>
        void UpdateResolutionActionSettings();
    }

    /// <summary>
    /// Marks a view model that is the user interface of a resolution action.
    /// </summary>
    public interface IResolutionActionUI
    {
    }

    /// <summary>
    /// Creates the user interface of a resolution action.
    /// </summary>
    public delegate IResolutionActionViewModel GetResolutionActionUIDelegate(IResolutionAction action);

    /// <summary>
    /// An entry of the validation results tree.
    /// </summary>
    public interface ITreeViewItem
    {
        string Text { get; set; }

        bool IsExpanded { get; set; }

        bool IsSelected { get; set; }
    }
}
