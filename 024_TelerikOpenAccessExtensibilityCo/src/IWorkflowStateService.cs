namespace Telerik.OpenAccess.Extensibility.Contracts
{
    /// <summary>
    /// Defines the contract that allows the persisting values for the lifetime of the GPS workflow
    /// </summary>
    public interface IWorkflowStateService
    {
        /// <summary>
        /// Sets the specified value by key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void SetValue(string key, object value);

        /// <summary>
        /// Gets the value by key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The value stored for the key.</returns>
        object GetValue(string key);
    }
}
