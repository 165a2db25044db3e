// Stands in for the data-access runtime's metadata model: the base of every model item, its
// key/value attributes and the owned collections that keep parent/child links both ways.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.OpenAccess.Metadata
{
    public enum MetaAttributeKind
    {
        Simple,
        MetaItem,
        Collection,
        Hidden,
    }

    public interface IMetaItemAttribute
    {
        MetadataConstants Key { get; }
        object Value { get; set; }
        MetaAttributeKind Kind { get; }
    }

    public class MetaItemAttribute : IMetaItemAttribute
    {
        public MetaItemAttribute(MetadataConstants key, object value, MetaAttributeKind kind)
        {
            this.Key = key;
            this.Value = value;
            this.Kind = kind;
        }

        public MetadataConstants Key { get; private set; }

        public object Value { get; set; }

        public MetaAttributeKind Kind { get; private set; }
    }

    public abstract class MetaItem
    {
        public const MetadataConstants TablesMetadataFolder = MetadataConstants.Table;

        private readonly List<IMetaItemAttribute> metaDataProperties = new List<IMetaItemAttribute>();
        private MetaItem parent;

        protected MetaItem()
        {
            this.Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        public virtual string Name { get; set; }

        public string Description { get; set; }

        public string AssemblyQualifiedName { get; set; }

        public bool UseDefaultMapping { get; set; }

        public IList<IMetaItemAttribute> MetaDataProperties
        {
            get { return this.metaDataProperties; }
        }

        public IMetaItemAttribute FindAttributeByKey(MetadataConstants key)
        {
            return this.metaDataProperties.Find(a => a.Key == key);
        }

        public MetaItem GetParent()
        {
            return this.parent;
        }

        internal virtual void SetParent(MetaItem owner)
        {
            this.parent = owner;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>A list of items owned by one item: adding sets the child's owner, removing clears it.</summary>
    public class MetaItemCollection<T> : Collection<T>
    {
        private readonly Action<T, bool> link;

        public MetaItemCollection(Action<T, bool> link)
        {
            this.link = link;
        }

        /// <summary>A list whose items have this owner as parent; an item added here leaves the list of its former owner.</summary>
        internal static MetaItemCollection<T> OwnedBy(MetaItem owner, Func<MetaItem, ICollection<T>> listOf)
        {
            return new MetaItemCollection<T>((item, added) =>
            {
                MetaItem child = (MetaItem)(object)item;
                MetaItem former = child.GetParent();
                if (added)
                {
                    if (former != null && former != owner)
                    {
                        listOf(former).Remove(item);
                    }
                    child.SetParent(owner);
                }
                else if (former == owner)
                {
                    child.SetParent(null);
                }
            });
        }

        /// <summary>A list given in place of an owned one: its items, owned by none until set on an owner.</summary>
        public static implicit operator MetaItemCollection<T>(List<T> items)
        {
            MetaItemCollection<T> collection = new MetaItemCollection<T>((item, added) => { });
            items.ForEach(collection.Add);
            return collection;
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in new List<T>(items))
            {
                this.Add(item);
            }
        }

        /// <summary>An item already in the list (set on its owner first) is not added a second time.</summary>
        protected override void InsertItem(int index, T item)
        {
            if (this.Contains(item))
            {
                return;
            }
            base.InsertItem(index, item);
            this.link(item, true);
        }

        protected override void SetItem(int index, T item)
        {
            this.link(this[index], false);
            base.SetItem(index, item);
            this.link(item, true);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            this.link(item, false);
        }

        protected override void ClearItems()
        {
            List<T> items = new List<T>(this);
            base.ClearItems();
            items.ForEach(i => this.link(i, false));
        }
    }
}
