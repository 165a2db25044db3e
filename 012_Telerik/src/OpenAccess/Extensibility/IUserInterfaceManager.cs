using System.ComponentModel.Design;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Puts the plugin commands into one part of the user interface.
    /// </summary>
    public interface IUserInterfaceManager
    {
        void Initialize(IServiceContainer serviceContainer);
    }
}
