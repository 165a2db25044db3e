// Stands in for the data-access runtime, namespace Telerik.OpenAccess.Metadata.Validation (types the design-time code uses).
using System;
using System.Collections.Generic;

namespace Telerik.OpenAccess.Metadata.Validation
{
    public class ColumnNegativePrecisionAction
    {
    }

    public class ComboBoxItem
    {
    }

    public class EnterDiscriminatorValueAction
    {
    }

    public interface IItemRequiresSelectionAction
    {
    }

    public interface IItemWithMissingBoolValue
    {
    }

    public interface IItemWithMissingNameAction
    {
    }

    public class ItemRequiresSelectionAction
    {
    }

    public class ItemWithMissingNameAction
    {
    }

    public class JoinTableAssociationValidationRule
    {
    }

    public class MapColumnAction
    {
    }

    public class MetaMemberWithInvalidNameAction
    {
    }

    public class MetaMemberWithInvalidPropertyNameAction
    {
    }

    public class MetaTypeWithNameIssuesAction
    {
    }

    public class MetaTypeWithNamespaceIssuesAction
    {
    }

    public enum OptimisticConcurrencyControlStrategy
    {
        Timestamp,
        Changed,
        Unchanged,
        All,
        NewValues,
        NonLazyChanged,
        NonLazyUnchanged,
    }

    public class ReflectionHelper
    {
    }

    public class RenameMetaItemAction
    {
    }

    public class SelectKeyGeneratorMemberAction
    {
    }

    public class SelectVersionFieldAction
    {
    }

    public class SetClrTypeAction
    {
    }
}
