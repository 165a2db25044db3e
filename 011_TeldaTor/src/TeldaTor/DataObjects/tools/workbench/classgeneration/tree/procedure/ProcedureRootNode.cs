/*
 * Keeps the ordered list of procedure nodes together with a dictionary from canonical name to
 * node, and every add or remove updates both. It writes the nodes under a procedures element and
 * reads them back from either that element or the older flat layout. It also merges a freshly read
 * set of procedures into the current one, appending a MergeItem for each deletion, addition,
 * update or failure. Lookups by position or name and a count of nodes marked for generation
 * complete the interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;
using TeldaTor.metadata;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Sdk.Dom;
using Telerik.OpenAccess.Sdk.Tree;

namespace TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure {
	/// <summary>
	/// Tree node holding all the stored procedure nodes.
	/// </summary>
	public class ProcedureRootNode : TreeNode	{
        #region Private Member

        private TreeGenModel model;
        #endregion
		
        #region Properties
        public TreeGenModel Model
        {
            get { return model; }
            set { model = value; }
        }

        public bool isLeaf() {
			// A root with no procedures reports itself as a leaf.
			if ((nodes.Count > 0)) {
				return false;
			}
			else {
				return true;
			}
		}

		public bool getAllowsChildren() {
			return true;
		}
		public int getChildCount() {
			return nodes.Count;
		}

		public int getIndex(TreeNode child) {
			// A child that is not a ProcedureNode becomes null in the cast, and IndexOf then gives
			// -1.
			return nodes.IndexOf(child as ProcedureNode);
		}

		public TreeNode getChildAt(int childIndex) {
			return nodes[childIndex];
		}

		public ICollection children() {
			// Returns a snapshot copy, so later changes to nodes do not affect a caller that is
			// iterating it.
			return new List<ProcedureNode>(nodes);
		}
        #endregion

        #region Private Methods
        public ProcedureNode addTreeNode(RelationalProcedure procedure) {
			// The node is built before it is added, so its method-name check only sees procedures
			// already in the list.
			ProcedureNode procedureNode = new ProcedureNode(procedure, this.model);
			nodes.Add(procedureNode);
			// A duplicate canonical name leaves both nodes in the list while the dictionary points
			// at the later one.
			nameProcedureDict[procedureNode.Name] = procedureNode;
			return procedureNode;
		}
		#endregion
				
		#region Serialization Code
		internal void saveToElement(Element parent) {
			Element procedureElement = new Element(MDStatics.DOM_PROCEDURES);
			parent.addContent(procedureElement);
			foreach (ProcedureNode procedureNode in nodes) {
				procedureNode.SaveToElement(procedureElement);
			}
		}

        internal const string DOM_PROCEDURE = "procedure";
        internal const string DOM_PARAMETER = "parameter";
        internal const string DOM_METHOD = "method";
        internal const string DOM_RESULT = "result";

        public void loadFromElement(Element classGeneratorNode)  {
	        // A null element loads nothing.
	        if (classGeneratorNode == null)
		        return;

            // Retrieve the procedures child and use that, else use the supplied node
            // This is to maintain backwards compatibility where existing otmc and kdxc files
            // primarily a list of procedure elements after the generator element.
            Element procedures = classGeneratorNode.getChild(MDStatics.DOM_PROCEDURES);
		    Element procList = procedures != null ? procedures : classGeneratorNode;

            
	        foreach (Element procElement in procList.getChildren(DOM_PROCEDURE))
	        {
                // The model is passed in first because LoadFromElement reads model.SqlDriver.
                ProcedureNode node = new ProcedureNode(model);
		        node.LoadFromElement(procElement);
		        nodes.Add(node);
                nameProcedureDict[node.Name] = node;
	        }
        }

        /// <summary>
        /// An Int32 indexes the list and throws when out of range. A String looks up the name
        /// dictionary and gives null when it is absent, and a null index gives null. Any other
        /// type, including other integer types such as long, throws.
        /// </summary>
        public ProcedureNode this[Object index] {
            get
            {
                if (index == null)
                    return null;

                if (index.GetType().Equals(typeof (Int32)))
                {
                    return nodes[(Int32) index];
                }
                else if(index.GetType().Equals(typeof(String)))
                {
                    ProcedureNode procedureNode;
                    nameProcedureDict.TryGetValue(index as String, out procedureNode);
                    return procedureNode;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("index", "Only 'int' or 'String' type to be used as index");
                }
            }
        }
        #endregion
		
        #region Fields
        private Dictionary<String, ProcedureNode> nameProcedureDict = new Dictionary<string, ProcedureNode>();
	    private List<ProcedureNode> nodes = new List<ProcedureNode>();
        #endregion

        public void Merge(ProcedureRootNode procedureRootCopy, ProcedureRootNode newProcedureRootNode, IList mergeItems)
        {
            MergeItem mergeItem = null;
            ArrayList tobeRemoved = new ArrayList(nodes.Count);
            
            // First get all the procedures that are present in this node, but not in the new model
            foreach (ProcedureNode procedureCurrent in nodes)
            {
                // Either lookup gives null when the name is absent from that tree.
                ProcedureNode procedureCopy = (ProcedureNode)procedureRootCopy[procedureCurrent.Name];
                ProcedureNode procedureNew = (ProcedureNode)newProcedureRootNode[procedureCurrent.Name];

                try
                {
                    if (procedureNew == null)
                    {
                        // No more procedure so remove it
                        tobeRemoved.Add(procedureCurrent);
                        mergeItem = new MergeProcedure(MergeItem.DELETED, procedureCopy, null);
                        mergeItems.Add(mergeItem);
                    }
                }
                catch (Exception)
                {
                    mergeItem = new MergeProcedure(MergeItem.MERGE_ERROR, procedureCopy, procedureCurrent);
                    mergeItems.Add(mergeItem);
                }
            }

            // Removal waits until after the loop because nodes cannot change while it is being
            // enumerated.
            foreach (ProcedureNode item in tobeRemoved) {
                this.RemoveProcedure(item);
            }

            // Then get the others
            Dictionary<ProcedureNode, ProcedureNode> procedureToBeMerged = new Dictionary<ProcedureNode, ProcedureNode>();
            foreach (ProcedureNode procedureNew in newProcedureRootNode.children())
            {
                ProcedureNode procedureCurrent = this[procedureNew.Name];
                try
                {
                    if (procedureCurrent != null)
                    {
                        // Matched pairs are only collected here; they are merged in the last loop,
                        // after all additions.
                        procedureToBeMerged[procedureCurrent] = procedureNew;
                    }
                    else
                    {
                        // The adopted node is switched to this tree's model and added to both the
                        // list and the dictionary.
                        procedureNew.Model = this.Model;
						// New procedure add it
						nodes.Add(procedureNew);
						nameProcedureDict[procedureNew.Name] = procedureNew;
	                    mergeItem = new MergeProcedure(MergeItem.ADDED, null, procedureNew);
                        mergeItems.Add(mergeItem);
                    }
                }
                catch (Exception)
                {
                    mergeItem = new MergeProcedure(MergeItem.MERGE_ERROR, null, procedureNew);
                    mergeItems.Add(mergeItem);
                }
            }

            // Now we have to look for changes in those procedures that are present both in the copy and in the model
            foreach (ProcedureNode procedureCurrent in procedureToBeMerged.Keys)
            {
                ProcedureNode procedureCopy = (ProcedureNode)procedureRootCopy[procedureCurrent.Name];
                ProcedureNode procedureNew = procedureToBeMerged[procedureCurrent];
                try
                {
                    // ProcedureNode.Merge turns its own failures into a MERGE_ERROR item; this
                    // catch covers exceptions that escape it.
                    mergeItem = procedureCurrent.Merge(procedureCopy, procedureNew);
                }
                catch (Exception)
                {
                    mergeItem = new MergeProcedure(MergeItem.MERGE_ERROR, procedureCopy, procedureCurrent);
                }
                mergeItems.Add(mergeItem);
            }
        }

        private void RemoveProcedure(ProcedureNode procedureNode) {
            this.nodes.Remove(procedureNode);
            this.nameProcedureDict.Remove(procedureNode.Name);
        }

	    /// <summary>
	    /// Counts the nodes whose Generate flag is set.
	    /// </summary>
	    public int GenerateCount {
	        get {
                int count = 0;

                foreach (ProcedureNode procedureNode in nodes) {
	                if (procedureNode.Generate) {
	                    ++count;
	                }
	            }

                return count;
	        }
	    }

	    /// <summary>
	    /// Returns one procedure per node, in list order.
	    /// </summary>
	    public List<RelationalProcedure> GetProcedures() {
            List<RelationalProcedure> relProcedures = new List<RelationalProcedure>();

            foreach (ProcedureNode procedureNode in nodes) {
                relProcedures.Add(procedureNode.Procedure);
            }

            return relProcedures;
        }
    }
}
