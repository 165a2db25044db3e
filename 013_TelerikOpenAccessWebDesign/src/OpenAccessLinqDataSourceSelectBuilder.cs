/*
 * Turns the Select clause of a DataSourceState into projections the designer can list. The public
 * CreateProjection unwraps new (...), splits the items on commas and passes each to the private
 * CreateProjection. That method matches the item with ItemRegex and resolves its column against
 * the given properties or the key and it fields. A single unreadable item makes the whole result
 * Custom with null projections; otherwise the mode is GroupByProperty when GroupBy is set and
 * SelectProperties when it is not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// Reads the Select clause of a data source into projections: "new (Name, Price)" selects
    /// properties; with a GroupBy clause, "new (key as Category, Sum(Price) as Total)" selects from
    /// groups. A clause the designer cannot show as projections is custom.
    /// </summary>
    internal class OpenAccessLinqDataSourceSelectBuilder
    {
        /// <summary>
        /// The group key and the group's elements, as columns of a grouped select.
        /// </summary>
        public static readonly OpenAccessLinqDataSourcePropertyItem KeyField = new OpenAccessLinqDataSourcePropertyItem("key", "key");
        public static readonly OpenAccessLinqDataSourcePropertyItem ItField = new OpenAccessLinqDataSourcePropertyItem("it", "it");

        /// <summary>
        /// An item is either function(column) with the column optional, or a bare word, and either
        /// form may be followed by 'as alias'; matching is anchored at both ends and ignores case.
        /// 'Sum(Price) as Total' gives function Sum, column Price and alias Total; 'Count()' gives
        /// function Count and an empty column; 'Price + 1' does not match.
        /// </summary>
        private static readonly Regex ItemRegex = new Regex(@"^(?:(?<function>\w+)\s*\(\s*(?<column>\w*)\s*\)|(?<column>\w+))(?:\s+as\s+(?<alias>\w+))?$", RegexOptions.IgnoreCase);

        public class ParseResult
        {
            public ParseResult(DataSourceSelectMode mode, List<OpenAccessLinqDataSourceProjection> projections)
            {
                this.Mode = mode;
                this.Projections = projections;
            }

            public DataSourceSelectMode Mode { get; private set; }

            /// <summary>
            /// Null for a custom clause.
            /// </summary>
            public List<OpenAccessLinqDataSourceProjection> Projections { get; private set; }
        }

        public ParseResult CreateProjection(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties)
        {
            // A GroupBy made only of spaces still counts as grouped.
            bool grouped = !string.IsNullOrEmpty(state.GroupBy);
            DataSourceSelectMode mode = grouped ? DataSourceSelectMode.GroupByProperty : DataSourceSelectMode.SelectProperties;
            string select = (state.Select ?? string.Empty).Trim();
            List<OpenAccessLinqDataSourceProjection> projections = new List<OpenAccessLinqDataSourceProjection>();
            if (select.Length == 0)
            {
                // An empty Select is not custom: it keeps the chosen mode and has no projections.
                return new ParseResult(mode, projections);
            }

            // Singleline lets the items span lines, and the greedy .* runs to the last closing
            // parenthesis, so new (Sum(Price) as Total) yields the item Sum(Price) as Total.
            Match newMatch = Regex.Match(select, @"^new\s*\((?<items>.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // A Select with its own parameters is treated as custom even when its text would
            // parse.
            if (!newMatch.Success || state.SelectParameters.Count > 0)
            {
                return new ParseResult(DataSourceSelectMode.Custom, null);
            }

            // The split ignores parentheses, so Max(a, b) becomes Max(a and b), neither of which
            // matches, and the clause is custom; new () gives one empty item and is custom too.
            foreach (string item in newMatch.Groups["items"].Value.Split(','))
            {
                // Items are trimmed because ItemRegex allows no leading or trailing spaces.
                OpenAccessLinqDataSourceProjection projection = CreateProjection(item.Trim(), grouped, properties);
                if (projection == null)
                {
                    return new ParseResult(DataSourceSelectMode.Custom, null);
                }
                projections.Add(projection);
            }

            return new ParseResult(mode, projections);
        }

        /// <summary>
        /// Aggregates and the key and it columns belong to grouped selects only.
        /// </summary>
        private static OpenAccessLinqDataSourceProjection CreateProjection(string item, bool grouped, IList<OpenAccessLinqDataSourcePropertyItem> properties)
        {
            Match match = ItemRegex.Match(item);
            if (!match.Success)
            {
                return null;
            }

            string columnName = match.Groups["column"].Value;
            string alias = match.Groups["alias"].Success ? match.Groups["alias"].Value : null;
            OpenAccessLinqDataSourceAggregateFunctions function = OpenAccessLinqDataSourceAggregateFunctions.None;
            if (match.Groups["function"].Success)
            {
                function = OpenAccessLinqDataSourceAggregateFunctions.FromString(match.Groups["function"].Value);
                // Rejected here: any function outside grouping, a name that FromString maps to
                // Unknown, and any mismatch between an empty column and Count; so Count() passes,
                // while Count(Price) and Sum() fail.
                if (!grouped || function == OpenAccessLinqDataSourceAggregateFunctions.Unknown || (columnName.Length == 0) != (function == OpenAccessLinqDataSourceAggregateFunctions.Count))
                {
                    return null;
                }
            }

            OpenAccessLinqDataSourcePropertyItem column;
            // key and it are tested before the property list and ignoring case, so a property
            // named Key is always read as the group key; outside grouping both give null and make
            // the clause custom.
            if (string.Equals(columnName, KeyField.Name, StringComparison.OrdinalIgnoreCase))
            {
                column = grouped ? KeyField : null;
            }
            else if (string.Equals(columnName, ItField.Name, StringComparison.OrdinalIgnoreCase))
            {
                column = grouped ? ItField : null;
            }
            else if (columnName.Length == 0)
            {
                // Only Count() reaches this branch with an empty column, and it gets the it field
                // as its column.
                column = ItField;
            }
            else
            {
                // Takes the first case-insensitive name match and skips null entries; an unknown
                // name gives null and so a custom clause.
                column = properties.FirstOrDefault(p => p != null && string.Equals(p.Name, columnName, StringComparison.OrdinalIgnoreCase));
            }

            return column == null ? null : new OpenAccessLinqDataSourceProjection(column, function, grouped, alias);
        }
    }
}
