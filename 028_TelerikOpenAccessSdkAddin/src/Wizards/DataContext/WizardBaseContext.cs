/*
 * Ordered key/value store backed by a list of pairs, used as the shared wizard context (string to
 * object) and as the page registry (int to page). Entries keep insertion order and duplicate keys
 * are allowed; the key indexer reads the first pair with a matching key and writes by replacing
 * that pair or appending a new one. KeyValuePairComparer orders pairs by key and, in exact-match
 * mode, also by value.
 */
using System;
using System.Collections;
using System.Collections.Generic;



namespace Telerik.OpenAccess.Sdk.Addin.Wizards.DataContext
{
    /// <summary>
    /// Context holder for the wizard. Pages can add key/value pairs to this class.
    /// 
    /// When the InitParams method is called, each wizardpage can set the default values
    /// using the context parameter.
    /// 
    /// Changes made in the controls will modify the context directly.
    /// </summary>
    internal class WizardBaseContext<TKey, TValue> : IList<KeyValuePair<TKey, TValue>>
    {
        /// <summary>
        /// A Comparer class to handle comparing key value pairs
        /// </summary>
        [Serializable]
        internal class KeyValuePairComparer : Comparer<KeyValuePair<TKey, TValue>>
        {
            /// <summary>
            /// Compares keys; Comparer&lt;TKey&gt;.Default is used when no comparer is given.
            /// </summary>
            internal IComparer<TKey> keyComparer;

            private bool exactMatch;

            #region Ctors

            public KeyValuePairComparer()
                : this(false)
            {
            }

            /// <summary>
            /// With exactMatch set, pairs whose keys tie are ordered by their values.
            /// </summary>
            public KeyValuePairComparer(bool exactMatch)
            {
                this.exactMatch = exactMatch;
                this.keyComparer = Comparer<TKey>.Default;
            }

            /// <summary>
            /// A null comparer falls back to the default; exactMatch stays false with this
            /// constructor.
            /// </summary>
            public KeyValuePairComparer(IComparer<TKey> keyComparer)
            {
                if (keyComparer == null)
                {
                    this.keyComparer = Comparer<TKey>.Default;
                    return;
                }
                this.keyComparer = keyComparer;
            }

            #endregion

            #region Overrides
            public override int Compare(KeyValuePair<TKey, TValue> x, KeyValuePair<TKey, TValue> y)
            {
                // The key result decides alone unless keys tie and exactMatch is set.
                int result = keyComparer.Compare(x.Key, y.Key);
                if (result == 0 && exactMatch)
                {
                    // When x.Value is not IComparable but y.Value is, y is compared against x;
                    // when neither is, the invariant comparer is used.
                    if (x.Value is IComparable)
                    {
                        return ((IComparable)x.Value).CompareTo(y.Value);
                    }
                    if (y.Value is IComparable)
                    {
                        return ((IComparable)y.Value).CompareTo(x.Value);
                    }
                    return Comparer.DefaultInvariant.Compare(x.Value, y.Value);
                }
                else
                {
                    return result;
                }
            }
            #endregion
        }

        #region Attributes

        /// <summary>
        /// Holds every entry in insertion order; all members read and write this list.
        /// </summary>
        List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>();
        Dictionary<TKey, TValue> keys = new Dictionary<TKey, TValue>();

        #endregion

        #region Ctors

        public WizardBaseContext()
            : base()
        {
        }


        #endregion

        #region Methods

        public void Add(TKey key, TValue value)
        {
            // Only null keys are rejected; empty strings and duplicate keys are accepted and
            // appended.
            if (key == null)
            {
                throw new NullReferenceException("Keys that are null or empty strings are not allowed.");
            }

            Add(new KeyValuePair<TKey, TValue>(key, value));
        }


        public KeyValuePair<TKey, TValue> Find(Predicate<KeyValuePair<TKey, TValue>> match)
        {
            return this.list.Find(match);
        }

        public List<KeyValuePair<TKey, TValue>> FindAll(Predicate<KeyValuePair<TKey, TValue>> match)
        {
            return this.list.FindAll(match);
        }

        #endregion
        #region IList<KeyValuePair<object, object>> Members

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            // Appends with no key check, so this overload does not reject null keys.
            list.Add(item);
        }

        public void Clear()
        {
            list.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Matches whole pairs, key and value, by default equality.
            return list.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        public int Count { get { return list.Count; } }

        public bool IsReadOnly { get { return false; } }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return list.Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<object,object>> Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IList<KeyValuePair<object,object>> Members

        public int IndexOf(KeyValuePair<TKey, TValue> item)
        {
            return this.list.BinarySearch(item, Comparer<KeyValuePair<TKey, TValue>>.Default);
        }


        public void Insert(int index, KeyValuePair<TKey, TValue> item)
        {
            list.Insert(index, item);
        }
        
        public void RemoveAt(int index)
        {
            this.list.RemoveAt(index);
        }

        public KeyValuePair<TKey, TValue> this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = value;
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                // Linear scan: with duplicate keys the first match wins, and a missing key yields
                // default(TValue), e.g. null for the object contexts.
                IEnumerator<KeyValuePair<TKey, TValue>> e = list.GetEnumerator();
                while (e.MoveNext())
                {
                    KeyValuePair<TKey,TValue> keyValue = e.Current;
                    if (keyValue.Key.Equals(key))
                    {
                        return e.Current.Value;
                    }
                }
                return default(TValue);
            }
            set
            {
                KeyValuePair<TKey, TValue> keyValue = new KeyValuePair<TKey,TValue>(key, value);
                // Replaces the first pair with an equal key in place, keeping its position;
                // otherwise the pair is appended at the end.
                int i = list.FindIndex(entry => EqualityComparer<TKey>.Default.Equals(entry.Key, key));
                if (i > -1)
                {
                    list[i] = keyValue;
                }
                else
                {
                    list.Add(keyValue);
                }
            }
        }

        #endregion
    }

    internal class PageContext : WizardBaseContext<string, object>
    {
        public PageContext()
            : base()
        {
        }
    }

    /// <summary>
    /// String-to-object store that also implements IWizardContext for the wizard library.
    /// </summary>
    internal class WizardContext : WizardBaseContext<string, object>, IWizardContext
    {
        public WizardContext()
            : base()
        {
        }
    }

    /// <summary>
    /// Maps the indexes assigned by WizardBase.AddPage to their pages.
    /// </summary>
    internal class WizardPageContext : WizardBaseContext<int, WizardPage>
    {
        public WizardPageContext()
            : base()
        {
        }
    }
}
