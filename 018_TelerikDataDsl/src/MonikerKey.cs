/*
 * Identifies a moniker by a name, a meta item id and a domain element Guid, though comparisons use
 * only the three stored hashes and the Guid. The constructors chain down to the all-hash one, and
 * each layer stores the values it still holds, so a key built from hashes alone carries no name or
 * ids. The static Update methods build fresh keys instead of changing one, reusing the name and
 * whichever parts are not replaced.
 */
using System;
using System.Globalization;

namespace Telerik.Data.Dsl
{
    [Serializable]
    public sealed class MonikerKey : IComparable<MonikerKey>
    {
        private Guid domainElementId;

        private string metaItemId;

        private readonly string monikerName;

        /// <summary>
        /// Each hash is fixed at construction, and GetHashCode combines the three with XOR.
        /// </summary>
        private int monikerNameHash;

        private int domainElementHash;

        private int metaItemHash;

        public MonikerKey(string monikerName, string metaItemId, Guid domainElementId) :
            this(monikerName, metaItemId.GetHashCode(), domainElementId.GetHashCode())
        {
            this.metaItemId = metaItemId;
            this.domainElementId = domainElementId;
        }

        public MonikerKey(string monikerName, int metaItemHash, Guid domainElementId) :
            this(monikerName, metaItemHash, domainElementId.GetHashCode())
        {
            this.domainElementId = domainElementId;
        }

        /// <summary>
        /// An empty name is rejected here, after the chained constructor has already stored the
        /// hashes.
        /// </summary>
        public MonikerKey(string monikerName, int metaItemHash, int domainElementHash) :
            this(monikerName.GetHashCode(), metaItemHash, domainElementHash)
        {
            if (string.IsNullOrEmpty(monikerName))
            {
                throw new ArgumentNullException("monikerName");
            }
            this.monikerName = monikerName;
        }

        /// <summary>
        /// Stores hashes only; the name, meta item id and element Guid keep their default values.
        /// </summary>
        public MonikerKey(int monikerNameHash, int metaItemHash, int domainElementHash)
        {
            this.monikerNameHash = monikerNameHash;
            this.metaItemHash = metaItemHash;
            this.domainElementHash = domainElementHash;
        }

        /// <summary>
        /// Returns a new key with this key's name and the given ids, leaving the instance
        /// unchanged.
        /// </summary>
        public static MonikerKey UpdateKey(MonikerKey instance, string metaItemId, Guid domainElementId)
        {
            return new MonikerKey(instance.monikerName, metaItemId, domainElementId);
        }

        public static MonikerKey UpdateKeyDomainEnd(MonikerKey instance, Guid domainElementId)
        {
            return new MonikerKey(instance.monikerName, instance.metaItemId, domainElementId);
        }

        public static MonikerKey UpdateKeyMetadataEnd(MonikerKey instance, string metaItemId)
        {
            return new MonikerKey(instance.monikerName, metaItemId, instance.domainElementId);
        }

        /// <summary>
        /// Orders by the combined hash first, and the domain element Guid only breaks ties. Keys
        /// with name, element and meta item hashes of 1, 2, 3 and of 3, 2, 1 both combine to 0, so
        /// with the same Guid they compare equal even though their names differ.
        /// </summary>
        public int CompareTo(MonikerKey other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            int comparison = this.GetHashCode().CompareTo(other.GetHashCode());
            if (comparison == 0)
            {
                comparison = this.DomainElementId.CompareTo(other.DomainElementId);
            }

            return comparison;
        }

        public bool Equals(MonikerKey monikerKey)
        {
            // The != check runs through the operators, which call Equals with null and stop at the
            // reference test, so a null argument gives false.
            return monikerKey != null && this.CompareTo(monikerKey) == 0;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as MonikerKey);
        }

        public override int GetHashCode()
        {
            // Every key contributes its stored name hash, even a nameless one. Example: hashes 12, 10 and 3 combine to
            // 12 ^ 10 ^ 3 = 5.
            int hashCodeForName = this.monikerNameHash;
            int hashCodeForDomainElement = this.domainElementHash;
            int hashCodeForMetaItem = this.metaItemHash;
            return hashCodeForName ^ hashCodeForDomainElement ^ hashCodeForMetaItem;
        }

        public static bool operator ==(MonikerKey monikerKey1, MonikerKey monikerKey2)
        {
            if (object.ReferenceEquals(monikerKey1, null))
            {
                return object.ReferenceEquals(monikerKey2, null);
            }
            return monikerKey1.Equals(monikerKey2);
        }

        public static bool operator >(MonikerKey monikerKey1, MonikerKey monikerKey2)
        {
            return monikerKey1.CompareTo(monikerKey2) > 0;
        }

        public static bool operator !=(MonikerKey monikerKey1, MonikerKey monikerKey2)
        {
            return !(monikerKey1 == monikerKey2);
        }

        public static bool operator <(MonikerKey monikerKey1, MonikerKey monikerKey2)
        {
            return monikerKey1.CompareTo(monikerKey2) < 0;
        }

        public Guid DomainElementId
        {
            get
            {
                return this.domainElementId;
            }
        }

        internal string HumanReadableKey
        {
            get
            {
                // Yields the name followed by a colon with an empty second part; for example, the
                // name Orders becomes "Orders:".
                return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", new object[] { this.monikerName, "" });
            }
        }

        public string MonikerName
        {
            get
            {
                return this.monikerName;
            }
        }
    }
}
