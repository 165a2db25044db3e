/*
 * Event data for a converted stored procedure. It adds the resulting MetaStoredProcedure, whose
 * Name the formatter logs, to the shared event fields.
 */
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
	public class StoredProcedureEventArgs : ConversionEngineEventArgs
	{
		public StoredProcedureEventArgs(EventType eventType, LogSettings logSettings, string message, MetaStoredProcedure metaStoredProcedure)
			: base(eventType, logSettings, message)
		{
			this.MetaStoredProcedure = metaStoredProcedure;
		}

		public MetaStoredProcedure MetaStoredProcedure
		{
			get;
			private set;
		}
	}
}
