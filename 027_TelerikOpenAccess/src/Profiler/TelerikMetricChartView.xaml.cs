/*
 * Draws a line chart of up to five metric series, each shown only while its toggle button is
 * checked. Each toggle rebuilds the whole series list, and every series binds to SeriesNData on
 * the DataContext and plots SeriesN against Timestamp. Tick counts on both axes follow the chart's
 * pixel size, and the Y step is snapped to a 1-2-5 pattern. The Y recalculation and the no-data
 * check are queued on the dispatcher instead of running inline. An overlay message shows when no
 * series is selected or the Y range maximum is zero.
 */
namespace Telerik.OpenAccess.Profiler
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Telerik.OpenAccess.Common.UI;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for TelerikMetricChartView.xaml
    /// </summary>
    public partial class TelerikMetricChartView : UserControl, IMetricChartView
    {
        /// <summary>
        /// Indexed by series number minus one, so series 1 to 5 use entries 0 to 4.
        /// </summary>
        private static readonly SolidColorBrush[] seriesBrushes = 
        {
            new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FF74C0D3")),
            new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFE36375")),
            new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFECB62E")),
            new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FF78C179")),
            new SolidColorBrush((Color) ColorConverter.ConvertFromString("#FFDD692A"))
        };

        private const string NoDataMessage = "No Data Series";
        private const string LoadingDataMessage = "Loading Data...";

        private int maximum;

        public TelerikMetricChartView()
        {
            this.InitializeComponent();
            this.mainChart.SizeChanged += this.MainChartSizeChanged;
            // Builds the first series from the buttons' checked state set in XAML, with the
            // no-data text as the overlay message.
            this.InitializeChartSeries(NoDataMessage);
        }

        private void MainChartSizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.RecalculateXAxisTickStep();
            this.RecalculateYAxisTickStep();
        }

        public void OnDataSeriesChanged()
        {
            this.Dispatcher.BeginInvoke(new Action<string>(this.RecalculateYAxisTickStepAndCheckForNoData), NoDataMessage);
        }

        private void RecalculateXAxisTickStep()
        {
            // One X tick per 75 pixels of width, at least 2: a 600-pixel chart allows 8 ticks, and
            // a 100-pixel chart gets 1 raised to 2.
            var possibleTicks = (int)this.mainChart.ActualWidth / 75;
            possibleTicks = Math.Max(2, possibleTicks);
            this.xAxis.MaximumTicks = possibleTicks;
        }

        private void RecalculateYAxisTickStepAndCheckForNoData(string message)
        {
            this.RecalculateYAxisTickStep();
            // An empty series list and a Y range whose maximum is 0 both count as no data.
            if (this.mainChart.Series.Count == 0 || this.yAxis.ActualRange.Maximum == 0)
            {
                this.noDataTextArea.Text = message;
                this.noDataText.Visibility = Visibility.Visible;
            }
            else
            {
                this.noDataText.Visibility = Visibility.Collapsed;
            }
        }

        private void RecalculateYAxisTickStep()
        {
            // One Y tick per 25 pixels of height, at least 2; the rough step is the range maximum
            // divided by that, rounded and at least 1. Example: height 250 gives 10 ticks, and a
            // maximum of 300 gives 30, normalized to 50.
            var possibleTicks = (int)this.mainChart.ActualHeight / 25;
            possibleTicks = Math.Max(2, possibleTicks);

            var range = this.yAxis.ActualRange.Maximum;
            var initialStep = (int)Math.Round(range / possibleTicks);
            initialStep = Math.Max(1, initialStep);

            this.yAxis.MajorStep = this.NormalizeStepSize(initialStep);
        }

        /// <summary>
        /// The caller always passes at least 1, so Log10 stays finite. The leading digit is rounded
        /// half up, then snapped to 1, 2, 5 or 10 times its power of ten: 30 gives 3, raised to 5,
        /// so 50; 17 gives 2, so 20; 73 gives 7, so 100; 12 gives 1, so 10.
        /// </summary>
        private double NormalizeStepSize(double initialStep)
        {
            var exponent = Math.Floor(Math.Log10(initialStep));
            var pow = Math.Pow(10, exponent);
            double multipleOf5 = (int)((initialStep / pow) + 0.5d);
            if (multipleOf5 > 5d)
            {
                multipleOf5 = 10d;
            }
            else if (multipleOf5 > 2d)
            {
                multipleOf5 = 5d;
            }
            else if (multipleOf5 > 1d)
            {
                multipleOf5 = 2d;
            }
            
            return multipleOf5 * pow;
        }

        private void SeriesButton_Click(object sender, RoutedEventArgs e)
        {
            // If the queued check finds no data right after a toggle, the overlay shows the
            // loading text instead of the no-data text.
            this.InitializeChartSeries(LoadingDataMessage);
        }

        private void InitializeChartSeries(string message)
        {
            // Clearing and re-adding keeps the series in button order 1 to 5, whatever order the
            // buttons were clicked in.
            this.mainChart.Series.Clear();
            if (this.series1Button.IsChecked == true)
            {
                this.mainChart.Series.Add(this.CreateLineSeries(1));
            }

            if (this.series2Button.IsChecked == true)
            {
                this.mainChart.Series.Add(this.CreateLineSeries(2));
            }

            if (this.series3Button.IsChecked == true)
            {
                this.mainChart.Series.Add(this.CreateLineSeries(3));
            }

            if (this.series4Button.IsChecked == true)
            {
                this.mainChart.Series.Add(this.CreateLineSeries(4));
            }

            if (this.series5Button.IsChecked == true)
            {
                this.mainChart.Series.Add(this.CreateLineSeries(5));
            }

            // A null or empty message falls back to the no-data text.
            message = string.IsNullOrEmpty(message) ? NoDataMessage : message;
            this.Dispatcher.BeginInvoke(new Action<string>(this.RecalculateYAxisTickStepAndCheckForNoData), message);
        }

        private LineSeries CreateLineSeries(int seriesIndex)
        {
            var lineSeries = new LineSeries();
            lineSeries.Tag = seriesIndex;
            // For index 2 the series takes its items from the DataContext property Series2Data and
            // plots each item's Series2 value against its Timestamp.
            lineSeries.CategoryBinding = new PropertyNameDataPointBinding("Timestamp");
            lineSeries.ValueBinding = new PropertyNameDataPointBinding(string.Concat("Series", seriesIndex));
            lineSeries.SetBinding(ChartSeries.ItemsSourceProperty, string.Concat("Series", seriesIndex, "Data"));
            lineSeries.Stroke = seriesBrushes[seriesIndex - 1];
            return lineSeries;
        }

        /// <summary>
        /// Stores a maximum boundary for the Y axis.
        /// </summary>
        /// <param name="maximum">Maximum boundary for the Y axis.</param>
        public void SetRangeYMaximum(int maximum)
        {
            this.maximum = maximum;
        }

        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }

            set
            {
                this.DataContext = value;
            }
        }
    }
}
