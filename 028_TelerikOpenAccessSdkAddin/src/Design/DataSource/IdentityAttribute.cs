using System;

namespace Telerik.OpenAccess.Sdk.Addin.Design.DataSource
{
    /// <summary>
    /// Marks the identity properties of the proxy types that the design-time helper emits for the
    /// data source designers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IdentityAttribute : Attribute
    {
    }
}
