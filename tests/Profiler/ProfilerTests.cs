/*
 * Exercises the profiler against files and settings made in fresh temp folders. Data adapters and
 * the events manager read binary-serialized metrics and trace events from a folder after Start and
 * are polled until they report they are done. The settings manager saves and reloads its
 * configuration, and each alert rule is fed hand-built SQL and LINQ events. The helpers overwrite
 * the settings manager's private static fields by reflection, so each test that touches rules
 * first calls UseSettings to install the thresholds it expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using TeldaTor.storagemanager.logging;
using Telerik.OpenAccess.Diagnostics;
using Telerik.OpenAccess.Profiler;
using Telerik.OpenAccess.ProfilerDataAdapter;
using Telerik.OpenAccess.ProfilerDataAdapter.Adapter;
using Xunit;

namespace Tests.Profiler
{
    // The profiler settings are static; these tests share them and do not run in parallel.
    [Collection("Profiler settings")]
    public class ProfilerTests
    {
        static string NewFolder()
        {
            // A random name under the temp path gives each test its own folder, so files from one
            // test never appear in another's directory scan.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // The settings file goes to a temp folder, and the defaults (normally in the
        // application's config file, which the test host lacks) are given; null custom settings
        // are read again from the defaults and the settings file.
        static void UseSettings(ProfilerConfiguration defaults, ProfilerConfiguration configuration, string configFile)
        {
            // The field names must match the private static fields exactly; GetField returns null
            // for an unknown name, and SetValue then throws NullReferenceException.
            SetField("configFilePath", configFile);
            SetField("defaultConfiguration", defaults);
            SetField("customConfiguration", configuration);
        }

        static ProfilerConfiguration WithRules(params AlertRuleConfiguration[] rules)
        {
            var configuration = new ProfilerConfiguration();
            configuration.AlertRulesConfiguration.AddRange(rules);
            return configuration;
        }

        static void SetField(string name, object value)
        {
            typeof(ProfilerSettingsManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// Both thresholds are enabled, so a rule can report either severity; the tests pass low
        /// below high.
        /// </summary>
        static AlertRuleConfiguration Rule(string name, int low, int high)
        {
            return new AlertRuleConfiguration
            {
                Name = name,
                LowThreshold = new AlertThresholdConfiguration { IsEnabled = true, Value = low },
                HighThreshold = new AlertThresholdConfiguration { IsEnabled = true, Value = high }
            };
        }

        [Fact]
        public void RecordedMetricsAreReadFromTheFolderAndSavedAsOneFile()
        {
            string dir = NewFolder();
            // Two records serialized back to back into one file; the adapter is expected to read
            // them in order as two entries.
            using (FileStream stream = File.Create(Path.Combine(dir, "run.oametrics")))
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, new DatabaseMetrics(new DateTime(2020, 1, 1, 10, 0, 0), new long[] { 5, 0, 2 }));
                formatter.Serialize(stream, new DatabaseMetrics(new DateTime(2020, 1, 1, 10, 0, 2), new long[] { 9, 1, 3 }));
            }
            // A file without the metrics extension sits beside the metrics file, and the empty
            // Exceptions list shows it was skipped without error.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a metrics file");

            var information = new ProfilerInformation();
            DataAdapter<DatabaseMetrics> adapter = DataAdapter<DatabaseMetrics>.CreateDatabaseTrafficAdapter(new DirectoryInfo(dir), null, new LogFileDataConfiguration(), information);
            adapter.Start();
            // Polls at most 100 times at 50 ms, about five seconds, and the assertion after the
            // loop fails if the adapter has not finished by then.
            for (int i = 0; i < 100 && !adapter.Done; i++)
            {
                Thread.Sleep(50);
            }

            Assert.True(adapter.Done);
            Assert.Empty(information.Exceptions);
            DatabaseMetrics[] read = adapter.Queue.ToArray();
            // The first counter of each record in file order: 5 from the first record and 9 from
            // the second.
            Assert.Equal(new long[] { 5, 9 }, read.Select(m => m[0]).ToArray());
            Assert.Equal(3, read[1][2]);
            // Index 40 lies past the three values recorded, and the test expects it to read as 0
            // rather than throw.
            Assert.Equal(0, read[1][40]);

            string saved = Path.Combine(dir, "saved");
            adapter.SaveTempFilesTo(saved);
            // With a single metrics file in the folder, the saved file with the extension appended
            // is expected to be byte-for-byte the same as the recorded one.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "run.oametrics")), File.ReadAllBytes(saved + ".oametrics"));
        }

        [Fact]
        public void AFolderWhoseLogHoldsNoEventsLoadsAsAnEmptyList()
        {
            string dir = NewFolder();
            // A zero-byte file with the trace-log extension: the folder has a log but no events in
            // it.
            File.WriteAllBytes(Path.Combine(dir, "run" + DataAdapter<ITraceEvent>.LogFileExtension), new byte[0]);
            var rawData = new RawDataViewModel(VisualStudioStandIn.StandIn.Of<IRawDataView>(new Tests.Designer.AnsweredView()));

            rawData.LoadDataFromDirectory(new DirectoryInfo(dir));

            Assert.Empty(rawData.TraceEvents);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            string file = Path.Combine(NewFolder(), "profiler.config");
            var configuration = WithRules(Rule("LongRunningQueryRule", 100, 900));
            configuration.LiveData.RefreshInterval = 1234;
            UseSettings(null, configuration, file);

            // The first pass writes the custom configuration to the file. The second clears the
            // custom settings and gives defaults with a high threshold of 500, so reading back 900
            // and 1234 shows the saved file wins over the defaults.
            ProfilerSettingsManager.SaveCustomConfiguration();
            UseSettings(WithRules(Rule("LongRunningQueryRule", 100, 500)), null, file);

            Assert.Equal(1234, ProfilerSettingsManager.CustomConfiguration.LiveData.RefreshInterval);
            AlertRuleConfiguration rule = ProfilerSettingsManager.GetAlertRuleConfigurationByTypeName("LongRunningQueryRule");
            Assert.Equal(900, rule.HighThreshold.Value);
            IList<AlertThreshold<int>> thresholds = ProfilerSettingsManager.GetAlertThresholdsFromRuleConfiguration(rule, v => v);
            // Thresholds come out low first, then high, matching the two enabled thresholds of the
            // rule.
            Assert.Equal(new[] { AlertSeverity.Low, AlertSeverity.High }, thresholds.Select(t => t.Severity).ToArray());
        }

        static SqlEventEntry Sql(string statement, int? duration = null, int? rows = null, string error = null)
        {
            // Every event shares context 1, so the N+1 rule sees all of them as one context's
            // sequence.
            return new SqlEventEntry { QueryStatement = statement, Duration = duration, RowsFetched = rows, ErrorMessage = error, ContextId = 1 };
        }

        [Fact]
        public void AlertRulesFireOnlyOnEventsThatBreakThem()
        {
            var configuration = WithRules(
                Rule("LongRunningQueryRule", 100, 1000),
                Rule("TooManyRecordsFetchedRule", 50, 500),
                Rule("NPlusOneProblemRule", 3, 10),
                Rule("MultipleCUDStatements", 2, 10),
                Rule("RuntimeExceptionRule", 1, 1));
            UseSettings(null, configuration, Path.Combine(NewFolder(), "profiler.config"));

            var longRunning = new LongRunningQueryRule();
            // A duration of 99 is just under the low threshold of 100; 100 itself raises Low, so
            // the threshold is inclusive.
            Assert.Null(longRunning.AnalyzeSqlEvent(Sql("SELECT 1", duration: 99)));
            Assert.Equal(AlertSeverity.Low, longRunning.AnalyzeSqlEvent(Sql("SELECT 1", duration: 100)).Severity);
            IEventAlert slow = longRunning.AnalyzeSqlEvent(Sql("SELECT 1", duration: 1500));
            // 1500 passes the high threshold of 1000, and the alert carries the measured duration
            // as its value.
            Assert.Equal(AlertSeverity.High, slow.Severity);
            Assert.Equal(1500, slow.Value);

            var tooMany = new TooManyRecordsFetchedRule();
            Assert.Null(tooMany.AnalyzeSqlEvent(Sql("SELECT a FROM t", rows: 49)));
            Assert.Equal(AlertSeverity.Low, tooMany.AnalyzeSqlEvent(Sql("SELECT a FROM t", rows: 60)).Severity);

            // The same SELECT three times in a row in one context is an N+1 run; another statement
            // between them starts over.
            var nPlusOne = new NPlusOneProblemRule();
            Assert.Null(nPlusOne.AnalyzeSqlEvent(Sql("SELECT b FROM t WHERE id = 1")));
            Assert.Null(nPlusOne.AnalyzeSqlEvent(Sql("SELECT b FROM t WHERE id = 1")));
            Assert.Null(nPlusOne.AnalyzeSqlEvent(Sql("UPDATE t SET b = 1")));
            Assert.Null(nPlusOne.AnalyzeSqlEvent(Sql("SELECT b FROM t WHERE id = 1")));
            Assert.Null(nPlusOne.AnalyzeSqlEvent(Sql("SELECT b FROM t WHERE id = 1")));
            IEventAlert run = nPlusOne.AnalyzeSqlEvent(Sql("SELECT b FROM t WHERE id = 1"));
            // The third identical SELECT in an unbroken run fires, and the alert's value is the
            // run length of 3.
            Assert.Equal(3, run.Value);

            var cud = new MultipleCUDStatements();
            Assert.Null(cud.AnalyzeSqlEvent(Sql("INSERT INTO t VALUES (1)")));
            // A second INSERT directly after the first raises the alert, and a SELECT after them
            // raises nothing.
            Assert.Equal("Multiple Insert Statements", cud.AnalyzeSqlEvent(Sql("INSERT INTO t VALUES (1)")).Title);
            Assert.Null(cud.AnalyzeSqlEvent(Sql("SELECT 1")));

            var runtime = new RuntimeExceptionRule();
            Assert.Null(runtime.AnalyzeSqlEvent(Sql("SELECT 1")));
            Assert.Equal(AlertSeverity.High, runtime.AnalyzeSqlEvent(Sql("SELECT 1", error: "timeout")).Severity);
            Assert.Equal(AlertSeverity.High, runtime.AnalyzeLinqEvent(new LinqEventEntry { ErrorMessage = "failed" }).Severity);
        }

        [Fact]
        public void AnAlertOnALinqEventListsTheSqlEventsThatItIssued()
        {
            UseSettings(null, WithRules(Rule("RuntimeExceptionRule", 1, 1)), Path.Combine(NewFolder(), "profiler.config"));
            var failed = new LinqEventEntry { ErrorMessage = "failed" };
            SqlEventEntry select = Sql("SELECT 1");
            failed.SqlEvents.Add(select);

            IEventAlert alert = new RuntimeExceptionRule().AnalyzeLinqEvent(failed);

            // The alert lists the very SqlEventEntry instance, and the LINQ event still holds it
            // afterwards.
            Assert.Same(select, Assert.Single(alert.SqlEvents));
            Assert.Same(select, Assert.Single(failed.SqlEvents));
        }

        [Fact]
        public void RulesWithoutSettingsStayDisabled()
        {
            UseSettings(null, new ProfilerConfiguration(), Path.Combine(NewFolder(), "profiler.config"));

            // With no rule entries in the configuration, even a 100000 duration raises no alert.
            Assert.Null(new LongRunningQueryRule().AnalyzeSqlEvent(Sql("SELECT 1", duration: 100000)));
        }

        [Fact]
        public void ALoggedCommitShowsAsOneApiEventCountingStoredAndDeletedObjects()
        {
            string dir = NewFolder();
            using (FileStream stream = File.Create(Path.Combine(dir, "run.oalog")))
            {
                new BinaryFormatter().Serialize(stream, new SmStoreEvent
                {
                    EventId = 1,
                    EventType = TraceEventType.Commit,
                    Timestamp = new DateTime(2020, 1, 1, 10, 0, 0, DateTimeKind.Utc),
                    Duration = TimeSpan.FromMilliseconds(40),
                    ContextId = 7,
                    StoreOption = 3,
                    ToStoreSize = 2,
                    ToDeleteSize = 1,
                });
            }
            // The manager reads rule settings, so the statics are set to an empty configuration
            // before it starts.
            UseSettings(null, new ProfilerConfiguration(), Path.Combine(NewFolder(), "profiler.config"));

            var manager = new ProfilerEventsManager(new DirectoryInfo(dir), new LogFileDataConfiguration());
            manager.Start();
            for (int i = 0; i < 100 && !manager.CanStart; i++)
            {
                Thread.Sleep(50);
            }
            // After polling on CanStart, this pulls the loaded events into LinqEvents for the
            // assertions.
            manager.UpdateProfilerData();

            Assert.Empty(manager.Exceptions);
            LinqEventEntry commit = manager.LinqEvents.Single();
            Assert.Equal(APIEventType.Commit, commit.APIEventType);
            // The expected 3 equals ToStoreSize plus ToDeleteSize (2 + 1), the count the test's
            // name describes.
            Assert.Equal(3, commit.RowsFetched);
            Assert.Equal(40, commit.Duration);
            Assert.Equal(7, commit.ContextId);
        }
    }
}
