using System.ComponentModel;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Base interface which must be implemented by all Data Source view models.
    /// </summary>
    /// <remarks>
    /// This is a base interface which must be implemented in order for a view
    /// model to be use in a Data Source design time.
    /// </remarks>
    public interface IDataSourcePartViewModel : IPartViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Resets the data presented by this view model.
        /// </summary>
        /// <remarks>
        /// This method will be called when the designer has been initialized
        /// and needs to be returned to initial state. 
        /// </remarks>
        void Reset();
        /// <summary>
        /// Updates the preview information.
        /// </summary>
        void UpdatePreview();
    }
}
