/*
 * Lazily creates one ResourceManager over this assembly's VSPackage resources, caches it, and
 * returns that instance from Default afterwards.
 */
namespace Telerik.Data.Dsl.DslPackage
{
	using System.Resources;

	internal class DslPackageResourceManager
	{
		private static ResourceManager resourceManager;
        public static ResourceManager Default
        {
            get
            {
                if (resourceManager == null)
                {
					// The base name must match the embedded resource's fully qualified name, or
					// lookups throw MissingManifestResourceException.
					resourceManager = new ResourceManager("Telerik.Data.Dsl.DslPackage.VSPackage", typeof(DslPackageResourceManager).Assembly);
                }
                return resourceManager;
            }
        }
	}
}
