/*
 * Acts as the parentless root of a class-generation tree, with one TreeLevel2 child per relational
 * table or view, each paired with a GenClass. setModel must be called before nodes are added,
 * sorted or removed, because those steps report their changes to the TreeGenModel. The
 * table-to-class and column-to-field dictionaries are supplied from outside and only passed
 * through, except that merge writes new classes into the table map. merge reconciles this tree
 * with an original and a newly read tree and appends MergeTable results to a caller's list, while
 * saveToElement splits the children into tables and views elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;

using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Tree;
using TeldaTor.DataObjects.tools.util;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree
{
public class TreeLevel1:TreeNode
{
		private TreeGenModel model;

		/// <summary>
		/// Keyed by RelationalTable with GenClass values, as merge stores them.
		/// </summary>
		private IDictionary tableClasses;

		private IDictionary colFields;

		private string defaultPackageName;

		/// <summary>
		/// Holds GenClass objects; getGenClasses casts every entry to GenClass.
		/// </summary>
		private IList classes = new ArrayList();

		/// <summary>
		/// Holds TreeLevel2 children in display order; the indices reported to the model are
		/// positions in this list.
		/// </summary>
		private ArrayList nodes = new ArrayList();

		private class TreeLevel2Comparator:IComparer
		{
			#region IComparer Members

				/// <summary>
				/// Objects that are not TreeLevel2 sort first; otherwise nodes order by action,
				/// then by ordinal comparison of canonical names, so action 0 precedes action 1,
				/// and with equal actions "B" precedes "a".
				/// </summary>
				public int Compare(object o1, object o2)
				{
					TreeLevel2 a=o1 as TreeLevel2;
					TreeLevel2 b=o2 as TreeLevel2;
					if(a==null)
						return -1;
					if(b==null)
						return 1;
					if(b==null&&a==null)
						return 0;
					int result=a.getAction()-b.getAction();
					if(result!=0)
						return result;
					string name1=a.TableNode.Table.getCanonicName();
					string name2=b.TableNode.Table.getCanonicName();
					if(name1==null)
						return -1;
					if(name2==null)
						return 1;
					if(name2==null&&name1==null)
						return 0;
					return string.CompareOrdinal(name1,name2);
				}

			#endregion
		}

		public TreeLevel1()
		{

		}

		public virtual void setTableClasses(IDictionary tableClasses)
		{
			this.tableClasses = tableClasses;
		}

		public virtual void setColFields(IDictionary colFields)
		{
			this.colFields = colFields;
		}

		public virtual IDictionary getTableClasses()
		{
			return tableClasses;
		}

		public virtual IDictionary getColFields()
		{
			return colFields;
		}

		public virtual int getIndex(TreeNode node)
		{
			return nodes.IndexOf(node);
		}

		public virtual TreeNode getChildAt(int childIndex)
		{
			return (TreeNode) nodes[childIndex];
		}

		public virtual int getChildCount()
		{
			return nodes.Count;
		}

		public virtual TreeNode getParent()
		{
			return null;
		}

		public virtual bool getAllowsChildren()
		{
			return true;
		}

		public virtual bool isLeaf()
		{
			return false;
		}

		public virtual ICollection children()
		{
	        // Returns a copy, so a caller can enumerate it while this node's list changes.
	        return new ArrayList(nodes);
        }

		public virtual TreeLevel2 addTreeNode(TableNode tablenode, GenClass classNode)
		{
			TreeLevel2 treelevel2=new TreeLevel2(model, this, tablenode, classNode);
			nodes.Add(treelevel2);
			// Reports the new index, for example 3 after a fourth child is appended.
			model.nodesWereInserted(this, new int[]{nodes.Count - 1});
			return treelevel2;
		}

		public virtual void setModel(TreeGenModel treeGenModel)
		{
			this.model = treeGenModel;
		}

		public virtual IList getAllClasses()
		{
			return classes;
		}

		public virtual IList getGenClasses()
		{
			// Keeps only unlocked classes and leaves the stored list unchanged.
			ArrayList list=new ArrayList(classes.Count);
			IEnumerator enumer=classes.GetEnumerator();
			while(enumer.MoveNext())
			{
				GenClass classNode=(GenClass)enumer.Current;
				if(!classNode.isLocked())
					list.Add(classNode);
			}
			return list;
		}

		public virtual void sortNodes()
		{
			nodes.Sort(new TreeLevel2Comparator());
			// Reports the whole structure because sorting may move every index.
			model.nodeStructureChanged(this);
		}

		public virtual void setDefaultPackageName(string defaultPackageName)
		{
			this.defaultPackageName = defaultPackageName;
		}

		public virtual string getDefaultPackageName()
		{
			return defaultPackageName;
		}

		public virtual bool hasMappingChanged()
		{
			IEnumerator enumer=nodes.GetEnumerator();
			while(enumer.MoveNext())
			{
				TreeLevel2 child=(TreeLevel2)enumer.Current;
				// Only an unlocked child with a positive action counts as a change.
				if(!child.isLocked()&&child.getAction()>0)
					return true;
			}
			return false;
		}

		public virtual void saveToElement(Element parent)
		{
			if(defaultPackageName!=null)
			{
				parent.setAttribute("defaultPackageName",defaultPackageName);
			}
			// Both elements are added even when no child belongs in them.
			Element tablesTag=new Element("tables");
			parent.addContent(tablesTag);
			Element viewsTag = new Element("views");
			parent.addContent(viewsTag);
		    foreach (TreeLevel2 t in nodes)
		    {
		        if (t.IsView)
		        {
                    t.saveToElement(viewsTag);
		        }
		        else
		        {
                    t.saveToElement(tablesTag);		            
		        }
		    }
        }

		public virtual void loadFromElement(Element element)
		{
			defaultPackageName=element.getAttributeValue("defaultPackageName");
		}

		public virtual void clearAll()
		{
			// Replaces the lists without notifying the model and leaves the two dictionaries and
			// the model untouched.
			nodes = new ArrayList();
			classes = new ArrayList();
			defaultPackageName=null;
		}

		public virtual TreeLevel2 getTreeLevel2ForTable(string tableName)
		{
			IEnumerator iter=nodes.GetEnumerator();
			while(iter.MoveNext())
			{
				TreeLevel2 node=(TreeLevel2)iter.Current;
				// Exact, case-sensitive match, returning the first hit or null.
				if(node.TableNode.Table.getCanonicName().Equals(tableName))
					return node;
			}
			return null;		
		}

		/// <summary>
		/// Runs in phases: remove nodes whose table is gone from the new tree, add nodes for tables
		/// new to this tree, merge pairs present in both, then build reference fields for the added
		/// tables. Items use code 2 for a removal, 1 for an addition and -1 when a step throws.
		/// </summary>
		public virtual void merge(TreeLevel1 originalTreeLevel1,TreeLevel1 newTreeLevel1,IList mergeItems)
		{
			MergeItem item=null;
			
			ArrayList level2ToRemove=null;

			// First, check levels that were removed from the source
			level2ToRemove=new ArrayList(nodes.Count);
			IEnumerator iter=nodes.GetEnumerator();
			while(iter.MoveNext())
			{
				TreeLevel2 level2Node=(TreeLevel2)iter.Current;
				TreeLevel2 originalLevel2Node=originalTreeLevel1.getTreeLevel2ForTable(level2Node.TableNode.Table.getCanonicName());
				TreeLevel2 newTreeLevel2Node=newTreeLevel1.getTreeLevel2ForTable(level2Node.TableNode.Table.getCanonicName());
				try
				{
					// Nodes are only collected here and removed afterwards, because the list is
					// being enumerated.
					if(newTreeLevel2Node==null)
					{
						level2ToRemove.Add(level2Node);
						item=new MergeTable(2,originalLevel2Node,null);
						mergeItems.Add(item);
					}
				}
				catch(Exception)
				{
					item=new MergeTable(-1,originalLevel2Node,level2Node);
					mergeItems.Add(item);
				}

			}
			
			// remove all levels that were removed from the source
			iter=level2ToRemove.GetEnumerator();
			while(iter.MoveNext())
			{
				TreeLevel2 level2Node=(TreeLevel2)iter.Current;
				removeTreeLevel2(level2Node);
			}
			
			
			// Add all new levels
			ArrayList newTableList=new ArrayList();
			Hashtable levelsForMerge=new Hashtable();
			iter=newTreeLevel1.children().GetEnumerator();
			while(iter.MoveNext())
			{
				TreeLevel2 level2New=(TreeLevel2)iter.Current;
				TreeLevel2 level2Original=getTreeLevel2ForTable(level2New.TableNode.Table.getCanonicName());
				try
				{
					if(level2Original!=null)
					{
						// A table present on both sides is paired for the merge phase below.
						levelsForMerge[level2Original]=level2New;

					}
					else
					{
						
						// Add the new level with its GenClass
						RelationalTable relTable=level2New.TableNode.Table;
						GenClass classNode;
						
						// The new class copies only the package value from the new side and is
						// registered in tableClasses under its table.
						classNode = new GenClass(relTable, model);
						classNode.setPackageValue(level2New.getGenClass().getPackageValue());
						tableClasses[relTable]=classNode;
						
						level2Original=addTreeNode(new TableNode(this,relTable),classNode);
						// The added node takes over the new node's action, so hasMappingChanged
						// and sorting treat it like its source.
						level2Original.setAction(level2New.getAction());
						item=new MergeTable(1,null,level2New);
						mergeItems.Add(item);
						newTableList.Add(level2Original);
					}
				}
				catch(Exception)
				{
					item=new MergeTable(-1,null,level2New);
					mergeItems.Add(item);
				}
			}
			
			//Merged tables with existing level classes
			foreach (DictionaryEntry entry in levelsForMerge)
			{
				// The original counterpart is found again by name and is null when the table was
				// not in the original tree.
				TreeLevel2 level2Original= originalTreeLevel1.getTreeLevel2ForTable(((TreeLevel2)entry.Key).TableNode.Table.getCanonicName());
				TreeLevel2 level2New= (TreeLevel2)entry.Value;
				try
				{
					// Each paired node produces its own item, and that item is added even when the
					// merge fails.
					item=((TreeLevel2) entry.Key).merge(level2New,level2Original);
				}
				catch(Exception)
				{
					item=new MergeTable(-1,level2Original, (TreeLevel2) entry.Key);
				}
				mergeItems.Add(item);
			}

            // Establish constraints for the new tables.
            foreach (TreeLevel2 level2 in newTableList)
            {
                // Runs only after all new nodes have been added.
                model.GenerateReferenceFieldsFromConstraints(level2);
            }
        }

		private void removeTreeLevel2(TreeLevel2 treeLevel2)
		{
			// The class is removed from the class list even if the node is not found in the
			// children.
			getAllClasses().Remove(treeLevel2.getGenClass());
			int index = nodes.IndexOf(treeLevel2);
			if (index != -1)
			{
                nodes.RemoveAt(index);
				// The former index is passed with the removed node so the model can locate it.
				model.nodesWereRemoved(this, new int[]{index},(new object[]{treeLevel2}));
			}
		}

	    /// <summary>
	    /// Excludes views; GetViews returns the opposite subset, in child order.
	    /// </summary>
	    public List<RelationalTable> GetTables()
	    {
	        List<RelationalTable> tableList = new List<RelationalTable>();
	        foreach (TreeLevel2 level in nodes)
	        {
	            if (!level.IsView)
	            {
	                tableList.Add(level.TableNode.Table);
	            }
	        }
	        return tableList;
	    }

	    public IEnumerable<RelationalTable> GetViews()
	    {
            List<RelationalTable> viewList = new List<RelationalTable>();
            foreach (TreeLevel2 level in nodes)
            {
                if (level.IsView)
                {
                    viewList.Add(level.TableNode.Table);
                }
            }
            return viewList;
	    }
	}
}
