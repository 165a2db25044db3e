// Stand-in for the VS DSL modeling framework: XML serialization support (context, result and
// messages, utilities, serializer directory and base classes, monikers and their resolution).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.Modeling
{
	public enum SerializationMessageKind { Info, Warning, Error }

	public class SerializationMessage
	{
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column, Exception exception)
		{
			this.Kind = kind;
			this.Message = message;
			this.Location = location;
			this.Line = line;
			this.Column = column;
			this.Exception = exception;
		}

		public SerializationMessageKind Kind { get; private set; }
		public string Message { get; private set; }
		public string Location { get; private set; }
		public int Line { get; private set; }
		public int Column { get; private set; }
		public Exception Exception { get; private set; }

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}): {3}: {4}", this.Location, this.Line, this.Column, this.Kind, this.Message);
		}
	}

	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();

		public bool Failed { get; set; }
		public Encoding Encoding { get; set; }

		public void AddMessage(SerializationMessage message)
		{
			this.messages.Add(message);
			if (message.Kind == SerializationMessageKind.Error)
			{
				this.Failed = true;
			}
		}

		public IEnumerator<SerializationMessage> GetEnumerator() { return this.messages.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
	}

	public class SerializationException : Exception
	{
		public SerializationException(SerializationResult result) : base(string.Join(Environment.NewLine, result.Select(m => m.ToString()))) { this.SerializationResult = result; }
		public SerializationException(string message) : base(message) { }
		public SerializationResult SerializationResult { get; private set; }
	}

	public class SerializationContext
	{
		public static readonly object TransactionContextKey = new object();
		private readonly Dictionary<object, object> bag = new Dictionary<object, object>();

		public SerializationContext(DomainXmlSerializerDirectory directory) : this(directory, string.Empty, new SerializationResult()) { }

		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult result)
		{
			this.Directory = directory;
			this.Location = location;
			this.Result = result ?? new SerializationResult();
		}

		public DomainXmlSerializerDirectory Directory { get; private set; }
		public string Location { get; private set; }
		public SerializationResult Result { get; private set; }
		public bool WriteOptionalPropertiesWithDefaultValue { get; set; }
		public Dictionary<object, object> Items { get { return this.bag; } }

		public object this[object key]
		{
			get { object v; return this.bag.TryGetValue(key, out v) ? v : null; }
			set { this.bag[key] = value; }
		}
	}

	public class RootElementSettings
	{
		public string SchemaTargetNamespace { get; set; }
		public Version Version { get; set; }
	}

	public interface ISchemaResolver
	{
		IList<string> ResolveSchema(string targetNamespace);
	}

	public interface ISerializerLocator
	{
	}

	public interface IExtensionLocator
	{
		IEnumerable<Type> GetExtendingDomainModels(Type domainModelType);
	}

	public static class SerializationUtilities
	{
		/// <summary>Moves past the current element and on to the next element or end tag.</summary>
		public static void Skip(XmlReader reader)
		{
			if (reader.EOF)
			{
				return;
			}
			reader.Skip();
			MoveToElementOrEnd(reader);
		}

		public static void SkipToFirstChild(XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				reader.Read();
			}
			else
			{
				reader.Read();
			}
			MoveToElementOrEnd(reader);
		}

		public static void SkipToNextElement(XmlReader reader)
		{
			reader.Read();
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element)
			{
				reader.Read();
			}
		}

		private static void MoveToElementOrEnd(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
			{
				reader.Read();
			}
		}

		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			object v = value;
			if (v == null)
			{
				return string.Empty;
			}
			if (v is string)
			{
				return (string)v;
			}
			if (v is bool)
			{
				return XmlConvert.ToString((bool)v);
			}
			if (v is Guid)
			{
				return ((Guid)v).ToString("D");
			}
			try
			{
				return TypeDescriptor.GetConverter(v.GetType()).ConvertToInvariantString(v);
			}
			catch (Exception e)
			{
				AddMessage(serializationContext, SerializationMessageKind.Error, e);
				return string.Empty;
			}
		}

		public static bool TryGetValue<T>(SerializationContext serializationContext, string value, out T result)
		{
			result = default(T);
			if (value == null)
			{
				return false;
			}
			try
			{
				result = GetValue<T>(value);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static T GetValue<T>(string value)
		{
			Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			if (t == typeof(string))
			{
				return (T)(object)value;
			}
			if (t == typeof(bool))
			{
				return (T)(object)XmlConvert.ToBoolean(value.ToLowerInvariant());
			}
			if (t == typeof(Guid))
			{
				return (T)(object)new Guid(value);
			}
			if (t.IsEnum)
			{
				return (T)Enum.Parse(t, value, true);
			}
			return (T)TypeDescriptor.GetConverter(t).ConvertFromInvariantString(value);
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, string message, IXmlLineInfo lineInfo)
		{
			int line = lineInfo == null ? 0 : lineInfo.LineNumber;
			int column = lineInfo == null ? 0 : lineInfo.LinePosition;
			serializationContext.Result.AddMessage(new SerializationMessage(kind, message, serializationContext.Location, line, column, null));
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, string message)
		{
			AddMessage(serializationContext, kind, message, null);
		}

		public static void AddMessage(SerializationContext serializationContext, SerializationMessageKind kind, Exception exception)
		{
			XmlException x = exception as XmlException;
			serializationContext.Result.AddMessage(new SerializationMessage(kind, exception.Message, serializationContext.Location, x == null ? 0 : x.LineNumber, x == null ? 0 : x.LinePosition, exception));
		}

		public static void AddMessage(SerializationResult serializationResult, string location, SerializationMessageKind kind, string message, int line, int column)
		{
			serializationResult.AddMessage(new SerializationMessage(kind, message, location, line, column, null));
		}

		public static void AddValidationMessage(SerializationResult serializationResult, ValidationMessage validationMessage)
		{
			SerializationMessageKind kind = validationMessage.Type == ViolationType.Error ? SerializationMessageKind.Error : validationMessage.Type == ViolationType.Warning ? SerializationMessageKind.Warning : SerializationMessageKind.Info;
			serializationResult.AddMessage(new SerializationMessage(kind, validationMessage.Description, validationMessage.File, validationMessage.Line, validationMessage.Column, null));
		}

		public static string GetElementName(ModelElement element)
		{
			if (element == null)
			{
				return string.Empty;
			}
			string name;
			if (DomainClassInfo.TryGetName(element, out name) && !string.IsNullOrEmpty(name))
			{
				return name;
			}
			return element.Id.ToString("D");
		}

		/// <summary>Declares the namespaces of the directory's domain models (other than the
		/// target namespace) on the root element.</summary>
		public static void WriteDomainModelNamespaces(DomainXmlSerializerDirectory directory, XmlWriter writer, string targetNamespace)
		{
			int i = 0;
			foreach (DomainXmlSerializerNamespaceEntry ns in directory.Namespaces)
			{
				if (ns.TargetNamespace != targetNamespace && !string.IsNullOrEmpty(ns.TargetNamespace))
				{
					writer.WriteAttributeString("xmlns", "dm" + (i++).ToString(CultureInfo.InvariantCulture), null, ns.TargetNamespace);
				}
			}
		}

		public static IEnumerable<string> GetNamespacesFromCurrentNode(XmlReader reader)
		{
			List<string> result = new List<string>();
			if (reader.NodeType == XmlNodeType.Element && reader.MoveToFirstAttribute())
			{
				do
				{
					if (reader.Prefix == "xmlns" || reader.Name == "xmlns")
					{
						result.Add(reader.Value);
					}
				}
				while (reader.MoveToNextAttribute());
				reader.MoveToElement();
			}
			return result;
		}

		public static void ResolveDomainModels(XmlReader reader, ISerializerLocator serializerLocator, Store store)
		{
		}

		public static void WriteExtensions(SerializationContext serializationContext, XmlWriter writer, IEnumerable<ExtensionElement> extensions)
		{
		}

		public static void ReadExtensions(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Skip(reader);
		}
	}

	public abstract class ExtensionElement : ModelElement
	{
		public static readonly Guid DomainClassId = new Guid("5f0c4e6a-3f8e-4c7b-8e53-5b1a3e2c9d01");
		protected ExtensionElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments) { }
	}

	public sealed class DomainXmlSerializerDirectoryEntry
	{
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
		{
			this.DomainClassId = domainClassId;
			this.SerializerType = serializerType;
		}

		public Guid DomainClassId { get; private set; }
		public Type SerializerType { get; private set; }
	}

	public sealed class DomainXmlSerializerNamespaceEntry
	{
		/// <summary>
		/// The domainModelType argument is ignored and no DomainModelType property exists in this
		/// stub, unlike the DSL framework's entry, which records the domain model type with its
		/// namespace.
		/// </summary>
		public DomainXmlSerializerNamespaceEntry(string targetNamespace, Type domainModelType)
		{
			this.TargetNamespace = targetNamespace;
		}

		public string TargetNamespace { get; private set; }
	}

	public abstract class DomainXmlSerializationBehavior
	{
		public abstract ReadOnlyCollection<DomainXmlSerializerDirectoryEntry> AllSerializers { get; }
		public abstract ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> AllNamespaces { get; }
	}

	/// <summary>The serializers of the domain classes, by class id; a class without its own
	/// serializer uses its nearest base class's.</summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, Type> types = new Dictionary<Guid, Type>();
		private readonly Dictionary<Guid, DomainClassXmlSerializer> serializers = new Dictionary<Guid, DomainClassXmlSerializer>();
		private readonly List<DomainXmlSerializerNamespaceEntry> namespaces = new List<DomainXmlSerializerNamespaceEntry>();
		private readonly List<DomainXmlSerializationBehavior> behaviors = new List<DomainXmlSerializationBehavior>();

		public DomainXmlSerializerDirectory()
		{
			// shapes read their subject's and a connector its ends' monikers through these links' serializer
			this.types[Diagrams.PresentationViewsSubject.DomainClassId] = typeof(Diagrams.ShapeReferenceSerializer);
			this.types[Diagrams.LinkConnectsToNode.DomainClassId] = typeof(Diagrams.ShapeReferenceSerializer);
		}

		public Store Store { get; internal set; }

		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			if (this.behaviors.Contains(behavior))
			{
				return;
			}
			this.behaviors.Add(behavior);
			foreach (DomainXmlSerializerDirectoryEntry e in behavior.AllSerializers)
			{
				this.types[e.DomainClassId] = e.SerializerType;
				this.serializers.Remove(e.DomainClassId);
			}
			this.namespaces.AddRange(behavior.AllNamespaces);
		}

		public ReadOnlyCollection<DomainXmlSerializerNamespaceEntry> Namespaces { get { return this.namespaces.AsReadOnly(); } }

		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer s;
			if (this.serializers.TryGetValue(domainClassId, out s))
			{
				return s;
			}
			Type t;
			if (this.types.TryGetValue(domainClassId, out t))
			{
				s = (DomainClassXmlSerializer)Activator.CreateInstance(t, true);
				this.serializers[domainClassId] = s;
				return s;
			}
			return null;
		}

		internal IEnumerable<DomainClassXmlSerializer> AllSerializers { get { return this.types.Where(t => !t.Value.IsAbstract).Select(t => t.Key).ToList().Select(this.GetSerializer); } }

		public DomainRelationshipXmlSerializer GetSerializer(DomainRelationshipInfo relationship)
		{
			return this.GetSerializer(relationship.Id) as DomainRelationshipXmlSerializer;
		}
	}

	public abstract class DomainClassXmlSerializer
	{
		protected DomainClassXmlSerializer() { }

		public virtual string XmlTagName { get { return string.Empty; } }
		public virtual string MonikerTagName { get { return string.Empty; } }
		public virtual string MonikerAttributeName { get { return string.Empty; } }

		public virtual void Reset() { }

		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			SerializationUtilities.Skip(reader);
		}

		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) { }
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader) { }

		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) { return null; }
		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) { return null; }
		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) { return null; }
		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) { return null; }

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			this.Write(serializationContext, element, writer, new RootElementSettings());
		}

		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			writer.WriteStartElement(this.XmlTagName);
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			this.WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) { }
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer) { }
		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) { }

		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) { return string.Empty; }
		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) { return string.Empty; }
	}

	public abstract class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		public virtual ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) { return null; }
		public virtual bool SerializesId { get { return false; } }

		public virtual Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			return new Moniker(new MonikerKey(monikerString, Guid.Empty, domainClassId, store), store);
		}

		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			DomainClassXmlSerializer s = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			return s == null ? string.Empty : s.CalculateQualifiedName(serializationContext.Directory, targetElement);
		}
		public virtual bool UsesFullForm { get { return false; } }
	}

	public class MonikerKey
	{
		/// <summary>
		/// The domainRelationshipId argument is ignored and no DomainRelationshipId property exists
		/// in this stub, unlike the DSL framework's MonikerKey, which keeps the relationship id
		/// with the key.
		/// </summary>
		public MonikerKey(string key, Guid domainRelationshipId, Guid domainClassId, Store store)
		{
			this.Key = key;
			this.DomainClassId = domainClassId;
			this.Store = store;
		}

		public string Key { get; private set; }
		public Guid DomainClassId { get; private set; }
		public Store Store { get; private set; }
		public override string ToString() { return this.Key; }
	}

	/// <summary>A reference read from a file, resolved to the element it names when the
	/// serialization transaction commits.</summary>
	public class Moniker
	{
		public Moniker(MonikerKey key, Store store)
		{
			this.Key = key;
			this.Store = store;
		}

		public MonikerKey Key { get; private set; }
		public Store Store { get; private set; }
		public string MonikerName { get { return this.Key.Key; } }
		public string Location { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public ElementLink Link { get; private set; }
		public DomainRoleInfo DomainRole { get; private set; }

		internal void Attach(ElementLink link, Guid domainRoleId)
		{
			this.Link = link;
			this.DomainRole = link.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
			link.Store.RegisterMoniker(this);
			ModelElement.Transaction0(link.Store).AddUndo(() => link.Store.RemoveMoniker(this));
		}

		public override string ToString() { return this.MonikerName; }
	}

	public interface IMonikerResolver
	{
		ModelElement ResolveMoniker(Moniker moniker);
	}

	public class AmbiguousMonikerException : Exception
	{
		public AmbiguousMonikerException(string moniker, ModelElement element) : base(moniker)
		{
			this.Moniker = moniker;
			this.Element = element;
		}

		public string Moniker { get; private set; }
		public ModelElement Element { get; private set; }
	}

	/// <summary>Resolves monikers by the qualified names that the serializers compute.</summary>
	public class SimpleMonikerResolver : IMonikerResolver, IDisposable
	{
		private readonly Dictionary<string, List<ModelElement>> table = new Dictionary<string, List<ModelElement>>(StringComparer.Ordinal);

		public SimpleMonikerResolver(Store store)
		{
			this.Store = store;
		}

		public Store Store { get; private set; }
		public bool IsDisposed { get; private set; }
		protected virtual string UnresolvedMonikerExceptionMessage { get { return "Unresolved moniker"; } }

		public static bool IsFullyQualified(string moniker)
		{
			return !string.IsNullOrEmpty(moniker) && moniker[0] == '/';
		}

		protected virtual bool CanBeMonikerized(DomainClassInfo domainClassInfo) { return true; }
		protected virtual string CalculateQualifiedName(ModelElement mel)
		{
			DomainClassXmlSerializer s = this.Store.SerializerDirectory.GetSerializer(mel.GetDomainClass().Id);
			return s == null ? SerializationUtilities.GetElementName(mel) : s.CalculateQualifiedName(this.Store.SerializerDirectory, mel);
		}
		protected virtual void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker) { }
		protected virtual void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker) { }
		protected virtual void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2) { }

		public void Reset()
		{
			this.table.Clear();
		}

		public void ProcessAddedElement(ModelElement element)
		{
			if (element.IsDeleted || !this.CanBeMonikerized(element.GetDomainClass()))
			{
				return;
			}
			string name = this.CalculateQualifiedName(element);
			if (string.IsNullOrEmpty(name))
			{
				return;
			}
			List<ModelElement> list;
			if (!this.table.TryGetValue(name, out list))
			{
				list = new List<ModelElement>();
				this.table[name] = list;
			}
			ModelElement same = list.FirstOrDefault(e => e.GetDomainClass() == element.GetDomainClass());
			list.Add(element);
			if (same != null && same != element)
			{
				throw new AmbiguousMonikerException(name, same);
			}
		}

		public ModelElement ResolveMoniker(Moniker moniker)
		{
			List<ModelElement> list;
			if (!this.table.TryGetValue(moniker.MonikerName, out list))
			{
				return null;
			}
			return list.FirstOrDefault(e => !e.IsDeleted && e.GetDomainClass().IsDerivedFrom(moniker.Key.DomainClassId));
		}

		private void Fill(SerializationContext context)
		{
			this.Reset();
			foreach (ModelElement e in this.Store.ElementDirectory.AllElements)
			{
				try
				{
					this.ProcessAddedElement(e);
				}
				catch (AmbiguousMonikerException x)
				{
					this.OnAmbiguousMoniker(context, x.Moniker, x.Element, e);
				}
			}
		}

		/// <summary>Sets the role players that monikers read in this transaction name; the ones
		/// that name no element are reported to the serialization result.</summary>
		internal static void ResolvePending(Store store, SerializationContext context)
		{
			List<Moniker> pending = store.pendingMonikers.ToList();
			if (pending.Count == 0)
			{
				return;
			}
			HashSet<SimpleMonikerResolver> filled = new HashSet<SimpleMonikerResolver>();
			List<KeyValuePair<Moniker, SimpleMonikerResolver>> connectors = new List<KeyValuePair<Moniker, SimpleMonikerResolver>>();
			foreach (Moniker m in pending)
			{
				store.RemoveMoniker(m);
				if (m.Link == null || m.Link.IsDeleted)
				{
					continue;
				}
				DomainClassInfo target = store.DomainDataDirectory.FindDomainClass(m.Key.DomainClassId);
				IMonikerResolver resolver = target == null ? null : store.FindMonikerResolver(target.DomainModel.Id);
				resolver = resolver ?? store.MonikerResolvers.FirstOrDefault();
				SimpleMonikerResolver simple = resolver as SimpleMonikerResolver;
				if (simple != null && filled.Add(simple))
				{
					simple.Fill(context);
				}
				ModelElement element = resolver == null ? null : resolver.ResolveMoniker(m);
				if (element != null)
				{
					DomainRoleInfo.SetRolePlayer(m.Link, m.DomainRole.Id, element);
				}
				else if (m.Link.GetRolePlayer(Diagrams.PresentationViewsSubject.PresentationDomainRoleId) is Diagrams.BinaryLinkShape)
				{
					connectors.Add(new KeyValuePair<Moniker, SimpleMonikerResolver>(m, simple));
				}
				else
				{
					Unresolved(context, m, simple);
				}
			}
			// A connector whose link was read in short form (a new id) is given the link of its class
			// between its two shapes' subjects that no other connector shows.
			foreach (KeyValuePair<Moniker, SimpleMonikerResolver> pair in connectors)
			{
				Diagrams.BinaryLinkShape connector = (Diagrams.BinaryLinkShape)pair.Key.Link.GetRolePlayer(Diagrams.PresentationViewsSubject.PresentationDomainRoleId);
				ModelElement from = connector.FromShape.ModelElement;
				ModelElement to = connector.ToShape.ModelElement;
				ElementLink shown = store.ElementDirectory.AllElements.OfType<ElementLink>().FirstOrDefault(l => l.GetDomainClass().IsDerivedFrom(pair.Key.Key.DomainClassId)
					&& l.LinkedElements.Contains(from) && l.LinkedElements.Contains(to) && Diagrams.PresentationViewsSubject.GetPresentation(l).Count == 0);
				if (shown != null)
				{
					DomainRoleInfo.SetRolePlayer(pair.Key.Link, pair.Key.DomainRole.Id, shown);
				}
				else
				{
					Unresolved(context, pair.Key, pair.Value);
				}
			}
			foreach (SimpleMonikerResolver s in filled)
			{
				s.Reset();
			}
		}

		private static void Unresolved(SerializationContext context, Moniker m, SimpleMonikerResolver simple)
		{
			if (simple != null)
			{
				simple.OnUnresolvedMoniker(context == null ? new SerializationResult() : context.Result, m);
			}
			m.Link.Delete();
		}

		public void Dispose()
		{
			this.IsDisposed = true;
		}
	}
}

namespace Microsoft.VisualStudio.Modeling.DiagramDesign
{
	public interface IDomainModelSerializer
	{
		string DomainModelNamespace { get; }
		Type DomainModelType { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DomainModelSerializerAttribute : Attribute
	{
		public DomainModelSerializerAttribute(Type domainModelType, string xmlNamespace, string fileExtension) { }
	}
}
