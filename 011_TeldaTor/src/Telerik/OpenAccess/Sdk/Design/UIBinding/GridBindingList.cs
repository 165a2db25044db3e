using System;
using System.Collections;
using System.ComponentModel;

namespace Telerik.OpenAccess.Sdk.Design.UIBinding
{
	/// <summary>
	/// Row objects of the add-in's grids. A grid takes its columns from the public properties of
	/// the rows, and its table styles are matched by this type's name ("GridBindingList"). A
	/// binding source sorts it by a column's property (the reverse mapping class view does).
	/// </summary>
	public class GridBindingList : ArrayList, IBindingList
	{
		private PropertyDescriptor sortProperty;
		private ListSortDirection sortDirection;

		public GridBindingList()
		{
		}

		public GridBindingList(ICollection rows) : base(rows)
		{
		}

		public event ListChangedEventHandler ListChanged;

		public bool AllowNew { get { return false; } }
		public bool AllowEdit { get { return true; } }
		public bool AllowRemove { get { return true; } }
		public bool SupportsChangeNotification { get { return false; } }
		public bool SupportsSearching { get { return false; } }
		public bool SupportsSorting { get { return true; } }
		public bool IsSorted { get { return this.sortProperty != null; } }
		public PropertyDescriptor SortProperty { get { return this.sortProperty; } }
		public ListSortDirection SortDirection { get { return this.sortDirection; } }

		/// <summary>Orders the rows by the property's values, compared as IComparable (null first).</summary>
		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			this.sortProperty = property;
			this.sortDirection = direction;
			this.Sort(new PropertyComparer(property, direction));
			if (this.ListChanged != null)
				this.ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

		public void RemoveSort()
		{
			this.sortProperty = null;
		}

		public object AddNew()
		{
			throw new NotSupportedException();
		}

		public void AddIndex(PropertyDescriptor property)
		{
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
		}

		public int Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		private class PropertyComparer : IComparer
		{
			private readonly PropertyDescriptor property;
			private readonly int sign;

			public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
			{
				this.property = property;
				this.sign = direction == ListSortDirection.Ascending ? 1 : -1;
			}

			public int Compare(object x, object y)
			{
				return this.sign * Comparer.Default.Compare(this.property.GetValue(x), this.property.GetValue(y));
			}
		}
	}
}
