/*
 * Lazily creates a single ResourceManager for the package's "VSPackage" resources in this
 * assembly, and returns that same instance on every later read of Default.
 */
using System.Resources;

namespace Telerik.Data.Dsl.DslPackage
{
    class DslPackageResourceManager
    {
        private static ResourceManager resourceManager;
        public static ResourceManager Default
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("Telerik.Data.Dsl.DslPackage.VSPackage", typeof(DslPackageResourceManager).Assembly);
                }

                return resourceManager;
            }
        }
    }
}
