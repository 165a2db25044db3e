// Stand-in for the VS DSL modeling framework: element groups and their prototypes (toolbox items,
// copy and paste) and the element visitor filters of the copy and delete closures.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);
		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	public class ElementWalker
	{
		public ElementWalker(IElementVisitorFilter filter) { this.Filter = filter; }
		public IElementVisitorFilter Filter { get; private set; }
	}

	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		public void AddFilter(IElementVisitorFilter filter) { this.filters.Add(filter); }

		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return this.Combine(f => f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship));
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return this.Combine(f => f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer));
		}

		private VisitorFilterResult Combine(Func<IElementVisitorFilter, VisitorFilterResult> ask)
		{
			VisitorFilterResult result = VisitorFilterResult.DoNotCare;
			foreach (IElementVisitorFilter f in this.filters)
			{
				VisitorFilterResult r = ask(f);
				if (r == VisitorFilterResult.Never)
				{
					return r;
				}
				if (r == VisitorFilterResult.Yes)
				{
					result = r;
				}
			}
			return result;
		}
	}

	/// <summary>Copy closure: follows embeddings to their children.</summary>
	public class CopyClosureFilter : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return domainRelationshipInfo.IsEmbedding && sourceRoleInfo.IsSource ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.IsEmbedded ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public class CoreCopyClosure : CopyClosureFilter { }

	public class CoreDeleteClosure : IElementVisitorFilter
	{
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship) { return VisitorFilterResult.Yes; }
		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer) { return targetDomainRole.PropagatesDelete ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare; }
	}

	[Serializable]
	public abstract class ProtoElementBase
	{
		public Guid DomainClassId { get; protected set; }
	}

	[Serializable]
	public class ProtoElement : ProtoElementBase
	{
		internal ProtoElement(ModelElement element)
		{
			this.DomainClassId = element.GetDomainClass().Id;
			this.Values = element.GetDomainClass().AllDomainProperties.Where(p => p.Kind == DomainPropertyKind.Normal).ToDictionary(p => p.Id, p => p.GetValue(element));
			this.Children = element.GetDomainClass().AllDomainRolesPlayed.Where(r => r.IsEmbedding)
				.SelectMany(r => r.GetLinkedElements(element).Select(c => new KeyValuePair<Guid, ProtoElement>(r.Id, new ProtoElement(c)))).ToList();
		}

		internal Dictionary<Guid, object> Values { get; private set; }
		/// <summary>The elements it embeds, each with the role it plays in their embedding.</summary>
		internal List<KeyValuePair<Guid, ProtoElement>> Children { get; private set; }

		/// <summary>A new element with these values, and its embedded elements, in the partition.</summary>
		internal ModelElement Create(Partition partition)
		{
			DomainClassInfo c = partition.DomainDataDirectory.GetDomainClass(this.DomainClassId);
			ModelElement element = partition.ElementFactory.CreateElement(partition, c, this.Values.Select(kv => new PropertyAssignment(kv.Key, kv.Value)).ToArray());
			foreach (KeyValuePair<Guid, ProtoElement> child in this.Children)
			{
				DomainRoleInfo role = partition.DomainDataDirectory.GetDomainRole(child.Key);
				role.DomainRelationship.CreateLink(element, role, child.Value.Create(partition));
			}
			return element;
		}
	}

	/// <summary>A set of elements (the roots and what they embed) to be copied or dropped.</summary>
	public class ElementGroup
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();
		private readonly List<ModelElement> roots = new List<ModelElement>();

		public ElementGroup(Store store) : this(store.DefaultPartition) { }
		public ElementGroup(Partition partition) { this.Partition = partition; }

		public Partition Partition { get; private set; }
		public ReadOnlyCollection<ModelElement> ModelElements { get { return this.elements.AsReadOnly(); } }
		public ReadOnlyCollection<ModelElement> RootElements { get { return this.roots.AsReadOnly(); } }

		public void Add(ModelElement element)
		{
			this.AddGraph(element, true);
		}

		/// <summary>
		/// Only the element itself is added here, with no walk over what it embeds, whereas the
		/// real AddGraph also adds the element's copy closure. The embedded elements still reach a
		/// prototype, because ProtoElement copies every element a root embeds when it is built from
		/// that root.
		/// </summary>
		public void AddGraph(ModelElement element, bool isRoot)
		{
			if (isRoot && !this.roots.Contains(element))
			{
				this.roots.Add(element);
			}
			if (!this.elements.Contains(element))
			{
				this.elements.Add(element);
			}
		}

		public ElementGroupPrototype CreatePrototype()
		{
			return new ElementGroupPrototype(this);
		}
	}

	[Serializable]
	public class ElementGroupPrototype
	{
		public const string DefaultDataFormatName = "ElementGroupPrototype";
		private readonly List<ProtoElement> protoElements;

		internal ElementGroupPrototype(ElementGroup group)
		{
			this.protoElements = group.RootElements.Select(e => new ProtoElement(e)).ToList();
		}

		public ReadOnlyCollection<ProtoElement> ProtoElements { get { return this.protoElements.AsReadOnly(); } }

		public ElementGroup CreateElementGroup(Store store)
		{
			return this.CreateElementGroup(store.DefaultPartition);
		}

		/// <summary>Creates a new element for each root of the prototype with its values and embedded elements.</summary>
		public ElementGroup CreateElementGroup(Partition partition)
		{
			ElementGroup group = new ElementGroup(partition);
			foreach (ProtoElement p in this.protoElements)
			{
				group.AddGraph(p.Create(partition), true);
			}
			return group;
		}
	}
}
