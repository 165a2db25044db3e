/*
 * Shows validation details in an owner-drawn, two-column details list. The first column shows an
 * icon, picked by each ErrorListViewItem's ImageIndex, followed by the detail type; the second
 * column shows the message. Initialize must run before any painting, because OnDrawSubItem relies
 * on the brush cache, the shared image list and the columns it sets up. Unselected rows alternate
 * between two background colours through cached brushes, and selected rows use the system
 * highlight brush.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Telerik.OpenAccess.Metadata;
using System.Collections.Generic;
using Telerik.VS.Data.Design.Properties;
 
namespace Telerik.VS.Data.Design.DiffControls
{
    /// <summary>
    /// Class used to show validation errors and warning of the current deployment.
    /// </summary>
    class ErrorListView : ListView 
    {
        private static ImageList imageListItems;
        private Dictionary<Color, SolidBrush> solidBrushes;
        private Color evenRowBackgroundColor;
        private Color oddRowBackgroundColor;
        private int iconWidth;

        /// <summary>
        /// Constructor
        /// </summary>
        public ErrorListView()
        {
            this.Initialize();
        }
        
        /// <summary>
        /// Configure the list view
        /// </summary>
        internal void Initialize()
        {
            // One brush per distinct colour is stored here by GetBrush, so in practice it holds
            // only the two row colours.
            this.solidBrushes = new Dictionary<Color, SolidBrush>(10);
            this.OwnerDraw = true;
            this.SmallImageList = ImageListItems;
            // The width comes from the shared image list, so it is always 16, and DrawItemColumn
            // uses it to place text after the icon.
            this.iconWidth = this.SmallImageList.ImageSize.Width;
            this.View = View.Details;
 
            SetupColumns();
        }

        private void SetupColumns()
        {
            const string FirstColumnName = "Error Type";
            const string SecondColumnName = "Message";
            // Clearing first means a second call to Initialize does not add duplicate columns.
            this.Columns.Clear();

            this.Columns.Add(FirstColumnName, ItemColumnWidth);
            this.Columns.Add(SecondColumnName, ItemColumnWidth);
        }

        /// <summary>
        /// Overriden method of the ListView that is called when ListView will Draw item column
        /// </summary>
        /// <param name="e">DrawListViewSubItemEventArgs event data</param>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // Every item in Items is expected to be an ErrorListViewItem, since its ImageIndex
            // drives the icon.
            ErrorListViewItem item = this.Items[e.ItemIndex] as ErrorListViewItem;
            Color foreColor = Color.Black;
            Brush backBrush;
            
            if (!item.Selected)
            {
                // Indices are zero-based, so row 0 (the first row) uses OddRowBackgroundColor, row
                // 1 uses EvenRowBackgroundColor, and so on.
                backBrush = (item.Index % 2 == 0) ? this.GetBrush(this.OddRowBackgroundColor) : this.GetBrush(this.EvenRowBackgroundColor);
            }
            else
            {
                backBrush = SystemBrushes.Highlight;
            }

            // The background is filled for every subitem before the focus rectangle and the text
            // are drawn on top of it.
            e.Graphics.FillRectangle(backBrush, e.Bounds);

            if (item.Focused)
            {
                // The focus rectangle covers the whole row bounds, not just this subitem, so it
                // spans both columns.
                ControlPaint.DrawFocusRectangle(e.Graphics, item.Bounds);
            }
        
            if (e.ColumnIndex == FirstItemColumnIndex)
            {
                this.DrawItemColumn(e, item, item.Selected, foreColor, backBrush);
            }
            else
            {
                Rectangle textBounds = e.Bounds;
                Rectangle textRect = new Rectangle(textBounds.X + XIndent, e.Bounds.Y + YIndent, e.Bounds.Width, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, this.Font, textRect, 
                    foreColor, TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Overriden method of the ListView that is called when ListView will Draw column header element
        /// </summary>
        /// <param name="e">DrawListViewColumnHeaderEventArgs event data</param>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Only the cells are owner-drawn; the system still paints the column headers.
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        /// <summary>
        /// Method that draws single item
        /// </summary>
        /// <param name="e">Draw subitem event data</param>
        /// <param name="item">Item to be drawn</param>
        /// <param name="selected">Flag if column is selected</param>
        /// <param name="foreColor">The fore color that will be used to draw the item</param>
        /// <param name="backBrush">The back brush that will be used to draw the item</param>
        private void DrawItemColumn(DrawListViewSubItemEventArgs e, ErrorListViewItem item, bool selected, Color foreColor, Brush backBrush)
        {
            int drawIndent = e.Bounds.X + XIndent;

            // An empty first-column text draws neither the icon nor any text, which leaves only
            // the background already filled.
            if (!string.IsNullOrEmpty(e.SubItem.Text))
            {
                this.SmallImageList.Draw(e.Graphics, drawIndent, e.Bounds.Y, item.ImageIndex);
                drawIndent += this.iconWidth + XIndent;
                // For example, with a column 250 wide at X=0, drawIndent becomes 2 + 16 + 2 = 20,
                // so the text is 230 wide and gets an ellipsis if it is longer.
                Rectangle textRect = new Rectangle(drawIndent, e.Bounds.Y + YIndent, 
                    this.Columns[e.ColumnIndex].Width - (drawIndent - e.Bounds.X), e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, this.Font, textRect, foreColor, TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// The item's own text (subitem 0) gets the detail type and a new subitem gets the message,
        /// matching the column order "Error Type", "Message".
        /// </summary>
        private ErrorListViewItem PrepareItem(IValidationDetail detail)
        {
            ErrorListViewItem item = new ErrorListViewItem(detail);
            ListViewItem.ListViewSubItem messageItem = item.SubItems[0];
            ListViewItem.ListViewSubItem typeSubItem = new ListViewItem.ListViewSubItem();
            messageItem.Text = detail.Type.ToString();
            typeSubItem.Text = detail.Message;
            item.SubItems.Add(typeSubItem);

            return item;
        }

        /// <summary>
        /// Brushes are created on first use for each colour and reused on later repaints, so
        /// drawing allocates no new brush per cell.
        /// </summary>
        private SolidBrush GetBrush(Color color)
        {
            SolidBrush brush;
            if (!this.solidBrushes.TryGetValue(color, out brush))
            {
                brush = new SolidBrush(color);
                this.solidBrushes[color] = brush;
            }

            return brush;
        }

        [Browsable(false)]
        public Color EvenRowBackgroundColor
        {
            get
            {
                return this.evenRowBackgroundColor;
            }

            set
            {
                this.evenRowBackgroundColor = value;
            }
        }

        [Browsable(false)]
        public Color OddRowBackgroundColor
        {
            get
            {
                return this.oddRowBackgroundColor;
            }

            set
            {
                this.oddRowBackgroundColor = value;
            }
        }

        /// <summary>
        /// The list is built lazily once and shared by all instances. The image order Error,
        /// Warning, Success gives indices 0, 1 and 2, which match the constants in
        /// ErrorListViewItem.
        /// </summary>
        private static ImageList ImageListItems
        {
            get
            {
                if (imageListItems == null)
                {
                    imageListItems = new ImageList();
                    imageListItems.ColorDepth = ColorDepth.Depth32Bit;
                    imageListItems.ImageSize = new Size(16, 16);
                    imageListItems.TransparentColor = Color.White;
                    imageListItems.Images.Add(Resources.Error);
                    imageListItems.Images.Add(Resources.Warning);
                    imageListItems.Images.Add(Resources.Success);
                }

                return imageListItems;
            }
        }

        private static readonly int FirstItemColumnIndex = 0;
        /// <summary>
        /// Both columns start with this width in pixels.
        /// </summary>
        private static readonly int ItemColumnWidth = 250;
        /// <summary>
        /// These are pixel paddings applied from the left and top edge of each cell before the icon
        /// and the text.
        /// </summary>
        private static readonly int XIndent = 2;
        private static readonly int YIndent = 2;
    }
}
