/*
 * Contract for a named set of commands that can nest further groups through Groups, forming a
 * tree.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    public interface ICommandGroup
    {
        string Name
        {
            get;
            set;
        }

        ICollection<IExtensibilityCommand> Commands
        {
            get;
            set;
        }

        ICollection<ICommandGroup> Groups
        {
            get;
            set;
        }
    }
}
