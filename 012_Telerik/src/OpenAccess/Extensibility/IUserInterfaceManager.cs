using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Shows the plug-ins' commands in one part of the IDE's user interface.
    /// </summary>
    public interface IUserInterfaceManager
    {
        void Initialize(IServiceContainer serviceContainer);
    }
}
