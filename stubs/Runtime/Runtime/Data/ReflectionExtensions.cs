// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Data.Common: the reflection extension the code generator calls.
using System;
using System.Reflection;

namespace Telerik.OpenAccess.Data.Common
{
    public static class ReflectionExtensions
    {
        public static bool IsMarkedWithAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return member.IsDefined(typeof(T), true);
        }
    }
}
