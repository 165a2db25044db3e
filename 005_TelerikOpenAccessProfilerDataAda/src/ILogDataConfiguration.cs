namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Poll intervals (ms) and temp file choice of the data loaders.
    /// </summary>
    public interface ILogDataConfiguration
    {
        int MetricsPollInterval { get; set; }

        int EventsPollInterval { get; set; }

        int RefreshInterval { get; set; }

        int RetryInterval { get; set; }

        bool SaveTempFile { get; set; }
    }
}
