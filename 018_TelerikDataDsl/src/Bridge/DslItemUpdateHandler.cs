using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl.Bridge
{
    /// <summary>
    /// Base class for update handler.
    /// </summary>
    /// <typeparam name="TDslItem">The OR designer element.</typeparam>
    /// <typeparam name="TRelationalItem">The relational meta item.</typeparam>
    /// <typeparam name="TConceptualItem">The conceptual meta item.</typeparam>
    public abstract class DslItemUpdateHandler<TDslItem, TRelationalItem, TConceptualItem>
        where TRelationalItem : MetaItem 
        where TConceptualItem : MetaItem 
    {
        #region Constructors

        /// <summary>
        /// Initialized a new instance of <typeparam name="DslItemUpdateHandler"></typeparam>.
        /// </summary>
        /// <param name="worker">The metadata worker.</param>
        public DslItemUpdateHandler(MetadataWorker worker)
        {
            this.worker = worker;
        }

        #endregion // Constructors

        #region Public properties

        /// <summary>
        /// Gets or sets the behavior when new metaitems are processed.
        /// </summary>
        public NewItemOptions NewItemOptions
        {
            get { return this.newItemOptions; }
            set { this.newItemOptions = value; }
        }

        #endregion // Public properties

        #region Protected properties

        protected MetadataWorker MetadataWorker
        {
            get { return this.worker; }
        }

        #endregion // Protected properties
        
        #region Algorithm

        /// <summary>
        /// Returns the first change entry that matches one of the relational items by ToItem or, if
        /// set, by FromItem. changedRelationalItem is set to the matched item, or to default when
        /// the list is empty or nothing matches.
        /// </summary>
        protected virtual ChangeSetEntry FindCorrespondingChangeEntry(
            List<ChangeSetEntry> changeEntries,
            List<TRelationalItem> relationalItems,
            out TRelationalItem changedRelationalItem)
        {
            // process IPK tables quicker, because their primary key parts have the same ID
            IComparer<MetaItem> itemsComparer = null;
            // An empty item list leaves the comparer null, so the method falls through and returns
            // null.
            if (relationalItems.Count > 0)
            {
                // the comparison is made as if both the ToItem and FromItem are related proxies
                // to a real database items normally this is not true, but if it happens the
                // difference is negligable for the result of the comparer (we only care for names,
                // paternity and ID)
                itemsComparer = MetaItemComparer.Instance;
            }

            if (itemsComparer != null)
            {
                // With a single item, a match on ToItem anywhere in the list is preferred over an
                // earlier match on FromItem. With several items, entries are scanned in order and
                // either side may match.
                if (relationalItems.Count == 1)
                {
                    TRelationalItem relationalItem = relationalItems[0];
                    // Set before the search, so it holds the item even when no entry is found and
                    // null is returned.
                    changedRelationalItem = relationalItem;
                    ChangeSetEntry entry = changeEntries.Find(
                        (ce) => { return itemsComparer.Compare(ce.ToItem, relationalItem) == 0; });

                    if (entry == null)
                    {
                        entry = changeEntries.Find(
                            (ce) => { return ce.FromItem != null && itemsComparer.Compare(ce.FromItem, relationalItem) == 0; });
                    }

                    return entry;
                }
                else
                {
                    foreach (ChangeSetEntry changeEntry in changeEntries)
                    {
                        foreach (TRelationalItem relationalItem in relationalItems)
                        {
                            if (itemsComparer.Compare(changeEntry.ToItem, relationalItem) == 0 ||
                                (changeEntry.FromItem != null && itemsComparer.Compare(changeEntry.FromItem, relationalItem) == 0))
                            {
                                changedRelationalItem = relationalItem;
                                return changeEntry;
                            }
                        }
                    }
                }
            }

            changedRelationalItem = default(TRelationalItem);

            return null;
        }

        public virtual void UpdateDslItems(ISortedChanges changes)
        {
            foreach (TConceptualItem conceptualItem in this.GetConceptualItems().ToList())
            {
                TRelationalItem relationalItem;
                ChangeSetEntry changeEntry = this.FindCorrespondingChangeEntry(changes.ChangedItems, this.GetRelationalItems(conceptualItem), out relationalItem);
                if (changeEntry == null)
                {
                    continue;
                }
                TDslItem dslItem = this.GetDslItem(conceptualItem);
                if (changeEntry.ChangeType == ChangeType.ChangedAndMoved)
                {
                    this.RemoveDslItem(dslItem, conceptualItem);
                    continue;
                }
                TConceptualItem oldConceptualItem = this.GetOldConceptualItem(relationalItem);
                List<MetadataConstants> userChangedProperties = this.UpdateConceptualItem(conceptualItem, oldConceptualItem, relationalItem);
                if (dslItem != null)
                {
                    this.UpdateDslItem(dslItem, conceptualItem, changeEntry, userChangedProperties);
                    this.UpdateChildDslItems(dslItem, conceptualItem, oldConceptualItem, changeEntry);
                }
            }
            if (!this.CanAddNewItem())
            {
                return;
            }
            foreach (ChangeSetEntry addedEntry in changes.AddedItems)
            {
                TRelationalItem relationalItem = this.FindAddedRelationalItem(addedEntry.ToItem as TRelationalItem);
                if (relationalItem == null)
                {
                    continue;
                }
                TConceptualItem conceptualItem = this.AddNewConceptualItem(relationalItem);
                if (conceptualItem != null)
                {
                    this.AddNewDslItem(conceptualItem);
                }
            }
        }

        /// <summary>
        /// Collects the added and changed entries for TRelationalItem found under the given entry.
        /// </summary>
        public static ISortedChanges GetSortedChanges(ChangeSetEntry changeEntry)
        {
            FindChangesForTypeVisitor<TRelationalItem> visitor = new FindChangesForTypeVisitor<TRelationalItem>();
            ChangeSetWorker.TraverseChangeSetEntry(changeEntry, visitor);

            return visitor;
        }

        private List<MetadataConstants> UpdateConceptualItem(
            TConceptualItem conceptualItem,
            TConceptualItem oldConceptualItem,
            TRelationalItem relationalItem)
        {
            List<MetadataConstants> changedProperties = new List<MetadataConstants>();

            // create a new conceptual item, which is not binded to the MetadataWorker context, 
            // so the naming procedure will generate new names which we can use to compare the old
            // ones for values chenged by the user
            TConceptualItem newConceptualItem = default(TConceptualItem);
            // The finally block always turns unique naming back on, even if the mapping throws, so
            // the shared naming strategy is never left off.
            this.worker.Context.NamingStrategy.GenerateUniqueNames = false;

            try
            {
                newConceptualItem = this.DefaultMapRelationalItem(relationalItem);
            }
            finally
            {
                this.worker.Context.NamingStrategy.GenerateUniqueNames = true;
            }

            // With no fresh mapping or no old item there is nothing to compare, so no attribute is
            // reported as user changed.
            if (newConceptualItem == null || oldConceptualItem == null)
            {
                return changedProperties;
            }

            foreach (IMetaItemAttribute attribute in conceptualItem.MetaDataProperties)
            {
                // A null attribute is looked up under the default key.
                MetadataConstants key = attribute != null ? attribute.Key : default(MetadataConstants);
                IMetaItemAttribute oldAttribute = oldConceptualItem.FindAttributeByKey(key);
                IMetaItemAttribute newAttribute = newConceptualItem.FindAttributeByKey(key);

                // Only attributes present on both the old item and the freshly mapped item are
                // merged.
                if (oldAttribute != null && newAttribute != null)
                {
                    bool wasProccessed = this.ProcessAttribute(attribute, oldAttribute, newAttribute);
                    if (wasProccessed)
                    {
                        changedProperties.Add(key);
                    }
                }
            }

            return changedProperties;
        }

        /// <summary>
        /// Returns true when the current value differs from the old one, meaning the user edited
        /// it. Otherwise the current value is replaced with the newly mapped value. Kinds other
        /// than Simple and MetaItem are left untouched and reported as unchanged.
        /// </summary>
        private bool ProcessAttribute(IMetaItemAttribute currentAttribute, IMetaItemAttribute oldAttribute, IMetaItemAttribute newAttribute)
        {
            bool userChangedProperty = false;

            MetaAttributeKind attributeKind = currentAttribute.Kind;

            bool wasProcessed = false;

            if (attributeKind == MetaAttributeKind.Simple)
            {
                wasProcessed = true;
                // For example, if the old name was "Order" and the current one is "Orders", the
                // user's value is kept. If both are "Order", the value from the new mapping is
                // written.
                userChangedProperty = !Object.Equals(oldAttribute.Value, currentAttribute.Value);
            }
            else if (attributeKind == MetaAttributeKind.MetaItem)
            {
                MetaItem oldValue = oldAttribute.Value as MetaItem;
                MetaItem currentValue = currentAttribute.Value as MetaItem;

                // compare the entities in the metaitems to determine if the user has changed any props
                IComparer<MetaItem> metaComparer = MetaItemComparer.Instance;
                if (metaComparer != null)
                {
                    wasProcessed = true;
                    userChangedProperty = !(metaComparer.Compare(oldValue, currentValue) == 0);
                }
            }

            if (wasProcessed && !userChangedProperty)
            {
                currentAttribute.Value = newAttribute.Value;
            }

            return userChangedProperty;
        }

        /// <summary>
        /// Without a property map nothing is updated. Only Changed details that have a map entry
        /// are applied, and conceptual keys the user edited are skipped.
        /// </summary>
        protected virtual void UpdateDslItem(TDslItem dslItem, TConceptualItem conceptualItem, ChangeSetEntry changeEntry, List<MetadataConstants> userChangedProperties)
        {
            List<PropertyMap<TDslItem, TConceptualItem>> propertyMap = this.GetPropertyMap();
            if (propertyMap == null)
            {
                return;
            }

            // loop trough the relational changes and update the conceptual items
            // if they have not already been updated by the user
            foreach (ChangeSetDetail changeDetail in changeEntry.Changes)
            {
                if (changeDetail.ChangeType == ChangeType.Changed)
                {
                    // find the relational property map
                    MetadataConstants relationalKey = changeDetail.Attribute.Key;
                    PropertyMap<TDslItem, TConceptualItem> currentMap = propertyMap.Find((pm) => { return pm.RelationalKey == relationalKey; });
                    if (currentMap == null)
                    {
                        continue;
                    }

                    // check the user changed properties
                    if (!userChangedProperties.Contains(currentMap.ConceptualKey))
                    {
                        currentMap.UpdateDslItem(dslItem, conceptualItem);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the child dsl items of the current conceptual item.
        /// </summary>
        protected virtual void UpdateChildDslItems(TDslItem dslItem, TConceptualItem conceptualItem, TConceptualItem oldonceptualItem, ChangeSetEntry changeEntry)
        {
        }

        #endregion // Algorithm

        #region Abstract members

        protected abstract TRelationalItem FindAddedRelationalItem(TRelationalItem fromItem);

        // adds a new dsl item with values from conceptual item
        protected abstract void AddNewDslItem(TConceptualItem conceptualItem);

        // adds new conceptual item
        protected abstract TConceptualItem AddNewConceptualItem(TRelationalItem relationalItem);

        /// <summary>
        /// Gets a value indicating whether new <typeparamref name="TRelationalItem"/>s can be added to the model.
        /// </summary>
        public abstract bool CanAddNewItem();

        // removes a dsl item which was deleted in relational model
        protected abstract void RemoveDslItem(TDslItem dslItem, TConceptualItem conceptualItem);

        // gets all the conceptual items to be checked for updates
        protected abstract IList<TConceptualItem> GetConceptualItems();

        protected abstract List<TRelationalItem> GetRelationalItems(TConceptualItem conceptualItem);

        // gets the corresponding dsl item for conceptual item
        protected abstract TDslItem GetDslItem(TConceptualItem conceptualItem);

        protected abstract TConceptualItem GetOldConceptualItem(TRelationalItem relationalItem);

        protected abstract TConceptualItem DefaultMapRelationalItem(TRelationalItem relationalItem);

        protected abstract List<PropertyMap<TDslItem, TConceptualItem>> GetPropertyMap();

        #endregion // Abstract members

        #region Private fields

        private NewItemOptions newItemOptions = NewItemOptions.AddNewMembersOnly;

        private MetadataWorker worker;

        #endregion // Private fields
    }
}
