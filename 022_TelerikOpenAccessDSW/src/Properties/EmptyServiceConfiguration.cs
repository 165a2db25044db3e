namespace Telerik.OpenAccess.DSW.Properties
{
    /// <summary>
    /// The configuration of an engine without options.
    /// </summary>
    public class EmptyServiceConfiguration : IServiceConfiguration
    {
    }
}
