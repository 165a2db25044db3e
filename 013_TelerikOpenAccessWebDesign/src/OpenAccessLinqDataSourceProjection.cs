namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// One item of a Select clause: a column, optionally under an aggregate function, with an
    /// optional alias, e.g. "Name", "key as Category" or "Sum(Price) as SumPrice".
    /// </summary>
    public class OpenAccessLinqDataSourceProjection
    {
        public OpenAccessLinqDataSourceProjection(OpenAccessLinqDataSourcePropertyItem column, OpenAccessLinqDataSourceAggregateFunctions aggregateFunction, bool isGrouped, string alias)
        {
            this.Column = column;
            this.AggregateFunction = aggregateFunction;
            this.IsGrouped = isGrouped;
            this.Alias = alias;
            this.CanBeDeleted = true;
        }

        public OpenAccessLinqDataSourcePropertyItem Column { get; set; }

        public OpenAccessLinqDataSourceAggregateFunctions AggregateFunction { get; set; }

        /// <summary>
        /// Whether the projection belongs to a grouped select.
        /// </summary>
        public bool IsGrouped { get; private set; }

        public string Alias { get; set; }

        public bool CanBeDeleted { get; set; }

        /// <summary>
        /// The functions a member of the given type can be projected with: none and Count always,
        /// Min and Max for comparable types, Sum and Average for numbers.
        /// </summary>
        public static System.Collections.Generic.List<OpenAccessLinqDataSourceAggregateFunctions> GetValidAggregates(System.Type type)
        {
            var aggregates = new System.Collections.Generic.List<OpenAccessLinqDataSourceAggregateFunctions> { OpenAccessLinqDataSourceAggregateFunctions.None, OpenAccessLinqDataSourceAggregateFunctions.Count };
            System.Type valueType = type == null ? null : (System.Nullable.GetUnderlyingType(type) ?? type);
            if (valueType != null && typeof(System.IComparable).IsAssignableFrom(valueType))
            {
                aggregates.Add(OpenAccessLinqDataSourceAggregateFunctions.Min);
                aggregates.Add(OpenAccessLinqDataSourceAggregateFunctions.Max);
                System.TypeCode code = System.Type.GetTypeCode(valueType);
                if (!valueType.IsEnum && code >= System.TypeCode.SByte && code <= System.TypeCode.Decimal)
                {
                    aggregates.Add(OpenAccessLinqDataSourceAggregateFunctions.Sum);
                    aggregates.Add(OpenAccessLinqDataSourceAggregateFunctions.Average);
                }
            }

            return aggregates;
        }

        /// <summary>
        /// The alias a projection gets by default: the member's name, led by the function's name
        /// when one applies (Sum of Price gives SumPrice).
        /// </summary>
        public static string GetDefaultAlias(OpenAccessLinqDataSourceAggregateFunctions function, string displayName)
        {
            if (function == null || function == OpenAccessLinqDataSourceAggregateFunctions.None || function == OpenAccessLinqDataSourceAggregateFunctions.Unknown)
            {
                return displayName;
            }

            return function.ToString() + displayName;
        }

        public override string ToString()
        {
            string expression;
            if (this.AggregateFunction == null || this.AggregateFunction == OpenAccessLinqDataSourceAggregateFunctions.None)
            {
                expression = this.Column.Name;
            }
            else if (this.AggregateFunction == OpenAccessLinqDataSourceAggregateFunctions.Count)
            {
                expression = "Count()";
            }
            else
            {
                expression = string.Format("{0}({1})", this.AggregateFunction, this.Column.Name);
            }

            return string.IsNullOrEmpty(this.Alias) || this.Alias == expression ? expression : string.Format("{0} as {1}", expression, this.Alias);
        }
    }
}
