namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// What the captured exceptions hold, shown in the status bar.
    /// </summary>
    public enum ProfilerStatus
    {
        NoWarningsOrErrors,
        HasWarnings,
        HasErrors
    }
}
