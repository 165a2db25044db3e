using System.Collections.Generic;
using System;
using System.Collections;
using System.Text;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.type;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using TeldaTor.DataObjects.tools.workbench.model;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Tree.Events;
using Telerik.OpenAccess.Sdk.Tree;
using TeldaTor.Relational.sql;
using TeldaTor.metadata;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree
{
	/// <summary> The second level of a <see cref="TreeGenModel">Workbench Tree</see>.						<br/>
	/// It lets you select the mode of how the current database table is used in your domain model.		<br/>
	/// This can be <b>Ignore</b>, <b>as Class</b>, <b>as Link Table</b> or <b>as Mapping Table</b>.	<br/><br/>
	/// 
	/// <see cref="TreeLevel2"/> uses VirtualNode <see cref="treeNode"/> to decide what to show and act,
	/// so this is actually a "visible wrapper".											<br/>
	/// This node, can either contain a Table from <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenClass.Table"/>
	/// or from <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField.getLinkData()">LinkData</see>,
	/// depending on the current mode.														<br/><br/>
	/// 
	/// <b>Ignore</b>																		<br/>
	/// This table won't be mapped at all.													<br/><br/>
	/// 
	/// <b>as Class</b>																		<br/>
	/// The table is mapped to a regular class in your domain model.						<br/><br/>
	/// 
	/// <b>as Link Table</b>																<br/>
	/// The table is used as a N:M relation to link together <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenClass">classes</see>.
	/// This is good for tables without a class but with et least 2 columns both having a foreign key to some class.
	/// You'll get a M:N relation in your domain, without a class. However, there are also
	/// different ways creating such a relation or to connect tables with classes.	<br/><br/>
	/// 
	/// <b>as Mapping Table</b>																<br/>
	/// The table is used to map a 1:N (usually 2:N) relation to a class.					<br/>
	/// For example if you already have two classes Person and Address, you might want to	<br/>
	/// connect many persons to within an address, but also many addresses to one person.	<br/>
	/// Actually a 1:N relation, but you might want to have a reference to the address from	<br/>
	/// the persons. You can do this by referencing to a Address class, or you can have		<br/>
	/// some mapping in a table containing a foreign key to the address and a foreign key	<br/>
	/// to the person. Somethink like an old school pointer in a file.						<br/>
	/// 
	/// <br/><br/>
	/// <see cref="TreeLevel1">A <b>TreeLevel1</b></see> leads you to a <see cref="TreeLevel2">TreeLevel2</see>.							
	/// </summary>
	public class TreeLevel2 : TreeNode, TreeModelListener
	{
		/// <summary>Do nothing.</summary>
		public const int ACTION_IGNORE = 0;
		/// <summary>Turns the node into a class.</summary>
		public const int ACTION_CLASS = 1;
		/// <summary>Turns the node into a N:M relation as link table.</summary>
		public const int ACTION_LINK = 2;
		/// <summary>Modifies the mapping of a existing class with some 1:N relation.</summary>
		public const int ACTION_MAP = 3;
		/// <summary>The same modes under the names the model and the merge use.</summary>
		public const int NO_ACTION = ACTION_IGNORE, IGNORE = ACTION_IGNORE;
		public const int MAP_CLASS = ACTION_CLASS, GENERATE = ACTION_CLASS;
		public const int MAP_LINK = ACTION_LINK;
		public const int MAP_MAP = ACTION_MAP;
		
		private readonly TreeLevel1 treeLevel1;
		
		/// <summary>
		/// The visible wrapper.
		/// Represents the current selected mode for the database table.
		/// The node can either contain a table from <see cref="GenClass.Table"/>
		/// or from <see cref="GenField.getLinkData()">LinkData</see>, depending on mode.
		/// </summary>
		private TreeNode treeNode;
		
		/// <summary>Contains the database table for this node.</summary>
		private TableNode tableNode;
		
		/// <summary>The connected <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenClass">GenClass</see> if any.</summary>
		private GenClass genClass;
		
		/// <summary>The current action; see the available static (ACTION_*) fields</summary>
		private int action;
		
		/// <summary>The <see cref="model">parent model</see></summary>
		private TreeGenModel model;
		
		/// <summary>The connected <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField">GenField</see> if it's a link table.</summary>
		private GenField linkField;
		
		/// <summary>The connected <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField">GenField</see> if it's a mapping table.</summary>
		private GenField mapField;
			
		/// <summary>The connected <see cref="TeldaTor.DataObjects.tools.workbench.model.MdClass">MdClass</see> for merged models</summary>
		private MdClass mdClass;
		
		/// <summary>If a <see cref="TeldaTor.DataObjects.tools.workbench.model.MdClass">MdClass</see> is used, and we have a complete mapped mdField, this is where we store it</summary>
		private MdField mdField;
		
		/// <summary>When merging, the level2 can be locked, so that it is not affected</summary>
		private bool locked;
		
		/// <summary>If prcedure changed fire an update, this is set to false to prevent odd update, when loading a model</summary>
		private bool fireProcedureChanges;
		
		/// <summary>Holds a collection of exceptions, that were caught while mapping the current tableNode.</summary>
		private readonly List<Exception> errors = new List<Exception>();
		
		/// <summary>Holds the procedureMappings showing, how this table will be mapped to procedures.</summary>
		private readonly Dictionary<ProcedureMapping.Operation, ProcedureMapping> procedureMappings = new Dictionary<ProcedureMapping.Operation, ProcedureMapping>(3);
			
		/// <summary>
		/// Creates a new level2 node.
		/// </summary>
		/// <param name="model">The parent <see cref="model">model</see>.</param>
		/// <param name="treeLevel1">The parent <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.tree.TreeLevel1">TreeLevel1</see> node.</param>
		/// <param name="tableNode">The connected <see cref="TableNode">table node</see>.</param>
		/// <param name="treeClass">The connected <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenClass">generated class</see>.</param>
		public TreeLevel2(TreeGenModel model, TreeLevel1 treeLevel1, TableNode tableNode, GenClass treeClass)
		{
			this.model = model;
			this.treeLevel1 = treeLevel1;
			
			treeNode = tableNode;
			this.tableNode = tableNode;
			genClass = treeClass;
			
			treeClass.setTreeLevel2(this);
			tableNode.setTreeLevel2(this);
			
			model.addTreeModelListener(this);
		}
		
		/// <summary>
		/// Used for unknown tables and views, not yet support by OpenAccess mapping.
		/// The current node will only be a Table with no special actions.
		/// </summary>
		/// <param name="treeNode">The table contained inside this node.</param>
		public TreeLevel2(TableNode treeNode)
		{
			this.treeNode = treeNode;
			tableNode = treeNode;
		}
		
		/// <summary> The contained or current table of the model or created one as link table. </summary>
		public virtual TableNode TableNode
		{
			get
			{
				return tableNode;
			}
		} 

		/// <summary> Sets a new table node (or rather table)</summary>
		public virtual void  setTreeTable(TableNode _tableNode)
		{
			tableNode = _tableNode;
		}

		/// <summary>Returns the current class</summary>
		public virtual GenClass getGenClass()
		{
			return genClass;
		}

		/// <summary>Sets a new class</summary>
		public virtual void  setGenClass(GenClass _genClass)
		{
			genClass = _genClass;
		}
		
		/// <summary>Returns the current node (mode)</summary>
		public virtual TreeNode getTreeNode()
		{
			return treeNode;
		}
		
		/// <summary>Sets a new node (mode)</summary>
		public virtual void  setTreeNode(TreeNode _treeNode)
		{
			treeNode = _treeNode;
		}
		
		/// <summary>Returns the current mode</summary>
		public virtual int getAction()
		{
			return action;
		}
		
		/// <summary>Sets a new mode</summary>
		public virtual void  setAction(int _action, bool update)
		{
			// A locked node or a repeated mode is a no-op; otherwise any mode change drops all
			// procedure mappings, because they belong to the previous mapping of the table.
			if (locked || action == _action)
				return ;
			
			action = _action;
			
			ResetProcedureMapping(null);
			
			IList list;
			// Each mode detaches the link and map fields it does not use from their class, and
			// every mode except class removes the generated class from the parent's class list, so
			// only class mode contributes a class.
			switch (_action)
			{
			
				case ACTION_IGNORE: 
				
					// use tableNode as visual replacement
					treeNode = tableNode;
					treeLevel1.getAllClasses().Remove(genClass);
					if (linkField != null)
						linkField.setGenClass(null);
					if (mapField != null)
						mapField.setGenClass(null);
					break;
				
				
				case ACTION_CLASS: 

					// use class as visual replacement
					treeNode = genClass;
					list = treeLevel1.getAllClasses();
					// Guarded so switching back to class mode never adds the same class twice.
					if (!list.Contains(genClass))
						list.Add(genClass);

					if (linkField != null)
						linkField.setGenClass(null);
					if (mapField != null)
						mapField.setGenClass(null);
					break;
				
				
				case ACTION_LINK: 
				
					// use linkField as visual replacement
					treeNode = getLinkField();
					treeLevel1.getAllClasses().Remove(genClass);
					if (mapField != null)
						mapField.setGenClass(null);
					break;
				
				
				case ACTION_MAP: 
				
					// use mapField as visual replacement
					treeNode = getMapField();
					treeLevel1.getAllClasses().Remove(genClass);
					if (linkField != null)
						linkField.setGenClass(null);
					break;
				
				
				default: 
					// The action is already stored and the procedure mappings already cleared when
					// an unknown value throws here.
					throw new Exception("Invalid action");
				
			}
			
			// Passing false lets bulk callers change several nodes and refresh the tree once.
			if (update)
			{
				model.nodeChanged(this);
				model.nodeStructureChanged(this);
			}
		}

		/// <summary>Sets a new mode</summary>
		public virtual void  setAction(int _action)
		{
			setAction(_action, true);
		}
			
		/// <summary> Sets the parent model. </summary>
		public virtual void  setModel(TreeGenModel treeGenModel)
		{
			model = treeGenModel;
		}
		
		
		/// <summary>Does only return the table name and a prefix for the current mode</summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(tableNode.Table.getCanonicName());
			switch (action)
			{
				
				case ACTION_CLASS:
					sb.Append(" (");
					sb.Append(genClass.getName());
					sb.Append(")");
					break;
				
				case ACTION_LINK: 
					sb.Append(" (");
					if (getLinkField().getGenClass() != null)
					{
						sb.Append(getLinkField().getGenClass().getName());
						sb.Append('.');
					}
					sb.Append(getLinkField().getName());
					sb.Append(")");
					break;
					
				case ACTION_MAP:
					sb.Append(" (");
					if (getMapField().getGenClass() != null)
					{
						sb.Append(getMapField().getGenClass().getName());
						sb.Append('.');
					}
					sb.Append(getMapField().getName());
					sb.Append(")");
					break;
			}
			return sb.ToString();
		}
		
		
		/// <summary>Returns the <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField">GenField</see> representing the Field to create a N:M relation</summary>
		public virtual GenField getLinkField()
		{
			if (linkField == null)
			{
				// Created on first use and kept, so mode switches away from link and back reuse
				// the same field and its settings.
				linkField = new GenField(this, "link");
				linkField.setGenType(new GenListType(linkField, new GenDefaultType(typeof (System.Object))));
				linkField.setAction(GenField.ACTION_LIST_FIELD);
			}
			
			return linkField;
		}
	
		/// <summary>Returns the <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.codegen.GenField">GenField</see> representing the Field to create 1:N relation</summary>
		public virtual GenField getMapField()
		{
			if (mapField == null)
			{
				mapField = new GenField(this, "map");
				mapField.setGenType(new GenMapType(mapField));
				mapField.setAction(GenField.ACTION_MAP_FIELD);
			}
			
			return mapField;
		}
		
		// TreeNode implementation, passing all actions to the visible node
		
		public virtual TreeNode getChildAt(int childIndex)
		{
			// A locked node shows no children, so the wrapped node is not expanded while it is
			// kept out of a merge.
			if (!locked)
				return treeNode.getChildAt(childIndex);
			
			return null;
		}
		
		public virtual int getChildCount()
		{
			if (!locked)
				return treeNode.getChildCount();
			
			return 0;
		}
		
		public virtual TreeNode getParent()
		{
			return treeLevel1;
		}
		
		public virtual int getIndex(TreeNode node)
		{
			if (!locked)
				return treeNode.getIndex(node);
			
			return - 1;
		}
		
		public virtual bool getAllowsChildren()
		{
			return !locked && treeNode.getAllowsChildren();
		}
		
		public virtual bool isLeaf()
		{
			return locked || treeNode.isLeaf();
		}
		
		public virtual System.Collections.ICollection children()
		{
			if (!locked)
				return treeNode.children();
			
			return null;
		}
		/// <summary> Gets the parent <see cref="model">TreeGenModel</see> </summary>
		public virtual TreeGenModel Model
		{
			get
			{
				return this.model;
			}
		} 

		/// <summary> Returns true if any procedure mapping exists for this table. </summary>
		public bool UseProcedures
		{
			get
			{
				return procedureMappings.Count > 0;
			}
		}

		// TreeModelListener implementation
		
		public virtual void  treeNodesChanged(TreeModelEvent e)
		{
			TreeNode child = e.getChild();
			if (child == null)
				return ;
			
			if (child == linkField)
			{
				model.nodeChanged(this);
				return ;
			}
			
			if (child == mapField)
			{
				model.nodeChanged(this);
				return ;
			}
		}
		
		public virtual void  treeNodesInserted(TreeModelEvent e)
		{
		}

		public virtual void  treeNodesRemoved(TreeModelEvent e)
		{
		}

		public virtual void  treeStructureChanged(TreeModelEvent e)
		{
		}
		

		/// <summary>Returns a string representation, that is used for the name on the node</summary>
		public virtual System.String getText()
		{
			StringBuilder sb = new StringBuilder();
			
			if (locked)
			{
			    if (mdClass != null)
			    {
			        sb.Append(mdClass.getName());
			    }

			    if (mdClass != null && mdField != null)
			    {
			        sb.Append('.');
			    }

			    if (mdField != null)
			    {
			        sb.Append(mdField.getName());
			    }

			    return sb.ToString();
			}
			
            switch (action)
			{
			    case ACTION_CLASS:
			        sb.Append(genClass.getName());
			        break;

			    case ACTION_LINK:
			        if (getLinkField().getGenClass() != null)
			        {
			            sb.Append(getLinkField().getGenClass().getName());
			            sb.Append('.');
			        }

			        sb.Append(getLinkField().getName());
			        break;

			    case ACTION_MAP:
			        if (getMapField().getGenClass() != null)
			        {
			            sb.Append(getMapField().getGenClass().getName());
			            sb.Append('.');
			        }

			        sb.Append(getMapField().getName());
			        break;
			}

			return sb.ToString();
		}
		
		/// <summary> Returns the connected <see cref="MdClass"/> if used. </summary>
		public virtual MdClass getMdClass()
		{
			return mdClass;
		}
		
		/// <summary> Sets a new <see cref="MdClass"/>. </summary>
		public virtual void  setMdClass(MdClass _mdClass)
		{
			mdClass = _mdClass;
		}
		
		/// <summary> Returns the connected <see cref="MdField"/> if used. </summary>
		public virtual MdField getMdField()
		{
			return mdField;
		}
		
		/// <summary> Sets a new <see cref="MdField"/>. </summary>
		public virtual void  setMdField(MdField _mdField)
		{
			mdField = _mdField;
		}
		
		/// <summary> Returns true if current <see cref="TreeLevel2"/> is currently locked. </summary>
		public virtual bool isLocked()
		{
			return locked;
		}
		
		/// <summary>Sets the locked state to the given boolean</summary>
		public virtual void  setLocked(bool _locked)
		{
			locked = _locked;
			genClass.setLocked(_locked);
			model.nodeStructureChanged(this);
		}
		
		
		/// <summary>Gets the xml element of the current selections</summary>
		public virtual Element getElement()
		{
			// A locked node prefers the merged field element, then the merged class element, and
			// otherwise falls back to the current mode.
			if (locked)
			{
			    // If the field is locked then return the MdField element (if not null).
			    if (mdField != null)
			    {
			        return mdField.getElement();
			    }

			    // If the class is locked then return the MdClass element (if not null).
			    if (mdClass != null)
			    {
			        return mdClass.getElement();
			    }
			}

			// Otherwise use the selected action to determine what element should be returned.
			switch (action)
			{
			    case ACTION_CLASS:
			        return genClass.getElement();

			    case ACTION_LINK:
			        return getLinkField().getElement();

			    case ACTION_MAP:
			        return getMapField().getElement();
			}
		    
		    return null;
		}
		

		/// <summary>Exports the current node to the given element</summary>
		public virtual void  saveToElement(Element parent)
		{

			// Table structure, columns, constraints and indexes are always written, even for an
			// ignored table, so the schema survives a reload.
			Element table = IsView ? new Element(MDStatics.DOM_VIEW) : new Element(MDStatics.DOM_TABLE);
			parent.addContent(table);

			RelationalTable relTable = TableNode.Table;
			
			table.setAttribute("name", relTable.getCanonicName());
			table.setAttribute("type", Convert.ToString(action));
			table.setAttribute("locked", Convert.ToString(locked));
			
			for (int i = 0; i < relTable.cols.Length; i++)
			{
				RelationalColumn relColumn = relTable.cols[i];
				Element column = new Element("column");
				table.addContent(column);
				
				
				column.setAttribute("name", relColumn.name);
				column.setAttribute("isPk", Convert.ToString(relColumn.pk));
				column.setAttribute("isAutoInc", Convert.ToString(relColumn.autoinc));
				column.setAttribute("adoType", Convert.ToString(relColumn.jdbcType));
				column.setAttribute("sqlType", relColumn.sqlType);
				if (relColumn.BackingUDT != null)
				{
					if (relColumn.BackingUDT.IsAssemblyType)
						column.setAttribute("assemblyQualifiedName", relColumn.BackingUDT.AssemblyQualifiedName);
					else
						column.setAttribute("baseSqlType", relColumn.BackingUDT.BaseSqlType);
				}
				column.setAttribute("length", Convert.ToString(relColumn.length));
				if (relColumn.scale != 0)
					column.setAttribute("scale", Convert.ToString(relColumn.scale));
				column.setAttribute("isNull", Convert.ToString(relColumn.IsNullable));
				if (relColumn.isBackendVersion())
					column.setAttribute("isBackendVersion", Convert.ToString(relColumn.isBackendVersion()));
			}
			if (relTable.constraints != null)
			{
				for (int i = 0; i < relTable.constraints.Length; i++)
				{
					RelationalConstraint relConstraint = relTable.constraints[i];
					Element constraint = new Element("constraint");
					table.addContent(constraint);
					
					constraint.setAttribute("name", relConstraint.name);
					constraint.setAttribute(MDStatics.DOM_TABLE, relConstraint.src.getCanonicName());
					if (relConstraint.dest != null)
						constraint.setAttribute("dest", relConstraint.dest.getCanonicName());
					for (int j = 0; j < relConstraint.srcCols.Length; j++)
					{
						RelationalColumn colItem = relConstraint.srcCols[j];
						Element columnElement = new Element("column");
						constraint.addContent(columnElement);
						
						columnElement.setAttribute("name", colItem.name);
					}
				}
			}
			if (relTable.indexes != null)
			{
				for (int i = 0; i < relTable.indexes.Length; i++)
				{
					RelationalIndex relIndex = relTable.indexes[i];
					Element index = new Element("index");
					table.addContent(index);
					
					index.setAttribute("name", relIndex.Name);
					index.setAttribute("unique", Convert.ToString(relIndex.Unique));
					index.setAttribute("clustered", Convert.ToString(relIndex.Clustered));
					for (int j = 0; j < relIndex.ColumnsMapping.Length; j++)
					{
						RelationalColumn indexColumn = relIndex.ColumnsMapping[j].Column;
						Element columnElement = new Element("column");
						index.addContent(columnElement);
						
						columnElement.setAttribute("name", indexColumn.name);
					}
				}
			}
			
			// Skip saving a table node that is not mapped (i.e. the value of action is zero)
			if (this.action == TreeLevel2.ACTION_IGNORE) 
			{
				return;
			}
			
			switch (action)
			{
			    case ACTION_CLASS:
			        genClass.saveToElement(table);
			        break;

			    case ACTION_LINK:
			        if (linkField != null)
			        {
			            linkField.saveToElement(table);
			        }
			        break;

			    case ACTION_MAP:
			        if (mapField != null)
			        {
			            mapField.saveToElement(table);
			        }
			        break;
			}
			
			Element procedures = new Element(MDStatics.DOM_PROCEDURES);
			
			foreach (ProcedureMapping p in procedureMappings.Values)
			{
			    if (p != null)
			    {
			        p.SaveToElement(procedures);
			    }
			}

			// The procedures element is added only when at least one mapping wrote content, so
			// tables without procedures get no empty element.
			if (procedures.getContentSize() > 0)
			{
			    table.addContent(procedures);
			}
		}

		/// <summary> Gets the GenField found at the given level depending on mode, e.g. the linkField or mapField depending on mode.</summary>
		public virtual GenField getGenField()
		{
			switch (action)
			{
			    case ACTION_LINK:
			        return getLinkField();

			    case ACTION_MAP:
			        return getMapField();
			}

			return null;
		}
	
		/// <summary> Toggles the lock state. </summary>
		public virtual void  toggleLock()
		{
			setLocked(!isLocked());
		}
		
		/// <summary>
		/// Merges one <see cref="TreeLevel2">model</see> with this.<br/>
		/// The other one will be considered as a newer version, used to update this node.
		/// </summary>
		/// <param name="newTreeLevel2">The newer version</param>
		/// <param name="originalTreeLevel2"></param>
		/// <returns>
		/// A <see cref="MergeItem"/>
		/// </returns>
		public virtual MergeItem merge(TreeLevel2 newTreeLevel2, TreeLevel2 originalTreeLevel2)
		{
			// The merge node is created with the original level2 and this node; any exception from
			// the column, constraint, index or procedure merge turns it into an error item,
			// leaving the changes already applied to this table in place.
			MergeItem mergeItem = new MergeTable(0, originalTreeLevel2, this);
			
			try
			{
				mergeColumns(newTreeLevel2, mergeItem);
				mergeConstraints(newTreeLevel2, mergeItem);
				mergeIndexes(newTreeLevel2, mergeItem);
				MergeProcedureMappings();
			}
			catch (Exception)
			{
				mergeItem.setAction(MergeItem.ACTION_ERROR);
			}
			
			return mergeItem;
		}
		
		/// <summary>Merges all mappings in <see cref="procedureMappings"/></summary>
		private void MergeProcedureMappings()
		{
			// if only one is mapped we don't merge
			if (!UseProcedures)
			    return;

			// Notifications are suppressed during the merge so each mapping's update does not fire
			// a separate node change.
			fireProcedureChanges = false;
			foreach (ProcedureMapping p in procedureMappings.Values)
			{
			    if (p != null)
			        p.Merge();
			}
			fireProcedureChanges = true;
		}
		
		/// <summary> Just calls a new TableLevel2.mergeColumns when needed. </summary>
		internal virtual void  mergeColumns(TreeLevel2 newTreeLevel2, MergeItem parentMergeItem)
		{
			// The current table is edited in place: columns missing in the new table are removed,
			// changed ones are replaced and new ones are appended, so column order after a merge
			// follows removals first, then the new table's order.
			RelationalTable tableColumnsToRemove = tableNode.Table;
			
			SqlDriver sql = model.SqlDriver;
			
			
			// The loop reads cols.Length on every pass while RemoveColumn shrinks the array, so a
			// removed column shifts the next one into the current index and the index steps back
			// to check that column too.
			for (int i = 0; i < tableColumnsToRemove.cols.Length; i++)
			{
				RelationalColumn colOfTable = tableColumnsToRemove.cols[i];
				RelationalColumn colOfNewTable = newTreeLevel2.TableNode.getJdbcColumn(colOfTable.name);
				if (colOfNewTable == null)
				{
					// schedule the field remotion
					GenField field = genClass.getField4ColName(colOfTable.name, true);
					genClass.removeField(field);
					tableColumnsToRemove.RemoveColumn(colOfTable);
					MergeItem mergeColumn = new MergeColumn(MergeItem.ACTION_DELETE, colOfTable.name);
					parentMergeItem.addChildMergeItem(mergeColumn);
					i--;
				}
			}
			
			// now looks into the new table searching for new columns
			RelationalTable newTable = newTreeLevel2.TableNode.Table;
			for (int i = 0; i < newTable.cols.Length; i++)
			{
				RelationalColumn colOfNewTable = newTable.cols[i];
				// Lookup is by column name only, so a renamed column shows up as one delete item
				// and one new item, never as an update.
				RelationalColumn colOfTable = this.TableNode.getJdbcColumn(colOfNewTable.name);
				MergeItem mergeColumn = new MergeColumn(MergeItem.ACTION_NOTHING, colOfNewTable.name);
				if (colOfTable != null)
				{
					// if columns don't match update
					if (!AreColumnsEqual(colOfTable, colOfNewTable, sql))
					{
						// A changed column with no mapped field still gets an update item, but the
						// table keeps the old column definition because the replacement only
						// happens inside this branch.
						GenField genField = genClass.getField4ColName(colOfTable.name, true);
						if (genField != null)
						{
							//remove the previous representation and use the new one
							
							GenField newField = newTreeLevel2.getGenClass().getField4ColName(colOfTable.name, true);
							
							// this will update the field mapping reference only, not the generated class yet.
							// changes made on field class, will be exported to classes later (see TreeLevel3)
							genField.mergeSimple(newField);
							tableColumnsToRemove.RemoveColumn(colOfTable);
							tableColumnsToRemove.AddColumn(colOfNewTable);
						}
						mergeColumn.setAction(MergeItem.ACTION_UPDATE);
					}
				}
				else
				{
					// new generFields will be created in TreeGenModel.generateMissingFields()
					GenField newColumn = new GenField(genClass, WorkbenchUtils.camel(colOfNewTable.name), colOfNewTable);
					tableColumnsToRemove.AddColumn(colOfNewTable);
					mergeColumn.setAction(MergeItem.ACTION_NEW);
				}
				parentMergeItem.addChildMergeItem(mergeColumn);
			} 
			
			// update pks
			tableColumnsToRemove.pk = TreeGenModel.getPkColumnArray(tableColumnsToRemove.cols);
			
			// update to use the new table
			this.tableNode = new TableNode(treeLevel1, tableColumnsToRemove);
			this.tableNode.setTreeLevel2(this);
		}
		
		/// <summary>Does merging of constraints, instead reference columns for merging</summary>
		internal virtual void  mergeConstraints(TreeLevel2 newTreeLevel2, MergeItem parentMergeItem)
		{
			RelationalTable tableConstraintsToRemove = tableNode.Table;

			RelationalTable newTable = newTreeLevel2.TableNode.Table;
			if (tableConstraintsToRemove.constraints != null)
			{
				// Constraints are matched by name; a constraint absent from the new table is
				// removed together with the reference field whose mapping covers exactly its
				// source columns.
				for (int i = 0; i < tableConstraintsToRemove.constraints.Length; i++)
				{
					RelationalConstraint cnst = tableConstraintsToRemove.constraints[i];
					RelationalConstraint newCnst = newTable.getJdbcConstraint(cnst.name);
					if (newCnst == null)
					{
						//remove the corresponding field in the class
						if (action == ACTION_CLASS)
						{
							System.Collections.IEnumerator iter = genClass.ReferenceFields.GetEnumerator();
							while (iter.MoveNext())
							{
								GenField field = (GenField)iter.Current;
								System.Collections.IList mapping = field.getMapping();
								System.Collections.IList columns = new System.Collections.ArrayList(mapping);
								// The inner loop stops at the first constraint column the field
								// does not map; the field is removed only when every mapped column
								// was matched and none remain, e.g. a field mapping columns A and
								// B against a constraint on A and B.
								for (int m = 0; m < cnst.srcCols.Length; m++)
								{
									RelationalColumn colCnst = cnst.srcCols[m];
									bool found = false;
									foreach (FieldColMapper fcm in mapping)
									{
										if (fcm.getMappedCol().Equals(colCnst))
										{
											columns.Remove(fcm);
											found = true;
											break;
										}
									}
									if (!found)
									{
										break;
									}
								}
								if (columns.Count == 0)
								{
									//this is the right field, remove...
									genClass.removeField(field);
									// Only the first matching reference field is removed, which
									// also avoids going on with an enumerator over a collection
									// that removeField may have changed.
									break;
								}
							}
						}
						// schedule the constraint remotion
						tableConstraintsToRemove.removeConstraint(cnst);
						MergeItem mergeCnst = new MergeConstraint(MergeItem.ACTION_DELETE, cnst.name, null);
						parentMergeItem.addChildMergeItem(mergeCnst);
					}
				}
			}

			
			
			GenClass referencedClass;
			GenField ref1;
			GenField ref2;
			
			
			// looks for new constraints
			ArrayList modifiedConstraints = new ArrayList();
			if (newTable.constraints != null)
			{
				for (int i = 0; i < newTable.constraints.Length; i++)
				{
					RelationalConstraint cnst = newTable.constraints[i];
					RelationalConstraint currCnst = tableConstraintsToRemove.getJdbcConstraint(cnst.name);
					// A new constraint starts as an error item and only becomes a new item when
					// all its source columns exist in this table; existing ones become nothing
					// items.
					MergeItem mergeCnst = new MergeConstraint(MergeItem.ACTION_ERROR, cnst.name, null);
					if (currCnst != null)
					{
						mergeCnst.setAction(MergeItem.ACTION_NOTHING);
					}
					else
					{
						// import as a FK
						TreeLevel2 referencedTree = null;
						currCnst = new RelationalConstraint(cnst.name);
						currCnst.src = tableConstraintsToRemove;
						if (cnst.dest != null)
						{
							// Assumes a level2 exists in the parent level for the destination
							// table; without one this throws and the whole merge is marked as an
							// error.
							referencedTree = treeLevel1.getTreeLevel2ForTable(cnst.dest.getCanonicName());
							currCnst.dest = referencedTree.TableNode.Table;
						}
						// check if the columns match
						ArrayList cols = new ArrayList();
						int count;
						// count stops at the first source column missing from this table, so
						// comparing it with the column total tells whether the constraint can be
						// imported.
						for (count = 0; count < cnst.srcCols.Length; count++)
						{
							RelationalColumn col = cnst.srcCols[count];
							RelationalColumn tableColumn = this.TableNode.getJdbcColumn(col.name);
							if (tableColumn == null)
							{
								break;
							}
							else
							{
								// Source columns found are flagged as foreign keys even when the
								// constraint is later skipped because another column is missing.
								tableColumn.foreignKey = true;
								cols.Add(tableColumn);
							}
						}
						
						currCnst.srcCols = new RelationalColumn[cols.Count];
						cols.CopyTo(currCnst.srcCols, 0);
						
						// only import the constraint if all its columns exist
						if (count == cnst.srcCols.Length)
						{
							tableConstraintsToRemove.addConstraint(currCnst, false);
							modifiedConstraints.Add(currCnst);
							
							// looks for new fields to insert in the class
							GenField newField = null;
							//don't create new references to the orginal tree if it is locked. We shouldn't change locked models.
							if (action == ACTION_CLASS && !genClass.isLocked())
							{
								if (currCnst.dest != null)
								{
									referencedClass = referencedTree.getGenClass();
									if (referencedClass != null)
									{
										newField = new GenField(genClass, WorkbenchUtils.camel(referencedClass.getName()), null);
										newField.setGenType(referencedClass);
										newField.setAction(GenField.ACTION_REFERENCE_FIELD);
										for (int j = 0; j < cnst.srcCols.Length; j++)
										{
											// Each source column is resolved to the primary key
											// field of the referenced class in the new model, then
											// to the field with the same column name in this
											// model's referenced class.
											GenClass newTree = newTreeLevel2.treeLevel1.getTreeLevel2ForTable(cnst.dest.getCanonicName()).getGenClass();
											RelationalColumn referencedCol = cnst.srcCols[j];
											ref1 = TreeGenModel.findPKFieldByColumnReference(referencedCol.GetReferenceIdentifier(), newTree);
											ref2 = referencedClass.getField4ColName(ref1.Column.name, true);
											newField.addMapping(ref2, this.TableNode.getJdbcColumn(referencedCol.name));
										}
									}
								}
							}
							
							// Return the actual constraint state (MergeItem.ACTION_NEW) instead of (MergeItem.ACTION_NOTHING). 
							// This will protect this table node from being wiped out if none of its sampled child tables are added.
							mergeCnst = new MergeConstraint(MergeItem.ACTION_NEW, cnst.name, newField);
						}
					}
					parentMergeItem.addChildMergeItem(mergeCnst);
				}
			}
			
			return ;
		}
		
		/// <summary> Just calls a new TableLevel2.mergeIndexes when needed. </summary>
		internal virtual void  mergeIndexes(TreeLevel2 newTreeLevel2, MergeItem parentMergeItem)
		{
			RelationalTable tableIndexesToRemove = tableNode.Table;
			
			RelationalTable newTable = newTreeLevel2.TableNode.Table;
			if (tableIndexesToRemove.indexes != null)
			{
				for (int i = 0; i < tableIndexesToRemove.indexes.Length; i++)
				{
					// Indexes are matched by name only; an index that exists in both under the
					// same name is reported as unchanged even if its columns differ.
					RelationalIndex idx = tableIndexesToRemove.indexes[i];
					RelationalIndex newIdx = newTable.getJdbcIndex(idx.Name);
					if (newIdx == null)
					{
						// schedule the index remotion
						tableIndexesToRemove.removeIndex(idx);
						MergeItem mergeIdx = new MergeIndex(MergeItem.ACTION_DELETE, idx.Name);
						parentMergeItem.addChildMergeItem(mergeIdx);
					}
				}
			}
			
			// looks for new indexes
			ArrayList modifIndexes = new ArrayList();
			if (newTable.indexes != null)
			{
				for (int i = 0; i < newTable.indexes.Length; i++)
				{
					RelationalIndex idx = newTable.indexes[i];
					RelationalIndex currIdx = tableIndexesToRemove.getJdbcIndex(idx.Name);
					
					MergeItem mergeIdx = new MergeIndex(MergeItem.ACTION_NOTHING, idx.Name);
					if (currIdx == null)
					{
						// new index, add it directly
						tableIndexesToRemove.addIndexDirect(idx);
						mergeIdx.setAction(MergeItem.ACTION_NEW);
					}
					parentMergeItem.addChildMergeItem(mergeIdx);
				}
			}
		}
		
		/// <summary>
		/// Checks if the column <paramref name="col2"/> corresponds to the column <paramref name="col1"/>.</summary>
		/// <param name="col1">The current column.</param>
		/// <param name="col2">The column to compare with.</param>
		/// <param name="sqlDriver">The driver used to compare the column definitions.</param>
		/// <returns>True if they are the same, False in other case.</returns>
		internal static bool AreColumnsEqual(RelationalColumn col1, RelationalColumn col2, SqlDriver sqlDriver)
		{
			// Primary key flags are compared directly; type, length, scale, nullability and auto
			// increment comparisons are left to the SQL driver, which can treat differently
			// spelled types as equal.
			if (col1.pk != col2.pk)
				return false;
			if (!sqlDriver.checkSqlType(col1, col2))
				return false;
			if (!sqlDriver.checkLenght(col1, col2))
				return false;
			if (!sqlDriver.checkScale(col1, col2))
				return false;
			if (!sqlDriver.checkNulls(col1, col2))
				return false;
            if (!sqlDriver.CheckAutoInc(col1, col2))
                return false;
			return true;
		}
		
		
		/// <summary> Returns the MappingsForOperation for the particular operation. </summary>
		/// <param name="operation">Operation.</param>
		/// <returns>The mapping for operation or null.</returns>
		public ProcedureMapping GetProcedureMapping(ProcedureMapping.Operation operation)
		{
			ProcedureMapping p = null;
			procedureMappings.TryGetValue(operation, out p);
			return p;
		}
		
		/// <summary>
		/// Initialize all the different existing mappings.
		/// </summary>
		public void InitializeProcedureMapping()
		{
			ProcedureMapping p = null;
			if (!procedureMappings.TryGetValue(ProcedureMapping.Operation.UPDATE, out p))
			{
				p = new ProcedureMapping(ProcedureMapping.Operation.UPDATE, this);
				p.MappingChanged += this.ProcedureMappingChanged;
				procedureMappings[ProcedureMapping.Operation.UPDATE] = p;
			}
			if (!procedureMappings.TryGetValue(ProcedureMapping.Operation.INSERT, out p))
			{
				p = new ProcedureMapping(ProcedureMapping.Operation.INSERT, this);
				p.MappingChanged += this.ProcedureMappingChanged;
				procedureMappings[ProcedureMapping.Operation.INSERT] = p;
			}
			if (!procedureMappings.TryGetValue(ProcedureMapping.Operation.DELETE, out p))
			{
				p = new ProcedureMapping(ProcedureMapping.Operation.DELETE, this);
				p.MappingChanged += this.ProcedureMappingChanged;
				procedureMappings[ProcedureMapping.Operation.DELETE] = p;
			}
		}


		private void ProcedureMappingChanged(object sender, EventArgs e)
		{
			if (!fireProcedureChanges)
			return;	

			Model.nodeChanged(this);
		}

		/// <summary> Loads the mapping for procedure from the file stored.
		/// Used in <see cref="TeldaTor.DataObjects.tools.workbench.classgeneration.ui.FileAccessView" />
		/// </summary>
		/// <param name="tableElement">Table Element from the file stored.</param>
		public void LoadProcedureMappings(Element tableElement)
		{
			Element procedures = tableElement.getChild(MDStatics.DOM_PROCEDURES);
			if (procedures != null)
			{
				try
				{
					// All three mappings are created first so each loaded element has a target,
					// even when the file holds only some operations.
					InitializeProcedureMapping(); // Initilize the different mapping.
					// Delete procedure mapping
					Element element = procedures.getChild(MDStatics.DOM_DELETE);
					if (element != null)
					{
						ProcedureMapping mpo = GetProcedureMapping(ProcedureMapping.Operation.DELETE); // Get the mapping for DELETE.
						mpo.LoadMapping(element); // Load the Delete information.
						procedureMappings[ProcedureMapping.Operation.DELETE] = mpo; // Set the mapping in Hashtable.
					}
					// Insert procedure mapping
					element = procedures.getChild(MDStatics.DOM_INSERT);
					if (element != null)
					{
						ProcedureMapping mpo = GetProcedureMapping(ProcedureMapping.Operation.INSERT); // Get the mapping for INSERT.
						mpo.LoadMapping(element); // Load the Insert information.
						procedureMappings[ProcedureMapping.Operation.INSERT] = mpo; // Set the mapping in Hashtable.
					}
					// Update procedure mapping
					element = procedures.getChild(MDStatics.DOM_UPDATE);
					if (element != null)
					{
						ProcedureMapping mpo = GetProcedureMapping(ProcedureMapping.Operation.UPDATE); // Get the mapping for UPDATE.
						mpo.LoadMapping(element); // Load the Update information.
						procedureMappings[ProcedureMapping.Operation.UPDATE] = mpo; // Set the mapping in Hashtable.
					}
				}
				catch (Exception)
				{
					// put the original table (no procedure mapping, will be ignored);
					ResetProcedureMapping(null);
				}
			}
			// Notifications are turned on only after loading, so filling the mappings from the
			// file does not mark the node changed.
			fireProcedureChanges = true;
		}
		
		/// <summary> Generates the procedure mappings as an element. </summary>
		/// <returns>Element Procedure</returns>
		public Element GetProceduresElement()
		{
			Element procedures = new Element(MDStatics.DOM_PROCEDURES);
			
			ProcedureMapping mpo = null;
			// Delete procedure information
			mpo = GetProcedureMapping(ProcedureMapping.Operation.DELETE);
			if (mpo != null)
			{
				Element dp = mpo.GetElement();
				if (dp != null)
				{
					procedures.addContent(dp);
				}
			}
			// Insert procedure information
			mpo = GetProcedureMapping(ProcedureMapping.Operation.INSERT);
			if (mpo != null)
			{
				Element ins = mpo.GetElement();
				if (ins != null)
				{
					procedures.addContent(ins);
				}
			}
			// Update procedure information
			mpo = GetProcedureMapping(ProcedureMapping.Operation.UPDATE);
			if (mpo != null)
			{
				Element upd = mpo.GetElement();
				if (upd != null)
				{
					procedures.addContent(upd);
				}
			}

			return procedures;
		}
		
		
		/// <summary>Resets the current mapping.</summary>
		public void  ResetProcedureMapping(ProcedureMapping.Operation? _operation = null)
		{
			if (_operation.HasValue)
			{
				ProcedureMapping.Operation op = _operation.GetValueOrDefault(); 
				ProcedureMapping p = GetProcedureMapping(op);
				if (p != null)
				{
					p.ResetMapping();
				}
			}
			else
			{		
				// Handlers are unhooked before clearing so discarded mappings no longer push node
				// changes into the model.
				foreach (ProcedureMapping p in procedureMappings.Values)
				{
					p.MappingChanged -= this.ProcedureMappingChanged; 
				}		
				
				procedureMappings.Clear();			
				// Change notifications stay off until something switches them back on, such as
				// loading or mapping procedures.
				fireProcedureChanges = false;
			}
		}
		
		/// <summary> Updates all mapping. Primary needed in TreeLevel3 since identities are changed. </summary>
		public void  Update()
		{
			// The identity is refreshed before the stored-procedure defaults are set, since the
			// procedures depend on the class identity.
			genClass.updateIdentity();
			// Check whether to create SP for Insert;
			// Set SP for INSERT specified procedure - '<Crate Stored Procedure>'.
			if (UseProcedures)
			{
				if (Model.Settings.createInsertSP)
				{
					ProcedureMapping p = GetProcedureMapping(ProcedureMapping.Operation.INSERT);
					// The placeholder is set only when no procedure is mapped and none is marked
					// for creation, so an existing user choice is never overwritten.
					if (p != null && !p.CreateSP && p.MappedProcedure == null)
					{
						p.SetMappedProcedure("<Create Stored Procedure>");
					}
				}
				// Check whether to create SP for DELETE.
				// Set SP for DELETE specified procedure - '<Crate Stored Procedure>'.
				if (Model.Settings.createDeleteSP)
				{
					ProcedureMapping p = GetProcedureMapping(ProcedureMapping.Operation.DELETE);
					if (p != null && !p.CreateSP && p.MappedProcedure == null)
					{
						p.SetMappedProcedure("<Create Stored Procedure>");
					}
				}
				// Check whether to create SP for UPDATE.
				// Set SP for UPDATE specified procedure - '<Crate Stored Procedure>'.
				if (Model.Settings.createUpdateSP)
				{
					ProcedureMapping p = GetProcedureMapping(ProcedureMapping.Operation.UPDATE);
					if (p != null && !p.CreateSP && p.MappedProcedure == null)
					{
						p.SetMappedProcedure("<Create Stored Procedure>");
					}
				}
			}
		}

		/// <summary> Maps the stored procedure operations. </summary>
		public void  MapProcedures()
		{
			foreach (ProcedureMapping p in procedureMappings.Values)
			{
			    if (p != null)
			    {
			        p.MapProcedure(null);
			    }
			}
			
			fireProcedureChanges = true;
		}
		
		/// <summary> Validates the procedures. </summary> 
		public void  Validate()
		{
			// Only this node's own procedure errors are cleared and rebuilt; class errors are kept
			// by the class and merged in by GetErrors.
			errors.Clear();
			
			if (genClass != null)
			{
			    genClass.validate();
			}
			
			foreach (ProcedureMapping p in procedureMappings.Values)
			{
				if (p != null && !p.IsComplete)
				{
				    errors.Add(new Exception("Procedure mapping for the " + p.ModeString + " operation is incomplete."));
				}
			}
		}

		/// <summary> Returns true if the current level contains any errors in validation and false otherwise. </summary> 
		public bool HasErrors()
		{
			if (errors.Count > 0)
				return true;
			return genClass != null && genClass.hasErrors();
		}
	
		/// <summary> Returns all the errors found in the <see cref="GenClass"/> or <see cref="treeNode"/> </summary>
		public IEnumerable<Exception> GetErrors()
		{
			List<Exception> list = new List<Exception>();
			if (genClass != null)
			{
			    list.AddRange(genClass.GetErrors());
			}
			list.AddRange(errors);
			return list;
		}

		/// <summary> Returns all the error strings found in the <see cref="GenClass"/> or <see cref="treeNode"/> </summary>
		public IEnumerable<String> GetErrorStrings()
		{
			// The capacity counts only this node's errors; class errors added from GetErrors grow
			// the list as needed.
			List<string> list = new List<string>(errors.Count);
			foreach (Exception ex in GetErrors())
			{
			    list.Add(ex.Message);
			}
			return list;
		}

		/// <summary> Returns true if the mapped table is a view.  </summary>
		public bool IsView
		{
			get
			{
				return tableNode.Table is RelationalView;
			}
		}

		/// <summary> Returns the mapped columns for the current mapping. </summary>
		public List<RelationalColumn> MappedColumns
		{
			get
			{
				switch (this.action)
				{
				    case ACTION_IGNORE:
				        return new List<RelationalColumn>();

				    case ACTION_CLASS:
				        // Class mode returns every table column minus those the class ignores;
				        // link and map modes return all columns.
				        List<RelationalColumn> columns = new List<RelationalColumn>(tableNode.Table.cols);
				        foreach (RelationalColumn column in genClass.IgnoredColumns)
				        {
				            columns.Remove(column);
				        }
				        return columns;

				    default:
				        return new List<RelationalColumn>(tableNode.Table.cols);
				}
			}
		}
	}
}
