/*
 * User control that shows TooltipData supplied through the bindable TooltipDataSource dependency
 * property. Its static constructor also lengthens how long tooltips stay open.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// Interaction logic for SettingsTooltipControl.xaml
    /// </summary>
    public partial class SettingsTooltipControl : UserControl
    {
        static readonly DependencyProperty TooltipDataSourceProperty;

        /// <summary>
        /// Runs once for the type. The ShowDuration override below changes the default for every
        /// UIElement, not only this control, to 60000 ms, so tooltips stay open for 60 seconds
        /// unless an element sets its own value.
        /// </summary>
        static SettingsTooltipControl()
        {
            TooltipDataSourceProperty = DependencyProperty.Register("TooltipDataSource",
                typeof(TooltipData), typeof(SettingsTooltipControl));

            // Workaround to solve the issue that tooltip automatically closes after a limited period of time.
            System.Windows.Controls.ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(UIElement),
                new FrameworkPropertyMetadata(60000));
        }

        public SettingsTooltipControl()
        {
            this.InitializeComponent();
        }

        public TooltipData TooltipDataSource
        {
            get 
            { 
                // Registered without metadata, so the value is null until set and the getter
                // returns null in that case.
                return this.GetValue(TooltipDataSourceProperty) as TooltipData;
            }
            set
            {
                this.SetValue(TooltipDataSourceProperty, value); 
            }
         }
    }
}
