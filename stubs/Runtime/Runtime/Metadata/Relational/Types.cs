// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Relational (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Relational
{
    public class MetaParameterInvalidPrecisionAction
    {
    }

    /// <summary>A type known only by its name (one that could not be resolved); otherwise it behaves as object.</summary>
    public class ComposableType : System.Reflection.TypeDelegator
    {
        private readonly string name;

        public ComposableType(string name)
            : base(typeof(object))
        {
            this.name = name;
        }

        public override string Name
        {
            get { return this.name; }
        }

        public override string FullName
        {
            get { return this.name; }
        }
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
