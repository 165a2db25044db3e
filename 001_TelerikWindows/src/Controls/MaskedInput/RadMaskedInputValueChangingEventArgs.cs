using System.Windows;
using Telerik.Windows;

namespace Telerik.Windows.Controls.MaskedInput
{
    /// <summary>
    /// Provides data for the RadMaskedInputBase.ValueChanging event.
    /// </summary>
    public class RadMaskedInputValueChangingEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the RadMaskedInputValueChangingEventArgs class, using the supplied routed event and source.
        /// </summary>
        /// <param name="newValue">
        /// The new Value of the RadMaskedInputBase.
        /// </param>
        /// <param name="maskedText">
        /// The new MaskedText of the RadMaskedInputBase.
        /// </param>
        /// <param name="routedEvent">
        /// The routed event identifier for the instance of System.Windows.RoutedEventArgs.
        /// </param>
        /// <param name="source">
        /// An alternate source that will be reported when the event is handled.
        /// </param>
        public RadMaskedInputValueChangingEventArgs(object newValue, string maskedText, RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
            // Stored as object because the value type depends on the kind of box: a number, a
            // currency amount, a date or text.
            this.NewValue = newValue;
            this.MaskedText = maskedText;
        }

        /// <summary>
        /// Gets the new value of the RadMaskedInputBase.
        /// It corresponds to the RadMaskedInputBase.BindableValueProperty.
        /// </summary>
        public object NewValue { get; private set; }

        /// <summary>
        /// Gets the new MaskedText of the RadMaskedInputBase.
        /// </summary>
        public string MaskedText { get; private set; }

        /// <summary>
        /// This can be set after construction, unlike NewValue and MaskedText, which are fixed once
        /// the event args are created.
        /// </summary>
        internal object ReverseValue { get; set; }
    }
}
