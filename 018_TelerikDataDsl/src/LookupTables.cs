/*
 * Stores model elements in keyed sets. DomainDictionaryEntry pairs a MonikerKey with a value, and
 * its ordering, equality and hash use only the key. LookupTable can therefore hold entries in a
 * HashSet and find, add or remove them through a probe entry built from the key alone. The sealed
 * table subclasses only fix the element type. Each moniker class builds its key from an element's
 * Name, an empty string and its Id, and reaches the store through the owning DomainModel's Bridge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Telerik.OpenAccess.Metadata;

namespace Telerik.Data.Dsl
{
    [Serializable]
    public class DomainDictionaryEntry<V> : IComparable<DomainDictionaryEntry<V>>, IComparable where V : class
    {
        private MonikerKey key = null;
        private V actor = null;
        public DomainDictionaryEntry()
        {
        }

        /// <summary>
        /// Key-only entry with a null value, used as a probe for lookups and removal.
        /// </summary>
        public DomainDictionaryEntry(MonikerKey key)
            : this(key, null)
        {
        }

        /// <summary>
        /// Throws when the key is null. The parameterless constructor and the Key setter skip that
        /// check.
        /// </summary>
        public DomainDictionaryEntry(MonikerKey key, V moniker)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            this.key = key;
            this.actor = moniker;
        }

        public int CompareTo(DomainDictionaryEntry<V> other)
        {
            if (other == null)
            {
                 throw new ArgumentNullException("other");
            }

            return key.CompareTo(other.Key);
        }

        public int CompareTo(object entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            // Throws InvalidCastException when the argument is not an entry of the same V.
            return key.CompareTo(((DomainDictionaryEntry<V>)entry).key);
        }

        public bool Equals(DomainDictionaryEntry<V> entry)
        {
            // Only keys are compared, so two entries with the same key but different values are
            // equal.
            return key.Equals(entry.Key);
        }

        public override bool Equals(object obj)
        {
            DomainDictionaryEntry<V> other = obj as DomainDictionaryEntry<V>;
            return other != null && this.Equals(other);
        }

        public override int GetHashCode()
        {
            // A null key hashes to 0, so entries built without a key can still be hashed.
            return key == null ? 0 : key.GetHashCode();
        }

        public MonikerKey Key
        {
            [DebuggerStepThrough]
            get { return this.key; }
            [DebuggerStepThrough]
            set { this.key = value; }
        }

        public V Value
        {
            [DebuggerStepThrough]
            get { return this.actor; }
            [DebuggerStepThrough]
            set { this.actor = value; }
        }
    }

    public class LookupTable<EV> where EV : class
    {
        /// <summary>
        /// Keeps at most one entry per key, because entry equality and hashing use only the key.
        /// </summary>
        private HashSet<DomainDictionaryEntry<EV>> lookupTable = new HashSet<DomainDictionaryEntry<EV>>();

        /// <summary>
        /// The first value stored under a key wins. Adding K→A and then K→B leaves A in place,
        /// because the second entry equals the first.
        /// </summary>
        public virtual void Add(MonikerKey reference, EV element)
        {
            DomainDictionaryEntry<EV> entry = new DomainDictionaryEntry<EV>(reference, element);
            if (!Contains(entry))
            {
                lookupTable.Add(entry);
            }
        }

        /// <summary>
        /// A null key throws from the entry constructor. Remove and GetValue(MonikerKey) behave the
        /// same way.
        /// </summary>
        public bool Contains(MonikerKey key)
        {
            DomainDictionaryEntry<EV> entry = new DomainDictionaryEntry<EV>(key, null);
            return this.Contains(entry);
        }

        internal bool Contains(DomainDictionaryEntry<EV> entry)
        {
            return this.lookupTable.Contains(entry);
        }

        public bool Remove(MonikerKey key)
        {
            return lookupTable.Remove(new DomainDictionaryEntry<EV>(key));
        }

        /// <summary>
        /// Scans every entry and compares keys rather than hashing. It returns the stored value of
        /// the first match, or null when the key is absent.
        /// </summary>
        public virtual EV GetValue(DomainDictionaryEntry<EV> entry)
        {
            foreach (DomainDictionaryEntry<EV> item in this.lookupTable)
            {
                if (entry.Equals(item))
                {
                    return item.Value;
                }
            }
            return null;
        }

        public EV GetValue(MonikerKey key)
        {
             return GetValue(new DomainDictionaryEntry<EV>(key));
        }

        public void Clear()
        {
            this.lookupTable.Clear();
        }
    }

    /// <summary>
    /// The sealed tables add no members; each fixes the value type of the generic table.
    /// </summary>
    public sealed class DomainClassLookupTable : LookupTable<DomainClass>
    {
    }

    public sealed class MetaPersistentTypeLookupTable : LookupTable<MetaPersistentType>
    {
    }

    public sealed class InterfaceLookupTable : LookupTable<Interface>
    {
    }

    public sealed class MetaInterfaceLookupTable : LookupTable<MetaInterface>
    {
    }

    public sealed class AssociationLookupTable : LookupTable<Association>
    {
    }

    public sealed class MetaAssociationLookupTable : LookupTable<MetaAssociation>
    {
    }

    public sealed class PropertyLookupTable : LookupTable<Property>
    {
    }

    public sealed class MetaPrimitiveMemberLookupTable : LookupTable<MetaPrimitiveMember>
    {
    }

    public sealed class ImplementedPropertyLookupTable : LookupTable<ImplementedProperty>
    {
    }

    public sealed class MetaNavigationMemberLookupTable : LookupTable<MetaNavigationMember>
    {
    }

    public sealed class NavigationalPropertyLookupTable : LookupTable<NavigationalProperty>
    {
    }

    /// <summary>
    /// Two monikers share a key only when Name and Id both match; the middle part is always empty.
    /// </summary>
    public sealed class DomainClassMoniker : ModelMoniker<DomainClass, MetaPersistentType>
    {
        public DomainClassMoniker(DomainClass instance)
            : base(new MonikerKey(instance.Name, string.Empty, instance.Id), instance.DomainModel.Bridge.Store)
        {
            this.DomainModelEnd = instance;
        }
    }

    public sealed class InterfaceMoniker : ModelMoniker<Interface, MetaInterface>
    {
        public InterfaceMoniker(Interface instance)
            : base(new MonikerKey(instance.Name, string.Empty, instance.Id), instance.DomainModel.Bridge.Store)
        {
            this.DomainModelEnd = instance;
        }
    }

    public sealed class AssociationMoniker : ModelMoniker<Association, MetaAssociation>
    {
        public AssociationMoniker(Association instance)
            : base(new MonikerKey(instance.Name, string.Empty, instance.Id), instance.Source.DomainModel.Bridge.Store)
        {
            this.DomainModelEnd = instance;
        }
    }

    public sealed class PropertyMoniker : ModelMoniker<Property, MetaPrimitiveMember>
    {
        public PropertyMoniker(Property instance)
            : base(new MonikerKey(instance.Name, string.Empty, instance.Id), instance.DomainType.DomainModel.Bridge.Store)
        {
            this.DomainModelEnd = instance;
        }
    }


    public sealed class ImplementedPropertyMoniker : ModelMoniker<ImplementedProperty, MetaPrimitiveMember>
    {
        public ImplementedPropertyMoniker(ImplementedProperty instance)
            : base(new MonikerKey(instance.Name, string.Empty, instance.Id), instance.Implementor.DomainModel.Bridge.Store)
        {
            this.DomainModelEnd = instance;
        }
    }

    public sealed class NavigationalPropertyMoniker : ModelMoniker<NavigationalProperty, MetaNavigationMember>
    {
        public NavigationalPropertyMoniker(NavigationalProperty instance)
            : base(new MonikerKey(instance.Name, string.Empty, instance.Id), instance.DomainClass.DomainModel.Bridge.Store)
        {
            this.DomainModelEnd = instance;
        }
    }
}
