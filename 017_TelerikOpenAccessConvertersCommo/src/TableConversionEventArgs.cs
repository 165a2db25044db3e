/*
 * Event data that carries a MetaTable. The manager uses it for table, view and CRUD procedure
 * events. The three-argument constructor leaves MetaTable null, which the CRUD procedure path
 * cannot accept.
 */
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
	public class TableConversionEventArgs : ConversionEngineEventArgs
	{
		public TableConversionEventArgs(EventType eventType, LogSettings logSettings, 
			string message, MetaTable metaTable)
			: base(eventType, logSettings, message)
		{
			this.MetaTable = metaTable;
		}

		public TableConversionEventArgs(EventType eventType, LogSettings logSettings, string message)
			: this(eventType, logSettings, message, null)
		{
		}

		public MetaTable MetaTable
		{
			get;
			private set;
		}
	}

}
