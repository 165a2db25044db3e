/*
 * Builds an ApplicationInfo snapshot of the running Windows Forms application by copying values
 * from the static Application class one at a time. Each read sits in its own empty catch. A value
 * that cannot be obtained leaves its field at the default, the other fields are still filled, and
 * the method does not throw from these reads.
 */
using System.Windows.Forms;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provides methods for buiding ApplicationInfo.
    /// </summary>
    public static class ApplicationInfoUtility
    {
        /// <summary>
        /// Gets info object describing current application.
        /// </summary>
        /// <returns>Info about current application.</returns>
        public static ApplicationInfo GetCurrentApplicationInformation() 
        {
            ApplicationInfo aInfo = new ApplicationInfo();
            try
            {
                aInfo.CommonAppDataPath = Application.CommonAppDataPath;
            }
            catch
            {
            }
            try
            {
                aInfo.CompanyName = Application.CompanyName;
            }
            catch
            {
            }
            try
            {
                // Stores the culture name as text, for example "en-US", rather than the
                // CultureInfo object.
                aInfo.CurrentCulture = Application.CurrentCulture.ToString();
            }
            catch
            {
            }
            try
            {
                aInfo.ExecutablePath = Application.ExecutablePath;
            }
            catch
            {
            }
            try
            {
                aInfo.ProductName = Application.ProductName;
            }
            catch
            {
            }
            try
            {
                aInfo.ProductVersion = Application.ProductVersion;
            }
            catch
            {
            }
            try
            {
                aInfo.StartupPath = Application.StartupPath;
            }
            catch
            {
            }
            return aInfo;
        }
    }
}
