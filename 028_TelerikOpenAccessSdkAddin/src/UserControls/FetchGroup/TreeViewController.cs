/*
 * Tree view that lists a class's fields from FetchPlanBrowser metadata and colors the fields that
 * belong to selected fetch groups. FillFetchGroupTree (or UpdateFetchTree) rebuilds the tree: one
 * root tagged with the ClassMetaData, field nodes tagged with FieldMetaData, and an empty-text
 * placeholder child under reference and map fields within the depth limit. ResetTree repaints
 * nodes black. HighLightNodesWithFetchGroups then colors the root's fields and passes colored
 * reference nodes to HighLightRecursiveNodes, which walks deeper using next-group names from
 * UpdateFGpListWithNextFGp. The caller's group list is extended in place while highlighting.
 */
namespace Telerik.OpenAccess.Sdk.Addin.UserControls.FetchGroup
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Windows.Forms;
    using Telerik.OpenAccess.Core;
    using Telerik.OpenAccess.Debug;
    using Telerik.OpenAccess.Exceptions;
    using Telerik.OpenAccess.Util;

    using Telerik.OpenAccess.Sdk.Addin.Exceptions;

    using Telerik.OpenAccess.Core.Framework;
    using Telerik.OpenAccess.Core.Translator;
    using System.Drawing;
    using Telerik.OpenAccess.QA;

    internal class TreeViewController : TreeView
    {
        public TreeViewController()
            : base()
        {
        }

        /// <summary>
        /// Name of the default fetch group. IsDefaultFetchField compares it case-sensitively, while
        /// HighLightNodesWithFetchGroups compares it against lower-cased group names.
        /// </summary>
        private const string DefaultFG = "default";
        /// <summary>
        /// Node texts treated as map key/value wrapper nodes: GetNodeLevel does not count them, and
        /// HighLightRecursiveNodes uses them to choose the key or value class.
        /// </summary>
        private const string MAP_KEY  = "key";
        private const string MAP_VALUE = "value";
        /// <summary>
        /// Rebuilds the whole tree for the named class; if FetchPlanBrowser returns no metadata for
        /// it, the existing tree is left untouched.
        /// </summary>
        public  void FillFetchGroupTree(string selectedClass, int numMaxDepth, 
            bool isShowAllFields, bool isShowRef ,bool isHdfg)
        {
            try
            {
                ClassMetaData cmd = FetchPlanBrowser.GetClassMetaData(selectedClass);
                if (cmd != null)
                {
                    SelectedNode = null;
                    this.Nodes.Clear();
                    TreeNode root = new TreeNode();
                    root.Text = cmd.Name;
                    root.Tag = cmd;
                    this.Nodes.Add(root);
                    // The root always has level 0, so the depth limit is counted from the root's
                    // fields at level 0.
                    int level = GetNodeLevel(root);
                    ArrayList fieldNodes = GetFieldNode(cmd, level, numMaxDepth, isShowAllFields, isShowRef , isHdfg);
                    foreach (TreeNode node in fieldNodes)
                    {
                        root.Nodes.Add(node);
                    }
                    root.Expand();
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        /// <summary>
        /// Builds the field nodes of the referenced class one level deeper. It returns null when
        /// fmd is null, has no ReferenceType, or building fails. GetFieldNode only tests the result
        /// for null, so an empty list still counts as a reference.
        /// </summary>
        public ArrayList GetRefNode(FieldMetaData fmd, int currentNodeLevel, int numMaxDepth, 
            bool isShowAllFields, bool isShowRef , bool isHdfg)
        {
            try
            {
                if (fmd != null)
                {
                    ClassMetaData RefClasscmd = fmd.ReferenceType;
                    if (RefClasscmd != null)
                    {
                        ArrayList RefFieldNodeList = GetFieldNode(RefClasscmd, currentNodeLevel, numMaxDepth,
                            isShowAllFields, isShowRef , isHdfg);
                        return RefFieldNodeList;
                    }
                    return null;
                }
                return null;
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
                return null;
            }
        }

        /// <summary>
        /// Depth of a node below the root, counting every ancestor except those whose text is "key"
        /// or "value". Example: root &gt; items &gt; key &gt; id gives id level 2, because the
        /// "key" step is added and then subtracted.
        /// </summary>
        public int GetNodeLevel(TreeNode node)
        {
            int nodeLevel = 0;
            while ((node = node.Parent) != null)
            {
                nodeLevel++;
                if (node.Text.Equals(MAP_KEY) || node.Text.Equals(MAP_VALUE))
                    nodeLevel--;
            }
            return nodeLevel;
        }

        /// <summary>
        /// Returns nodes for cmd's fields under the given flag combination, always leaving out
        /// fields with IsStructRef. Reference and map fields get one empty placeholder child only
        /// when currentNodeLevel &lt; numMaxDepth - 1; with numMaxDepth 3, only fields at levels 0
        /// and 1 get one. isShowAllFields is ignored when isHideDFG is true.
        /// </summary>
        public ArrayList GetFieldNode(ClassMetaData cmd, int currentNodeLevel, int numMaxDepth, bool isShowAllFields, 
            bool isShowRef , bool isHideDFG)
        {
            ArrayList alFields = new ArrayList();
            foreach (FieldMetaData fmd in cmd.GetFields())
            {
                if (!fmd.IsStructRef)
                {

                    // Branches used while default-group fields are shown; with neither
                    // isShowAllFields nor isShowRef set, nothing is added.
                    if (!isHideDFG)
                    {
                        // References only: keeps reference and map key/value fields and drops
                        // plain fields.
                        if (!isShowAllFields && isShowRef)
                        {
                            if (!fmd.IsReferenceType && !fmd.IsMapKeyRef && !fmd.IsMapValueRef)
                                continue;
                            TreeNode node = new TreeNode();
                            node.Text = fmd.Name;
                            node.Tag = fmd;

                            if (currentNodeLevel < numMaxDepth - 1)
                            {

                                // GetRefNode recursively builds, then discards, the referenced
                                // class's nodes just to decide on the placeholder, so the cost
                                // grows with numMaxDepth. Map fields get a placeholder regardless.
                                if (GetRefNode(fmd, currentNodeLevel + 1, numMaxDepth, isShowAllFields,
                                    isShowRef , isHideDFG) != null || fmd.IsMapKeyRef || fmd.IsMapValueRef)
                                {
                                    TreeNode refNode = new TreeNode();
                                    node.Nodes.Add(refNode);
                                }
                            }
                            alFields.Add(node);
                        }
                        else if (isShowAllFields && !isShowRef)
                        {
                            // All fields except references: non-reference fields are listed, map
                            // key/value fields included, with no placeholders.
                            if (fmd.IsReferenceType)
                                continue;
                            TreeNode node = new TreeNode();
                            node.Text = fmd.Name;
                            node.Tag = fmd;
                            alFields.Add(node);
                        }
                        else if (isShowAllFields)
                        {
                            // All fields plus references: every field is listed, and reference or
                            // map fields get a placeholder by depth alone, without looking up the
                            // referenced class.
                            if (isShowRef)
                            {
                                TreeNode node = new TreeNode();
                                node.Text = fmd.Name;
                                node.Tag = fmd;
                                if (fmd.IsReferenceType || fmd.IsMapKeyRef || fmd.IsMapValueRef)
                                {
                                    if (currentNodeLevel < numMaxDepth - 1)
                                    {
                                        TreeNode refNode = new TreeNode();
                                        node.Nodes.Add(refNode);
                                    }
                                }
                                alFields.Add(node);
                            }
                        }
                    }
                    else
                    {
                        // Hiding default-group fields with references shown: reference and map
                        // fields are listed as in the references-only case, without any
                        // default-group check.
                        if (isShowRef && isHideDFG != false)
                        {
                            if (fmd.IsReferenceType || fmd.IsMapKeyRef || fmd.IsMapValueRef )
                            {
                                TreeNode node = new TreeNode();
                                node.Text = fmd.Name;
                                node.Tag = fmd;
                                if (currentNodeLevel < numMaxDepth - 1)
                                {
                                    if (GetRefNode(fmd, currentNodeLevel + 1, numMaxDepth, isShowAllFields,
                                    isShowRef , isHideDFG) != null || fmd.IsMapKeyRef || fmd.IsMapValueRef)
                                    {
                                        TreeNode refNode = new TreeNode();
                                        node.Nodes.Add(refNode);
                                    }
                                }
                                alFields.Add(node);
                            }

                            else
                            {
                                // A plain field is kept only if neither cmd's nor its direct base
                                // class's "default" group lists it; further ancestors are not
                                // checked.
                                if (!IsDefaultFetchField(cmd, fmd) &&
                                    (cmd.BaseType == null ||
                                    !IsDefaultFetchField(FetchPlanBrowser.GetClassMetaData(cmd.BaseType.Name),fmd)))
                                {
                                    TreeNode fieldNode = new TreeNode();
                                    fieldNode.Text = fmd.Name;
                                    fieldNode.Tag = fmd;
                                    alFields.Add(fieldNode);
                                }
                            }
                        }
                        else
                        {
                            if (!isShowRef)
                            {
                                // Without references: lists non-reference fields absent from cmd's
                                // own default group; the base class is not consulted here.
                                if (isHideDFG)
                                {
                                    if (!fmd.IsReferenceType)
                                    {
                                        if (!IsDefaultFetchField(cmd, fmd))
                                        {
                                            TreeNode fieldNode = new TreeNode();
                                            fieldNode.Text = fmd.Name;
                                            fieldNode.Tag = fmd;
                                            alFields.Add(fieldNode);
                                        }
                                    }
                                }
                            }


                        }
                    }
                }
            }
            return alFields;
        }
        /// <summary>
        /// True when cmd has a fetch group named exactly "default" with an entry of the same field
        /// name. Matching is by name only, and a null group list gives false.
        /// </summary>
        private bool IsDefaultFetchField(ClassMetaData cmd, FieldMetaData rfmd)
        {
            ArrayList alFetchGroups = FetchPlanBrowser.GetFetchGroups(cmd);
            if (alFetchGroups != null)
            {
                foreach (FetchGroupMetaData fgmd in alFetchGroups)
                {
                    if (fgmd.Name.Equals(DefaultFG))
                    {
                        foreach (FetchFieldMetaData ffmd in fgmd.GetEntries())
                        {
                            if (ffmd.Name.Equals(rfmd.Name))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Paints every top-level node black and passes its descendants to RepaintRefNodes,
        /// restoring the state that the highlight methods compare against.
        /// </summary>
        public void ResetTree(int numMaxDepth)
        {
            try
            {
                foreach (TreeNode node in this.Nodes)
                {
                    node.ForeColor = Color.Black;
                    if (node.Nodes.Count > 0)
                        RepaintRefNodes(1, numMaxDepth, node, Color.Black);
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        /// <summary>
        /// Paints the descendants of node down to the depth limit. The call for level d paints
        /// nodes d levels below the starting node, and a call with level above numMaxDepth paints
        /// nothing. From ResetTree with numMaxDepth 3, the root's children, grandchildren and
        /// great-grandchildren are painted. The loop repaints the same children once per remaining
        /// level, giving the same colors each pass.
        /// </summary>
        public void RepaintRefNodes(int level, int numMaxDepth, TreeNode node, Color color)
        {

            for (; level <= numMaxDepth; level++)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    childNode.ForeColor = color;
                    if (childNode.Nodes.Count > 0)
                        RepaintRefNodes(level + 1, numMaxDepth, childNode, color);
                }
            }

        }

        public void HighLightNodesWithFetchGroups(ClassMetaData cmd, ArrayList fgps, Color color)
        {
            try
            {
                ArrayList refFieldList = new ArrayList();
                ArrayList dfgList = new ArrayList();
                // Assumes the tree has been filled; with no root, the indexer throws and the catch
                // block reports it.
                TreeNode root = this.Nodes[0];
                foreach (TreeNode childNode in root.Nodes)
                {
                    // Skips placeholder nodes, whose text is empty.
                    if (childNode.Text != "")
                    {
                        foreach (Object fgp in fgps)
                        {
                            #region DirectFetchPlan

                            // When FetchPlanBrowser.isFetchField accepts the field for group fgp,
                            // the node is colored. The next-group names of that group's entries
                            // are also gathered, without duplicates, for the deeper pass.
                            if (FetchPlanBrowser.isFetchField(cmd, childNode.Text.ToString(), fgp.ToString()))
                            {
                                ArrayList fgpList = UpdateFGpListWithNextFGp(cmd, fgps, childNode);
                                foreach (Object fetchGroupName in fgpList) //to highlight savedfp values of the same node when previous node's child fg is clicked
                                {
                                    if (!dfgList.Contains(fetchGroupName))
                                        dfgList.Add(fetchGroupName);
                                }
                                childNode.ForeColor = color;
                            }
                            #endregion

                            #region derivedFetchPlan
                            // Repeats the test against the direct base class, so inherited fields
                            // accepted there are colored too.
                            if (cmd.BaseType != null) //code added for derived class to highlight directfetchplan
                            {
                                ClassMetaData bCmd = FetchPlanBrowser.GetClassMetaData(cmd.BaseType.Name);
                                { 
                                if (FetchPlanBrowser.isFetchField(bCmd, childNode.Text.ToString(), fgp.ToString()))
                                {
                                    ArrayList fgpList = UpdateFGpListWithNextFGp(bCmd, fgps, childNode);
                                    foreach (Object fetchGroupName in fgpList) //to highlight savedfp values of the same node when previous node's child fg is clicked
                                    {
                                        if (!dfgList.Contains(fetchGroupName))
                                            dfgList.Add(fetchGroupName);
                                    }
                                    childNode.ForeColor = color;
                                }

                            }

                        }
                            #endregion
                            // Colored reference fields with children are queued for the deeper
                            // pass, except when the group is "default" in any case. The color test
                            // needs uncolored nodes to be Black, as ResetTree leaves them; a
                            // TreeNode's default ForeColor is Color.Empty, not Black.
                            if (!fgp.ToString().ToLower().Equals(DefaultFG) && ((FieldMetaData)childNode.Tag).IsReferenceType && childNode.Nodes.Count > 0)  //reach out for saved fetchplan values of the next class
                            {
                                if (childNode.ForeColor != Color.Black)
                                {
                                    if (!refFieldList.Contains(childNode))
                                        refFieldList.Add(childNode);
                                }
                            }
                        }
                    }
                }
                if (refFieldList.Count > 0)
                {
                    // The gathered names go to the front of the caller's list, which is changed in
                    // place, before the recursion.
                    fgps.InsertRange(0, dfgList);
                    HighLightRecursiveNodes(refFieldList, fgps, color);
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }
        /// <summary>
        /// Colors one level below each queued reference node, then recurses on the colored
        /// reference children that have children. It stops when a level yields none, which the
        /// tree's finite depth guarantees.
        /// </summary>
        public void HighLightRecursiveNodes(ArrayList refFieldList, ArrayList fgps, Color color)
        {
            try
            {
                ArrayList nextRefFieldList = new ArrayList();
                ArrayList nFgpList = new ArrayList();
                string selectedFetchGrp = null;
                ClassMetaData cmd = null;

                if (refFieldList.Count > 0)
                {
                    foreach (TreeNode refNode in refFieldList)
                    {
                        if (refNode.Tag != null)
                        {
                            // Map fields: the children are key/value wrapper nodes, and the key or
                            // value class from the wrapper's field metadata decides which groups
                            // apply.
                            if (((FieldMetaData)refNode.Tag).IsMapKeyRef || ((FieldMetaData)refNode.Tag).IsMapValueRef)
                            {
                                foreach (TreeNode subRefNode in refNode.Nodes)
                                { 
                                    if (subRefNode.Tag != null)
                                    {
                                        ClassMetaData keyCmd = null;
                                        ClassMetaData valueCmd = null;
                                        ArrayList keyFgpList = new ArrayList();
                                        ArrayList valueFgpList = new ArrayList();
                                        // Only one of keyCmd and valueCmd is set, matching the
                                        // wrapper's text. The next-group names are taken using
                                        // refNode, whose field kind chooses key or ordinary next
                                        // names.
                                        if (subRefNode.Text.Equals(MAP_VALUE))
                                        {
                                            valueCmd = ((FieldMetaData)subRefNode.Tag).ValueTypeMetaData;
                                            valueFgpList = UpdateFGpListWithNextFGp(valueCmd, fgps, refNode);

                                        }
                                        else if (subRefNode.Text.Equals(MAP_KEY))
                                        {
                                            keyCmd = ((FieldMetaData)subRefNode.Tag).KeyTypeMetaData;
                                            keyFgpList = UpdateFGpListWithNextFGp(keyCmd, fgps, refNode);
                                        }
                                        nFgpList.AddRange(valueFgpList);
                                        nFgpList.AddRange(keyFgpList);
                                        foreach (Object fgp in fgps)
                                        {
                                            // The wrapper is colored when isFetchField accepts the
                                            // map field itself for its declaring class and group
                                            // fgp.
                                            if (FetchPlanBrowser.isFetchField(((FieldMetaData)refNode.Tag).DeclaringType,
                                                    refNode.Text.ToString(), fgp.ToString().ToLower()))
                                            {
                                                subRefNode.ForeColor = color;
                                            }
                                            foreach (TreeNode childNode in subRefNode.Nodes)
                                            {
                                                // When fgp is not a group of the key/value class, it
                                                // is read as a dotted path or a bare field name
                                                // instead of a group name.
                                                if (FetchPlanBrowser.GetFetchGroupMetaData(subRefNode.Text.Equals(MAP_KEY)? keyCmd:valueCmd , fgp.ToString()) == null)  //to highlight model class node 
                                                {
                                                    if (fgp.ToString().IndexOf(".") != -1) //highlighting saved values to atleast next node of the ref classfield
                                                    {
                                                        selectedFetchGrp = fgp.ToString().ToLower();
                                                        // Only the first segment of a dotted name is
                                                        // matched. Example: "orders.items" colors a child
                                                        // named "Orders" and adds "items" for the next
                                                        // level. The lower-cased dotted name is remembered
                                                        // in selectedFetchGrp whether or not it matches.
                                                        SupportClass.Tokenizer tok = new SupportClass.Tokenizer(selectedFetchGrp, ".", false); //selection of a single node only
                                                        string subClassFG = tok.NextToken();
                                                        if (subClassFG.Equals(childNode.Text.ToLower()))  //"savedvalue.equals(childnode.text)"
                                                        {
                                                            childNode.ForeColor = color;
                                                            nFgpList.Add(selectedFetchGrp.Substring(subClassFG.Length + 1)); //extracting next-next values
                                                        }
                                                    }
                                                    else if (fgp.ToString().ToLower().Equals(childNode.Text.ToLower()))
                                                    {
                                                        childNode.ForeColor = color;
                                                    }
                                                }

                                                // Independently, a child accepted by isFetchField
                                                // for the key/value class and group fgp is colored.
                                                if (FetchPlanBrowser.isFetchField(subRefNode.Text.Equals(MAP_KEY) ?
                                                    FetchPlanBrowser.GetClassMetaData(keyCmd.Name) : FetchPlanBrowser.GetClassMetaData(valueCmd.Name),
                                                    childNode.Text.ToString(), fgp.ToString()))
                                                {
                                                    childNode.ForeColor = color;
                                                }
                                                // Colored reference children that have their own
                                                // children are queued for the next level.
                                                if (((FieldMetaData)childNode.Tag).IsReferenceType &&
                                                                childNode.ForeColor != Color.Black &&
                                                                childNode.Nodes.Count > 0)  //reaching out next nodes
                                                {
                                                    if (!nextRefFieldList.Contains(childNode))
                                                        nextRefFieldList.Add(childNode);
                                                }
                                            }
                                        }
                                    }
                                }
                                continue;
                            }


                            else
                            { 
                                // Ordinary references: the children belong to the referenced
                                // class.
                                cmd = ((FieldMetaData)refNode.Tag).ReferenceType;
                                
                                // These next-level names join fgps only after this whole level has
                                // been processed.
                                nFgpList.AddRange(UpdateFGpListWithNextFGp(cmd, fgps, refNode));

                                foreach (Object fgp in fgps)  //highlighting "Model" classnode's "savedValue = true" fgp values
                                {
                                    foreach (TreeNode childNode in refNode.Nodes)
                                    {
                                        if (childNode.Tag != null)
                                        {
                                            if (FetchPlanBrowser.GetFetchGroupMetaData(cmd, fgp.ToString()) == null)  //to highlight model class node 
                                            {
                                                if (fgp.ToString().IndexOf(".") != -1) //highlighting saved values to atleast next node of the ref classfield
                                                {
                                                    selectedFetchGrp = fgp.ToString().ToLower();
                                                    SupportClass.Tokenizer tok = new SupportClass.Tokenizer(selectedFetchGrp, ".", false); //selection of a single node only
                                                    string subClassFG = tok.NextToken();
                                                    if (subClassFG.Equals(childNode.Text.ToLower()))  //"savedvalue.equals(childnode.text)"
                                                    {
                                                        childNode.ForeColor = color;
                                                        nFgpList.Add(selectedFetchGrp.Substring(subClassFG.Length + 1)); //extracting next-next values
                                                    }
                                                }
                                                else if (fgp.ToString().ToLower().Equals(childNode.Text.ToLower()))
                                                {
                                                    childNode.ForeColor = color;
                                                }
                                            }
                                            
                                            // Children accepted for group fgp of the referenced
                                            // class are colored through HighLightRefNodes, which
                                            // limits self-references by depth. If that returns
                                            // false, the referenced class's base class is tried.
                                            bool isRefNodeHighlighted = HighLightRefNodes(childNode, FetchPlanBrowser.GetClassMetaData(cmd.Name),
                                                fgp.ToString().ToLower(), color);

                                            if (!isRefNodeHighlighted && cmd.BaseType != null)
                                            { //to highlight refNode of direct fg for base classfield
                                                ClassMetaData bCmd = FetchPlanBrowser.GetClassMetaData(cmd.BaseType.Name);
                                                isRefNodeHighlighted = HighLightRefNodes(childNode, bCmd,
                                                    fgp.ToString().ToLower(), color);
                                            }
                                           if (((FieldMetaData)childNode.Tag).IsReferenceType &&   //reaching out for next nodes "having same fgroup" save value
                                                            childNode.ForeColor != Color.Black &&
                                                            childNode.Nodes.Count > 0)
                                           {
                                                if (!nextRefFieldList.Contains(childNode))
                                                    nextRefFieldList.Add(childNode);
                                            }
                                        }
                                    }
                                }
                            } 
                        }
                    }
                    if (nextRefFieldList.Count > 0)
                    {
                        // Only the last dotted name seen in this pass is removed before the new
                        // names go to the front; earlier dotted names stay in the list.
                        if (fgps.Contains(selectedFetchGrp))
                        {
                            fgps.Remove(selectedFetchGrp.Trim());
                        }
                        fgps.InsertRange(0, nFgpList);
                        HighLightRecursiveNodes(nextRefFieldList, fgps, color);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }
        /// <summary>
        /// Colors the node and returns true when isFetchField accepts it for cmd and the group.
        /// Plain fields and references to another class always qualify. A reference back to cmd
        /// itself qualifies only if a same-named entry's recursion depth reaches the node's level;
        /// with depth 2, a node at level 2 is colored but one at level 3 is not.
        /// </summary>
        private bool HighLightRefNodes(TreeNode childNode, ClassMetaData cmd, string selectedFetchGroup, Color color) //code for refNode of bContainer(e.g. of savedRef) having "savedRef=true"
        {
            if (FetchPlanBrowser.isFetchField(cmd, childNode.Text.ToString(), selectedFetchGroup))
            {
                    if (((FieldMetaData)childNode.Tag).IsReferenceType)
                    {
                        if (((FieldMetaData)childNode.Tag).ReferenceType.Equals(cmd))
                        {


                            FetchGroupMetaData fgp = FetchPlanBrowser.GetFetchGroupMetaData(cmd, selectedFetchGroup);
                            if (fgp != null)
                            {
                                foreach (FetchFieldMetaData ffmd in fgp.GetEntries())
                                {
                                    if (ffmd.Name.Equals(childNode.Text) && GetNodeLevel(childNode) <= ffmd.GetRecDepth())
                                    {
                                            childNode.ForeColor = color;
                                            return true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            childNode.ForeColor = color;
                            return true;
                        }
                    }
                    else
                    {
                        childNode.ForeColor = color;
                        return true;
                    }
            }
            return false;
        }
        /// <summary>
        /// Collects the lower-cased next-group names of every entry in each group of fgps that cmd
        /// defines, without filtering entries by node. The node's field chooses the names: next key
        /// group names for a map key reference, next group names for a reference type, both if both
        /// flags hold. Null names are skipped, duplicates kept.
        /// </summary>
        private ArrayList UpdateFGpListWithNextFGp(ClassMetaData cmd, ArrayList fgps, TreeNode node) //Code to prepare models referenceClass value with new values(viz.FG value) obtained from nodes
        {
            ArrayList fgpList = new ArrayList();
            foreach (Object item in fgps)
            {
                FetchGroupMetaData fgp = FetchPlanBrowser.GetFetchGroupMetaData(cmd, item.ToString());
                if (fgp != null)
                {
                    foreach (FetchFieldMetaData ffmd in fgp.GetEntries())
                    {
                        string[] nfgpnames = null;

                        if(((FieldMetaData)node.Tag).IsMapKeyRef)
                        {
                            nfgpnames = ffmd.GetNextKeyFGroupNames(); //directFG for KeyType
                            if (nfgpnames != null && nfgpnames.Length > 0)
                            {
                                for (int j = 0; j < nfgpnames.Length; j++)
                                {
                                    if (nfgpnames[j] != null)
                                    {
                                        fgpList.Add(nfgpnames[j].ToLower());
                                    }
                                }
                            }
                        }
                        if (((FieldMetaData)node.Tag).IsReferenceType)
                        {
                            nfgpnames = ffmd.GetNextFGroupNames();
                            if (nfgpnames != null && nfgpnames.Length > 0)
                            {
                                for (int j = 0; j < nfgpnames.Length; j++)
                                {
                                    if (nfgpnames[j] != null)
                                    {
                                        fgpList.Add(nfgpnames[j].ToLower());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return fgpList;
        }
        
        /// <summary>
        /// Same as FillFetchGroupTree: the tree is rebuilt from scratch, and current colors and
        /// expansion are lost.
        /// </summary>
        public void UpdateFetchTree(string selectedClass, int numMaxDepth, bool isShowAllFields, bool isShowRef, bool isHidedfg)
        {
            FillFetchGroupTree(selectedClass, numMaxDepth, isShowAllFields, isShowRef, isHidedfg);
        }
    }
}
