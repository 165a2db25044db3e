using System.Windows.Forms;
using Telerik.OpenAccess.Metadata;

namespace Telerik.VS.Data.Design.DiffControls
{
    /// <summary>
    /// Class for the single item in error list view
    /// </summary>
    class ErrorListViewItem : ListViewItem
    {
        /// <summary>
        /// These must match the order the images are added in ErrorListView.ImageListItems.
        /// </summary>
        private const int ErrorImageIndex = 0;
        private const int WarningImageIndex = 1;
        private const int SuccessImageIndex = 2;

        private IValidationDetail detail;
        private int imageIndex;
        private bool isValidItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="detail">Validation detail shown by the item</param>
        internal ErrorListViewItem(IValidationDetail detail) : base ()
        {
            this.detail = detail;
        }
        
        /// <summary>
        /// Gets detail associated with this error list item
        /// </summary>
        internal IValidationDetail Detail
        {
            get
            {
                return this.detail;
            }
        }

        /// <summary>
        /// Gets or sets the image index that is calculated based on the detail type
        /// </summary>
        internal int ImageIndex
        {
            get
            {
                // A valid item always shows the success icon, whatever its detail type.
                if (this.isValidItem)
                {
                    return SuccessImageIndex;
                }
                
                // Any type other than Warning gets the error icon. When IsValidItem is false,
                // detail must not be null.
                return (this.detail.Type == ValidationDetailType.Warning ? WarningImageIndex : ErrorImageIndex);
            }
            set
            {
                this.imageIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag that indicated if the item represents valid model
        /// </summary>
        public bool IsValidItem
        {
            get
            {
                return this.isValidItem;
            }
            set
            {
                this.isValidItem = value;
            }
        }
    }
}
