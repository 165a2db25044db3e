/*
 * Holds the correspondence between Linq to SQL tables and types and their OpenAccess counterparts,
 * kept in two dictionaries that callers fill. Lookups from the Linq to SQL side go through the
 * dictionary hash. Lookups from the OpenAccess side, and lookups by name, scan every entry and
 * return the first match in enumeration order, or null.
 */
using System.Collections.Generic;
using System.Data.Linq.Mapping;

using MetaTable = Telerik.OpenAccess.Metadata.Relational.MetaTable;

namespace Telerik.OpenAccess.L2SConverter.Engine
{
    public class L2StoOAMapping
    {
        public L2StoOAMapping()
        {
            Tables = new Dictionary<System.Data.Linq.Mapping.MetaTable, Metadata.Relational.MetaTable>();
            TypesMapping = new Dictionary<System.Data.Linq.Mapping.MetaType, Metadata.MetaPersistentType>();
        }

        /// <summary>
        /// The setters are protected, so outside code fills the existing dictionaries rather than
        /// replacing them.
        /// </summary>
        public Dictionary<System.Data.Linq.Mapping.MetaTable, MetaTable> Tables { get; protected set; }

        public Dictionary<System.Data.Linq.Mapping.MetaType, Metadata.MetaPersistentType> TypesMapping { get; protected set; }

        /// <summary>
        /// TryGetValue leaves the result null when the type is not mapped; a null key makes the
        /// dictionary throw.
        /// </summary>
        public Metadata.MetaPersistentType GetOAPersistentTypeByL2SType(System.Data.Linq.Mapping.MetaType l2sType)
        {
            Metadata.MetaPersistentType newType = null;
            TypesMapping.TryGetValue(l2sType, out newType);
            return newType;
        }

        /// <summary>
        /// Compares values with the == operator; if one OpenAccess type is stored under two keys,
        /// whichever key enumerates first is returned.
        /// </summary>
        public MetaType GetL2STypeByPersistentType(Metadata.MetaPersistentType oaType)
        {
            foreach (KeyValuePair<MetaType, Metadata.MetaPersistentType> item in TypesMapping)
            {
                if (item.Value == oaType)
                {
                    return item.Key;
                }
            }

            return null;
        }

        public System.Data.Linq.Mapping.MetaTable GetL2STable(MetaTable oaTable)
        {
            foreach (KeyValuePair<System.Data.Linq.Mapping.MetaTable, MetaTable> item in Tables)
            {
                if (item.Value == oaTable)
                {
                    return item.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Two dictionary lookups, ContainsKey then the indexer; an unmapped table gives null.
        /// </summary>
        public MetaTable GetOATable(System.Data.Linq.Mapping.MetaTable l2sTable)
        {
            if (Tables.ContainsKey(l2sTable))
            {
                return Tables[l2sTable];
            }
            return null;
        }

        public Metadata.MetaPersistentType GetPersistentTypeByName(string name)
        {
            foreach (KeyValuePair<System.Data.Linq.Mapping.MetaType, Metadata.MetaPersistentType> item in TypesMapping)
            {
                // The name comparison is ordinal and case-sensitive.
                if (item.Value.Name == name)
                {
                    return item.Value;
                }
            }

            return null;
        }
    }
}
