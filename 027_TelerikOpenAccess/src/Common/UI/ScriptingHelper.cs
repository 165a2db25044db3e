using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// COM-visible so that script in a hosted browser can call HandleLink. An http or https link
    /// goes to the shell, which opens it with its default handler.
    /// </summary>
    [ComVisible(true)] 
    public class ScriptingHelper 
    {
        public void HandleLink(string link)
        {
            System.Uri uri;
            if (!System.Uri.TryCreate(link, System.UriKind.Absolute, out uri) ||
                (uri.Scheme != System.Uri.UriSchemeHttp && uri.Scheme != System.Uri.UriSchemeHttps))
                return;
            SystemUtil.Instance.StartProcess(new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri));
        }
    }
}
