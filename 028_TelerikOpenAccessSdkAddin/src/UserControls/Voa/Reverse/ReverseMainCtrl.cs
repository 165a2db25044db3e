/*
 * Shows a reverse-engineering tree model as a tree view with three fixed root nodes (tables, views
 * and stored procedures), beside a panel that edits whatever node is selected. Setting Model
 * registers the control as the model's listener and calls Refill, which rebuilds every branch two
 * levels deep from the model's root nodes. Selecting a node runs RefreshControlsForNode, which
 * clears the group box and puts in one editor, chosen by the node's type and action code; each
 * editor is created once and then reused. Change events from the model come back through
 * treeNodesChanged and treeStructureChanged, which update existing tree nodes in place instead of
 * rebuilding the tree. The most recently constructed instance is kept in a static field and
 * returned by Get.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Tree.Events;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.procedure;
using TeldaTor.Relational.metadata;
using Telerik.OpenAccess.Sdk.Addin.Exceptions;
using Telerik.OpenAccess.Sdk.Addin.UserControls.MdWrapper;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Tree;

using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using TreeNode = System.Windows.Forms.TreeNode;
using ModelNode = Telerik.OpenAccess.Sdk.Tree.TreeNode;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse {
	/// <summary>
	/// User control that pairs the model tree on the left with a node-specific editor on the right,
	/// and listens to the model so the tree stays in step with it.
	/// </summary>
	[Guid("0A889A2F-7B99-42da-8D0E-336A41962E52")]
	internal class ReverseMainCtrl:System.Windows.Forms.UserControl, TreeModelListener
	{
		/// <summary>
		/// Action codes compared with getAction() to choose an editor; a field whose action matches
		/// none of 2, 3, 4 or 6 and is not 1 leaves the group box empty.
		/// </summary>
		private const int ActionInclude = 1;
		private const int ActionReference = 2;
		private const int ActionReverseReference = 3;
		private const int ActionCollection = 4;
		private const int ActionMap = 6;
		
		internal static bool PrintMeta = true;
		private System.Windows.Forms.TreeView tableTreeView;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonLockUnlock;
		private System.Windows.Forms.TextBox textBoxPackageName;
		private System.Windows.Forms.Label labelDefaultPackageName;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The three root tree nodes are created once in the constructor and never replaced; Refill
		/// only resets their Tag and children, and FindNode and RefreshControlsForNode identify
		/// branches by comparing against these references.
		/// </summary>
		private TreeNode tableRoot;
		private TreeNode procedureRoot;
		private TreeNode viewRoot;
		private MdTextBox textBoxPackageNameWrapper;
		
		/// <summary>
		/// Holds whichever instance was constructed last, and stays null until one exists; Get
		/// returns it.
		/// </summary>
		private static ReverseMainCtrl instance = null;
		/// <summary>
		/// Editors are created lazily on first selection and kept, so their state and event wiring
		/// survive later selections that remove them from the group box.
		/// </summary>
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableCtrl tableCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.ColumnSimpleCtrl columnSimpleCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.ColumnRefCtrl columnRefCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableCollectionCtrl columnCollectionCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableMapCtrl columnMapCtrl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure.ProcedureUserControl procedureUserControl;
		private Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure.ProcedureRootUserControl procedureRootUserControl;
		private ClassViewMainCtrl gridControlTables;
		private ClassViewMainCtrl gridControlViews;
		private ReverseProperties properties;
		private Panel panelContents;
		private Splitter splitter1;
		private CollapsibleLabel collapsibleLabelHint;
		private MainForm mainForm;
		/// <summary>
		/// While true, treeStructureChanged ignores structure events and leaves the tree untouched.
		/// </summary>
		private bool refillTree = false;
		private TeldaTor.DataObjects.tools.workbench.classgeneration.tree.TreeGenModel model;
		/// <summary>
		/// Builds the designer controls, adds the three root nodes in the order tables, views,
		/// procedures, and registers this as the shared instance.
		/// </summary>
		public ReverseMainCtrl (MainForm _mainForm) {
			this.mainForm = _mainForm;
			InitializeComponent();
			this.tableRoot = this.tableTreeView.Nodes.Add("Tables", "Tables", 10, 10);
			this.viewRoot = this.tableTreeView.Nodes.Add("Views", "Views", 10, 10);
			this.procedureRoot = this.tableTreeView.Nodes.Add("Procedures", "Stored Procedures", 10, 10);
			this.tableTreeView.ShowNodeToolTips = true;
			ReverseMainCtrl.instance = this;
			this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-tree-view.html";
			this.collapsibleLabelHint.OtherCtrl = panelContents;
			var rtb = this.collapsibleLabelHint.RichTextBox;
			var normalFont = rtb.Font;
			rtb.Select(0,rtb.Lines[0].Length);
			rtb.SelectionFont = new Font(normalFont, FontStyle.Bold);
			int index = rtb.GetFirstCharIndexFromLine(1);
			rtb.Select(index, rtb.Lines[1].Length);
			rtb.SelectionFont = new Font(normalFont, FontStyle.Bold);
			
			index = rtb.GetFirstCharIndexFromLine(5);
			rtb.Select(index, rtb.Lines[5].Length);
			rtb.SelectionFont = new Font(normalFont, FontStyle.Bold);
			collapsibleLabelHint.State = CollapsibleLabel.CollapsedState.normal;
		}
		
		public TreeView TreeView {
			get { return this.tableTreeView; }
		}
		
		/// <summary>
		/// The setter reads value.Lang unconditionally, so value must be non-null; for "vb" it
		/// relabels the namespace field as a root namespace and makes it read-only, and no branch
		/// here undoes that.
		/// </summary>
		public ReverseProperties Properties {
			get { return this.properties; }
			set { 
				this.properties = value;
				if (this.properties.Lang == "vb") {
					labelDefaultPackageName.Text = "Root Namespace:";
					textBoxPackageName.ReadOnly = true;
				}
			}
		}
		
		public String HelpNamespace {
			get { return this.helpProvider1.HelpNamespace; }
			set { this.helpProvider1.HelpNamespace = value; }
		}
		
		/// <summary>
		/// Assigning null only stores it; Refill, UpdateTreeView, treeStructureChanged and
		/// OptionsChangedHandler all dereference model and need a non-null value.
		/// </summary>
		public TeldaTor.DataObjects.tools.workbench.classgeneration.tree.TreeGenModel Model {
			get { return model; }
			// The form detaches the old model; the new one is listened to and shown at once.
			set { model = value; if (model != null) { model.addTreeModelListener(this); Refill(); } }
		}
		
		public bool RefillTree {
			get { return refillTree; }
			set { refillTree = value; }
		}
		
		/// <summary>
		/// Disposes the designer container, which owns the tooltip component; the editors held in
		/// fields are disposed only while they are children of this control.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReverseMainCtrl));
			this.tableTreeView = new System.Windows.Forms.TreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonLockUnlock = new System.Windows.Forms.Button();
			this.textBoxPackageName = new System.Windows.Forms.TextBox();
			this.labelDefaultPackageName = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.panelContents = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.collapsibleLabelHint = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.CollapsibleLabel();
			this.panel1.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableTreeView
			// 
			this.tableTreeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.helpProvider1.SetHelpNavigator(this.tableTreeView, System.Windows.Forms.HelpNavigator.Topic);
			this.tableTreeView.HideSelection = false;
			this.tableTreeView.Location = new System.Drawing.Point(0, 0);
			this.tableTreeView.Name = "tableTreeView";
			this.helpProvider1.SetShowHelp(this.tableTreeView, true);
			this.tableTreeView.Size = new System.Drawing.Size(200, 524);
			this.tableTreeView.TabIndex = 0;
			this.tableTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tableTreeView_AfterSelect);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.buttonLockUnlock);
			this.panel1.Controls.Add(this.textBoxPackageName);
			this.panel1.Controls.Add(this.labelDefaultPackageName);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(200, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(482, 524);
			this.panel1.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.groupBox1.Location = new System.Drawing.Point(6, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(476, 484);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			// 
			// buttonLockUnlock
			// 
			this.buttonLockUnlock.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.helpProvider1.SetHelpKeyword(this.buttonLockUnlock, "LockUnlock");
			this.helpProvider1.SetHelpNavigator(this.buttonLockUnlock, System.Windows.Forms.HelpNavigator.Topic);
			this.buttonLockUnlock.Location = new System.Drawing.Point(391, 8);
			this.buttonLockUnlock.Name = "buttonLockUnlock";
			this.helpProvider1.SetShowHelp(this.buttonLockUnlock, true);
			this.buttonLockUnlock.Size = new System.Drawing.Size(80, 23);
			this.buttonLockUnlock.TabIndex = 9;
			this.buttonLockUnlock.Text = "Lock/Unlock";
			this.toolTip1.SetToolTip(this.buttonLockUnlock, "Prevent unwanted changes by locking this item.");
			this.buttonLockUnlock.Click += new System.EventHandler(this.buttonLockUnlock_Click);
			// 
			// textBoxPackageName
			// 
			this.helpProvider1.SetHelpKeyword(this.textBoxPackageName, "DefaultNamespace");
			this.helpProvider1.SetHelpNavigator(this.textBoxPackageName, System.Windows.Forms.HelpNavigator.Topic);
			this.textBoxPackageName.Location = new System.Drawing.Point(136, 8);
			this.textBoxPackageName.Name = "textBoxPackageName";
			this.helpProvider1.SetShowHelp(this.textBoxPackageName, true);
			this.textBoxPackageName.Size = new System.Drawing.Size(136, 20);
			this.textBoxPackageName.TabIndex = 8;
			this.textBoxPackageName.Text = "textBoxPackageName";
			this.toolTip1.SetToolTip(this.textBoxPackageName, "Choose the namespace for all generated classes.");
			// 
			// labelDefaultPackageName
			// 
			this.labelDefaultPackageName.Location = new System.Drawing.Point(8, 8);
			this.labelDefaultPackageName.Name = "labelDefaultPackageName";
			this.labelDefaultPackageName.Size = new System.Drawing.Size(120, 23);
			this.labelDefaultPackageName.TabIndex = 7;
			this.labelDefaultPackageName.Text = "Default Namespace:";
			// 
			// panelContents
			// 
			this.panelContents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelContents.Controls.Add(this.splitter1);
			this.panelContents.Controls.Add(this.panel1);
			this.panelContents.Controls.Add(this.tableTreeView);
			this.panelContents.Location = new System.Drawing.Point(3, 145);
			this.panelContents.Name = "panelContents";
			this.panelContents.Size = new System.Drawing.Size(682, 524);
			this.panelContents.TabIndex = 8;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(200, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 524);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// collapsibleLabelHint
			// 
			this.collapsibleLabelHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.collapsibleLabelHint.BackColor = System.Drawing.SystemColors.Info;
			this.collapsibleLabelHint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.collapsibleLabelHint.HideText = "Show step-by-step instructions...";
			this.collapsibleLabelHint.Location = new System.Drawing.Point(3, 3);
			this.collapsibleLabelHint.Name = "collapsibleLabelHint";
			this.collapsibleLabelHint.Size = new System.Drawing.Size(682, 136);
			this.collapsibleLabelHint.TabIndex = 9;
			this.collapsibleLabelHint.Text = resources.GetString("collapsibleLabelHint.Text");
			// 
			// ReverseMainCtrl
			// 
			this.Controls.Add(this.collapsibleLabelHint);
			this.Controls.Add(this.panelContents);
			this.Name = "ReverseMainCtrl";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(688, 672);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Adds one tree node for each child of parent.Tag, which must be a ModelNode. It recurses
		/// only from level 1, so a root gets class nodes and each class node gets its field or
		/// column nodes, two levels in all.
		/// </summary>
		private void FillTreeLevel(TreeNode parent, int level) {
			ModelNode parentTag = (ModelNode) parent.Tag;
			ICollection children = parentTag.children();
			if (children != null) {
				foreach(ModelNode childTag in children) {
					if (childTag is TreeLevel2) {
						TreeLevel2 child = (TreeLevel2) childTag;
						// Tables and views share the model's class nodes, so views are skipped
						// under the Tables root and non-views under the Views root; procedure
						// children are never filtered.
						if (parent == this.tableRoot && child.IsView || parent == this.viewRoot && !child.IsView) continue;
					}
					TreeNode childnode = new TreeNode();
					childnode.Tag = childTag;
					childnode.ImageIndex = Icons.GetImage(childnode.Tag);
						
					childnode.SelectedImageIndex = childnode.ImageIndex;
					childnode.Text = Helper.GetNodeName(childTag);
					
					parent.Nodes.Add(childnode);
					if (level == 1) FillTreeLevel(childnode, level+1);
					// Called only after the node is attached and its children are filled, because
					// for field and column nodes it writes to treeNode.Parent, and the parent's
					// own call then sets its final colour.
					SetNodeColorAndToolTip(childnode);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds all three branches from the model, then refreshes the editor for whatever was
		/// selected before.
		/// </summary>
		internal void Refill()
		{
			// The selected tag is captured before the branches are cleared, because clearing
			// discards the selected tree node.
			ModelNode tag = this.tableTreeView.SelectedNode != null ? this.tableTreeView.SelectedNode.Tag as ModelNode : null;
			
			this.tableRoot.Nodes.Clear();
			this.tableRoot.Tag = this.model.getTableRootNode();
			this.tableRoot.ImageIndex = this.tableRoot.SelectedImageIndex = Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.Icons.GetImage(this.tableRoot.Tag);
			// Clearing the grid's model makes the equality check in RefreshControlsForNode fail
			// next time, so the grid is handed the model again and reloads.
			if (this.gridControlTables != null)
				this.gridControlTables.Model = null;

			this.viewRoot.Nodes.Clear();
			this.viewRoot.Tag = this.model.getViewRootNode();
			this.viewRoot.ImageIndex = this.viewRoot.SelectedImageIndex = Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.Icons.GetImage(this.viewRoot.Tag);
			if (this.gridControlViews != null)
				this.gridControlViews.Model = null;
			
			this.procedureRoot.Nodes.Clear();
			this.procedureRoot.Tag = this.model.ProcedureRootNode;
			this.procedureRoot.ImageIndex = this.procedureRoot.SelectedImageIndex = Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.Icons.GetImage(this.procedureRoot.Tag);
			
			FillTreeLevel(this.tableRoot, 1);
			FillTreeLevel(this.viewRoot, 1);
			
			FillTreeLevel(this.procedureRoot, 1);
			// Only the editor is restored for the old tag; the tree selection itself is not
			// re-established here.
			RefreshControlsForNode(tag);
		}
		
		/// <summary>
		/// Finds the tree node whose Tag is the given model node by reference, searching only where
		/// that kind of node lives. Class nodes are looked up among a root's direct children.
		/// Fields and columns are found by first locating their class node and then searching its
		/// children. Procedure nodes are looked up under the procedures root. If the node is
		/// missing, Helper.Error is reported and null returned.
		/// </summary>
		private TreeNode FindNode(ModelNode tag) {
			ModelNode classNode = null;
			TreeNode parent = this.tableRoot;
			// For example, a view class node is searched under the Views root, and a field whose
			// class is a view also ends up there through the class check below.
			if (tag is TreeLevel2 && ((TreeLevel2)tag).IsView) {
				parent = this.viewRoot;
			}
			if (tag is GenField) {
				if (((GenField)tag).getGenClass()!=null) {
					classNode = ((GenField)tag).getGenClass().getTreeLevel2();
				}
			} else if (tag is TreeColumn) {
				classNode = ((TreeColumn)tag).getParent();
			} else if (tag is ProcedureNode) {
				parent = this.procedureRoot;
			}
			if (classNode is TreeLevel2 && ((TreeLevel2)classNode).IsView) {
				parent = this.viewRoot;
			}
			TreeNodeCollection nodes = parent.Nodes;
			if (classNode != null) {
				TreeNode classNodeInTree = null;
				foreach (TreeNode curr in nodes) {
					if (curr.Tag == classNode) {
						classNodeInTree = curr;
						break;
					}
				}
				// When the owning class is not in the tree, the field cannot be placed, so the
				// search stops with an error instead of scanning the wrong level.
				if (classNodeInTree == null) {
					Helper.Error("Node not found in tree view", tag);
					return null;
				}
				nodes = classNodeInTree.Nodes;
			}
			foreach (TreeNode curr in nodes) {
				if (curr.Tag == tag) {
					TreeNode found = curr;
					return found;
				}
			}
			Helper.Error("Node not found in tree view", tag);
			return null;
		}
		
		
		/// <summary>
		/// Redraws one node after a model change; validation runs first so the icon, error colour
		/// and tooltip read current error state. Absent nodes are ignored after FindNode's error
		/// report.
		/// </summary>
		internal void UpdateTreeView(ModelNode node) {
			TreeNode treeNode = FindNode(node);
			if (treeNode == null) return;
			this.model.validate(false);
			treeNode.ImageIndex =Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.Icons.GetImage(treeNode.Tag);
			treeNode.SelectedImageIndex = treeNode.ImageIndex;
			treeNode.Text = Helper.GetNodeName(node);
			SetNodeColorAndToolTip(treeNode);
		}
	

		/// <summary>
		/// Colours a node red when its model node reports errors and black otherwise, and sets its
		/// tooltip. Field and column nodes also recolour their parent class node, so they must have
		/// a tree parent, and fields must have a class. Column nodes never set classHasError, so
		/// the column node itself always stays black.
		/// </summary>
		private void SetNodeColorAndToolTip(TreeNode treeNode) {
			bool classHasError = false;
			ModelNode tag = (ModelNode) treeNode.Tag;
			if (tag is TreeLevel2) {
				classHasError = ((TreeLevel2) tag).HasErrors();
			} else if (tag is GenField) {
				GenField field = ((GenField) tag);
				classHasError = field.hasErrors();
				TreeLevel2 classNode = field.getGenClass().getTreeLevel2();
				treeNode.Parent.ForeColor = (classNode != null && classNode.HasErrors()) ? Color.Red : Color.Black;
				treeNode.Parent.ToolTipText = Helper.GetNodeToolTip(classNode);
			} else if (tag is TreeColumn) {
				TreeColumn column = ((TreeColumn) tag);
				TreeLevel2 classNode = column.getParent() as TreeLevel2;
				treeNode.Parent.ForeColor = (classNode != null && classNode.HasErrors()) ? Color.Red : Color.Black;
			}
			treeNode.ForeColor = classHasError ? Color.Red : Color.Black;
			treeNode.ToolTipText = Helper.GetNodeToolTip(tag);
		}
		
		/// <summary>
		/// Expands the parent so the node is visible, then selects and focuses it; setting
		/// SelectedNode raises AfterSelect, which refreshes the editor.
		/// </summary>
		public void Select(ModelNode node) {
			TreeNode treeNode = this.FindNode(node);
			if (treeNode != null) {
				if (treeNode.Parent != null) {
					treeNode.Parent.Expand();
				}
				this.tableTreeView.SelectedNode = treeNode;
				this.tableTreeView.Select();
			}
		}
		
		private void tableTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			ModelNode node = this.tableTreeView.SelectedNode.Tag as ModelNode;
			if (node != null) {
				this.RefreshControlsForNode(node);
			}
		}
		
		/// <summary>
		/// Replaces the editor in the group box with the one matching node, or the selected node's
		/// tag when node is null. Exceptions are passed to ExceptionHelper, so a failing editor
		/// does not escape the UI event that triggered it.
		/// </summary>
		internal void RefreshControlsForNode(ModelNode node) {
			try {
				TreeNode treeNode = this.tableTreeView.SelectedNode;
				if (node == null && treeNode != null) {
					node = treeNode.Tag as ModelNode;
				}
				this.groupBox1.Controls.Clear(); 
				// The lock button is shown only when the selected tree node is a direct child of
				// the Tables or Views root; this follows the tree selection, not the node
				// argument.
				bool isClass = treeNode != null && ((treeNode.Parent == this.tableRoot) || (treeNode.Parent == this.viewRoot));
				ShowControls(isClass);
				
				
				if (node is TreeLevel2) {
					// Locking is offered only for classes whose action is include.
					this.buttonLockUnlock.Enabled = ((TreeLevel2) node).getAction() == ActionInclude;
					
					if (this.tableCtrl == null) this.tableCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableCtrl(this);
					
					this.groupBox1.Controls.Add(this.tableCtrl);
					this.tableCtrl.Location = new System.Drawing.Point(8, 16);
					this.tableCtrl.Name = "TableCtrl";
					// Editors sit at (8,16) and are inset by 16 by 24; with the designer's 476 by
					// 484 group box this gives 460 by 460, and the four-sided anchor keeps that
					// margin on resize.
					this.tableCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
					this.tableCtrl.TabIndex = 0;
					this.tableCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				    			| System.Windows.Forms.AnchorStyles.Left) 
					    		| System.Windows.Forms.AnchorStyles.Right)));
					this.tableCtrl.CreateControls((TreeLevel2) node, this.properties);
					
					// The table editor supplies its own help topic; the field branches below set
					// the same topic on both the editor and the help provider.
					this.helpProvider1.HelpNamespace = this.tableCtrl.HelpNamespace;
				} else if (node is GenField) {
					GenField field = (GenField) node;
					
					if (field.getAction() == ActionInclude) {
						if (this.columnSimpleCtrl == null) this.columnSimpleCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.ColumnSimpleCtrl();
						
						this.groupBox1.Controls.Add(this.columnSimpleCtrl);
						this.columnSimpleCtrl.HelpNamespace = this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-field-simple.html"; 
						this.columnSimpleCtrl.Location = new System.Drawing.Point(8, 16);
						this.columnSimpleCtrl.Name = "ColumnSimpleCtrl";
						this.columnSimpleCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
						this.columnSimpleCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					    			| System.Windows.Forms.AnchorStyles.Left) 
						    		| System.Windows.Forms.AnchorStyles.Right)));
						this.columnSimpleCtrl.TabIndex = 0;
						this.columnSimpleCtrl.CreateControls(field);
					} else if (field.getAction() == ActionReference || field.getAction() == ActionReverseReference) {
						if (this.columnRefCtrl == null) this.columnRefCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.ColumnRefCtrl();
						
						this.groupBox1.Controls.Add(this.columnRefCtrl);
						this.columnRefCtrl.HelpNamespace = this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-field-reference.html";
						
						this.columnRefCtrl.Location = new System.Drawing.Point(8, 16);
						this.columnRefCtrl.Name = "ColumnRefCtrl";
						this.columnRefCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
						this.columnRefCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					    			| System.Windows.Forms.AnchorStyles.Left) 
						    		| System.Windows.Forms.AnchorStyles.Right)));
						this.columnRefCtrl.TabIndex = 0;
						this.columnRefCtrl.CreateControls(field);
					} else if (field.getAction() == ActionCollection) {
						if (this.columnCollectionCtrl == null) this.columnCollectionCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableCollectionCtrl();
						
						this.groupBox1.Controls.Add(this.columnCollectionCtrl);
						this.columnCollectionCtrl.HelpNamespace = this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-field-many-to-many.html";
						
						this.columnCollectionCtrl.Location = new System.Drawing.Point(8, 16);
						this.columnCollectionCtrl.Name = "ColumnCollectionCtrl";
						this.columnCollectionCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
						this.columnCollectionCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					    			| System.Windows.Forms.AnchorStyles.Left) 
						    		| System.Windows.Forms.AnchorStyles.Right)));
						this.columnCollectionCtrl.TabIndex = 0;
						this.columnCollectionCtrl.CreateControls(field);
					} else if (field.getAction() == ActionMap) {
						if (this.columnMapCtrl == null) this.columnMapCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.TableMapCtrl();
						
						this.groupBox1.Controls.Add(this.columnMapCtrl);
						this.columnMapCtrl.HelpNamespace = this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-field-map.html";
						
						this.columnMapCtrl.Location = new System.Drawing.Point(8, 16);
						this.columnMapCtrl.Name = "ColumnCollectionCtrl";
						this.columnMapCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
						this.columnMapCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					    			| System.Windows.Forms.AnchorStyles.Left) 
						    		| System.Windows.Forms.AnchorStyles.Right)));
						this.columnMapCtrl.TabIndex = 0;
						this.columnMapCtrl.CreateControls(field);
					}
			
				} else if (node is TreeColumn) {
					// A column is edited in the context of the class taken from the selected tree
					// node's parent, and only an included class gets the simple editor, which
					// receives no field.
					if (this.tableTreeView.SelectedNode.Parent != null) {
						TreeLevel2 tableNode = (TreeLevel2) this.tableTreeView.SelectedNode.Parent.Tag;
						
						if(tableNode.getAction() == ActionInclude) {
							if (this.columnSimpleCtrl == null) this.columnSimpleCtrl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Table.ColumnSimpleCtrl();
							
							this.groupBox1.Controls.Add(this.columnSimpleCtrl);
							this.columnSimpleCtrl.HelpNamespace = this.helpProvider1.HelpNamespace = "http://docs.example/help/orm/reverse-engineering-field-simple.html";  
							this.columnSimpleCtrl.Location = new System.Drawing.Point(8, 16);
							this.columnSimpleCtrl.Name = "ColumnSimpleCtrl";
							this.columnSimpleCtrl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
							this.columnSimpleCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						    	| System.Windows.Forms.AnchorStyles.Left) 
							    | System.Windows.Forms.AnchorStyles.Right)));
							this.columnSimpleCtrl.TabIndex = 0;
							this.columnSimpleCtrl.CreateControls(null);
						}
					}
				} else if (node is ProcedureNode) {
					ProcedureNode procedureNode = node as ProcedureNode;
					if (this.procedureUserControl == null) this.procedureUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure.ProcedureUserControl();
					
					this.groupBox1.Controls.Add(this.procedureUserControl);
					this.procedureUserControl.Location = new System.Drawing.Point(8, 16);
					this.procedureUserControl.Name = "procedureUserControl";
					this.procedureUserControl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
					this.procedureUserControl.TabIndex = 0;
					this.procedureUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				    							| System.Windows.Forms.AnchorStyles.Left) 
					    							| System.Windows.Forms.AnchorStyles.Right)));
					this.procedureUserControl.CreateControls(procedureNode);
					
				} else if (node is ProcedureRootNode) {
					ProcedureRootNode procedureRootNode = node as ProcedureRootNode;
					
					if (this.procedureRootUserControl == null) this.procedureRootUserControl = new Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Procedure.ProcedureRootUserControl();
					
					this.groupBox1.Controls.Add(this.procedureRootUserControl);
					this.procedureRootUserControl.Location = new System.Drawing.Point(8, 16);
					this.procedureRootUserControl.Name = "procedureRootUserControl";
					this.procedureRootUserControl.Size = new System.Drawing.Size(groupBox1.Size.Width - 16,groupBox1.Size.Height - 24);
					this.procedureRootUserControl.TabIndex = 0;
					this.procedureRootUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				    							| System.Windows.Forms.AnchorStyles.Left) 
					    							| System.Windows.Forms.AnchorStyles.Right)));
					
					this.procedureRootUserControl.CreateControls(procedureRootNode);
				} else if (treeNode != null) {
					// grid control for all entities in selected level1 node
					if (treeNode == this.tableRoot) {
						if (this.gridControlTables == null ) {
							this.gridControlTables = new ClassViewMainCtrl(this.mainForm, false, this.properties, ClassViewMainCtrl.DisplayTypes.cvTables);
						}
						if (gridControlTables.Model != this.model)
							this.gridControlTables.Model = this.model;
						this.groupBox1.Controls.Add(this.gridControlTables);
						this.gridControlTables.Location = new System.Drawing.Point(8, 16);
						this.gridControlTables.Name = "gridControlTables";
						this.gridControlTables.Dock = System.Windows.Forms.DockStyle.Fill;
						this.gridControlTables.TabIndex = 0;
					} else if (treeNode == this.viewRoot) {
						if (this.gridControlViews == null ) {
							this.gridControlViews = new ClassViewMainCtrl(this.mainForm, false, this.properties, ClassViewMainCtrl.DisplayTypes.cvViews);
						}
						if (gridControlViews.Model != this.model)
							this.gridControlViews.Model = this.model;
						this.groupBox1.Controls.Add(this.gridControlViews);
						this.gridControlViews.Location = new System.Drawing.Point(8, 16);
						this.gridControlViews.Name = "gridControlViews";
						this.gridControlViews.Dock = System.Windows.Forms.DockStyle.Fill;
						this.gridControlViews.TabIndex = 0;
					}
			
				}
			} catch (System.Exception ex) {
				ExceptionHelper.HandleException(ex);
			}
		}
		
		
		/// <summary>
		/// Shows the lock button only for class-level selections.
		/// </summary>
		private void ShowControls(bool visible) {
			buttonLockUnlock.Visible = visible;
		}
		
		/// <summary>
		/// Toggles the lock on the selected class, or on the class that owns the selected field or
		/// column node. The editor is rebuilt before the model is told of the change, so the editor
		/// matches the new lock state.
		/// </summary>
		private void buttonLockUnlock_Click(object sender, System.EventArgs e) {
			
			object tag = tableTreeView.SelectedNode == null ? null : tableTreeView.SelectedNode.Tag ;
			if (tag != null) {
				TreeLevel2 treeLevel2 = null;
				if (tag is TreeLevel2)
					treeLevel2 = (TreeLevel2) tag;
				else 
					treeLevel2 = (TreeLevel2) tableTreeView.SelectedNode.Parent.Tag;
				
				treeLevel2.setLocked(!treeLevel2.isLocked());
				RefreshControlsForNode(null);
				model.nodeChanged(treeLevel2);
			}
			
		}
		
		/// <summary>
		/// A content change affects only one node, so its text, icon and colours are updated
		/// without touching the structure.
		/// </summary>
		public void treeNodesChanged(TreeModelEvent e) {
			ModelNode node = e.getChild();
			UpdateTreeView(node);
		}
		
		/// <summary>
		/// Removals are reconciled the same way as any structure change of a class.
		/// </summary>
		public void treeNodesRemoved(TreeModelEvent e) {
			treeStructureChanged(e);
		}
		
		/// <summary>
		/// Insertions are reconciled the same way as any structure change of a class.
		/// </summary>
		public void treeNodesInserted(TreeModelEvent e) {
			treeStructureChanged(e);
		}
		
		/// <summary>
		/// Reconciles a class node's children with the model by position. An existing tree node at
		/// the same index is reused, and a new one is appended when the model has more children.
		/// Leftover trailing nodes are then removed. Only class-level events are handled; other
		/// nodes, or classes not in the tree, are ignored.
		/// </summary>
		public void treeStructureChanged(TreeModelEvent e) {
			if(RefillTree) return;
			
			ModelNode node = e.getChild();
			if (!(node is TreeLevel2)) return;
			TreeNode parentNode = this.FindNode(node);
			if (parentNode == null) return;
			TreeNode selectedNode = this.tableTreeView.SelectedNode ;
			object selectedTag = null ;
			if (selectedNode != null) {
				// Selections in the procedures branch are not tracked, so they are never moved to
				// a reconciled child.
				if (selectedNode != this.procedureRoot && selectedNode.Parent != this.procedureRoot) 
					selectedTag = selectedNode.Tag;
			}
			TreeNode newSeletedNode = null ;
			// Check if all tables/views are still valid 
			this.model.validate(false);
			int index = 0;
			ICollection children = node.children();
			if (children != null) {
				tableTreeView.BeginUpdate();
				foreach (ModelNode childTag in children) {
					TreeNode childNode = null;
					if (index < parentNode.Nodes.Count) {
						childNode = parentNode.Nodes[index];
					}
					else {
						childNode = new TreeNode();
						parentNode.Nodes.Add(childNode);
					}
					String newText = Helper.GetNodeName(childTag);
					// A changed tag at a position means a different model node now sits there; if
					// it stands for the same thing as the old selection, that node is selected
					// again at the end.
					if (childNode.Tag != childTag) {
						childNode.Tag = childTag;
						if (AreTagsEqual(selectedTag, childTag)) {
							newSeletedNode = childNode;
						}
						childNode.Text = newText;
					} else if (!childNode.Text.Equals(newText)) {
						childNode.Text = newText;
					}
					childNode.ImageIndex = Icons.GetImage(childNode.Tag);
					childNode.SelectedImageIndex = childNode.ImageIndex;
					SetNodeColorAndToolTip(childNode);
					index++;
				}
				tableTreeView.EndUpdate();
			}
			
			// Remove all nodes to much
			int lastIndex = parentNode.Nodes.Count - 1;
			// Removal runs from the end so the remaining indexes stay valid: with five tree nodes
			// and three children, index is 3 and nodes 4 then 3 are removed. If the selected node
			// is removed, selection moves to the class node.
			for (int i = lastIndex; i >= index; i--) {
				if (parentNode.Nodes[i] == selectedNode) {
					tableTreeView.SelectedNode = null;
					newSeletedNode = parentNode;
				}
				parentNode.Nodes.RemoveAt(i);
			}
			parentNode.ImageIndex = Icons.GetImage(node);
			parentNode.SelectedImageIndex = parentNode.ImageIndex;
			if (newSeletedNode != null) {
				tableTreeView.SelectedNode = newSeletedNode;
			}	
		}
		
		/// <summary>
		/// Decides whether a new child tag stands for the previously selected tag. Null,
		/// class-level tags and tags of the same runtime type compare by reference. Otherwise one
		/// tag is taken to be a GenField and the other a TreeColumn, and they match when both use
		/// the same RelationalColumn, so a column node turned into a field for that column keeps
		/// the selection. newTag must be non-null whenever tag is.
		/// </summary>
		private bool AreTagsEqual(object tag, object newTag) {
			if (tag == null || tag is TreeLevel2 || tag is TreeLevel1 || tag.GetType().Equals(newTag.GetType())) return tag == newTag;
			RelationalColumn tagColumn = null;
			RelationalColumn newTagColumn = null;
			if (tag is GenField) {
				tagColumn = ((GenField) tag).Column;
			} else {
				tagColumn = ((TreeColumn) tag).getJdbcColumn();
			}
			if (newTag is GenField) {
				newTagColumn = ((GenField) newTag).Column;
			} else {
				newTagColumn = ((TreeColumn) newTag).getJdbcColumn();
			}
			return tagColumn == newTagColumn;
		}
		
		
		/// <summary>
		/// Returns the last constructed instance, or null if none has been created.
		/// </summary>
		internal static ReverseMainCtrl Get() {
			return ReverseMainCtrl.instance;
		}
		
		/// <summary>
		/// Rebuilds the model after options change, then reloads the editor for the current tree
		/// selection.
		/// </summary>
		internal void OptionsChangedHandler(object sender, System.EventArgs e) {
			this.model.UpdateModel();
			RefreshControlsForNode(null);
		}
	}
}
