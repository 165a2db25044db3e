/*
 * Connects a conversion engine to a logger. The constructor stores both and then subscribes to the
 * engine's eight conversion events. Each private handler passes its event to a protected virtual
 * On method. That method asks ConversionItemLogFormatter for a source label and a message and
 * writes them to the logger as a ConversionFile entry. Convert only delegates to the engine, so
 * logging depends on the events the engine raises. Derived classes can override any On method to
 * change how one kind of event is logged.
 */
using System;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Converters.Common
{
	public abstract class ConversionEngineManagerBase
	{
		private ILoggerService loggerService;
		private ConversionEngineBase conversionEngineBase;

		/// <summary>
		/// Both arguments must be non-null, because the property setters throw
		/// ArgumentNullException. The engine must be assigned before InitializeConversionEngine
		/// runs, since that method subscribes on it.
		/// </summary>
		public ConversionEngineManagerBase(ILoggerService loggerService, ConversionEngineBase conversionEngine)
		{
			this.LoggerService = loggerService;
			this.ConversionEngine = conversionEngine;

			// Subscriptions are made only here. An engine assigned later through the
			// ConversionEngine setter does not get these handlers from this class.
			this.InitializeConversionEngine();
		}

		public ILoggerService LoggerService
		{
			get { return loggerService; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("loggerService");
				}

				// Assigning the same instance again changes nothing.
				if (object.ReferenceEquals(this.LoggerService, value))
				{
					return;
				}

				loggerService = value;
			}
		}

		public ConversionEngineBase ConversionEngine
		{
			get { return conversionEngineBase; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("conversionEngine");
				}

				if (object.ReferenceEquals(this.ConversionEngine, value))
				{
					return;
				}

				conversionEngineBase = value;
			}
		}

		/// <summary>
		/// This class never assigns this property; Convert returns the engine's result without
		/// storing it. Derived classes set it through the protected setter.
		/// </summary>
		public ConversionResultBase ConversionResult
		{
			get;
			protected set;
		}

		public virtual ConversionResultBase Convert(ConversionSettingsBase conversionSettings)
		{
			return this.ConversionEngine.ConvertToOA(conversionSettings);
		}
		private void InitializeConversionEngine()
		{
			// Each handler is removed before it is added, so a repeated call on the same engine
			// leaves one subscription per event rather than duplicates.
			this.ConversionEngine.TableConverted -= new EventHandler<TableConversionEventArgs>(ConversionEngine_TableConverted);
			this.ConversionEngine.TableConverted += new EventHandler<TableConversionEventArgs>(ConversionEngine_TableConverted);

			this.ConversionEngine.ViewConverted -= new EventHandler<TableConversionEventArgs>(ConversionEngine_ViewConverted);
			this.ConversionEngine.ViewConverted += new EventHandler<TableConversionEventArgs>(ConversionEngine_ViewConverted);

			this.ConversionEngine.ColumnConverted -= new EventHandler<ColumnConversionEventArgs>(ConversionEngine_ColumnConverted);
			this.ConversionEngine.ColumnConverted += new EventHandler<ColumnConversionEventArgs>(ConversionEngine_ColumnConverted);

			this.ConversionEngine.StoredProcedureConverted -= new EventHandler<StoredProcedureEventArgs>(ConversionEngine_StoredProcedureConverted);
			this.ConversionEngine.StoredProcedureConverted += new EventHandler<StoredProcedureEventArgs>(ConversionEngine_StoredProcedureConverted);

			this.ConversionEngine.StoredProcedureParameterConverted -= new EventHandler<StoredProcedureParamEventArgs>(ConversionEngine_StoredProcedureParameterConverted);
			this.ConversionEngine.StoredProcedureParameterConverted += new EventHandler<StoredProcedureParamEventArgs>(ConversionEngine_StoredProcedureParameterConverted);

			this.ConversionEngine.PersistentTypeConverted -= new EventHandler<PersistentTypeEventArgs>(ConversionEngine_PersistentTypeConverted);
			this.ConversionEngine.PersistentTypeConverted += new EventHandler<PersistentTypeEventArgs>(ConversionEngine_PersistentTypeConverted);

			this.ConversionEngine.CrudStoredProcedureConverted -= new EventHandler<TableConversionEventArgs>(ConversionEngine_CrudStoredProcedureConverted);
			this.ConversionEngine.CrudStoredProcedureConverted += new EventHandler<TableConversionEventArgs>(ConversionEngine_CrudStoredProcedureConverted);

			this.ConversionEngine.PersistentTypeMemberConverted -= new EventHandler<PersistentTypeMemberEventArgs>(ConversionEngine_PersistentTypeMemberConverted);
			this.ConversionEngine.PersistentTypeMemberConverted += new EventHandler<PersistentTypeMemberEventArgs>(ConversionEngine_PersistentTypeMemberConverted);
		}

		/// <summary>
		/// The private handlers drop the sender and pass the event data on to the matching
		/// protected virtual method.
		/// </summary>
		private void ConversionEngine_PersistentTypeMemberConverted(object sender, PersistentTypeMemberEventArgs e)
		{
			this.OnPersistentTypeMemberConverted(e);
		}

		private void ConversionEngine_CrudStoredProcedureConverted(object sender, TableConversionEventArgs e)
		{
			this.OnCrudStoredProcedureConverted(e);
		}

		private void ConversionEngine_PersistentTypeConverted(object sender, PersistentTypeEventArgs e)
		{
			this.OnPersistentTypeConverted(e);
		}

		private void ConversionEngine_StoredProcedureParameterConverted(object sender, StoredProcedureParamEventArgs e)
		{
			this.OnStoredProcedureParamConverted(e);
		}

		private void ConversionEngine_StoredProcedureConverted(object sender, StoredProcedureEventArgs e)
		{
			this.OnStoredProcedureConverted(e);
		}

		private void ConversionEngine_ColumnConverted(object sender, ColumnConversionEventArgs e)
		{
			this.OnColumnConverted(e);
		}

		private void ConversionEngine_ViewConverted(object sender, TableConversionEventArgs e)
		{
			this.OnViewConverted(e);
		}

		private void ConversionEngine_TableConverted(object sender, TableConversionEventArgs e)
		{
			this.OnTableConverted(e);
		}

		/// <summary>
		/// Logs only when the formatter returns a non-empty source label. Example: LogSettings.Name
		/// "Orders" and MetaTable.Name "Order" log the label "Table: Orders" with the message
		/// "Table 'Orders' converted as 'Order'". For Warning or Error events the message is
		/// e.Message as it was given.
		/// </summary>
		protected virtual void OnTableConverted(TableConversionEventArgs e)
		{
			string sourceItem = ConversionItemLogFormatter.CreateTableSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				string eventMessage = ConversionItemLogFormatter.CreateTableEvent(e.EventType, e.LogSettings, e.Message, e.MetaTable);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}
	
		protected virtual void OnViewConverted(TableConversionEventArgs e)
		{
			string sourceItem = ConversionItemLogFormatter.CreateViewSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				// The table is cast to MetaView. If it is not a view, the cast gives null, and
				// CreateViewEvent then throws ArgumentNullException for any event type other than
				// Warning or Error.
				string eventMessage = ConversionItemLogFormatter.CreateViewEvent(e.EventType, e.LogSettings, e.Message, e.MetaTable as MetaView);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}

		protected virtual void OnColumnConverted(ColumnConversionEventArgs e)
		{
			// The label uses the declaring table or view, so column entries are grouped under
			// their owner.
			string sourceItem = ConversionItemLogFormatter.CreateColumnSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				string eventMessage = ConversionItemLogFormatter.CreateColumnEvent(e.EventType, e.LogSettings, e.Message, e.MetaColumn);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}

		protected virtual void OnStoredProcedureConverted(StoredProcedureEventArgs e)
		{
			string sourceItem = ConversionItemLogFormatter.CreateStoredProcedureSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				string eventMessage = ConversionItemLogFormatter.CreateStoredProcedureEvent(e.EventType, e.LogSettings, e.Message, e.MetaStoredProcedure);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}

		protected virtual void OnStoredProcedureParamConverted(StoredProcedureParamEventArgs e)
		{
			// The label uses DeclaringTypeName, so parameter entries are grouped under their
			// procedure.
			string sourceItem = ConversionItemLogFormatter.CreateStoredProcedureParamSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				string eventMessage = ConversionItemLogFormatter.CreateStoredProcedureParamEvent(e.EventType, e.LogSettings, e.Message, e.MetaStoredProcedureParameter);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}

		protected virtual void OnPersistentTypeConverted(PersistentTypeEventArgs e)
		{
			string sourceItem = ConversionItemLogFormatter.CreatePersistentTypeSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				string eventMessage = ConversionItemLogFormatter.CreatePersistentTypeEvent(e.EventType, e.LogSettings, e.Message, e.MetaPersistentType);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}
		
		/// <summary>
		/// Each CRUD procedure message is logged as a Warning, whatever e.EventType is. The
		/// manual-action messages are logged even when no source label is produced. Both formatter
		/// calls throw ArgumentNullException when e.MetaTable is null, so this event needs a table.
		/// </summary>
		protected virtual void OnCrudStoredProcedureConverted(TableConversionEventArgs e)
		{
			string sourceItem = ConversionItemLogFormatter.CreateCrudStoredProcedureSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				foreach (var eventMessage in ConversionItemLogFormatter.CreateCrudStoredProcedureEvents(e.MetaTable))
				{
					this.LoggerService.LogEvent(EventType.Warning, SourceType.ConversionFile, sourceItem, eventMessage);
				}
			}

			foreach (var actionMessage in ConversionItemLogFormatter.CreateManualActionForCrudProcedure(e.MetaTable))
			{
				this.LoggerService.LogManualAction(actionMessage);
			}
		}

		protected virtual void OnPersistentTypeMemberConverted(PersistentTypeMemberEventArgs e)
		{
			// Member entries are grouped under their declaring persistent type, and
			// MetaPrimitiveMember supplies the converted property name.
			string sourceItem = ConversionItemLogFormatter.CreatePersistentTypeMemberSourceItem(e.LogSettings);

			if (!string.IsNullOrEmpty(sourceItem))
			{
				string eventMessage = ConversionItemLogFormatter.CreatePersistentTypeMemberEvent(e.EventType, e.LogSettings, e.Message, e.MetaPrimitiveMember);
				this.LoggerService.LogEvent(e.EventType, SourceType.ConversionFile, sourceItem, eventMessage);
			}
		}
	}
}
