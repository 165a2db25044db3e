using System;

namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract for a typed value containing a property's value.
    /// </summary>
    public interface IPropertyData
    {
        /// <summary>
        /// Gets the Type of the property's value.
        /// </summary>
        Type Type { get; }

        /// <summary>
        /// Gets the property's value.
        /// </summary>
        object Value { get; }
    }
}
