// Stands in for the data-access runtime's metadata worker: mapping tables and columns to
// persistent types and members, building associations, and CUD procedure mappings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telerik.OpenAccess.Metadata.Relational;

namespace Telerik.OpenAccess.Metadata
{
    public partial class MetadataWorker
    {
        /// <summary>
        /// A persistent type named after the table (singular, a valid identifier; unique among the
        /// container's types while the naming strategy generates unique names), mapped to it; callers
        /// add it to the container (AddPersistentType), a mapping made only to compare with is not.
        /// </summary>
        public MetaPersistentType MapTableToPersistentType(MetaTable table)
        {
            string name = Inflector.CreateValidIdentifier(Inflector.Singularize(table.Name), this.Language);
            string @namespace = this.Context.UseSchemaAsNamespace && !string.IsNullOrEmpty(table.SchemaName) ? this.Context.DefaultNamespace + "." + table.SchemaName : this.Context.DefaultNamespace;
            MetaPersistentType type = new MetaPersistentType(this.Context.NamingStrategy.GenerateUniqueNames ? DefaultNamingStrategy.SuggestNameWithANumberSuffix(name, this.Container.PersistentTypes.Select(t => t.Name)) : name, @namespace, table);
            return type;
        }

        /// <summary>A primitive member for the column: property named after it, CLR type from the type resolver, identity if the column is a primary key.</summary>
        public MetaPrimitiveMember MapPrimitiveMember(MetaColumn column)
        {
            string propertyName = Inflector.CreateValidIdentifier(column.Name, this.Language);
            Type clrType = this.Context.TypeResolver == null ? null : this.Context.TypeResolver.MetaColumnToClrType(column);
            MetaPrimitiveMember member = new MetaPrimitiveMember(this.Context.NamingStrategy.GetScalarFieldName(propertyName, string.Empty, null), propertyName, new MetaPrimitiveType(clrType ?? typeof(string)))
            {
                Column = column,
                IsIdentity = column.IsPrimaryKey,
            };
            return member;
        }

        /// <summary>Makes the single integer identity member of the type its key generator member.</summary>
        public void SetKeyGeneratorMemberAutomatic(MetaPersistentType type)
        {
            List<MetaPrimitiveMember> identity = GetIdentityMembers(type);
            MetaPrimitiveType memberType = identity.Count == 1 ? identity[0].MemberType as MetaPrimitiveType : null;
            type.KeyGeneratorMember = memberType != null && memberType.ClrType != null && (memberType.ClrType == typeof(int) || memberType.ClrType == typeof(long) || memberType.ClrType == typeof(short)) ? identity[0] : null;
        }

        public MetaForeignKeyAssociation CreateMetaForeignKeyAssociation(MetaPersistentType source, MetaPersistentType target, IList<MetaColumn> sourceColumns, IList<MetaColumn> targetColumns, AssociationType type)
        {
            return this.CreateMetaForeignKeyAssociation(source, target, sourceColumns, targetColumns, null, type);
        }

        /// <summary>An association whose parts pair each source (foreign-key) column with the target (identity) column at the same place, with the members mapped to them.</summary>
        public MetaForeignKeyAssociation CreateMetaForeignKeyAssociation(MetaPersistentType source, MetaPersistentType target, IList<MetaColumn> sourceColumns, IList<MetaColumn> targetColumns, MetaConstraint constraint, AssociationType type)
        {
            List<MetaAssociationPart> parts = new List<MetaAssociationPart>();
            for (int i = 0; sourceColumns != null && i < sourceColumns.Count; i++)
            {
                MetaColumn identity = targetColumns != null && i < targetColumns.Count ? targetColumns[i] : null;
                parts.Add(new MetaAssociationPart(AssociationPartType.ForeignKey, sourceColumns[i], identity)
                {
                    ForeignKeyMember = source == null ? null : FindMetaPrimitiveMemberMappedToColumn(sourceColumns[i], source),
                    IdentityMember = target == null || identity == null ? null : FindMetaPrimitiveMemberMappedToColumn(identity, target),
                });
            }
            return this.WithEnds(new MetaForeignKeyAssociation(this.Context.NamingStrategy.GetAssociationName(source, target), type, source, target, null, null, constraint, parts), false);
        }

