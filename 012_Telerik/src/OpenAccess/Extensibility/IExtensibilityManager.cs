using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// The host of the add-in plug-ins: the user interface managers that show their commands.
    /// </summary>
    public interface IExtensibilityManager
    {
        IEnumerable<IUserInterfaceManager> UserInterfaceManagers { get; }
    }
}
