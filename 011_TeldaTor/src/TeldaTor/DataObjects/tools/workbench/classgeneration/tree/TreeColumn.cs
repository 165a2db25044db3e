using System;
using System.Collections;
using Telerik.OpenAccess.Sdk.Tree;
using TeldaTor.Relational.metadata;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree {

    /// <summary>
    /// Represents a node that holds a metadata.Column.
    /// </summary>
	
    public class TreeColumn: TreeNode
	{
        /// <summary>
        /// The column shown by this leaf node. It is never null-checked here, so ToString fails if
        /// it was constructed with null.
        /// </summary>
        private RelationalColumn relationalColumn;	
        /// <summary>
        /// Used only to reach the tree parent. The column's own table is not consulted.
        /// </summary>
        private TableNode tableNode;

        /// <summary>
        /// Creates a new Column node belonging to a metadata.Tabler from
        /// the tabel node and given metadata.Column.
        /// </summary>
        /// <param name="tableNode">The table to which this column belongs.</param>
        /// <param name="relationalColumn">The metadata.Column for this node</param>
		
        public TreeColumn(TableNode tableNode, RelationalColumn relationalColumn)
            : base() 
		{
			this.relationalColumn = relationalColumn;
            this.tableNode = tableNode;
		}
		
        /// <summary>
        /// Returns the JDBC column corresponding to this node.
        /// </summary>
        /// <returns>The column held by this node.</returns>

        public virtual RelationalColumn getJdbcColumn() {
		    // Returns the same instance passed to the constructor, not a copy.
		    return relationalColumn;
		}

        /// <summary>
        /// Returns the name of the column as a string representation for this node.
        /// </summary>
        /// <returns>Name of the column.</returns>
    
        public override String ToString() {
		    // The node's label is just the column name, without the table name.
		    return relationalColumn.name;
		}
		
        /// <summary>
        /// Always returns -1. A column node cannot have any children.
        /// </summary>
        /// <param name="node">TreeLevel2 node.</param>
        /// <returns>-1 always.</returns>

        public virtual int getIndex(TreeNode node) {
		    return -1;
		}
		
        /// <summary>
        /// Always returns null. A column node cannot have any children.
        /// </summary>
        /// <param name="childIndex">Index of the child to return.</param>
        /// <returns>null always.</returns>

       public virtual TreeNode getChildAt(int childIndex) {
		    return null;
		}

        /// <summary>
        /// Always returns 0. A column node cannot have any children.
        /// </summary>
        /// <returns>0 always.</returns>
    
        public virtual int getChildCount() {
		    return 0;
		}
		
        /// <summary>
        /// Returns the parent node that holds this node, taken from the table node.
        /// </summary>
        /// <returns>Parent node of the table node.</returns>	    

        public virtual TreeNode getParent() {
		    // The parent is the class node that owns the table node, not the table node itself.
		    // This means columns show up directly under the class in the tree.
		    return tableNode.getTreeLevel2();
		}
		
        /// <summary>
        /// Always returns false. A column node cannot have any children.
        /// </summary>
        /// <returns>false always.</returns>

       	public virtual bool getAllowsChildren() {			
		    return false;
		}
		
        /// <summary>
        /// Always returns true.
        /// </summary>
        /// <returns>true always.</returns>

       	public virtual bool isLeaf() {
		    // Together with getChildCount returning 0 and children returning null, this makes the
		    // node a fixed leaf. Callers must handle a null children collection instead of an
		    // empty one.
		    return true;
	   }

        /// <summary>
        /// Always returns null. A column node cannot have any children.
        /// </summary>
        /// <returns>null always.</returns>
     
         public virtual ICollection children() {
		    return null;
		}		
	}
}
