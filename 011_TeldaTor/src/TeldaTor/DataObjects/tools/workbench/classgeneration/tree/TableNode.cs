/*
 * Presents one relational table as an inner node of a tree whose children are TreeColumn nodes,
 * one per column of the table, built once in the constructor. The parent is the TreeLevel1 root
 * passed in. Child access and child counts read the same list, and lookups by column name scan it
 * from the start.
 */
using System;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree
{
	
	using System;
	using System.Collections;
	
	using RelationalColumn = TeldaTor.Relational.metadata.RelationalColumn;
	using RelationalTable = TeldaTor.Relational.metadata.RelationalTable;
	using TreeNode = Telerik.OpenAccess.Sdk.Tree.TreeNode;
	
	/// <summary>
	/// Used to make the tree.
	/// </summary>
	public class TableNode:TreeNode
	{
		/// <summary>
		/// Returned by getParent, so every table node reports this root as its parent.
		/// </summary>
		private TreeLevel1 treeRoot;
		private RelationalTable relationalTable;
		/// <summary>
		/// Only stored and handed back through the accessors; nothing else in this class reads it.
		/// </summary>
		private TreeLevel2 treeLevel2;
		/// <summary>
		/// Holds the TreeColumn children in the same order as relationalTable.cols, so child index
		/// i matches column i.
		/// </summary>
		private System.Collections.ArrayList cols = new System.Collections.ArrayList();
		
		public TableNode(TreeLevel1 treeRoot, RelationalTable relationalTable)
		{
			this.treeRoot = treeRoot;
			this.relationalTable = relationalTable;
			
			// Each column gets one child, so for a table with 3 columns getChildCount returns 3
			// and getChildAt(2) wraps cols[2].
			for (int i = 0; i < relationalTable.cols.Length; i++)
			{
				RelationalColumn relationalColumn = relationalTable.cols[i];
				cols.Add(new TreeColumn(this, relationalColumn));
			}
		}

		public virtual System.Collections.ArrayList getCols()
		{
			return cols;
		}

		public virtual RelationalTable Table
		{
			get
			{
				return relationalTable;
			}
			
		}

		public override System.String ToString()
		{
			return relationalTable.getCanonicName();
		}

		public virtual int getIndex(TreeNode node)
		{
			// IndexOf compares with Equals and returns -1 when the node is not one of this table's
			// columns.
			return cols.IndexOf(node);
		}

		public virtual TreeNode getChildAt(int childIndex)
		{
			// An index outside 0 to getChildCount()-1 makes the ArrayList throw
			// ArgumentOutOfRangeException.
			return (TreeNode) cols[childIndex];
		}

		public virtual int getChildCount()
		{
			return cols.Count;
		}

		public virtual TreeNode getParent()
		{
			return treeRoot;
		}

		public virtual bool getAllowsChildren()
		{
			return true;
		}

		public virtual bool isLeaf()
		{
			return false;
		}

		public virtual System.Collections.ICollection children()
		{
			// Returns a new list, so changes a caller makes to it do not change this node's
			// children.
			return new System.Collections.ArrayList(cols);
		}
		
		public virtual TreeLevel2 getTreeLevel2()
		{
			return treeLevel2;
		}
		
		public virtual void  setTreeLevel2(TreeLevel2 treeLevel2)
		{
			this.treeLevel2 = treeLevel2;
		}
		
		/// <summary>
		/// Scans the children in column order and returns the first column whose name matches
		/// exactly, with case counting; returns null when no column matches.
		/// </summary>
		public virtual RelationalColumn getJdbcColumn(System.String columnName)
		{
			System.Collections.IEnumerator colIterator = cols.GetEnumerator();
			while (colIterator.MoveNext())
			{
				TreeColumn col = (TreeColumn) colIterator.Current;
				if (col.getJdbcColumn().name.Equals(columnName))
				{
					return col.getJdbcColumn();
				}
			}
			
			
			return null;
		}
		
		/// <summary>
		/// Uses the same search as getJdbcColumn but returns the tree node rather than its column.
		/// </summary>
		public virtual TreeColumn getTreeColumn(System.String columnName)
		{
			System.Collections.IEnumerator colIterator = cols.GetEnumerator();
			while (colIterator.MoveNext())
			{
				TreeColumn col = (TreeColumn) colIterator.Current;
				if (col.getJdbcColumn().name.Equals(columnName))
				{
					return col;
				}
			}
			
			
			return null;
		}
	}
}
