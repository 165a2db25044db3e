/*
 * Shows a dialog that summarises a schema merge as a tree of merge items, and shows the source
 * code before and after the merge for the selected item. The constructor stores the
 * reverse-engineering properties and the item list. WriteMergeItems then rebuilds the whole tree
 * by recursing through WriteMergeItem. The "Display unchanged items" box triggers a full rebuild,
 * while "Expand all" only expands or collapses the existing nodes. Selecting a node fills the two
 * read-only text boxes. The Merge and Cancel buttons close the form with DialogResult Yes or
 * Cancel, and the caller acts on that result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility;
using Telerik.OpenAccess.Sdk.Addin.Options;
using Telerik.OpenAccess.Sdk.Design.Images;
using Telerik.OpenAccess.Sdk.Design.UIBinding.Controls;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree.merge;
using TeldaTor.DataObjects.tools.workbench.classgeneration.tree;
using TeldaTor.DataObjects.tools.workbench.classgeneration.codegen;
using Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse;

namespace Telerik.OpenAccess.Sdk.Addin.UserControls.Voa.Reverse
{
	internal class MergeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonMerge;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Splitter splitter1;
		private Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.TreeListView treeListViewSummary;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Height of panel1 at the last resize, used by panel1_Resize to work out how much the
		/// panel grew or shrank.
		/// </summary>
		private int prevHeight;
		private static IDictionary colorMap;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.GroupBox groupBoxSourceAfter;
		private System.Windows.Forms.RichTextBox richTextBoxAfter;
		private System.Windows.Forms.GroupBox groupBoxSourceBefore;
		private System.Windows.Forms.RichTextBox richTextBoxBefore;
		private System.Windows.Forms.CheckBox checkBoxShowIdentical;
		private System.Windows.Forms.CheckBox checkBoxExpandAll;
		/// <summary>
		/// Passed to Helper.GetClassCode when the class source is rendered for a selected table.
		/// </summary>
		private ReverseProperties properties;
		/// <summary>
		/// Top-level MergeItem objects; each may hold child items that are walked recursively.
		/// </summary>
		private IList mergeItems;

		static MergeForm()
		{
			colorMap = new Hashtable();
			colorMap[-1] = Color.Red;
			colorMap[0] = Color.Navy;
			colorMap[1] = Color.Green;
			colorMap[2] = Color.DarkMagenta;
			colorMap[3] = Color.Brown;
		}

		private string CRLF = Environment.NewLine;

		public MergeForm(ReverseProperties props, IList mergeItems)
		{
			InitializeComponent();
			this.Icon = ProductImages.Icon;
			// The image list must be set before the tree is filled, because each node gets an
			// ImageIndex from getImageIndex.
			treeListViewSummary.SmallImageList = OpenAccess.Sdk.Addin.UserControls.Voa.Reverse.Utility.Icons.ImageList;

			this.properties = props;
			this.mergeItems = mergeItems;
			WriteMergeItems();

			this.helpProvider1.HelpNamespace = "https://help.example/orm/reverse-engineering-merge.html";

			
			// Taken after InitializeComponent so that the first resize measures its change from
			// the designed height.
			prevHeight = panel1.Height;
		}

		private void WriteMergeItems()
		{
			try
			{
				// Rebuilds the tree from scratch inside BeginUpdate/EndUpdate; the finally block
				// ends the update even if a cast or a merge item call throws.
				treeListViewSummary.BeginUpdate();
				
				treeListViewSummary.Nodes.Clear();
				IEnumerator it = this.mergeItems.GetEnumerator();
				while (it.MoveNext())
				{
					MergeItem item = (MergeItem)it.Current;
					WriteMergeItem(item, null);
				}

				// Expansion is applied after all nodes exist, because a rebuild creates new,
				// collapsed nodes.
				if (checkBoxExpandAll.Checked)
				{
					treeListViewSummary.ExpandAll();
				}
			}
			finally
			{
				treeListViewSummary.EndUpdate();
			}
		}

		/// <summary>
		/// Builds one node with the columns Status, previous, action, now and reverse-engineered,
		/// then attaches it to parentNode, or to the tree root when parentNode is null. Children
		/// are built into the node before it is attached.
		/// </summary>
		private void WriteMergeItem(MergeItem mergeItem, TreeListNode parentNode)
		{
			// When unchanged items are hidden, an item with action 0 is dropped together with its
			// whole subtree, including any children that did change.
			if (!checkBoxShowIdentical.Checked && mergeItem.getAction() == 0)
			{
				return;
			}

			TreeListNode node = new TreeListNode();
			node.Tag = mergeItem;
			node.Text = getStatusString(mergeItem.getAction());
			node.ImageIndex = getImageIndex(mergeItem);
			node.SubItems.Add(mergeItem.getOriginalToString());
			node.SubItems.Add(mergeItem.getActionString());
			node.SubItems.Add(mergeItem.getMergedToString());
			node.SubItems.Add(mergeItem.getReverseEngineeredElement());

			IEnumerator it = mergeItem.getChildItems();
			while (it.MoveNext())
			{
				MergeItem childItem = (MergeItem)it.Current;
				// Index items are skipped only when they appear as children; a top-level
				// MergeIndex is still shown.
				if (!(childItem is MergeIndex))
				{
					WriteMergeItem(childItem, node);
				}
			}

			if (parentNode != null)
			{
				parentNode.Nodes.Add(node);
			}
			else
			{
				treeListViewSummary.Nodes.Add(node);
			}
		}

		/// <summary>
		/// Maps the action codes from -1 to 3 onto the Status column text; any other code gives an
		/// empty status.
		/// </summary>
		private string getStatusString(int action)
		{
			switch (action)
			{
				case -1:
					return "Error";
				case 0:
					return "Unchanged";
				case 1:
					return "Added";
				case 2:
					return "Missing";
				case 3:
					return "Different";
				default:
					return "";
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		public string HelpNamespace
		{
			get
			{
				return this.helpProvider1.HelpNamespace;
			}
			set
			{
				this.helpProvider1.HelpNamespace = value;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader toggleColumnHeader1 = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader();
            Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader toggleColumnHeader2 = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader();
            Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader toggleColumnHeader3 = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader();
            Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader toggleColumnHeader4 = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader();
            Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader toggleColumnHeader5 = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxShowIdentical = new System.Windows.Forms.CheckBox();
            this.checkBoxExpandAll = new System.Windows.Forms.CheckBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.treeListViewSummary = new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.TreeListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxSourceAfter = new System.Windows.Forms.GroupBox();
            this.richTextBoxAfter = new System.Windows.Forms.RichTextBox();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.groupBoxSourceBefore = new System.Windows.Forms.GroupBox();
            this.richTextBoxBefore = new System.Windows.Forms.RichTextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxSourceAfter.SuspendLayout();
            this.groupBoxSourceBefore.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonMerge
            // 
            this.buttonMerge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMerge.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.helpProvider1.SetHelpNavigator(this.buttonMerge, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonMerge.Location = new System.Drawing.Point(588, 467);
            this.buttonMerge.Name = "buttonMerge";
            this.helpProvider1.SetShowHelp(this.buttonMerge, true);
            this.buttonMerge.Size = new System.Drawing.Size(97, 23);
            this.buttonMerge.TabIndex = 3;
            this.buttonMerge.Text = "&Merge";
            this.toolTip1.SetToolTip(this.buttonMerge, "Merge changes in schema with existing mappings");
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider1.SetHelpNavigator(this.buttonCancel, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonCancel.Location = new System.Drawing.Point(695, 467);
            this.buttonCancel.Name = "buttonCancel";
            this.helpProvider1.SetShowHelp(this.buttonCancel, true);
            this.buttonCancel.Size = new System.Drawing.Size(89, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "&Cancel";
            this.toolTip1.SetToolTip(this.buttonCancel, "Return without applying changes");
            // 
            // checkBoxShowIdentical
            // 
            this.checkBoxShowIdentical.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowIdentical.Location = new System.Drawing.Point(18, 437);
            this.checkBoxShowIdentical.Name = "checkBoxShowIdentical";
            this.checkBoxShowIdentical.Size = new System.Drawing.Size(150, 24);
            this.checkBoxShowIdentical.TabIndex = 0;
            this.checkBoxShowIdentical.Text = "Display unchanged items";
            this.toolTip1.SetToolTip(this.checkBoxShowIdentical, "Show unchanged schema items in the merge summmary tree");
            this.checkBoxShowIdentical.CheckedChanged += new System.EventHandler(this.checkBoxShowIdentical_CheckedChanged);
            // 
            // checkBoxExpandAll
            // 
            this.checkBoxExpandAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxExpandAll.Location = new System.Drawing.Point(196, 437);
            this.checkBoxExpandAll.Name = "checkBoxExpandAll";
            this.checkBoxExpandAll.Size = new System.Drawing.Size(136, 24);
            this.checkBoxExpandAll.TabIndex = 1;
            this.checkBoxExpandAll.Text = "Expand all";
            this.toolTip1.SetToolTip(this.checkBoxExpandAll, "Expand all nodes in the merge summary tree");
            this.checkBoxExpandAll.CheckedChanged += new System.EventHandler(this.checkBoxExpandAll_CheckedChanged);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpProvider1.SetHelpNavigator(this.buttonHelp, System.Windows.Forms.HelpNavigator.Topic);
            this.buttonHelp.Location = new System.Drawing.Point(16, 467);
            this.buttonHelp.Name = "buttonHelp";
            this.helpProvider1.SetShowHelp(this.buttonHelp, true);
            this.buttonHelp.Size = new System.Drawing.Size(88, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 280);
            this.splitter1.MinExtra = 100;
            this.splitter1.MinSize = 130;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(785, 8);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // treeListViewSummary
            // 
            this.treeListViewSummary.BackColor = System.Drawing.SystemColors.Window;
            toggleColumnHeader1.Hovered = false;
            toggleColumnHeader1.Image = null;
            toggleColumnHeader1.Index = 0;
            toggleColumnHeader1.Pressed = false;
            toggleColumnHeader1.ScaleStyle = Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ColumnScaleStyle.Static;
            toggleColumnHeader1.Selected = false;
            toggleColumnHeader1.Text = "Status";
            toggleColumnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader1.Visible = true;
            toggleColumnHeader1.Width = 120;
            toggleColumnHeader2.Hovered = false;
            toggleColumnHeader2.Image = null;
            toggleColumnHeader2.Index = 0;
            toggleColumnHeader2.Pressed = false;
            toggleColumnHeader2.ScaleStyle = Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ColumnScaleStyle.Static;
            toggleColumnHeader2.Selected = false;
            toggleColumnHeader2.Text = "Database - Previous";
            toggleColumnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader2.Visible = true;
            toggleColumnHeader2.Width = 200;
            toggleColumnHeader3.Hovered = false;
            toggleColumnHeader3.Image = null;
            toggleColumnHeader3.Index = 0;
            toggleColumnHeader3.Pressed = false;
            toggleColumnHeader3.ScaleStyle = Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ColumnScaleStyle.Static;
            toggleColumnHeader3.Selected = false;
            toggleColumnHeader3.Text = "Update action";
            toggleColumnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader3.Visible = true;
            toggleColumnHeader4.Hovered = false;
            toggleColumnHeader4.Image = null;
            toggleColumnHeader4.Index = 0;
            toggleColumnHeader4.Pressed = false;
            toggleColumnHeader4.ScaleStyle = Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ColumnScaleStyle.Static;
            toggleColumnHeader4.Selected = false;
            toggleColumnHeader4.Text = "Database - Now";
            toggleColumnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader4.Visible = true;
            toggleColumnHeader4.Width = 200;
            toggleColumnHeader5.Hovered = false;
            toggleColumnHeader5.Image = null;
            toggleColumnHeader5.Index = 0;
            toggleColumnHeader5.Pressed = false;
            toggleColumnHeader5.ScaleStyle = Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ColumnScaleStyle.Static;
            toggleColumnHeader5.Selected = false;
            toggleColumnHeader5.Text = "Reverse Engineered data";
            toggleColumnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader5.Visible = true;
            toggleColumnHeader5.Width = 200;
            this.treeListViewSummary.Columns.AddRange(new Telerik.OpenAccess.Sdk.Design.UIBinding.Controls.ToggleColumnHeader[] {
            toggleColumnHeader1,
            toggleColumnHeader2,
            toggleColumnHeader3,
            toggleColumnHeader4,
            toggleColumnHeader5});
            this.treeListViewSummary.ColumnSortColor = System.Drawing.Color.Gainsboro;
            this.treeListViewSummary.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
            this.treeListViewSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeListViewSummary.GridLineColor = System.Drawing.Color.DarkGray;
            this.treeListViewSummary.GridLines = true;
            this.treeListViewSummary.HeaderMenu = null;
            this.treeListViewSummary.ItemHeight = 20;
            this.treeListViewSummary.ItemMenu = null;
            this.treeListViewSummary.LabelEdit = false;
            this.treeListViewSummary.Location = new System.Drawing.Point(0, 0);
            this.treeListViewSummary.Name = "treeListViewSummary";
            this.treeListViewSummary.RowSelectColor = System.Drawing.SystemColors.Highlight;
            this.treeListViewSummary.RowTrackColor = System.Drawing.Color.WhiteSmoke;
            this.treeListViewSummary.ShowLines = true;
            this.treeListViewSummary.ShowRootLines = true;
            this.treeListViewSummary.Size = new System.Drawing.Size(785, 280);
            this.treeListViewSummary.StateImageList = null;
            this.treeListViewSummary.TabIndex = 0;
            this.treeListViewSummary.Text = "treeListView1";
            this.treeListViewSummary.SelectedItemChanged += new System.EventHandler(this.treeListViewSummary_SelectedItemChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.treeListViewSummary);
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(785, 424);
            this.panel1.TabIndex = 5;
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.groupBoxSourceAfter);
            this.panel2.Controls.Add(this.splitter2);
            this.panel2.Controls.Add(this.groupBoxSourceBefore);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 288);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(785, 136);
            this.panel2.TabIndex = 6;
            // 
            // groupBoxSourceAfter
            // 
            this.groupBoxSourceAfter.Controls.Add(this.richTextBoxAfter);
            this.groupBoxSourceAfter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSourceAfter.Location = new System.Drawing.Point(400, 0);
            this.groupBoxSourceAfter.Name = "groupBoxSourceAfter";
            this.groupBoxSourceAfter.Size = new System.Drawing.Size(385, 136);
            this.groupBoxSourceAfter.TabIndex = 2;
            this.groupBoxSourceAfter.TabStop = false;
            this.groupBoxSourceAfter.Text = "Source code - After merge";
            // 
            // richTextBoxAfter
            // 
            this.richTextBoxAfter.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.richTextBoxAfter.Location = new System.Drawing.Point(8, 16);
            this.richTextBoxAfter.Name = "richTextBoxAfter";
            this.richTextBoxAfter.ReadOnly = true;
            this.richTextBoxAfter.Size = new System.Drawing.Size(367, 113);
            this.richTextBoxAfter.TabIndex = 0;
            this.richTextBoxAfter.Text = "";
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(392, 0);
            this.splitter2.MinExtra = 150;
            this.splitter2.MinSize = 150;
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(8, 136);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // groupBoxSourceBefore
            // 
            this.groupBoxSourceBefore.Controls.Add(this.richTextBoxBefore);
            this.groupBoxSourceBefore.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxSourceBefore.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSourceBefore.Name = "groupBoxSourceBefore";
            this.groupBoxSourceBefore.Size = new System.Drawing.Size(392, 136);
            this.groupBoxSourceBefore.TabIndex = 0;
            this.groupBoxSourceBefore.TabStop = false;
            this.groupBoxSourceBefore.Text = "Source code - Before merge";
            // 
            // richTextBoxBefore
            // 
            this.richTextBoxBefore.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.richTextBoxBefore.Location = new System.Drawing.Point(8, 16);
            this.richTextBoxBefore.Name = "richTextBoxBefore";
            this.richTextBoxBefore.ReadOnly = true;
            this.richTextBoxBefore.Size = new System.Drawing.Size(376, 113);
            this.richTextBoxBefore.TabIndex = 0;
            this.richTextBoxBefore.Text = "";
            // 
            // MergeForm
            // 
            this.AcceptButton = this.buttonMerge;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(800, 502);
            this.Controls.Add(this.checkBoxExpandAll);
            this.Controls.Add(this.checkBoxShowIdentical);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonMerge);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MergeForm";
            this.helpProvider1.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schema Merge summary";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxSourceAfter.ResumeLayout(false);
            this.groupBoxSourceBefore.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, this.HelpNamespace);
		}

		private void treeListViewSummary_SelectedItemChanged(object sender, System.EventArgs e)
		{
			// Only the first selected node is read. If nothing is selected, both text boxes keep
			// their previous content.
			if (treeListViewSummary.SelectedNodes.Count > 0)
			{
				MergeItem item = (MergeItem)treeListViewSummary.SelectedNodes[0].Tag;
				if (item is MergeTable)
				{
					SetClassCode(richTextBoxBefore, (TreeLevel2)item.getOriginalObject());
					SetClassCode(richTextBoxAfter, (TreeLevel2)item.getMergedObject());
				}
				else if (item is MergeColumn)
				{
					SetFieldCode(richTextBoxBefore, (GenField)item.getOriginalObject());
					SetFieldCode(richTextBoxAfter, (GenField)item.getMergedObject());
				}
				else if (item is MergeConstraint && item.getAction() == 1)
				{
					richTextBoxBefore.Clear();
					SetFieldCode(richTextBoxAfter, (GenField)item.getMergedObject());
				}
				else
				{
					richTextBoxAfter.Clear();
					richTextBoxBefore.Clear();
				}
			}
		}

		/// <summary>
		/// Shows generated class code only for a class whose action is 0 or 1; for a null class or
		/// any other action the box is left empty.
		/// </summary>
		private void SetClassCode(RichTextBox richTextBox, TreeLevel2 treeLevel2)
		{
			richTextBox.Clear();

			if (treeLevel2 != null)
			{
				if (treeLevel2.getAction() == 0 || treeLevel2.getAction() == 1)
				{
					richTextBox.Text = Helper.GetClassCode(treeLevel2.getGenClass(), false, properties);
				}
			}
		}

		private void SetFieldCode(RichTextBox richTextBox, GenField genField)
		{
			richTextBox.Clear();

			if (genField != null)
			{
				richTextBox.Text = Helper.GetFieldCode(genField, false);
			}
		}

		/// <summary>
		/// Returns an index into Icons.ImageList chosen by the merge item's runtime type; types not
		/// listed get -1.
		/// </summary>
		private int getImageIndex(MergeItem mergeItem)
		{
			if (mergeItem is MergeTable)
			{
				return 10;
			}
			else if (mergeItem is MergeColumn)
			{
				return 9;
			}
			else if (mergeItem is MergeConstraint)
			{
				return 7;
			}
			else if (mergeItem is MergeProcedure)
			{
				return 13;
			}
			else if (mergeItem is MergeIndex)
			{
				return 33;
			}
			return -1;
		}

		private void checkBoxShowIdentical_CheckedChanged(object sender, System.EventArgs e)
		{
			WriteMergeItems();
		}

		private void checkBoxExpandAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxExpandAll.Checked)
			{
				treeListViewSummary.ExpandAll();
			}
			else
			{
				treeListViewSummary.CollapseAll();
			}
		}

		/// <summary>
		/// Applies the panel's height change to the tree only, so the docked-fill source panel
		/// below keeps its size. Example: if the panel grows from 424 to 500, height is -76 and the
		/// tree grows by 76.
		/// </summary>
		private void panel1_Resize(object sender, System.EventArgs e)
		{
			int height = prevHeight - panel1.Height;
			treeListViewSummary.Height -= height;
			prevHeight = panel1.Height;
		}
	}
}
