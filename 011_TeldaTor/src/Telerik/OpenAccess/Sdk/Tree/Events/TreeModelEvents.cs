namespace Telerik.OpenAccess.Sdk.Tree.Events
{
	/// <summary>
	/// Tells which node of a tree model changed.
	/// </summary>
	public interface TreeModelEvent
	{
		TreeNode getChild();
	}

	/// <summary>
	/// Is told of the changes of a tree model.
	/// </summary>
	public interface TreeModelListener
	{
		void treeNodesChanged(TreeModelEvent e);
		void treeNodesInserted(TreeModelEvent e);
		void treeNodesRemoved(TreeModelEvent e);
		void treeStructureChanged(TreeModelEvent e);
	}
}