        public MetaJoinTableAssociation CreateMetaJoinTableAssociation(MetaPersistentType source, MetaPersistentType target, MetaTable joinTable, MetaColumn sequenceColumn, AssociationType type)
        {
            return this.WithEnds(new MetaJoinTableAssociation(this.Context.NamingStrategy.GetAssociationName(source, target), type, source, target, null, null, joinTable, sequenceColumn, joinTable != null && joinTable.ShouldUpdateSchema, null), true);
        }

        /// <summary>A join-table association: the join columns pointing at the source come first (FromKey), then those pointing at the target (ToKey).</summary>
        public MetaJoinTableAssociation CreateMetaJoinTableAssociation(MetaPersistentType source, MetaPersistentType target, MetaTable joinTable, IList<MetaColumn> sourceJoinColumns, IList<MetaColumn> targetJoinColumns, IList<MetaColumn> sourceColumns, IList<MetaColumn> targetColumns, AssociationType type)
        {
            List<MetaAssociationPart> parts = new List<MetaAssociationPart>();
            for (int i = 0; sourceJoinColumns != null && i < sourceJoinColumns.Count; i++)
            {
                parts.Add(new MetaAssociationPart(AssociationPartType.FromKey, sourceJoinColumns[i], sourceColumns != null && i < sourceColumns.Count ? sourceColumns[i] : null));
            }
            for (int i = 0; targetJoinColumns != null && i < targetJoinColumns.Count; i++)
            {
                parts.Add(new MetaAssociationPart(AssociationPartType.ToKey, targetJoinColumns[i], targetColumns != null && i < targetColumns.Count ? targetColumns[i] : null));
            }
            return this.WithEnds(new MetaJoinTableAssociation(this.Context.NamingStrategy.GetAssociationName(source, target), type, source, target, null, null, joinTable, null, joinTable != null && joinTable.ShouldUpdateSchema, parts), true);
        }

        /// <summary>The association for a foreign-key constraint between the tables of two types: a reference on the source, a collection on the target.</summary>
        public MetaAssociation AddAssociationFromConstraint(MetaPersistentType source, MetaPersistentType target, MetaConstraint constraint)
        {
            IList<MetaColumn> targetColumns = constraint.DestinationColumns.Count > 0 ? constraint.DestinationColumns : GetIdentityMembers(target).Select(m => m.Column).ToList();
            MetaForeignKeyAssociation association = this.CreateMetaForeignKeyAssociation(source, target, constraint.SourceColumns, targetColumns, constraint, AssociationType.OneToMany);
            this.AddNavigationMembers(association, source, target, Multiplicity.ZeroOne, Multiplicity.Many);
            this.AddAssociation(association);
            return association;
        }

        /// <summary>The many-to-many association for a join table whose two constraints point at mapped types; null when they do not.</summary>
        public MetaAssociation AddAssociationFromJoinTable(MetaTable joinTable)
        {
            if (joinTable.Constraints.Count != 2)
            {
                return null;
            }
            MetaConstraint from = joinTable.Constraints[0];
            MetaConstraint to = joinTable.Constraints[1];
            MetaPersistentType source = this.FindMetaPersistentTypeForTable(from.DestinationTable);
            MetaPersistentType target = this.FindMetaPersistentTypeForTable(to.DestinationTable);
            if (source == null || target == null)
            {
                return null;
            }
            MetaJoinTableAssociation association = this.CreateMetaJoinTableAssociation(source, target, joinTable, from.SourceColumns, to.SourceColumns, from.DestinationColumns, to.DestinationColumns, AssociationType.ManyToMany);
            association.FromConstraintName = from.Name;
            association.ToConstraintName = to.Name;
            this.AddNavigationMembers(association, source, target, Multiplicity.Many, Multiplicity.Many);
            this.AddAssociation(association);
            return association;
        }

