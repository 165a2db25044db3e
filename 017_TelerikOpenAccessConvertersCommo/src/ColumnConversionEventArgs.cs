/*
 * Event data for one converted column: it carries the shared event type, the source LogSettings
 * and the message, plus the resulting MetaColumn. The three-argument constructor leaves that
 * MetaColumn null.
 */
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
	public class ColumnConversionEventArgs: ConversionEngineEventArgs
	{
		public ColumnConversionEventArgs(EventType eventType, LogSettings logSettings, 
			string message, MetaColumn metaColumn):base(eventType, logSettings, message)
		{
			this.MetaColumn = metaColumn;
		}

		public ColumnConversionEventArgs(EventType eventType, LogSettings logSettings, string message)
			: this(eventType, logSettings, message, null)
		{
		}

		public MetaColumn MetaColumn
		{
			get;
			private set;
		}
	}
}
