using System;
using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// Views implementing this interface can be shown as dialogs.
	/// </summary>
    public interface IContainerView : IView
    {
        /// <summary>
        /// Close and Hide mirror Window members; a hidden window can be shown again, while a closed
        /// one cannot.
        /// </summary>
        void Close();
        void Hide();

		/// <summary>
		/// <see cref="System.Windows.Window.ShowDialog"/>.
		/// </summary>
        Nullable<bool> ShowDialog();

		/// <summary>
		/// <see cref="Window.Owner"/>.
		/// </summary>
		Window Owner { get; set; }
    }
}
