/*
 * Lets a view bind two attached values on any element: an HTML string and a ScriptingHelper. Each
 * change is passed on to the single WebBrowserUtilityHelper.Instance together with the element and
 * the event arguments holding the old and new values. The Get and Set pairs are the static
 * accessors WPF looks for on attached properties.
 */
using System.Windows;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Attached properties that let a view bind the HTML a WebBrowser shows and the object its
    /// script calls; <see cref="WebBrowserUtilityHelper"/> applies the changes.
    /// </summary>
    public static class WebBrowserUtility
    {
        /// <summary>
        /// The default is null; WPF calls OnHtmlSourceChanged only when the effective value
        /// changes, so setting the same text again does nothing.
        /// </summary>
        public static readonly DependencyProperty HtmlSourceProperty = DependencyProperty.RegisterAttached(
            "HtmlSource", typeof(string), typeof(WebBrowserUtility), new PropertyMetadata(null, OnHtmlSourceChanged));

        /// <summary>
        /// The same rule holds for the helper object, and its callback also runs when the value
        /// returns to null.
        /// </summary>
        public static readonly DependencyProperty ScriptingHelperProperty = DependencyProperty.RegisterAttached(
            "ScriptingHelper", typeof(ScriptingHelper), typeof(WebBrowserUtility), new PropertyMetadata(null, OnScriptingHelperChanged));

        public static string GetHtmlSource(DependencyObject element)
        {
            // The value is cast to string; an element that was never set returns the null default.
            return (string)element.GetValue(HtmlSourceProperty);
        }

        public static void SetHtmlSource(DependencyObject element, string value)
        {
            element.SetValue(HtmlSourceProperty, value);
        }

        public static ScriptingHelper GetScriptingHelper(DependencyObject element)
        {
            return (ScriptingHelper)element.GetValue(ScriptingHelperProperty);
        }

        public static void SetScriptingHelper(DependencyObject element, ScriptingHelper value)
        {
            element.SetValue(ScriptingHelperProperty, value);
        }

        private static void OnHtmlSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            WebBrowserUtilityHelper.Instance.HtmlSourcePropertyChanged(sender, e);
        }

        private static void OnScriptingHelperChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            WebBrowserUtilityHelper.Instance.ScriptingHelperPropertyChanged(sender, e);
        }
    }
}
