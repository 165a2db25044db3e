/*
 * Holds a column's name, position and sort order as a mutable record. ToString returns the name,
 * so a list or combo box holding these objects shows the column name as its text.
 */
using System;
using System.Windows.Forms;

namespace Telerik.VS.Data.Design
{
	internal class ColumnData
	{
		private int index;
		private string name;
		private SortOrder sort;

		public ColumnData( string name, int index, SortOrder sort )
		{
			this.name = name;
			this.index = index;
			this.sort = sort;
		}

		public override string ToString()
		{
			return this.Name;
		}

		public int Index
		{
			get { return this.index; }
			set { this.index = value; }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public SortOrder Sort
		{
			get { return this.sort; }
			set { this.sort = value; }
		}
	}
}
