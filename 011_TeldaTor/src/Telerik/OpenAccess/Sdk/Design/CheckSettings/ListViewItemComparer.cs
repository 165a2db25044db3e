/*
 * Orders list view items by the text of one sub-item column; the parameterless form uses column 0.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Telerik.OpenAccess.Sdk.Design.CheckSettings;

namespace Telerik.OpenAccess.Sdk.Design.CheckSettings
{
	/// <summary>
	/// A helper class to sort the check settings list.
	/// </summary>
	internal class ListViewItemComparer : System.Collections.IComparer
	{
		private int col;

		public ListViewItemComparer()
		{
			col = 0;
		}

		public ListViewItemComparer(int column)
		{
			col = column;
		}

		public int Compare(object x, object y)
		{
			// Both arguments must be ListViewItem with at least col+1 sub-items, or the cast or
			// the index throws.
			return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
		}
	}
}
