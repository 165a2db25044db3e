using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// A node of the solution preview tree: the solution object it shows and its children.
    /// </summary>
    public interface IItem
    {
        object OriginalItem { get; set; }

        string Name { get; set; }

        string ToolTip { get; set; }

        Image Image { get; set; }

        Color Foreground { get; set; }

        List<IItem> Items { get; set; }

        bool IsSelected { get; set; }
    }
}
