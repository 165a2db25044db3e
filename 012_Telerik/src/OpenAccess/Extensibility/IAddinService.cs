using System.Collections.Generic;

using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Gives the user interface managers the discovered plugins and the command groups they offer.
    /// </summary>
    public interface IAddinService
    {
        IEnumerable<IOpenAccessAddin> Plugins { get; }

        IEnumerable<ICommandGroup> GetCommands(ContextLevels level);
    }
}
