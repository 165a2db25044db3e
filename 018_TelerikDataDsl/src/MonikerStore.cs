using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Holds lookup tables keyed by the full name of their element type, plus monikers that pair a
    /// diagram element with its model metadata.
    /// </summary>
    public sealed class MonikerStore
    {
        /// <summary>
        /// Values are LookupTable&lt;EV&gt; boxed as object; FindLookupTable casts them back, so
        /// one key must only ever hold the table for its own type.
        /// </summary>
        private Dictionary<string, object> lookups = new Dictionary<string, object>(); 

        #region Constructor

        /// <summary>
        /// Initialize the moniker store
        /// </summary>
        public MonikerStore(Store store)
        {
            this.store = store;
        }


        /// <summary>
        /// Created on first access, so callers never get null.
        /// </summary>
        internal List<MonikerDictionaryEntry> Monikers
        {
            [DebuggerStepThrough]
            get
            {
                if (monikers == null)
                {
                    monikers = new List<MonikerDictionaryEntry>();
                }

                return monikers;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a new, empty store on every call, so tables registered through one instance are
        /// not seen through another.
        /// </summary>
        public static MonikerStore GetMonikerStoreInstance(Store store)
        {            
            return new MonikerStore(store);            
        }

        /// <summary>
        /// Register a moniker with the store
        /// </summary>
        public bool RegisterMoniker<D, M>(ModelMoniker<D, M> moniker)
            where D : ModelElement
            where M : class
        {
            // Creates the moniker table on first registration. Passing a key that is already in
            // the table goes to LookupTable.Add, and what happens then depends on that class.
            LookupTable<ModelMoniker<D, M>> lookupTable = this.GetLookupTable<ModelMoniker<D, M>>();

            lookupTable.Add(moniker.Key, moniker);

            // Must run after the moniker is in the table, so both of its ends have tables and
            // resolvers set before anyone resolves it.
            RegisterMonikerEndsAsSearchableTypes(moniker);

            return true;
        }

        /// <summary>
        /// Makes sure tables exist for both end types, then points the moniker's resolvers at this
        /// store. Resolution is lazy: an end is looked up when asked for, not when registered.
        /// </summary>
        private void RegisterMonikerEndsAsSearchableTypes<D, M>(ModelMoniker<D, M> moniker)
             where D : ModelElement
             where M : class
        {
            // Find-then-add is needed because AddLookupTable uses Dictionary.Add and throws if the
            // type already has a table.
            LookupTable<D> domainLookupTable = this.FindLookupTable<D>();
            if (domainLookupTable == null)
            {
                this.AddLookupTable<D>();
            }

            LookupTable<M> metadataLookupTable = this.FindLookupTable<M>();
            if (metadataLookupTable == null)
            {
                this.AddLookupTable<M>();
            }

            //Resolver methods
            moniker.DomainModelResolver = new ModelMoniker<D, M>.DomainModelEndResolver<D>(GetGenericInstance<D>);
            moniker.MetadataContainerResolver = new ModelMoniker<D, M>.MetadataContainerEndResolver<M>(GetGenericInstance<M>);
        }


        /// <summary>
        /// Returns null when there is no table for EV or when the key is not found in it.
        /// </summary>
        private EV GetGenericInstance<EV>(MonikerKey key) where EV: class
        {
            LookupTable<EV> lookup = this.FindLookupTable<EV>();
            if (lookup != null)
            {
                EV instance = lookup.GetValue(key);
                if (instance != null)
                {
                    return instance;
                }
            }
            return null;
        }

        /// <summary>
        /// Remove a moniker from the store
        /// </summary>
        public void RemoveMoniker< D, M>(ModelMoniker<D, M> moniker)
            where D : ModelElement
            where M : class
        {
            // Uses Find rather than Get, so removing from a store that never registered this
            // moniker type is a no-op and creates no empty table.
            LookupTable<ModelMoniker<D, M>> lookupTable = this.FindLookupTable<ModelMoniker<D, M>>();
            if (lookupTable != null)
            {
                lookupTable.Remove(moniker.Key);
            }
        }

        /// <summary>
        /// Add a new lookup table to the stores lookup list for a specified generic type
        /// </summary>
        public LookupTable<EV> AddLookupTable<EV>()
            where EV : class
        {
            string typeName = typeof(EV).FullName;

            LookupTable<EV> lookupTable = new LookupTable<EV>();
            // Throws ArgumentException if a table for this type name already exists; use
            // GetLookupTable when the table may already be there.
            lookups.Add(typeName, lookupTable);

            return lookupTable;
        }

        /// <summary>
        /// Find the lookup table stored in the monikerstore for a given generic type
        /// </summary>
        public LookupTable<EV> FindLookupTable<EV>() where EV : class
        {
            string typeName = typeof(EV).FullName;

            return this.FindLookupTable<EV>(typeName);
        }

        /// <summary>
        /// Find the lookup table stored in the monikerstore for a given generic type
        /// </summary>
        public LookupTable<EV> FindLookupTable<EV>(string lookupKey) where EV : class
        {
            object lookup = null;

            // Missing keys return null and are not treated as errors.
            if (lookups.ContainsKey(lookupKey))
            {
                lookups.TryGetValue(lookupKey, out lookup);                                
            }
            else
            {
                return null;
            }

            //It has to be able to convert 
            try
            {
                // A table stored under a matching name but with a different generic argument fails
                // here; the cast error is rethrown with the key to help find it.
                return (LookupTable<EV>)lookup;
            }
            catch (InvalidCastException cex)
            {
                throw new InvalidCastException(string.Format("Invalid LookupTable generic implementation registered under the type key {0}.", lookupKey), cex);
            }                        
        }

        /// <summary>
        /// Remove a lookup table for a generic type EV. Returns true if the lookup table was found and removed,
        /// returns false is the lookup table could not be found to be removed.
        /// </summary>
        public bool RemoveLookupTable<EV>() where EV : class
        {
            string typeName = typeof(EV).FullName;

            // Returns false when no table is registered for this type.
            return (lookups.ContainsKey(typeName)) ? lookups.Remove(typeName) : false;            
        }

        /// <summary>
        /// Retrieves the lookup table for the type EV or creates it if it is not found and returns it.
        /// </summary>
        public LookupTable<EV> GetLookupTable<EV>() where EV : class
        {
            LookupTable<EV> lookupTable = this.FindLookupTable<EV>();

            if (lookupTable == null)
            {
                lookupTable = this.AddLookupTable<EV>();
            }

            return lookupTable;
        }
        #endregion

        Store store;
        private List<MonikerDictionaryEntry> monikers;

        #region Helper classes

        /// <summary>
        /// Serializable so it can be stored in domain dictionary entries; it adds no members of its
        /// own.
        /// </summary>
        [Serializable]
        internal class MonikerDictionaryEntry : DomainDictionaryEntry<object>
        {
            public MonikerDictionaryEntry() : base()
            { }
        }

        #endregion
    }

}
