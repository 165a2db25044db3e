// Stands in for the data-access runtime's metadata worker: the edits the designers make to a
// metadata container (add/remove/map items, lookups, clones), keeping the container consistent.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Metadata
{
    public partial interface INamingStrategy
    {
        ModelNamingSettings NamingSettings { get; }

        string GetScalarFieldName(string propertyName, string prefix, MetaType ownerType);

        string GetAssociationName(MetaPersistentType source, MetaPersistentType target);

        string GetReferencePropertyName(string typeName);

        string GetReferencePropertyCollectionName(string typeName);

        bool GenerateUniqueNames { get; set; }
    }

    public class MetaWorkerContext
    {
        public MetaWorkerContext(MetadataContainer container, INamingStrategy namingStrategy, string defaultNamespace, string rootNamespace, bool useSchemaAsNamespace, ITypeResolver typeResolver)
        {
            this.Container = container;
            this.NamingStrategy = namingStrategy;
            this.DefaultNamespace = defaultNamespace;
            this.RootNamespace = rootNamespace;
            this.UseSchemaAsNamespace = useSchemaAsNamespace;
            this.TypeResolver = typeResolver;
        }

        /// <summary>
        /// CLR types are resolved with the schema mapper's type resolver for the container.
        /// </summary>
        public MetaWorkerContext(Telerik.OpenAccess.SPI.IDefaultSchemaMapper schemaMapper, MetadataContainer container)
            : this(container, null, null, null, false, schemaMapper.GetTypeResolver(container))
        {
        }

        public MetadataContainer Container { get; private set; }

        public INamingStrategy NamingStrategy { get; private set; }

        public string DefaultNamespace { get; private set; }

        public string RootNamespace { get; private set; }

        public bool UseSchemaAsNamespace { get; private set; }

        public ITypeResolver TypeResolver { get; set; }

        public IDefaultMapper DefaultMapper { get; set; }
    }

    public partial class MetadataWorker
    {
        public MetadataWorker(MetaWorkerContext context)
        {
            this.Context = context;
            context.DefaultMapper = context.DefaultMapper ?? new PlainDefaultMapper(this);
        }

        public MetaWorkerContext Context { get; private set; }

        public MetadataContainer Container
        {
            get { return this.Context.Container; }
        }

        public static MetadataWorker With(MetadataContainer container)
        {
            return With(container, new DefaultNamingStrategy(new ModelNamingSettings()));
        }

        public static MetadataWorker With(MetadataContainer container, INamingStrategy namingStrategy)
        {
            return new MetadataWorker(new MetaWorkerContext(container, namingStrategy, container.DefaultNamespace, container.RootNamespace, false, null));
        }

        public void AddPersistentType(MetaPersistentType type)
        {
            if (!this.Container.PersistentTypes.Contains(type))
            {
                this.Container.PersistentTypes.Add(type);
            }
        }

        public void RemovePersistentType(MetaPersistentType type)
        {
            foreach (MetaAssociation association in this.Container.Associations.Where(a => a.Source == type || a.Target == type).ToList())
            {
                this.RemoveAssociation(association);
            }
            foreach (MetaPersistentType derived in type.DerivedTypes.ToList())
            {
                derived.BaseType = type.BaseType;
            }
            type.BaseType = null;
            this.Container.PersistentTypes.Remove(type);
        }

        public void AddMetaInterface(MetaInterface metaInterface)
        {
            if (!this.Container.Interfaces.Contains(metaInterface))
            {
                this.Container.Interfaces.Add(metaInterface);
            }
        }

        public void RemoveMetaInterface(MetaInterface metaInterface)
        {
            foreach (MetaPersistentType type in this.Container.PersistentTypes)
            {
                type.Interfaces.Remove(metaInterface);
            }
            this.Container.Interfaces.Remove(metaInterface);
        }

        public void AddInterfaceImplmenetation(MetaPersistentType implementor, MetaInterface implemented)
        {
            if (!implementor.Interfaces.Contains(implemented))
            {
                implementor.Interfaces.Add(implemented);
            }
        }

        public void RemoveInterfaceImplmenetation(MetaPersistentType implementor, MetaInterface implemented)
        {
            implementor.Interfaces.Remove(implemented);
        }

        public void AddPrimitiveMember(MetaType type, MetaPrimitiveMember member)
        {
            if (!type.Members.Contains(member))
            {
                type.Members.Add(member);
            }
        }

        public void RemoveMember(MetaType type, MetaMember member)
        {
            MetaNavigationMember navigation = member as MetaNavigationMember;
            if (navigation != null && navigation.Association != null)
            {
                navigation.Association = null;
            }
            type.Members.Remove(member);
        }

        public static void RemovePrimitiveMember(MetaPersistentType type, MetaPrimitiveMember member)
        {
            type.Members.Remove(member);
        }

        public static void RemoveReference(MetaPersistentType type, MetaNavigationMember member)
        {
            member.Association = null;
            type.Members.Remove(member);
        }

        public static void RemoveCollection(MetaPersistentType type, MetaNavigationMember member)
        {
            RemoveReference(type, member);
        }

        public void AddAssociation(MetaAssociation association)
        {
            if (!this.Container.Associations.Contains(association))
            {
                this.Container.Associations.Add(association);
            }
            AttachEnds(association);
        }

        /// <summary>Removes the association and both of its navigation members from their types.</summary>
        public void RemoveAssociation(MetaAssociation association)
        {
            foreach (MetaNavigationMember end in new[] { association.SourceEnd, association.TargetEnd })
            {
                if (end != null)
                {
                    MetaType owner = end.GetParent() as MetaType;
                    end.Association = null;
                    if (owner != null)
                    {
                        owner.Members.Remove(end);
                    }
                }
            }
            this.Container.Associations.Remove(association);
        }

        public void ReplaceAssociationInMetaModel(MetaAssociation oldAssociation, MetaAssociation newAssociation)
        {
            int index = this.Container.Associations.IndexOf(oldAssociation);
            this.RemoveAssociation(oldAssociation);
            if (index >= 0 && index <= this.Container.Associations.Count)
            {
                this.Container.Associations.Insert(index, newAssociation);
                AttachEnds(newAssociation);
            }
            else
            {
                this.AddAssociation(newAssociation);
            }
        }

        public void AddTable(MetaTable table)
        {
            AddTableToContainer(table, this.Container);
        }

        public static void AddTableToContainer(MetaTable table, MetadataContainer container)
        {
            MetaView view = table as MetaView;
            if (view != null)
            {
                if (!container.Views.Contains(view))
                {
                    container.Views.Add(view);
                }
            }
            else if (!container.Tables.Contains(table))
            {
                container.Tables.Add(table);
            }
            // A table without schema is in the default one, listed as "".
            if (!container.Schemas.Contains(table.SchemaName ?? string.Empty))
            {
                container.Schemas.Add(table.SchemaName ?? string.Empty);
            }
        }

        /// <summary>Removes the table, the constraints pointing at it, and unmaps the types and members mapped to it.</summary>
        public void RemoveTable(MetaTable table)
        {
            if (table == null)
            {
                return;
            }
            foreach (MetaTable other in this.Container.Tables)
            {
                foreach (MetaConstraint constraint in other.Constraints.Where(c => c.DestinationTable == table).ToList())
                {
                    other.Constraints.Remove(constraint);
                }
            }
            foreach (MetaPersistentType type in this.Container.PersistentTypes.Where(t => t.Table == table))
            {
                type.Table = null;
                foreach (MetaPrimitiveMember member in type.Members.OfType<MetaPrimitiveMember>().Where(m => m.Column != null && m.Column.Table == table))
                {
                    member.Column = null;
                }
            }
            if (table is MetaView)
            {
                this.Container.Views.Remove((MetaView)table);
            }
            this.Container.Tables.Remove(table);
        }

        public void RemoveColumn(MetaColumn column)
        {
            if (column == null)
            {
                return;
            }
            foreach (MetaPrimitiveMember member in this.Container.PersistentTypes.SelectMany(t => t.Members).OfType<MetaPrimitiveMember>().Where(m => m.Column == column))
            {
                member.Column = null;
            }
            column.Table = null;
        }

        public void RemoveConstraint(MetaConstraint constraint)
        {
            constraint.SourceTable = null;
            this.Container.Constraints.Remove(constraint);
        }

        public void AddStoredProcedure(MetaStoredProcedure procedure)
        {
            AddStoredProcedureToContainer(procedure, this.Container);
        }

        public static void AddStoredProcedureToContainer(MetaStoredProcedure procedure, MetadataContainer container)
        {
            if (!container.StoredProcedures.Contains(procedure))
            {
                container.StoredProcedures.Add(procedure);
            }
            if (!container.Schemas.Contains(procedure.SchemaName ?? string.Empty))
            {
                container.Schemas.Add(procedure.SchemaName ?? string.Empty);
            }
        }

        public void RemoveStoredProcedure(MetaStoredProcedure procedure)
        {
            foreach (MetaTable table in this.Container.Tables)
            {
                if (table.InsertStoredProcedure != null && table.InsertStoredProcedure.Procedure == procedure)
                {
                    table.InsertStoredProcedure = null;
                }
                if (table.UpdateStoredProcedure != null && table.UpdateStoredProcedure.Procedure == procedure)
                {
                    table.UpdateStoredProcedure = null;
                }
                if (table.DeleteStoredProcedure != null && table.DeleteStoredProcedure.Procedure == procedure)
                {
                    table.DeleteStoredProcedure = null;
                }
            }
            this.Container.StoredProcedures.Remove(procedure);
        }

        public void RemoveSchemaItemsFromContainer(IEnumerable<string> schemas)
        {
            List<string> names = schemas.ToList();
            foreach (MetaTable table in this.Container.Tables.Where(t => names.Contains(t.SchemaName ?? string.Empty)).ToList())
            {
                this.RemoveTable(table);
            }
            foreach (MetaView view in this.Container.Views.Where(t => names.Contains(t.SchemaName ?? string.Empty)).ToList())
            {
                this.RemoveTable(view);
            }
            foreach (MetaStoredProcedure procedure in this.Container.StoredProcedures.Where(t => names.Contains(t.SchemaName ?? string.Empty)).ToList())
            {
                this.RemoveStoredProcedure(procedure);
            }
            foreach (string name in names)
            {
                this.Container.Schemas.Remove(name);
            }
        }

        public void RemoveDefaultMappingFlag(MetaItem item)
        {
            if (item != null)
            {
                item.UseDefaultMapping = false;
            }
        }

        /// <summary>Sets the type's concurrency control to the strategy of the same value as the given mode.</summary>
        public void ChangeConcurrencyControl(MetaPersistentType type, Enum mode)
        {
            type.OptimisticConcurrencyControlStrategy = (OptimisticConcurrencyControlStrategy)Convert.ToInt32(mode);
            this.RemoveDefaultMappingFlag(type);
        }

        /// <summary>Managed (kept in sync on both sides) only makes sense for a member whose association has both ends.</summary>
        public static bool CanSetIsManaged(MetaNavigationMember member)
        {
            return member != null && member.Association != null && member.Association.SourceEnd != null && member.Association.TargetEnd != null;
        }

        public MetaPersistentType FindMetaPersistentTypeForTable(MetaTable table)
        {
            return FindMetaPersistentTypeForTable(this.Container, table);
        }

        public static MetaPersistentType FindMetaPersistentTypeForTable(MetadataContainer container, MetaTable table)
        {
            return container.PersistentTypes.FirstOrDefault(t => t.Table == table);
        }

        public MetaPrimitiveMember FindMetaPrimitiveMemberMappedToColumn(MetaColumn column)
        {
            return this.Container.PersistentTypes.SelectMany(t => t.Members).OfType<MetaPrimitiveMember>().FirstOrDefault(m => m.Column == column);
        }

        public static MetaPrimitiveMember FindMetaPrimitiveMemberMappedToColumn(MetaColumn column, MetaPersistentType type)
        {
            return GetAllPrimitiveMembers(type).FirstOrDefault(m => m.Column == column);
        }

        public static MetaMember FindMetaMemberByName(string name, MetaPersistentType type)
        {
            return type == null ? null : type.GetMembers(true).FirstOrDefault(m => m.PropertyName == name || m.Name == name);
        }

        public static MetaPersistentType FindMetaPersistentTypeByFullName(MetadataContainer container, string fullName)
        {
            return container.PersistentTypes.FirstOrDefault(t => t.FullName == fullName);
        }

        public static MetaInterface FindMetaInterfaceByName(MetadataContainer container, string fullName)
        {
            return container == null ? null : container.Interfaces.FirstOrDefault(i => i.FullName == fullName);
        }

        public static MetaTable FindTableByName(MetadataContainer container, string name, string schemaName)
        {
            return container.Tables.Concat(container.Views).FirstOrDefault(t => t.Name == name && (string.IsNullOrEmpty(schemaName) || t.SchemaName == schemaName));
        }

        public static MetaColumn FindColumnByName(MetaTable table, string name)
        {
            return table.Columns.FirstOrDefault(c => c.Name == name);
        }

        public static List<MetaPrimitiveMember> GetIdentityMembers(MetaPersistentType type)
        {
            return GetAllPrimitiveMembers(type).Where(m => m.IsIdentity).ToList();
        }

        public static MetaPrimitiveMember GetVersionMember(MetaPersistentType type)
        {
            return GetAllPrimitiveMembers(type).FirstOrDefault(m => m.IsVersion);
        }

        public static IEnumerable<MetaMember> GetAllMembers(MetaPersistentType type)
        {
            return type.GetMembers(true);
        }

        public static IEnumerable<MetaPrimitiveMember> GetAllPrimitiveMembers(MetaPersistentType type)
        {
            return type.GetMembers(true).OfType<MetaPrimitiveMember>();
        }

        public static IList<MetaPrimitiveMember> GetPrimitiveMembers(MetaPersistentType type)
        {
            return type.Members.OfType<MetaPrimitiveMember>().ToList();
        }

        public static IList<MetaNavigationMember> GetNavigationMembers(MetaPersistentType type)
        {
            return type.Members.OfType<MetaNavigationMember>().ToList();
        }

        public static IList<MetaColumn> GetPrimaryKeyColumns(IEnumerable<MetaColumn> columns)
        {
            return columns.Where(c => c.IsPrimaryKey).ToList();
        }

        public static bool AreAllIdentityColumnsUsedAsForeignKeys(IList<MetaColumn> identityColumns, IEnumerable<MetaColumn> foreignKeys)
        {
            return identityColumns.All(c => foreignKeys.Contains(c));
        }

        public static bool AreAllIdentityMembersUsedAsForeignKeys(IList<MetaPrimitiveMember> identityMembers, IEnumerable<MetaPrimitiveMember> foreignKeys)
        {
            return identityMembers.All(m => foreignKeys.Contains(m));
        }

        /// <summary>A table is mapped when a type or a join-table association uses it, a column when a member does.</summary>
        public static bool IsMapped(MetaItem item, MetadataContainer container)
        {
            MetaColumn column = item as MetaColumn;
            if (column != null)
            {
                return container.PersistentTypes.SelectMany(t => t.Members).OfType<MetaPrimitiveMember>().Any(m => m.Column == column);
            }
            return container.PersistentTypes.Any(t => t.Table == item)
                || container.Associations.OfType<MetaJoinTableAssociation>().Any(a => a.JoinTable == item);
        }

        public static bool IsMappedToTableColumn(MetaPrimitiveMember member)
        {
            return member.IsMappedToTableColumn();
        }

        public static string GetContainerDefaultSchema(MetadataContainer container)
        {
            IMetaItemAttribute attribute = container.FindAttributeByKey(MetadataConstants.SchemaName);
            return attribute == null ? null : attribute.Value as string;
        }

        public static void SetContainerDefaultSchema(MetadataContainer container, string schema)
        {
            IMetaItemAttribute attribute = container.FindAttributeByKey(MetadataConstants.SchemaName);
            if (attribute == null)
            {
                container.MetaDataProperties.Add(new MetaItemAttribute(MetadataConstants.SchemaName, schema, MetaAttributeKind.Simple));
            }
            else
            {
                attribute.Value = schema;
            }
        }

        public static void UpdateSchemasCollection(MetadataContainer container)
        {
            IEnumerable<string> used = container.Tables.Concat(container.Views).Select(t => t.SchemaName)
                .Concat(container.StoredProcedures.Select(p => p.SchemaName));
            // Items without schema are in the default one, listed as "".
            foreach (string schema in used.Select(s => s ?? string.Empty).Distinct().ToList())
            {
                if (!container.Schemas.Contains(schema))
                {
                    container.Schemas.Add(schema);
                }
            }
        }

        public static void UpdateAssociationsCollection(MetadataContainer container)
        {
            foreach (MetaNavigationMember member in container.PersistentTypes.SelectMany(t => t.Members).OfType<MetaNavigationMember>())
            {
                if (member.Association != null && !container.Associations.Contains(member.Association))
                {
                    container.Associations.Add(member.Association);
                }
            }
        }

        public static void UpdateConstraintsAndIndexesCollections(MetadataContainer container)
        {
            container.Constraints.Clear();
            container.Indexes.Clear();
            foreach (MetaTable table in container.Tables)
            {
                foreach (MetaConstraint constraint in table.Constraints)
                {
                    container.Constraints.Add(constraint);
                }
                foreach (MetaIndex index in table.Indexes)
                {
                    container.Indexes.Add(index);
                }
            }
        }

        /// <summary>A table is a join table when its columns are all primary-key columns covered by two foreign-key constraints.</summary>
        public static void SetIsJoinTableValueForTables(MetadataContainer container)
        {
            foreach (MetaTable table in container.Tables)
            {
                table.IsJoinTable = table.Constraints.Count == 2 && table.Columns.Count > 0
                    && table.Columns.All(c => c.IsPrimaryKey && table.Constraints.Any(k => k.SourceColumns.Contains(c)));
            }
        }

        public static IEnumerable<MetaTable> GetSchemaTables(string schemaName, MetadataContainer container)
        {
            return container.Tables.Where(t => (t.SchemaName ?? string.Empty) == schemaName);
        }

        public static IEnumerable<MetaView> GetSchemaViews(string schemaName, MetadataContainer container)
        {
            return container.Views.Where(t => (t.SchemaName ?? string.Empty) == schemaName);
        }

        public static IEnumerable<MetaStoredProcedure> GetSchemaStoredProcedures(string schemaName, MetadataContainer container)
        {
            return container.StoredProcedures.Where(t => (t.SchemaName ?? string.Empty) == schemaName);
        }

        public static IEnumerable<MetaConstraint> GetSchemaConstraints(string schemaName, MetadataContainer container)
        {
            return container.Tables.Where(t => (t.SchemaName ?? string.Empty) == schemaName).SelectMany(t => t.Constraints);
        }

        public static IList<string> CloneStringList(IEnumerable<string> list)
        {
            return new List<string>(list);
        }

        public void SetName(MetaType type, string name)
        {
            type.Name = name;
        }

        public void SetNamespace(MetaType type, string @namespace)
        {
            type.Namespace = @namespace;
        }

        public static void SetNameForTable(MetaTable table, string name)
        {
            table.Name = name;
            table.FullName = null;
        }

        public static void SetUpdateSchema(bool value, MetaItem item)
        {
            MetaPersistentType type = item as MetaPersistentType;
            if (type != null)
            {
                type.ShouldUpdateSchema = value;
            }
            MetaSchemaItem schemaItem = item as MetaSchemaItem;
            if (schemaItem != null)
            {
                schemaItem.ShouldUpdateSchema = value;
            }
        }

        /// <summary>Only a primitive member can be (part of) the identity; other members are left as they are.</summary>
        public static void SetIdPropertyToMetaMember(MetaMember metaMember, bool isIdentity)
        {
            MetaPrimitiveMember member = metaMember as MetaPrimitiveMember;
            if (member == null)
            {
                return;
            }
            member.IsIdentity = isIdentity;
            if (member.Column != null)
            {
                member.Column.IsPrimaryKey = isIdentity;
                if (isIdentity)
                {
                    member.Column.IsNullable = false;
                }
            }
        }

        public void SetNullabilityToMetaMember(MetaMember member, bool isNullable)
        {
            MetaPrimitiveType type = member.MemberType as MetaPrimitiveType;
            if (type != null)
            {
                type.IsNullable = isNullable;
            }
            MetaPrimitiveMember primitive = member as MetaPrimitiveMember;
            if (primitive != null && primitive.Column != null)
            {
                primitive.Column.IsNullable = isNullable;
            }
        }

        public void SetVersionMemberForClass(MetaPrimitiveMember member, MetaPersistentType type)
        {
            foreach (MetaPrimitiveMember other in GetPrimitiveMembers(type))
            {
                other.IsVersion = other == member;
            }
        }

        public void SetIdentityTypeForIhneritors(MetaPersistentType type)
        {
            foreach (MetaPersistentType derived in type.DerivedTypes)
            {
                derived.IdentityType = type.IdentityType;
                this.SetIdentityTypeForIhneritors(derived);
            }
        }

        public static void SetRootTableToFlatDeriveredTypes(MetaPersistentType type, MetaTable table)
        {
            foreach (MetaPersistentType derived in type.DerivedTypes)
            {
                if (derived.InheritanceStrategy == InheritanceStrategy.Flat || derived.InheritanceStrategy == InheritanceStrategy.Default)
                {
                    derived.Table = table;
                    SetRootTableToFlatDeriveredTypes(derived, table);
                }
            }
        }

        /// <summary>Maps the member to the column in place of the member mapped to it so far.</summary>
        public static void MapPrimitiveMemberToColumn(MetaPrimitiveMember member, MetaPrimitiveMember formerMember, MetaColumn column)
        {
            if (formerMember != null && formerMember != member && formerMember.Column == column)
            {
                formerMember.Column = null;
            }
            member.Column = column;
            column.TargetField = member;
        }

        public static void UnmapPrimitiveMember(MetaPrimitiveMember member)
        {
            member.Column = null;
        }

        /// <summary>The type keeps no table and no columns, and the default mapping leaves it so.</summary>
        public void UnmapClassFromTable(MetaPersistentType type)
        {
            type.Table = null;
            this.RemoveDefaultMappingFlag(type);
            foreach (MetaPrimitiveMember member in GetPrimitiveMembers(type))
            {
                member.Column = null;
            }
        }

        public static void MarkForDropping(MetaItem item, bool drop)
        {
            SetUpdateSchema(drop, item);
            if (item is MetaPersistentType)
            {
                ((MetaPersistentType)item).IsMarkedForDropping = drop;
            }
        }

        public static MetadataContainer CloneMetadataContainer(MetadataContainer container)
        {
            MetadataContainer clone = new MetadataContainer(container.Name)
            {
                DefaultNamespace = container.DefaultNamespace,
                RootNamespace = container.RootNamespace,
                BackendType = container.BackendType,
                Description = container.Description,
                NameGenerator = container.NameGenerator,
                DefaultMapping = container.DefaultMapping,
            };
            foreach (MetaTable table in container.Tables)
            {
                clone.Tables.Add(CloneMetaTable(table, container));
            }
            foreach (MetaStoredProcedure procedure in container.StoredProcedures)
            {
                clone.StoredProcedures.Add(CloneMetaStoredProcedure(procedure));
            }
            foreach (string schema in container.Schemas)
            {
                clone.Schemas.Add(schema);
            }
            foreach (MetaPersistentType type in container.PersistentTypes)
            {
                MetaPersistentType typeClone = CloneMetaPersistentType(type, clone);
                clone.PersistentTypes.Add(typeClone);
            }
            foreach (IMetaItemAttribute attribute in container.MetaDataProperties)
            {
                clone.MetaDataProperties.Add(new MetaItemAttribute(attribute.Key, attribute.Value, attribute.Kind));
            }
            return clone;
        }

        public static MetaTable CloneMetaTable(MetaTable table, MetadataContainer container)
        {
            MetaTable clone = table is MetaView ? new MetaView() : new MetaTable();
            clone.Id = table.Id;
            clone.Name = table.Name;
            clone.SchemaName = table.SchemaName;
            clone.Description = table.Description;
            clone.IsReadOnly = table.IsReadOnly;
            clone.IsJoinTable = table.IsJoinTable;
            clone.UseDefaultMapping = table.UseDefaultMapping;
            clone.ShouldUpdateSchema = table.ShouldUpdateSchema;
            foreach (MetaColumn column in table.Columns)
            {
                new MetaColumn(column.Name, column.SqlType, column.IsNullable, column.Length, column.Scale, clone, column.IsPrimaryKey, column.IsBackendCalculated, column.IsBackendVersion, column.AdoType, column.Description) { Id = column.Id, HasDefaultValue = column.HasDefaultValue };
            }
            return clone;
        }

        public static MetaStoredProcedure CloneMetaStoredProcedure(MetaStoredProcedure procedure)
        {
            MetaStoredProcedure clone = new MetaStoredProcedure(procedure.Name, procedure.SchemaName, null, procedure.ShouldUpdateSchema, procedure.Description)
            {
                Id = procedure.Id,
                IsFunction = procedure.IsFunction,
                IsDeterministic = procedure.IsDeterministic,
                ReturnType = procedure.ReturnType,
                UseDefaultMapping = procedure.UseDefaultMapping,
            };
            foreach (MetaStoredProcedureParameter parameter in procedure.Parameters)
            {
                clone.Parameters.Add(new MetaStoredProcedureParameter(parameter.Name, parameter.Mode, parameter.AdoType, parameter.SqlType, parameter.Length, parameter.Scale, parameter.IsNullable, parameter.Description) { Type = parameter.Type });
            }
            return clone;
        }

        public static MetaPersistentType CloneMetaPersistentType(MetaPersistentType type, MetadataContainer container)
        {
            MetaTable table = type.Table == null ? null : FindTableByName(container, type.Table.Name, type.Table.SchemaName);
            MetaPersistentType clone = new MetaPersistentType(type.Name, type.Namespace, table)
            {
                Id = type.Id,
                Description = type.Description,
                InheritanceStrategy = type.InheritanceStrategy,
                IdentityType = type.IdentityType,
                KeyGeneratorName = type.KeyGeneratorName,
                DataAccessKind = type.DataAccessKind,
                TypeAccessModifier = type.TypeAccessModifier,
                TypeInheritanceModifier = type.TypeInheritanceModifier,
                UseDefaultMapping = type.UseDefaultMapping,
                ShouldUpdateSchema = type.ShouldUpdateSchema,
                IsMarkedForDropping = type.IsMarkedForDropping,
            };
            foreach (MetaPrimitiveMember member in GetPrimitiveMembers(type))
            {
                MetaPrimitiveMember memberClone = new MetaPrimitiveMember(member.Name, member.PropertyName, member.MemberType)
                {
                    Id = member.Id,
                    IsIdentity = member.IsIdentity,
                    IsVersion = member.IsVersion,
                    Column = table == null || member.Column == null ? null : FindColumnByName(table, member.Column.Name),
                };
                clone.Members.Add(memberClone);
            }
            return clone;
        }

        public IList<string> GetUniqueNamespaces()
        {
            return this.Container.PersistentTypes.Select(t => t.Namespace).Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
        }

        public IEnumerable<MetaConstraint> GetConstraintsPointingToATable(MetaTable table)
        {
            return this.Container.Tables.SelectMany(t => t.Constraints).Where(c => c.DestinationTable == table);
        }

        public IEnumerable<MetaTable> GetJoinTablesPointingToATable(MetaTable table)
        {
            return this.Container.Tables.Where(t => t.IsJoinTable && t.Constraints.Any(c => c.DestinationTable == table));
        }

        public static IEnumerable<MetaTable> GetRegularTablesFromModel(MetadataContainer container)
        {
            return container.Tables.Where(t => !t.IsJoinTable);
        }

        public static IList<MetaTable> FindUnmappedTables(MetadataContainer container)
        {
            return container.Tables.Where(t => !IsMapped(t, container)).ToList();
        }
    }
}
