// Stands in for the data-access runtime's schema comparison result: a tree of change entries
// (an item added, removed or updated) with their attribute details.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.OpenAccess.Metadata
{
    public abstract class ChangeSetItem
    {
        protected ChangeSetItem(IMetaItemAttribute attribute, ChangeType changeType)
        {
            this.Attribute = attribute;
            this.ChangeType = changeType;
        }

        public IMetaItemAttribute Attribute { get; set; }

        public ChangeType ChangeType { get; set; }
    }

    public class ChangeSetDetail : ChangeSetItem
    {
        public ChangeSetDetail(IMetaItemAttribute attribute, IMetaItemAttribute otherAttribute, ChangeType changeType)
            : base(attribute, changeType)
        {
            this.OtherAttribute = otherAttribute;
        }

        public IMetaItemAttribute OtherAttribute { get; set; }
    }

    public class ChangeSetEntry : ChangeSetItem
    {
        private readonly Children childrenChanges;
        private readonly List<ChangeSetDetail> changes = new List<ChangeSetDetail>();

        public ChangeSetEntry(IMetaItemAttribute attribute, MetaItem toItem, MetaItem fromItem, ChangeType changeType)
            : base(attribute, changeType)
        {
            this.ToItem = toItem;
            this.FromItem = fromItem;
            this.childrenChanges = new Children(this);
        }

        /// <summary>The entry's children: an entry added to them has the entry as its parent.</summary>
        private sealed class Children : Collection<ChangeSetEntry>
        {
            private readonly ChangeSetEntry parent;

            public Children(ChangeSetEntry parent)
            {
                this.parent = parent;
            }

            protected override void InsertItem(int index, ChangeSetEntry item)
            {
                item.Parent = this.parent;
                base.InsertItem(index, item);
            }
        }

        public MetaItem ToItem { get; set; }

        public MetaItem FromItem { get; set; }

        public ChangeSetEntry Parent { get; private set; }

        public IList<ChangeSetEntry> ChildrenChanges
        {
            get { return this.childrenChanges; }
        }

        public IList<ChangeSetDetail> Changes
        {
            get { return this.changes; }
        }

        public void AddChild(ChangeSetEntry child)
        {
            this.childrenChanges.Add(child);
        }

        /// <summary>Turns the entry into another kind of change against a new target item.</summary>
        public void ChangeOperation(ChangeType changeType, MetaItem toItem)
        {
            this.ChangeType = changeType;
            this.ToItem = toItem;
        }
    }
}
