// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Web (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Web
{
    public enum DataSourceState
    {
        Where,
        WhereParameters,
        GroupBy,
        OrderBy,
        GroupByParameters,
        OrderByParameters,
        OrderGroupsBy,
        AutoGenerateWhereClause,
        AutoGenerateOrderByClause,
        OrderGroupsByParameters,
        Select,
        SelectParameters,
        EnableInsert,
        EnableUpdate,
        EnableDelete,
        DeleteParameters,
        InsertParameters,
        UpdateParameters,
        ContextTypeName,
        EntitySetName,
    }

    public class OpenAccessLinqDataSource
    {
    }

    public enum OpenAccessLinqDataSourceOperators
    {
        GT,
        GE,
        LT,
        LE,
        EQ,
        NE,
    }

    public class OpenAccessLinqDataSourceProjection
    {
    }

    public class OpenAccessLinqDataSourceTableConverter
    {
    }
}
