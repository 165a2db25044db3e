using System.Reflection;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Switches the script error dialogs of the browser's ActiveX control on or off.
    /// </summary>
    public static class WebBrowserExtensions
    {
        public static void SuppressScriptErrors(this WebBrowser browser, bool hide)
        {
            FieldInfo field = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            object activeX = field != null ? field.GetValue(browser) : null;
            // The control exists only once the browser has been shown.
            if (activeX != null)
            {
                activeX.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, activeX, new object[] { hide });
            }
        }
    }
}
