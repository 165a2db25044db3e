// Stands in for the data-access runtime's context types (the context's model, the CLR types of its
// persistent classes and their objects, read as a list) and its inheritance worker.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess
{
    public abstract class OpenAccessContextBase : IDisposable
    {
        protected OpenAccessContextBase(string connectionString, BackendConfiguration backendConfiguration, MetadataContainer metadataContainer)
        {
            this.ConnectionString = connectionString;
            this.BackendConfiguration = backendConfiguration;
            this.Metadata = metadataContainer;
        }

        public string ConnectionString { get; private set; }

        public BackendConfiguration BackendConfiguration { get; private set; }

        public MetadataContainer Metadata { get; private set; }

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            this.IsDisposed = true;
        }
    }

    public class OpenAccessContext : OpenAccessContextBase
    {
        public OpenAccessContext(string connectionString, BackendConfiguration backendConfiguration, MetadataContainer metadataContainer)
            : base(connectionString, backendConfiguration, metadataContainer)
        {
        }

        /// <summary>The CLR type of a persistent class of the context's model; throws when the model has no such class.</summary>
        public Type GetPersistentType(string fullName)
        {
            if (this.Metadata == null || MetadataWorker.FindMetaPersistentTypeByFullName(this.Metadata, fullName) == null)
            {
                throw new OpenAccessException("'" + fullName + "' is not a persistent type of the model.");
            }
            return Telerik.OpenAccess.RT.TypeResolver.ResolveTypeName(fullName, false);
        }

        /// <summary>
        /// The objects of a persistent class, read through the context's connection from its table
        /// and columns as the model's metadata names them (mapped by default where it names none),
        /// as the extent query reads them. The class is named below the model's root namespace (a
        /// Visual Basic project's), where it has one, and one that names no namespace in the model's
        /// default namespace where the model has one, else by its bare name, as the model's code
        /// declares it.
        /// </summary>
        public IQueryable<T> GetAll<T>()
        {
            string rootNamespace = string.IsNullOrEmpty(this.Metadata.RootNamespace) ? string.Empty : this.Metadata.RootNamespace + ".";
            Database database = Database.Get(this.ConnectionString, this.BackendConfiguration, this.Metadata);
            MetaPersistentType type = database.Mapping.PersistentTypes.First(p => rootNamespace + (p.Namespace.Length > 0 || string.IsNullOrEmpty(this.Metadata.DefaultNamespace) ? p.FullName : this.Metadata.DefaultNamespace + "." + p.Name) == typeof(T).FullName);
            return SqlQuery.Extent(database, type, typeof(T), m => m.PropertyName).Execute().Cast<T>().AsQueryable();
        }
    }

    /// <summary>Edits the inheritance of one persistent type and copies members down horizontal hierarchies and from interfaces.</summary>
    public class InheritanceWorker
    {
        private readonly MetadataWorker worker;
        private readonly MetaPersistentType derivation;

        public InheritanceWorker(MetadataWorker worker, MetaPersistentType derivation)
        {
            this.worker = worker;
            this.derivation = derivation;
        }

        /// <summary>Whether the type is the derivation itself or already one of its base types.</summary>
        public bool IsBaseInHierarchy(MetaPersistentType baseType)
        {
            for (MetaPersistentType type = this.derivation; type != null; type = type.BaseType)
            {
                if (type == baseType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Makes the type the derivation's base: the derivation takes its identity type, and a flat derivation its table.</summary>
        public void AddBaseClassToHierarchy(MetaPersistentType baseType)
        {
            this.derivation.BaseType = baseType;
            this.derivation.IdentityType = baseType.IdentityType;
            if (this.derivation.InheritanceStrategy == InheritanceStrategy.Flat || this.derivation.InheritanceStrategy == InheritanceStrategy.Default)
            {
                this.derivation.Table = baseType.Table;
            }
            this.worker.SetIdentityTypeForIhneritors(this.derivation);
        }

        public void BreakHierarchyAtCurrentLevel()
        {
            MetaPersistentType baseType = this.derivation.BaseType;
            if (baseType != null && this.derivation.Table == baseType.Table)
            {
                this.derivation.Table = null;
            }
            this.derivation.BaseType = null;
            this.derivation.InheritanceStrategy = InheritanceStrategy.Default;
        }

        /// <summary>Gives the implementor a copy of each interface member it lacks, marked as defined by the interface.</summary>
        public static void ImplementMembersFromInterface(MetaInterface implemented, MetaPersistentType implementor, MetadataWorker worker)
        {
            CopyMembers(implemented, implementor);
        }

        public static void ImplementHorizontalBaseClassMembersInDerivations(MetaPersistentType baseType, IEnumerable<MetaPersistentType> derivations)
        {
            foreach (MetaPersistentType derivation in derivations.ToList())
            {
                CopyMembers(baseType, derivation);
            }
        }

        /// <summary>Removes from the derivations the members copied from the given type.</summary>
        public static void RemoveHorizontalBaseClassMembersFromDerivations(MetaType baseType, IEnumerable<MetaPersistentType> derivations, MetadataWorker worker)
        {
            foreach (MetaPersistentType derivation in derivations.ToList())
            {
                foreach (MetaMember member in derivation.Members.Where(m => m.MemberDefinitionType == baseType.FullName).ToList())
                {
                    worker.RemoveMember(derivation, member);
                }
            }
        }

        private static void CopyMembers(MetaType source, MetaPersistentType target)
        {
            foreach (MetaPrimitiveMember member in source.Members.OfType<MetaPrimitiveMember>())
            {
                if (target.Members.Any(m => m.PropertyName == member.PropertyName))
                {
                    continue;
                }
                target.Members.Add(new MetaPrimitiveMember(member.Name, member.PropertyName, member.MemberType)
                {
                    MemberDefinitionType = source.FullName,
                    IsIdentity = member.IsIdentity,
                    IsVersion = member.IsVersion,
                    MemberAccessModifier = member.MemberAccessModifier,
                    DataAccessKind = member.DataAccessKind,
                });
            }
        }
    }
}
