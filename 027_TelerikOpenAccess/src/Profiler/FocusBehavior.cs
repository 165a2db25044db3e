using System.Windows;

namespace Telerik.OpenAccess.Profiler
{
    /// <summary>
    /// Attached flag that tells styles whether a control has the keyboard focus.
    /// </summary>
    public static class FocusBehavior
    {
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusBehavior), new PropertyMetadata(false));

        public static bool GetIsFocused(DependencyObject element)
        {
            return (bool)element.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject element, bool value)
        {
            element.SetValue(IsFocusedProperty, value);
        }
    }
}
