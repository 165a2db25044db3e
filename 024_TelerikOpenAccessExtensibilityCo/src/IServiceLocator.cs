namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines a contract that returns services given the service type.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Returns a service object of type <typeparamref name="TService" />.
        /// </summary>
        /// <typeparam name="TService">An object that specifies the type of service object to get.</typeparam>
        /// <returns>A service object of type <typeparamref name="TService" />.</returns>
        TService GetService<TService>();
    }
}
