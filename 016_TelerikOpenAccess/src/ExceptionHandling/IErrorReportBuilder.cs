using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Collects the error report (application, environment, process, exception) for an exception.
    /// </summary>
    public interface IErrorReportBuilder
    {
        ErrorReport GetErrorReport(Exception ex);
    }
}
