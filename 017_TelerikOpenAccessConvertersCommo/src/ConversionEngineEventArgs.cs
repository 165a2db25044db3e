/*
 * Abstract base of the table, column, stored procedure, parameter and persistent type event
 * arguments. It holds the event kind, the source object's LogSettings and a message, all fixed at
 * construction.
 */
using System;

namespace Telerik.OpenAccess.Converters.Common
{
	public abstract class ConversionEngineEventArgs : EventArgs
	{
		public ConversionEngineEventArgs(EventType eventType, LogSettings logSettings, string message)
		{
			this.EventType = eventType;
			this.LogSettings = logSettings;
			this.Message = message;
		}

		public EventType EventType
		{
			get;
			private set;
		}

		public LogSettings LogSettings
		{
			get;
			private set;	
		}

		public string Message
		{
			get;
			private set;
		}
	}
}
