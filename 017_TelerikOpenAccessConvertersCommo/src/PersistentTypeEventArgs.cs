/*
 * Event data for a converted persistent type. It carries the shared event type, LogSettings and
 * message, plus the resulting MetaPersistentType.
 */
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
	public class PersistentTypeEventArgs:ConversionEngineEventArgs
	{
		public PersistentTypeEventArgs(EventType eventType, LogSettings logSettings, 
			string message, MetaPersistentType metaPersistentType):base(eventType, logSettings, message)
		{
			this.MetaPersistentType = metaPersistentType;
		}

		public MetaPersistentType MetaPersistentType
		{
			get;
			private set;
		}
	}

}
