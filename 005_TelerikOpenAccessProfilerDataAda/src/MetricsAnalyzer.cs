/*
 * Turns DatabaseMetrics samples, queued by an inner adapter reading from a directory or an online
 * source, into one ProfilerGenericMetric point per registered chart manager. Start creates and
 * starts that inner adapter and then the base adapter. Run dequeues samples, drops those before
 * StartTime and fills chart queues and the counters on the shared ProfilerInformation. When the
 * queue is empty, Run sleeps or ends once the inner adapter is done. Swapping the chart managers
 * while running goes through a stop and a deferred restart in OnStopped.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Telerik.OpenAccess.Diagnostics;
    using Telerik.OpenAccess.ProfilerDataAdapter.Adapter;

    internal class MetricsAnalyzer : DataAdapter<DatabaseTraffic>
    {
        /// <summary>
        /// Only one of directory and sourceInfo is set, depending on the constructor used; Start
        /// passes both to the factory.
        /// </summary>
        private readonly DirectoryInfo directory;

        private readonly OnlineSourceConfiguration sourceInfo;

        private DataAdapter<DatabaseMetrics> metrics;

        private List<ProfilerGenericMetricManager> chartDataList;

        private bool isStarted = false;

        /// <summary>
        /// Work to run once after the next stop; OnStopped clears it before invoking, so it fires
        /// at most once per assignment.
        /// </summary>
        private Action onStoppedAction;

        /// <summary>
        /// Delegates to the inner metrics adapter, so it needs Start to have created that adapter
        /// first.
        /// </summary>
        protected internal override TimeSpan GetServerOffset()
        {
            return this.metrics.GetServerOffset();
        }

        public MetricsAnalyzer(DirectoryInfo directory, ILogDataConfiguration configuration, ProfilerInformation information)
            : base(configuration, information)
        {
            this.directory = directory;
        }

        public MetricsAnalyzer(OnlineSourceConfiguration sourceInfo, ILogDataConfiguration configuration, ProfilerInformation information)
            : base(configuration, information)
        {
            this.sourceInfo = sourceInfo;
        }

        public void InitializeChartDataList(IList<ProfilerGenericMetricManager> metricManagers)
        {
            // The list cannot be swapped under the running loop, so only the base adapter is
            // stopped. The inner metrics adapter keeps filling its queue, and OnStopped then swaps
            // the list, clears Done and restarts the base loop.
            if (this.isStarted)
            {
                this.onStoppedAction = () =>
                {
                    this.SetChartDataList(metricManagers);

                    this.Done = false;
                    base.Start();
                };

                base.Stop();
            }
            else
            {
                // Drops any pending restart so a later stop does not apply an older manager list.
                this.onStoppedAction = null;
                this.SetChartDataList(metricManagers);
            }
        }

        /// <summary>
        /// Reuses one list instance and keeps only the first occurrence of each manager. Contains
        /// uses Equals, which this manager type does not override, so duplicates are the same
        /// reference. For example, [A, B, A] becomes [A, B].
        /// </summary>
        private void SetChartDataList(IList<ProfilerGenericMetricManager> metricManagers)
        {
            if (this.chartDataList == null)
            {
                this.chartDataList = new List<ProfilerGenericMetricManager>();
            }

            this.chartDataList.Clear();

            foreach (ProfilerGenericMetricManager metricManager in metricManagers)
            {
                if (!this.chartDataList.Contains(metricManager))
                {
                    this.chartDataList.Add(metricManager);
                }
            }
        }

        public override void SaveTempFilesTo(string filename)
        {
            // Before Start there is no inner adapter, and nothing is saved.
            if (this.metrics != null)
            {
                this.metrics.SaveTempFilesTo(filename);
            }
        }

        public override void Start()
        {
            // Each Start builds a fresh inner adapter, replacing any earlier one.
            this.metrics = DataAdapter<DatabaseMetrics>.CreateDatabaseTrafficAdapter(this.directory, this.sourceInfo, this.configuration, this.information);
            this.metrics.Start();

            this.Done = false;
            this.isStarted = true;
            base.Start();
        }

        public override void Stop()
        {
            this.metrics.Stop();
            base.Stop();
        }

        public override void OnStopped()
        {
            // Copying and clearing the field before invoking lets the action assign a new one
            // without it being wiped afterwards.
            Action action = this.onStoppedAction;
            this.onStoppedAction = null;
            if (action != null)
            {
                action();
            }
        }

        protected override void Run()
        {
            this.information.MetricAnalyzerRunning = true;

            try
            {
                // The previous accepted sample, used for delta series. Samples dropped by the
                // StartTime check do not replace it.
                DatabaseMetrics lastQueueItem = null;

                while (!this.Done)
                {
                    DatabaseMetrics queueItem;
                    bool gotValue = this.metrics.Queue.TryDequeue(out queueItem);

                    if (gotValue)
                    {
                        if (this.StartTime != null)
                        {
                            // The check uses the server-offset-corrected time. Earlier samples are
                            // neither counted nor charted, and continue goes straight back to the
                            // Done check.
                            if (this.metrics.GetTimestampWithServerOffset(queueItem.Timestamp) < this.StartTime)
                            {
                                continue;
                            }
                        }
                
                        this.UpdateChartDataList(queueItem, lastQueueItem);
                        this.information.AnalyzedMetrics++;
                        this.information.Summary.NewMetricAdded();

                        lastQueueItem = queueItem;
                    }
                    else
                    {
                        // if also metric downloader is done, it means, we have readed all
                        if (this.metrics.Done)
                        {
                            break;
                        }

                        // The thread sleeps only when the queue is empty and the inner adapter is
                        // still producing.
                        Thread.Sleep(this.configuration.MetricsPollInterval);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop; the finally block still clears the running flag.
                this.information.Exceptions.Enqueue(new ExceptionInformation(ex));
            }
            finally
            {
                this.information.MetricAnalyzerRunning = false;
            }
        }

        private void UpdateChartDataList(DatabaseMetrics metric, DatabaseMetrics last)
        {
            // Without managers, samples are still counted by Run but produce no chart points.
            if (this.chartDataList == null)
            {
                return;
            }

            // The sample time is made local and offset once, so all managers get the same
            // timestamp for this sample.
            DateTime timestamp = this.metrics.GetTimestampWithServerOffset(metric.Timestamp.ToLocalTime());

            foreach (ProfilerGenericMetricManager chartData in this.chartDataList)
            {
                ProfilerGenericMetric newDatachartData = new ProfilerGenericMetric();
                newDatachartData.Timestamp = timestamp;

                newDatachartData.Series1 = this.CalculateSeriesValue(chartData.Series1Slot, chartData.Series1Delta, chartData.Series1Func, metric, last);
                newDatachartData.Series2 = this.CalculateSeriesValue(chartData.Series2Slot, chartData.Series2Delta, chartData.Series2Func, metric, last);
                newDatachartData.Series3 = this.CalculateSeriesValue(chartData.Series3Slot, chartData.Series3Delta, chartData.Series3Func, metric, last);
                newDatachartData.Series4 = this.CalculateSeriesValue(chartData.Series4Slot, chartData.Series4Delta, chartData.Series4Func, metric, last);
                newDatachartData.Series5 = this.CalculateSeriesValue(chartData.Series5Slot, chartData.Series5Delta, chartData.Series5Func, metric, last);

                chartData.Queue.Enqueue(newDatachartData);
            }
        }

        /// <summary>
        /// The function takes precedence over the slot, and with neither the raw value is 0. For a
        /// delta slot with metric[slot] = 150 and last[slot] = 100, the value is 50. The first
        /// sample has no previous one and gives 0. The result always passes through the base
        /// SetWithCheckPositive.
        /// </summary>
        private int CalculateSeriesValue(int? slot, bool isDelta, Func<DatabaseMetrics, int> calculationFunc, DatabaseMetrics metric, DatabaseMetrics lastMetric)
        {
            int value = 0;

            if (calculationFunc != null)
            {
                value = calculationFunc(metric);
            }
            else if (slot != null)
            {
                int datapoint = slot.Value;
                if (isDelta)
                {
                    if (lastMetric != null)
                    {
                        value = (int)metric[datapoint] - (int)lastMetric[datapoint];
                    }
                }
                else
                {
                    value = (int)metric[datapoint];
                }
            }

            value = SetWithCheckPositive(value);

            return value;
        }
    }
}
