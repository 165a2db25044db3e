/*
 * A read-only DataGrid column that covers a cell with a real LinkLabel control when the ShowLink
 * callback accepts that row's object, and otherwise paints the value as plain text. Labels are
 * cached by row object, created on first paint and reused afterwards, with their bounds, text and
 * colours refreshed on every paint. A click on any label is relayed through LinkClicked. Scrolling
 * hides every label, and the next paint shows the accepted rows' labels again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding.Controls
{
	// specialized column style
	public sealed class DataGridLinkColumn : DataGridColumnStyle
	{
		/// <summary>
		/// Decides for each row object whether its cell gets a live link; while the delegate is
		/// null, every row is drawn as text.
		/// </summary>
		public delegate bool ShowLinkCallback(object data);

		public event LinkLabelLinkClickedEventHandler LinkClicked;

		public ShowLinkCallback ShowLink;

		/// <summary>
		/// Maps row objects from source.List to the LinkLabel over their cell, so keys depend on
		/// the row objects' Equals and GetHashCode.
		/// </summary>
		private Hashtable links = new Hashtable();

		private string format;
		private IFormatProvider formatInfo;

		public DataGridLinkColumn()
		{
		}

		/// <summary>
		/// The label has one link spanning all of its text, with data as the LinkData, and it
		/// replaces any label already cached under key.
		/// </summary>
		LinkLabel AddLinkControl(Rectangle r,object key,object data,string text)
		{
			LinkLabel l=new LinkLabel();
			l.Text=text;
			l.Parent=base.DataGridTableStyle.DataGrid;
			l.BackColor=base.DataGridTableStyle.BackColor;
			l.Links.Add(0,text.Length,data);
			l.Bounds=r;
			l.LinkClicked+=new LinkLabelLinkClickedEventHandler(link_LinkClicked);
			links[key]=l;
			this.DataGridTableStyle.DataGrid.Controls.Add(l);
			return l;
		}

		protected override void Abort(int rowNum)
		{
		}

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			return false;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText)
		{
			base.Edit (source, rowNum, bounds, readOnly, instantText);
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly)
		{
			base.Edit (source, rowNum, bounds, readOnly);
		}

		protected override int GetMinimumHeight()
		{
			// The extra two pixels match the two-pixel downward shift of the text in Paint.
			return FontHeight+2;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return GetMinimumHeight();
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			return new Size(50,GetMinimumHeight());
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			// White background and red text apply only to rows that show no link.
			this.Paint(g,bounds,source,rowNum,Brushes.White,Brushes.Red,alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			Paint(g,bounds,source,rowNum,false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			string txt=this.GetColumnValueAtRow(source,rowNum).ToString();
			object o=source.List[rowNum];

			// Looking up by row object rather than by index keeps a row's label with that row when
			// its position changes.
			LinkLabel l=links[o] as LinkLabel;

			if(ShowLink!=null && ShowLink(o))
			{

				if(l==null)
				{
					// Pruning runs only once the cache is as large as the list: with 10 rows and
					// 10 cached labels, labels whose rows have left the list are dropped before an
					// 11th is made.
					if(links.Count>=source.List.Count)
						RemoveStaleLinks(source.List);
					l=AddLinkControl(bounds,o,o,txt);
				}

				if(l.Bounds!=bounds)
					l.Bounds=bounds;

				l.Text=txt;

				l.Visible=true;

				// Selected rows take the grid's selection colours so that the label matches the
				// highlighted row.
				if(this.DataGridTableStyle.DataGrid.IsSelected(rowNum))
				{
					l.BackColor=this.DataGridTableStyle.DataGrid.SelectionBackColor;
					l.LinkColor=this.DataGridTableStyle.DataGrid.SelectionForeColor;
				}
				else
				{
					l.BackColor=this.DataGridTableStyle.DataGrid.BackColor;
					l.LinkColor=Color.Blue;
				}
			}
			else
			{
				if(l!=null)
					l.Visible=false;
				// Fills the cell, then draws the text two pixels lower in a rectangle shortened by
				// the same amount.
				g.FillRectangle(backBrush, bounds);
				bounds.Offset(0, 2);
				bounds.Height -= 2;
				g.DrawString(txt,this.DataGridTableStyle.DataGrid.Font,foreBrush,bounds);
			}
		}

		public override bool ReadOnly
		{
			get
			{
				return true;
			}
		}

		public string Format
		{
			get
			{
				return this.format;
			}
			set
			{
				this.format=value;
			}
		}
	
		public IFormatProvider FormatInfo
		{
			get
			{
				return this.formatInfo;
			}
			set
			{
				this.formatInfo=value;
			}
		}

		protected override void SetDataGrid(DataGrid value)
		{
			base.SetDataGrid (value);
			// Both grid-assignment hooks subscribe to Scroll on the grid passed in.
			value.Scroll+=new EventHandler(DataGrid_Scroll);
		}

		protected override void SetDataGridInColumn(DataGrid value)
		{
			base.SetDataGridInColumn (value);
			value.Scroll+=new EventHandler(DataGrid_Scroll);
		}

		/// <summary>
		/// Labels stay at their last painted bounds and do not move with the rows, so they are
		/// hidden until Paint places and shows them again.
		/// </summary>
		void DataGrid_Scroll(object sender,EventArgs e)
		{
			foreach(LinkLabel l in links.Values)
			{
				l.Visible=false;
			}
		}

		/// <summary>
		/// Stale keys are gathered into a separate list first because links cannot be changed while
		/// its keys are being enumerated.
		/// </summary>
		private void RemoveStaleLinks(IList rows)
		{
			Hashtable current=new Hashtable();
			foreach(object row in rows)
			{
				if(row!=null)
					current[row]=row;
			}
			ArrayList stale=new ArrayList();
			foreach(object key in links.Keys)
			{
				if(!current.ContainsKey(key))
					stale.Add(key);
			}
			foreach(object key in stale)
			{
				LinkLabel old=(LinkLabel)links[key];
				links.Remove(key);
				old.Dispose();
			}
		}

		public void HideLinks()
		{
			foreach(LinkLabel l in links.Values)
			{
				l.Visible=false;
			}
		}

		void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Relays with the LinkLabel as sender; e.Link.LinkData holds the row object.
			if(LinkClicked!=null)
				LinkClicked(sender,e);
		}


	}

}
