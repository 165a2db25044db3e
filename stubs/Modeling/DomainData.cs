// Stand-in for the VS DSL modeling framework: domain models, the domain data directory
// (class, property, relationship and role infos) built from the generated types and attributes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling
{
	public enum DomainRoleOrder { Source, Target }
	public enum Multiplicity { ZeroOne, One, ZeroMany, OneMany }
	public enum PropagatesCopyOption { DoNotPropagateCopy, PropagatesCopyToLinkOnly, PropagatesCopyToLinkAndOppositeRolePlayer, PropagateCopyToLinkOnly = PropagatesCopyToLinkOnly, PropagateCopyToLinkAndOppositeRolePlayer = PropagatesCopyToLinkAndOppositeRolePlayer }
	public enum DomainPropertyKind { Normal, Calculated, CustomStorage, Custom }
	public enum ClosureType { CopyClosure, DeleteClosure }
	public enum VisitorFilterResult { Yes, No, DoNotCare, Never }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		public DomainObjectIdAttribute(string id) { this.Id = new Guid(id); }
		public Guid Id { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DomainModelOwnerAttribute : Attribute
	{
		/// <summary>
		/// The type argument is ignored and not stored in this stub, unlike the framework's
		/// attribute, which keeps the owning domain model type and exposes it.
		/// </summary>
		public DomainModelOwnerAttribute(Type domainModelType) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class DependsOnDomainModelAttribute : Attribute
	{
		public DependsOnDomainModelAttribute(Type extendedDomainModelType) { this.ExtendedDomainModelType = extendedDomainModelType; }
		public Type ExtendedDomainModelType { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class DomainPropertyAttribute : Attribute
	{
		public DomainPropertyKind Kind { get; set; }
		public bool IsElementName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		public bool IsEmbedding { get; set; }
		public bool AllowsDuplicates { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class DomainRoleAttribute : Attribute
	{
		public DomainRoleAttribute(DomainRoleOrder order) { this.Order = order; }
		public DomainRoleOrder Order { get; private set; }
		public string PropertyName { get; set; }
		public string PropertyDisplayNameKey { get; set; }
		public bool PropagatesDelete { get; set; }
		public PropagatesCopyOption PropagatesCopy { get; set; }
		// callers pass the framework's or their own enum of the same names
		public object Multiplicity { get; set; }
	}

	public sealed class DomainMemberInfo
	{
		public DomainMemberInfo(Type implementationClass, string propertyName, Guid id, Type propertyHandlerType)
		{
			this.ImplementationClass = implementationClass;
			this.Name = propertyName;
			this.Id = id;
			this.PropertyHandlerType = propertyHandlerType;
		}

		public Type ImplementationClass { get; private set; }
		public string Name { get; private set; }
		public Guid Id { get; private set; }
		public Type PropertyHandlerType { get; private set; }
	}

	public sealed class DomainRolePlayerInfo
	{
		public DomainRolePlayerInfo(Type implementationClass, string propertyName, Guid id)
		{
			this.ImplementationClass = implementationClass;
			this.Name = propertyName;
			this.Id = id;
		}

		public Type ImplementationClass { get; private set; }
		public string Name { get; private set; }
		public Guid Id { get; private set; }
	}

	/// <summary>Base of the generated domain models: lists their types, properties and roles and
	/// creates their elements.</summary>
	public abstract class DomainModel
	{
		protected DomainModel(Store store, Guid id)
		{
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			this.Store = store;
			this.Id = id;
		}

		public Store Store { get; private set; }
		public Guid Id { get; private set; }
		public DomainModelInfo DomainModelInfo { get; internal set; }
		public virtual System.Resources.ResourceManager ResourceManager { get { return null; } }

		protected virtual Type[] GetGeneratedDomainModelTypes() { return new Type[0]; }
		protected virtual Type[] GetCustomDomainModelTypes() { return new Type[0]; }
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() { return new DomainMemberInfo[0]; }
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() { return new DomainRolePlayerInfo[0]; }

		internal Type[] AllTypes { get { return this.GetGeneratedDomainModelTypes().Concat(this.GetCustomDomainModelTypes() ?? new Type[0]).ToArray(); } }
		internal DomainMemberInfo[] Properties { get { return this.GetGeneratedDomainProperties(); } }
		internal DomainRolePlayerInfo[] Roles { get { return this.GetGeneratedDomainRoles(); } }

		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			return (ModelElement)Activator.CreateInstance(elementType, partition, propertyAssignments);
		}

		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return (ElementLink)Activator.CreateInstance(elementLinkType, partition, roleAssignments, propertyAssignments);
		}

		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return null;
		}
	}

	public class CoreDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("2b4b9ea1-0a4c-4c59-9b4e-0b8e4c1a0001");
		public CoreDomainModel(Store store) : base(store, DomainModelId) { }
	}

	public abstract class DomainObjectInfo
	{
		public Guid Id { get; internal set; }
		public string Name { get; internal set; }
		public string FullName { get; internal set; }
		public DomainModelInfo DomainModel { get; internal set; }
		public virtual string DisplayName { get { return this.Name; } }
		public virtual string Description { get { return string.Empty; } }
		public override string ToString() { return this.Name; }
	}

	public class DomainModelInfo : DomainObjectInfo
	{
		internal readonly List<DomainClassInfo> classes = new List<DomainClassInfo>();

		public DomainModel Instance { get; internal set; }
		public IMonikerResolver MonikerResolver { get { return this.Instance.Store.FindMonikerResolver(this.Id); } }
	}

	public class DomainClassInfo : DomainObjectInfo
	{
		internal readonly List<DomainClassInfo> children = new List<DomainClassInfo>();
		internal readonly List<DomainPropertyInfo> properties = new List<DomainPropertyInfo>();
		internal readonly List<DomainRoleInfo> rolesPlayed = new List<DomainRoleInfo>();

		public Type ImplementationClass { get; internal set; }
		public DomainClassInfo BaseDomainClass { get; internal set; }

		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				List<DomainClassInfo> all = new List<DomainClassInfo>();
				foreach (DomainClassInfo c in this.children)
				{
					all.Add(c);
					all.AddRange(c.AllDescendants);
				}
				return all.AsReadOnly();
			}
		}

		public ReadOnlyCollection<DomainPropertyInfo> LocalDomainProperties { get { return this.properties.AsReadOnly(); } }

		public ReadOnlyCollection<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				List<DomainPropertyInfo> all = this.BaseDomainClass == null ? new List<DomainPropertyInfo>() : this.BaseDomainClass.AllDomainProperties.ToList();
				all.AddRange(this.properties);
				return all.AsReadOnly();
			}
		}


		public ReadOnlyCollection<DomainRoleInfo> AllDomainRolesPlayed
		{
			get
			{
				List<DomainRoleInfo> all = this.BaseDomainClass == null ? new List<DomainRoleInfo>() : this.BaseDomainClass.AllDomainRolesPlayed.ToList();
				all.AddRange(this.rolesPlayed);
				return all.AsReadOnly();
			}
		}

		public ReadOnlyCollection<DomainRoleInfo> AllEmbeddedByDomainRoles
		{
			get { return this.AllDomainRolesPlayed.Where(r => !r.IsSource && r.DomainRelationship.IsEmbedding).ToList().AsReadOnly(); }
		}

		/// <summary>
		/// When no property is marked IsElementName, this stub falls back to a string property
		/// called Name. The framework's NameDomainProperty gives only the property marked as the
		/// element name, and null when there is none.
		/// </summary>
		public DomainPropertyInfo NameDomainProperty
		{
			get
			{
				return this.AllDomainProperties.FirstOrDefault(p => p.IsElementName) ?? this.AllDomainProperties.FirstOrDefault(p => p.Name == "Name" && p.PropertyType == typeof(string));
			}
		}

		public bool IsDerivedFrom(DomainClassInfo domainClass)
		{
			for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass)
			{
				if (c == domainClass)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass)
			{
				if (c.Id == domainClassId)
				{
					return true;
				}
			}
			return false;
		}

		public DomainPropertyInfo FindDomainProperty(Guid id)
		{
			return this.AllDomainProperties.FirstOrDefault(p => p.Id == id);
		}

		public DomainPropertyInfo FindDomainProperty(string name, bool includeBaseClasses)
		{
			return (includeBaseClasses ? this.AllDomainProperties : this.LocalDomainProperties).FirstOrDefault(p => p.Name == name);
		}

		public static ElementLink FindEmbeddingElementLink(ModelElement embeddedElement)
		{
			if (embeddedElement == null || embeddedElement.Store == null)
			{
				return null;
			}
			foreach (DomainRoleInfo role in embeddedElement.GetDomainClass().AllEmbeddedByDomainRoles)
			{
				List<ElementLink> links = embeddedElement.Store.LinksOf(embeddedElement, role.Id, false);
				if (links != null && links.Count > 0)
				{
					return links[0];
				}
			}
			return null;
		}

		public static ModelElement FindEmbeddingElement(ModelElement embeddedElement)
		{
			ElementLink link = FindEmbeddingElementLink(embeddedElement);
			if (link == null)
			{
				return null;
			}
			DomainRelationshipInfo rel = link.GetDomainRelationship();
			return link.GetRolePlayer(rel.DomainRoles.First(r => r.IsSource).Id);
		}

		public static bool HasNameProperty(ModelElement element)
		{
			return element.GetDomainClass().NameDomainProperty != null;
		}

		public static bool TryGetName(ModelElement element, out string name)
		{
			DomainPropertyInfo p = element.GetDomainClass().NameDomainProperty;
			name = p == null ? null : p.GetValue(element) as string;
			return p != null;
		}

		/// <summary>Gives the element a name its siblings in the same embedding do not have:
		/// the class name followed by the first free number.</summary>
		public static void SetUniqueName(ModelElement element)
		{
			DomainPropertyInfo p = element.GetDomainClass().NameDomainProperty;
			if (p == null)
			{
				return;
			}
			ElementLink link = FindEmbeddingElementLink(element);
			IEnumerable<ModelElement> siblings = Enumerable.Empty<ModelElement>();
			if (link != null)
			{
				DomainRelationshipInfo rel = link.GetDomainRelationship();
				DomainRoleInfo sourceRole = rel.DomainRoles.First(r => r.IsSource);
				ModelElement parent = link.GetRolePlayer(sourceRole.Id);
				siblings = sourceRole.GetLinkedElements(parent);
			}
			HashSet<string> names = new HashSet<string>(siblings.Where(s => s != element).Select(s => p.GetValue(s) as string).Where(n => n != null));
			string baseName = element.GetDomainClass().Name;
			for (int i = 1; ; i++)
			{
				string candidate = baseName + i.ToString(System.Globalization.CultureInfo.InvariantCulture);
				if (!names.Contains(candidate))
				{
					p.SetValue(element, candidate);
					return;
				}
			}
		}
	}

	public class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly List<DomainRoleInfo> roles = new List<DomainRoleInfo>();

		public bool IsEmbedding { get; internal set; }
		public bool AllowsDuplicates { get; internal set; }
		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get { return (this.roles.Count == 0 && this.BaseDomainClass is DomainRelationshipInfo ? ((DomainRelationshipInfo)this.BaseDomainClass).roles : this.roles).AsReadOnly(); }
		}

		internal ElementLink CreateLink(ModelElement source, DomainRoleInfo sourceRole, ModelElement target)
		{
			RoleAssignment[] roles = new RoleAssignment[] { new RoleAssignment(sourceRole.Id, source), new RoleAssignment(sourceRole.OppositeDomainRole.Id, target) };
			return source.Store.ElementFactory.CreateElementLink(source.Partition, this, roles);
		}
	}

	public class DomainRoleInfo : DomainObjectInfo
	{
		public DomainRelationshipInfo DomainRelationship { get; internal set; }
		public DomainClassInfo RolePlayer { get; internal set; }
		public DomainRoleInfo OppositeDomainRole { get { return this.DomainRelationship.DomainRoles.First(r => r != this); } }
		public bool IsSource { get; internal set; }
		public string PropertyName { get; internal set; }
		public Multiplicity Multiplicity { get; internal set; }
		public bool PropagatesDelete { get; internal set; }
		public PropagatesCopyOption PropagatesCopy { get; internal set; }
		public bool IsEmbedding { get { return this.DomainRelationship.IsEmbedding && this.IsSource; } }
		public bool IsEmbedded { get { return this.DomainRelationship.IsEmbedding && !this.IsSource; } }

		public ModelElement GetRolePlayer(ElementLink link) { return link.GetRolePlayer(this.Id); }
		public ModelElement GetLinkedElement(ModelElement rolePlayer) { return this.OppositeDomainRole.GetLinkedElements(rolePlayer).FirstOrDefault(); }
		public void SetRolePlayer(ElementLink link, ModelElement rolePlayer) { SetRolePlayer(link, this.Id, rolePlayer); }

		public ReadOnlyCollection<ElementLink> GetElementLinks(ModelElement rolePlayer)
		{
			List<ElementLink> links = rolePlayer.Store.LinksOf(rolePlayer, this.Id, false);
			return (links == null ? new List<ElementLink>() : links.ToList()).AsReadOnly();
		}

		/// <summary>Elements at the other end of the links in which rolePlayer plays this role.</summary>
		public ReadOnlyCollection<ModelElement> GetLinkedElements(ModelElement rolePlayer)
		{
			Guid opposite = this.OppositeDomainRole.Id;
			return this.GetElementLinks(rolePlayer).Select(l => l.GetRolePlayer(opposite)).Where(e => e != null).ToList().AsReadOnly();
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId)
		{
			return link.GetRolePlayer(domainRoleId);
		}

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			link.SetRolePlayer(ModelElement.Transaction0(link.Store), domainRoleId, rolePlayer);
		}

		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			moniker.Attach(link, domainRoleId);
		}

		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			List<ElementLink> links = element.Store.LinksOf(element, domainRoleId, false);
			return (links == null ? new List<T>() : links.OfType<T>().ToList()).AsReadOnly();
		}

		public static ModelElement GetLinkedElement(ModelElement element, Guid domainRoleId)
		{
			DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			return role.GetLinkedElements(element).FirstOrDefault();
		}

		/// <summary>Replaces the link of a to-one role: the old link is deleted, a new one made.</summary>
		public static void SetLinkedElement(ModelElement element, Guid domainRoleId, ModelElement newValue)
		{
			DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			ReadOnlyCollection<ElementLink> links = role.GetElementLinks(element);
			if (links.Count == 1 && newValue != null && links[0].GetRolePlayer(role.OppositeDomainRole.Id) == newValue)
			{
				return;
			}
			foreach (ElementLink link in links)
			{
				link.Delete(role.Id, role.OppositeDomainRole.Id);
			}
			if (newValue != null)
			{
				role.DomainRelationship.CreateLink(element, role, newValue);
			}
		}
	}

	public class DomainPropertyInfo : DomainObjectInfo
	{
		public DomainClassInfo DomainClass { get; internal set; }
		public DomainPropertyValueHandler PropertyValueHandler { get; internal set; }
		public PropertyInfo PropertyInfo { get; internal set; }
		public Type PropertyType { get { return this.PropertyValueHandler.ValueType; } }
		public DomainPropertyKind Kind { get; internal set; }
		public bool IsElementName { get; internal set; }

		public object DefaultValue
		{
			get
			{
				DefaultValueAttribute a = this.PropertyInfo == null ? null : (DefaultValueAttribute)Attribute.GetCustomAttribute(this.PropertyInfo, typeof(DefaultValueAttribute));
				return a == null ? null : a.Value;
			}
		}

		public object GetValue(ModelElement element) { return this.PropertyValueHandler.GetValueAsObject(element); }
		public void SetValue(ModelElement element, object value) { this.PropertyValueHandler.SetValueAsObject(element, value); }
	}

	/// <summary>Everything the store knows about the loaded domain models.</summary>
	public class DomainDataDirectory
	{
		private readonly Store store;
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();
		private readonly List<DomainModelInfo> models = new List<DomainModelInfo>();

		internal DomainDataDirectory(Store store)
		{
			this.store = store;
		}

		public ReadOnlyCollection<DomainModelInfo> DomainModels { get { return this.models.AsReadOnly(); } }

		internal static Guid IdOf(MemberInfo member)
		{
			// a class of the double-derived pattern takes the id of its generated base
			DomainObjectIdAttribute a = (DomainObjectIdAttribute)Attribute.GetCustomAttribute(member, typeof(DomainObjectIdAttribute), true);
			if (a != null)
			{
				return a.Id;
			}
			Type type = member as Type;
			FieldInfo f = type == null ? null : type.GetField("DomainClassId", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
			return f != null ? (Guid)f.GetValue(null) : Guid.Empty;
		}

		internal void Register(DomainModel model)
		{
			DomainModelInfo info = new DomainModelInfo();
			info.Id = model.Id;
			info.Name = model.GetType().Name;
			info.FullName = model.GetType().FullName;
			info.Instance = model;
			model.DomainModelInfo = info;
			this.models.Add(info);
			List<Type> types = model.AllTypes.ToList();
			foreach (Type t in types.Where(t => typeof(ModelElement).IsAssignableFrom(t)))
			{
				Guid id = IdOf(t);
				if (id == Guid.Empty || this.classesByType.ContainsKey(t) || this.classes.ContainsKey(id))
				{
					continue;
				}
				DomainClassInfo c = typeof(ElementLink).IsAssignableFrom(t) ? new DomainRelationshipInfo() : new DomainClassInfo();
				c.Id = id;
				c.Name = t.Name;
				c.FullName = t.FullName;
				c.ImplementationClass = t;
				c.DomainModel = info;
				DomainRelationshipAttribute rel = (DomainRelationshipAttribute)Attribute.GetCustomAttribute(t, typeof(DomainRelationshipAttribute), false);
				if (rel != null && c is DomainRelationshipInfo)
				{
					((DomainRelationshipInfo)c).IsEmbedding = rel.IsEmbedding;
					((DomainRelationshipInfo)c).AllowsDuplicates = rel.AllowsDuplicates;
				}
				this.classes[id] = c;
				this.classesByType[t] = c;
				info.classes.Add(c);
			}
			foreach (DomainClassInfo c in info.classes)
			{
				for (Type b = c.ImplementationClass.BaseType; b != null; b = b.BaseType)
				{
					DomainClassInfo bc;
					if (this.classesByType.TryGetValue(b, out bc))
					{
						c.BaseDomainClass = bc;
						bc.children.Add(c);
						if (c is DomainRelationshipInfo && bc is DomainRelationshipInfo && ((DomainRelationshipAttribute)Attribute.GetCustomAttribute(c.ImplementationClass, typeof(DomainRelationshipAttribute), false)) == null)
						{
							((DomainRelationshipInfo)c).IsEmbedding = ((DomainRelationshipInfo)bc).IsEmbedding;
						}
						break;
					}
				}
			}
			foreach (DomainMemberInfo m in model.Properties)
			{
				DomainClassInfo c = this.GetDomainClass(m.ImplementationClass);
				DomainPropertyInfo p = new DomainPropertyInfo();
				p.Id = m.Id;
				p.Name = m.Name;
				p.FullName = c.FullName + "." + m.Name;
				p.DomainClass = c;
				p.DomainModel = info;
				p.PropertyValueHandler = DomainPropertyValueHandler.Instance(m.PropertyHandlerType);
				p.PropertyInfo = m.ImplementationClass.GetProperty(m.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				DomainPropertyAttribute pa = p.PropertyInfo == null ? null : (DomainPropertyAttribute)Attribute.GetCustomAttribute(p.PropertyInfo, typeof(DomainPropertyAttribute));
				if (pa != null)
				{
					p.Kind = pa.Kind;
					p.IsElementName = pa.IsElementName;
				}
				c.properties.Add(p);
				this.properties[p.Id] = p;
			}
			foreach (DomainRolePlayerInfo r in model.Roles)
			{
				DomainRelationshipInfo rel = (DomainRelationshipInfo)this.GetDomainClass(r.ImplementationClass);
				PropertyInfo pi = r.ImplementationClass.GetProperty(r.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) ?? r.ImplementationClass.GetProperty(r.Name);
				DomainRoleAttribute ra = (DomainRoleAttribute)Attribute.GetCustomAttribute(pi, typeof(DomainRoleAttribute));
				DomainRoleInfo role = new DomainRoleInfo();
				role.Id = r.Id;
				role.Name = r.Name;
				role.FullName = rel.FullName + "." + r.Name;
				role.DomainModel = info;
				role.DomainRelationship = rel;
				role.IsSource = ra.Order == DomainRoleOrder.Source;
				role.PropertyName = ra.PropertyName;
				role.Multiplicity = ra.Multiplicity == null ? Multiplicity.ZeroMany : (Multiplicity)Enum.Parse(typeof(Multiplicity), ra.Multiplicity.ToString());
				role.PropagatesDelete = ra.PropagatesDelete;
				role.PropagatesCopy = ra.PropagatesCopy;
				role.RolePlayer = this.FindDomainClass(pi.PropertyType);
				if (role.RolePlayer != null)
				{
					role.RolePlayer.rolesPlayed.Add(role);
				}
				rel.roles.Add(role);
				rel.roles.Sort((a, b) => a.IsSource == b.IsSource ? 0 : a.IsSource ? -1 : 1);
				this.roles[role.Id] = role;
			}
			foreach (Type t in types.Where(t => typeof(Rule).IsAssignableFrom(t) && !t.IsAbstract))
			{
				this.store.RuleManager.Register(t);
			}
		}

		public DomainClassInfo GetDomainClass(Guid domainClassId)
		{
			DomainClassInfo c = this.FindDomainClass(domainClassId);
			if (c == null)
			{
				throw new DomainDataNotFoundException(domainClassId);
			}
			return c;
		}

		public DomainClassInfo GetDomainClass(Type implementationClass)
		{
			DomainClassInfo c = this.FindDomainClass(implementationClass);
			if (c == null)
			{
				throw new DomainDataNotFoundException(implementationClass.FullName);
			}
			return c;
		}

		public DomainClassInfo FindDomainClass(Guid domainClassId)
		{
			DomainClassInfo c;
			return this.classes.TryGetValue(domainClassId, out c) ? c : null;
		}

		public DomainClassInfo FindDomainClass(Type implementationClass)
		{
			for (Type t = implementationClass; t != null; t = t.BaseType)
			{
				DomainClassInfo c;
				if (this.classesByType.TryGetValue(t, out c))
				{
					return c;
				}
			}
			return null;
		}

		public DomainClassInfo FindDomainClass(string domainClassFullName)
		{
			return this.classes.Values.FirstOrDefault(c => c.FullName == domainClassFullName || c.Name == domainClassFullName);
		}

		public DomainRelationshipInfo GetDomainRelationship(Guid domainRelationshipId) { return (DomainRelationshipInfo)this.GetDomainClass(domainRelationshipId); }
		public DomainRelationshipInfo FindDomainRelationship(Guid domainRelationshipId) { return this.FindDomainClass(domainRelationshipId) as DomainRelationshipInfo; }
		public DomainRelationshipInfo FindDomainRelationship(Type implementationClass) { return this.FindDomainClass(implementationClass) as DomainRelationshipInfo; }

		public DomainPropertyInfo GetDomainProperty(Guid domainPropertyId)
		{
			DomainPropertyInfo p = this.FindDomainProperty(domainPropertyId);
			if (p == null)
			{
				throw new DomainDataNotFoundException(domainPropertyId);
			}
			return p;
		}

		public DomainPropertyInfo FindDomainProperty(Guid domainPropertyId)
		{
			DomainPropertyInfo p;
			return this.properties.TryGetValue(domainPropertyId, out p) ? p : null;
		}

		public DomainRoleInfo GetDomainRole(Guid domainRoleId)
		{
			DomainRoleInfo r = this.FindDomainRole(domainRoleId);
			if (r == null)
			{
				throw new DomainDataNotFoundException(domainRoleId);
			}
			return r;
		}

		public DomainRoleInfo FindDomainRole(Guid domainRoleId)
		{
			DomainRoleInfo r;
			return this.roles.TryGetValue(domainRoleId, out r) ? r : null;
		}

		public DomainModelInfo GetDomainModel(Guid domainModelId)
		{
			return this.models.First(m => m.Id == domainModelId);
		}
	}

	public class DomainDataNotFoundException : Exception
	{
		public DomainDataNotFoundException(Guid id) : base("Domain data not found: " + id) { }
		public DomainDataNotFoundException(string name) : base("Domain data not found: " + name) { }
	}

	/// <summary>Creates elements and links through the domain model that owns their class.</summary>
	public class ElementFactory
	{
		public static readonly Guid IdPropertyAssignment = new Guid("8a5b6b8b-2c6d-4a5c-9b5a-7f7a7d5b9a01");
		private readonly Store store;

		internal ElementFactory(Store store)
		{
			this.store = store;
		}

		public ModelElement CreateElement(DomainClassInfo domainClass, params PropertyAssignment[] propertyAssignments)
		{
			return this.CreateElement(this.store.DefaultPartition, domainClass, propertyAssignments);
		}

		public ModelElement CreateElement(Partition partition, DomainClassInfo domainClass, params PropertyAssignment[] propertyAssignments)
		{
			return domainClass.DomainModel.Instance.CreateElement(partition, domainClass.ImplementationClass, propertyAssignments);
		}

		public ModelElement CreateElement(Guid domainClassId, params PropertyAssignment[] propertyAssignments)
		{
			return this.CreateElement(this.store.DomainDataDirectory.GetDomainClass(domainClassId), propertyAssignments);
		}

		public ElementLink CreateElementLink(DomainRelationshipInfo domainRelationship, params RoleAssignment[] roleAssignments)
		{
			return this.CreateElementLink(this.store.DefaultPartition, domainRelationship, roleAssignments);
		}

		public ElementLink CreateElementLink(Partition partition, DomainRelationshipInfo domainRelationship, params RoleAssignment[] roleAssignments)
		{
			return domainRelationship.DomainModel.Instance.CreateElementLink(partition, domainRelationship.ImplementationClass, roleAssignments, null);
		}
	}
}
