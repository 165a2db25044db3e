// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata
{
    public class ApplyChangeSetEntryVisitor
    {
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
        MsSql,
        Oracle,
        VISTADB,
        MySql,
        SqlAnywhere,
        Ads,
        SQLite,
        VistaDB,
        Azure,
        NONE,
        RuntimeData,
        ModelFirst,
        OpenAccess,
        Firebird,
        PostgreSql,
        SqlAzure,
        SqlCe,
        Default,
        MsSql9,
        UNDEFINED,
        MSSQL,
        ORACLE,
        MYSQL,
        ADS,
        SQLANYWHERE,
        FIREBIRD,
        AZURE,
        SQLCE,
        SQLITE,
        POSTGRE,
        FireBird,
        SqlCE,
        PgSql,
        Portable,
    }

    public enum CascadeDeleteOption
    {
    }

    public class ChangeAccessModifierOperation
    {
    }

    public class ChangeCacheStrategyOperation
    {
    }

    public class ChangeClrTypeOperation
    {
    }

    public class ChangeDataAccessKindOperation
    {
    }

    public class ChangeIdentityTypeOperation
    {
    }

    public class ChangeInheritanceStrategyOperation
    {
    }

    public class ChangeIsBackendCalculatedOperation
    {
    }

    public class ChangeIsBackendVersionOperation
    {
    }

    public class ChangeKeyGeneratorOperation
    {
    }

    public class ChangeMemberAccessModifierOperation
    {
    }

    public class ChangeProcedureMappingOperation
    {
    }



    public class ChangeSetEntryItemWorker
    {
    }


    public class ChangeSetWorker
    {
    }

    public class ChangeSqlTypeOperation
    {
    }

    public enum ChangeType
    {
        Delete,
        Added,
        modified,
        deleted,
        Add,
        NotSet,
        Deleted,
        Updated,
        added,
        Remove,
        Changed,
        Create,
        ChangedAndMoved,
    }

    public class DefaultBatchOperationProvider
    {
    }


    public class DefaultValidationRuleProvider
    {
    }

    public class DeflateMetaItemVisitor
    {
    }

    public class EnumerableHelper
    {
    }

    public class ForeignKeyAssociationValidationRule
    {
    }

    public interface IBatchOperationProvider
    {
    }

    public interface IChangeSetEntryVisitor
    {
    }



    public interface IPersistentTypeDescriptor
    {
    }



    public interface IValidationDetail
    {
    }

    public interface IValidationResult
    {
    }

    public interface IValidationRule
    {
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


    public enum KeyGenerator
    {
        None,
        Default,
        Guid,
        Autoinc,
        IdentityColumn,
        Assigned,
        Increment,
        NoGenerator,
        Numeric,
        Variable,
    }

    [Flags]
    public enum MappingDefinitionType
    {
        XML,
        Fluent,
        LogicalMapping,
        Attributes,
        FluentAPI,
        AttributeBased,
        Xml,
    }

    public enum MappingType
    {
        Fluent,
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


    public class MetaConstraintComparer
    {
    }


    public class MetaIndexComparer
    {
    }


    public class MetaItemComparer
    {
    }



    public class MetaModelValidation
    {
    }




    public class MetaPersistentTypeComparer
    {
    }




    public class MetaStoredProcedureComparer
    {
    }

    public class MetaTableComparer
    {
    }





    public class MetadataSource
    {
    }



    public class ModelStringHelper
    {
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

    public class NamingSettingsAttribute : Attribute
    {
    }

    public enum NamingSourceStrategy
    {
        Properties,
        ModelProperty,
        Fields,
        Both,
    }


    public class SetBackendTypeAction
    {
    }

    public class ShowHintChangeSetEntryVisitor
    {
    }


    public enum TypeAccessModifier
    {
        Public,
        Assembly,
        Internal,
        None,
    }

    public enum TypeInheritanceModifier
    {
        Abstract,
        Normal,
        Final,
        None,
        Sealed,
    }

    public class ValidationDataKeys
    {
    }

    public enum ValidationDetailType
    {
        Error,
        Warning,
    }
}
