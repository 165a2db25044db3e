namespace Telerik.OpenAccess.DSW.Properties
{
    /// <summary>
    /// The options that a service generation engine offers on the wizard's last page.
    /// </summary>
    public interface IServiceConfiguration
    {
    }
}
