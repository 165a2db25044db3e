using System.Windows;
using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// This is a groupbox with a clickable header. 
    /// </summary>
    public class GroupBoxWithClickableHeader : GroupBox
    {
        /// <summary>
        /// Shows the groupbox header and disables the 
        /// decorator's hit test visibility. 
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Relies on a template whose root Grid has the Border as its fourth child. Any other
            // layout is skipped silently, so the header stays covered.
            Grid visualGrid = this.GetVisualChild(0) as Grid;
            if (visualGrid != null && visualGrid.Children.Count > 3)
            {
                Border child = visualGrid.Children[3] as Border;
                if (child != null)
                {
                    child.IsHitTestVisible = false;
                }
            }
        }
    }
}
