/*
 * Adds a selection flag to a property item and raises PropertyChanged when it flips.
 */
using System;

namespace Telerik.OpenAccess.Web.Design
{
    public class SelectablePropertyItem : OpenAccessLinqDataSourcePropertyItem
    {

		private bool isSelected;

		/// <summary>
		/// Copies only name, display name and type, so the key, identity and read-only flags start
		/// false; nullability is recomputed from the type.
		/// </summary>
		public SelectablePropertyItem(OpenAccessLinqDataSourcePropertyItem item, bool selected)
            : this(item.Name, item.DisplayName, item.Type, selected)
		{
		}

        public SelectablePropertyItem(string name, string displayName, Type type, bool selected)
            : base(name, displayName, type)
		{
			this.IsSelected = selected;
		}

		public bool IsSelected
		{
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
		}
	}
}
