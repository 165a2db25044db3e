/*
 * One chart data point: a timestamp and five integer series values, which MetricsAnalyzer computes
 * per metric sample for each chart manager and enqueues on that manager.
 */
namespace Telerik.OpenAccess.ProfilerDataAdapter
{
    using System;

    public class ProfilerGenericMetric
    {
        public ProfilerGenericMetric()
        {
        }

        public int Series1
        {
            get;
            set;
        }

        public int Series2
        {
            get;
            set;
        }

        public int Series3
        {
            get;
            set;
        }

        public int Series4
        {
            get;
            set;
        }

        public int Series5
        {
            get;
            set;
        }

        public System.DateTime Timestamp
        {
            get;
            set;
        }
    }
}
