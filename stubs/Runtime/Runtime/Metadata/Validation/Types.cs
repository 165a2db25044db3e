// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Validation (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Validation
{
    /// <summary>Asks for a scale that is not negative and sets it on the column.</summary>
    public class ColumnNegativePrecisionAction : ResolutionActionBase, IItemWithMissingIntValue
    {
        private readonly Telerik.OpenAccess.Metadata.Relational.MetaColumn column;

        public ColumnNegativePrecisionAction(Telerik.OpenAccess.Metadata.Relational.MetaColumn column)
            : base("Enter a precision that is not negative")
        {
            this.column = column;
        }

        public int? IntValue { get; set; }

        public override bool CanExecute
        {
            get { return this.IntValue >= 0; }
        }

        public override void Execute()
        {
            this.column.Scale = this.IntValue;
        }

        public override void Reset()
        {
            this.IntValue = null;
        }
    }

    /// <summary>Maps a column to one of the type's members.</summary>
    public class MapColumnAction : ItemRequiresSelectionAction<Telerik.OpenAccess.Metadata.Relational.MetaColumn, MetaPrimitiveMember>
    {
        public MapColumnAction(Telerik.OpenAccess.Metadata.Relational.MetaColumn column, IEnumerable<MetaPrimitiveMember> members)
            : base(column, members, (c, m) => m.Column = c, "Select the member")
        {
        }
    }

    /// <summary>Marks one member of the type as the member the key generator fills.</summary>
    public class SelectKeyGeneratorMemberAction : ItemRequiresSelectionAction<MetaPersistentType, MetaPrimitiveMember>
    {
        public SelectKeyGeneratorMemberAction(MetaPersistentType type, IEnumerable<MetaPrimitiveMember> members)
            : base(type, members, (t, m) => m.IsIdentity = true, "Select the key generator member")
        {
        }
    }

    /// <summary>Marks one member of the type as its version member.</summary>
    public class SelectVersionFieldAction : ItemRequiresSelectionAction<MetaPersistentType, MetaPrimitiveMember>
    {
        public SelectVersionFieldAction(MetaPersistentType type, IEnumerable<MetaPrimitiveMember> members)
            : base(type, members, (t, m) => m.IsVersion = true, "Select the version member")
        {
        }
    }

    /// <summary>Sets the CLR type a result column is read into.</summary>
    public class SetClrTypeAction : ItemRequiresSelectionAction<Telerik.OpenAccess.Metadata.Relational.MetaResultSetColumn, Type>
    {
        public SetClrTypeAction(Telerik.OpenAccess.Metadata.Relational.MetaResultSetColumn column, IEnumerable<Type> types)
            : base(column, types, (c, t) => c.BackendProposedClrType = t, "Select the type")
        {
        }
    }

    /// <summary>Marks one column of the table as calculated by the backend.</summary>
    public class SelectBackendCalcColumnAction : ItemRequiresSelectionAction<Telerik.OpenAccess.Metadata.Relational.MetaTable, Telerik.OpenAccess.Metadata.Relational.MetaColumn>
    {
        public SelectBackendCalcColumnAction(Telerik.OpenAccess.Metadata.Relational.MetaTable table, IEnumerable<Telerik.OpenAccess.Metadata.Relational.MetaColumn> columns)
            : base(table, columns, (t, c) => c.IsBackendCalculated = true, "Select the column")
        {
        }
    }

    /// <summary>Sets the key generator of a persistent type.</summary>
    public class SelectKeyGeneratorAction : ItemRequiresSelectionAction<MetaPersistentType, KeyGenerator>
    {
        public SelectKeyGeneratorAction(MetaPersistentType type, IEnumerable<KeyGenerator> generators)
            : base(type, generators, (t, g) => t.KeyGeneratorName = g, "Select the key generator")
        {
        }
    }
}
