/*
 * Inheritance mapping page whose base class, discriminator and strategy controls are built by
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    internal partial class InheritanceMappingsPage : DetailsPageBase
    {
      #region constructors

        public InheritanceMappingsPage()
            : base()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
