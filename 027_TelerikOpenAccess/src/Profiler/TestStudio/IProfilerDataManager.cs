/*
 * Contract to set up with a server, port and id, start, read untyped data, and stop.
 */
using System;
using System.Collections;

namespace Telerik.OpenAccess.Profiler.TestStudio
{
	public interface IProfilerDataManager
	{
		void Initialize(string serverName, int port, string connectionId);

		void Start();
		IEnumerable GetData();
		void Stop(DateTime lastEventTimestamp, int timeoutMs);
	}
}
