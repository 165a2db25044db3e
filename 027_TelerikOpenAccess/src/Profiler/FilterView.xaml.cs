/*
 * Wires the filter view's start and end date-time pickers so that the FocusBehavior.IsFocused
 * attached property follows their keyboard focus. It also gives a picker its own culture when that
 * picker's Initialized handler runs. That culture copies the current one but uses fixed long-date
 * and time patterns. The constructor subscribes the same two focus handlers to both pickers, so
 * each handler works out from the sender which picker to update.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using System.Windows;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : UserControl, IFilterView
    {
        public FilterView()
        {
            InitializeComponent();

            // GotFocus and LostFocus are routed events, so these handlers also run when focus
            // moves to or from an element inside the picker, and sender is still the picker.
            this.startTimePicker.GotFocus += TimePicker_GotFocus;
            this.startTimePicker.LostFocus += TimePicker_LostFocus;

            this.endTimePicker.GotFocus += TimePicker_GotFocus;
            this.endTimePicker.LostFocus += TimePicker_LostFocus;
        }

        private void TimePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            Telerik.Windows.Controls.RadDateTimePicker picker = sender as Telerik.Windows.Controls.RadDateTimePicker;
            // A sender that is not a RadDateTimePicker is ignored and the property is left
            // unchanged.
            if (picker == null)
                return;

            picker.SetValue(FocusBehavior.IsFocusedProperty, true);
        }

        private void TimePicker_LostFocus(object sender, RoutedEventArgs e)
        {
            Telerik.Windows.Controls.RadDateTimePicker picker = sender as Telerik.Windows.Controls.RadDateTimePicker;
            if (picker == null)
                return;

            picker.SetValue(FocusBehavior.IsFocusedProperty, false);
        }

        private void RadDateTimePicker_Initialized(object sender, EventArgs e)
        {
            Telerik.Windows.Controls.RadDateTimePicker picker = sender as Telerik.Windows.Controls.RadDateTimePicker;
            
            // A new CultureInfo is built from the current culture's LCID rather than reusing
            // CurrentCulture, so replacing its DateTimeFormat leaves the thread's own culture
            // untouched.
            CultureInfo culture = new CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);
            DateTimeFormatInfo formatInfo = new DateTimeFormatInfo();
            // A brand-new DateTimeFormatInfo carries invariant defaults, and only these two
            // patterns are overridden. The ShortTimePattern "HH" is a 24-hour clock, so no AM/PM
            // marker is needed.
            formatInfo.LongDatePattern = "dddd, MMMM dd, yyyy";
            formatInfo.ShortTimePattern = "HH:mm:ss";
            culture.DateTimeFormat = formatInfo;

            picker.Culture = culture;
        }
    }
}
