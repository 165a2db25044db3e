using Telerik.OpenAccess.Sdk.Tree.Events;

namespace Telerik.OpenAccess.Sdk.Tree
{
	/// <summary>
	/// Default tree model for the tree structure. Keeps track of the
	/// listeners and notifies them when nodes or the structure change.
	/// </summary>
	public class DefaultTreeModel
	{
        /// <summary>
        /// Duplicates are allowed. A listener added twice is notified twice and must be removed
        /// twice.
        /// </summary>
        private readonly System.Collections.Generic.List<TreeModelListener> listeners = new System.Collections.Generic.List<TreeModelListener>();
        #region Event notification

		/// <summary>
		/// Notifies all listeners that a particular node in the tree has changed
		/// </summary>
		/// <param name="node"></param>
		public virtual void nodeChanged(TreeNode node)
		{
            // One event instance is shared by every listener for this notification.
            TreeModelEventImpl evt = new TreeModelEventImpl(node);
			// Count is read on each pass, so a listener added during notification is also called
			// in the same pass.
			for (int i = 0; i < listeners.Count; ++i) 
			{
				(listeners[i]).treeNodesChanged(evt);
			}
		}

		/// <summary>
		/// Notifies all listeners that the structure of the tree below the
		/// specified node has changed.
		/// </summary>
		/// <param name="node"></param>
		public virtual void nodeStructureChanged(TreeNode node) 
		{
            TreeModelEventImpl evt = new TreeModelEventImpl(node);
			for (int i = 0; i < listeners.Count; ++i) 
			{
				(listeners[i]).treeStructureChanged(evt);
			}
		}

		#endregion
        #region Managing listeners
		/** Adds a listener for the TreeModelEvent posted after the tree changes. */
		public virtual void addTreeModelListener(TreeModelListener l) 
		{
			listeners.Add(l);
		}

		/** Replaces all listeners with the given listener for the TreeModelEvent posted after the tree changes. */
		public virtual void setTreeModelListener(TreeModelListener l) 
		{
			// All earlier listeners are dropped, leaving exactly one.
			listeners.Clear();
			listeners.Add(l);
		}

		/** Removes a listener previously added with addTreeModelListener(). */
		public virtual void removeTreeModelListener(TreeModelListener l) 
        {
			// Only the first occurrence is removed; a listener that was never added is ignored.
			int index = listeners.IndexOf(l);
			if ( index != -1) 
			{
				listeners.RemoveAt(index);
			}
		}
		#endregion
        #region Manipulating the tree contents

			/// <summary>
			/// Not used by this model.
			/// </summary>
			/// <param name="node"></param>
			/// <param name="values"></param>
			public virtual void nodesWereInserted(TreeNode node, int[] values)
			{
			}

			/// <summary>
			/// Not used by this model.
			/// </summary>
			/// <param name="node"></param>
			/// <param name="childIndices"></param>
			/// <param name="removedChildren"></param>
			public virtual void nodesWereRemoved(TreeNode node, int[] childIndices, object[] removedChildren)
			{
			}
		#endregion
	}
}
