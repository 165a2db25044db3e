/*
 * Holds the data source control's settings as one mutable object. The clause strings and switches
 * can be set at any time, while the eight parameter collections are fixed when the object is built
 * and change only through their contents. LinqDataSourceStatementEditor gets one from the designer
 * worker, lets a view model edit it and hands it back. OpenAccessLinqDataSourceSelectBuilder reads
 * Select, GroupBy and SelectParameters from it.
 */
using System.Web.UI.WebControls;

namespace Telerik.OpenAccess.Web.Design
{
    /// <summary>
    /// A copy of the data source control's settings that the designer's dialogs edit: the
    /// clauses, their parameters and the insert/update/delete switches.
    /// </summary>
    public class DataSourceState
    {
        /// <summary>
        /// The collections are stored as passed, with no null check, so a null argument leaves that
        /// property null; CreateProjection in the select builder reads SelectParameters.Count.
        /// </summary>
        public DataSourceState(ParameterCollection whereParameters, ParameterCollection orderByParameters, ParameterCollection groupByParameters,
            ParameterCollection orderGroupsByParameters, ParameterCollection selectParameters, ParameterCollection insertParameters,
            ParameterCollection updateParameters, ParameterCollection deleteParameters)
        {
            this.WhereParameters = whereParameters;
            this.OrderByParameters = orderByParameters;
            this.GroupByParameters = groupByParameters;
            this.OrderGroupsByParameters = orderGroupsByParameters;
            this.SelectParameters = selectParameters;
            this.InsertParameters = insertParameters;
            this.UpdateParameters = updateParameters;
            this.DeleteParameters = deleteParameters;
        }

        public string ContextTypeName { get; set; }
        public string EntitySetName { get; set; }
        /// <summary>
        /// Clause strings may be null: the select builder reads a null Select as empty, and it
        /// counts GroupBy as grouping whenever it is neither null nor empty.
        /// </summary>
        public string Where { get; set; }
        public string OrderBy { get; set; }
        public string GroupBy { get; set; }
        public string OrderGroupsBy { get; set; }
        public string Select { get; set; }
        public bool EnableDelete { get; set; }
        public bool EnableInsert { get; set; }
        public bool EnableUpdate { get; set; }
        public bool AutoGenerateWhereClause { get; set; }
        public bool AutoGenerateOrderByClause { get; set; }

        /// <summary>
        /// Only the constructor assigns these; callers edit a collection in place, so every holder
        /// of that collection sees the change.
        /// </summary>
        public ParameterCollection WhereParameters { get; private set; }
        public ParameterCollection OrderByParameters { get; private set; }
        public ParameterCollection GroupByParameters { get; private set; }
        public ParameterCollection OrderGroupsByParameters { get; private set; }
        public ParameterCollection SelectParameters { get; private set; }
        public ParameterCollection InsertParameters { get; private set; }
        public ParameterCollection UpdateParameters { get; private set; }
        public ParameterCollection DeleteParameters { get; private set; }
    }
}
