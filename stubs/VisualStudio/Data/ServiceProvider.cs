// Stands in for Microsoft.VisualStudio.Data.ServiceProvider (Microsoft.VisualStudio.Data.dll): a managed
// service provider over the shell's OLE service provider (the DTE object).
using System;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Data
{
    public class ServiceProvider : IServiceProvider, IDisposable
    {
        private readonly Microsoft.VisualStudio.Shell.ServiceProvider provider;

        public ServiceProvider(IOleServiceProvider serviceProvider)
        {
            this.provider = new Microsoft.VisualStudio.Shell.ServiceProvider(serviceProvider);
        }

        public object GetService(Type serviceType)
        {
            return this.provider.GetService(serviceType);
        }

        public void Dispose()
        {
            this.provider.Dispose();
        }
    }
}
