using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Hosts the plugins and the user interface managers that show their commands.
    /// </summary>
    public interface IExtensibilityManager
    {
        IEnumerable<IUserInterfaceManager> UserInterfaceManagers { get; }
    }
}
