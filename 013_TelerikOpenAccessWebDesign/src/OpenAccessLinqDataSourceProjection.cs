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
