/*
 * Holds a name, a value and a web Parameter for a parameter expression; all start null.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    public class ParameterExpressionItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public Parameter Parameter { get; set; }
        public ParameterExpressionItem()
        {
        }
}
}
