using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract for a command that appears in a menu.
    /// </summary>
    public interface IExtensibilityCommand
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        string CommandID { get; }

        /// <summary>
        /// Gets or sets the execute delegate.
        /// </summary>
        /// <value>The execute delegate</value>
        Action<ICommandParameters> Execute { get; set; }

        /// <summary>
        /// Gets or sets the status delegate.
        /// </summary>
        /// <value>The status delegate.</value>
        Func<ICommandParameters, CommandStatus> QueryStatus { get; set; }

        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        string Caption { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        /// <value>The priority.</value>
        int Priority { get; }
    }
}
