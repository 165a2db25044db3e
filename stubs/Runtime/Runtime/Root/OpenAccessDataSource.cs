// Stands in for the data-access runtime's data source control of web forms
// (Telerik.OpenAccess.OpenAccessDataSource), which the add-in puts in the toolbox; the toolbox
// only needs the type.
using System.Web.UI;

namespace Telerik.OpenAccess
{
    public class OpenAccessDataSource : Control
    {
    }
}
