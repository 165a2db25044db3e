using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// A Where clause made of conditions joined with "&amp;&amp;", and the parameters they use.
    /// </summary>
    public class OpenAccessLinqDataSourceWhereStatement : List<OpenAccessLinqDataSourceWhereExpression>
    {
        private readonly ParameterCollection parameters = new ParameterCollection();

        public ParameterCollection Parameters
        {
            get { return this.parameters; }
        }

        public override string ToString()
        {
            return string.Join(" && ", this.Select(e => e.ToString()));
        }
    }
}
