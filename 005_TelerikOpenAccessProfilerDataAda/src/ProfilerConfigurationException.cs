using System;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// An exception that is thrown by the configuration load or save operation.
    /// </summary>
    public class ProfilerConfigurationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the ProfilerConfigurationException class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public ProfilerConfigurationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProfilerConfigurationException class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public ProfilerConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
