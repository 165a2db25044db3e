/*
 * A user control wrapping a tree view. After loading, it finds the tree's ScrollViewer and makes
 * it focusable. When the mouse enters the tree, keyboard focus moves to that scroll viewer. The
 * IView DataContext is implemented by forwarding to the control's own DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.OpenAccess.Common.UI
{
	/// <summary>
	/// This is a UserControl that shows a tree-based view of the mapping information for a model 
	/// </summary>
    public partial class RelationalTreeView : UserControl, IRelationalTreeView
	{
        public RelationalTreeView()
        {
            this.InitializeComponent();
            this.Loaded += RelationalTreeView_Loaded;
        }

        private void RelationalTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded because the tree's template children do not exist before the
            // control is loaded.
            scrollViewer = GetTreeScrollViewer(this.treeView);
            if (scrollViewer != null)
            {
                scrollViewer.Focusable = true;                
            }
        }

        private ScrollViewer GetTreeScrollViewer(TreeView treeView)
        {
            if (treeView == null)
            {
                return null;
            }

            if (VisualTreeHelper.GetChildrenCount(treeView) == 0)
            {
                return null; 
            }

            // The search goes two levels down: the tree's first visual child, then that child's
            // first child. If that second child is not a ScrollViewer, the result is null.
            DependencyObject border = VisualTreeHelper.GetChild(treeView, 0); 
            if (border != null)
            {
                return VisualTreeHelper.GetChild(border, 0) as ScrollViewer;
            }

            return null;
        }

		private void TreeView_MouseEnter(object sender, MouseEventArgs e)
		{
			// The field stays null until Loaded finds a scroll viewer; until then, entering the
			// tree moves no focus.
			if (this.scrollViewer != null)
			{
                this.scrollViewer.Focus();
			}
		}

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

        private ScrollViewer scrollViewer; 
    }
}
