using System;
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Helpers for the parameter collections of the data source.
    /// </summary>
    internal static class DataSourceHelper
    {
        /// <summary>
        /// Adds a copy of each source parameter to the target, so the two collections do not share
        /// parameter instances.
        /// </summary>
        public static void CopyParameters(ParameterCollection source, ParameterCollection target)
        {
            foreach (Parameter parameter in source)
            {
                target.Add((Parameter)((ICloneable)parameter).Clone());
            }
        }
    }
}
