/*
 * Page with Create, Update and Delete tabs, built by InitializeComponent.
 */
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    partial class CUDMappingsPage : DetailsPageBase
    {
        public CUDMappingsPage()
            : base()
        {
            this.InitializeComponent();
        }
    }
}
