// Stands in for Microsoft.VisualStudio.Data.ServiceProvider (Microsoft.VisualStudio.Data.dll): a managed
// service provider over the shell's OLE service provider (the DTE object).
using System;
using System.Runtime.InteropServices;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Data
{
    public class ServiceProvider : IServiceProvider
    {
        private static readonly Guid IUnknown = new Guid("00000000-0000-0000-C000-000000000046");

        private IOleServiceProvider provider;

        public ServiceProvider(IOleServiceProvider serviceProvider)
        {
            this.provider = serviceProvider;
        }

        /// <summary>
        /// A provider that is a managed service provider too (the host stand-in) is asked directly, a COM
        /// one through QueryService with the service type's guid; null when it has no such service.
        /// </summary>
        public object GetService(Type serviceType)
        {
            IServiceProvider managed = this.provider as IServiceProvider;
            if (managed != null)
            {
                return managed.GetService(serviceType);
            }
            if (this.provider == null)
            {
                return null;
            }
            Guid service = serviceType.GUID;
            Guid unknown = IUnknown;
            IntPtr pointer;
            if (this.provider.QueryService(ref service, ref unknown, out pointer) < 0 || pointer == IntPtr.Zero)
            {
                return null;
            }
            try
            {
                return Marshal.GetObjectForIUnknown(pointer);
            }
            finally
            {
                Marshal.Release(pointer);
            }
        }
    }
}
