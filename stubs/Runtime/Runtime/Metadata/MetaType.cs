// Stands in for the data-access runtime's metadata model: types (persistent types, interfaces,
// primitive types) and their members.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.OpenAccess.Metadata.Relational;
using Telerik.OpenAccess.Metadata.Validation;

namespace Telerik.OpenAccess.Metadata
{
    public abstract class MetaType : MetaItem, ICustomAttributable
    {
        private readonly MetaItemCollection<MetaMember> members;
        private readonly List<MetaCustomAttribute> customAttributes = new List<MetaCustomAttribute>();

        protected MetaType()
        {
            this.members = MetaItemCollection<MetaMember>.OwnedBy(this, owner => ((MetaType)owner).Members);
        }

        private string @namespace;

        /// <summary>A type that names no namespace has the empty one.</summary>
        public string Namespace
        {
            get { return this.@namespace ?? string.Empty; }
            set { this.@namespace = value; }
        }

        public virtual string FullName
        {
            get { return string.IsNullOrEmpty(this.Namespace) ? this.Name : this.Namespace + "." + this.Name; }
        }

        public IList<MetaMember> Members
        {
            get { return this.members; }
        }

        public MetadataContainer MetaDataContainer { get; set; }

        public IList<MetaCustomAttribute> CustomAttributes
        {
            get { return this.customAttributes; }
        }
    }

    public class MetaPrimitiveType : MetaType
    {
        private Type clrType;

        public MetaPrimitiveType()
        {
        }

        public MetaPrimitiveType(Type clrType)
        {
            this.ClrType = clrType;
        }

        public Type ClrType
        {
            get { return this.clrType; }
            set
            {
                this.clrType = value;
                if (value != null)
                {
                    Type underlying = Nullable.GetUnderlyingType(value);
                    this.IsNullable = underlying != null || !value.IsValueType;
                    this.Name = (underlying ?? value).Name;
                    this.Namespace = (underlying ?? value).Namespace;
                }
            }
        }

        public bool IsNullable { get; set; }
    }

    public class MetaInterface : MetaType
    {
        private readonly List<MetaInterface> interfaces = new List<MetaInterface>();

        public MetaInterface()
        {
        }

        public MetaInterface(string name, string @namespace)
        {
            this.Name = name;
            this.Namespace = @namespace;
        }

        /// <summary>An interface of the container; the access modifier is taken by name from the model's own enum.</summary>
        public MetaInterface(string name, string @namespace, MetadataContainer container, Enum accessModifier, string description)
            : this(name, @namespace)
        {
            this.MetaDataContainer = container;
            this.TypeAccessModifier = (TypeAccessModifier)Enum.Parse(typeof(TypeAccessModifier), accessModifier.ToString());
            this.Description = description;
        }

        public TypeAccessModifier TypeAccessModifier { get; set; }

        /// <summary>The container's persistent types that implement this interface.</summary>
        public IEnumerable<MetaPersistentType> Implementations
        {
            get { return this.MetaDataContainer == null ? Enumerable.Empty<MetaPersistentType>() : this.MetaDataContainer.PersistentTypes.Where(t => t.Interfaces.Contains(this)); }
        }

        public IList<MetaInterface> Interfaces
        {
            get { return this.interfaces; }
        }
    }

    public class MetaPersistentType : MetaType
    {
        private readonly MetaItemCollection<MetaPersistentType> derivedTypes;
        private readonly List<MetaInterface> interfaces = new List<MetaInterface>();
        private MetaPersistentType baseType;

        public MetaPersistentType()
        {
            this.derivedTypes = new MetaItemCollection<MetaPersistentType>((t, added) =>
            {
                if (added && t.baseType != this)
                {
                    if (t.baseType != null)
                    {
                        t.baseType.derivedTypes.Remove(t);
                    }
                    t.baseType = this;
                }
                else if (!added && t.baseType == this)
                {
                    t.baseType = null;
                }
            });
            this.UseDefaultMapping = true;
            this.ShouldUpdateSchema = true;
        }

        public MetaPersistentType(string name, string @namespace)
            : this()
        {
            this.Name = name;
            this.Namespace = @namespace;
        }

