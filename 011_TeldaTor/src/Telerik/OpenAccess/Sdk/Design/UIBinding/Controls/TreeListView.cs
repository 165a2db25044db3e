using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls
{
	public enum ColumnScaleStyle
	{
		Static,
		Spring
	}

	/// <summary>
	/// A column of a TreeListView: its caption, width and alignment.
	/// </summary>
	public class ToggleColumnHeader
	{
		public bool Hovered;
		public Image Image;
		public int Index;
		public bool Pressed;
		public ColumnScaleStyle ScaleStyle;
		public bool Selected;
		public string Text = "";
		public HorizontalAlignment TextAlign;
		public bool Visible = true;
		public int Width = 90;
	}

	/// <summary>
	/// A row of a TreeListView: Text fills the first column, SubItems the next ones.
	/// </summary>
	public class TreeListNode : TreeNode
	{
		private readonly StringCollection subItems = new StringCollection();

		public StringCollection SubItems
		{
			get { return subItems; }
		}
	}

	/// <summary>
	/// A tree whose rows show further columns beside the node text, each at its header's width.
	/// </summary>
	public class TreeListView : TreeView
	{
		private readonly ArrayList columns = new ArrayList();
		private readonly List<TreeNode> selectedNodes = new List<TreeNode>();

		public Color ColumnSortColor;
		public Color ColumnTrackColor;
		public Color GridLineColor;
		public bool GridLines;
		public ContextMenu HeaderMenu;
		public ContextMenu ItemMenu;
		public Color RowSelectColor;
		public Color RowTrackColor;

		public event EventHandler SelectedItemChanged;

		public TreeListView()
		{
			this.DrawMode = TreeViewDrawMode.OwnerDrawText;
			this.FullRowSelect = true;
		}

		public ColumnCollection Columns
		{
			get { return new ColumnCollection(this.columns); }
		}

		public ImageList SmallImageList
		{
			get { return this.ImageList; }
			set { this.ImageList = value; }
		}

		public List<TreeNode> SelectedNodes
		{
			get { return this.selectedNodes; }
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			this.selectedNodes.Clear();
			if (e.Node != null)
				this.selectedNodes.Add(e.Node);
			if (this.SelectedItemChanged != null)
				this.SelectedItemChanged(this, EventArgs.Empty);
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			e.DrawDefault = true;
			TreeListNode node = e.Node as TreeListNode;
			if (node == null || this.columns.Count == 0)
				return;
			// The node text takes the first column; the sub items follow at the column offsets.
			int x = ((ToggleColumnHeader)this.columns[0]).Width;
			for (int i = 0; i < node.SubItems.Count && i + 1 < this.columns.Count; i++)
			{
				ToggleColumnHeader column = (ToggleColumnHeader)this.columns[i + 1];
				Rectangle r = new Rectangle(x, e.Bounds.Top, column.Width, e.Bounds.Height);
				TextRenderer.DrawText(e.Graphics, node.SubItems[i], this.Font, r, this.ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				x += column.Width;
			}
		}

		public class ColumnCollection
		{
			private readonly ArrayList list;

			internal ColumnCollection(ArrayList list)
			{
				this.list = list;
			}

			public void AddRange(ToggleColumnHeader[] headers)
			{
				this.list.AddRange(headers);
			}
		}
	}
}
