using System.Collections.Generic;
using System.Linq;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Picks the endpoints that the dynamic data wizard makes pages for: those included in the
    /// endpoint grid.
    /// </summary>
    internal static class DynamicDataWizardHelper
    {
        internal static IList<EndpointData> GetDisplayableEndPoints(IEnumerable<EndpointData> endpoints)
        {
            return endpoints.Where(x => x.IsIncluded).ToList();
        }
    }
}
