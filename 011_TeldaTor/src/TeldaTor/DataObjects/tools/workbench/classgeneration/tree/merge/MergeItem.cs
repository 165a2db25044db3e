/*
 * Models a merge tree comparing the original and the merged (reverse-engineered) state of a
 * table's columns, constraints and indexes. Each item carries an action code, its children and its
 * parent. addChildMergeItem links a child, calls the child's updateItem so it can find its
 * original and merged objects through the parent, and promotes the parent to ACTION_MERGE when the
 * child needs work. Column, constraint and index items resolve their objects from the TreeLevel2
 * values that the parent returns as its original and merged objects. They then render display
 * strings and an action label for each side.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;

using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;

using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;
using TeldaTor.Relational.metadata;



namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge
{
    public abstract class MergeItem
    {
        /// <summary>
        /// The codes are ordered so that any value above ACTION_NONE means the item needs work;
        /// ACTION_ERROR is the only value below it.
        /// </summary>
        public const int ACTION_ERROR = -1; 
        public const int ACTION_NONE = 0; 
        public const int ACTION_ADD = 1; 
        public const int ACTION_REMOVE = 2; 
        public const int ACTION_MERGE = 3;
        // The same codes under the names the table, column and procedure merges use.
        public const int MERGE_ERROR = ACTION_ERROR;
        public const int ACTION_NOTHING = ACTION_NONE, SKIP = ACTION_NONE;
        public const int ACTION_NEW = ACTION_ADD, ADD = ACTION_ADD, ADDED = ACTION_ADD;
        public const int ACTION_DELETE = ACTION_REMOVE, REMOVE = ACTION_REMOVE, DELETED = ACTION_REMOVE;
        public const int ACTION_UPDATE = ACTION_MERGE, MERGE = ACTION_MERGE, UPDATED = ACTION_MERGE;
        
        private int action;
        /// <summary>
        /// Subclasses reach the children and parent directly; MergeConstraint, for instance, casts
        /// its parent to MergeTable.
        /// </summary>
        protected internal System.Collections.ArrayList children = new System.Collections.ArrayList();
        protected internal MergeItem parent;

        public abstract string getOriginalToString();
        public abstract string getMergedToString();
        public abstract string getReverseEngineeredElement();
        public abstract Object getOriginalObject();
        public abstract Object getMergedObject();

        public MergeItem(int action)
        {
            this.action = action;
        }

        /// <summary>
        /// A skipped item hides its children by returning an empty enumerator, although the
        /// children stay stored and ToString still includes them.
        /// </summary>
        public virtual System.Collections.IEnumerator getChildItems()
		{
			if (action == ACTION_NONE)
			{
				return new System.Collections.ArrayList().GetEnumerator();
			}
			else
			{
				return children.GetEnumerator();
			}
		}
		
		public virtual void  setAction(int action)
		{
			this.action = action;
		}
		
		public virtual void  setParent(MergeItem parent)
		{
			this.parent = parent;			
        }
		
		public virtual int getAction()
		{
			return action;
		}
        /// <summary>
        /// The base class does nothing here; subclasses use this hook to look up their original and
        /// merged objects through the parent.
        /// </summary>
        public virtual void updateItem()
        {
        }		

        /// <summary>
        /// The order matters: setParent must run before updateItem, because every subclass
        /// updateItem reads the parent. Any child with ADD, REMOVE or MERGE sets this item to
        /// MERGE, except MergeIndex children. This overrides even ADD, REMOVE or ERROR; for
        /// example, a parent at ACTION_ADD that receives an added column becomes ACTION_MERGE.
        /// </summary>
        public virtual void addChildMergeItem(MergeItem mergeItem)
        {
            children.Add(mergeItem);
            mergeItem.setParent(this);
            mergeItem.updateItem();
            if (mergeItem.action > MergeItem.ACTION_NONE && !(mergeItem is MergeIndex))
            {
                action = ACTION_MERGE;//parent need merge                
            }
        }

		public virtual String getActionString()
		{
			switch (action)
			{				
				case ACTION_ERROR:
					return "Error";
				case ACTION_NONE:
					return "Skipped";
				case ACTION_ADD:
					return "Create";
				case ACTION_REMOVE:
					return "Drop";
				case ACTION_MERGE:
					return "Merged";
				default:
					return "";				
			}
		}
		
		/// <summary>
		/// The result is each child's own text, prefixed with a tab and space and concatenated; the
		/// item adds nothing of its own.
		/// </summary>
		public override String ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			
			IEnumerator iter = children.GetEnumerator();
			while (iter.MoveNext())
			{
				MergeItem mergeItem = (MergeItem) iter.Current;
				sb.Append("\t " + mergeItem);
			}
			return sb.ToString();
		}

    }
}



namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge
{
    /// <summary>
    /// Tracks one column by name and resolves the matching generated field in the original and
    /// merged classes.
    /// </summary>
    public class MergeColumn : MergeItem
    {
        private String columnName;
        private GenField originalField;
        private GenField mergedField;
     	
        public MergeColumn(int action, String columnName) : base(action)
        {
            this.columnName = columnName;            
        }
        
        public virtual System.String getColumnName()
        {
            return columnName;
        }
		
        public override void updateItem()
        {
            if (parent != null)
            {
                // Both of the parent's objects are cast to TreeLevel2. When either side has no
                // generated class, that side's field stays null.
                GenClass cl = ((TreeLevel2) parent.getOriginalObject()).getGenClass();				
                originalField = (cl == null) ? (null) : (cl.getField4ColName(columnName, true));
                cl = ((TreeLevel2) parent.getMergedObject()).getGenClass();
                mergedField = (cl == null) ? (null) : (cl.getField4ColName(columnName, true));
            }
        }
        
        public override Object getOriginalObject()
        {
            return originalField;
        }
        
        public override Object getMergedObject()
        {
            return mergedField;
        }
		
        public override String getOriginalToString()
        {
            return getColumnString(originalField);
        }

        public override String getMergedToString()
        {
			return getColumnString(mergedField);
		}

        
        public override String getActionString()
        {
            switch (getAction())
            {
				case ACTION_ERROR:
					return "Error";
                case ACTION_NONE: 
					return "Skipped";
				case ACTION_ADD: 
					// The label is blank when the parent's merged TreeLevel2 reports an action
					// above ACTION_ADD.
					return (((TreeLevel2) parent.getMergedObject()).getAction() > MergeItem.ACTION_ADD) ? ("") : ("Field added");
				case ACTION_REMOVE: 
					return "Field removed";
                case ACTION_MERGE:
					if (((TreeLevel2) parent.getMergedObject()).getAction() > MergeItem.ACTION_ADD)
						return "";
					else if (mergedField.getAction() == GenProperty.ACTION_REFERENCE_FIELD)
						return "Replaced with a reference field";
					else
						return "Field merged";
				default: 
					return "";
            }
        }

		/// <summary> Gets the column name plus database informations as a string. </summary>
		/// <param name="genField"> the associated column or null.
		/// </param>
		private String getColumnString(GenField genField)
		{
            if (genField == null)
            {
                return "";
            }
			RelationalColumn jdbcColumn = genField.Column;
			if (jdbcColumn == null)
			{
				jdbcColumn = genField.getGenClass().getTreeLevel2().TableNode.getJdbcColumn(columnName);
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(jdbcColumn.name);
			sb.Append('(');
			if (jdbcColumn.pk)
			{
				sb.Append("PK, ");
			}
			if (jdbcColumn.foreignKey)
			{
				sb.Append("FK, ");
			}
			sb.Append(jdbcColumn.sqlType);
			if (jdbcColumn.length != 0 || jdbcColumn.scale != 0)
			{
				sb.Append('(');
				sb.Append(jdbcColumn.length);
				if (jdbcColumn.scale != 0)
				{
					sb.Append(',');
					sb.Append(jdbcColumn.scale);
				}
				sb.Append(')');
			}
			sb.Append((jdbcColumn.IsNullable)?" ,null":" ,not null");
			sb.Append(')');
			return sb.ToString();
		}
		
        public override String getReverseEngineeredElement()
        {
            // reverse engineered source string
            if (mergedField == null)
            {
                return "";
            }
            else if (mergedField.getGenClass().isFieldIgnored(mergedField))
            {
                return "Column is not mapped";
            }
            else
            {
                return mergedField.getFieldDeclaration().Trim();
            }
        }
        
        /// <summary>
        /// Replaces the merged field and sets MERGE on this item only, without promoting the
        /// parent.
        /// </summary>
        public virtual void  setReferenceField(GenField field)
        {
            this.mergedField = field;
            setAction(ACTION_MERGE);
        }
    }
}



namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge
{
    /// <summary>
    /// Tracks one constraint by name. When the constraint is new and has a reference field, it
    /// marks its source columns as replaced by that field.
    /// </summary>
    public class MergeConstraint : MergeItem
    {
        private String constraintName;
        private RelationalConstraint originalConstraint;
        private RelationalConstraint mergedConstraint;
        private GenField refField;

        public MergeConstraint(int action, String constraintName, GenField refField) : base(action)
        {
            this.constraintName = constraintName;
            this.refField = refField;
        }
        
        public override void  updateItem()
        {
            if (parent != null)
            {
                // Unlike MergeColumn, this assumes both TreeLevel2 values have a generated class.
                // Each side's constraint is looked up by name and may be null.
                RelationalTable jdbcTable = ((TreeLevel2) parent.getOriginalObject()).getGenClass().getJdbcTable();
                originalConstraint = (jdbcTable == null) ? (null) : (jdbcTable.getJdbcConstraint(constraintName));
                jdbcTable = ((TreeLevel2) parent.getMergedObject()).getGenClass().getJdbcTable();
                mergedConstraint = (jdbcTable == null) ? (null) : (jdbcTable.getJdbcConstraint(constraintName));
                // In this branch the parent must be a MergeTable and mergedConstraint must be
                // non-null, because its source columns are read to find the column items.
                if (getAction() == MergeItem.ACTION_ADD && refField != null)
                {
                    foreach (MergeColumn actColumn in ((MergeTable)parent).getConstraintColumns(mergedConstraint.srcCols))
                    {
                        actColumn.setReferenceField(refField);
                    }
                }
            }
        }
        
        public override Object getOriginalObject()
        {
            return originalConstraint;
        }
         
        /// <summary>
        /// This returns the reference field rather than the merged constraint, and null outside the
        /// new-with-reference-field case, even though getMergedToString still renders the merged
        /// constraint.
        /// </summary>
        public override Object getMergedObject()
        {
            if (getAction() == MergeItem.ACTION_ADD && refField != null)
            {
                return refField;
            }
            else
            {
                return null;
            }
        }

        public override String getOriginalToString()
        {
            return getConstraintString(originalConstraint);
        }
        
        public override String getMergedToString()
        {
            return getConstraintString(mergedConstraint);
        }

        public override String getReverseEngineeredElement()
        {
            if (refField != null)
            {
                return refField.getFieldDeclaration().Trim();
            }
            else
            {
                return "";
            }
        }
        
        public override String getActionString()
        {
            switch (getAction())
            {
				case ACTION_ERROR:
					return "Error";
				case ACTION_NONE: 
					return "Skipped";
                // The only non-blank label besides Error and Skipped is for a new constraint that
                // created a reference field.
                case ACTION_ADD: 
                    return (refField == null) ? ("") : ("Reference field created");
				case ACTION_REMOVE: 
					return "";
                case ACTION_MERGE:
					return "";
                default: 
					return "";
            }
        }

		/// <summary> Gets the constraint plus database informations as a string. </summary>
		/// <param name="constraint"> the associated Constraint or null.
		/// </param>
		private String getConstraintString(RelationalConstraint constraint)
		{
			if (constraint == null)
			{
				return "";
			}
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(constraint.name);
			sb.Append('(');
            sb.Append(RelationalColumn.toNameString(constraint.srcCols));
            sb.Append(')');
			
			if (constraint.dest != null)
			{
				sb.Append(" references ");
				sb.Append(constraint.dest.getCanonicName());
				sb.Append('(');
                sb.Append(RelationalColumn.toNameString(constraint.dest.pk));
                sb.Append(")");
			}
			return sb.ToString();
		}
		
    }
}



namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge
{
    /// <summary>
    /// Tracks one index by name. Adding it to a parent never promotes the parent to MERGE, and it
    /// has no reverse-engineered element.
    /// </summary>
    public class MergeIndex : MergeItem
    {
        private RelationalIndex originalIndex;
        private RelationalIndex mergedIndex;
        internal String indexName;

        public MergeIndex(int action, String indexName) : base(action)
        {
            this.indexName = indexName;
        }

        public override void updateItem()
        {
            if (parent != null)
            {
                // Both TreeLevel2 values must have a generated class; a side whose class has no
                // table gets a null index.
                RelationalTable jdbcTable = ((TreeLevel2) parent.getOriginalObject()).getGenClass().getJdbcTable();
                originalIndex = (jdbcTable == null) ? (null) : (jdbcTable.getJdbcIndex(indexName));
                jdbcTable = ((TreeLevel2) parent.getMergedObject()).getGenClass().getJdbcTable();
                mergedIndex = (jdbcTable == null) ? (null) : (jdbcTable.getJdbcIndex(indexName));
            }
        }
        
        public override Object getOriginalObject()
        {
            return originalIndex;
        }
         
        public override Object getMergedObject()
        {
            return mergedIndex;
        }

        public override String getOriginalToString()
        {
			// A missing index on either side renders as an empty string rather than null.
			if (originalIndex != null)
			{
				return originalIndex.ToString();
			}
			else
			{
				return "";
			}
        }
        
        public override String getMergedToString()
        {			
			if (mergedIndex != null)
			{
				return mergedIndex.ToString();
			}
			else
			{
				return "";
			}
        }
        
        public override String getReverseEngineeredElement()
        {
            return "";
        }
    }
}
