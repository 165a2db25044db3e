// Stand-in for Solution Explorer's selection as Visual Studio's automation object gives it
// (DTE.SelectedItems): the active project's node, from which Add New Item starts.
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace VisualStudioStandIn
{
    public partial class Dte
    {
        public SelectedItems SelectedItems { get { return StandIn.Of<SelectedItems>(new SelectedItemsStandIn(this.solution.ProjectList.Take(1).Select(p => StandIn.Of<SelectedItem>(new SelectedItemStandIn())).ToList())); } }
    }

    public class SelectedItemsStandIn
    {
        private readonly List<SelectedItem> items;

        public SelectedItemsStandIn(List<SelectedItem> items) { this.items = items; }

        public int Count { get { return this.items.Count; } }
        public SelectedItem Item(object index) { return this.items[(int)index - 1]; }
    }

    /// <summary>A project's node: no item.</summary>
    public class SelectedItemStandIn
    {
        public ProjectItem ProjectItem { get { return null; } }
    }
}
