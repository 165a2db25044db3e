/*
 * Represents one table in a merge as a merge item holding the original and merged tree entries. It
 * renders their canonical table names, the action label and what reverse engineering will produce
 * for the table. Its child items, inherited from the base, hold per-column merge entries, and
 * getConstraintColumns looks these up by name to turn a list of relational columns into the
 * matching column merge items.
 */
using System;
using System.Collections;
using TeldaTor.Relational.metadata;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge
{
	
	public class MergeTable:MergeItem
	{
		private TreeLevel2 originalTreeLevel2;
		
		private TreeLevel2 mergedTreeLevel2;
		
		public MergeTable(int action, TreeLevel2 _originalTreeLevel2, TreeLevel2 _treeLevel2):base(action)
		{
			originalTreeLevel2 = _originalTreeLevel2;
			mergedTreeLevel2 = _treeLevel2;
		}
		
		public override System.String getOriginalToString()
		{
			if (originalTreeLevel2 != null)
				return originalTreeLevel2.TableNode.Table.getCanonicName();
			return "";
		}
		
		public override System.String getMergedToString()
		{
			// On REMOVE the merged side is shown blank even if a merged entry exists, matching how
			// the procedure merge item behaves.
			if (mergedTreeLevel2 == null || getAction() == MergeItem.REMOVE)
				return "";
			return mergedTreeLevel2.TableNode.Table.getCanonicName();
		}
		
		public override System.String getReverseEngineeredElement()
		{
			if (mergedTreeLevel2 == null)
				return "";
			
			switch (mergedTreeLevel2.getAction())
			{
				
				case TreeLevel2.IGNORE:  // reverse engineering keeps this table ignored 
					return "Table ignored";
				
				case TreeLevel2.GENERATE:  // reverse engineering generates a class for this table 
					return "class " + mergedTreeLevel2.getGenClass().getName();
				
				case TreeLevel2.MAP_LINK: 
					return "Join table for a collection";
				
				case TreeLevel2.MAP_MAP: 
					return "Join table for a map";
				
				default: 
					return "";
				
			}
		}
		
		public override System.Object getOriginalObject()
		{
			return originalTreeLevel2;
		}
		
		public override System.Object getMergedObject()
		{
			return mergedTreeLevel2;
		}
		
		public override System.String getActionString()
		{
			switch (getAction())
			{
				
				case -1: 
					return "Error";
				
				case MergeItem.SKIP: 
					return "Skipped";
				
				case MergeItem.ADD: 
					// Any table action numerically above GENERATE leaves the label empty, and the
					// MERGE case repeats this check.
					if (mergedTreeLevel2.getAction() > TreeLevel2.GENERATE)
						return "";
					return "Class created";
				
				case MergeItem.REMOVE: 
					return "Class removed";
				
				case MergeItem.MERGE: 
					if (mergedTreeLevel2.getAction() > TreeLevel2.GENERATE)
						return "";
					return "Class merged";
				
				default: 
					return "";
				
			}
		}
		
		/// <summary>
		/// Returns column merge items in the order of srcCols, taking for each column the first
		/// child MergeColumn whose name equals it exactly. Columns without a match are dropped, so
		/// for srcCols [a, b] where only a has a child, the result has one element. Children that
		/// are not column items are passed over.
		/// </summary>
		public virtual MergeColumn[] getConstraintColumns(RelationalColumn[] srcCols)
		{
			ArrayList cols = new ArrayList(srcCols.Length);
			int i;
			for (i = 0; i < srcCols.Length; i++)
			{
				RelationalColumn currCol = srcCols[i];
				System.Collections.IEnumerator childIter = children.GetEnumerator();
				while (childIter.MoveNext())
				{
					MergeItem item = (MergeItem) childIter.Current;
					if ((item as MergeColumn) != null && ((MergeColumn) item).getColumnName().Equals(currCol.name))
					{
						cols.Add(item);
						break;
					}
				}
			}
			MergeColumn[] retVal = new MergeColumn[cols.Count];
			cols.CopyTo(retVal, 0);
			return retVal;
		}
	}
}