        public MetaPersistentType(string name, string @namespace, MetaTable table)
            : this(name, @namespace)
        {
            this.Table = table;
        }

        public MetaTable Table { get; set; }

        public MetaPersistentType BaseType
        {
            get { return this.baseType; }
            set
            {
                if (this.baseType == value)
                {
                    return;
                }
                if (this.baseType != null)
                {
                    this.baseType.derivedTypes.Remove(this);
                }
                if (value != null)
                {
                    value.derivedTypes.Add(this);
                }
            }
        }

        public IList<MetaPersistentType> DerivedTypes
        {
            get { return this.derivedTypes; }
        }

        public IList<MetaInterface> Interfaces
        {
            get { return this.interfaces; }
        }

        public InheritanceStrategy InheritanceStrategy { get; set; }

        public string DiscriminatorValue { get; set; }

        public MetaColumn DiscriminatorColumn { get; set; }

        public MetaPrimitiveMember KeyGeneratorMember { get; set; }

        public KeyGenerator KeyGeneratorName { get; set; }

        public IdentityType IdentityType { get; set; }

        public string IdentityClassTypeName { get; set; }

        public DataAccessKind DataAccessKind { get; set; }

        public TypeAccessModifier TypeAccessModifier { get; set; }

        public TypeInheritanceModifier TypeInheritanceModifier { get; set; }

        public OptimisticConcurrencyControlStrategy OptimisticConcurrencyControlStrategy { get; set; }

        public CascadeDeleteOption UseCascadeDelete { get; set; }

        public CacheStrategy CacheStrategy { get; set; }

        public bool ShouldUpdateSchema { get; set; }

        /// <summary>Whether the schema handler drops the type's table (MetadataWorker.MarkForDropping).</summary>
        internal bool IsMarkedForDropping { get; set; }

        public bool IsArtificial { get; set; }

        /// <summary>The type's own members, and with <paramref name="includeInherited"/> those of its base types first.</summary>
        public IEnumerable<MetaMember> GetMembers(bool includeInherited)
        {
            List<MetaMember> result = new List<MetaMember>();
            if (includeInherited && this.baseType != null)
            {
                result.AddRange(this.baseType.GetMembers(true));
            }
            result.AddRange(this.Members);
            return result;
        }
    }

    public abstract class MetaMember : MetaItem, ICustomAttributable
    {
        private readonly List<MetaCustomAttribute> customAttributes = new List<MetaCustomAttribute>();

        protected MetaMember()
        {
            this.IsVisible = true;
        }

        protected MetaMember(string fieldName, string propertyName, MetaType memberType)
            : this()
        {
            this.Name = fieldName;
            this.PropertyName = propertyName;
            this.MemberType = memberType;
        }

        public string PropertyName { get; set; }

        public MetaType MemberType { get; set; }

        /// <summary>Full name of the type whose member this one implements (interface members).</summary>
        public string MemberDefinitionType { get; set; }

        /// <summary>The persistent type that owns the member (set when the member is added to its Members).</summary>
        public MetaPersistentType DeclaringType
        {
            get { return this.GetParent() as MetaPersistentType; }
            set
            {
                MetaType owner = this.GetParent() as MetaType;
                if (owner == value)
                {
                    return;
                }
                if (owner != null)
                {
                    owner.Members.Remove(this);
                }
                if (value != null)
                {
                    value.Members.Add(this);
                }
            }
        }

        public DataAccessKind DataAccessKind { get; set; }

        public MemberAccessModifier MemberAccessModifier { get; set; }

        public MemberInheritanceModifier MemberInheritanceModifier { get; set; }

        public LoadBehavior LoadingBehavior { get; set; }

        public NullValueBehavior NullValueBehavior { get; set; }

        public bool IsVisible { get; set; }

        public bool IsArtificial { get; set; }

        public bool IsStructMember { get; set; }

        public IList<MetaCustomAttribute> CustomAttributes
        {
            get { return this.customAttributes; }
        }
    }

    public class MetaPrimitiveMember : MetaMember
    {
        public MetaPrimitiveMember()
        {
        }

        public MetaPrimitiveMember(string fieldName, string propertyName, MetaType memberType)
            : base(fieldName, propertyName, memberType)
        {
        }

