using System;
using System.ComponentModel;
using System.Configuration;
using System.Xml;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Used to return a profiler configuration from a Web config file.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ProfilerConfigSectionHandler : IConfigurationSectionHandler
    {
        /// <summary>
        /// Initializes a new instance of the ProfilerConfigSectionHandler class.
        /// </summary>
        public ProfilerConfigSectionHandler()
        {
            // Disables the warning CA1823: Avoid unused private fields
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Creates a configuration section handler.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        /// <param name="configContext">Configuration context object.</param>
        /// <param name="section">Section XML node.</param>
        /// <returns>Configuration section.</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            // The raw section XmlNode is returned unparsed, and the caller deserializes it.
            return section;
        }
    }
}
