namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// What the error dialog does with a report: nothing, mail it, raise SendErrorReport
    /// (Custom), or the default of the settings.
    /// </summary>
    public enum SendErrorReportBehaviour
    {
        Default,
        None,
        SendMail,
        Custom,
        AlwaysSend
    }
}
