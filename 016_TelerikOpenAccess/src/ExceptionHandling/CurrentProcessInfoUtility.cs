/*
 * Collects memory figures for the current process, in bytes, into a CurrentProcessInfo. Each
 * property is read in its own empty catch, so one failure leaves only that field unset.
 */
using System.Diagnostics;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Provices methods for ccollecting info about current process.
    /// </summary>
    public static class CurrentProcessInfoUtility
    {
        /// <summary>
        /// Gets info describing current process.
        /// </summary>
        /// <returns>The crated info.</returns>
        public static CurrentProcessInfo GetCurrentProcessInformation() 
        {
            CurrentProcessInfo info = new CurrentProcessInfo();
            Process aProcess = null;
            try
            {
                // If the current process cannot be obtained, an empty info object is returned
                // instead of an exception.
                aProcess = Process.GetCurrentProcess();
            }
            catch
            {
                return info;
            }
            try
            {
                info.AllocatedPhysicalMemoryAmount = aProcess.WorkingSet64;
            }
            catch
            {
            }
            try
            {
                info.AllocatedVirtualMemoryAmount = aProcess.VirtualMemorySize64;
            }
            catch
            {
            }
            try
            {
                // The peak values are the highest working set and virtual size reached since the
                // process started.
                info.MaxAllocatedPhysicalMemoryAmount = aProcess.PeakWorkingSet64;
            }
            catch
            {
            }
            try
            {
                info.MaxAllocatedVirtualMemoryAmount = aProcess.PeakVirtualMemorySize64;
            }
            catch
            {
            }
            return info;
        }
    }
}
