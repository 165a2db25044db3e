/*
 * Context entry with no endpoints, a placeholder context name and a fixed display label.
 */
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    public class EmptyContextData : OpenAccessContextDataBase
    {
        /// <summary>
        /// The empty list lets the page select this entry and show no rows.
        /// </summary>
        protected override List<EndpointData> GetEndpoints()
        {
            return new List<EndpointData>();
        }

        protected override string GetContextName()
        {
            return "/* Your context type */";
        }

        public override string DisplayName
        {
            get { return "< empty domain service class >"; }
        }

        public override string ClassComment
        {
            get { return ""; }
        }
    }
}
