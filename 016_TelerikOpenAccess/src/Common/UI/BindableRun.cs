using System.Windows;
using System.Windows.Documents;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// A Run whose text can be set by data binding through BoundText.
    /// </summary>
    public class BindableRun : Run 
    {
        /// <summary>
        /// BoundText is a separate dependency property that copies its value into Text whenever it
        /// changes.
        /// </summary>
        private static readonly DependencyProperty
           BoundTextProperty = DependencyProperty.Register("BoundText", typeof(string), typeof(BindableRun), new PropertyMetadata(OnBoundTextChanged));

        /// <summary>
        /// Updates the text of the run when the BoundText property changes
        /// </summary>
        /// <param name="dependencyObject">Dependency object whose BoundText property changed</param>
        /// <param name="eventArgs">Args for the event, e.g. the new value</param>
        private static void OnBoundTextChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            var run = dependencyObject as Run;
            if (run == null) { return; }
            // A value that is not a string becomes null, which clears the run's text.
            run.Text = eventArgs.NewValue as string;
        }
        
        public string BoundText
        {
            get { return this.GetValue(BoundTextProperty) as string; }
            set { this.SetValue(BoundTextProperty, value); }
        }
    }
}
