/*
 * Orders EndpointData objects by EndPointName, placing a null item before any non-null one.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    internal class EndpointDataComparer : System.Collections.Generic.IComparer<EndpointData>
    {
        public int Compare(EndpointData x, EndpointData y)
        {
            if (object.ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null && y != null)
            {
                return -1;
            }
            
            if (x != null && y == null)
            {
                return 1;
            }

            // string.Compare is culture-sensitive, and a null name sorts before any non-null name.
            return string.Compare(x.EndPointName, y.EndPointName);
        }
    }
}
