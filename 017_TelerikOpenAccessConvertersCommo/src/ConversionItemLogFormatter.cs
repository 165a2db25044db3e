/*
 * Static helpers that turn conversion event data into log text: a source label for the group an
 * item belongs to, and a message line. A source label joins a fixed prefix (Table, View,
 * StoredProcedure or PersistentType) with a name. That name is the item's own name, or the
 * declaring type's name for columns, parameters, members and CRUD procedures. Event messages
 * return Warning and Error text unchanged. Otherwise they describe the item before conversion,
 * from LogSettings, and after it, from the resulting metadata object. Two list builders produce
 * the informational and manual-action messages for a table's insert, update and delete procedures.
 */
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
	public sealed class ConversionItemLogFormatter
	{
		/// <summary>
		/// Prefixes for source labels; the text after them is a name from LogSettings, e.g. "Table:
		/// " + "Orders" gives "Table: Orders".
		/// </summary>
		private const string TableGroup = "Table: ";
		private const string ViewGroup = "View: ";
		private const string StoredProcedureGroup = "StoredProcedure: ";
		private const string PersistentTypeGroup = "PersistentType: ";

		/// <summary>
		/// In these formats {0} is the source name from LogSettings and {1} is the converted
		/// object's name.
		/// </summary>
		private const string ViewEvent = "View '{0}' converted as '{1}'";
		private const string TableEvent = "Table '{0}' converted as '{1}'";
		private const string StoredProcedureEvent = "Stored procedure '{0}' converted as '{1}'";
		private const string MetaPersistentTypeEvent = "Entity '{0}' converted as '{1}'";
		private const string MetaMemberEvent = "Property '{0}' converted as '{1}'";

		/// <summary>
		/// {1} is the operation word Insert, Update or Delete, and the manual-action text also
		/// takes the table name as {2}.
		/// </summary>
		private const string CrudStoreProcedureEvent = "Stored procedure '{0}' for {1} operation added to the domain model";
		private const string CrudStoreProcedureManualAction = "The stored procedure '{0}' for '{1}' operation of the '{2}' table has been added to the domain model. You need to create that procedure manually on the server.";

		/// <summary>
		/// Private because the class has only static members; it cannot be instantiated from
		/// outside.
		/// </summary>
		private ConversionItemLogFormatter()
		{ 
		
		}

		public static string CreateTableSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			return TableGroup + logSettings.Name;
		}

		/// <summary>
		/// Starts from the Table prefix and switches to View only when IsDeclaringTypeTable is
		/// explicitly false, so a null flag counts as a table. Example: DeclaringTypeName "Sales"
		/// with the flag false gives "View: Sales".
		/// </summary>
		public static string CreateColumnSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			string declaringType = TableGroup + logSettings.DeclaringTypeName;

			if (logSettings.IsDeclaringTypeTable != null)
			{
				if (!logSettings.IsDeclaringTypeTable.Value)
				{
					declaringType = ViewGroup + logSettings.DeclaringTypeName;
				}
			}

			return declaringType;
		}

		public static string CreateViewSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			return ViewGroup + logSettings.Name;
		}

		public static string CreateStoredProcedureSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			return StoredProcedureGroup + logSettings.Name;
		}

		/// <summary>
		/// Uses DeclaringTypeName rather than Name, so a parameter is labelled with its procedure.
		/// </summary>
		public static string CreateStoredProcedureParamSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			return StoredProcedureGroup + logSettings.DeclaringTypeName;
		}

		/// <summary>
		/// Makes the same Table/View choice as CreateColumnSourceItem, based on the declaring type.
		/// </summary>
		public static string CreateCrudStoredProcedureSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (logSettings.IsDeclaringTypeTable != null)
			{
				if (!logSettings.IsDeclaringTypeTable.Value)
				{
					return ViewGroup + logSettings.DeclaringTypeName;
				}
			}

			return TableGroup + logSettings.DeclaringTypeName;			
		}

		public static string CreatePersistentTypeSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			return PersistentTypeGroup + logSettings.Name;
		}

		public static string CreatePersistentTypeMemberSourceItem(LogSettings logSettings)
		{
			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			return PersistentTypeGroup + logSettings.DeclaringTypeName;
		}

		/// <summary>
		/// Adds one message per assigned procedure, in Insert, Update, Delete order; a table with
		/// none gives an empty list. Each assigned procedure's Procedure must be non-null, because
		/// its FullName is read.
		/// </summary>
		public static List<string> CreateCrudStoredProcedureEvents(MetaTable metaTable)
		{
			if (metaTable == null)
			{
				throw new ArgumentNullException("metaTable", "Value cannot be null.");
			}

			List<string> logMessages = new List<string>();

			if (metaTable.InsertStoredProcedure != null)
			{
				string logMessage = string.Format(CrudStoreProcedureEvent, metaTable.InsertStoredProcedure.Procedure.FullName, "Insert");
				logMessages.Add(logMessage);
			}

			if (metaTable.UpdateStoredProcedure != null)
			{
				string logMessage = string.Format(CrudStoreProcedureEvent, metaTable.UpdateStoredProcedure.Procedure.FullName, "Update");
				logMessages.Add(logMessage);
			}

			if (metaTable.DeleteStoredProcedure != null)
			{
				string logMessage = string.Format(CrudStoreProcedureEvent, metaTable.DeleteStoredProcedure.Procedure.FullName, "Delete");
				logMessages.Add(logMessage);
			}

			return logMessages;
		}

		/// <summary>
		/// Follows the same order and conditions as CreateCrudStoredProcedureEvents. Each message
		/// also names the table and asks for the procedure to be created on the server.
		/// </summary>
		public static List<string> CreateManualActionForCrudProcedure(MetaTable metaTable)
		{
			if (metaTable == null)
			{
				throw new ArgumentNullException("metaTable", "Value cannot be null.");
			}

			List<string> logMessages = new List<string>();

			if (metaTable.InsertStoredProcedure != null)
			{
				string logMessage = string.Format(CrudStoreProcedureManualAction, metaTable.InsertStoredProcedure.Procedure.FullName, "Insert", metaTable.Name);
				logMessages.Add(logMessage);
			}

			if (metaTable.UpdateStoredProcedure != null)
			{
				string logMessage = string.Format(CrudStoreProcedureManualAction, metaTable.UpdateStoredProcedure.Procedure.FullName, "Update", metaTable.Name);
				logMessages.Add(logMessage);
			}

			if (metaTable.DeleteStoredProcedure != null)
			{
				string logMessage = string.Format(CrudStoreProcedureManualAction, metaTable.DeleteStoredProcedure.Procedure.FullName, "Delete", metaTable.Name);
				logMessages.Add(logMessage);
			}

			return logMessages;
		}

		/// <summary>
		/// Warning and Error return the given message before any null check, so those events may
		/// carry a null LogSettings or table. Every other event type needs both and gets a
		/// "converted as" line. The methods below for views, procedures, types and members follow
		/// the same rule.
		/// </summary>
		public static string CreateTableEvent(EventType eventType, LogSettings logSettings, string message, MetaTable metaTable)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}

			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaTable == null)
			{
				throw new ArgumentNullException("metaTable", "Value cannot be null.");
			}

			return string.Format(TableEvent, logSettings.Name, metaTable.Name);
		}

		public static string CreateViewEvent(EventType eventType, LogSettings logSettings, string message, MetaView metaView)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}

			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaView == null)
			{
				throw new ArgumentNullException("metaView", "Value cannot be null.");
			}

			return string.Format(ViewEvent, logSettings.Name, metaView.Name);
		}

		public static string CreateStoredProcedureEvent(EventType eventType, LogSettings logSettings, string message, MetaStoredProcedure metaStoredProcedure)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}


			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaStoredProcedure == null)
			{
				throw new ArgumentNullException("metaStoredProcedure", "Value cannot be null.");
			}

			return string.Format(StoredProcedureEvent, logSettings.Name, metaStoredProcedure.Name);
		}

		public static string CreatePersistentTypeEvent(EventType eventType, LogSettings logSettings, string message, MetaPersistentType metaPersistentType)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}

			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaPersistentType == null)
			{
				throw new ArgumentNullException("metaPersistentType", "Value cannot be null.");
			}

			return string.Format(MetaPersistentTypeEvent, logSettings.Name, metaPersistentType.Name);
		}

		/// <summary>
		/// Uses the member's PropertyName as the converted name.
		/// </summary>
		public static string CreatePersistentTypeMemberEvent(EventType eventType, LogSettings logSettings, string message, MetaMember metaMember)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}

			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaMember == null)
			{
				throw new ArgumentNullException("metaMember", "Value cannot be null.");
			}

			return string.Format(MetaMemberEvent, logSettings.Name, metaMember.PropertyName);
		}

		public static string CreateColumnEvent(EventType eventType, LogSettings logSettings, string message, MetaColumn metaColumn)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}

			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaColumn == null)
			{
				throw new ArgumentNullException("metaColumn", "Value cannot be null.");
			}

			// Source nullability is "null" unless LogSettings.IsNullable is explicitly false.
			string logColumnNullable = "null";

			if (logSettings.IsNullable != null)
			{
				if (!logSettings.IsNullable.Value)
				{
					logColumnNullable = "not null";
				}
			}

			// Adds the length in parentheses when it is known, e.g. varchar with Length 50 gives
			// "varchar(50)".
			string logSqlType = logSettings.SqlType;

			if (logSettings.Length != null)
			{
				logSqlType = logSqlType + "(" + logSettings.Length.Value + ")";
			}

			// Target nullability defaults the other way: a MetaColumn whose IsNullable is unknown
			// is logged as "not null".
			string nullAble = "null";

			if (metaColumn.IsNullable != null)
			{
				if (metaColumn.IsNullable.Value)
				{
					nullAble = "null";
				}
				else
				{
					nullAble = "not null";
				}
			}
			else
			{
				nullAble = "not null";
			}

			// Set only for a primary-key target, and it fills {4} in both formats.
			string pk = metaColumn.IsPrimaryKey ? "PK" : string.Empty;

			// The PK format is chosen by the source's IsPrimaryKey and prints PK for the source.
			// In the other format {4} and {5} sit side by side, so a non-key target reads e.g.
			// 'Name (nvarchar(50), null)'.
			string logMessageFormatPK = "Column '{0} (PK, {1}, {2})' converted as '{3} ({4}, {5}, {6})'";
			string logMessageFormat = "Column '{0} ({1}, {2})' converted as '{3} ({4}{5}, {6})'";

			string columnType = metaColumn.SqlType;

			if (metaColumn.Length != null)
			{
				columnType = columnType + "(" + metaColumn.Length + ")";
			}

			// Example: source Id, int, IsNullable false, IsPrimaryKey true, and a target key
			// column Id of type int, not nullable, give "Column 'Id (PK, int, not null)' converted
			// as 'Id (PK, int, not null)'".
			if (logSettings.IsPrimaryKey != null)
			{
				if (logSettings.IsPrimaryKey.Value)
				{
					return string.Format(logMessageFormatPK, logSettings.Name, logSqlType, logColumnNullable, metaColumn.Name, pk, columnType, nullAble);
				}
			}

			return string.Format(logMessageFormat, logSettings.Name, logSqlType, logColumnNullable, metaColumn.Name, pk, columnType, nullAble);
		}

		public static string CreateStoredProcedureParamEvent(EventType eventType, LogSettings logSettings, string message, MetaStoredProcedureParameter metaStoredProcedureParameter)
		{
			if (eventType == EventType.Warning || eventType == EventType.Error)
			{
				return message;
			}

			if (logSettings == null)
			{
				throw new ArgumentNullException("logSettings", "Value cannot be null.");
			}

			if (metaStoredProcedureParameter == null)
			{
				throw new ArgumentNullException("metaStoredProcedureParameter", "Value cannot be null.");
			}

			// Source mode defaults to "in" and becomes "out" or "in/out" only for those explicit
			// values.
			string logParameterMode = "in";

			if (logSettings.ParameterMode != null)
			{
				if (logSettings.ParameterMode.Value == ParameterMode.Out)
				{
					logParameterMode = "out";
				}
				else if (logSettings.ParameterMode.Value == ParameterMode.InOut)
				{
					logParameterMode = "in/out";
				}
			}

			// The target maps In to "in" and InOut to "in/out"; any other mode becomes "out".
			string parameterMode = metaStoredProcedureParameter.Mode == ParameterMode.In ? "in" : "out";

			if (metaStoredProcedureParameter.Mode == ParameterMode.InOut)
			{
				parameterMode = "in/out";
			}

			string columnType = metaStoredProcedureParameter.SqlType;

			if (metaStoredProcedureParameter.Length != null)
			{
				columnType = columnType + "(" + metaStoredProcedureParameter.Length + ")";
			}

			// The source type is logged without a length, while the target type includes its
			// length when it is set.
			return string.Format("Stored procedure parameter '{0} ({1}, {2})' converted as '{3} ({4}, {5})'", logSettings.Name, logSettings.SqlType, logParameterMode, metaStoredProcedureParameter.Name, columnType, parameterMode);
		}
	}
}
