using System.Windows.Forms;

namespace Telerik.Data.Dsl.DslPackage
{
    /// <summary>
    /// A page of the mapping details window: its view, the button that selects it and the model it shows.
    /// </summary>
    interface IDetailsPageController
    {
        DetailsPageBase View { get; }

        DomainModel DslModel { get; set; }

        ToolStripButton ToolStripButton { get; set; }

        void Activate();
    }
}
