// Stand-in for the VS DSL modeling framework: the store, its partitions, element directory,
// transactions with undo on rollback, and the rule manager.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	public class Store : IServiceProvider, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly Dictionary<Guid, Partition> partitions = new Dictionary<Guid, Partition>();
		private readonly Dictionary<Guid, IMonikerResolver> monikerResolvers = new Dictionary<Guid, IMonikerResolver>();
		internal readonly Dictionary<ModelElement, Dictionary<Guid, List<ElementLink>>> links = new Dictionary<ModelElement, Dictionary<Guid, List<ElementLink>>>();
		internal readonly List<Moniker> pendingMonikers = new List<Moniker>();
		private readonly List<DomainModel> domainModels = new List<DomainModel>();

		public Store() : this((IServiceProvider)null) { }
		public Store(params Type[] domainModelTypes) : this(null, domainModelTypes) { }
		public Store(IServiceProvider serviceProvider, params Type[] domainModelTypes)
		{
			this.serviceProvider = serviceProvider;
			this.DomainDataDirectory = new DomainDataDirectory(this);
			this.TransactionManager = new TransactionManager(this);
			this.RuleManager = new RuleManager(this);
			this.EventManagerDirectory = new EventManagerDirectory(this);
			this.ElementDirectory = new ElementDirectory(this, null);
			this.SerializerDirectory = new DomainXmlSerializerDirectory();
			this.ElementFactory = new ElementFactory(this);
			this.UndoManager = new UndoManager(this);
			this.PropertyBag = new Dictionary<object, object>();
			this.DefaultPartition = new Partition(this);
			if (domainModelTypes != null && domainModelTypes.Length > 0)
			{
				this.LoadDomainModels(domainModelTypes);
			}
		}

		public Partition DefaultPartition { get; private set; }
		public IDictionary<Guid, Partition> Partitions { get { return this.partitions; } }
		public DomainDataDirectory DomainDataDirectory { get; private set; }
		public TransactionManager TransactionManager { get; private set; }
		public RuleManager RuleManager { get; private set; }
		public EventManagerDirectory EventManagerDirectory { get; private set; }
		public ElementDirectory ElementDirectory { get; private set; }
		public DomainXmlSerializerDirectory SerializerDirectory { get; private set; }
		public ElementFactory ElementFactory { get; private set; }
		public UndoManager UndoManager { get; private set; }
		public Dictionary<object, object> PropertyBag { get; private set; }
		public bool Disposed { get; private set; }
		public DomainModel DomainModel { get { return this.domainModels.LastOrDefault(); } }
		public bool TransactionActive { get { return this.TransactionManager.InTransaction; } }
		/// <summary>
		/// This is true only while Transaction.Rollback replays its undo log. In the framework it
		/// is also true during undo and redo, which this stub never performs because its
		/// UndoManager keeps no undo or redo stack.
		/// </summary>
		public bool InUndoRedoOrRollback { get { return this.TransactionManager.InRollback; } }
		public bool InSerializationTransaction
		{
			get { Transaction t = this.TransactionManager.CurrentTransaction; return t != null && t.TopLevelTransaction.IsSerializing; }
		}

		public void LoadDomainModels(params Type[] domainModelTypes)
		{
			List<Type> order = new List<Type>();
			foreach (Type t in domainModelTypes)
			{
				this.AddWithDependencies(t, order);
			}
			foreach (Type t in order)
			{
				if (this.domainModels.Any(m => m.GetType() == t))
				{
					continue;
				}
				DomainModel model = (DomainModel)Activator.CreateInstance(t, this);
				this.domainModels.Add(model);
				this.DomainDataDirectory.Register(model);
			}
		}

		private void AddWithDependencies(Type t, List<Type> order)
		{
			if (order.Contains(t))
			{
				return;
			}
			foreach (DependsOnDomainModelAttribute a in t.GetCustomAttributes(typeof(DependsOnDomainModelAttribute), true))
			{
				this.AddWithDependencies(a.ExtendedDomainModelType, order);
			}
			order.Add(t);
		}

		public DomainModel GetDomainModel(Guid domainModelId)
		{
			return this.domainModels.FirstOrDefault(m => m.DomainModelInfo.Id == domainModelId);
		}

		public T GetDomainModel<T>() where T : DomainModel
		{
			return this.domainModels.OfType<T>().FirstOrDefault();
		}

		public Partition DefaultPartitionForClass(Guid domainClassId)
		{
			return this.DefaultPartition;
		}

		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(Store))
			{
				return this;
			}
			return this.serviceProvider == null ? null : this.serviceProvider.GetService(serviceType);
		}

		public void AddMonikerResolver(Guid domainModelId, IMonikerResolver resolver)
		{
			this.monikerResolvers[domainModelId] = resolver;
		}

		public IMonikerResolver FindMonikerResolver(Guid domainModelId)
		{
			IMonikerResolver r;
			return this.monikerResolvers.TryGetValue(domainModelId, out r) ? r : null;
		}

		internal IEnumerable<IMonikerResolver> MonikerResolvers { get { return this.monikerResolvers.Values; } }

		public void RegisterMoniker(Moniker moniker)
		{
			if (!this.pendingMonikers.Contains(moniker))
			{
				this.pendingMonikers.Add(moniker);
			}
		}

		public void RemoveMoniker(Moniker moniker)
		{
			this.pendingMonikers.Remove(moniker);
		}

		internal List<ElementLink> LinksOf(ModelElement element, Guid roleId, bool create)
		{
			Dictionary<Guid, List<ElementLink>> byRole;
			if (!this.links.TryGetValue(element, out byRole))
			{
				if (!create)
				{
					return null;
				}
				byRole = new Dictionary<Guid, List<ElementLink>>();
				this.links[element] = byRole;
			}
			List<ElementLink> list;
			if (!byRole.TryGetValue(roleId, out list) && create)
			{
				list = new List<ElementLink>();
				byRole[roleId] = list;
			}
			return list;
		}

		internal IEnumerable<ElementLink> AllLinksOf(ModelElement element)
		{
			Dictionary<Guid, List<ElementLink>> byRole;
			if (!this.links.TryGetValue(element, out byRole))
			{
				return Enumerable.Empty<ElementLink>();
			}
			return byRole.Values.SelectMany(l => l).Distinct().ToList();
		}

		/// <summary>
		/// Dispose here only sets Disposed. The framework's Store also disposes what it holds, such
		/// as its domain models and partitions.
		/// </summary>
		public void Dispose()
		{
			this.Disposed = true;
		}
	}

	public class Partition
	{
		public Partition(Store store) : this(store, Guid.NewGuid()) { }

		public Partition(Store store, Guid id)
		{
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			this.Store = store;
			this.Id = id;
			this.ElementDirectory = new ElementDirectory(store, this);
			store.Partitions[id] = this;
		}

		public Store Store { get; private set; }
		public Guid Id { get; private set; }
		public ElementDirectory ElementDirectory { get; private set; }
		public DomainDataDirectory DomainDataDirectory { get { return this.Store.DomainDataDirectory; } }
		public ElementFactory ElementFactory { get { return this.Store.ElementFactory; } }
	}

	public class ElementDirectory
	{
		private readonly Store store;
		private readonly Partition partition;
		private readonly Dictionary<Guid, ModelElement> elements = new Dictionary<Guid, ModelElement>();

		internal ElementDirectory(Store store, Partition partition)
		{
			this.store = store;
			this.partition = partition;
		}

		private IEnumerable<ModelElement> Items
		{
			get
			{
				if (this.partition != null)
				{
					return this.elements.Values;
				}
				return this.store.Partitions.Values.SelectMany(p => p.ElementDirectory.elements.Values);
			}
		}

		internal void Add(ModelElement element) { this.elements[element.Id] = element; }
		internal void Remove(ModelElement element) { this.elements.Remove(element.Id); }

		public ReadOnlyCollection<ModelElement> AllElements { get { return this.Items.ToList().AsReadOnly(); } }

		public ModelElement GetElement(Guid id)
		{
			ModelElement e = this.FindElement(id);
			if (e == null)
			{
				throw new ArgumentException("No element with id " + id, "id");
			}
			return e;
		}

		public ElementLink FindElementLink(Guid id) { return this.FindElement(id) as ElementLink; }

		public ModelElement FindElement(Guid id)
		{
			if (this.partition != null)
			{
				ModelElement e;
				return this.elements.TryGetValue(id, out e) ? e : null;
			}
			foreach (Partition p in this.store.Partitions.Values)
			{
				ModelElement e = p.ElementDirectory.FindElement(id);
				if (e != null)
				{
					return e;
				}
			}
			return null;
		}

		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement
		{
			return this.Items.OfType<T>().ToList().AsReadOnly();
		}

		public ReadOnlyCollection<T> FindElements<T>(bool includeSubClasses) where T : ModelElement
		{
			return this.Items.OfType<T>().Where(e => includeSubClasses || e.GetType() == typeof(T)).ToList().AsReadOnly();
		}

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId)
		{
			return this.FindElements(domainClassId, true);
		}

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId, bool includeSubClasses)
		{
			DomainClassInfo info = this.store.DomainDataDirectory.FindDomainClass(domainClassId);
			if (info == null)
			{
				return new List<ModelElement>().AsReadOnly();
			}
			return this.FindElements(info, includeSubClasses);
		}

		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass)
		{
			return this.FindElements(domainClass, true);
		}

		public ReadOnlyCollection<ModelElement> FindElements(DomainClassInfo domainClass, bool includeSubClasses)
		{
			return this.Items.Where(e => includeSubClasses ? e.GetDomainClass().IsDerivedFrom(domainClass) : e.GetDomainClass() == domainClass).ToList().AsReadOnly();
		}
	}

	public class TransactionContext
	{
		private readonly Dictionary<object, object> values = new Dictionary<object, object>();

		public Dictionary<object, object> ContextInfo { get { return this.values; } }

		public void Add(object key, object value) { this.values[key] = value; }
		public bool ContainsKey(object key) { return this.values.ContainsKey(key); }
		public bool TryGetValue(object key, out object value) { return this.values.TryGetValue(key, out value); }
		public object this[object key]
		{
			get { object v; return this.values.TryGetValue(key, out v) ? v : null; }
			set { this.values[key] = value; }
		}
	}

	public class TransactionManager
	{
		private readonly Store store;

		internal TransactionManager(Store store)
		{
			this.store = store;
		}

		public Store Store { get { return this.store; } }
		public Transaction CurrentTransaction { get; internal set; }
		public bool InTransaction { get { return this.CurrentTransaction != null; } }
		internal bool InRollback { get; set; }

		public Transaction BeginTransaction() { return this.BeginTransaction(string.Empty, false, null); }
		public Transaction BeginTransaction(string transactionName) { return this.BeginTransaction(transactionName, false, null); }
		public Transaction BeginTransaction(string transactionName, bool isSerializing) { return this.BeginTransaction(transactionName, isSerializing, null); }

		public Transaction BeginTransaction(string transactionName, bool isSerializing, TransactionContext context)
		{
			Transaction t = new Transaction(this, this.CurrentTransaction, transactionName, isSerializing, context);
			this.CurrentTransaction = t;
			return t;
		}

		public event EventHandler<TransactionEventArgs> TransactionCommitted;
		public event EventHandler<TransactionEventArgs> TransactionRolledBack;

		internal void OnCommitted(Transaction t)
		{
			if (this.TransactionCommitted != null)
			{
				this.TransactionCommitted(this, new TransactionEventArgs(t));
			}
		}

		internal void OnRolledBack(Transaction t)
		{
			if (this.TransactionRolledBack != null)
			{
				this.TransactionRolledBack(this, new TransactionEventArgs(t));
			}
		}
	}

	public class TransactionEventArgs : EventArgs
	{
		public TransactionEventArgs(Transaction transaction) { this.Transaction = transaction; }
		public Transaction Transaction { get; private set; }
	}

	/// <summary>One unit of change; nested transactions hand their undo log and pending rules to
	/// the parent on commit, a rollback replays the undo log backwards.</summary>
	public class Transaction : IDisposable
	{
		private readonly TransactionManager manager;
		internal readonly List<Action> undo = new List<Action>();
		internal readonly List<KeyValuePair<bool, Action>> pending = new List<KeyValuePair<bool, Action>>();
		internal readonly List<Action> events = new List<Action>();

		internal Transaction(TransactionManager manager, Transaction parent, string name, bool isSerializing, TransactionContext context)
		{
			this.manager = manager;
			this.Parent = parent;
			this.Name = name;
			this.IsSerializing = isSerializing || (parent != null && parent.IsSerializing);
			this.Context = context ?? new TransactionContext();
			this.IsActive = true;
			this.Id = Guid.NewGuid();
		}

		public Guid Id { get; private set; }
		public string Name { get; set; }
		public bool IsActive { get; private set; }
		public bool IsSerializing { get; private set; }
		public TransactionContext Context { get; private set; }
		public Transaction Parent { get; private set; }
		public Store Store { get { return this.manager.Store; } }
		public bool IsNested { get { return this.Parent != null; } }
		public Transaction TopLevelTransaction
		{
			get { Transaction t = this; while (t.Parent != null) t = t.Parent; return t; }
		}

		internal void AddUndo(Action action)
		{
			if (!this.manager.InRollback)
			{
				this.undo.Add(action);
			}
		}

		private void CheckCurrent()
		{
			if (!this.IsActive)
			{
				throw new InvalidOperationException("The transaction is not active.");
			}
			if (this.manager.CurrentTransaction != this)
			{
				throw new InvalidOperationException("A nested transaction is still open.");
			}
		}

		public void Commit()
		{
			this.CheckCurrent();
			// references read in this transaction are resolved before the rules see the links
			if (this.Context.ContainsKey(SerializationContext.TransactionContextKey))
			{
				SimpleMonikerResolver.ResolvePending(this.Store, this.Context[SerializationContext.TransactionContextKey] as SerializationContext);
			}
			// rules that fire on commit may change the model again; run until none is left
			this.Store.RuleManager.FireCommitRules(this);
			this.IsActive = false;
			this.manager.CurrentTransaction = this.Parent;
			if (this.Parent != null)
			{
				this.Parent.undo.AddRange(this.undo);
				this.Parent.pending.AddRange(this.pending);
				this.Parent.events.AddRange(this.events);
			}
			else
			{
				foreach (Action e in this.events)
				{
					e();
				}
				this.manager.OnCommitted(this);
			}
		}

		public void Rollback()
		{
			if (!this.IsActive)
			{
				return;
			}
			while (this.manager.CurrentTransaction != this && this.manager.CurrentTransaction != null)
			{
				this.manager.CurrentTransaction.Rollback();
			}
			this.manager.InRollback = true;
			try
			{
				for (int i = this.undo.Count - 1; i >= 0; i--)
				{
					this.undo[i]();
				}
			}
			finally
			{
				this.manager.InRollback = false;
			}
			this.undo.Clear();
			this.pending.Clear();
			this.events.Clear();
			this.IsActive = false;
			this.manager.CurrentTransaction = this.Parent;
			this.manager.OnRolledBack(this);
		}

		public void Dispose()
		{
			if (this.IsActive)
			{
				this.Rollback();
			}
		}
	}

	public class UndoManager
	{
		internal UndoManager(Store store) { this.Store = store; }
		public Store Store { get; private set; }
		/// <summary>
		/// Both callback methods have empty bodies, so a callback passed in is neither kept nor
		/// ever asked. The framework's UndoManager stores such callbacks and consults them before
		/// it undoes or redoes a transaction.
		/// </summary>
		public void AddCanUndoRedoCallback(CanUndoRedoCallback callback) { }
		public void RemoveCanUndoRedoCallback(CanUndoRedoCallback callback) { }
	}

	public delegate bool CanUndoRedoCallback(bool isUndo, TransactionItem transactionItem);

	public class TransactionItem
	{
		public string Name { get; set; }
		public TransactionContext Context { get; set; }
	}
}
