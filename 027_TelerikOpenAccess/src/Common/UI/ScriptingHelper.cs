using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// COM-visible so that script in a hosted browser can call HandleLink. The link goes to the
    /// shell, which opens it with its default handler.
    /// </summary>
    [ComVisible(true)] 
    public class ScriptingHelper 
    {
        public void HandleLink(string link)
        {
            SystemUtil.Instance.StartProcess(new System.Diagnostics.ProcessStartInfo(link));
        }
    }
}
