/*
 * Provides an owner-drawn list in details view where clicking a cell that holds a
 * ListViewComboBoxSubItem lays one shared ComboBox over that cell, and the combo's selection or
 * text is written back into the sub item. MouseDown records the click point and the target row.
 * Click then maps the X coordinate to a column, sizes and places the combo from the column widths
 * and row bounds, and shows it; losing focus commits the text and hides the combo. The clicked
 * flag links these handlers. Rows are painted in alternating colours from cached brushes, with an
 * icon layout chosen per item type, and scrolling, the mouse wheel or column resizing hide the
 * combo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Telerik.Data.Dsl.DslPackage
{
	/// <summary>
	/// The EditableView uses a new System.Windows.Forms.ComboBox to store inline editable
	/// sub item values. The ComboBox gets newly drawn with each selection of the corresponding
	/// ListViewItem.SubItem.
	/// </summary>
    public class EditableListView : ListView
	{
		#region Constructors

		/// <summary>
		/// The parameterless form leaves column-click sorting off.
		/// </summary>
		public EditableListView() : this(false)
		{
		}

        public EditableListView(bool enableSorting)
		{
            this.ColumnClick += new ColumnClickEventHandler(EditableListView_ColumnClick);
            this.ColumnWidthChanging += new ColumnWidthChangingEventHandler(EditableListView_ColumnWidthChanging);
            this.MouseWheel += new MouseEventHandler(EditableListView_MouseWheel);
            
            // Holds column header texts; Click compares the clicked column's Text against this
            // list and shows no combo when it matches.
            DisabledColumns = new ArrayList();
            this.enableSorting = enableSorting;

            // OwnerDraw must be on for OnDrawColumnHeader and OnDrawSubItem to be called; the
            // brush cache that drawing uses is created next.
            this.OwnerDraw = true;
            this.solidBrushes = new Dictionary<Color, SolidBrush>(10);

			// initializing the internal combobox
            this.InitStyle();
            // InitStyle subscribes MouseDown and Click, and CreateComboBox adds the combo as a
            // child control, so the list is interactive once construction ends.
            this.CreateComboBox();
		}

		#endregion

        #region Fields

        /// <summary>
        /// Set after a combo selection or after a click that reached the combo logic. Cleared by
        /// any key press in the combo and when the combo loses focus. While it is set, MouseDown
        /// reuses the previous row instead of hit-testing.
        /// </summary>
        private bool clicked;
        private int sortColumn = -1;
        /// <summary>
        /// Position of the last mouse-down in client coordinates, read by the Click handler to find
        /// the column.
        /// </summary>
        private int x;
        private int y;

        /// <summary>
        /// Column index of the last clicked cell; it keeps its old value when a click falls outside
        /// every column.
        /// </summary>
        private int subItemSelectedIndex;
        private bool enableSorting;

        /// <summary>
        /// Brushes for row background colours, created on demand by GetBrush and disposed in
        /// Dispose.
        /// </summary>
        private Dictionary<Color, SolidBrush> solidBrushes;
        private const int xIndent = 2;
        private const int yIndent = 2;
        /// <summary>
        /// Icon width in pixels, used for text offsets and for the combo's left indent.
        /// </summary>
        private int iconWidth = 16;
        /// <summary>
        /// Multiplies the icon-plus-indent offset applied to the combo's left edge.
        /// </summary>
        private int comboIndentFactor = 1;
        private Color oddRowBackgroundColor = System.Drawing.Color.White;
        private Color evenRowBackgroundColor = Color.FromArgb(248, 248, 248);

        #endregion

		#region Properties

        private bool isReadOnly;
        private ComboBox comboBox = new ComboBox();
        private ListViewItem selectedItem;
        private ListViewComboBoxSubItem selectedSubItem;

        /// <summary>
        /// li is the row under the latest mouse-down and liPrevious is the last non-null row seen;
        /// ClickedItem exposes li.
        /// </summary>
        private ListViewItem li;
        private ListViewItem liPrevious;
        private ArrayList disabledColumns;

        #endregion

        #region IView members

        public ArrayList DisabledColumns
        {
            get { return disabledColumns; }
            set { disabledColumns = value; }
        }

        [Browsable(false)]
        public Color EvenRowBackgroundColor
        {
            get { return evenRowBackgroundColor; }
            set { evenRowBackgroundColor = value; }
        }

        [Browsable(false)]
        public Color OddRowBackgroundColor
        {
            get { return oddRowBackgroundColor; }
            set { oddRowBackgroundColor = value; }
        }

        public int ComboIndentFactor
        {
            get { return comboIndentFactor; }
            set
            {
                // Values of zero or less are ignored and the old factor stays.
                if (value > 0)
                {
                    comboIndentFactor = value;
                }
            }
        }

        internal int SubItemSelectedIndex
        {
            get { return this.subItemSelectedIndex; }
            set { this.subItemSelectedIndex = value; }
        }

        internal ListViewItem ClickedItem
        {
            get { return li; }
            set { li = value; }
        }
        #endregion

        #region MethodsHandlers

        /// <summary>
        /// Items are appended without clearing the existing ones, so calling this twice with the
        /// same list adds each option twice.
        /// </summary>
        public void LoadDropDownOptions(List<string> options)
        {
            foreach (string item in options)
            {
                this.comboBox.Items.Add(item);
            }
        }

        private void CmbKeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape (27) or Enter hides the combo.
            if (e.KeyChar == 27 || e.KeyChar == '\r')
            {
                this.comboBox.Hide();
            }

            // Only '&' and '(' are left unhandled. Every other character is marked handled, which
            // keeps it from being typed into the combo, so its text normally changes by selection.
            if (e.KeyChar == '&' || e.KeyChar == '(')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            this.clicked = false;
        }

        /// <summary>
        /// COMBO BOX changed delegated to set value to the proper existing list subitem
        /// </summary>
        private void CmbSelected(object sender, EventArgs e)
        {
            int index = this.comboBox.SelectedIndex;
            // Nothing is written when no entry is selected (index -1) or when no editable sub item
            // has been chosen by a click.
            if (index >= 0 && this.selectedSubItem != null)
            {
                string txt = this.comboBox.Items[index].ToString();
                this.selectedSubItem.Text = txt;
            }
            this.clicked = true;
        }

        /// <summary>
        /// COMBO BOX FocusOver event delegated to set value to the proper existing list subitem.
        /// </summary>
        private void CmbFocusOver(object sender, EventArgs e)
        {
            if (this.selectedSubItem != null)
            {
                // Commits whatever the combo shows, typed or selected, to the current sub item
                // before hiding.
                this.selectedSubItem.Text = this.comboBox.Text;
            }

            this.comboBox.Hide();
            this.clicked = false;
        }

        /// <summary>
        /// Handle this event to check if (i) it was in client and not on an item or column header (ii) the combo is visible and is on
        /// another item or column or not.
        /// </summary>
        private void MouseDownHandler(object sender, MouseEventArgs e)
        {
            // A read-only list records neither the row nor the click point, so a following Click
            // works with the previous position.
            if (this.IsReadOnly)
            {
                return;
            }

            // After a combo interaction the row comes from liPrevious instead of the hit test, so
            // a click made while the combo is up stays bound to the row being edited.
            if (this.clicked)
            {
                this.li = this.liPrevious;
            }
            else
            {
                this.li = this.GetItemAt(e.X, e.Y);
            }

            if (this.li != null && this.li != this.liPrevious)
            {
                this.liPrevious = this.li;
            }
            // MouseDown fires before Click, so these are the coordinates that
            // EditableListView_Click maps to a column.
            this.x = e.X;
            this.y = e.Y;
        }
        #endregion

        #region Events And Event Handlers

        private void EditableListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // The combo's width was computed from the column widths at click time, so it is hidden
            // as soon as a width changes.
            this.comboBox.Hide();
        }

        private void EditableListView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ComboBox.Visible)
            {
                this.ComboBox.Hide();
            }
        }

		/// <summary>
		/// ColumnClick item.
		/// </summary>
        private void EditableListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
            // Clicks do nothing unless sorting was enabled in the constructor. A newly clicked
            // column starts ascending, and a repeat click on the same column flips the order.
            if (!this.enableSorting)
            {
                return;
            }

			if (e.Column != this.sortColumn)
			{
				// Set the sort column to the new column.
                this.sortColumn = e.Column;

				// Set the sort order to ascending by default.
                this.Sorting = SortOrder.Ascending;
			}
			else
			{
				// Determine what the last sort order was and change it.
				if (this.Sorting == SortOrder.Ascending)
				{
					this.Sorting = SortOrder.Descending;
				}
				else
				{
					this.Sorting = SortOrder.Ascending;
				}
			}

			// Call the sort method to manually sort.
			this.Sort();

			// Set the ListViewItemSorter property to a new ListViewItemComparer object.
            this.ListViewItemSorter = new EditableListViewItemComparer(e.Column, 
                this.Sorting); ;
		}

        /// <summary>
        /// Compares two rows by the text of one sub item column using String.Compare, which is
        /// culture-sensitive and case-sensitive. If either object is not a ListViewItem the result
        /// is -1. If either row lacks the column, the result stays -1 before the order is applied,
        /// so it becomes 1 in descending order.
        /// </summary>
        private class EditableListViewItemComparer : IComparer
        {
            private int col;
            private SortOrder order;

            public EditableListViewItemComparer()
            {
                this.col = 0;
                this.order = SortOrder.Ascending;
            }

            public EditableListViewItemComparer(int column, SortOrder order)
            {
                this.col = column;
                this.order = order;
            }

            public int Compare(object x, object y)
            {
                int returnVal = -1;
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;

                if (itemX == null || itemY == null)
                {
                    return returnVal;
                }

                if (itemX.SubItems.Count > col && itemY.SubItems.Count > col)
                {
                    returnVal = String.Compare(itemX.SubItems[col].Text, itemY.SubItems[col].Text);
                }

                if (order == SortOrder.Descending)
                {
                    // Negating reverses the result: "a" against "b" gives -1 ascending and 1
                    // descending.
                    returnVal *= -1;
                }

                return returnVal;
            }
        }

        private void EditableListView_Click(object sender, EventArgs e)
        {
            int selectedXPoint = this.x;
            int selectedYPoint = 0;

            //Calculate subItemSelectedIndex based on selectedXPoint.
            int width2 = 0;

            // Adds up the column widths until the stored X falls inside one. After the loop,
            // selectedYPoint holds that column's left edge and width2 its right edge. For example,
            // widths 100 and 150 with x 120 give index 1, left edge 100 and right edge 250. Both
            // bounds are exclusive, so x exactly 100 matches no column and the old index remains.
            for (int count = 0; count < Columns.Count; ++count)
            {
                selectedYPoint = width2;
                width2 += Columns[count].Width;

                if (selectedXPoint > selectedYPoint && selectedXPoint < width2)
                {
                    this.subItemSelectedIndex = count;
                    break;
                }
            }

            // Only a cell of type ListViewComboBoxSubItem is editable. Any other cell, or a column
            // beyond the row's sub items, ends the handler without setting clicked.
            if (this.SelectedIndices.Count > 0)
            {
                this.selectedItem = this.Items[this.SelectedIndices[0]];
                if (this.subItemSelectedIndex >= this.selectedItem.SubItems.Count)
                {
                    return;
                }

                this.selectedSubItem = this.selectedItem.SubItems[this.subItemSelectedIndex] as ListViewComboBoxSubItem;
                if (this.selectedSubItem == null)
                {
                    return;
                }
            }

            // With no selected row, the sub item and row chosen by an earlier click or assigned
            // through the setters are still used here.
            string columnName = this.Columns[this.subItemSelectedIndex].Text;
            if (this.selectedSubItem != null && !this.disabledColumns.Contains(columnName))
            {
                // Runs the sub item's delegate before the combo appears.
                this.selectedSubItem.UpdateComboBoxItems();

                // With iconWidth 16, xIndent 2 and factor 1 the indent is 18. For the column
                // spanning 100 to 250, the combo is 132 wide, starts at x 120, sits one pixel
                // above the row's top and is as tall as the row.
                int comboBoxIndentation = (this.iconWidth + xIndent) * this.comboIndentFactor;
                this.comboBox.Size = new Size(width2 - selectedYPoint - comboBoxIndentation, selectedItem.Bounds.Bottom - selectedItem.Bounds.Top);
                this.comboBox.Location = new Point(selectedYPoint + 2 + comboBoxIndentation, selectedItem.Bounds.Y - 1);
                this.comboBox.Font = Font;
                this.comboBox.Show();
                this.comboBox.Focus();
                // Puts the caret at the end of the text without selecting any of it.
                this.comboBox.Select(comboBox.Text.Length, 0);
            }
            
            this.clicked = true;
        }

		#endregion

		#region Implementation
        private void InitStyle()
        {
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FullRowSelect = true;
            this.Name = "listView1";
            this.Size = new System.Drawing.Size(0, 0);
            this.TabIndex = 0;
            // Details view is what shows columns and sub items, which the click mapping and the
            // drawing rely on.
            this.View = System.Windows.Forms.View.Details; 
            this.MouseDown += new MouseEventHandler(this.MouseDownHandler);
            this.Click += new EventHandler(EditableListView_Click);
            this.GridLines = true;
        }

        /// <summary>
        /// Private method to initiate the ComboBox.
        /// </summary>
        private void CreateComboBox()
        {
            // combo properties
            this.comboBox.Size = new Size(0, 0);
            this.comboBox.Location = new Point(0, 0);
            // The combo is a child of the list, so its Location uses the list's client
            // coordinates, the same space as the mouse position and the item bounds.
            this.Controls.AddRange(new Control[] { this.comboBox });

            // combo events
            this.comboBox.SelectedIndexChanged += new EventHandler(this.CmbSelected);
            // LostFocus is what commits typed or selected text back into the sub item.
            this.comboBox.LostFocus += new EventHandler(this.CmbFocusOver);
            this.comboBox.KeyPress += new KeyPressEventHandler(this.CmbKeyPress);

            // combo fixed properties
            this.comboBox.Font = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.comboBox.BackColor = System.Drawing.Color.White;
            // DropDown style lets the combo hold free text as well as list entries.
            this.comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBox.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the cached SolidBrushes are disposed; the SystemBrushes used for selection are
            // not owned by this control.
            if (disposing && this.solidBrushes != null && this.solidBrushes.Count > 0)
            {
                foreach (var brush in this.solidBrushes.Values)
                {
                    brush.Dispose();
                }

                this.solidBrushes.Clear();
                this.solidBrushes = null;
            }

            base.Dispose(disposing);
        }
		#endregion

        #region Drawing

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
           // Headers are left to the system renderer, and only cells are custom drawn.
           e.DrawDefault = true;
           base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            Brush brush = null;

            ListViewItem item = this.Items[e.ItemIndex];

            // Selected rows use the system highlight colours. Index 0 and every even index get
            // OddRowBackgroundColor, and odd indexes get EvenRowBackgroundColor.
            Color foreColor = item.Selected ? SystemColors.HighlightText : item.ForeColor;
            if (!item.Selected)
            {
                // set background of item rows
                brush = (item.Index % 2 == 0) ? GetBrush(this.OddRowBackgroundColor) : GetBrush(this.EvenRowBackgroundColor);
            }
            else
            {
                // selection on
                brush = SystemBrushes.Highlight;
            }
			
            // Draw the background for the sub-item.
            e.Graphics.FillRectangle(brush, e.Bounds);

            // Draw the focus rectangle
            if (item.Focused)
            {
                // The focus rectangle uses the whole row's bounds, so it is drawn again for each
                // sub item of the focused row.
                ControlPaint.DrawFocusRectangle(e.Graphics, item.Bounds);
            }

            this.DrawItemColumn(e, item, foreColor);
        }

        /// <summary>
        /// Returns one cached brush per colour and creates it on first request. Callers must not
        /// dispose the result, because the cache owns it.
        /// </summary>
        private SolidBrush GetBrush(Color color)
        {
            SolidBrush result = null;
            if (!this.solidBrushes.TryGetValue(color, out result))
            {
                result = new SolidBrush(color);
                this.solidBrushes[color] = result;
            }

            return result;
        }

        /// <summary>
        /// Chooses a layout overload from the item's runtime type; a row of none of the three types
        /// uses the default layout.
        /// </summary>
        private void DrawItemColumn(DrawListViewSubItemEventArgs e, ListViewItem item, Color foreColor)
        {
            if (item is ListViewMetaColumnItem)
            {
                this.DrawItemColumn(e, (item as ListViewMetaColumnItem), foreColor);
                return;
            }

            if (item is TableMappingListViewItem)
            {
                this.DrawItemColumn(e, (item as TableMappingListViewItem), foreColor);
                return;
            }

            if (item is CUDMappingListViewItem)
            {
                this.DrawItemColumn(e, (item as CUDMappingListViewItem), foreColor);
                return;
            }

            this.DrawDefaultItemColumn(e, item, foreColor);
        }

        /// <summary>
        /// When the item has an image, the icon is drawn 2 pixels in from the cell's left edge and
        /// the text starts 18 pixels past that, with its width cut to what remains of the column.
        /// With no image, or with a null item, the text starts at the 2-pixel indents and uses the
        /// cell's full width.
        /// </summary>
        private void DrawDefaultItemColumn(DrawListViewSubItemEventArgs e, ListViewItem item, Color foreColor)
        {
            Rectangle r;

            if (item != null && item.ImageIndex > -1)
            {
                int mark = e.Bounds.X + xIndent;

                this.SmallImageList.Draw(e.Graphics, mark, e.Bounds.Y, item.ImageIndex);

                // position text past small image and add indent
                mark += this.iconWidth + xIndent;
                r = new Rectangle(mark, e.Bounds.Y + yIndent,
                    Columns[e.ColumnIndex].Width - (mark - e.Bounds.X), e.Bounds.Height);
            }
            else
            {
                r = new Rectangle(e.Bounds.X + xIndent, e.Bounds.Y + yIndent, e.Bounds.Width, e.Bounds.Height);
            }

            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, r, foreColor, TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// Empty text draws nothing beyond the background. The offset moves before the icon is
        /// drawn: for a cell at x 100 with an image list, the icon sits at 120 and the text at 138,
        /// and without an image list the text still starts at 120. Column 0 uses SystemImageIndex1,
        /// and every other column uses SystemImageIndex2.
        /// </summary>
        private void DrawItemColumn(DrawListViewSubItemEventArgs e, ListViewMetaColumnItem item, Color foreColor)
        {
            int mark = e.Bounds.X + xIndent;

            if (!string.IsNullOrEmpty(e.SubItem.Text))
            {
                if (this.SmallImageList != null)
                {
                    mark += this.iconWidth + xIndent;

                    int imageIndex = (e.ColumnIndex == 0) ? item.SystemImageIndex1 : item.SystemImageIndex2;

                    this.SmallImageList.Draw(e.Graphics, mark, e.Bounds.Y, imageIndex);
                }

                // position text past small image and add indent
                mark += this.iconWidth + xIndent;

                Rectangle r = new Rectangle(mark, e.Bounds.Y + yIndent,
                                             this.Columns[e.ColumnIndex].Width - (mark - e.Bounds.X), e.Bounds.Height);

                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, this.Font, r, foreColor, TextFormatFlags.EndEllipsis);
            }
        }

        private void DrawItemColumn(DrawListViewSubItemEventArgs e, TableMappingListViewItem item, Color foreColor)
        {
            // Column 1 uses the default layout with no icon. In other columns the icon sits at the
            // cell's left indent and the text follows it, or the text starts at the indent when
            // there is no image list.
            if (e.ColumnIndex == 1)
            {
                this.DrawDefaultItemColumn(e, null, foreColor);

                return;
            }

            int mark = e.Bounds.X + xIndent;

            if (!String.IsNullOrEmpty(e.SubItem.Text))
            {
                if (this.SmallImageList != null)
                {
                    int imageIndex = (e.ColumnIndex == 0) ? item.SystemImageIndex1 : item.SystemImageIndex2;

                    this.SmallImageList.Draw(e.Graphics, mark, e.Bounds.Y, imageIndex);

                    // position text past small image and add indent
                    mark += iconWidth + xIndent;
                }

                Rectangle r = new Rectangle(mark, e.Bounds.Y + yIndent,
                                             Columns[e.ColumnIndex].Width - (mark - e.Bounds.X), e.Bounds.Height);

                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, this.Font, r, foreColor, TextFormatFlags.EndEllipsis);
            }
        }

        private void DrawItemColumn(DrawListViewSubItemEventArgs e, CUDMappingListViewItem item, Color foreColor)
        {
            // SetSystemImage runs during painting and may rewrite the item before the text check,
            // so an empty cell is drawn as "< None >".
            this.SetSystemImage(e.ColumnIndex, e.SubItem, item);

            int mark = e.Bounds.X + xIndent;

            if (!String.IsNullOrEmpty(e.SubItem.Text))
            {
                if (this.SmallImageList != null)
                {
                    int imageIndex = 0;
                    // Columns 0, 1 and 2 take SystemImageIndex1, SystemColumnImage and
                    // SystemImageIndex2; any other column draws image 0.
                    switch (e.ColumnIndex)
                    {
                        case 0:
                            imageIndex = item.SystemImageIndex1;
                            break;
                        case 1:
                            imageIndex = item.SystemColumnImage;
                            break;
                        case 2:
                            imageIndex = item.SystemImageIndex2;
                            break;
                        default:
                            break;
                    }

                    this.SmallImageList.Draw(e.Graphics, mark, e.Bounds.Y, imageIndex);

                    // position text past small image and add indent
                    mark += iconWidth + xIndent;
                }

                Rectangle r = new Rectangle(mark, e.Bounds.Y + yIndent,
                                            Columns[e.ColumnIndex].Width - (mark - e.Bounds.X), e.Bounds.Height);

                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, this.Font, r, foreColor, TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Acts only on a non-null sub item with empty text. It assigns image index 48 to the field
        /// for column 0, 1 or 2 and fills the text with "&lt; None &gt;". The text is then
        /// non-empty, so a second call for the same cell changes nothing.
        /// </summary>
        internal void SetSystemImage(int columnIndex, ListViewItem.ListViewSubItem subItem, CUDMappingListViewItem item)
        {
            // Check if the user input was reseted and set the system image
            if (subItem != null && String.IsNullOrEmpty(subItem.Text))
            {
                switch (columnIndex)
                {
                    case 0:
                        item.SystemImageIndex1 = 48;
                        break;
                    case 1:
                        item.SystemColumnImage = 48;
                        break;
                    case 2:
                        item.SystemImageIndex2 = 48;
                        break;
                    default:
                        break;
                }

                subItem.Text = "< None >";
            }
        }
 
        #endregion

        #region Properties

        /// <summary>
        /// Swapping the combo through this setter does not carry over the event handlers or the
        /// child-control entry set up in CreateComboBox.
        /// </summary>
        public ComboBox ComboBox
        {
            get { return this.comboBox; }
            set { this.comboBox = value; }
        }

        /// <summary>
        /// Checked only in MouseDownHandler, which then skips updating the row and the click point.
        /// </summary>
        public bool IsReadOnly
        {
            get { return this.isReadOnly; }
            set { this.isReadOnly = value; }
        }

        internal ListViewItem SelectedItem
        {
            set { this.selectedItem = value; }
        }

        internal ListViewComboBoxSubItem SelectedSubItem
        {
            set { this.selectedSubItem = value; }
        }

        #endregion

        #region Overridden Methods

        protected override void WndProc(ref Message m)
        {
            // The base handles the message first, so the list has already scrolled when the combo
            // is hidden. Otherwise the combo would stay at its old pixel position, over the wrong
            // row.
            base.WndProc(ref m);

            switch (m.Msg)
            {
                // WM_VSCROLL
                case 0x0115:
                    if (this.Items.Count > 0)
                    {
                        // invalidate listview upon scrolling to remove previous selection text
                        this.Refresh();
                    }

                    this.comboBox.Hide();
                    break;
            }
        }
        #endregion
    }
}
