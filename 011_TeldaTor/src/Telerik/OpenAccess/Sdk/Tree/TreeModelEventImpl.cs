/*
 * Carries the node given to DefaultTreeModel notifications; getChild returns exactly that node.
 */
using Telerik.OpenAccess.Sdk.Tree.Events;

namespace Telerik.OpenAccess.Sdk.Tree
{
    sealed class TreeModelEventImpl : TreeModelEvent
    {
        private readonly TreeNode node;

        internal TreeModelEventImpl(TreeNode _node)
        {
            node = _node;
        }

        public TreeNode getChild()
        {
            return node;
        }
    }
}
