namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// A value from which a rule raises an alert of the given severity.
    /// </summary>
    public class AlertThreshold<T>
    {
        public AlertThreshold(T value, AlertSeverity severity)
        {
            this.Value = value;
            this.Severity = severity;
            this.IsEnabled = true;
        }

        public T Value { get; private set; }

        public AlertSeverity Severity { get; private set; }

        public bool IsEnabled { get; set; }
    }
}
