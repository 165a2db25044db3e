/*
 * Gives the installer's check form typed access to its embedded resources through one
 * ResourceManager created on first use.
 */
using System.Drawing;
using System.Resources;

namespace Telerik.OpenAccess.AddinInstaller.Properties
{
    /// <summary>
    /// The check form's resources. A resource the assembly does not carry comes back as null.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first use and reused afterwards.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Telerik.OpenAccess.AddinInstaller.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Critical
        {
            get
            {
                try
                {
                    // GetObject gives null for an unknown name; the catch also maps a missing
                    // resource set to null.
                    return (Bitmap)ResourceManager.GetObject("Critical");
                }
                catch (MissingManifestResourceException)
                {
                    return null;
                }
            }
        }
    }
}
