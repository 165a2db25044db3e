/*
 * Turns a stream of raw trace events from an inner log-event adapter into SQL entries, API-level
 * (LINQ) entries, per-statement groups and rule alerts, each pushed to its own concurrent queue.
 * Run pulls events from the loader's queue, and ProcessEvent dispatches them by type to handlers.
 * The handlers create entries and keep them open in dictionaries keyed by context, statement and
 * connection, so later reader-next, reader-close or connection events can update and close them.
 * SQL statements issued while a context has an open API entry are attached to that entry. The
 * registered rules check API entries when they are registered and SQL entries when they are
 * finalized, and every alert they return is queued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Threading;
using Telerik.OpenAccess.Diagnostics;
using Telerik.OpenAccess.ProfilerDataAdapter.Adapter;
using TeldaTor.logging;
using TeldaTor.Relational.logging;
using TeldaTor.storagemanager.logging;
using Telerik.OpenAccess.ProfilerDataAdapter.LogEvents;

namespace Telerik.OpenAccess.ProfilerDataAdapter
{
	/// <summary>
	/// SqlEventQueue is the base class's Queue. Init creates the other three output queues, and
	/// ResetQueues replaces all of them, so after Stop readers must fetch the queues from the
	/// properties again rather than keep the old objects.
	/// </summary>
	internal class EventLogAnalyzer : DataAdapter<SqlEventEntry>
	{
		/// <summary>
		/// Open SQL entries keyed by (StatementId, ContextId). An entry leaves this map when its
		/// reader closes, when its connection is released or closed, when a new command reuses the
		/// key, or in Finalyze.
		/// </summary>
		private readonly Dictionary<Tuple<int, int>, SqlEventEntry> sqlEventMap = new Dictionary<Tuple<int, int>, SqlEventEntry>();
		/// <summary>
		/// Maps a connection ID to the keys of SQL entries run on it. A connection is tracked only
		/// after a ConnectionPoolRelease event has created its list.
		/// </summary>
		private readonly Dictionary<int, List<Tuple<int, int>>> connectionMap = new Dictionary<int, List<Tuple<int, int>>>();
		/// <summary>
		/// Holds at most one open API entry per context ID. SQL commands in that context attach to
		/// this entry.
		/// </summary>
		private readonly Dictionary<int, LinqEventEntry> linqEventMap = new Dictionary<int, LinqEventEntry>();
		/// <summary>
		/// Context names taken from CorrelateContext events and copied onto entries by
		/// SetContextInformation.
		/// </summary>
		private readonly Dictionary<int, string> contextNameMap = new Dictionary<int, string>();
		private readonly List<IEventAnalysisRule> rules = new List<IEventAnalysisRule>();
		/// <summary>
		/// Groups SQL entries by exact statement text. ResetCache and ResetQueues leave this map
		/// intact, so a statement text seen earlier is not enqueued again as a new group.
		/// </summary>
		private readonly Dictionary<string, AnalyzedSqlEventEntry> analyzedSqlEventMap = new Dictionary<string, AnalyzedSqlEventEntry>();
		private readonly DirectoryInfo directory;

		private readonly OnlineSourceConfiguration sourceInfo;

		private DataAdapter<ITraceEvent> logEventsLoader;
		/// <summary>
		/// The most recent DatabaseOpenBegin entry, kept so that a later DatabaseOpenEnd can append
		/// its text to it.
		/// </summary>
		private LinqEventEntry lastDatabaseOpen;

		public ConcurrentQueue<SqlEventEntry> SqlEventQueue
		{
			get { return Queue; }
		}

		public ConcurrentQueue<LinqEventEntry> LinqEventQueue { get; private set; }
		public ConcurrentQueue<IEventAlert> AlertEventQueue { get; private set; }
		public ConcurrentQueue<AnalyzedSqlEventEntry> AnalyzedSqlEventQueue { get; private set; }
		public Dispatcher Dispatcher { get; set; }

		/// <summary>
		/// Delegates to the loader, so it only works after Start has created one.
		/// </summary>
		protected internal override TimeSpan GetServerOffset()
		{
			return logEventsLoader.GetServerOffset();
		}

		#region Constructors

		/// <summary>
		/// Reads from a directory. sourceInfo stays null, and Start passes both values to
		/// CreateLogEventAdapter.
		/// </summary>
		public EventLogAnalyzer(DirectoryInfo directory, ILogDataConfiguration configuration, ProfilerInformation information)
			: base(configuration, information)
		{
			this.directory = directory;

			Init();
		}

		/// <summary>
		/// Reads from an online source. directory stays null here.
		/// </summary>
		public EventLogAnalyzer(OnlineSourceConfiguration sourceInfo, ILogDataConfiguration configuration, ProfilerInformation information)
			: base(configuration, information)
		{
			this.sourceInfo = sourceInfo;

			Init();
		}

		/// <summary>
		/// Runs from both constructors, so the queues and rules exist before Start is called.
		/// </summary>
		protected virtual void Init()
		{
			LinqEventQueue = new ConcurrentQueue<LinqEventEntry>();
			AnalyzedSqlEventQueue = new ConcurrentQueue<AnalyzedSqlEventEntry>();
			AlertEventQueue = new ConcurrentQueue<IEventAlert>();

			RegisterRules();
		}

		#endregion

		#region Rules

		/// <summary>
		/// Returns the live list, not a copy. Rules added or removed by callers take effect for the
		/// next event analyzed.
		/// </summary>
		public IList<IEventAnalysisRule> Rules
		{
			get { return rules; }
		}

		/// <summary>
		/// Clears first so that repeated calls do not register a rule twice. The order of Add calls
		/// is the order in which each event's alerts are enqueued.
		/// </summary>
		internal void RegisterRules()
		{
			var longRunningQueryRule = new LongRunningQueryRule();
			var tooManyRecordsFetchedRule = new TooManyRecordsFetchedRule();
			var nPlusOneProblemRule = new NPlusOneProblemRule();
			var multipleCUDStatements = new MultipleCUDStatements();
			var runtimeExceptionRule = new RuntimeExceptionRule();
			var clientSideQueryRule = new ClientSideQueryRule();

			rules.Clear();

			rules.Add(longRunningQueryRule);
			rules.Add(tooManyRecordsFetchedRule);
			rules.Add(nPlusOneProblemRule);
			rules.Add(multipleCUDStatements);
			rules.Add(runtimeExceptionRule);
			rules.Add(clientSideQueryRule);
		}

		#endregion

		#region Overrides of DataAdapter<SqlEventEntry>

		public override void SaveTempFilesTo(string filename)
		{
			// The loader exists only after Start, so before that there is nothing to save.
			if (logEventsLoader != null)
			{
				logEventsLoader.SaveTempFilesTo(filename);
			}
		}

		/// <summary>
		/// A new loader is created on every Start. StartTime is copied to it before it starts so
		/// that it uses the same cut-off.
		/// </summary>
		public override void Start()
		{
			logEventsLoader = DataAdapter<ITraceEvent>.CreateLogEventAdapter(directory, sourceInfo, configuration, information);
            logEventsLoader.StartTime = StartTime;
			logEventsLoader.Start();
			// Run's loop tests Done, so the flag is cleared before base.Start.
			Done = false;

			base.Start();
		}

		/// <summary>
		/// Stops the source first, then this adapter, then replaces the queues. Entries still open
		/// in the maps are not finalized here.
		/// </summary>
		public override void Stop()
		{
			logEventsLoader.Stop();
			base.Stop();

			ResetQueues();
		}

		/// <summary>
		/// A polling loop that ends only when the loader is done and its queue is empty. Any
		/// exception is recorded in information and ends the loop. The finally block clears
		/// EventAnalyzerRunning whichever way the loop ends.
		/// </summary>
		protected override void Run()
		{
			information.EventAnalyzerRunning = true;

			try
			{
				int lastEventId = 0;

				while (!Done)
				{
					ITraceEvent traceEvent;

					if (!logEventsLoader.Queue.TryDequeue(out traceEvent))
					{
						if (logEventsLoader.Done) // No event and the event log adapter is done
						{
							Done = true;
							break;
						}

						Thread.Sleep(configuration.EventsPollInterval); // No event but the event log adapter is still running.
					}
					else
					{
						// Events before StartTime are dropped without updating lastEventId, so
						// they never count as a gap.
						if (StartTime.HasValue && GetTimestampWithServerOffset(traceEvent.Timestamp) < StartTime)
						{
							continue;
						}

						// Event IDs are expected to rise by one. For example, lastEventId 10
						// followed by 14 reports "4 missing events between 10 and 14". Open
						// entries are then finalized and every cache is cleared, so no entry is
						// joined with events from the other side of the gap.
						if (lastEventId != 0 && traceEvent.EventId > lastEventId + 1)
						{
							information.MissingEvents++;

							string message = String.Concat((traceEvent.EventId - lastEventId), " missing events between ", lastEventId, " and ", traceEvent.EventId, ".");
							information.Exceptions.Enqueue(new ExceptionInformation(new ProfilerMissingDataException(message)));

							Finalyze();
							ResetCache();
						}

						lastEventId = traceEvent.EventId;

						ProcessEvent(traceEvent);

						information.AnalyzedEvents++;
					}
				}

				// Runs only on a normal end. It flushes entries still open so that their SQL rules
				// still run.
				Finalyze();
			}
			catch (Exception ex)
			{
				information.Exceptions.Enqueue(new ExceptionInformation(ex));
			}
			finally
			{
				information.EventAnalyzerRunning = false;
			}
		}

		/// <summary>
		/// Iterates copies because FinalizeLinqEvent and FinalizeSqlEvent remove entries from the
		/// maps, and a Dictionary cannot be changed while it is being enumerated. API entries are
		/// only removed, while SQL entries are also analyzed.
		/// </summary>
		private void Finalyze()
		{
			var linqEvents = new List<LinqEventEntry>(linqEventMap.Values);
			foreach (var linqEvent in linqEvents)
				FinalizeLinqEvent(linqEvent);

			var sqlEvents = sqlEventMap.ToList();
			foreach (var sqlEvent in sqlEvents)
				FinalizeSqlEvent(sqlEvent.Key, sqlEvent.Value);
		}

		/// <summary>
		/// Types not listed are ignored, but every event, whatever its type, is still counted by
		/// the summary below.
		/// </summary>
		protected virtual void ProcessEvent(ITraceEvent traceEvent)
		{
			switch (traceEvent.EventType)
			{
				case TraceEventType.AdoCommandExecuteScalar:
				case TraceEventType.AdoCommandExecuteNonQuery:
				case TraceEventType.AdoCommandExecuteReader:
					HandleAdoCommandQueryEvent(traceEvent);
					break;
				case TraceEventType.AdoCommandExecuteBatch:
					HandleAdoCommandQueryEvent(traceEvent);
					break;
				case TraceEventType.AdoReaderClose:
					HandleAdoReaderCloseEvent(traceEvent);
					break;
				case TraceEventType.AdoReaderNext:
					HandlerAdoReaderNext(traceEvent);
					break;
				case TraceEventType.ContextLinqQuery:
					HandleContextLinqQueryEvent(traceEvent);
					break;
				case TraceEventType.ContextQueryExecute:
					HandleContextQueryExecuteEvent(traceEvent);
					break;
				case TraceEventType.ContextFetchInstance:
					HandleContextFetchInstanceEvent(traceEvent);
					break;
				case TraceEventType.Commit:
					HandleCommit(traceEvent);
					break;
				case TraceEventType.DatabaseOpenBegin:
				case TraceEventType.DatabaseOpenEnd:
				case TraceEventType.DatabaseClose:
					HandleDatabase(traceEvent);
					break;
				// HandleConnectionPoolRelease finalizes this connection's open SQL entries and
				// removes its list. That removal is why the following Add finds no existing key,
				// and the new empty list starts tracking the connection.
				case TraceEventType.ConnectionPoolRelease:
					HandleConnectionPoolRelease(traceEvent.ConnectionId);
					connectionMap.Add(traceEvent.ConnectionId, new List<Tuple<int, int>>());
					break;
				case TraceEventType.ConnectionClose:
					// A close finalizes the connection's entries and stops tracking it, because no
					// new list is added.
					HandleConnectionPoolRelease(traceEvent.ConnectionId);
					break;
				case TraceEventType.CorrelateContext:
					HandleCorrelateContextEvent(traceEvent);
					break;
			}

			if (information != null && information.Summary != null)
			{
				information.Summary.NewEventAdded(GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime()));
			}
		}

		/// <summary>
		/// Open and close each produce an API entry that is registered and then finalized at once.
		/// Registering finalizes whatever entry the context had open, and finalizing removes the
		/// new one, so afterwards SQL in that context attaches to no API entry.
		/// </summary>
		private void HandleDatabase(ITraceEvent traceEvent)
		{
			if (traceEvent.EventType == TraceEventType.DatabaseOpenBegin)
			{
				lastDatabaseOpen = new LinqEventEntry();
				// The entry is enqueued before its fields are filled. Readers of the queue see the
				// same object, so its values appear as they are set.
				LinqEventQueue.Enqueue(lastDatabaseOpen);
				lastDatabaseOpen.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());
				lastDatabaseOpen.Duration = GetTimespanInMilliseconds(traceEvent.Duration);

				SetContextInformation(lastDatabaseOpen, traceEvent);
				lastDatabaseOpen.APIEventType = APIEventType.DatabaseOpen;
				lastDatabaseOpen.QueryStatement = "Open Database: " + traceEvent.Information;
				lastDatabaseOpen.FormattedQueryStatement = lastDatabaseOpen.QueryStatement;
				lastDatabaseOpen.ErrorMessage = traceEvent.ErrorMessage;

				RegisterLinqEvent(lastDatabaseOpen);
				FinalizeLinqEvent(lastDatabaseOpen);

				if (information != null && information.Summary != null)
				{
					information.Summary.AddNewSummaryEntry(GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime()), traceEvent.Information);
				}
			}
			else if (traceEvent.EventType == TraceEventType.DatabaseOpenEnd)
			{
				// An end event without an earlier begin is ignored.
				if (lastDatabaseOpen == null)
				{
					return;
				}

				// Changes the entry that was already queued and finalized, adding the end text on
				// a new line of the formatted statement only.
				lastDatabaseOpen.FormattedQueryStatement += "\r\n" + traceEvent.Information;
			}
			else if (traceEvent.EventType == TraceEventType.DatabaseClose)
			{
				LinqEventEntry linqEvent = new LinqEventEntry();
				LinqEventQueue.Enqueue(linqEvent);

				linqEvent.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());

				SetContextInformation(linqEvent, traceEvent);
				linqEvent.APIEventType = APIEventType.DatabaseClose;
				linqEvent.QueryStatement = "Close Database: " + traceEvent.Information;
				linqEvent.FormattedQueryStatement = linqEvent.QueryStatement;
				linqEvent.ErrorMessage = traceEvent.ErrorMessage;

				RegisterLinqEvent(linqEvent);
				FinalizeLinqEvent(linqEvent);
			}
		}

		/// <summary>
		/// Unlike the database events, the commit entry stays registered, so SQL that follows in
		/// the same context is attached to it.
		/// </summary>
		private void HandleCommit(ITraceEvent traceEvent)
		{
			LinqEventEntry linqEvent = new LinqEventEntry();
			LinqEventQueue.Enqueue(linqEvent);

			linqEvent.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());
			linqEvent.Duration = GetTimespanInMilliseconds(traceEvent.Duration);
			linqEvent.ErrorMessage = traceEvent.ErrorMessage;

			SetContextInformation(linqEvent, traceEvent);

			var commitEvent = (SmStoreEvent)traceEvent;

			// StoreOption 1, 2 and 3 map to Flush, Prepare and Commit. Any other value leaves
			// APIEventType at its default.
			if (commitEvent.StoreOption == 1)
			{
				linqEvent.APIEventType = APIEventType.Flush;
			}
			else if (commitEvent.StoreOption == 2)
			{
				linqEvent.APIEventType = APIEventType.Prepare;
			}
			else if (commitEvent.StoreOption == 3)
			{
				linqEvent.APIEventType = APIEventType.Commit;
			}

			// Counts objects to delete plus objects to store, for example 2 deletes and 5 stores
			// give 7.
			linqEvent.RowsFetched = commitEvent.ToDeleteSize + commitEvent.ToStoreSize;
			linqEvent.QueryStatement = commitEvent.Information;

			RegisterLinqEvent(linqEvent);
		}

		/// <summary>
		/// Drops every open entry without analyzing it. Run calls Finalyze first so that nothing is
		/// lost. Context names are cleared too, so later entries have no name until a new
		/// CorrelateContext event arrives.
		/// </summary>
		private void ResetCache()
		{
			sqlEventMap.Clear();
			linqEventMap.Clear();
			connectionMap.Clear();
			contextNameMap.Clear();
		}

		private void ResetQueues()
		{
			Queue = new ConcurrentQueue<SqlEventEntry>();
			LinqEventQueue = new ConcurrentQueue<LinqEventEntry>();
			AnalyzedSqlEventQueue = new ConcurrentQueue<AnalyzedSqlEventEntry>();

			ClearAlertEventQueue();
		}

		/// <summary>
		/// Replaces the queue rather than draining it. Code holding the old queue keeps the alerts
		/// already in it.
		/// </summary>
		internal void ClearAlertEventQueue()
		{
			AlertEventQueue = new ConcurrentQueue<IEventAlert>();
		}

		private void SetContextInformation(QueryEventEntry queryEvent, ITraceEvent traceEvent)
		{
			if (queryEvent == null || traceEvent == null)
			{
				return;
			}

			int contextId = traceEvent.ContextId;
			queryEvent.ContextId = contextId;

			string contextName = string.Empty;
			// When the context is unknown, TryGetValue sets contextName to null, so ContextName
			// becomes null rather than empty.
			contextNameMap.TryGetValue(contextId, out contextName);
			queryEvent.ContextName = contextName;
		}

		private void HandleContextFetchInstanceEvent(ITraceEvent traceEvent)
		{
			LinqEventEntry linqEvent = new LinqEventEntry();
			LinqEventQueue.Enqueue(linqEvent);

			linqEvent.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());
			linqEvent.Duration = GetTimespanInMilliseconds(traceEvent.Duration);
			SetContextInformation(linqEvent, traceEvent);
			linqEvent.ErrorMessage = traceEvent.ErrorMessage;

			// Builds the statement as ClassName, then "(Key=…)" when a primary key is given, then
			// "." and a member name. The property name is preferred and the field name used when
			// it is empty, for example Order(Key=5).Customer.
			var fetchEvent = (SmFetchEvent)traceEvent;
			linqEvent.RowsFetched = fetchEvent.ReturnedSize;
			linqEvent.QueryStatement = fetchEvent.ClassName;

			if (!string.IsNullOrEmpty(fetchEvent.PrimaryKey))
			{
				linqEvent.QueryStatement += "(Key=" + fetchEvent.PrimaryKey + ")";
			}

			string field = string.IsNullOrEmpty(fetchEvent.PropertyName) ? fetchEvent.FieldName : fetchEvent.PropertyName;
			// With no member name the fetch loads a whole object, and the fetch group decides
			// between Retrieve and GetByKey. With a member name it is a navigation.
			if (string.IsNullOrEmpty(field))
			{
				if (fetchEvent.FetchGroup == "[-jdoGenieRetrieveFG]")
				{
					linqEvent.APIEventType = APIEventType.Retrieve;
				}
				else
				{
					linqEvent.APIEventType = APIEventType.GetByKey;
				}
			}
			else
			{
				linqEvent.QueryStatement += "." + field;
				linqEvent.APIEventType = APIEventType.Navigation;
			}

			RegisterLinqEvent(linqEvent);
		}

		private void HandleContextLinqQueryEvent(ITraceEvent traceEvent)
		{
			LinqEventEntry linqEvent = new LinqEventEntry();
			LinqEventQueue.Enqueue(linqEvent);

			linqEvent.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());
			linqEvent.Duration = GetTimespanInMilliseconds(traceEvent.Duration);
			SetContextInformation(linqEvent, traceEvent);
			linqEvent.ErrorMessage = traceEvent.ErrorMessage;

			// Only the language "LINQ" sets a type here; other languages leave APIEventType at its
			// default. The entry is marked client-side, and the compiled query is kept as the
			// server-side text.
			var queryEvent = (SmQueryEvent)traceEvent;

			if (queryEvent.Language == "LINQ")
			{
				linqEvent.APIEventType = APIEventType.LINQQuery;
			}

			linqEvent.ServerSideQuery = queryEvent.CompiledQuery;
			linqEvent.QueryStatement = traceEvent.Query;
			linqEvent.IsClientSide = true;

			RegisterLinqEvent(linqEvent);
		}

		private void HandleContextQueryExecuteEvent(ITraceEvent traceEvent)
		{
			LinqEventEntry linqEvent = new LinqEventEntry();
			LinqEventQueue.Enqueue(linqEvent);

			linqEvent.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());
			linqEvent.Duration = GetTimespanInMilliseconds(traceEvent.Duration);
			SetContextInformation(linqEvent, traceEvent);
			linqEvent.ErrorMessage = traceEvent.ErrorMessage;

			// Maps the query language to an API type. JDOQL counts as Internal, and any other
			// language leaves the default.
			var queryEvent = (SmQueryEvent)traceEvent;

			if (queryEvent.Language == "LINQ")
			{
				linqEvent.APIEventType = APIEventType.LINQQuery;
			}
			else if (queryEvent.Language == "OQL")
			{
				linqEvent.APIEventType = APIEventType.OQLQuery;
			}
			else if (queryEvent.Language == "SQL")
			{
				linqEvent.APIEventType = APIEventType.SQLQuery;
			}
			else if (queryEvent.Language == "JDOQL")
			{
				linqEvent.APIEventType = APIEventType.Internal;
			}

			linqEvent.QueryStatement = traceEvent.Query;

			RegisterLinqEvent(linqEvent);
		}

		/// <summary>
		/// Beautify runs first so that rules see the rewritten text. Rules run once, at
		/// registration, before any SQL entry is attached. The context's previous entry is removed
		/// first, so each context has at most one open entry.
		/// </summary>
		private void RegisterLinqEvent(LinqEventEntry linqEvent)
		{
			Beautify(linqEvent);

			int contextId = linqEvent.ContextId;
			LinqEventEntry oldEvent = null;
			if (linqEventMap.TryGetValue(contextId, out oldEvent))
			{
				FinalizeLinqEvent(oldEvent);
			}

			AnalyzeLinqEvent(linqEvent);

			linqEventMap[linqEvent.ContextId] = linqEvent;
		}

		/// <summary>
		/// Only removes the entry from the open map. Its analysis has already happened in
		/// RegisterLinqEvent.
		/// </summary>
		private void FinalizeLinqEvent(LinqEventEntry linqEvent)
		{
			linqEventMap.Remove(linqEvent.ContextId);
		}

		/// <summary>
		/// Only LINQ queries with text are rewritten. FormattedQueryStatement gets the line-broken
		/// form, and QueryStatement and ServerSideQuery get the single-line form.
		/// </summary>
		private void Beautify(LinqEventEntry linqEvent)
		{
			if (linqEvent.APIEventType == APIEventType.LINQQuery
				&& !string.IsNullOrEmpty(linqEvent.QueryStatement))
			{
				var beautifiedQuery = GetButifiedQuery(linqEvent.QueryStatement);
				linqEvent.FormattedQueryStatement = AddLineBreaks(beautifiedQuery);
				linqEvent.QueryStatement = beautifiedQuery;

				if (!string.IsNullOrEmpty(linqEvent.ServerSideQuery))
				{
					var beautifiedServerSideQuery = GetButifiedQuery(linqEvent.ServerSideQuery);
					linqEvent.ServerSideQuery = beautifiedServerSideQuery;
				}
			}
		}

		/// <summary>
		/// Rewrites the expression-tree text into C#-like syntax. In these replacements "$$"
		/// produces a literal "$", so "$VB$Local_total" becomes "$total". The order matters: the
		/// trailing {} block and the value(...) prefixes are stripped before the
		/// transparent-identifier and anonymous-type patterns run, and those run before
		/// Convert(...) is unwrapped.
		/// </summary>
		private string GetButifiedQuery(string query)
		{
			const RegexOptions options = RegexOptions.Compiled;

			var result = query;

			result = Regex.Replace(result, "Extent<", "context.GetAll<", options);
			result = Regex.Replace(result, ".Cast\\(\\)", "", options);
			result = Regex.Replace(result, ".OfType\\(\\)", "", options);
			result = Regex.Replace(result, "\\$VB\\$It", "x", options);
			result = Regex.Replace(result, "\\$VB\\$Local_", "$$", options);
			result = Regex.Replace(result, " {[^{^}]*}\\s*$", "", options); // Remove the trailing {} block.
			result = Regex.Replace(result, "value\\([^(^)]*\\)\\.", "$$", options);

			// Uses BeautifyRecursive because one replacement can expose another match of the same
			// pattern in nested text.
			result = BeautifyRecursive(result, "(\\<\\>|VB)[^(^)^(<>)^(VB)]*TransparentIdentifier(?<content>[^(^)^ ]*)", "Param_${content}", options);
			result = BeautifyRecursive(result, "new (\\<\\>|VB)[^(^)^(<>)^(VB)]*AnonymousType[^(^)^ ]*\\((?<content>[^(^)]*)\\)", "new {${content}}", options);
			result = Regex.Replace(result, " AndAlso ", " && ", options);
			result = Regex.Replace(result, " OrElse ", " || ", options);
			result = Regex.Replace(result, "(?<content> |\\()Not\\(", "${content}!(", options);
			result = BeautifyRecursive(result, "Convert\\((?<content>[^(^)]*)\\)", "${content}", options);
			result = BeautifyRecursive(result, "(\\<\\>|VB)[^(^)]*AnonymousType[^(^)]*", "", options);

			return result;
		}

		/// <summary>
		/// Inserts a new line and a tab before each "." that sits outside every bracket. Scanning
		/// starts at index 1, or at 13 for text beginning with "context.GetAll", which skips the
		/// dot at index 7 inside that prefix.
		/// </summary>
		private static string AddLineBreaks(string input)
		{
			int parenthesisCount = 0;
			int angleBracketsCount = 0;
			var points = new List<int>();

			var startIndex = 1;
			if (input.StartsWith("context.GetAll", StringComparison.Ordinal))
			{
				startIndex = 13;
			}

			for (int n = startIndex; n < input.Length; n++)
			{
				switch (input[n])
				{
					case '[':
					case '{':
					case '(':
						parenthesisCount++;
						break;
					case ']':
					case '}':
					case ')':
						// A closing bracket also discards any '<' still unmatched at this level,
						// such as a less-than comparison. For "a.Where(x => x.B < 3).Select(y)",
						// the depth goes 1, then 2 at '<', then 0 at ')', so only the dots before
						// Where and Select get breaks. The '>' of "=>" is ignored because no '<'
						// is pending.
						parenthesisCount -= angleBracketsCount + 1;
						angleBracketsCount = 0;
						break;
					case '<':
						parenthesisCount++;
						angleBracketsCount++;
						break;
					case '>':
						if (angleBracketsCount > 0)
						{
							parenthesisCount--;
							angleBracketsCount--;
						}
						break;
					case '.':
						if (parenthesisCount == 0)
						{
							// Break points are stored in descending order, so inserting text at a
							// later index never shifts an index still to be used.
							points.Insert(0, n);
						}
						break;
				}
			}

			var result = input;

			foreach (var point in points)
			{
				result = result.Insert(point, "\r\n\t");
			}

			return result;
		}

		/// <summary>
		/// To beautify overlapping content. For example "new %<> TransparentIdentifier)" is generated for "Select(x=>new{v=%new{x=>x}})". The repeat of pattern matching make a better result.
		/// </summary>
		private static string BeautifyRecursive(string input, string pattern, string replacement, RegexOptions options)
		{
			// Repeats the replacement until a pass leaves the string unchanged, compared
			// ordinally.
			string previous;
			string result = input;
			do
			{
				previous = result;
				result = Regex.Replace(previous, pattern, replacement, options);
			} while (string.CompareOrdinal(previous, result) != 0);

			return result;
		}

		private void FinalizeSqlEvent(Tuple<int, int> sqlEventKey, SqlEventEntry sqlEvent)
		{
			// A count of zero becomes null, so a statement that read no rows shows no row count.
			// The entry is then removed from the open map and passed to the rules.
			if (sqlEvent.RowsFetched == 0)
			{
				sqlEvent.RowsFetched = null;
			}

			sqlEventMap.Remove(sqlEventKey);
			AnalyzeSqlEvent(sqlEvent);
		}

		/// <summary>
		/// A missing key is a no-op. This lets callers finalize a key whether or not it is still
		/// open.
		/// </summary>
		private void FinalizeSqlEvent(Tuple<int, int> sqlEventKey)
		{
			SqlEventEntry sqlEvent = null;
			if (sqlEventMap.TryGetValue(sqlEventKey, out sqlEvent))
			{
				FinalizeSqlEvent(sqlEventKey, sqlEvent);
			}
		}

		/// <summary>
		/// Keys already finalized by a reader close may still be in the list, and FinalizeSqlEvent
		/// skips them.
		/// </summary>
		private void HandleConnectionPoolRelease(int connectionId)
		{
			List<Tuple<int, int>> eventIds = null;
			if (connectionMap.TryGetValue(connectionId, out eventIds))
			{
				foreach (var eventId in eventIds)
				{
					FinalizeSqlEvent(eventId);
				}

				connectionMap.Remove(connectionId);
			}
		}

		/// <summary>
		/// The first reader-next sets the count to 0, and each later one adds 1. For example, three
		/// events leave RowsFetched at 2. The count is mirrored onto the linked API entry.
		/// </summary>
		protected void HandlerAdoReaderNext(ITraceEvent traceEvent)
		{
			var eventId = GetEventId(traceEvent);
			SqlEventEntry sqlEvent = null;
			if (sqlEventMap.TryGetValue(eventId, out sqlEvent))
			{
				if (!sqlEvent.RowsFetched.HasValue)
				{
					sqlEvent.RowsFetched = 0;
				}
				else
				{
					sqlEvent.RowsFetched = sqlEvent.RowsFetched + 1;
				}

				var linqEventEntry = sqlEvent.GetLinqEvent();
				if (linqEventEntry != null)
				{
					linqEventEntry.RowsFetched = sqlEvent.RowsFetched;
				}
			}
		}

		private void HandleAdoReaderCloseEvent(ITraceEvent traceEvent)
		{
			var eventId = GetEventId(traceEvent);
			SqlEventEntry sqlEvent = null;
			if (sqlEventMap.TryGetValue(eventId, out sqlEvent))
			{
				TimeSpan duration = traceEvent.Duration ?? TimeSpan.Zero;
				// Measures from the command's timestamp to the close, plus the close's own
				// duration. For example, a command at 12:00:00.000 and a close at 12:00:00.250
				// with 5 ms give 255 ms.
				TimeSpan result = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime()).Subtract(sqlEvent.Timestamp).Add(duration);
				sqlEvent.Duration = GetTimespanInMilliseconds(result);

				RelationalResultSetEvent resultSet = traceEvent as RelationalResultSetEvent;
				// A nonzero row count reported by the result set replaces the counted value only
				// when it is larger.
				if (resultSet != null && resultSet.Rows != 0)
				{
					sqlEvent.RowsFetched = Math.Max(sqlEvent.RowsFetched.GetValueOrDefault(), resultSet.Rows);
				}

				FinalizeSqlEvent(eventId, sqlEvent);
			}
		}

		/// <summary>
		/// Batch commands keep one parameter group per batched statement, while other commands get
		/// a flat parameter list.
		/// </summary>
		protected virtual void HandleAdoCommandQueryEvent(ITraceEvent traceEvent)
		{
			var sqlEvent = new SqlEventEntry();
			SqlEventQueue.Enqueue(sqlEvent);

			sqlEvent.Timestamp = GetTimestampWithServerOffset(traceEvent.Timestamp.ToLocalTime());
			sqlEvent.QueryStatement = traceEvent.Information;
			sqlEvent.Duration = GetTimespanInMilliseconds(traceEvent.Duration);


			if (traceEvent.EventType == TraceEventType.AdoCommandExecuteBatch)
			{
				sqlEvent.BatchParameterCount = traceEvent.BatchedStatements;
				sqlEvent.BatchParameters = TryGetEventBatchedParameters(sqlEvent, traceEvent);
			}
			else
			{
				sqlEvent.Parameters = TryGetEventParameters(traceEvent);
			}

			sqlEvent.ShortSql = GetShortSql(traceEvent);
			sqlEvent.ErrorMessage = traceEvent.ErrorMessage;

			SetContextInformation(sqlEvent, traceEvent);

			var eventId = GetEventId(traceEvent);

			// A new command with the same (StatementId, ContextId) closes the earlier entry first.
			// That also keeps the Add below from failing on a duplicate key.
			FinalizeSqlEvent(eventId);
			sqlEventMap.Add(eventId, sqlEvent);

			var connectionId = traceEvent.ConnectionId;

			// Connection ID -1 is not tracked. Other IDs are recorded only if a pool release has
			// already registered the connection.
			if (connectionId != -1)
			{
				List<Tuple<int, int>> connectionList = null;
				if (connectionMap.TryGetValue(connectionId, out connectionList))
				{
					connectionList.Add(eventId);
				}
			}

			var contextId = traceEvent.ContextId;

			LinqEventEntry linqEvent = null;
			// The SQL entry and the context's open API entry reference each other. The API entry
			// also collects the stack trace.
			if (linqEventMap.TryGetValue(contextId, out linqEvent))
			{
				linqEvent.SqlEvents.Add(sqlEvent);
				sqlEvent.SetLinqEvent(linqEvent);

				SetStackTrace(linqEvent, traceEvent);
			}

			AddToAnalyzedMap(sqlEvent);
		}

		private void HandleCorrelateContextEvent(ITraceEvent traceEvent)
		{
			int contextId = traceEvent.ContextId;
			string contextName = traceEvent.Information;

			// A later CorrelateContext event for the same ID overwrites the name, and only entries
			// created after that see the new name.
			contextNameMap[contextId] = contextName;
		}

		protected int? GetTimespanInMilliseconds(TimeSpan? timeSpan)
		{
			if (timeSpan == null)
			{
				return null;
			}

			// The cast truncates, so 1.9 ms becomes 1. A null input gives null.
			return (int) (timeSpan.Value.TotalMilliseconds);
		}

		protected void SetStackTrace(QueryEventEntry queryEvent, ITraceEvent traceEvent)
		{
			if (queryEvent == null)
			{
				return;
			}

			var runtimeEvent = traceEvent as LogEvent;
			if (runtimeEvent == null)
			{
				return;
			}

			var stackTrace = runtimeEvent.StackTrace;
			if (string.IsNullOrEmpty(stackTrace))
			{
				return;
			}

			var ignoredAssemblies = new List<string> { "TeldaTor" };

			// Splits the trace on "at " and skips element 0, the text before the first frame.
			// Frames that start with "TeldaTor" are dropped. Kept frames are appended, so each SQL
			// command in the same API entry adds its frames again.
			string[] entries = stackTrace.Split(new[] { "at " }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 1, length = entries.Length; i < length; i++)
			{
				var entry = entries[i];

				bool isValidAssemblyEntry = true;

				foreach (var ignoredAssembly in ignoredAssemblies)
				{
					if (entry.StartsWith(ignoredAssembly, StringComparison.Ordinal))
					{
						isValidAssemblyEntry = false;
						break;
					}
				}

				if (isValidAssemblyEntry)
				{
					queryEvent.StackTrace.Add(entry);
				}
			}
		}

		/// <summary>
		/// Returns null when the event carries no parameters. Otherwise the rows of every parameter
		/// set are flattened into one list.
		/// </summary>
		protected ObservableCollection<SQLParameterInfo> TryGetEventParameters(ITraceEvent traceEvent)
		{
			ObservableCollection<SQLParameterInfo> parameters = null;

			var parametersEvent = traceEvent as RelationalStatementParamsEvent;
			if (parametersEvent != null)
			{
				parameters = new ObservableCollection<SQLParameterInfo>();

				foreach (var parametersRow in parametersEvent.Params)
				{
					for (int i = 0, length = parametersRow.Length; i < length; i++)
					{
						parameters.Add(new SQLParameterInfo(parametersRow[i].Name, parametersRow[i].Value.ToString()));
					}
				}
			}

			return parameters;
		}

		/// <summary>
		/// Builds one SQLBatchingInfo for each parameter row, numbered from 1 and linked back to
		/// the entry.
		/// </summary>
		protected IList<SQLBatchingInfo> TryGetEventBatchedParameters(SqlEventEntry sqlEventEntry, ITraceEvent traceEvent)
		{
			IList<SQLBatchingInfo> result = null;

			var parametersEvent = traceEvent as RelationalStatementParamsEvent;
			if (parametersEvent != null)
			{
				result = new List<SQLBatchingInfo>();

				int count = parametersEvent.Params.Count();

				for (int i = 0; i < count; i++)
				{
					var paramRow = parametersEvent.Params[i];
					var param = new SQLBatchingInfo(i + 1, sqlEventEntry);

					for (int n = paramRow.Length, idx = 0; idx < n; idx++)
					{
						param.Parameters.Add(new SQLParameterInfo(paramRow[idx].Name, paramRow[idx].Value.ToString()));
					}

					result.Add(param);
				}
			}

			return result;
		}

		/// <summary>
		/// Identical statement text reuses the short SQL already computed for its group, so
		/// CalculateShortSql runs only for text not seen before.
		/// </summary>
		protected string GetShortSql(ITraceEvent traceEvent)
		{
			AnalyzedSqlEventEntry analyzedSqlEventEntry;
			if (analyzedSqlEventMap.TryGetValue(traceEvent.Information, out analyzedSqlEventEntry))
			{
				return analyzedSqlEventEntry.ShortSql;
			}

			return SqlEventEntry.CalculateShortSql(traceEvent);
		}

		/// <summary>
		/// Re-runs the current rules over entries given by the caller. A null input is ignored, and
		/// alerts go to the current AlertEventQueue.
		/// </summary>
		internal void AnalyzeLinqEvents(IEnumerable<LinqEventEntry> linqEvents)
		{
			if (linqEvents == null)
			{
				return;
			}

			foreach (var linqEvent in linqEvents)
			{
				AnalyzeLinqEvent(linqEvent);
			}
		}

		private void AnalyzeLinqEvent(LinqEventEntry linqEvent)
		{
			foreach (var rule in Rules)
			{
				var alert = rule.AnalyzeLinqEvent(linqEvent);
				if (alert != null)
				{
					AlertEventQueue.Enqueue(alert);
				}
			}
		}

		internal void AnalyzeSqlEvents(IEnumerable<SqlEventEntry> sqlEvents)
		{
			if (sqlEvents == null)
			{
				return;
			}

			foreach (var sqlEvent in sqlEvents)
			{
				AnalyzeSqlEvent(sqlEvent);
			}
		}

		private void AnalyzeSqlEvent(SqlEventEntry sqlEvent)
		{
			foreach (var rule in Rules)
			{
				var alert = rule.AnalyzeSqlEvent(sqlEvent);
				if (alert != null)
				{
					AlertEventQueue.Enqueue(alert);
				}
			}
		}

		/// <summary>
		/// The first entry with a given text creates and enqueues a group, and later entries join
		/// it. When a Dispatcher is set, the Events change is posted with BeginInvoke and so runs
		/// on the dispatcher's thread later, not before this method returns. Without one it runs
		/// right away.
		/// </summary>
		private void AddToAnalyzedMap(SqlEventEntry sqlEvent)
		{
			AnalyzedSqlEventEntry entry;
			if (!analyzedSqlEventMap.TryGetValue(sqlEvent.QueryStatement, out entry))
			{
				entry = new AnalyzedSqlEventEntry(sqlEvent);
				analyzedSqlEventMap[entry.QueryStatement] = entry;
				AnalyzedSqlEventQueue.Enqueue(entry);
			}

			Action action = () => entry.Events.Add(sqlEvent);

			if (Dispatcher != null)
			{
				Dispatcher.BeginInvoke(action);
			}
			else
			{
				action();
			}

			sqlEvent.SetAnalyzedSqlEventEntry(entry);
		}

		/// <summary>
		/// Tuple compares by value, so events with equal statement and context IDs map to the same
		/// dictionary key.
		/// </summary>
		private Tuple<int, int> GetEventId(ITraceEvent traceEvent)
		{
			return new Tuple<int, int>(traceEvent.StatementId, traceEvent.ContextId);
		}

		#endregion
	}
}
