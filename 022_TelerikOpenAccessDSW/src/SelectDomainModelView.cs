using System.Windows.Controls;
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.DSW
{
    /// <summary>
    /// The page of the domain model step; it shows its view model through data binding.
    /// </summary>
    public partial class SelectDomainModelView : UserControl, ISelectDomainModelView
    {
        public SelectDomainModelView()
        {
            this.InitializeComponent();
        }

        object IView.DataContext
        {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
