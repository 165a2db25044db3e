/*
 * Holds the select settings edited in the designer and converts them to and from a
 * DataSourceState. LoadState has the select builder parse the state into a mode and a list of
 * projections. It then fills the ungrouped list, the grouped list with its key and it projections,
 * or the custom strings, depending on that mode. SaveState writes back the fields for the current
 * mode and clears the ones that no longer apply. It then turns off insert, update and delete
 * unless the select is plain property selection with no projections. GetProjectionsAsString builds
 * the select text, and the view model reuses it for its preview.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace Telerik.OpenAccess.Web.Design {
    class SelectConfiguration : IDataSourceConfiguration {
        private OpenAccessLinqDataSourceSelectBuilder builder;
        private string customGroupBy;
        private string customSelect;
        private OrderGroupsByMode orderGroupsBy;
        private OpenAccessLinqDataSourcePropertyItem groupByField;
        /// <summary>
        /// These sentinel items are compared by reference. LoadState skips GroupByNone when it
        /// matches a group-by name. GroupByCustom marks a group-by that is not the name of a single
        /// listed property, and SaveState then leaves the stored group-by as it is.
        /// </summary>
        public static OpenAccessLinqDataSourcePropertyItem GroupByNone = new OpenAccessLinqDataSourcePropertyItem(null, "< None >");
        public static OpenAccessLinqDataSourcePropertyItem GroupByCustom = new OpenAccessLinqDataSourcePropertyItem(null, "< Custom >");
        private List<OpenAccessLinqDataSourceProjection> groupedProjections;
        private OpenAccessLinqDataSourceProjection itProjection;
        private OpenAccessLinqDataSourceProjection keyProjection;
        private DataSourceSelectMode selectMode;
        private OpenAccessLinqDataSourcePropertyItem tableProperty;
        private List<OpenAccessLinqDataSourceProjection> ungroupedProjections;
        public SelectConfiguration() {
            this.builder = new OpenAccessLinqDataSourceSelectBuilder();
            this.ungroupedProjections = new List<OpenAccessLinqDataSourceProjection>();
            this.groupedProjections = new List<OpenAccessLinqDataSourceProjection>();
            // These are the default key and it projections. LoadState replaces them only if a
            // grouped select has columns that are reference-equal to the builder's shared KeyField
            // or ItField.
            this.keyProjection = new OpenAccessLinqDataSourceProjection(OpenAccessLinqDataSourceSelectBuilder.KeyField, OpenAccessLinqDataSourceAggregateFunctions.None, true, OpenAccessLinqDataSourceSelectBuilder.KeyField.Name);
            this.itProjection = new OpenAccessLinqDataSourceProjection(OpenAccessLinqDataSourceSelectBuilder.ItField, OpenAccessLinqDataSourceAggregateFunctions.None, true, OpenAccessLinqDataSourceSelectBuilder.ItField.Name);
        }
        public string CustomGroupBy {
            get { return this.customGroupBy; }
            set { this.customGroupBy = value; }
        }
        public string CustomSelect {
            get { return this.customSelect; }
            set { this.customSelect = value; }
        }
        public OrderGroupsByMode OrderGroupsBy {
            get { return this.orderGroupsBy; }
            set { this.orderGroupsBy = value; }
        }
        public OpenAccessLinqDataSourcePropertyItem GroupByField {
            get { return this.groupByField; }
            set { this.groupByField = value; }
        }
        public List<OpenAccessLinqDataSourceProjection> GroupedProjections {
            get {
                return this.groupedProjections;
            }
        }
        public OpenAccessLinqDataSourceProjection ItProjection {
            get {
                return this.itProjection;
            }
        }
        public OpenAccessLinqDataSourceProjection KeyProjection {
            get {
                return this.keyProjection;
            }
        }
        public DataSourceSelectMode SelectMode {
            get { return this.selectMode; }
            set { this.selectMode = value; }
        }
        public OpenAccessLinqDataSourcePropertyItem Table {
            get { return this.tableProperty; }
            set { this.tableProperty = value; }
        }
        public List<OpenAccessLinqDataSourceProjection> UngroupedProjections {
            get {
                return this.ungroupedProjections;
            }
        }
        /// <summary>
        /// Only the list for the parsed mode is cleared and refilled, so the lists kept for the
        /// other modes still hold whatever was loaded into them earlier.
        /// </summary>
        public void LoadState(DataSourceState state, IList<OpenAccessLinqDataSourcePropertyItem> properties) {
            OpenAccessLinqDataSourceSelectBuilder.ParseResult result = this.builder.CreateProjection(state, properties);
            this.SelectMode = result.Mode;
            switch (this.SelectMode) {
                case DataSourceSelectMode.SelectProperties:
                    this.UngroupedProjections.Clear();
                    foreach (OpenAccessLinqDataSourceProjection projection in result.Projections) {
                        this.UngroupedProjections.Add(projection);
                    }
                    break;
                case DataSourceSelectMode.GroupByProperty:
                    this.GroupedProjections.Clear();
                    foreach (OpenAccessLinqDataSourceProjection projection in result.Projections) {
                        this.GroupedProjections.Add(projection);
                    }
                    //
                    // Initialize item and key projections
                    //
                    foreach (OpenAccessLinqDataSourceProjection projection in this.GroupedProjections) {
                        // This is a reference comparison against the builder's shared fields. If
                        // no projection matches, the earlier key or it projection is kept.
                        if (projection.Column == OpenAccessLinqDataSourceSelectBuilder.ItField)
                            this.itProjection = projection;
                        else if (projection.Column == OpenAccessLinqDataSourceSelectBuilder.KeyField)
                            this.keyProjection = projection;
                    }
                    // When there are no group-by parameters, the group-by text is compared with
                    // the property names, ignoring case. A group-by that has parameters is always
                    // treated as custom.
                    if (state.GroupByParameters.Count == 0) {
                        string groupByName = state.GroupBy;
                        foreach (OpenAccessLinqDataSourcePropertyItem property in properties) {
                            if (property != SelectConfiguration.GroupByNone && string.Equals(property.Name, groupByName, StringComparison.OrdinalIgnoreCase)) {
                                this.GroupByField = property;
                                this.OrderGroupsBy = OrderGroupsByMode.FromString(state.OrderGroupsBy);
                                // Returning here skips the OrderGroupsBy assignment at the end of
                                // the method, so it is set on this line instead.
                                return;
                            }
                        }
                        // When no property matches, a null or empty group-by means no grouping
                        // field, and any other text is kept as custom.
                        if (string.IsNullOrEmpty(groupByName))
                            this.GroupByField = null;
                        else
                            this.GroupByField = SelectConfiguration.GroupByCustom;
                    }
                    else {
                        this.GroupByField = SelectConfiguration.GroupByCustom;
                    }
                    break;
                case DataSourceSelectMode.Custom:
                    this.CustomGroupBy = state.GroupBy;
                    this.CustomSelect = state.Select;
                    break;
            }
            // This line runs on every path except a matched group-by field, including a mode that
            // is none of the three cases.
            this.OrderGroupsBy = OrderGroupsByMode.FromString(state.OrderGroupsBy);
        }
        private void SaveProjections(DataSourceState state, List<OpenAccessLinqDataSourceProjection> projections) {
            state.Select = GetProjectionsAsString(projections);
        }
        /// <summary>
        /// Example: two projections whose ToString gives a and b produce "new (a, b)". An empty
        /// list gives an empty string with no wrapper, the same as null. The view model uses that
        /// empty result for the select-all case.
        /// </summary>
        internal static string GetProjectionsAsString(IList<OpenAccessLinqDataSourceProjection> projections) {
            if (projections == null)
                return string.Empty;
            StringBuilder builder = new StringBuilder();
            bool wrapInNew = projections.Count > 0;
            if (wrapInNew)
                builder.Append("new (");
            int index = 0;
            foreach (OpenAccessLinqDataSourceProjection p in projections) {
                builder.Append(p.ToString());
                // The separator goes only between items. The index stays below Count - 1 until the
                // last item, so a single projection gives "new (a)" with no comma.
                if (index < projections.Count - 1) {
                    builder.Append(", ");
                    index++;
                }
            }
            if (wrapInNew)
                builder.Append(")");
            return builder.ToString();
        }
        public void SaveState(DataSourceState state) {
            switch (this.SelectMode) {
                case DataSourceSelectMode.SelectProperties:
                    // Plain property selection has no grouping, so every group-by and order field
                    // in the state is reset, along with their parameter lists.
                    this.SaveProjections(state, this.UngroupedProjections);
                    state.SelectParameters.Clear();
                    state.GroupBy = string.Empty;
                    state.GroupByParameters.Clear();
                    state.OrderGroupsBy = string.Empty;
                    state.OrderGroupsByParameters.Clear();
                    break;
                case DataSourceSelectMode.GroupByProperty:
                    this.SaveProjections(state, this.GroupedProjections);
                    state.SelectParameters.Clear();
                    // A null field removes grouping, and a listed property writes its name.
                    // GroupByCustom leaves the state's GroupBy and GroupByParameters as they were
                    // loaded, because custom group-by text is not kept on this object in grouped
                    // mode.
                    if (this.GroupByField == null) {
                        state.GroupBy = null;
                        state.GroupByParameters.Clear();
                    }
                    else if (this.GroupByField != SelectConfiguration.GroupByCustom) {
                        state.GroupBy = this.GroupByField.Name;
                        state.GroupByParameters.Clear();
                    }
                    // A null OrderGroupsBy is saved as None's empty name. The order parameters are
                    // cleared only when the value is the shared None instance itself.
                    state.OrderGroupsBy = this.OrderGroupsBy != null ? this.OrderGroupsBy.Name : OrderGroupsByMode.None.Name;
                    if (this.OrderGroupsBy == OrderGroupsByMode.None) {
                        state.OrderGroupsByParameters.Clear();
                    }
                    break;
                case DataSourceSelectMode.Custom:
                    // Custom mode copies back the free text for group-by and select, and leaves
                    // every parameter collection as it is.
                    state.GroupBy = this.CustomGroupBy;
                    state.Select = this.CustomSelect;
                    state.OrderGroupsBy = this.OrderGroupsBy != null ? this.OrderGroupsBy.Name : OrderGroupsByMode.None.Name;
                    break;
                default:
                    break;
            }

            // This runs after every mode, including the default case, where nothing else in the
            // state is written.
            CalculateInsertUpdateDelete(state);
        }
        /// <summary>
        /// Example: SelectProperties with zero projections returns early and leaves the state's
        /// flags untouched. Any listed projection, a grouped select or a custom select sets all
        /// three flags to false.
        /// </summary>
        private void CalculateInsertUpdateDelete(DataSourceState state) {
            if (this.SelectMode == DataSourceSelectMode.SelectProperties) {
                if (this.UngroupedProjections == null || this.UngroupedProjections.Count == 0)
                    return;
            }
            state.EnableInsert = false;
            state.EnableUpdate = false;
            state.EnableDelete = false;
        }
    }
}
