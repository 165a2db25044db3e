using System.Collections.Generic;
using System.Windows.Media;

namespace Telerik.OpenAccess.ExceptionHandling
{
    /// A class that represents an item that can be visualized in a tree view or  a list view.
    public class Item
    {
        public Item()
        {
            // Guarantees Items is non-null for instances created by the first two constructors.
            this.Items = new List<Item>();
        }

        public Item(string name, string imagePath)
            : this()
        {
            this.Name = name;
            // The tooltip copies the name once; later changes to Name do not update it.
            this.ToolTip = name;
            this.ImagePath = imagePath;
        }

        public Item(string name, string imagePath, IList<Item> items)
            : this(name, imagePath)
        {
            // The given list is stored as is, not copied, so later changes by the caller show up
            // here. A null list leaves Items null.
            this.Items = items;
        }

        /// A get/set property giving access to the item's original item.
        public object OriginalItem
        {
            get;
            set;
        }

        /// A get/set property giving access to the item's name.
        public string Name
        {
            get;
            set;
        }

        /// A get/set property giving access to the item's tool tip.
        public string ToolTip
        {
            get;
            set;
        }

        /// A get/set property giving access to the item's image.
        public string ImagePath
        {
            get;
            set;
        }

        /// A get/set property giving access to the items's fore color.
        public Color Foreground
        {
            get;
            set;
        }

        /// A get/set property giving access to a child items.
        public IList<Item> Items
        {
            get;
            // Protected setter: outside code can add or remove children but cannot replace the
            // list.
            protected set;
        }
    }
}
