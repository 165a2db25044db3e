/*
 * Serializable holder of the current process's current and peak physical and virtual memory
 * amounts, each a long with a declared default of zero.
 */
using System;
using System.ComponentModel;

namespace Telerik.OpenAccess.ExceptionHandling
{
    [Serializable]
    public class CurrentProcessInfo
    {
        [DefaultValue(0)]
        public long AllocatedPhysicalMemoryAmount { get; set; }
        [DefaultValue(0)]
        public long AllocatedVirtualMemoryAmount { get; set; }
        [DefaultValue(0)]
        public long MaxAllocatedPhysicalMemoryAmount { get; set; }
        [DefaultValue(0)]
        public long MaxAllocatedVirtualMemoryAmount { get; set; }
    }
}
