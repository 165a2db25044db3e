namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Options of the REST service engine.
    /// </summary>
    public class RestServiceConfiguration : ServiceGenerationConfiguration
    {
        public RestServiceFormat ServiceFormat { get; set; }
    }
}
