/*
 * Ties a MonikerKey to two lazily found ends: a domain model element of type D and a metadata
 * container of type M. Callers assign the resolver delegates. Reading either end property then
 * runs Resolve, which asks both resolvers for their ends, may replace the key with one built from
 * the found element's Id, and records whether both ends came back. Ordering, equality and hashing
 * all go through the key, and Register and Remove hand the moniker to the shared MonikerStore.
 */
using System;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
    [Serializable]
    public class ModelMoniker<D, M> : IComparable<ModelMoniker<D, M>>
        where D : ModelElement
        where M : class
    {
        /// <summary>
        /// Resolve can replace this key, which changes the moniker's hash and ordering, so a
        /// moniker kept in a hashed or sorted collection may no longer be found after resolution.
        /// </summary>
        private MonikerKey key;

        /// <summary>
        /// True only after a Resolve call that found both ends; it is reset to false when Resolve
        /// throws.
        /// </summary>
        private bool resolved;

        public delegate D DomainModelEndResolver<DD>(MonikerKey item)
            where DD : D;

        public delegate M MetadataContainerEndResolver<MM>(MonikerKey item)
            where MM : M;

        public delegate MonikerKey UpdateMonikerResolver(MonikerKey oldKey, MonikerKey newKey, ModelMoniker<D, M> actual);

        public delegate bool DeleteResolver(object item);

        /// <summary>
        /// Resolve invokes DomainModelResolver and MetadataContainerResolver without a null check,
        /// so both must be set before an end getter runs; UpdateResolver is called only when the
        /// key would change.
        /// </summary>
        public DomainModelEndResolver<D> DomainModelResolver;
        public MetadataContainerEndResolver<M> MetadataContainerResolver;
        public UpdateMonikerResolver UpdateResolver;
        private D domainModelEnd = default(D);
        private M metadataContainerEnd = default(M);
        private MonikerStore store;

        public ModelMoniker(MonikerKey monikerKey, MonikerStore store)
        {
            if (monikerKey == null)
            {
                throw new ArgumentNullException("monikerKey");
            }
            this.key = monikerKey;

            this.store = store;
        }

        public ModelMoniker(string monikerName, string metaItemId, Guid domainElementId, MonikerStore store) : this(new MonikerKey(monikerName, metaItemId, domainElementId), store)
        { }

        /// <summary>
        /// A null other counts as smaller, so the result is 1, whereas MonikerKey.CompareTo throws
        /// on null; otherwise the keys decide the order.
        /// </summary>
        public int CompareTo(ModelMoniker<D, M> other)
        {
            if (other == null)
            {
                return 1;
            }
            return this.key.CompareTo(other.Key);
        }

        public bool Equals(ModelMoniker<D, M> moniker)
        {
            if (moniker == null)
            {
                return false;
            }
            else
            {
                return moniker != null && this.CompareTo(moniker) == 0;
            }
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ModelMoniker<D, M>);
        }

        /// <summary>
        /// Matches Equals, because equal keys need equal key hashes, so equal monikers hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.key.GetHashCode();
        }

        public static bool operator ==(ModelMoniker<D, M> moniker1, ModelMoniker<D, M> moniker2)
        {
            if (!object.ReferenceEquals(moniker1, null))
            {
                return moniker1.Equals(moniker2);
            }
            else
            {
                return object.ReferenceEquals(moniker2, null);
            }
        }

        public static bool operator >(ModelMoniker<D, M> moniker1, ModelMoniker<D, M> moniker2)
        {
            return moniker1.CompareTo(moniker2) > 0;
        }

        public static bool operator !=(ModelMoniker<D, M> moniker1, ModelMoniker<D, M> moniker2)
        {
            return !(moniker1 == moniker2);
        }

        public static bool operator <(ModelMoniker<D, M> moniker1, ModelMoniker<D, M> moniker2)
        {
            return moniker1.CompareTo(moniker2) < 0;
        }

        public void Remove()
        {
            this.store.RemoveMoniker<D, M>(this);
        }

        public void Register()
        {
            this.store.RegisterMoniker<D, M>(this);
        }

        internal void Resolve()
        {
            try
            {
                this.domainModelEnd = this.DomainModelResolver(this.key);
                this.metadataContainerEnd = this.MetadataContainerResolver(this.key);

                // The candidate key keeps the name, uses an empty meta item id and takes the
                // resolved element's Id; it stays null when no domain end came back.
                MonikerKey tempKey = null;

                if (this.domainModelEnd != null)
                {
                    tempKey = new MonikerKey(this.key.MonikerName, string.Empty, this.domainModelEnd.Id);
                }

                // The candidate counts as different when its combined hash or element Guid
                // differs. The update callback gets the old key, the candidate and this moniker; a
                // returned key that differs from the current one is adopted, otherwise the
                // candidate is used.
                if (tempKey != this.key)
                {
                    MonikerKey temp = UpdateResolver(this.key, tempKey, this);
                    if (temp != this.key)
                    {
                        key = temp;
                    }
                    else
                    {
                        key = tempKey;
                    }
                }

                if (this.domainModelEnd != null && this.metadataContainerEnd != null)
                {
                    resolved = true;
                }
                else
                {
                    resolved = false;
                }
            }
            catch
            {
                // The flag is cleared before rethrowing so that a failed resolution never reads as
                // resolved.
                this.resolved = false;
                throw;
            }
        }

        public D DomainModelEnd
        {
            get
            {
                // A null end means unresolved, so each read retries Resolve until the resolver
                // returns a value; Resolve also overwrites the other end, replacing anything
                // assigned through its setter.
                if (this.domainModelEnd == null)
                {
                    this.Resolve();
                }
                return this.domainModelEnd;
            }

            set
            {
                this.domainModelEnd = value;
            }
        }

        public M MetadataContainerEnd
        {
            get
            {
                if (this.metadataContainerEnd == null)
                {
                    this.Resolve();
                }
                return this.metadataContainerEnd;
            }

            set
            {
                this.metadataContainerEnd = value;
            }
        }

        public MonikerKey Key
        {
            get
            {
                return this.key;
            }
        }

        public string MonikerName
        {
            get
            {
                return this.key.MonikerName;
            }
        }

        public bool Resolved
        {
            get
            {
                return this.resolved;
            }
        }
    }
}
