namespace Telerik.OpenAccess.Extensibility
{
    /// <summary>
    /// Checks whether the machine is connected to the internet.
    /// </summary>
    public interface IInternetConnectivityChecker
    {
        bool CheckConnectivity();

        bool CheckConnectivity(string targetSite);
    }
}
