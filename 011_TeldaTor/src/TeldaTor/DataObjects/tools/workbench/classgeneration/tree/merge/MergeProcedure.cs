/*
 * Wraps a pair of stored-procedure nodes, the one before the merge and the one after it, as a
 * merge item. It turns them into the display strings the merge item contract asks for: the
 * procedure names and a label for the merge action.
 */
using System;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using TeldaTor.Relational.metadata;
namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge
{
	public class MergeProcedure:MergeItem
	{
		private ProcedureNode originalProcedureNode;
		
		private ProcedureNode mergedProcedureNode;
		
		public MergeProcedure(int action, ProcedureNode _originalProcedureNode, ProcedureNode _procedureNode):base(action)
		{
			originalProcedureNode = _originalProcedureNode;
			mergedProcedureNode = _procedureNode;
		}
		
		public override System.String getOriginalToString()
		{
			if (originalProcedureNode != null)
				return originalProcedureNode.Name;
			return "";
		}
		
		public override System.String getMergedToString()
		{
			// A removed procedure has no merged side to show, so the merged name is blank even
			// when a merged node was supplied.
			if (mergedProcedureNode == null || getAction() == MergeItem.REMOVE)
				return "";
			return mergedProcedureNode.Name;
		}
		
		public override System.String getReverseEngineeredElement()
		{
			return "";
		}
		
		public override System.Object getOriginalObject()
		{
			return originalProcedureNode;
		}
		
		public override System.Object getMergedObject()
		{
			return mergedProcedureNode;
		}
		
		public override System.String getActionString()
		{
			switch (getAction())
			{
				
				// -1 is handled as an error code alongside the named actions, and any unknown code
				// yields an empty label.
				case -1: 
					return "Error";
				
				case MergeItem.SKIP: 
					return "Skipped";
				
				case MergeItem.ADD: 
					return "Stored Procedure added";
				
				case MergeItem.REMOVE: 
					return "Stored procedure removed";
				
				case MergeItem.MERGE: 
					return "Stored Procedure merged";
				
				default: 
					return "";
				
			}
		}
	}
}
