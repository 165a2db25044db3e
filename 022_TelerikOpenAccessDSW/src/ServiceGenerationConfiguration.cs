using Telerik.OpenAccess.DSW.Properties;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Base of the configurations of engines that have options.
    /// </summary>
    public abstract class ServiceGenerationConfiguration : IServiceConfiguration
    {
    }
}
