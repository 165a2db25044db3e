using System;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// A view whose window can be owned by a native (Win32) window, e.g. the Visual Studio main window.
    /// </summary>
    public interface INativeParentedView
    {
        IntPtr Owner { get; set; }
    }
}
