/*
 * Event data for a converted stored procedure parameter. The resulting
 * MetaStoredProcedureParameter supplies the name, mode, SQL type and length that the formatter
 * compares with LogSettings.
 */
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
	public class StoredProcedureParamEventArgs : ConversionEngineEventArgs
	{
		public StoredProcedureParamEventArgs(EventType eventType, LogSettings logSettings, 
			string message, MetaStoredProcedureParameter metaStoredProcedureParameter)
			: base(eventType, logSettings, message)
		{
			this.MetaStoredProcedureParameter = metaStoredProcedureParameter;
		}

		public MetaStoredProcedureParameter MetaStoredProcedureParameter
		{
			get;
			private set;
		}
	}

}
