/*
 * Keeps a zoom window over a time range in two linked forms: the fractions ZoomRangeStart and
 * ZoomRangeEnd, between 0 and 1, and the matching timestamps. Setting a fraction recomputes its
 * timestamp from AbsoluteStartTime and the absolute span. Changing either absolute bound runs
 * UpdateZoomRange, which works the other way and recomputes fractions from the timestamps. The
 * updateRangeTimes flag stops the two directions from triggering each other during that pass.
 * SetZoomTimespan moves the window by timestamps and reports whether it moved noticeably.
 */
using System;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    public class SliderViewModel : ViewModelBase<ISliderView>
    {
        private DateTime absoluteStartTime;
        private DateTime absoluteEndTime;
        private DateTime zoomRangeStartTime;
        private DateTime zoomRangeEndTime;
        private double zoomRangeStart;
        private double zoomRangeEnd = 1.0;

        /// <summary>
        /// False only while UpdateZoomRange runs, so fraction changes made there do not rewrite the
        /// timestamps they were computed from.
        /// </summary>
        private bool updateRangeTimes = true;

        public SliderViewModel()
            : this(new SliderView())
        {
        }

        public SliderViewModel(ISliderView view)
            : base(view)
        {
        }

        public double ZoomRangeStart
        {
            get
            {
                return zoomRangeStart;
            }
            set
            {
                if (zoomRangeStart != value)
                {
                    zoomRangeStart = value;
                    OnPropertyChanged("ZoomRangeStart");
                    UpdateZoomRangeStartTime();
                }
            }
        }

        public double ZoomRangeEnd
        {
            get
            {
                return zoomRangeEnd;
            }
            set
            {
                if (zoomRangeEnd != value)
                {
                    zoomRangeEnd = value;
                    OnPropertyChanged("ZoomRangeEnd");
                    UpdateZoomRangeEndTime();
                }
            }
        }

        public DateTime AbsoluteStartTime
        {
            get
            {
                return absoluteStartTime;
            }
            set
            {
                if (absoluteStartTime != value)
                {
                    absoluteStartTime = value;
                    OnPropertyChanged("AbsoluteStartTime");
                    UpdateZoomRange();
                }
            }
        }

        public DateTime AbsoluteEndTime
        {
            get
            {
                return absoluteEndTime;
            }
            set
            {
                if (absoluteEndTime != value)
                {
                    absoluteEndTime = value;
                    OnPropertyChanged("AbsoluteEndTime");
                    UpdateZoomRange();
                }
            }
        }

        public DateTime ZoomRangeStartTime
        {
            get
            {
                return zoomRangeStartTime;
            }
            set
            {
                if (zoomRangeStartTime != value)
                {
                    zoomRangeStartTime = value;
                    OnPropertyChanged("ZoomRangeStartTime");
                }
            }
        }

        public DateTime ZoomRangeEndTime
        {
            get
            {
                return zoomRangeEndTime;
            }
            set
            {
                if (zoomRangeEndTime != value)
                {
                    zoomRangeEndTime = value;
                    OnPropertyChanged("ZoomRangeEndTime");
                }
            }
        }

        private void UpdateZoomRangeStartTime()
        {
            if (!updateRangeTimes)
                return;

            double total = GetTotalMilliseconds();
            // Example: an absolute range of 10:00:00 to 10:00:10 (10000 ms) with ZoomRangeStart
            // 0.25 gives 10:00:02.5. A negative span, such as the one left by Reset, falls back to
            // AbsoluteStartTime.
            ZoomRangeStartTime = total < 0 ? this.AbsoluteStartTime : this.AbsoluteStartTime.AddMilliseconds(total*this.ZoomRangeStart);
        }

        private void UpdateZoomRangeEndTime()
        {
            if (!updateRangeTimes)
                return;

            double total = GetTotalMilliseconds();
            // The end time is also measured from AbsoluteStartTime. Over the same 10 s range, an
            // end fraction of 1.0 lands on 10:00:10.
            ZoomRangeEndTime = total < 0 ? this.AbsoluteEndTime : this.AbsoluteStartTime.AddMilliseconds(total*this.zoomRangeEnd);
        }

        private double GetTotalMilliseconds()
        {
            return (this.AbsoluteEndTime - this.AbsoluteStartTime).TotalMilliseconds;
        }

        internal void Reset() {
            // Leaves an inverted range, MaxValue to MinValue, whose span is negative, so the time
            // updaters fall back to the absolute bounds. Each setter here also triggers its own
            // update pass.
            this.AbsoluteStartTime = DateTime.MaxValue;
            this.AbsoluteEndTime = DateTime.MinValue;
            this.ZoomRangeStart = 0.0;
            this.ZoomRangeEnd = 1.0;
        }

        /// <summary>
        /// A null argument leaves that side untouched. Example over a 10 s range with
        /// ZoomRangeStart 0.5: a start time 5.0004 s in gives 0.50004, which is within 0.001, so
        /// the result stays false, yet ZoomRangeStart is still set to the new value.
        /// </summary>
        internal bool SetZoomTimespan(DateTime? startTime, DateTime? endTime) {
            bool isDifferent = false;

            if (startTime.HasValue) {
                var value = this.GetZoomPercentageFromTimestamp(startTime.Value);
                isDifferent |= !this.AreDoubleValuesIdentical(value, this.ZoomRangeStart);
                ZoomRangeStart = value;
            }

            if (endTime.HasValue) {
                var value = this.GetZoomPercentageFromTimestamp(endTime.Value);
                isDifferent |= !this.AreDoubleValuesIdentical(value, this.ZoomRangeEnd);
                ZoomRangeEnd = value;
            }

            return isDifferent;
        }

        private bool AreDoubleValuesIdentical(double first, double second) {
            var dif = Math.Abs(first - second);
            return dif <= 0.001;
        }

        private double GetZoomPercentageFromTimestamp(DateTime timestamp) {
            // These clamps also cover a zero-length range. When both bounds are equal, every
            // timestamp meets one of them, so the division below never sees a zero span.
            if (timestamp <= this.AbsoluteStartTime) {
                return 0.0;
            }

            if (timestamp >= this.AbsoluteEndTime) {
                return 1.0;
            }

            var totalTimeSpan = this.AbsoluteEndTime - this.AbsoluteStartTime;
            var result = (timestamp - this.AbsoluteStartTime).TotalMilliseconds/totalTimeSpan.TotalMilliseconds;
            return result;
        }

        /// <summary>
        /// Called when an absolute bound changes. A side sitting at its edge (start at 0, end at 1)
        /// follows the new bound; any other side keeps its timestamp and gets a new fraction. When
        /// the end is at 1 and the start is not at 0, a later end slides the whole window. Example:
        /// over 0 to 10 s with a zoom of 5 to 10 s, moving the end to 12 s first sets the start
        /// fraction to 5/12. It then shifts the start time by 2 s to 7 s (7/12, about 0.583) and
        /// sets the end time to 12 s, keeping the 5 s width.
        /// </summary>
        private void UpdateZoomRange() {
            updateRangeTimes = false;

            if (this.ZoomRangeStart != 0) {
                this.ZoomRangeStart = this.GetZoomPercentageFromTimestamp(this.ZoomRangeStartTime);
            }
            else {  // Set Slider Start Time to the zoom start time
                this.ZoomRangeStartTime = this.AbsoluteStartTime;
            }

            if (this.ZoomRangeEnd != 1.0) {
                this.ZoomRangeEnd = this.GetZoomPercentageFromTimestamp(this.ZoomRangeEndTime);
            }
            else {  
                // Set Slider End Time to the zoom end time
                if (this.ZoomRangeStart != 0 && this.AbsoluteEndTime > this.ZoomRangeEndTime) {
                    var slideTimeSpan = this.AbsoluteEndTime - this.ZoomRangeEndTime;
                    this.ZoomRangeStartTime += slideTimeSpan;
                    this.ZoomRangeStart = this.GetZoomPercentageFromTimestamp(this.ZoomRangeStartTime);
                }
                this.ZoomRangeEndTime = this.AbsoluteEndTime;
            }

            updateRangeTimes = true;
        }
    }
}
