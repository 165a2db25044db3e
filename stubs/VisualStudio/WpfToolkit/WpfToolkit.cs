// Stands in for the WPF toolkit controls (WPFToolkit: Microsoft.Windows.Controls.Calendar and
// DataGridColumn; Extended WPF Toolkit: IntegerUpDown; WPFToolkit.Input: AutoCompleteBox). The packages
// name them only to have their assemblies loaded, and the batch dialog reads a column's header.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows.Controls
{
    public class Calendar : Control
    {
    }

    public class IntegerUpDown : Control
    {
    }

    public abstract class DataGridColumn : DependencyObject
    {
        public object Header { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class AutoCompleteBox : Control
    {
    }
}
