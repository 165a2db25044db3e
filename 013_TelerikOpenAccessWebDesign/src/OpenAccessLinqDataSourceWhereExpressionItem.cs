/*
 * Pairs a where expression with a value and a web Parameter, all settable and null until assigned.
 */
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    public class OpenAccessLinqDataSourceWhereExpressionItem
    {
        public OpenAccessLinqDataSourceWhereExpressionItem()
        {
        }

        public OpenAccessLinqDataSourceWhereExpression Expression { get; set; }
        public string Value { get; set; }
        public Parameter Parameter { get; set; }
    }
}
