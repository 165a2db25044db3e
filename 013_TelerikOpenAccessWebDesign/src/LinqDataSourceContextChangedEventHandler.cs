/*
 * Declares the handler signature for notifications that carry a newly chosen context type item.
 */
using Telerik.OpenAccess.Common.UI;

namespace Telerik.OpenAccess.Web.Design
{
    internal delegate void LinqDataSourceContextChangedEventHandler(object sender, OpenAccessLinqDataSourceTypeItem newContext);
}
