// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Relational (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Relational
{
    /// <summary>Asks for a scale that is not negative and sets it on the procedure parameter.</summary>
    public class MetaParameterInvalidPrecisionAction : Telerik.OpenAccess.Metadata.Validation.ResolutionActionBase, IItemWithMissingIntValue
    {
        private readonly MetaStoredProcedureParameter parameter;

        public MetaParameterInvalidPrecisionAction(MetaStoredProcedureParameter parameter)
            : base("Enter a precision that is not negative")
        {
            this.parameter = parameter;
        }

        public int? IntValue { get; set; }

        public override bool CanExecute
        {
            get { return this.IntValue >= 0; }
        }

        public override void Execute()
        {
            this.parameter.Scale = this.IntValue;
        }

        public override void Reset()
        {
            this.IntValue = null;
        }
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
        OldValue,
    }

    public class StoredProcedureWithNameIssuesAction : Telerik.OpenAccess.Metadata.Validation.ItemWithMissingNameAction<MetaStoredProcedure>
    {
        public StoredProcedureWithNameIssuesAction(MetaStoredProcedure item)
            : base(item, "Enter a valid procedure name")
        {
        }
    }
}
