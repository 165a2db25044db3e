/*
 * Event data for a converted persistent type member. The member passed in is exposed as
 * MetaPrimitiveMember, next to the shared event fields.
 */
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.Converters.Common
{
	public class PersistentTypeMemberEventArgs : ConversionEngineEventArgs
	{
		public PersistentTypeMemberEventArgs(EventType eventType, LogSettings logSettings,
			string message, MetaMember metaMember)
			: base(eventType, logSettings, message)
		{
			this.MetaPrimitiveMember = metaMember;
		}

		public MetaMember MetaPrimitiveMember
		{
			get;
			private set;
		}
	}

}
