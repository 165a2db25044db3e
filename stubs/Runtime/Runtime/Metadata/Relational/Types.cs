// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Relational (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Relational
{
    public class MetaView
    {
    }

    public class MetaParameterInvalidPrecisionAction
    {
    }

    public class ComposableType
    {
    }

    public class DefaultMapping
    {
    }

    public class DefaultTypeMapping
    {
    }

    public interface ICustomAttributable
    {
    }

    public class MetaAssociationPart
    {
    }

    public class MetaColumn
    {
    }

    public class MetaColumnComparer
    {
    }

    public class MetaConstraint
    {
    }

    public class MetaCustomAttribute : Attribute
    {
    }

    public class MetaIndex
    {
    }

    public class MetaItemFullName
    {
    }


    public class MetaParameterMapping
    {
    }

    public class MetaStoredProcedure
    {
    }

    public class MetaStoredProcedureMapping
    {
    }

    public class MetaStoredProcedureParameter
    {
    }

    public class MetaTable
    {
    }


    public class MetaViewComparer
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
