namespace Telerik.OpenAccess.ProfilerClient.ProfilerService
{
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using Telerik.OpenAccess.Diagnostics;
    using Telerik.OpenAccess.Exceptions;

    /// <summary>
    /// The profiler service's side of the protocol that the client shares: its version and the
    /// decoding of the serialized events and metrics it sends.
    /// </summary>
    internal static class ProfilerWebServiceImpl
    {
        private const int ServiceVersion = 2;

        public static int GetVersion()
        {
            return ServiceVersion;
        }

        public static string GetOpenAccessVersion()
        {
            return typeof(ConfigurationException).Assembly.GetName().Version.ToString();
        }

        public static DatabaseMetricsCollection GetMetrics(byte[] data)
        {
            return (DatabaseMetricsCollection)Deserialize(data);
        }

        public static DatabaseEventsCollection GetEvents(byte[] data)
        {
            return (DatabaseEventsCollection)Deserialize(data);
        }

        private static object Deserialize(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
