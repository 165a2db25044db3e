using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// Base control for the pages shown in the mapping details window
    /// </summary>
    public class DetailsPageBase : UserControl
    {
        /// <summary>
        /// Shared base so the container can host and dispose every page view the same way.
        /// </summary>
        public DetailsPageBase()
        {
        }
    }
}
