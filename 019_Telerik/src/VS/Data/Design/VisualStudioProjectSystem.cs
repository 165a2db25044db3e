namespace Telerik.VS.Data.Design
{
    /// <summary>
    /// The project system an application is built with; a web site is spelled both ways by the
    /// callers and is one value.
    /// </summary>
    public enum VisualStudioProjectSystem
    {
        NotSpecified,
        WindowsApplication,
        WebApplication,
        Website,
        WebSite = Website
    }
}
