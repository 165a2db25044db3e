using System.ComponentModel;

using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// The parts in the wizard must implement this interface.
	/// </summary>
	public interface IPartViewModel : INotifyPropertyChanged
    {
        /// <summary>
		/// Specifies whether the data entered in the UI is valid. If it is not valid, the part wizard will not be allowed to go to the next page.
        /// </summary>
		bool IsDataValid { get; set; }
        /// <summary>
		/// Specifies whether the current page is skippable (can the back button be used).
        /// </summary>
        bool IsPageSkippable { get; }
        /// <summary>
        /// The title of the part, usually reflecting the name of the namespace.
        /// </summary>
        string Title { get; }
        /// <summary>
        /// The subtitle of the part, usually reflecting the name of the file that is generated.
        /// </summary>
        string SubTitle { get; }
        /// <summary>
        /// Returns the view to the part as an IView
        /// </summary>
        IView View { get; }
        /// <summary>
		/// Initializes the view model and any child view models
        /// </summary>
        void Initialize(IStoreDataContainer session);
        /// <summary>
        /// Activates the part
        /// </summary>
        void Activate(IStoreDataContainer session);
        /// <summary>
        /// Deactivates a part
        /// </summary>
        void Deactivate(IStoreDataContainer session);
        /// <summary>
		/// Called the active part when the wizard is finished
        /// </summary>
        void Finish();
        void Cancel();
        bool CanNavigateForward();
        /// <summary>
        /// Called the validate a part; this is typically called by the synchronizer in code model, user and schema settings.
        /// </summary>
        void Validate();
        /// <summary>
        /// Called to focus the child view of the part
        /// </summary>
        void FocusInvalidChildView();
    }
}
