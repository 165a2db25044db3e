using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.BatchOperationsDialog
{
    /// <summary>
    /// Two custom attributes are the same when they have the same namespace, name and parameters
    /// (names and values, in order), so each distinct attribute is listed once.
    /// </summary>
    internal class MetaCustomAttributeComparer : IEqualityComparer<MetaCustomAttribute>
    {
        public bool Equals(MetaCustomAttribute x, MetaCustomAttribute y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return x.Namespace == y.Namespace && x.Name == y.Name &&
                x.Parameters.Select(p => p.Name + "=" + p.Value).SequenceEqual(y.Parameters.Select(p => p.Name + "=" + p.Value));
        }

        public int GetHashCode(MetaCustomAttribute obj)
        {
            return obj == null ? 0 : (obj.Namespace + "." + obj.Name).GetHashCode();
        }
    }
}
