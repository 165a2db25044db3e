using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// The loaded add-in plug-ins and the command groups they offer for a context level.
    /// </summary>
    public interface IAddinService
    {
        IEnumerable<IOpenAccessAddin> Plugins { get; }

        IEnumerable<ICommandGroup> GetCommands(ContextLevels level);
    }
}
