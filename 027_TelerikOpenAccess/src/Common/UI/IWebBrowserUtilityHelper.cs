using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// This interface allows extra functionality to be bound and scripted in a WebBrowser control. 
    /// </summary>
    public interface IWebBrowserUtilityHelper
	{
        /// <summary>
        /// These signatures match PropertyChangedCallback, so they can serve as dependency property
        /// change callbacks for a WebBrowser control.
        /// </summary>
        void HtmlSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e);
        void BindableSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e);
        void ScriptingHelperPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e);
	}
}