        public bool AreAllParticipantsInJoinTableAssociationMapped(MetaTable joinTable)
        {
            return joinTable.Constraints.Count == 2 && joinTable.Constraints.All(c => this.FindMetaPersistentTypeForTable(c.DestinationTable) != null);
        }

        /// <summary>Sorts the container's tables into those a type or association maps and the others.</summary>
        public void PopulateMappedAndUnmappedTablesCollections(IList<MetaTable> mappedTables, IList<MetaTable> unmappedTables)
        {
            foreach (MetaTable table in this.Container.Tables)
            {
                (IsMapped(table, this.Container) ? mappedTables : unmappedTables).Add(table);
            }
        }

        public static void PopulateAlreadyUsedJoinTables(MetadataContainer container, IList<MetaTable> tables)
        {
            foreach (MetaJoinTableAssociation association in container.Associations.OfType<MetaJoinTableAssociation>())
            {
                if (association.JoinTable != null && !tables.Contains(association.JoinTable))
                {
                    tables.Add(association.JoinTable);
                }
            }
        }

        /// <summary>Drops the constraints that point at a table not in the list.</summary>
        public static void RemoveBrokenConstraints(IEnumerable<MetaTable> tables, IList<MetaTable> allTables)
        {
            foreach (MetaTable table in tables)
            {
                foreach (MetaConstraint constraint in table.Constraints.Where(c => c.DestinationTable == null || !allTables.Contains(c.DestinationTable)).ToList())
                {
                    table.Constraints.Remove(constraint);
                }
            }
        }

        /// <summary>Gives the types derived flat from the class its table, down the hierarchy.</summary>
        public static void SetTablesForClassHierarcy(MetaPersistentType type)
        {
            SetRootTableToFlatDeriveredTypes(type, type.Table);
        }

        public static MetaStoredProcedureMapping GetMetaStoredProcedureMappingForClass(MetaPersistentType type, CUDOperation operation)
        {
            MetaTable table = type.Table;
            if (table == null)
            {
                return null;
            }
            return operation == CUDOperation.Insert ? table.InsertStoredProcedure : operation == CUDOperation.Update ? table.UpdateStoredProcedure : table.DeleteStoredProcedure;
        }

        public static void SetMetaStoredProcedureMappingForClass(MetaPersistentType type, MetaStoredProcedureMapping mapping, CUDOperation operation)
        {
            MetaTable table = type.Table;
            if (table == null)
            {
                return;
            }
            switch (operation)
            {
                case CUDOperation.Insert:
                    table.InsertStoredProcedure = mapping;
                    break;
                case CUDOperation.Update:
                    table.UpdateStoredProcedure = mapping;
                    break;
                default:
                    table.DeleteStoredProcedure = mapping;
                    break;
            }
        }

        /// <summary>The package (schema) part of a procedure's full name, or null when it has none.</summary>
        public static string GetPackageName(MetaStoredProcedure procedure)
        {
            if (!string.IsNullOrEmpty(procedure.SchemaName))
            {
                return procedure.SchemaName;
            }
            string fullName = procedure.FullName;
            int dot = fullName == null ? -1 : fullName.LastIndexOf('.');
            return dot > 0 ? fullName.Substring(0, dot) : null;
        }

