using System.Windows.Controls;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;
using System.Collections.Generic;
using Media = System.Windows.Media;
using Drawing = System.Drawing;
using Telerik.OpenAccess.Extensibility;
using System.ComponentModel;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// Represent a class used to display the elements from the DataLayerExplorer in the UI
    /// </summary>
    public class Item : IItem, INotifyPropertyChanged
    {
        private bool isSelected;

        public Item()
        {
            // Items starts as an empty list, so children can be added without a null check.
            this.Items = new List<IItem>();
            // The default text color follows the system ControlText color, converted to a WPF
            // color.
            this.Foreground = ColorUtility.FromDrawingToMediaColor(Drawing.Color.FromKnownColor(Drawing.KnownColor.ControlText));
        }

        /// <summary>
        /// The metadata data item.
        /// </summary>
        /// <value>The original item.</value>
        public object OriginalItem { get; set; }

        /// <summary>
        /// The Entity or Context name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// The Entity or Context tooltip, related to the metadata file path..
        /// </summary>
        /// <value>The name.</value>
        public string ToolTip { get; set; }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets the foreground.
        /// </summary>
        /// <value>The foreground.</value>
        public Color Foreground { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public List<IItem> Items { get; set; }

        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null reference.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set 
            { 
                this.isSelected = value;
                // The change notification is raised on every set, even when the value is
                // unchanged.
                this.OnPropertyChanged("IsSelected");
            }
        }
    }
}
