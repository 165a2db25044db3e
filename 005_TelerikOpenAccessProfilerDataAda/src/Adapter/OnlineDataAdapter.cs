/*
 * Polls a profiler service for new items on the worker thread. Run connects, records the server
 * clock offset and then loops: fetch returns the items after last, each one is queued and becomes
 * last, the batch goes to the temp file, and the thread sleeps for pollInterval. Any failure is
 * logged to information.Exceptions and, after RetryInterval, a fresh connection is made. last
 * survives the reconnect, so polling resumes where it stopped.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter.Adapter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using Telerik.OpenAccess.ProfilerClient;

    /// <summary>
    /// Polls a live profiler service for new items until stopped; when the configuration asks
    /// for it, also writes them to a temp file that can be saved later.
    /// </summary>
    internal class OnlineDataAdapter<T> : DataAdapter<T> where T : class
    {
        private readonly OnlineSourceConfiguration sourceInfo;
        private readonly string extension;
        private readonly Action<bool> setRunning;
        private readonly int pollInterval;
        /// <summary>
        /// Given the client and the newest item so far (null at first), returns the items to queue.
        /// </summary>
        private readonly Func<ClientService, T, IList<T>> fetch;
        private TimeSpan serverOffset;
        private string tempFile;
        private T last;

        public OnlineDataAdapter(OnlineSourceConfiguration sourceInfo, string extension, Action<bool> setRunning, int pollInterval, Func<ClientService, T, IList<T>> fetch, ILogDataConfiguration configuration, ProfilerInformation information)
            : base(configuration, information)
        {
            this.sourceInfo = sourceInfo;
            this.extension = extension;
            this.setRunning = setRunning;
            this.pollInterval = pollInterval;
            this.fetch = fetch;
        }

        protected internal override TimeSpan GetServerOffset()
        {
            return this.serverOffset;
        }

        public override void Start()
        {
            // Done starts true in the base class, so it must be cleared before the thread runs, or
            // Run's loop would exit at once.
            Done = false;
            base.Start();
        }

        protected override void Run()
        {
            this.setRunning(true);
            try
            {
                while (!Done)
                {
                    try
                    {
                        using (var client = new ClientService(this.sourceInfo.Server, this.sourceInfo.Port))
                        {
                            // Read on every connection, so the offset follows a reconnect.
                            this.serverOffset = client.GetServerTimeOffset();
                            while (!Done)
                            {
                                IList<T> items = this.fetch(client, this.last);
                                foreach (T item in items)
                                {
                                    Queue.Enqueue(item);
                                    this.last = item;
                                }

                                WriteTemp(items);
                                // Done is checked only between polls, so Stop may block in Join
                                // for up to one poll or retry interval.
                                Thread.Sleep(this.pollInterval);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        this.information.Exceptions.Enqueue(new ExceptionInformation(ex));
                        Thread.Sleep(this.configuration.RetryInterval);
                    }
                }
            }
            finally
            {
                // Clears the running flag however the loop ends.
                this.setRunning(false);
            }
        }

        private void WriteTemp(IList<T> items)
        {
            // The temp file is created only when the first non-empty batch arrives with saving
            // enabled.
            if (!this.configuration.SaveTempFile || items.Count == 0)
            {
                return;
            }

            if (this.tempFile == null)
            {
                this.tempFile = Path.GetTempFileName();
            }

            var formatter = new BinaryFormatter();
            // Append mode writes each batch after the previous one as consecutive BinaryFormatter
            // records.
            using (FileStream stream = new FileStream(this.tempFile, FileMode.Append))
            {
                foreach (T item in items)
                {
                    formatter.Serialize(stream, item);
                }
            }
        }

        public override void SaveTempFilesTo(string filename)
        {
            if (this.tempFile != null)
            {
                // For the event adapter "trace" becomes "trace.oalog", overwriting any existing
                // file; nothing is copied before an item has been written.
                File.Copy(this.tempFile, filename + this.extension, true);
            }
        }
    }
}
