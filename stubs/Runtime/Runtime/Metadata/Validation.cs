// Stands in for the data-access runtime's model validation: rules that check a metadata
// container, the details they report, and the resolution actions that fix what they find.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Metadata
{
    public enum ValidationDetailType
    {
        Error,
        Warning,
    }

    public enum ResolutionActionKind
    {
        Automatic,
        Manual,
    }

    /// <summary>Something that fixes a validation problem, possibly after the user supplied a value.</summary>
    public interface IResolutionAction
    {
        string Description { get; }

        /// <summary>Manual when the user has to supply something first, else automatic.</summary>
        ResolutionActionKind Kind { get; }

        bool NeedsUserInput { get; }

        /// <summary>What is wrong with the input given so far, or null.</summary>
        string Error { get; }

        bool CanExecute { get; }

        void Execute();

        void Reset();
    }

    public interface IItemWithMissingNameAction : IResolutionAction
    {
        string ItemName { get; set; }

        string ErrorMessage { get; }
    }

    public interface IItemWithMissingIntValue : IResolutionAction
    {
        int? IntValue { get; set; }
    }

    public interface IItemWithMissingBoolValue
    {
        bool BoolValue { get; set; }

        bool EnableSelection { get; }
    }

    public interface IItemRequiresSelectionAction : IResolutionAction
    {
        IList<ComboBoxItem> AvailableItems { get; }

        ComboBoxItem SelectedItem { get; set; }
    }

    public interface IItemRequiresMultipleSelectionAction : IResolutionAction
    {
        IList<ComboBoxItem> AvailableItems { get; }

        IList<ComboBoxItem> SelectedItems { get; }
    }

    public interface IValidationDetail
    {
        string Message { get; }

        ValidationDetailType Type { get; }

        IEnumerable<IResolutionAction> Actions { get; }
    }

    public interface IValidationResult
    {
        bool IsValid { get; }

        IList<IValidationDetail> Details { get; }
    }

    public interface IValidationRule
    {
        void SetDataContainer(IStoreDataContainer dataContainer);

        void SetMetadataContainer(MetadataContainer container);

        IValidationResult Validate(MetaItem item);
    }

    public interface IValidationRuleProvider
    {
        IEnumerable<IValidationRule> GetRules();
    }

    public class ValidationDetail : IValidationDetail
    {
        public ValidationDetail(ValidationDetailType type, string message, MetaItem item, params IResolutionAction[] actions)
        {
            this.Type = type;
            this.Message = message;
            this.Item = item;
            this.Actions = actions;
        }

        public string Message { get; private set; }

        public ValidationDetailType Type { get; private set; }

        public MetaItem Item { get; private set; }

        public IEnumerable<IResolutionAction> Actions { get; private set; }
    }

    public class ValidationResult : IValidationResult
    {
        private readonly List<IValidationDetail> details = new List<IValidationDetail>();

        /// <summary>Valid when no detail is an error.</summary>
        public bool IsValid
        {
            get { return !this.details.Any(d => d.Type == ValidationDetailType.Error); }
        }

        public IList<IValidationDetail> Details
        {
            get { return this.details; }
        }
    }

    public abstract class ValidationRuleBase : IValidationRule
    {
        protected IStoreDataContainer DataContainer { get; private set; }

        protected MetadataContainer Container { get; private set; }

        public void SetDataContainer(IStoreDataContainer dataContainer)
        {
            this.DataContainer = dataContainer;
        }

        public void SetMetadataContainer(MetadataContainer container)
        {
            this.Container = container;
        }

        public IValidationResult Validate(MetaItem item)
        {
            ValidationResult result = new ValidationResult();
            this.Check(item, result.Details);
            return result;
        }

        protected abstract void Check(MetaItem item, IList<IValidationDetail> details);
    }

    /// <summary>Relational items need a name; the fix asks for one.</summary>
    public class MissingNameValidationRule : ValidationRuleBase
    {
        protected override void Check(MetaItem item, IList<IValidationDetail> details)
        {
            if (string.IsNullOrEmpty(item.Name) && (item is MetaTable || item is MetaColumn || item is MetaConstraint || item is MetaIndex || item is MetaStoredProcedure || item is MetaStoredProcedureParameter))
            {
                Type actionType = typeof(ItemWithMissingNameAction<>).MakeGenericType(item.GetType() == typeof(MetaView) ? typeof(MetaTable) : item.GetType());
                IResolutionAction action = (IResolutionAction)Activator.CreateInstance(actionType, item);
                details.Add(new ValidationDetail(ValidationDetailType.Error, "The " + item.GetType().Name + " has no name.", item, action));
            }
        }
    }

    /// <summary>A mapped persistent type needs identity members; the fix picks one of its primitive members.</summary>
    public class IdentityValidationRule : ValidationRuleBase
    {
        protected override void Check(MetaItem item, IList<IValidationDetail> details)
        {
            MetaPersistentType type = item as MetaPersistentType;
            if (type != null && type.BaseType == null && type.Table != null && MetadataWorker.GetIdentityMembers(type).Count == 0)
            {
                ItemRequiresSelectionAction<MetaPersistentType, MetaPrimitiveMember> action = new ItemRequiresSelectionAction<MetaPersistentType, MetaPrimitiveMember>(
                    type,
                    MetadataWorker.GetPrimitiveMembers(type),
                    (t, m) => MetadataWorker.SetIdPropertyToMetaMember(m, true),
                    "Select the identity member");
                details.Add(new ValidationDetail(ValidationDetailType.Error, "The persistent type '" + type.FullName + "' has no identity member.", type, action));
            }
        }
    }

    /// <summary>A foreign-key association needs key parts whose columns belong to the source type's table.</summary>
    public class ForeignKeyAssociationValidationRule : ValidationRuleBase
    {
        private readonly bool checkColumns;

        public ForeignKeyAssociationValidationRule(bool checkColumns)
        {
            this.checkColumns = checkColumns;
        }

        protected override void Check(MetaItem item, IList<IValidationDetail> details)
        {
            MetaForeignKeyAssociation association = item as MetaForeignKeyAssociation;
            if (association == null)
            {
                return;
            }
            if (association.AssociationParts.Count == 0)
            {
                details.Add(new ValidationDetail(ValidationDetailType.Error, "The association '" + association.Name + "' has no foreign key columns.", association));
                return;
            }
            MetaPersistentType source = association.Source as MetaPersistentType;
            if (this.checkColumns && source != null && source.Table != null
                && association.AssociationParts.Any(p => p.ForeignKeyColumn != null && p.ForeignKeyColumn.Table != source.Table))
            {
                details.Add(new ValidationDetail(ValidationDetailType.Error, "A foreign key column of the association '" + association.Name + "' is not in the table of '" + source.FullName + "'.", association));
            }
        }
    }

    /// <summary>A join-table association needs its join table; the fix picks one of the container's tables.</summary>
    public class JoinTableAssociationValidationRule : ValidationRuleBase
    {
        private readonly bool checkColumns;

        public JoinTableAssociationValidationRule(bool checkColumns)
        {
            this.checkColumns = checkColumns;
        }

        protected override void Check(MetaItem item, IList<IValidationDetail> details)
        {
            MetaJoinTableAssociation association = item as MetaJoinTableAssociation;
            if (association == null)
            {
                return;
            }
            if (association.JoinTable == null)
            {
                IEnumerable<MetaTable> tables = this.Container == null ? Enumerable.Empty<MetaTable>() : this.Container.Tables;
                details.Add(new ValidationDetail(ValidationDetailType.Error, "The association '" + association.Name + "' has no join table.", association,
                    new ItemRequiresSelectionAction<MetaJoinTableAssociation, MetaTable>(association, tables, (a, t) => a.JoinTable = t, "Select the join table")));
            }
            else if (this.checkColumns && association.AssociationParts.Any(p => p.ForeignKeyColumn != null && p.ForeignKeyColumn.Table != association.JoinTable))
            {
                details.Add(new ValidationDetail(ValidationDetailType.Error, "A column of the association '" + association.Name + "' is not in its join table.", association));
            }
        }
    }

    public class DefaultValidationRuleProvider : IValidationRuleProvider
    {
        /// <summary>Called after a rule's fix changed the model.</summary>
        public Delegate ModelChangedAction { get; set; }

        public IEnumerable<IValidationRule> GetRules()
        {
            return new IValidationRule[] { new MissingNameValidationRule(), new IdentityValidationRule(), new ForeignKeyAssociationValidationRule(true), new JoinTableAssociationValidationRule(true) };
        }
    }

    /// <summary>Runs the provider's rules over every item of a container and collects their details.</summary>
    public class MetaModelValidation
    {
        public IValidationRuleProvider ValidationRuleProvider { get; set; }

        public IStoreDataContainer DataContainer { get; set; }

        public IValidationResult Validate(MetadataContainer container)
        {
            ValidationResult result = new ValidationResult();
            List<IValidationRule> rules = (this.ValidationRuleProvider ?? new DefaultValidationRuleProvider()).GetRules().ToList();
            foreach (IValidationRule rule in rules)
            {
                rule.SetDataContainer(this.DataContainer);
                rule.SetMetadataContainer(container);
            }
            IEnumerable<MetaItem> items = container.PersistentTypes.Cast<MetaItem>()
                .Concat(container.PersistentTypes.SelectMany(t => t.Members))
                .Concat(container.Associations)
                .Concat(container.Tables).Concat(container.Views)
                .Concat(container.Tables.SelectMany(t => t.Columns.Cast<MetaItem>().Concat(t.Constraints).Concat(t.Indexes)))
                .Concat(container.StoredProcedures)
                .Concat(container.StoredProcedures.SelectMany(p => p.Parameters));
            foreach (MetaItem item in items.ToList())
            {
                foreach (IValidationRule rule in rules)
                {
                    foreach (IValidationDetail detail in rule.Validate(item).Details)
                    {
                        result.Details.Add(detail);
                    }
                }
            }
            return result;
        }
    }
}

