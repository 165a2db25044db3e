using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Base class for RequiresParameter and ProvidesParameter
    /// </summary>
    public class RequiresProvidesParameter
    {
        /// <summary>
        /// Gets or sets the Key which is used to identify the parameter when passing data between the AddIn and the Workflow Manager.
        /// </summary>
        public string Key
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the object type which is passed between the AddIn and the WorkflowManager.
        /// </summary>
        public Type Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description of the parameter. Useful when displaying information about a slot on the client UI.
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