        public MetaColumn Column { get; set; }

        public bool IsIdentity { get; set; }

        public bool IsVersion { get; set; }

        public bool IsSerializedToBlob { get; set; }

        public bool IsMappedToTableColumn()
        {
            return this.Column != null && this.Column.Table != null;
        }
    }

    public class MetaNavigationMember : MetaMember
    {
        private MetaAssociation association;

        public MetaNavigationMember()
        {
        }

        public MetaNavigationMember(string fieldName, string propertyName, bool visible, MetaType memberType, bool artificial, DataAccessKind accessKind, NullValueBehavior nullValue, LoadBehavior defaultFetchGroup, bool structMember, Multiplicity multiplicity, MetaAssociation association, bool master, bool managed, bool depend, MetaType keyType)
            : base(fieldName, propertyName, memberType)
        {
            this.IsVisible = visible;
            this.IsArtificial = artificial;
            this.DataAccessKind = accessKind;
            this.NullValueBehavior = nullValue;
            this.LoadingBehavior = defaultFetchGroup;
            this.IsStructMember = structMember;
            this.Multiplicity = multiplicity;
            this.Master = master;
            this.IsManaged = managed;
            this.IsDependent = depend;
            this.KeyType = keyType;
            this.Association = association;
        }

        /// <summary>The association this member is an end of; setting it makes the member the association's free end.</summary>
        public MetaAssociation Association
        {
            get { return this.association; }
            set
            {
                if (this.association == value)
                {
                    return;
                }
                MetaAssociation old = this.association;
                this.association = value;
                if (old != null)
                {
                    old.Detach(this);
                }
                if (value != null && value.SourceEnd != this && value.TargetEnd != this)
                {
                    if (value.SourceEnd == null)
                    {
                        value.SourceEnd = this;
                    }
                    else
                    {
                        value.TargetEnd = this;
                    }
                }
            }
        }

        public Multiplicity Multiplicity { get; set; }

        public bool Master { get; set; }

        public bool IsManaged { get; set; }

        public bool IsDependent { get; set; }

        public MetaType KeyType { get; set; }

        public MetaNavigationMember GetOppositeMember()
        {
            if (this.association == null)
            {
                return null;
            }
            return this.association.SourceEnd == this ? this.association.TargetEnd : this.association.SourceEnd;
        }
    }

    public interface ICustomAttributable
    {
        IList<MetaCustomAttribute> CustomAttributes { get; }
    }

    public class MetaCustomAttributeParameter
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsConstructorParameter { get; set; }
    }

    public class MetaCustomAttribute : ICloneable
    {
        private IList<MetaCustomAttributeParameter> parameters = new List<MetaCustomAttributeParameter>();

        public MetaCustomAttribute()
        {
        }

        public MetaCustomAttribute(string name, string @namespace)
        {
            this.Name = name;
            this.Namespace = @namespace;
        }

        public string Name { get; set; }

        public string Namespace { get; set; }

        public IList<MetaCustomAttributeParameter> Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value ?? new List<MetaCustomAttributeParameter>(); }
        }

        /// <summary>A copy with copies of the parameters, so editing the copy leaves this one as it is.</summary>
        public object Clone()
        {
            MetaCustomAttribute clone = new MetaCustomAttribute(this.Name, this.Namespace);
            foreach (MetaCustomAttributeParameter parameter in this.parameters)
            {
                clone.parameters.Add(new MetaCustomAttributeParameter { Name = parameter.Name, Value = parameter.Value, IsConstructorParameter = parameter.IsConstructorParameter });
            }
            return clone;
        }
    }

    /// <summary>Attributes are the same when their full type names (namespace and name) are.</summary>
    public class MetaCustomAttributeFullTypeNameComparer : IEqualityComparer<MetaCustomAttribute>
    {
        public bool Equals(MetaCustomAttribute x, MetaCustomAttribute y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }
            return string.Equals(x.Namespace, y.Namespace, StringComparison.Ordinal) && string.Equals(x.Name, y.Name, StringComparison.Ordinal);
        }

        public int GetHashCode(MetaCustomAttribute obj)
        {
            return ((obj.Namespace ?? string.Empty) + "." + obj.Name).GetHashCode();
        }
    }
}
