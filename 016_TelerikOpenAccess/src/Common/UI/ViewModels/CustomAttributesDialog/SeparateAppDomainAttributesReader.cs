/*
 * Binds the separate-domain loader to SeparateAppDomainAttributesProxy and passes its two queries
 * to the proxy living in the child domain. Call them after the assemblies are loaded and before
 * Dispose; because the results cross the domain boundary, remoting must be able to carry them
 * back.
 */
using System.Collections.Generic;
using VSLangProj;
using EnvDTE;

namespace Telerik.OpenAccess.Common.UI.ViewModels.CustomAttributesDialog
{
    internal class SeparateAppDomainAttributesReader: SeparateAppDomainAssemblyLoader<SeparateAppDomainAttributesProxy>
    {
        public SeparateAppDomainAttributesReader() : base()
        {
        }

        public IDictionary<string, IList<string>> GetAttributesGroupedByNamespaces()
        {
            IDictionary<string, IList<string>> namesAndNamespaces = this.AssemblyLoaderProxy.GetAttributesNamesAndNamespaces();
            return namesAndNamespaces;
        }

        public IDictionary<string, IList<AttributeInformation>> GetAttributesInformation()
        {
            IDictionary<string, IList<AttributeInformation>> namesAndNamespaces = this.AssemblyLoaderProxy.GetAttributesInformation();
            return namesAndNamespaces;
        }
    }
}
