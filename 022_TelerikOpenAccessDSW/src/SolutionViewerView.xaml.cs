/*
 * A WPF user control exported through MEF as the ISolutionViewerView implementation, whose
 * explicit IView.DataContext reads and writes the control's own binding DataContext.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
  /// <summary>
  /// Interaction logic for SolutionViewerView.xaml
  /// </summary>
  [Export(typeof(ISolutionViewerView))]
  public partial class SolutionViewerView : UserControl, ISolutionViewerView
  {
    public SolutionViewerView()
    {
      this.InitializeComponent();
    }

    #region IView Members

    /// <summary>
    /// Callers holding only IView set the data context here, so their value becomes the binding
    /// source for the control's XAML.
    /// </summary>
    object IView.DataContext
    {
      get
      {
        return this.DataContext;
      }
      set
      {
        this.DataContext = value;
      }
    }

    #endregion
  }
}
