using System;
using Telerik.OpenAccess.Extensibility.Contracts;

namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// A command that an add-in puts into the Data Access Extensibility menus: its caption and the
    /// delegates that run it and report its state.
    /// </summary>
    public class ExtensibilityCommand : IExtensibilityCommand
    {
        public ExtensibilityCommand(string commandID, string caption, string description, int priority)
        {
            this.CommandID = commandID;
            this.Caption = caption;
            this.Description = description;
            this.Priority = priority;
        }

        #region IExtensibilityCommand Members

        public string CommandID { get; private set; }

        public Action<ICommandParameters> Execute { get; set; }

        public Func<ICommandParameters, CommandStatus> QueryStatus { get; set; }

        public string Caption { get; private set; }

        public string Description { get; private set; }

        public int Priority { get; private set; }

        #endregion
    }
}
