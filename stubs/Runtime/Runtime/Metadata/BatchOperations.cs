// Stands in for the data-access runtime's batch operations: changes applied at once to the
// classes or properties picked in the model operations dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Metadata
{
    public interface IBatchOperation : IResolutionAction
    {
        string Name { get; }

        IEnumerable<MetaItem> MetaItems { get; set; }

        bool SuppressUpdateNotifications { get; set; }

        Func<MetadataContainer> GetDefaultMappingAction { get; set; }

        int ItemsAffected { get; }
    }

    public interface IBatchOperationProvider
    {
        IStoreDataContainer DataContainer { get; }

        IList<IBatchOperation> GetClassBatchOperations();

        IList<IBatchOperation> GetPropertyBatchOperations();
    }

    /// <summary>Sets one chosen value on every item of type <typeparamref name="TItem"/> among the operation's items.</summary>
    public abstract class BatchOperationBase<TItem, TValue> : ResolutionActionBase, IBatchOperation, IItemRequiresSelectionAction where TItem : MetaItem
    {
        private readonly Func<IEnumerable<TValue>> choices;
        private List<ComboBoxItem> availableItems;

        protected BatchOperationBase(string name, string description, Func<IEnumerable<TValue>> choices)
            : base(description)
        {
            this.Name = name;
            this.choices = choices;
        }

        public string Name { get; private set; }

        public IEnumerable<MetaItem> MetaItems { get; set; }

        public bool SuppressUpdateNotifications { get; set; }

        public Func<MetadataContainer> GetDefaultMappingAction { get; set; }

        public int ItemsAffected { get; private set; }

        public IList<ComboBoxItem> AvailableItems
        {
            get
            {
                if (this.availableItems == null)
                {
                    this.availableItems = this.choices().Select(c => new ComboBoxItem(c, Convert.ToString(c))).ToList();
                }
                return this.availableItems;
            }
        }

        public ComboBoxItem SelectedItem { get; set; }

        public override bool CanExecute
        {
            get { return this.SelectedItem != null && this.SelectedItem.Item is TValue && this.MetaItems != null; }
        }

        public override void Execute()
        {
            this.ItemsAffected = 0;
            foreach (TItem item in this.MetaItems.OfType<TItem>())
            {
                if (this.Apply(item, (TValue)this.SelectedItem.Item))
                {
                    this.ItemsAffected++;
                }
            }
        }

        public override void Reset()
        {
            this.SelectedItem = null;
            this.ItemsAffected = 0;
        }

        protected static IEnumerable<TValue> EnumValues()
        {
            return Enum.GetValues(typeof(TValue)).Cast<TValue>();
        }

        /// <summary>Sets the value on the item; false when the item does not take it.</summary>
        protected abstract bool Apply(TItem item, TValue value);
    }

    public class ChangeAccessModifierOperation : BatchOperationBase<MetaPersistentType, TypeAccessModifier>
    {
        public ChangeAccessModifierOperation()
            : base("Change access modifier", "Sets the access modifier of the classes.", EnumValues)
        {
        }

        protected override bool Apply(MetaPersistentType item, TypeAccessModifier value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeAccessModifier, item.TypeAccessModifier, () => item.TypeAccessModifier = value, value);
        }
    }

    public class ChangeCacheStrategyOperation : BatchOperationBase<MetaPersistentType, CacheStrategy>
    {
        public ChangeCacheStrategyOperation()
            : base("Change cache strategy", "Sets the second-level cache strategy of the classes.", EnumValues)
        {
        }

        protected override bool Apply(MetaPersistentType item, CacheStrategy value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeCacheStrategy, item.CacheStrategy, () => item.CacheStrategy = value, value);
        }
    }

    public class ChangeIdentityTypeOperation : BatchOperationBase<MetaPersistentType, IdentityType>
    {
        public ChangeIdentityTypeOperation()
            : base("Change identity type", "Sets the identity type of the classes.", EnumValues)
        {
        }

        protected override bool Apply(MetaPersistentType item, IdentityType value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeIdentityType, item.IdentityType, () => item.IdentityType = value, value);
        }
    }

    public class ChangeInheritanceStrategyOperation : BatchOperationBase<MetaPersistentType, InheritanceStrategy>
    {
        public ChangeInheritanceStrategyOperation()
            : base("Change inheritance strategy", "Sets the inheritance strategy of the derived classes.", EnumValues)
        {
        }

        protected override bool Apply(MetaPersistentType item, InheritanceStrategy value)
        {
            if (item.BaseType == null)
            {
                return false;
            }
            item.InheritanceStrategy = value;
            return true;
        }
    }

    public class ChangeKeyGeneratorOperation : BatchOperationBase<MetaPersistentType, KeyGenerator>
    {
        public ChangeKeyGeneratorOperation()
            : base("Change key generator", "Sets the key generator of the classes.", EnumValues)
        {
        }

        protected override bool Apply(MetaPersistentType item, KeyGenerator value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeKeyGenerator, item.KeyGeneratorName, () => item.KeyGeneratorName = value, value);
        }
    }

    public class ChangeMemberAccessModifierOperation : BatchOperationBase<MetaMember, MemberAccessModifier>
    {
        public ChangeMemberAccessModifierOperation()
            : base("Change access modifier", "Sets the access modifier of the properties.", EnumValues)
        {
        }

        protected override bool Apply(MetaMember item, MemberAccessModifier value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaMemberMemberAccessModifier, item.MemberAccessModifier, () => item.MemberAccessModifier = value, value);
        }
    }

    public class ChangeDataAccessKindOperation : BatchOperationBase<MetaMember, DataAccessKind>
    {
        public ChangeDataAccessKindOperation()
            : base("Change data access kind", "Sets the data access kind of the properties.", EnumValues)
        {
        }

        protected override bool Apply(MetaMember item, DataAccessKind value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaMemberDataAccessKind, item.DataAccessKind, () => item.DataAccessKind = value, value);
        }
    }

    public class ChangeClrTypeOperation : BatchOperationBase<MetaPrimitiveMember, Type>
    {
        public ChangeClrTypeOperation(Func<IEnumerable<Type>> clrTypes)
            : base("Change CLR type", "Sets the CLR type of the properties.", clrTypes)
        {
        }

        protected override bool Apply(MetaPrimitiveMember item, Type value)
        {
            MetaPrimitiveType type = new MetaPrimitiveType(value);
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeMemberType, item.MemberType, () => item.MemberType = type, type);
        }
    }

    public class ChangeSqlTypeOperation : BatchOperationBase<MetaPrimitiveMember, string>
    {
        public ChangeSqlTypeOperation(Func<IEnumerable<string>> sqlTypes)
            : base("Change SQL type", "Sets the SQL type of the columns the properties are mapped to.", sqlTypes)
        {
        }

        protected override bool Apply(MetaPrimitiveMember item, string value)
        {
            if (item.Column == null)
            {
                return false;
            }
            item.Column.SqlType = value;
            return true;
        }
    }

    public class ChangeIsBackendCalculatedOperation : BatchOperationBase<MetaPrimitiveMember, bool>
    {
        public ChangeIsBackendCalculatedOperation()
            : base("Change IsBackendCalculated", "Marks the columns of the properties as calculated by the backend or not.", () => new[] { true, false })
        {
        }

        protected override bool Apply(MetaPrimitiveMember item, bool value)
        {
            if (item.Column == null)
            {
                return false;
            }
            item.Column.IsBackendCalculated = value;
            return true;
        }
    }

    public class ChangeIsBackendVersionOperation : BatchOperationBase<MetaPrimitiveMember, bool>
    {
        public ChangeIsBackendVersionOperation()
            : base("Change IsBackendVersion", "Marks the columns of the properties as versioned by the backend or not.", () => new[] { true, false })
        {
        }

        protected override bool Apply(MetaPrimitiveMember item, bool value)
        {
            if (item.Column == null)
            {
                return false;
            }
            item.Column.IsBackendVersion = value;
            return true;
        }
    }

    /// <summary>Offers the class and property operations; the CLR and SQL types offered come from the data container.</summary>
    public class DefaultBatchOperationProvider : IBatchOperationProvider
    {
        private readonly StoreDataContainer dataContainer = new StoreDataContainer();

        public IStoreDataContainer DataContainer
        {
            get { return this.dataContainer; }
        }

        public IList<IBatchOperation> GetClassBatchOperations()
        {
            return this.WithDataContainer(
                new ChangeAccessModifierOperation(),
                new ChangeCacheStrategyOperation(),
                new ChangeIdentityTypeOperation(),
                new ChangeInheritanceStrategyOperation(),
                new ChangeKeyGeneratorOperation(),
                new ChangeConcurrencyControlOperation(),
                new ChangeUpdateSchemaOperation(),
                new ChangeNamespaceOperation(),
                new RenameClassOperation(),
                new PersistentTypeAttributesOperation());
        }

        public IList<IBatchOperation> GetPropertyBatchOperations()
        {
            return this.WithDataContainer(
                new ChangeMemberAccessModifierOperation(),
                new ChangeDataAccessKindOperation(),
                new ChangeClrTypeOperation(() => this.GetList<Type>(ValidationDataKeys.ClrTypes)),
                new ChangeSqlTypeOperation(() => this.GetList<string>(ValidationDataKeys.SqlTypes)),
                new ChangeIsBackendCalculatedOperation(),
                new ChangeIsBackendVersionOperation(),
                new ChangeLoadingBehaviorAction(),
                new ChangeIsManagedOperation(),
                new ChangeIsVersionOperation(),
                new ChangeIsIdentityModelOperation(),
                new ChangeIsPrimaryKeyOperation(),
                new ChangeNullabilityOperation(),
                new ChangeHasDefaultValueOperation(),
                new ChangeLengthOperation(),
                new ChangeScaleOperation(),
                new ChangeConverterOperation(),
                new RenamePropertyOperation(),
                new RenameFieldOperation(),
                new MetaMemberTypeAttributesOperation());
        }

        /// <summary>Hands each operation the data container, through which the changes are reported.</summary>
        private IList<IBatchOperation> WithDataContainer(params ResolutionActionBase[] operations)
        {
            foreach (ResolutionActionBase operation in operations)
            {
                operation.DataContainer = this.dataContainer;
            }
            return operations.Cast<IBatchOperation>().ToList();
        }

        private IEnumerable<T> GetList<T>(string key)
        {
            return this.dataContainer.GetData<IEnumerable<T>>(key) ?? Enumerable.Empty<T>();
        }
    }
}
