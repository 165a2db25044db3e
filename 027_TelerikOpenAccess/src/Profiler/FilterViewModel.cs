/*
 * Keeps the filter values for the view, and each setter raises a change every time it is called.
 * The panel's visibility is a read-only Visibility that only SetVisibility changes. Reset sets a
 * new time range and clears the context and parameter values in one call.
 */
using System;
using System.Windows;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// The event filter: time range, context id or name and parameter values (separated by ';').
    /// </summary>
    public class FilterViewModel : ViewModelBase<IFilterView>
    {
        private DateTime? startDateTime;
        private DateTime? endDateTime;
        private string contextId;
        private string contextName;
        private string parameterValues;
        /// <summary>
        /// The panel starts Collapsed, so the filter takes no layout space until
        /// SetVisibility(true) is called.
        /// </summary>
        private Visibility visible = Visibility.Collapsed;

        public FilterViewModel()
            : this(new FilterView())
        {
        }

        public FilterViewModel(IFilterView view)
            : base(view)
        {
        }

        public DateTime? StartDateTime
        {
            get { return startDateTime; }
            // There is no equality check, so assigning the same value still notifies.
            set { startDateTime = value; OnPropertyChanged("StartDateTime"); }
        }

        public DateTime? EndDateTime
        {
            get { return endDateTime; }
            set { endDateTime = value; OnPropertyChanged("EndDateTime"); }
        }

        public string ContextId
        {
            get { return contextId; }
            set { contextId = value; OnPropertyChanged("ContextId"); }
        }

        public string ContextName
        {
            get { return contextName; }
            set { contextName = value; OnPropertyChanged("ContextName"); }
        }

        public string ParameterValues
        {
            get { return parameterValues; }
            set { parameterValues = value; OnPropertyChanged("ParameterValues"); }
        }

        public Visibility Visible
        {
            get { return visible; }
        }

        public void SetVisibility(bool isVisible)
        {
            // True maps to Visible and false to Collapsed, never Hidden.
            visible = isVisible ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged("Visible");
        }

        /// <summary>
        /// Clears the filter and sets the time range to the given one.
        /// </summary>
        public void Reset(DateTime? start, DateTime? end)
        {
            // Reset goes through the properties rather than the fields, so the view receives five
            // changes, one per value.
            StartDateTime = start;
            EndDateTime = end;
            ContextId = null;
            ContextName = null;
            ParameterValues = null;
        }
    }
}
