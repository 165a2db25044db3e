// Stand-in for the VS DSL modeling framework: model elements, element links, role and property
// assignments, linked element collections and the domain property value handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	public sealed class PropertyAssignment
	{
		public PropertyAssignment(Guid propertyId, object value)
		{
			this.PropertyId = propertyId;
			this.Value = value;
		}

		public Guid PropertyId { get; private set; }
		public object Value { get; private set; }
	}

	public sealed class RoleAssignment
	{
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayer = rolePlayer;
		}

		public RoleAssignment(Guid domainRoleId, Moniker rolePlayerMoniker)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayerMoniker = rolePlayerMoniker;
		}

		public Guid DomainRoleId { get; private set; }
		public ModelElement RolePlayer { get; private set; }
		public Moniker RolePlayerMoniker { get; private set; }

		public static RoleAssignment CreatePlaceholderRoleAssignment(Guid domainRoleId)
		{
			return new RoleAssignment(domainRoleId, (ModelElement)null);
		}
	}

	public enum ElementState
	{
		Active,
		Deleting,
		Deleted
	}

	public abstract class ModelElement
	{
		private Partition partition;

		protected ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			Transaction t = Transaction0(partition.Store);
			this.partition = partition;
			Guid id = Guid.NewGuid();
			if (propertyAssignments != null)
			{
				foreach (PropertyAssignment a in propertyAssignments)
				{
					if (a != null && a.PropertyId == ElementFactory.IdPropertyAssignment)
					{
						id = (Guid)a.Value;
					}
				}
			}
			this.Id = id;
			partition.ElementDirectory.Add(this);
			t.AddUndo(() => { partition.ElementDirectory.Remove(this); this.State = ElementState.Deleted; });
			if (propertyAssignments != null && propertyAssignments.Length > 0)
			{
				DomainClassInfo info = this.GetDomainClass();
				foreach (PropertyAssignment a in propertyAssignments)
				{
					if (a != null && a.PropertyId != ElementFactory.IdPropertyAssignment)
					{
						DomainPropertyInfo p = info.FindDomainProperty(a.PropertyId);
						if (p != null)
						{
							p.SetValue(this, a.Value);
						}
					}
				}
			}
			if (!(this is ElementLink))
			{
				partition.Store.RuleManager.ElementAdded(t, this);
			}
		}

		internal static Transaction Transaction0(Store store)
		{
			Transaction t = store.TransactionManager.CurrentTransaction;
			if (t == null)
			{
				throw new InvalidOperationException("The store can only be changed inside a transaction.");
			}
			return t;
		}

		public Guid Id { get; private set; }
		public Partition Partition { get { return this.partition; } set { this.partition = value; } }
		public Store Store { get { return this.partition == null ? null : this.partition.Store; } }
		public ElementState State { get; internal set; }
		public bool IsDeleted { get { return this.State == ElementState.Deleted; } }
		public bool IsActive { get { return this.State == ElementState.Active; } }

		public virtual DomainClassInfo GetDomainClass()
		{
			return this.Store.DomainDataDirectory.GetDomainClass(this.GetType());
		}

		public void Delete()
		{
			this.Delete(new Guid[0]);
		}

		public virtual void Delete(params Guid[] domainRolesToNotPropagate)
		{
			if (this.State != ElementState.Active)
			{
				return;
			}
			Store store = this.Store;
			Transaction t = Transaction0(store);
			// collect the element, every link it plays a role in, and what those links propagate to
			List<ModelElement> closure = new List<ModelElement>();
			Queue<ModelElement> work = new Queue<ModelElement>();
			work.Enqueue(this);
			while (work.Count > 0)
			{
				ModelElement e = work.Dequeue();
				if (closure.Contains(e) || e.State != ElementState.Active)
				{
					continue;
				}
				closure.Add(e);
				foreach (ElementLink link in store.AllLinksOf(e))
				{
					work.Enqueue(link);
				}
				ElementLink l = e as ElementLink;
				if (l != null)
				{
					foreach (DomainRoleInfo role in l.GetDomainRelationship().DomainRoles)
					{
						ModelElement player = l.GetRolePlayer(role.Id);
						if (role.PropagatesDelete && player != null && Array.IndexOf(domainRolesToNotPropagate, role.Id) < 0)
						{
							work.Enqueue(player);
						}
					}
				}
			}
			foreach (ModelElement e in closure)
			{
				e.State = ElementState.Deleting;
				store.RuleManager.ElementDeleting(t, e);
			}
			for (int i = closure.Count - 1; i >= 0; i--)
			{
				ModelElement e = closure[i];
				ElementLink l = e as ElementLink;
				if (l != null)
				{
					l.Detach(t);
				}
				Partition p = e.Partition;
				p.ElementDirectory.Remove(e);
				e.State = ElementState.Deleted;
				t.AddUndo(() => { p.ElementDirectory.Add(e); e.State = ElementState.Active; });
				store.RuleManager.ElementDeleted(t, e);
			}
		}

		protected internal static TCollection GetRoleCollection<TCollection, TElement>(ModelElement element, Guid domainRoleId)
			where TCollection : LinkedElementCollection<TElement>
			where TElement : ModelElement
		{
			return (TCollection)Activator.CreateInstance(typeof(TCollection), element, domainRoleId);
		}

		public TCollection GetRoleCollection<TCollection, TElement>(Guid domainRoleId)
			where TCollection : LinkedElementCollection<TElement>
			where TElement : ModelElement
		{
			return GetRoleCollection<TCollection, TElement>(this, domainRoleId);
		}

		protected virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype) { return false; }
		protected virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup) { }
		protected virtual void MergeDisconnect(ModelElement sourceElement) { }
		internal bool CanMergeRoot(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype) { return this.CanMerge(rootElement, elementGroupPrototype); }
		internal void MergeRelateRoot(ModelElement sourceElement, ElementGroup elementGroup) { this.MergeRelate(sourceElement, elementGroup); }
		public void Copy() { }

		public override string ToString()
		{
			DomainClassInfo info = this.Store == null ? null : this.Store.DomainDataDirectory.FindDomainClass(this.GetType());
			string name;
			if (info != null && DomainClassInfo.TryGetName(this, out name))
			{
				return name;
			}
			return base.ToString();
		}
	}

	public abstract class ElementLink : ModelElement
	{
		private readonly Dictionary<Guid, ModelElement> players = new Dictionary<Guid, ModelElement>();

		protected ElementLink(Partition partition, params RoleAssignment[] roleAssignments) : this(partition, roleAssignments, null) { }

		protected ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			Transaction t = Transaction0(partition.Store);
			if (roleAssignments != null)
			{
				foreach (RoleAssignment r in roleAssignments)
				{
					if (r.RolePlayer != null)
					{
						this.SetRolePlayer(t, r.DomainRoleId, r.RolePlayer);
					}
					else if (r.RolePlayerMoniker != null)
					{
						r.RolePlayerMoniker.Attach(this, r.DomainRoleId);
					}
				}
			}
			partition.Store.RuleManager.ElementAdded(t, this);
		}

		public DomainRelationshipInfo GetDomainRelationship()
		{
			return (DomainRelationshipInfo)this.GetDomainClass();
		}

		public ReadOnlyCollection<ModelElement> LinkedElements
		{
			get
			{
				return this.GetDomainRelationship().DomainRoles.Select(r => this.GetRolePlayer(r.Id)).ToList().AsReadOnly();
			}
		}

		internal ModelElement GetRolePlayer(Guid roleId)
		{
			ModelElement e;
			return this.players.TryGetValue(roleId, out e) ? e : null;
		}

		internal void SetRolePlayer(Transaction t, Guid roleId, ModelElement player)
		{
			ModelElement old = this.GetRolePlayer(roleId);
			if (old == player)
			{
				return;
			}
			Store store = this.Store;
			int oldIndex = -1;
			if (old != null)
			{
				List<ElementLink> list = store.LinksOf(old, roleId, true);
				oldIndex = list.IndexOf(this);
				list.Remove(this);
			}
			if (player != null)
			{
				store.LinksOf(player, roleId, true).Add(this);
				this.players[roleId] = player;
			}
			else
			{
				this.players.Remove(roleId);
			}
			t.AddUndo(() =>
			{
				if (player != null)
				{
					store.LinksOf(player, roleId, true).Remove(this);
				}
				if (old != null)
				{
					List<ElementLink> list = store.LinksOf(old, roleId, true);
					list.Insert(Math.Min(Math.Max(oldIndex, 0), list.Count), this);
					this.players[roleId] = old;
				}
				else
				{
					this.players.Remove(roleId);
				}
			});
			if (old != null && this.State == ElementState.Active && this.Partition.ElementDirectory.FindElement(this.Id) != null)
			{
				store.RuleManager.RolePlayerChanged(t, this, roleId, old, player);
			}
		}

		internal void Detach(Transaction t)
		{
			Store store = this.Store;
			foreach (KeyValuePair<Guid, ModelElement> kv in this.players.ToList())
			{
				List<ElementLink> list = store.LinksOf(kv.Value, kv.Key, true);
				int index = list.IndexOf(this);
				list.Remove(this);
				Guid roleId = kv.Key;
				ModelElement player = kv.Value;
				t.AddUndo(() =>
				{
					List<ElementLink> l = store.LinksOf(player, roleId, true);
					l.Insert(Math.Min(Math.Max(index, 0), l.Count), this);
				});
			}
		}
	}

	/// <summary>The live list of elements linked to one element through one of its roles.</summary>
	public class LinkedElementCollection<T> : IList<T>, IList where T : ModelElement
	{
		private readonly ModelElement sourceElement;
		private readonly DomainRoleInfo sourceRole;

		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			this.sourceElement = sourceElement;
			this.sourceRole = sourceElement.Store.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
		}

		public ModelElement SourceElement { get { return this.sourceElement; } }
		public DomainRoleInfo SourceDomainRole { get { return this.sourceRole; } }

		private List<ElementLink> Links
		{
			get { return this.sourceElement.Store.LinksOf(this.sourceElement, this.sourceRole.Id, false) ?? new List<ElementLink>(); }
		}

		private List<T> Items
		{
			get
			{
				Guid opposite = this.sourceRole.OppositeDomainRole.Id;
				return this.Links.Select(l => l.GetRolePlayer(opposite)).OfType<T>().ToList();
			}
		}

		public T this[int index]
		{
			get { return this.Items[index]; }
			set { this.RemoveAt(index); this.Insert(index, value); }
		}

		public int Count { get { return this.Items.Count; } }
		public bool IsReadOnly { get { return false; } }

		public void Add(T item)
		{
			this.sourceRole.DomainRelationship.CreateLink(this.sourceElement, this.sourceRole, item);
		}

		public void AddRange(IEnumerable<T> items)
		{
			foreach (T item in items.ToList())
			{
				this.Add(item);
			}
		}

		public void Insert(int index, T item)
		{
			this.Add(item);
			this.Move(this.Count - 1, index);
		}

		public void Move(int oldIndex, int newIndex)
		{
			List<ElementLink> links = this.Links;
			ElementLink link = links[oldIndex];
			links.RemoveAt(oldIndex);
			links.Insert(newIndex, link);
			Transaction t = ModelElement.Transaction0(this.sourceElement.Store);
			t.AddUndo(() => { links.Remove(link); links.Insert(oldIndex, link); });
			this.sourceElement.Store.RuleManager.RolePlayerPositionChanged(t, link, this.sourceRole, this.sourceElement, this[newIndex], oldIndex, newIndex);
		}

		/// <summary>Reorders the links so that the elements follow the comparer.</summary>
		public void Sort(IComparer<T> comparer)
		{
			Guid opposite = this.sourceRole.OppositeDomainRole.Id;
			List<ElementLink> links = this.Links;
			List<ElementLink> before = links.ToList();
			List<ElementLink> sorted = links.OrderBy(l => (T)l.GetRolePlayer(opposite), comparer).ToList();
			links.Clear();
			links.AddRange(sorted);
			ModelElement.Transaction0(this.sourceElement.Store).AddUndo(() => { links.Clear(); links.AddRange(before); });
		}

		public void Move(T item, int newIndex)
		{
			this.Move(this.IndexOf(item), newIndex);
		}

		public bool Remove(T item)
		{
			Guid opposite = this.sourceRole.OppositeDomainRole.Id;
			ElementLink link = this.Links.FirstOrDefault(l => l.GetRolePlayer(opposite) == item);
			if (link == null)
			{
				return false;
			}
			link.Delete(this.sourceRole.Id, this.sourceRole.OppositeDomainRole.Id);
			return true;
		}

		public void RemoveAt(int index) { this.Remove(this[index]); }

		public void Clear()
		{
			foreach (ElementLink link in this.Links.ToList())
			{
				link.Delete(this.sourceRole.Id, this.sourceRole.OppositeDomainRole.Id);
			}
		}

		public bool Contains(T item) { return this.Items.Contains(item); }
		public int IndexOf(T item) { return this.Items.IndexOf(item); }
		public void CopyTo(T[] array, int arrayIndex) { this.Items.CopyTo(array, arrayIndex); }
		public IEnumerator<T> GetEnumerator() { return this.Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		bool IList.IsFixedSize { get { return false; } }
		int IList.Add(object value) { this.Add((T)value); return this.Count - 1; }
		bool IList.Contains(object value) { return value is T && this.Contains((T)value); }
		int IList.IndexOf(object value) { return value is T ? this.IndexOf((T)value) : -1; }
		void IList.Insert(int index, object value) { this.Insert(index, (T)value); }
		void IList.Remove(object value) { this.Remove((T)value); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)this.Items).CopyTo(array, index); }
	}

	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }
		public abstract Type ValueType { get; }
		public abstract object GetValueAsObject(ModelElement element);
		public abstract void SetValueAsObject(ModelElement element, object value);

		public static DomainPropertyValueHandler Instance(Type handlerType)
		{
			System.Reflection.FieldInfo f = handlerType.GetField("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			if (f != null)
			{
				return (DomainPropertyValueHandler)f.GetValue(null);
			}
			return (DomainPropertyValueHandler)Activator.CreateInstance(handlerType, true);
		}
	}

	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		public abstract TValue GetValue(TElement element);
		public abstract void SetValue(TElement element, TValue newValue);

		public override Type ValueType { get { return typeof(TValue); } }
		public override object GetValueAsObject(ModelElement element) { return this.GetValue((TElement)element); }
		public override void SetValueAsObject(ModelElement element, object value) { this.SetValue((TElement)element, (TValue)value); }

		protected void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
			ModelElement.Transaction0(element.Store);
		}

		protected void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			Store store = element.Store;
			Transaction t = ModelElement.Transaction0(store);
			t.AddUndo(() => this.SetValue(element, oldValue));
			store.RuleManager.PropertyChanged(t, element, this.DomainPropertyId, oldValue, newValue);
		}
	}

	public abstract class CalculatedPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler<TElement, TValue> where TElement : ModelElement
	{
		public override void SetValue(TElement element, TValue newValue)
		{
			throw new InvalidOperationException("A calculated property cannot be set.");
		}
	}
}
