/*
 * Factory entry points for the profiler's data source and SQL view model, plus a data manager that
 * wraps a TestStudioProfilerDataManager. Initialize must run before Start, GetData and Stop. Until
 * it does, those calls do nothing, and GetData returns null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler.TestStudio
{
    public class ProfilerDataManagerFactory
    {
        public static IProfilerDataManager GetDataManager()
        {
            // Each call returns a new, uninitialized manager.
            return new TestStudioComponentDataManager();
        }

        public static void CreteViewModel(IOpenAccessSqlView openAccessSqlView, ISqlView sqlView, ISqlDetailsView detailsView, IEnumerable collection)
        {
            OpenAccessSqlViewModel viewModel = new OpenAccessSqlViewModel(openAccessSqlView, new SqlViewModel(sqlView, detailsView));
            // The collection is handed to the new view model once here; this method does not
            // return or keep the view model.
            viewModel.SetSqlEventEntries(collection);
        }
    }

    class TestStudioComponentDataManager : IProfilerDataManager
    {
        private TestStudioProfilerDataManager manager;

        public void Initialize(string serverName, int port, string connectionId)
        {
            // The connection id is passed as the configuration's database name.
            OnlineSourceConfiguration onlineSourceConfiguration = new OnlineSourceConfiguration() { Server = serverName, Port = port, DatabaseName = connectionId };
            manager = new TestStudioProfilerDataManager(onlineSourceConfiguration, new LiveDataConfiguration());
        }

        public void Start()
        {
            if (manager != null)
            {
                manager.Start();
            }
        }

        public IEnumerable GetData()
        {
            if (manager != null)
            {
                // ToList copies the events present at the time of the call into a new list.
                return manager.SqlEvents.ToList();
            }

            return null;
        }

        public void Stop(System.DateTime lastEventTimestamp, int timeoutMs)
        {
            if (manager != null)
            {
                manager.WaitForDataAndStop(lastEventTimestamp, timeoutMs);
            }
        }
    }
}
