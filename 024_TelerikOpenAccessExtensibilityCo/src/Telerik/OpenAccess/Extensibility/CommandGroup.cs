/*
 * Default ICommandGroup whose command and group collections are created on first read. The getters
 * never return null, even after null has been assigned.
 */
using System.Collections.Generic;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    public class CommandGroup : ICommandGroup
    {
        private ICollection<IExtensibilityCommand> commands;
        private ICollection<ICommandGroup> groups;

        public CommandGroup()
        {
        }

        /// <summary>
        /// commands must not be null. Each item is added through the Commands getter, which creates
        /// the list first.
        /// </summary>
        public CommandGroup(IEnumerable<IExtensibilityCommand> commands)
        {
            foreach (IExtensibilityCommand item in commands)
            {
                Commands.Add(item);
            }
        }

        #region ICommandGroup Members

        public string Name
        {
            get;
            set;
        }

        public ICollection<IExtensibilityCommand> Commands
        {
            get
            {
                if(commands == null)
                {
                    commands = new List<IExtensibilityCommand>();
                }
                return commands;
            }
            // Null may be stored; the next read then replaces it with a new empty list.
            set
            {
                commands = value;
            }
        }

        public ICollection<ICommandGroup> Groups
        {
            get
            {
                if (groups == null)
                {
                    groups = new List<ICommandGroup>();
                }
                return groups;
            }
            set
            {
                groups = value;
            }
        }

        #endregion
    }
}
