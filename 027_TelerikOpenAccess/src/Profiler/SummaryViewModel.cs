/*
 * Exposes a profiler summary as bindable text. SetSummaryData turns a ProfilerSummary into its
 * string form and stores it in Summary, which raises a change notification. When no view is given,
 * a new SummaryDialog is used.
 */
using System;
using Telerik.OpenAccess.Common.UI;
using Telerik.OpenAccess.ProfilerDataAdapter;

namespace Telerik.OpenAccess.Profiler
{
    public class SummaryViewModel : ViewModelBase<Common.UI.IContainerView>
    {
        String summary;

        public SummaryViewModel(IContainerView view) : base(view)
        {
        }

        public SummaryViewModel()
            : this(new SummaryDialog())
        {
        }

        public String Summary
        {
            get
            {
                return this.summary;
            }
            set
            {
                // Notifies on every assignment, even when the text has not changed.
                this.summary = value;
                OnPropertyChanged("Summary");
            }
        }

        public void SetSummaryData(ProfilerSummary summary)
        {
            this.Summary = summary.ToString();
        }
    }
}
