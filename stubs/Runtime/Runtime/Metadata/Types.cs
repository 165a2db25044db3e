// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata
{
    // Values match the model's concurrency mode (cast between them).
    public enum OptimisticConcurrencyControlStrategy
    {
        Default = 0,
        None = 1,
        Version = 2,
        Timestamp = 3,
        Changed = 4,
        Backend = 5,
        All = 6,
        Unchanged,
        NewValues,
        NonLazyChanged,
        NonLazyUnchanged,
        KeepChangesOnRetry,
        GetVersionFromStore,
        VersionOnUpdate,
    }

    // The default (first) value is one of the sources the metadata source page describes.
    public enum DomainServiceMetadataSource
    {
        RlinqFile,
        Database,
        OpenAccessContext,
        FluentMetadataSource,
        EdmModel,
    }

    public enum CUDOperation
    {
        Insert,
        Update,
        Delete,
    }

    public enum AssociationPartType
    {
        ForeignKeyPart,
        SourcePart,
        TargetPart,
        FromKey,
        ToKey,
        ForeignKey,
        M,
        N,
    }

    public enum AssociationType
    {
        OneToOne,
        ManyOneSource,
        OneToMany,
        Association,
        ManyToMany,
        Unidirectional,
        OneToOneSource,
        OneToOneTarget,
        Parent,
        OneWayManyToMany,
        ManyToOne,
        Join,
    }

    public enum Backend
    {
        // The design tools name each backend in several ways (the config's "mysql" parses to MySql,
        // the migration's backend kinds list MYSQL): each name is the same backend. A value prints
        // (ToString) as the name that a binary search of the values, in declaration order, meets
        // first; this order makes that the mixed-case name (MsSql, Oracle, ...).
        MSSQL,
        MsSql = MSSQL,
        ORACLE,
        Oracle = ORACLE,
        MYSQL,
        MySql = MYSQL,
        SQLANYWHERE,
        SqlAnywhere = SQLANYWHERE,
        ADS,
        Ads = ADS,
        SQLITE,
        SQLite = SQLITE,
        VISTADB,
        VistaDB = VISTADB,
        Azure,
        AZURE = Azure,
        NONE,
        RuntimeData,
        ModelFirst,
        OpenAccess,
        Firebird,
        FIREBIRD = Firebird,
        FireBird = Firebird,
        POSTGRE,
        PgSql = POSTGRE,
        PostgreSql = POSTGRE,
        SqlAzure,
        SQLCE,
        SqlCE = SQLCE,
        SqlCe = SQLCE,
        Default,
        MsSql9,
        UNDEFINED,
        Portable,
    }

    public enum CascadeDeleteOption
    {
        Default
    }

    /// <summary>
    /// What a change set entry does; the wizards name the same change in several ways (the update
    /// wizard's operations in lower case, its colours as create/remove), so those names share a value.
    /// </summary>
    public enum ChangeType
    {
        Added,
        NotSet,
        Deleted,
        Updated,
        Changed = Updated,
        ChangedAndMoved,
        added = Added,
        deleted = Deleted,
        modified = Updated,
        Create = Added,
        Delete = Deleted,
        Add = Added,
        Remove = Deleted,
    }

    public enum IdentityType
    {
        Sequential,
        Compound,
        ApplicationDefined,
        Simple,
        Surrogate,
        Int,
        LongInt,
        None,
        Single,
        Default,
        SingleField,
        MultipleField,
    }

    // Values match the model's identity mechanism (cast between them).
    public enum KeyGenerator
    {
        Default = 0,
        DatabaseServerCalculated = 1,
        Guid = 2,
        HighLow = 3,
        None = 4,
        IncrementalGuid = 5,
        Autoinc = 1,
        IdentityColumn = 1,
        Assigned = 6,
        Increment,
        NoGenerator,
        Numeric,
        Variable,
    }

    [Flags]
    public enum MappingDefinitionType
    {
        XML = 1,
        Fluent = 2,
        LogicalMapping = 4,
        Attributes = 8,
        FluentAPI = Fluent,
        AttributeBased = Attributes,
        Xml = XML,
    }

    public static class MappingType
    {
        public const MappingDefinitionType Fluent = MappingDefinitionType.Fluent;
    }

    public enum MemberAccessModifier
    {
        Public,
        Private,
        Assembly,
        Protected,
        Family,
        FamilyOrAssembly,
        ProtectedInternal,
        Internal,
        Friend,
        ProtectedFriend,
    }

    public enum MemberInheritanceModifier
    {
        None,
        Abstract,
        Final,
        Normal,
    }

    public enum Multiplicity
    {
        Many,
        ZeroOne,
        One,
        ZeroOrOne,
        ExactlyOne,
        ZeroOrMore,
        None,
    }

    public enum NamingSourceStrategy
    {
        Properties,
        ModelProperty,
        Fields,
        Both,
    }

    /// <summary>Sets the backend of the model.</summary>
    public class SetBackendTypeAction : Telerik.OpenAccess.Metadata.Validation.ItemRequiresSelectionAction<MetadataContainer, Backend>
    {
        public SetBackendTypeAction(MetadataContainer container, IEnumerable<Backend> backends)
            : base(container, backends, (c, b) => c.BackendType = b, "Select the backend")
        {
        }
    }

    public enum TypeAccessModifier
    {
        Public,
        Assembly = 5,
        Internal,
        None,
    }

    public enum TypeInheritanceModifier
    {
        None,
        Abstract,
        Final,
        Normal,
        Sealed,
    }
}
