/*
 * Orders tree nodes for sorting: group nodes by a fixed rank and, within the same rank, by Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Common.UI
{
    class NodeComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Rank difference comes first: a views group (2) against a tables group (1) gives 1,
            // so views sort after tables; any non-group node has rank 0 and sorts before every
            // group.
            int comparer = GetAlphabeticalIndex(x) - GetAlphabeticalIndex(y);
            if (comparer != 0)
            {
                return comparer;
            }
            
            // Both casts assume tree nodes. A non-node argument of rank 0 would make xNode or yNode null
            // here.
            MetaItemTreeNode xNode = x as MetaItemTreeNode;
            MetaItemTreeNode yNode = y as MetaItemTreeNode;

            // Equal ranks fall back to String.CompareTo on Name, which is a culture-sensitive
            // comparison.
            return xNode.Name.CompareTo(yNode.Name);
        }

        private int GetAlphabeticalIndex(object o)
        {
            if (o is GroupTablesTreeNode)
            {
                return 1;
            }

            if (o is GroupViewsTreeNode)
            {
                return 2;
            }

            if (o is GroupStoredProceduresTreeNode)
            {
                return 4;
            }

            if (o is GroupConstraintsTreeNode)
            {
                return 5;
            }

            return 0;
        }
    }
}
