using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using TeldaTor.storagemanager.logging;
using Telerik.OpenAccess.Diagnostics;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Xunit;

namespace Tests.Profiler
{
    [Collection("Profiler settings")]
    public class EventLogTests
    {
        [Fact]
        public void ALoggedCommitShowsAsOneApiEventCountingStoredAndDeletedObjects()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            using (FileStream stream = File.Create(Path.Combine(dir, "run.oalog")))
            {
                new BinaryFormatter().Serialize(stream, new SmStoreEvent
                {
                    EventId = 1,
                    EventType = TraceEventType.Commit,
                    Timestamp = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc),
                    Duration = TimeSpan.FromMilliseconds(40),
                    ContextId = 7,
                    StoreOption = 3,
                    ToStoreSize = 2,
                    ToDeleteSize = 1,
                    Information = "commit",
                });
            }

            var manager = new ProfilerEventsManager(new DirectoryInfo(dir), new LogFileDataConfiguration());
            manager.Start();
            for (int i = 0; i < 100 && !manager.CanStart; i++)
            {
                Thread.Sleep(50);
            }
            manager.UpdateProfilerData();

            Assert.True(manager.CanStart);
            Assert.Empty(manager.Exceptions);
            LinqEventEntry commit = manager.LinqEvents.Single();
            Assert.Equal(APIEventType.Commit, commit.APIEventType);
            Assert.Equal(3, commit.RowsFetched);
            Assert.Equal(40, commit.Duration);
            Assert.Equal(7, commit.ContextId);
        }
    }
}
