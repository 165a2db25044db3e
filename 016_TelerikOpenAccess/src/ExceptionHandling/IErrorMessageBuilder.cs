using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// <summary>
    /// Builds the message shown to the user for an exception.
    /// </summary>
    public interface IErrorMessageBuilder
    {
        ErrorMessage GetErrorMessage(Exception ex);
    }
}
