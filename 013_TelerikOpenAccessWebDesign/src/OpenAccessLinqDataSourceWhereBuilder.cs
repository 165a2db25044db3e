using System.Text.RegularExpressions;
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Reads a Where clause back into a <see cref="OpenAccessLinqDataSourceWhereStatement"/> when it
    /// has the form the designer writes: conditions "Member op @Parameter" joined with "&amp;&amp;",
    /// each parameter given.
    /// </summary>
    public class OpenAccessLinqDataSourceWhereBuilder
    {
        private static readonly Regex ConditionRegex = new Regex(@"^\s*(?<member>[A-Za-z_][\w.]*)\s*(?<op>==|!=|>=|<=|>|<)\s*@(?<parameter>\w+)\s*$");

        /// <summary>
        /// Returns null when the clause is not of that form (it is then kept as a custom clause).
        /// </summary>
        public OpenAccessLinqDataSourceWhereStatement MakeWhereStatement(string where, ParameterCollection parameters)
        {
            OpenAccessLinqDataSourceWhereStatement statement = new OpenAccessLinqDataSourceWhereStatement();
            foreach (string condition in Regex.Split(where, "&&"))
            {
                Match match = ConditionRegex.Match(condition);
                if (!match.Success)
                {
                    return null;
                }

                string parameterName = match.Groups["parameter"].Value;
                Parameter parameter = parameters[parameterName];
                if (parameter == null)
                {
                    return null;
                }

                statement.Add(new OpenAccessLinqDataSourceWhereExpression(match.Groups["member"].Value, OpenAccessLinqDataSourceWhereExpression.GetOperatorName(match.Groups["op"].Value), parameterName));
                statement.Parameters.Add((Parameter)((System.ICloneable)parameter).Clone());
            }

            return statement;
        }
    }
}
