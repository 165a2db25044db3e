/*
 * Hosts a read-only title box above a list of error entries. After the designer layout is built,
 * the constructor replaces the anchor, position and size, and registers one error icon that the
 * controller uses for every list item.
 */
namespace Telerik.Data.Dsl.DslPackage
{
    using System.Drawing;
    using System.Windows.Forms;

    using VS.Data.Design.Properties;

    public partial class TableEditorErrorListView : UserControl
    {
        #region Constructors
        public TableEditorErrorListView()
        {
            this.Initialize();
        }
        #endregion Constructors

        #region Internal Properties
        internal ListView ErrorListView
        {
            get
            {
                return this.errorListView;
            }
        }

        internal TextBox ErrorListViewTitle
        {
            get
            {
                return this.errorListTitleText;
            }
        }

        internal ToolTip ErrorListToolTip
        {
            get
            {
                return this.errorListTooltip;
            }
        }
        #endregion

        private void Initialize()
        {
            this.InitializeComponent();

            // These values override the size and layout the designer set up, so the control is
            // sized for the parent it is added to.
            this.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.Location = new Point(0, 75);
            this.Size = new Size(482, 309);
            this.TabIndex = 2;

            // Create error error list image
            this.errorListView.SmallImageList = new ImageList();
            // The icon becomes image index 0, which each error item refers to.
            this.errorListView.SmallImageList.Images.Add(Resources.Error);
        }
    }
}
