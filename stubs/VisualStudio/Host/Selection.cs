// Stand-in for Solution Explorer's selection as Visual Studio's automation object gives it
// (DTE.SelectedItems): the active project's node, from which Add New Item starts; and Solution
// Explorer's hierarchy (DTE2.ToolWindows.SolutionExplorer, a UIHierarchy), whose selected node is
// the item of the document the user works in, else the active project.
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace VisualStudioStandIn
{
    public partial class Dte
    {
        public SelectedItems SelectedItems { get { return StandIn.Of<SelectedItems>(new SelectedItemsStandIn(this.solution.ProjectList.Take(1).Select(p => StandIn.Of<SelectedItem>(new SelectedItemStandIn())).ToList())); } }
        public UIHierarchy SolutionExplorer { get { return StandIn.Of<UIHierarchy>(new UIHierarchyStandIn(this)); } }
        /// <summary>The window that has the focus: Solution Explorer, from whose context menu a project's or an item's commands run.</summary>
        public Window ActiveWindow { get { return this.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer); } }
    }

    public class UIHierarchyStandIn
    {
        private readonly Dte dte;

        public UIHierarchyStandIn(Dte dte) { this.dte = dte; }

        public Window Parent { get { return this.dte.Windows.Item(EnvDTE.Constants.vsWindowKindSolutionExplorer); } }

        /// <summary>As Visual Studio tracks the active item: the open document's item, else the active project; none without either.</summary>
        public object SelectedItems
        {
            get
            {
                object selected = this.dte.ActiveDocument != null ? this.dte.ActiveDocument.ProjectItem : (object)this.dte.SolutionObject.ProjectList.FirstOrDefault();
                return selected == null ? new object[0] : new object[] { StandIn.Of<UIHierarchyItem>(new UIHierarchyItemStandIn(selected)) };
            }
        }
    }

    /// <summary>A node of Solution Explorer: a project or a project item.</summary>
    public class UIHierarchyItemStandIn
    {
        public UIHierarchyItemStandIn(object node) { this.Object = node; }

        public object Object { get; }
        public string Name { get { return this.Object is Project ? ((Project)this.Object).Name : ((ProjectItem)this.Object).Name; } }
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
