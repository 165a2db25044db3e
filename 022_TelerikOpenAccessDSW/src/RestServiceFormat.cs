namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The message format of a REST service.
    /// </summary>
    public enum RestServiceFormat
    {
        JSON,
        XML
    }
}
