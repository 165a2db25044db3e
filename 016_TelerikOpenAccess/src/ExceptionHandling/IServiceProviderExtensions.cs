/*
 * Adds a typed GetService that throws InvalidOperationException naming the requested type, instead
 * of returning null, when either the provider or the service is missing.
 */
namespace Telerik.OpenAccess.ExceptionHandling
{
    using System;

    public static class IServiceProviderExtensions
    {
        public static TService GetService<TService>(this IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                throw new InvalidOperationException(string.Format("The service provider is not initialized. The service '{0}' cannot be retrieved.", typeof(TService).ToString()));
            }

            // A registered object that is not a TService makes this cast throw
            // InvalidCastException before the null check is reached.
            TService service = (TService)serviceProvider.GetService(typeof(TService));
            if (service == null)
            {
                throw new InvalidOperationException(string.Format("The service '{0}' cannot be found in the service provider. Please ensure that the service is registered before calling GetService method.", typeof(TService).ToString()));
            }

            return service;
        }
    }
}
