// Stands in for small helpers of the data-access runtime: nullable type unwrapping, the
// persistent-type descriptor of compiled metadata, and the wait indicator of long operations.
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.Metadata.Validation
{
    public static class ReflectionHelper
    {
        /// <summary>T for Nullable&lt;T&gt;, else the type itself.</summary>
        public static Type GetUnderlyingTypeForNullableType(Type type)
        {
            return type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
        }
    }
}

namespace Telerik.OpenAccess.Metadata
{
    public interface IPersistentTypeDescriptor
    {
        IPersistentTypeDescriptor BaseType { get; }

        string GetComponentName();

        PropertyDescriptorCollection GetProperties();
    }
}

namespace Telerik.OpenAccess.Tools.Utilities
{
    /// <summary>Marks a long operation for its duration (the stand-in shows no wait indicator).</summary>
    public sealed class WaitingHelper : IDisposable
    {
        public bool IsWaiting { get; private set; }

        public WaitingHelper()
        {
            this.IsWaiting = true;
        }

        public void Dispose()
        {
            this.IsWaiting = false;
        }
    }
}
