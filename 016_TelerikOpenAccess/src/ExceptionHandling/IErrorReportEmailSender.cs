namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Hands an error report to the user's mail client.
    /// </summary>
    public interface IErrorReportEmailSender
    {
        void Send(ErrorReport report, ExceptionHandlingSettings settings);
    }
}
