namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// The event analyzer over a live source that the test-automation data manager reads SQL
    /// events from.
    /// </summary>
    internal class TestStudioEventLogAnalyzer : EventLogAnalyzer
    {
        public TestStudioEventLogAnalyzer(OnlineSourceConfiguration sourceInfo, ILogDataConfiguration configuration, ProfilerInformation information)
            : base(sourceInfo, configuration, information)
        {
        }
    }
}
