using System.Windows.Controls;

namespace Telerik.OpenAccess.Common.UI
{
    /// <summary>
    /// This is a UserControl that shows a flat-list of UI 
    /// elements, grouped by schemas. 
    /// </summary>
    public partial class SchemaListView : UserControl, ISchemaListView
    {
        public SchemaListView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Lets the view model set the control's DataContext through the IView interface.
        /// </summary>
        object IView.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