        /// <summary>The namespaces of the types the container's classes use, other than their own.</summary>
        public static IList<string> GetRequiredNamespaces(MetadataContainer container)
        {
            return container.PersistentTypes.SelectMany(GetRequiredNamespaces).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        public static IList<string> GetRequiredNamespaces(MetaPersistentType type)
        {
            List<string> namespaces = new List<string>();
            foreach (MetaMember member in type.Members)
            {
                string @namespace = member.MemberType == null ? null : member.MemberType.Namespace;
                if (!string.IsNullOrEmpty(@namespace) && @namespace != type.Namespace && !namespaces.Contains(@namespace))
                {
                    namespaces.Add(@namespace);
                }
            }
            if (type.BaseType != null && type.BaseType.Namespace != type.Namespace && !namespaces.Contains(type.BaseType.Namespace))
            {
                namespaces.Add(type.BaseType.Namespace);
            }
            return namespaces;
        }

        /// <summary>The assemblies of the CLR types the container's members use, other than mscorlib.</summary>
        public static IList<AssemblyName> GetRequiredAssemblies(MetadataContainer container)
        {
            return container.PersistentTypes.SelectMany(t => t.Members).Select(m => m.MemberType).OfType<MetaPrimitiveType>()
                .Where(t => t.ClrType != null && t.ClrType.Assembly != typeof(object).Assembly)
                .Select(t => t.ClrType.Assembly).Distinct().Select(a => a.GetName()).ToList();
        }

        public void SetPropertyType(MetaMember member, Type clrType)
        {
            member.MemberType = new MetaPrimitiveType(clrType);
        }

        /// <summary>Gives a parameter without a CLR type the one the type resolver finds for its SQL type.</summary>
        public void SetMetaStoredProcedureParameterClrType(MetaStoredProcedureParameter parameter)
        {
            if (parameter.Type == null && this.Context.TypeResolver != null)
            {
                Type clrType = this.Context.TypeResolver.MetaColumnToClrType(new MetaColumn { SqlType = parameter.SqlType, AdoType = parameter.AdoType, Length = parameter.Length, Scale = parameter.Scale, IsNullable = parameter.IsNullable ?? true });
                parameter.Type = clrType == null ? null : new MetaPrimitiveType(clrType);
            }
        }

        /// <summary>Copies the columns, constraints and indexes of the full schema's tables into the same tables of the selection.</summary>
        public static void UpdateRelationalMetadataFromContainer(MetadataContainer selection, MetadataContainer fullSchema)
        {
            foreach (MetaTable table in selection.Tables)
            {
                MetaTable full = FindTableByName(fullSchema, table.Name, table.SchemaName);
                if (full == null || full == table)
                {
                    continue;
                }
                foreach (MetaColumn column in full.Columns.Where(c => FindColumnByName(table, c.Name) == null).ToList())
                {
                    new MetaColumn(column.Name, column.SqlType, column.IsNullable, column.Length, column.Scale, table, column.IsPrimaryKey, column.IsBackendCalculated, column.IsBackendVersion, column.AdoType, column.Description);
                }
                foreach (MetaConstraint constraint in full.Constraints.Where(c => !table.Constraints.Any(k => k.Name == c.Name)).ToList())
                {
                    MetaTable destination = constraint.DestinationTable == null ? null : FindTableByName(selection, constraint.DestinationTable.Name, constraint.DestinationTable.SchemaName);
                    MetaConstraint copy = new MetaConstraint(constraint.Name, table, destination) { DeleteAction = constraint.DeleteAction };
                    foreach (MetaColumn column in constraint.SourceColumns)
                    {
                        copy.SourceColumns.Add(FindColumnByName(table, column.Name));
                    }
                }
            }
        }

        private string Language
        {
            get { return this.Context.NamingStrategy == null || this.Context.NamingStrategy.NamingSettings == null ? null : this.Context.NamingStrategy.NamingSettings.ProjectLanguage; }
        }

        private void AddNavigationMembers(MetaAssociation association, MetaPersistentType source, MetaPersistentType target, Multiplicity sourceMultiplicity, Multiplicity targetMultiplicity)
        {
            MetaNavigationMember reference = new MetaNavigationMember(
                this.Context.NamingStrategy.GetScalarFieldName(target.Name, string.Empty, source), target.Name, true, target, false,
                DataAccessKind.ReadWrite, NullValueBehavior.Allow, LoadBehavior.Default, false, sourceMultiplicity, null, true, false, false, null);
            MetaNavigationMember collection = new MetaNavigationMember(
                this.Context.NamingStrategy.GetScalarFieldName(Inflector.Pluralize(source.Name), string.Empty, target), Inflector.Pluralize(source.Name), true, source, false,
                DataAccessKind.ReadWrite, NullValueBehavior.Allow, LoadBehavior.Default, false, targetMultiplicity, null, false, true, false, null);
            source.Members.Add(reference);
            target.Members.Add(collection);
            association.SourceEnd = reference;
            association.TargetEnd = collection;
        }
    }
}
