// Stands in for the data-access runtime's metadata model: the container that holds a model's
// conceptual items (persistent types, interfaces, associations) and relational items.
using System;
using System.Collections.Generic;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public class MetadataContainer : MetaItem
    {
        private readonly MetaItemCollection<MetaPersistentType> persistentTypes;
        private readonly MetaItemCollection<MetaInterface> interfaces;
        private readonly List<MetaAssociation> associations = new List<MetaAssociation>();
        private readonly List<MetaTable> tables = new List<MetaTable>();
        private readonly List<MetaView> views = new List<MetaView>();
        private readonly List<MetaStoredProcedure> storedProcedures = new List<MetaStoredProcedure>();
        private readonly List<MetaConstraint> constraints = new List<MetaConstraint>();
        private readonly List<MetaIndex> indexes = new List<MetaIndex>();
        private readonly List<string> schemas = new List<string>();
        private readonly List<MetaItem> userDefinedTypes = new List<MetaItem>();

        public MetadataContainer()
        {
            this.persistentTypes = new MetaItemCollection<MetaPersistentType>((t, added) => t.MetaDataContainer = added ? this : null);
            this.interfaces = new MetaItemCollection<MetaInterface>((t, added) => t.MetaDataContainer = added ? this : null);
            this.NameGenerator = new MetaNameGenerator();
            this.DefaultMapping = new DefaultMapping();
        }

        public MetadataContainer(string name)
            : this()
        {
            this.Name = name;
        }

        public IList<MetaPersistentType> PersistentTypes
        {
            get { return this.persistentTypes; }
        }

        public IList<MetaInterface> Interfaces
        {
            get { return this.interfaces; }
        }

        public IList<MetaAssociation> Associations
        {
            get { return this.associations; }
        }

        public IList<MetaTable> Tables
        {
            get { return this.tables; }
        }

        public IList<MetaView> Views
        {
            get { return this.views; }
        }

        public IList<MetaStoredProcedure> StoredProcedures
        {
            get { return this.storedProcedures; }
        }

        public IList<MetaConstraint> Constraints
        {
            get { return this.constraints; }
        }

        public IList<MetaIndex> Indexes
        {
            get { return this.indexes; }
        }

        public IList<string> Schemas
        {
            get { return this.schemas; }
        }

        public List<MetaItem> UserDefinedTypes
        {
            get { return this.userDefinedTypes; }
        }

        public string DefaultNamespace { get; set; }

        public string RootNamespace { get; set; }

        public Backend BackendType { get; set; }

        public MetaNameGenerator NameGenerator { get; set; }

        public DefaultMapping DefaultMapping { get; set; }
    }
}
