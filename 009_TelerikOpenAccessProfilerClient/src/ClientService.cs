/*
 * Opens a TCP connection to a remote profiler service, checks that the server's service version
 * matches the local one, and records the gap between the server clock and the local UTC clock.
 * Once constructed, the instance passes database-name, metrics and event queries to one shared
 * proxy. Metrics and events arrive as byte arrays, which ProfilerWebServiceImpl decodes into
 * collections. The constructor opens the channel and throws ConfigurationException on a version
 * mismatch or refused communication, so it must succeed before any query. Dispose closes the proxy
 * and ignores any error from closing.
 */
using System;
using System.ServiceModel;

using Telerik.OpenAccess.Diagnostics;
using Telerik.OpenAccess.Exceptions;
using Telerik.OpenAccess.ProfilerClient.ProfilerService;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess.ProfilerClient
{
    public class ClientService : IDisposable
    {
        private readonly ProfilerServiceClient service;
        /// <summary>
        /// Server UTC minus local UTC, fixed at construction and zero when the server lacks the
        /// time operation; for example, a server at 12:00:05 and a local clock at 12:00:00 give +5
        /// seconds.
        /// </summary>
        private readonly TimeSpan serverTimeOffset;

        public ClientService(string server, int port)
        {
            // GetService already opens the proxy, so a connection failure throws here before any
            // version check.
            this.service = GetService(server, port);
            // Stays 1 when the server throws ActionNotSupportedException, and is then compared
            // like a reported version.
            int version = 1;
            try
            {
                version = this.service.GetServiceVersion();
            }
            catch (ActionNotSupportedException)
            {
                // old service version, use default
            }
            catch (CommunicationException ex)
            {
                // Other communication faults are wrapped with the client's version numbers so the
                // caller sees what the client expects.
                throw new ConfigurationException("Server did not accept communication, maybe the server runs an older Telerik Data Access version. You have to use the same Telerik Data Access version on both sides. (Client: " + ProfilerWebServiceImpl.GetVersion() + " / " + ProfilerWebServiceImpl.GetOpenAccessVersion() + ")", ex);
            }
            if (version != ProfilerWebServiceImpl.GetVersion())
            {
                // Kept as the message text when the server cannot report its version.
                string serverOA = "<not detectable>";
                try
                {
                    // Errors here are ignored because the exception below must still be thrown
                    // with whatever is known.
                    serverOA= this.service.GetOpenAccessVersion();
                }
                catch
                {
                }
                throw new ConfigurationException("The profiler web service client and server versions are not compatible. You have to use the same Telerik Data Access version on both sides. (Client: " + ProfilerWebServiceImpl.GetVersion() + " / " + ProfilerWebServiceImpl.GetOpenAccessVersion() + " Server: " + version + " / " + serverOA + ")");
            }
            serverTimeOffset = TimeSpan.Zero;
            try
            {
                // Both values are UTC, so the difference holds no time-zone shift; the call's
                // transit time is not subtracted.
                DateTime serverTimeUTC = this.service.GetServerTimeUTC();
                DateTime localutcNow = DateTime.UtcNow;
                this.serverTimeOffset = serverTimeUTC - localutcNow;
            }
            catch (ActionNotSupportedException)
            {
                // old service version, use default
            }
        }

        public DatabaseMetricsCollection GetMetrics(string databaseName, DateTime from)
        {
            // The from value is sent unchanged; serverTimeOffset is not applied here.
            byte[] data = this.service.GetMetrics(databaseName, from);
            return ProfilerWebServiceImpl.GetMetrics(data);
        }

        public DatabaseEventsCollection GetEvents(string databaseName, int from)
        {
            // Selects events by an integer sent as fromId, while the overload below uses a
            // DateTime; both decode through ProfilerWebServiceImpl.GetEvents.
            byte[] data = this.service.GetEventsById(databaseName, from);
            return ProfilerWebServiceImpl.GetEvents(data);
        }

        public DatabaseEventsCollection GetEvents(string databaseName, DateTime from)
        {
            byte[] data = this.service.GetEventsByDate(databaseName, from);
            return ProfilerWebServiceImpl.GetEvents(data);
        }

        public string[] GetDatabaseNames()
        {
            return this.service.GetDatabaseNames();
        }

        /// <summary>
        /// Server time - local time offset to use for local time to server time conversions.
        /// Gets 0 offset for old servers without GetServerTime method.
        /// </summary>
        public TimeSpan GetServerTimeOffset()
        {
            return this.serverTimeOffset;
        }

        public void Dispose()
        {
            try
            {
                // Close errors are swallowed, so Dispose does not throw even when the channel has
                // faulted.
                this.service.Close();
            }
            catch
            {
            }
        }

        private static ProfilerServiceClient GetService(string server, int port)
        {
            string url = string.Format("net.tcp://{0}:{1}/ServerTasks", server, port);
            EndpointAddress endpointAddress = new EndpointAddress(url);

            // Uses transport security and streamed transfer, and MaxReceivedMessageSize is set to
            // long.MaxValue so received metric or event payloads are not rejected for size.
            NetTcpBinding profilerBinding = new NetTcpBinding(SecurityMode.Transport)
            {
                Name = "NetTcpBinding_IProfilerService",
                CloseTimeout = new TimeSpan(0, 1, 0),
                OpenTimeout = new TimeSpan(0, 1, 0),
                ReceiveTimeout = new TimeSpan(0, 10, 0),
                SendTimeout = new TimeSpan(0, 1, 0),
                TransactionFlow = false,
                TransferMode = TransferMode.Streamed,
                TransactionProtocol = TransactionProtocol.OleTransactions,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                ListenBacklog = 10,
                MaxBufferPoolSize = 10524288,
                MaxBufferSize = 1065536,
                MaxConnections = 10,
                MaxReceivedMessageSize = long.MaxValue
            };
            profilerBinding.ReaderQuotas.MaxDepth = 64;
            profilerBinding.ReaderQuotas.MaxStringContentLength = 1065536;
            profilerBinding.ReaderQuotas.MaxArrayLength = 1065536;
            profilerBinding.ReaderQuotas.MaxBytesPerRead = 1065536;
            profilerBinding.ReaderQuotas.MaxNameTableCharCount = 1065536;
            profilerBinding.ReliableSession.Ordered = true;
            profilerBinding.ReliableSession.InactivityTimeout = new TimeSpan(0, 10, 0);
            profilerBinding.ReliableSession.Enabled = false;

            ProfilerServiceClient proxy = new ProfilerServiceClient(profilerBinding, endpointAddress);
            // The proxy is opened here so the constructor can call the service at once.
            proxy.Open();
            return proxy;
        }
    }
}
