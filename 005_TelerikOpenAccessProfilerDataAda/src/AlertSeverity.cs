namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// Severity of an alert; a higher value is more severe.
    /// </summary>
    public enum AlertSeverity
    {
        Low,
        Medium,
        High
    }
}
