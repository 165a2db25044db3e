using System.Collections;

namespace Telerik.OpenAccess.Sdk.Tree
{
	/// <summary>
	/// A node of a tree model: its parent and its children by index.
	/// </summary>
	public interface TreeNode
	{
		TreeNode getChildAt(int childIndex);
		int getChildCount();
		TreeNode getParent();
		int getIndex(TreeNode node);
		bool getAllowsChildren();
		bool isLeaf();
		ICollection children();
	}
}
