namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    /// <summary>
    /// The thread-safe queue the loaders fill and the managers drain.
    /// </summary>
    public class ConcurrentQueue<T> : System.Collections.Concurrent.ConcurrentQueue<T>
    {
    }
}
