using System.Collections.Generic;
using VSLangProj;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    /// <summary>
    /// The attributes a project can use, read from its references and output.
    /// </summary>
    internal interface ICustomAttributeProjectHelper
    {
        void Reload(VSProject vsProject);

        void InvalidateInformation();

        IDictionary<string, IList<string>> GetAttributeGroupedByNamespaces();

        IDictionary<string, IList<AttributeInformation>> GetAttributesInformation();
    }
}
