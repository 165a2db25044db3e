// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Relational (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Relational
{

    public class MetaParameterInvalidPrecisionAction
    {
    }

    public class ComposableType
    {
    }



















    public enum ParameterMappingTarget
    {
        Parameter,
        NewValue,
    }

    public class StoredProcedureWithNameIssuesAction
    {
    }
}
