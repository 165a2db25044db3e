/*
 * Event data that carries the exception raised while generating.
 */
namespace Telerik.OpenAccess.DSW
{
    using System;

    public class ErrorGenerationEventArgs : EventArgs
    {
        public ErrorGenerationEventArgs(Exception exception)
        {
            Error = exception;
        }

        public Exception Error
        {
            get;
            protected set;
        }
    }
}
