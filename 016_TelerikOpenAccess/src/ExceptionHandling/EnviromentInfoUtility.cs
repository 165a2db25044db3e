/*
 * Gathers runtime and operating system details from System.Environment into an EnvironmentInfo.
 * Each read has its own empty catch, so a value that fails stays at its default and the rest are
 * still collected.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provides methods for Enviroment info gathering.
    /// </summary>
    public static class EnviromentInfoUtility
    {
        /// <summary>
        /// Gets info describing enviroment for current application.
        /// </summary>
        /// <returns>Info object describing enviromet.</returns>
        public static EnvironmentInfo GetCurrentEnvironmentInformation() 
        {
            EnvironmentInfo info = new EnvironmentInfo();
            try
            {
                // Stores the version as dotted text such as "4.0.30319.42000".
                info.CLRVersion = Environment.Version.ToString();
            }
            catch
            {
            }
            try
            {
                info.CurrentDirectory = Environment.CurrentDirectory;
            }
            catch
            {
            }
            try
            {
                // This is true while the runtime is unloading or shutting down, so a reader can
                // see whether the error happened during shutdown.
                info.HasShutdownStarted = Environment.HasShutdownStarted;
            }
            catch
            {
            }
            try
            {
                info.OSVersion = Environment.OSVersion.ToString();
            }
            catch
            {
            }
            try
            {
                info.SystemDirectory = Environment.SystemDirectory;
            }
            catch
            {
            }
            return info;
        }
    }
}
