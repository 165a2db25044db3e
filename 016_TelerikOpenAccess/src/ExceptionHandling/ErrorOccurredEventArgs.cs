/*
 * Event data that carries the exception which occurred. The parameterless constructor leaves
 * Exception null, and the protected setter lets only this class or a subclass change it.
 */
using System;

namespace Telerik.OpenAccess.ExceptionHandling
{
	#region class ErrorOccurredEventArgs

	public class ErrorOccurredEventArgs : EventArgs
	{
		public ErrorOccurredEventArgs() : base()
		{
		}

		public ErrorOccurredEventArgs(Exception exception) : this()
		{
			Exception = exception;
		}

		public Exception Exception
		{
			get;
			protected set;
		}
	}

	#endregion
}
