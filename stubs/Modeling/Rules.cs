// Stand-in for the VS DSL modeling framework: rules (RuleOn, add/change/delete rules) fired inline
// or when the local or top-level transaction commits, and the element events of the store.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	public enum TimeToFire { Inline, LocalCommit, TopLevelCommit }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RuleOnAttribute : Attribute
	{
		public RuleOnAttribute(Type typeRuleIsDefinedOn)
		{
			this.TypeRuleIsDefinedOn = typeRuleIsDefinedOn;
			this.FireTime = TimeToFire.TopLevelCommit;
		}

		public Type TypeRuleIsDefinedOn { get; private set; }
		public TimeToFire FireTime { get; set; }
		public int Priority { get; set; }
		public bool InitiallyDisabled { get; set; }
	}

	public abstract class Rule
	{
		public bool IsEnabled { get; set; }
		public TimeToFire FireTime { get; set; }
		public int Priority { get; set; }
		internal Type On { get; set; }
	}

	public abstract class AddRule : Rule
	{
		public virtual void ElementAdded(ElementAddedEventArgs e) { }
	}

	public abstract class DeleteRule : Rule
	{
		public virtual void ElementDeleted(ElementDeletedEventArgs e) { }
	}

	public abstract class DeletingRule : Rule
	{
		public virtual void ElementDeleting(ElementDeletingEventArgs e) { }
	}

	public abstract class ChangeRule : Rule
	{
		public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e) { }
	}

	public abstract class RolePlayerChangeRule : Rule
	{
		public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e) { }
	}

	public abstract class RolePlayerPositionChangeRule : Rule
	{
		public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e) { }
	}

	public class RuleManager
	{
		private readonly Store store;
		private readonly List<Rule> rules = new List<Rule>();

		internal RuleManager(Store store)
		{
			this.store = store;
		}

		internal void Register(Type ruleType)
		{
			foreach (RuleOnAttribute a in ruleType.GetCustomAttributes(typeof(RuleOnAttribute), false))
			{
				Rule rule = (Rule)Activator.CreateInstance(ruleType, true);
				rule.On = a.TypeRuleIsDefinedOn;
				rule.FireTime = a.FireTime;
				rule.Priority = a.Priority;
				rule.IsEnabled = !a.InitiallyDisabled;
				this.rules.Add(rule);
			}
		}

		public void EnableRule(Type ruleType) { this.SetEnabled(ruleType, true); }
		public void DisableRule(Type ruleType) { this.SetEnabled(ruleType, false); }

		private void SetEnabled(Type ruleType, bool enabled)
		{
			foreach (Rule r in this.rules.Where(r => r.GetType() == ruleType))
			{
				r.IsEnabled = enabled;
			}
		}

		private void Fire<TRule>(Transaction t, ModelElement element, Action<TRule> call) where TRule : Rule
		{
			if (this.store.InUndoRedoOrRollback)
			{
				return;
			}
			foreach (TRule rule in this.rules.OfType<TRule>().Where(r => r.On.IsInstanceOfType(element)).OrderBy(r => r.Priority).ToList())
			{
				TRule r = rule;
				Action a = () => { if (r.IsEnabled && !element.IsDeleted || r is DeleteRule) call(r); };
				if (r.FireTime == TimeToFire.Inline)
				{
					if (r.IsEnabled)
					{
						call(r);
					}
				}
				else
				{
					t.pending.Add(new KeyValuePair<bool, Action>(r.FireTime == TimeToFire.TopLevelCommit, a));
				}
			}
		}

		/// <summary>Runs the rules queued in the committing transaction: local-commit rules
		/// always, top-level ones when it has no parent; rules may queue more.</summary>
		internal void FireCommitRules(Transaction t)
		{
			while (true)
			{
				int i = t.pending.FindIndex(p => !p.Key || t.Parent == null);
				if (i < 0)
				{
					return;
				}
				Action a = t.pending[i].Value;
				t.pending.RemoveAt(i);
				a();
			}
		}

		/// <summary>Events wait for the top-level commit; a value that a rollback sets back is told at once.</summary>
		private void Event(Transaction t, Action a)
		{
			if (!this.store.InUndoRedoOrRollback)
			{
				t.events.Add(a);
			}
			else
			{
				a();
			}
		}

		internal void ElementAdded(Transaction t, ModelElement e)
		{
			ElementAddedEventArgs args = new ElementAddedEventArgs(e);
			this.Fire<AddRule>(t, e, r => r.ElementAdded(args));
			this.Event(t, () => this.store.EventManagerDirectory.ElementAdded.Raise(e, args));
		}

		internal void ElementDeleting(Transaction t, ModelElement e)
		{
			ElementDeletingEventArgs args = new ElementDeletingEventArgs(e);
			if (this.store.InUndoRedoOrRollback)
			{
				return;
			}
			foreach (DeletingRule r in this.rules.OfType<DeletingRule>().Where(r => r.IsEnabled && r.On.IsInstanceOfType(e)).ToList())
			{
				r.ElementDeleting(args);
			}
		}

		internal void ElementDeleted(Transaction t, ModelElement e)
		{
			ElementDeletedEventArgs args = new ElementDeletedEventArgs(e);
			this.Fire<DeleteRule>(t, e, r => r.ElementDeleted(args));
			this.Event(t, () => this.store.EventManagerDirectory.ElementDeleted.Raise(e, args));
		}

		internal void PropertyChanged(Transaction t, ModelElement e, Guid propertyId, object oldValue, object newValue)
		{
			DomainPropertyInfo p = this.store.DomainDataDirectory.FindDomainProperty(propertyId);
			if (p == null)
			{
				return;
			}
			ElementPropertyChangedEventArgs args = new ElementPropertyChangedEventArgs(e, p, oldValue, newValue);
			this.Fire<ChangeRule>(t, e, r => r.ElementPropertyChanged(args));
			this.Event(t, () => this.store.EventManagerDirectory.ElementPropertyChanged.Raise(e, args));
		}

		internal void RolePlayerChanged(Transaction t, ElementLink link, Guid roleId, ModelElement oldPlayer, ModelElement newPlayer)
		{
			DomainRoleInfo role = this.store.DomainDataDirectory.FindDomainRole(roleId);
			RolePlayerChangedEventArgs args = new RolePlayerChangedEventArgs(link, role, oldPlayer, newPlayer);
			this.Fire<RolePlayerChangeRule>(t, link, r => r.RolePlayerChanged(args));
			this.Event(t, () => this.store.EventManagerDirectory.RolePlayerChanged.Raise(link, args));
		}

		internal void RolePlayerPositionChanged(Transaction t, ElementLink link, DomainRoleInfo sourceRole, ModelElement source, ModelElement counterpart, int oldIndex, int newIndex)
		{
			RolePlayerOrderChangedEventArgs args = new RolePlayerOrderChangedEventArgs(link, sourceRole, source, counterpart, oldIndex, newIndex);
			this.Fire<RolePlayerPositionChangeRule>(t, link, r => r.RolePlayerPositionChanged(args));
			this.Event(t, () => this.store.EventManagerDirectory.RolePlayerOrderChanged.Raise(link, args));
		}
	}

	public class ElementEventArgs : EventArgs
	{
		public ElementEventArgs(ModelElement element) { this.ModelElement = element; }
		public ModelElement ModelElement { get; private set; }
		public Guid DomainClassId { get { return this.ModelElement.GetDomainClass().Id; } }
		public DomainClassInfo DomainClass { get { return this.ModelElement.GetDomainClass(); } }
	}

	public class ElementAddedEventArgs : ElementEventArgs
	{
		public ElementAddedEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementDeletedEventArgs : ElementEventArgs
	{
		public ElementDeletedEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementDeletingEventArgs : ElementEventArgs
	{
		public ElementDeletingEventArgs(ModelElement element) : base(element) { }
	}

	public class ElementPropertyChangedEventArgs : ElementEventArgs
	{
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo domainProperty, object oldValue, object newValue) : base(element)
		{
			this.DomainProperty = domainProperty;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public DomainPropertyInfo DomainProperty { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	}

	public class RolePlayerChangedEventArgs : ElementEventArgs
	{
		/// <summary>
		/// The oldRolePlayer argument is ignored and no OldRolePlayer property exists in this stub,
		/// unlike the DSL framework class, which exposes the old role player alongside
		/// NewRolePlayer.
		/// </summary>
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo role, ModelElement oldRolePlayer, ModelElement newRolePlayer) : base(link)
		{
			this.DomainRole = role;
			this.NewRolePlayer = newRolePlayer;
		}

		public ElementLink ElementLink { get { return (ElementLink)this.ModelElement; } }
		public DomainRoleInfo DomainRole { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get { return this.DomainRole.DomainRelationship; } }
		public ModelElement NewRolePlayer { get; private set; }
	}

	public class RolePlayerOrderChangedEventArgs : ElementEventArgs
	{
		/// <summary>
		/// The oldOrdinal and newOrdinal arguments are ignored and no OldOrdinal or NewOrdinal
		/// property exists in this stub, unlike the DSL framework class, which reports both
		/// positions.
		/// </summary>
		public RolePlayerOrderChangedEventArgs(ElementLink link, DomainRoleInfo sourceRole, ModelElement source, ModelElement counterpart, int oldOrdinal, int newOrdinal) : base(link)
		{
			this.SourceDomainRole = sourceRole;
			this.SourceElement = source;
			this.CounterpartRolePlayer = counterpart;
		}

		public ElementLink ElementLink { get { return (ElementLink)this.ModelElement; } }
		public ElementLink Link { get { return (ElementLink)this.ModelElement; } }
		public DomainRelationshipInfo DomainRelationship { get { return this.SourceDomainRole.DomainRelationship; } }
		public DomainRoleInfo SourceDomainRole { get; private set; }
		public DomainRoleInfo CounterpartDomainRole { get { return this.SourceDomainRole.OppositeDomainRole; } }
		public ModelElement SourceElement { get; private set; }
		public ModelElement CounterpartRolePlayer { get; private set; }
	}

	/// <summary>Handlers of one kind of element event, by domain class (and property).</summary>
	public abstract class ElementEventManager
	{
		public abstract void Add(DomainClassInfo domainClass, Delegate handler);
		public abstract void Remove(DomainClassInfo domainClass, Delegate handler);
	}

	public class ElementEventManager<TArgs> : ElementEventManager where TArgs : ElementEventArgs
	{
		public override void Add(DomainClassInfo domainClass, Delegate handler) { this.Add(domainClass, (EventHandler<TArgs>)handler); }
		public override void Remove(DomainClassInfo domainClass, Delegate handler) { this.Remove(domainClass, (EventHandler<TArgs>)handler); }

		private readonly List<KeyValuePair<object, EventHandler<TArgs>>> handlers = new List<KeyValuePair<object, EventHandler<TArgs>>>();

		public void Add(EventHandler<TArgs> handler) { this.handlers.Add(new KeyValuePair<object, EventHandler<TArgs>>(null, handler)); }
		public void Add(DomainClassInfo domainClass, EventHandler<TArgs> handler) { this.handlers.Add(new KeyValuePair<object, EventHandler<TArgs>>(domainClass, handler)); }
		public void Add(DomainPropertyInfo domainProperty, EventHandler<TArgs> handler) { this.handlers.Add(new KeyValuePair<object, EventHandler<TArgs>>(domainProperty, handler)); }
		public void Add(DomainRoleInfo domainRole, EventHandler<TArgs> handler) { this.handlers.Add(new KeyValuePair<object, EventHandler<TArgs>>(domainRole, handler)); }
		public void Add(DomainClassInfo domainClass, DomainPropertyInfo domainProperty, EventHandler<TArgs> handler) { this.Add(domainProperty, handler); }

		public void Remove(EventHandler<TArgs> handler) { this.handlers.RemoveAll(h => h.Value == handler); }
		public void Remove(DomainClassInfo domainClass, EventHandler<TArgs> handler) { this.handlers.RemoveAll(h => h.Key == domainClass && h.Value == handler); }
		public void Remove(DomainPropertyInfo domainProperty, EventHandler<TArgs> handler) { this.handlers.RemoveAll(h => h.Key == domainProperty && h.Value == handler); }
		public void Remove(DomainRoleInfo domainRole, EventHandler<TArgs> handler) { this.handlers.RemoveAll(h => h.Key == domainRole && h.Value == handler); }
		public void Remove(DomainClassInfo domainClass, DomainPropertyInfo domainProperty, EventHandler<TArgs> handler) { this.Remove(domainProperty, handler); }

		internal void Raise(ModelElement element, TArgs args)
		{
			foreach (KeyValuePair<object, EventHandler<TArgs>> h in this.handlers.ToList())
			{
				DomainClassInfo c = h.Key as DomainClassInfo;
				DomainPropertyInfo p = h.Key as DomainPropertyInfo;
				DomainRoleInfo r = h.Key as DomainRoleInfo;
				ElementPropertyChangedEventArgs pa = args as ElementPropertyChangedEventArgs;
				RolePlayerChangedEventArgs ra = args as RolePlayerChangedEventArgs;
				if (h.Key == null
					|| (c != null && element.GetDomainClass().IsDerivedFrom(c))
					|| (p != null && pa != null && pa.DomainProperty == p)
					|| (r != null && ra != null && ra.DomainRole == r))
				{
					h.Value(element, args);
				}
			}
		}
	}

	public class EventManagerDirectory
	{
		internal EventManagerDirectory(Store store)
		{
			this.ElementAdded = new ElementEventManager<ElementAddedEventArgs>();
			this.ElementDeleted = new ElementEventManager<ElementDeletedEventArgs>();
			this.ElementPropertyChanged = new ElementEventManager<ElementPropertyChangedEventArgs>();
			this.RolePlayerChanged = new ElementEventManager<RolePlayerChangedEventArgs>();
			this.RolePlayerOrderChanged = new ElementEventManager<RolePlayerOrderChangedEventArgs>();
		}

		public ElementEventManager<ElementAddedEventArgs> ElementAdded { get; private set; }
		public ElementEventManager<ElementDeletedEventArgs> ElementDeleted { get; private set; }
		public ElementEventManager<ElementPropertyChangedEventArgs> ElementPropertyChanged { get; private set; }
		public ElementEventManager<RolePlayerChangedEventArgs> RolePlayerChanged { get; private set; }
		public ElementEventManager<RolePlayerOrderChangedEventArgs> RolePlayerOrderChanged { get; private set; }
	}
}
