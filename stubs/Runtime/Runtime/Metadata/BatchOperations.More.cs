// Stands in for the rest of the data-access runtime's batch operations that the model operations
// dialog registers views for: value choices, typed-in values, renames by naming rules and custom
// attributes added to or removed from the picked classes or properties.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Metadata
{
    internal static class BatchOps
    {
        /// <summary>Runs the setting; true, for operations that count the items they changed.</summary>
        internal static bool Do(Action action)
        {
            action();
            return true;
        }

        /// <summary>
        /// Makes the change, then tells the model of it through the model-changed action kept in the
        /// provider's data container, unless the run is a test run; the action's argument is the
        /// designer's own type, so it is made from the action's parameter. True, as Do.
        /// </summary>
        internal static bool Report(IBatchOperation operation, IStoreDataContainer data, MetaItem item, MetadataConstants key, object oldValue, Action change, object newValue)
        {
            change();
            Delegate action = operation.SuppressUpdateNotifications || data == null ? null : data.GetData<Delegate>(ValidationDataKeys.ModelChangedAction);
            if (action != null)
            {
                object args = Activator.CreateInstance(action.Method.GetParameters()[0].ParameterType);
                Type type = args.GetType();
                type.GetProperty("MetaItem").SetValue(args, item);
                type.GetProperty("MetaItemAttributeKey").SetValue(args, key);
                type.GetProperty("OldValue").SetValue(args, oldValue);
                type.GetProperty("NewValue").SetValue(args, newValue);
                action.DynamicInvoke(args);
            }
            return true;
        }
    }

    /// <summary>A choice operation whose setting is given as a delegate.</summary>
    public abstract class BatchSetOperation<TItem, TValue> : BatchOperationBase<TItem, TValue> where TItem : MetaItem
    {
        private readonly Func<TItem, TValue, bool> apply;

        protected BatchSetOperation(string name, string description, Func<IEnumerable<TValue>> choices, Func<TItem, TValue, bool> apply)
            : base(name, description, choices)
        {
            this.apply = apply;
        }

        /// <summary>Sets the value through set and reports the change under key.</summary>
        protected BatchSetOperation(string name, string description, Func<IEnumerable<TValue>> choices, MetadataConstants key, Func<TItem, TValue> get, Action<TItem, TValue> set)
            : base(name, description, choices)
        {
            this.apply = (i, v) => BatchOps.Report(this, this.DataContainer, i, key, get(i), () => set(i, v), v);
        }

        protected static IEnumerable<bool> Flags()
        {
            return new[] { true, false };
        }

        /// <summary>Sets a value on the column a property maps to; false when it maps to none.</summary>
        protected static Func<MetaPrimitiveMember, TValue, bool> OnColumn(Action<MetaColumn, TValue> set)
        {
            return (m, v) => m.Column != null && BatchOps.Do(() => set(m.Column, v));
        }

        protected override bool Apply(TItem item, TValue value)
        {
            return this.apply(item, value);
        }
    }

    public class ChangeConcurrencyControlOperation : BatchSetOperation<MetaPersistentType, OptimisticConcurrencyControlStrategy>
    {
        public ChangeConcurrencyControlOperation()
            : base("Change concurrency control", "Sets the concurrency control mechanism of the classes.", EnumValues, MetadataConstants.MetaTypeConcurrencyControl, t => t.OptimisticConcurrencyControlStrategy, (t, v) => t.OptimisticConcurrencyControlStrategy = v)
        {
        }
    }

    public class ChangeUpdateSchemaOperation : BatchSetOperation<MetaPersistentType, bool>
    {
        public ChangeUpdateSchemaOperation()
            : base("Change update schema", "Sets whether the schema of the classes is updated.", Flags, MetadataConstants.MetaPersistentTypeShouldUpdateSchema, t => t.ShouldUpdateSchema, (t, v) => t.ShouldUpdateSchema = v)
        {
        }
    }

    public class ChangeLoadingBehaviorAction : BatchSetOperation<MetaMember, LoadBehavior>
    {
        public ChangeLoadingBehaviorAction()
            : base("Change loading behavior", "Sets how the properties are loaded.", EnumValues, MetadataConstants.MetaMemberLoadingBehavior, m => m.LoadingBehavior, (m, v) => m.LoadingBehavior = v)
        {
        }
    }

    public class ChangeIsManagedOperation : BatchSetOperation<MetaNavigationMember, bool>
    {
        public ChangeIsManagedOperation()
            : base("Change IsManaged", "Sets whether the navigation properties are managed.", Flags, MetadataConstants.MetaMemberIsManaged, m => m.IsManaged, (m, v) => m.IsManaged = v)
        {
        }
    }

    public class ChangeIsVersionOperation : BatchSetOperation<MetaPrimitiveMember, bool>
    {
        public ChangeIsVersionOperation()
            : base("Change IsVersion", "Marks the properties as version properties or not.", Flags, MetadataConstants.MetaPrimitiveMemberIsVersion, m => m.IsVersion, (m, v) => m.IsVersion = v)
        {
        }
    }

    public class ChangeIsIdentityModelOperation : BatchSetOperation<MetaPrimitiveMember, bool>
    {
        public ChangeIsIdentityModelOperation()
            : base("Change IsIdentity", "Marks the properties as identity properties or not.", Flags, MetadataConstants.MetaPrimitiveMemberIdField, m => m.IsIdentity, (m, v) => MetadataWorker.SetIdPropertyToMetaMember(m, v))
        {
        }
    }

    public class ChangeIsPrimaryKeyOperation : BatchSetOperation<MetaPrimitiveMember, bool>
    {
        public ChangeIsPrimaryKeyOperation()
            : base("Change IsPrimaryKey", "Marks the columns of the properties as primary key columns or not.", Flags, OnColumn((c, v) => c.IsPrimaryKey = v))
        {
        }
    }

    public class ChangeNullabilityOperation : BatchSetOperation<MetaPrimitiveMember, bool>
    {
        public ChangeNullabilityOperation()
            : base("Change IsNullable", "Sets whether the columns of the properties allow nulls.", Flags, OnColumn((c, v) => c.IsNullable = v))
        {
        }
    }

    public class ChangeHasDefaultValueOperation : BatchSetOperation<MetaPrimitiveMember, bool>
    {
        public ChangeHasDefaultValueOperation()
            : base("Change HasDefaultValue", "Sets whether the columns of the properties have a default value.", Flags, OnColumn((c, v) => c.HasDefaultValue = v))
        {
        }
    }

    /// <summary>Sets one typed-in value on every item of type <typeparamref name="TItem"/>.</summary>
    public abstract class BatchInputOperation<TItem, TValue> : ResolutionActionBase, IBatchOperation where TItem : MetaItem
    {
        private readonly Func<TItem, TValue, bool> apply;

        protected BatchInputOperation(string name, string description, Func<TItem, TValue, bool> apply)
            : base(description)
        {
            this.Name = name;
            this.apply = apply;
        }

        public string Name { get; private set; }

        public IEnumerable<MetaItem> MetaItems { get; set; }

        public bool SuppressUpdateNotifications { get; set; }

        public Func<MetadataContainer> GetDefaultMappingAction { get; set; }

        public int ItemsAffected { get; private set; }

        protected abstract TValue Value { get; }

        public override bool CanExecute
        {
            get { return this.MetaItems != null && this.Error == null; }
        }

        /// <summary>No check of its own (the base's asks CanExecute, which asks this); subclasses add theirs.</summary>
        public override string Error
        {
            get { return null; }
        }

        public override void Execute()
        {
            this.ItemsAffected = this.MetaItems.OfType<TItem>().Count(i => this.Apply(i, this.Value));
        }

        protected virtual bool Apply(TItem item, TValue value)
        {
            return this.apply(item, value);
        }
    }

    public abstract class BatchIntOperation : BatchInputOperation<MetaPrimitiveMember, int>, IItemWithMissingIntValue
    {
        protected BatchIntOperation(string name, string description, Action<MetaColumn, int> set)
            : base(name, description, (m, v) => m.Column != null && BatchOps.Do(() => set(m.Column, v)))
        {
        }

        public int? IntValue { get; set; }

        protected override int Value
        {
            get { return this.IntValue.GetValueOrDefault(); }
        }

        public override string Error
        {
            get { return this.IntValue < 0 ? "The value cannot be negative." : null; }
        }
    }

    public class ChangeLengthOperation : BatchIntOperation
    {
        public ChangeLengthOperation()
            : base("Change length", "Sets the length of the columns of the properties.", (c, v) => c.Length = v)
        {
        }
    }

    public class ChangeScaleOperation : BatchIntOperation
    {
        public ChangeScaleOperation()
            : base("Change scale", "Sets the scale of the columns of the properties.", (c, v) => c.Scale = v)
        {
        }
    }

    /// <summary>
    /// True maps the classes' insert, update and delete to the stored procedures the default mapping
    /// gives them; false maps them to none.
    /// </summary>
    public class ChangeProcedureMappingOperation : BatchOperationBase<MetaPersistentType, bool>
    {
        public ChangeProcedureMappingOperation()
            : base("Change procedure mapping", "Sets whether the classes use stored procedures.", () => new[] { true, false })
        {
        }

        protected override bool Apply(MetaPersistentType item, bool value)
        {
            if (item.Table == null)
            {
                return false;
            }
            MetadataContainer defaults = value && this.GetDefaultMappingAction != null ? this.GetDefaultMappingAction() : null;
            MetaPersistentType mapped = defaults == null ? null : defaults.PersistentTypes.FirstOrDefault(t => t.FullName == item.FullName);
            foreach (CUDOperation operation in new[] { CUDOperation.Insert, CUDOperation.Update, CUDOperation.Delete })
            {
                MetadataWorker.SetMetaStoredProcedureMappingForClass(item, mapped == null ? null : MetadataWorker.GetMetaStoredProcedureMappingForClass(mapped, operation), operation);
            }
            return true;
        }
    }

    public abstract class BatchNameOperation<TItem> : BatchInputOperation<TItem, string>, IItemWithMissingNameAction where TItem : MetaItem
    {
        protected BatchNameOperation(string name, string description, Func<TItem, string, bool> apply)
            : base(name, description, apply)
        {
        }

        public string ItemName { get; set; }

        protected override string Value
        {
            get { return this.ItemName; }
        }

        public string ErrorMessage
        {
            get { return this.Error; }
        }
    }

    public class ChangeNamespaceOperation : BatchNameOperation<MetaPersistentType>
    {
        public ChangeNamespaceOperation()
            : base("Change namespace", "Moves the classes to another namespace.", null)
        {
        }

        protected override bool Apply(MetaPersistentType item, string value)
        {
            return BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeNamespace, item.Namespace, () => item.Namespace = value, value);
        }

        public override string Error
        {
            get { return NamingStrategyUtilities.IsInvalidNamespace(this.ItemName ?? string.Empty, null) ? "'" + this.ItemName + "' is not a valid namespace." : null; }
        }
    }

    /// <summary>Sets the converter of the columns the properties map to; an empty name clears it.</summary>
    public class ChangeConverterOperation : BatchNameOperation<MetaPrimitiveMember>
    {
        public ChangeConverterOperation()
            : base("Change converter", "Sets the converter of the columns of the properties.", (m, v) => m.Column != null && BatchOps.Do(() => m.Column.Converter = string.IsNullOrEmpty(v) ? null : v))
        {
        }
    }

    /// <summary>Renames the picked items by applying naming rules to their names.</summary>
    public interface IRenameOperation : IBatchOperation
    {
        NamingRules NamingRules { get; }
    }

    public abstract class RenameOperation<TItem> : BatchInputOperation<TItem, RenameOperation<TItem>>, IRenameOperation where TItem : MetaItem
    {
        private readonly MetadataConstants key;
        private readonly Func<TItem, string> get;
        private readonly Action<TItem, string> set;

        protected RenameOperation(string name, string description, MetadataConstants key, Func<TItem, string> get, Action<TItem, string> set)
            : base(name, description, (i, operation) => operation.Rename(i))
        {
            this.NamingRules = new NamingRules();
            this.key = key;
            this.get = get;
            this.set = set;
        }

        public NamingRules NamingRules { get; private set; }

        protected override RenameOperation<TItem> Value
        {
            get { return this; }
        }

        private bool Rename(TItem item)
        {
            string name = this.get(item);
            string renamed = DefaultNamingStrategy.ApplyNamingRules(this.NamingRules, name);
            if (string.IsNullOrEmpty(name) || renamed == name)
            {
                return false;
            }
            return BatchOps.Report(this, this.DataContainer, item, this.key, name, () => this.set(item, renamed), renamed);
        }
    }

    public class RenameClassOperation : RenameOperation<MetaPersistentType>
    {
        public RenameClassOperation()
            : base("Rename classes", "Renames the classes by the naming rules.", MetadataConstants.MetaTypeName, t => t.Name, (t, n) => t.Name = n)
        {
        }
    }

    public class RenamePropertyOperation : RenameOperation<MetaMember>
    {
        public RenamePropertyOperation()
            : base("Rename properties", "Renames the properties by the naming rules.", MetadataConstants.MetaMemberPropertyName, m => m.PropertyName, (m, n) => m.PropertyName = n)
        {
        }
    }

    public class RenameFieldOperation : RenameOperation<MetaMember>
    {
        public RenameFieldOperation()
            : base("Rename fields", "Renames the fields by the naming rules.", MetadataConstants.MetaTypeMemberName, m => m.Name, (m, n) => m.Name = n)
        {
        }
    }

    /// <summary>Adds a custom attribute to the picked items, or removes one (or all) from them.</summary>
    public interface ICustomAttributeModelOperation : IBatchOperation
    {
        MetaCustomAttribute CustomAttribute { get; set; }

        bool IsInAddMode { get; set; }

        bool AllowMultiple { get; set; }

        bool RemoveAll { get; set; }

        string ToBeDeletedName { get; set; }

        string ToBeDeletedNamespace { get; set; }
    }

    public abstract class CustomAttributesOperation<TItem> : BatchInputOperation<TItem, object>, ICustomAttributeModelOperation where TItem : MetaItem, ICustomAttributable
    {
        protected CustomAttributesOperation(string name, string description)
            : base(name, description, null)
        {
        }

        public MetaCustomAttribute CustomAttribute { get; set; }

        public bool IsInAddMode { get; set; }

        public bool AllowMultiple { get; set; }

        public bool RemoveAll { get; set; }

        public string ToBeDeletedName { get; set; }

        public string ToBeDeletedNamespace { get; set; }

        protected override object Value
        {
            get { return null; }
        }

        public override bool CanExecute
        {
            get { return this.MetaItems != null && (this.IsInAddMode ? this.CustomAttribute != null : this.RemoveAll || this.ToBeDeletedName != null); }
        }

        /// <summary>
        /// In add mode an attribute replaces those of its name unless several are allowed; else the
        /// named attribute (or every one) is removed.
        /// </summary>
        public override void Execute()
        {
            foreach (TItem item in this.MetaItems.OfType<TItem>())
            {
                IList<MetaCustomAttribute> attributes = item.CustomAttributes;
                List<MetaCustomAttribute> old = attributes.ToList();
                foreach (MetaCustomAttribute a in old)
                {
                    if (this.IsInAddMode ? !this.AllowMultiple && a.Name == this.CustomAttribute.Name && a.Namespace == this.CustomAttribute.Namespace
                                         : this.RemoveAll || (a.Name == this.ToBeDeletedName && a.Namespace == this.ToBeDeletedNamespace))
                    {
                        attributes.Remove(a);
                    }
                }
                if (this.IsInAddMode)
                {
                    attributes.Add(this.CustomAttribute);
                }
                BatchOps.Report(this, this.DataContainer, item, MetadataConstants.MetaTypeCustomAttributes, old, () => { }, attributes);
            }
        }
    }

    public class PersistentTypeAttributesOperation : CustomAttributesOperation<MetaPersistentType>
    {
        public PersistentTypeAttributesOperation()
            : base("Custom attributes", "Adds or removes custom attributes of the classes.")
        {
        }
    }

    public class MetaMemberTypeAttributesOperation : CustomAttributesOperation<MetaMember>
    {
        public MetaMemberTypeAttributesOperation()
            : base("Custom attributes", "Adds or removes custom attributes of the properties.")
        {
        }
    }
}
