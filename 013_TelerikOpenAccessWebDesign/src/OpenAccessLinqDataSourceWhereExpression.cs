using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// One condition of a Where clause: a member compared with a parameter, e.g. "Price > @Price".
    /// </summary>
    public class OpenAccessLinqDataSourceWhereExpression
    {
        private static readonly Dictionary<string, string> Symbols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "EQ", "==" }, { "NE", "!=" }, { "GT", ">" }, { "GE", ">=" }, { "LT", "<" }, { "LE", "<=" }
        };

        public OpenAccessLinqDataSourceWhereExpression(string memberName, string operatorName, string parameterName)
        {
            this.MemberName = memberName;
            this.OperatorName = operatorName;
            this.ParameterName = parameterName;
        }

        public string MemberName { get; private set; }

        /// <summary>
        /// The operator by name (EQ, NE, GT, GE, LT, LE).
        /// </summary>
        public string OperatorName { get; private set; }

        public string ParameterName { get; private set; }

        /// <summary>
        /// The operator as written in the clause; an unknown name is written as it is.
        /// </summary>
        public string Operator
        {
            get
            {
                string symbol;
                return Symbols.TryGetValue(this.OperatorName ?? string.Empty, out symbol) ? symbol : this.OperatorName;
            }
        }

        /// <summary>
        /// The operator name of a written operator, or null for an operator the designer does not offer.
        /// </summary>
        internal static string GetOperatorName(string symbol)
        {
            foreach (KeyValuePair<string, string> pair in Symbols)
            {
                if (pair.Value == symbol)
                {
                    return pair.Key;
                }
            }

            return null;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} @{2}", this.MemberName, this.Operator, this.ParameterName);
        }
    }
}
