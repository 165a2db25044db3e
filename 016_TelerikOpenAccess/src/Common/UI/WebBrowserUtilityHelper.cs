using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Implements the logic for handling attached properties for <see cref="WebBrowser"/>.
    /// </summary>
    public class WebBrowserUtilityHelper : IWebBrowserUtilityHelper
    {
        private static IWebBrowserUtilityHelper instance;

        /// <summary>
        /// Gets the singleton instance of the <see cref="WebBrowserUtilityHelper"/>.
        /// </summary>
        public static IWebBrowserUtilityHelper Instance
        {
            get
            {
                // Created on first read. Assigning null through the internal setter makes the next
                // read build a fresh default instance.
                if (instance == null)
                {
                    instance = new WebBrowserUtilityHelper();
                }

                return instance;
            }
            internal set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Handles the <see cref="WebBrowserUtility.HtmlSourceProperty"/> change event.
        /// </summary>
        /// <param name="sender">The <see cref="WebBrowser"/> fired the event.</param>
        /// <param name="e">The event arguments.</param>
      public void HtmlSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser browser = sender as WebBrowser;
            if (browser != null)
            {
                string html = e.NewValue as string;
                // A null or empty value is ignored, so the browser keeps showing the previous
                // content.
                if (!string.IsNullOrEmpty(html))
                {
                    browser.NavigateToString(html);
                    // Suppression is reapplied on every change rather than once per browser.
                    browser.SuppressScriptErrors(true);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="WebBrowserUtility.BindableSourceProperty"/> change event.
        /// </summary>
        /// <param name="sender">The <see cref="WebBrowser"/> fired the event.</param>
        /// <param name="e">The event arguments.</param>
      public void BindableSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser browser = sender as WebBrowser;
            if (browser != null)
            {
                string uri = e.NewValue as string;
                // A null or empty string clears Source. Any other string must parse as an absolute
                // URI, or the Uri constructor throws UriFormatException.
                browser.Source = !string.IsNullOrEmpty(uri) ? new Uri(uri) : null;
                browser.SuppressScriptErrors(true);
            }
        }

        /// <summary>
        /// Handles the <see cref="WebBrowserUtility.ScriptingHelperProperty"/> change event.
        /// </summary>
        /// <param name="sender">The <see cref="WebBrowser"/> fired the event.</param>
        /// <param name="e">The event arguments.</param>
      public void ScriptingHelperPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            WebBrowser browser = sender as WebBrowser;
            if (browser != null)
            {
                ScriptingHelper helper = e.NewValue as ScriptingHelper;
                // A null or non-ScriptingHelper value leaves the previously assigned scripting
                // object in place.
                if (helper != null)
                {
                    browser.ObjectForScripting = helper;
                    browser.SuppressScriptErrors(true);
                }
            }
        }
    }
}
