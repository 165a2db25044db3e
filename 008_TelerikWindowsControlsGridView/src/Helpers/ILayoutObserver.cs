using System;

namespace Telerik.Windows.Controls.GridView.Helpers
{
    /// <summary>
    /// Defines an interface that can be implemented by a <see cref="T:System.Windows.DependencyObject"/> in order ot expose
    /// convenient methods that can subscribe to its Measure and Arrange methods.
    /// </summary>
    internal interface ILayoutObserver
    {
        /// <summary>
        /// Adds a subscription to be fired after the OnApplyTemplate method.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        void SubscribeToMeasure(Action action);

        /// <summary>
        /// Adds a subscription to be fired after the ArrangeOverride method.
        /// </summary>
        /// <param name="action">The action to be executed.</param>
        void SubscribeToArrange(Action action);
    }
}