namespace Telerik.OpenAccess.Metadata.Validation
{
    /// <summary>An entry of a choice list: the value and the text shown for it.</summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(object item, string itemName)
        {
            this.Item = item;
            this.ItemName = itemName;
        }

        public object Item { get; private set; }

        public string ItemName { get; private set; }

        public string TooltipText { get; set; }

        public override string ToString()
        {
            return this.ItemName;
        }
    }

    public abstract class ResolutionActionBase : IResolutionAction
    {
        protected ResolutionActionBase(string description)
        {
            this.Description = description;
        }

        public string Description { get; private set; }

        /// <summary>The data container of the provider that offers the action; its model-changed action hears of each change.</summary>
        internal IStoreDataContainer DataContainer { get; set; }

        public virtual bool NeedsUserInput
        {
            get { return true; }
        }

        public ResolutionActionKind Kind
        {
            get { return this.NeedsUserInput ? ResolutionActionKind.Manual : ResolutionActionKind.Automatic; }
        }

        public virtual string Error
        {
            get { return this.CanExecute ? null : "A value is required."; }
        }

        public abstract bool CanExecute { get; }

        public abstract void Execute();

        public virtual void Reset()
        {
        }
    }

    /// <summary>Asks for a name for an item that lacks one (or has an invalid one) and sets it.</summary>
    public class ItemWithMissingNameAction<TItem> : ResolutionActionBase, IItemWithMissingNameAction where TItem : MetaItem
    {
        public ItemWithMissingNameAction(TItem item)
            : this(item, "Enter a name")
        {
        }

        public ItemWithMissingNameAction(TItem item, string description)
            : base(description)
        {
            this.Item = item;
            this.Reset();
        }

        public TItem Item { get; private set; }

        public string ItemName { get; set; }

        public string ErrorMessage
        {
            get { return string.IsNullOrEmpty(this.ItemName) ? "A name is required." : null; }
        }

        public override string Error
        {
            get { return this.ErrorMessage; }
        }

        public override bool CanExecute
        {
            get { return this.ErrorMessage == null; }
        }

        public override void Execute()
        {
            this.Apply(this.ItemName);
        }

        public override void Reset()
        {
            this.ItemName = this.Item == null ? null : this.Item.Name;
        }

        protected virtual void Apply(string name)
        {
            this.Item.Name = name;
        }
    }

    public class RenameMetaItemAction : ItemWithMissingNameAction<MetaItem>
    {
        public RenameMetaItemAction(MetaItem item)
            : base(item, "Rename")
        {
        }
    }

    public class MetaTypeWithNameIssuesAction : ItemWithMissingNameAction<MetaType>
    {
        public MetaTypeWithNameIssuesAction(MetaType item)
            : base(item, "Enter a valid type name")
        {
        }
    }

    public class MetaTypeWithNamespaceIssuesAction : ItemWithMissingNameAction<MetaType>
    {
        public MetaTypeWithNamespaceIssuesAction(MetaType item)
            : base(item, "Enter a valid namespace")
        {
            this.ItemName = item.Namespace;
        }

        public override void Reset()
        {
            this.ItemName = this.Item == null ? null : this.Item.Namespace;
        }

        protected override void Apply(string name)
        {
            this.Item.Namespace = name;
        }
    }

    public class MetaMemberWithInvalidNameAction : ItemWithMissingNameAction<MetaMember>
    {
        public MetaMemberWithInvalidNameAction(MetaMember item)
            : base(item, "Enter a valid field name")
        {
        }
    }

    public class MetaMemberWithInvalidPropertyNameAction : ItemWithMissingNameAction<MetaMember>
    {
        public MetaMemberWithInvalidPropertyNameAction(MetaMember item)
            : base(item, "Enter a valid property name")
        {
        }

        public override void Reset()
        {
            this.ItemName = this.Item == null ? null : this.Item.PropertyName;
        }

        protected override void Apply(string name)
        {
            this.Item.PropertyName = name;
        }
    }

    public class EnterDiscriminatorValueAction : ItemWithMissingNameAction<MetaPersistentType>
    {
        public EnterDiscriminatorValueAction(MetaPersistentType item)
            : base(item, "Enter a discriminator value")
        {
        }

        public override void Reset()
        {
            this.ItemName = this.Item == null ? null : this.Item.DiscriminatorValue;
        }

        protected override void Apply(string name)
        {
            this.Item.DiscriminatorValue = name;
        }
    }

    /// <summary>Offers a choice of values for an item and applies the chosen one.</summary>
    public class ItemRequiresSelectionAction<TItem, TSelection> : ResolutionActionBase, IItemRequiresSelectionAction
    {
        private readonly Action<TItem, TSelection> apply;
        private readonly List<ComboBoxItem> availableItems;

        public ItemRequiresSelectionAction(TItem item, IEnumerable<TSelection> choices, Action<TItem, TSelection> apply, string description)
            : base(description)
        {
            this.Item = item;
            this.apply = apply;
            this.availableItems = choices.Select(c => new ComboBoxItem(c, c is MetaItem ? ((MetaItem)(object)c).Name : Convert.ToString(c))).ToList();
        }

        public TItem Item { get; private set; }

        public IList<ComboBoxItem> AvailableItems
        {
            get { return this.availableItems; }
        }

        public ComboBoxItem SelectedItem { get; set; }

        public override bool CanExecute
        {
            get { return this.SelectedItem != null && this.SelectedItem.Item is TSelection; }
        }

        public override void Execute()
        {
            this.apply(this.Item, (TSelection)this.SelectedItem.Item);
        }

        public override void Reset()
        {
            this.SelectedItem = null;
        }
    }

    public class ItemRequiresMultipleSelectionAction<TItem, TSelection> : ResolutionActionBase, IItemRequiresMultipleSelectionAction
    {
        private readonly Action<TItem, IList<TSelection>> apply;
        private readonly List<ComboBoxItem> availableItems;
        private readonly List<ComboBoxItem> selectedItems = new List<ComboBoxItem>();

        public ItemRequiresMultipleSelectionAction(TItem item, IEnumerable<TSelection> choices, Action<TItem, IList<TSelection>> apply, string description)
            : base(description)
        {
            this.Item = item;
            this.apply = apply;
            this.availableItems = choices.Select(c => new ComboBoxItem(c, c is MetaItem ? ((MetaItem)(object)c).Name : Convert.ToString(c))).ToList();
        }

        public TItem Item { get; private set; }

        public IList<ComboBoxItem> AvailableItems
        {
            get { return this.availableItems; }
        }

        public IList<ComboBoxItem> SelectedItems
        {
            get { return this.selectedItems; }
        }

        public override bool CanExecute
        {
            get { return this.selectedItems.Count > 0; }
        }

        public override void Execute()
        {
            this.apply(this.Item, this.selectedItems.Select(i => i.Item).OfType<TSelection>().ToList());
        }

        public override void Reset()
        {
            this.selectedItems.Clear();
        }
    }

    /// <summary>A fix that is made in an editor the UI opens for the item.</summary>
    public class ShowEditorResolutionAction<TItem> : ResolutionActionBase
    {
        public ShowEditorResolutionAction(TItem metaItem, string description)
            : base(description)
        {
            this.MetaItem = metaItem;
        }

        public TItem MetaItem { get; private set; }

        public override bool CanExecute
        {
            get { return false; }
        }

        public override void Execute()
        {
        }
    }
}
