using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A RadNumericUpDown that selects its contents 
    /// every time it is up-dated 
    /// </summary>
    public class IntuitiveNumericControl : RadNumericUpDown
    {
        /// <summary>
        /// Change the current value and select all of it 
        /// </summary>
        protected override void ChangeValue(double delta)
        {
            base.ChangeValue(delta);
            // The text is selected after the base change, so the next typed digit replaces the
            // whole value.
            base.SelectAll();
        }

        /// <summary>
        /// Ensure sane value at lost focus 
        /// </summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // An empty value becomes Minimum before the base handler runs. The same check is
            // repeated in OnLostFocus, so whichever event comes first fills it.
            if (!this.Value.HasValue) 
            {
                this.Value = this.Minimum; 
            }
            base.OnLostKeyboardFocus(e);
        }

        protected override void OnLostFocus(System.Windows.RoutedEventArgs e)
        {
            if (!this.Value.HasValue)
            {
                this.Value = this.Minimum;
            }
            base.OnLostFocus(e);
        }
    }
}
