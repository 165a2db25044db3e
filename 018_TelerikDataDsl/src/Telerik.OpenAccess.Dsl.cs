/*
 * Reads and writes two kinds of model elements as XML for a Visual Studio modeling store: domain
 * containers and the entity set properties they hold. On read, each serializer takes attributes
 * from the start tag, then extension data, then loops over child elements. A container's children
 * are either entity set elements or explicit relationship link elements, each created through a
 * TryCreateInstance call and filled in by the serializer that the serialization directory returns
 * for its actual class. Writing follows the same order in reverse, and references are written as
 * moniker tags whose qualified names are built by recursively asking the parent element's
 * serializer. The entity set serializer keeps two lazily built tag-to-class lookup tables that
 * Reset clears.
 */
namespace Telerik.Data.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Controls how domain container elements are serialized and deserialized.
	/// </summary>
	public sealed class DomainContainerSerializer : DomainTypeSerializer
	{
		public DomainContainerSerializer()
		{
		}

		/// <summary>
		/// Used both to start the element on write and to recognize an incoming element in
		/// TryCreateInstance, so changing it changes which stored elements are read back as
		/// containers.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "domainContainer"; }
		}

		/// <summary>
		/// Matched against the local name in TryCreateMonikerInstance and emitted by WriteMoniker,
		/// so reading and writing of references stay in step.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "domainContainerMoniker"; }
		}

		/// <summary>
		/// Attribute holding the reference text inside a moniker element; an empty or missing value
		/// is reported as a missing moniker and yields no moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}

		/// <summary>
		/// Expects the reader on the container's start tag and leaves it past this element, so a
		/// caller looping over siblings can continue directly with the next one.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Attributes have to be read while the reader still sits on the start tag, before
			// SkipToFirstChild moves it to the children.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// A self-closing element such as <domainContainer name="A"/> has no children, so child
			// processing is bypassed and only the final Skip runs.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// Extension data is read before any ordinary child, so it is expected at the start
				// of the child list.
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// Each pass lets ReadElements consume as many recognized children as it can; if it
				// stops on an element it does not recognize, that element is reported and skipped
				// and the loop resumes. It ends at the first non-element node, such as the closing
				// tag, or once the context has failed.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Moves the reader beyond this element whether or not children were read, keeping the
			// caller's position consistent.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Lets the base class consume the children it knows first, then reads container-specific
		/// children from where the base stopped.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			DomainContainer container = element as DomainContainer;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, container, reader);
			}
		}

		/// <summary>
		/// Consumes consecutive child elements. Each is first tried as an entity set element, then
		/// as a derived link of the container-to-property relationship; the first element that
		/// matches neither ends the method without advancing the reader, so Read reports it as
		/// unexpected and skips it.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, DomainContainer element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The entity set serializer also recognizes tags of concrete derived entity set
				// classes, so the returned instance may be a subclass.
				DomainClassXmlSerializer entitySetSerializer = serializationContext.Directory.GetSerializer(EntitySetProperty.DomainClassId);
				EntitySetProperty entitySet = entitySetSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EntitySetProperty;
				if (entitySet != null)
				{
					// The new entity set is attached to the container before its own content is
					// read.
					element.EntitySets.Add(entitySet);
					// The serializer is chosen by the instance's actual domain class, so a derived
					// entity set created from a derived tag is read by its own serializer rather
					// than the base one.
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(entitySet.GetDomainClass().Id);
					targetSerializer.Read(serializationContext, entitySet, reader);
				}
				else
				{
					DomainRelationshipXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(MetadataContainerHasProperties.DomainClassId) as DomainRelationshipXmlSerializer;
					// Only derived link types are created here; plain links are never written as
					// elements, because WriteChildElements writes just their target entity set.
					MetadataContainerHasProperties link = linkSerializer.TryCreateDerivedInstance(serializationContext, reader, element.Partition) as MetadataContainerHasProperties;
					if (link != null)
					{
						// Sets this container as the link's container role player before the
						// link's own serializer reads the rest of it.
						DomainRoleInfo.SetRolePlayer(link, MetadataContainerHasProperties.DomainContainerDomainRoleId, element);
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						targetSerializer.Read(serializationContext, link, reader);
					}
					else
					{
						// Neither an entity set nor a link: stop here and leave the reader on the
						// element for the caller.
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns null unless the reader is on an element whose local name equals XmlTagName under
		/// a current-culture comparison; the namespace is not checked, and unlike the entity set
		/// serializer no derived tags are looked up.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateInstance(serializationContext, reader, partition);
				}
			}
			return result;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Created without property assignments; Read fills in the properties afterwards from
			// the attributes.
			return new DomainContainer(partition, new PropertyAssignment[0]);
		}

		/// <summary>
		/// Same matching as TryCreateInstance, but against MonikerTagName, returning null when the
		/// tag differs or the context has already failed.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the name attribute, turns it into a moniker aimed at the container domain class
		/// through the relationship's serializer, and stamps it with the context location and, when
		/// the reader supports IXmlLineInfo, the line and column of the moniker element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerString))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker result = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainContainer.DomainClassId, monikerString, partition.Store);
			result.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			}
			return result;
		}

		/// <summary>
		/// Emits one moniker element whose name attribute holds the reference string the
		/// relationship serializer produces for this element relative to the source role player.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			string reference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, reference);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the start tag, optional namespace declarations and dslVersion, attributes,
		/// extensions and children in that order; the namespace and version parts apply only when
		/// rootElementSettings supplies them.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when rootElementSettings is non-null, so a write called
			// with null settings omits them.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so the open element is always closed.
			writer.WriteEndElement();
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			// The "as" cast yields null for an element that is not a DomainContainer.
			DomainContainer container = element as DomainContainer;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, container, writer);
			}
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private static void WriteChildElements(SerializationContext serializationContext, DomainContainer element, XmlWriter writer)
		{
			// The order of the returned links sets the order of the child elements in the output.
			ReadOnlyCollection<MetadataContainerHasProperties> links = MetadataContainerHasProperties.GetLinksToEntitySets(element);
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				Type linkType = typeof(MetadataContainerHasProperties);
				foreach (MetadataContainerHasProperties link in links)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}

					// Exact type comparison: a link of a derived relationship type is written as
					// its own element so ReadChildElements can recreate it through
					// TryCreateDerivedInstance, while a plain link is written only as its target
					// entity set, which reading recreates and adds through EntitySets.
					if (link.GetType() != linkType)
					{
						DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						linkSerializer.Write(serializationContext, link, writer);
					}
					else
					{
						ModelElement target = link.EntitySetProperty;
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						targetSerializer.Write(serializationContext, target, writer);
					}
				}
			}
		}

		/// <summary>
		/// Builds the container's path from its Name and its embedding parent's qualified name,
		/// found recursively. For a container named "Sales": with no parent, or a parent key that
		/// is null or empty, the result is "/Sales"; with parent key "P" that IsFullyQualified
		/// accepts, it is "P/Sales"; otherwise it is "/P/Sales".
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			DomainContainer container = element as DomainContainer;
			string key = container.Name;
			string parentKey = null;
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(container);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				parentKey = parentSerializer.CalculateQualifiedName(directory, embeddingElement);
			}

			if (string.IsNullOrEmpty(parentKey))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", key);
			}
			if (SimpleMonikerResolver.IsFullyQualified(parentKey))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentKey, key);
			}
			return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentKey, key);
		}

		/// <summary>
		/// Walks up the embedding chain until an element's serializer answers; a container with no
		/// embedding parent has an empty qualifier.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			DomainContainer container = element as DomainContainer;
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(container);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return parentSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			return string.Empty;
		}
	}

	public class EntitySetPropertySerializer : MetaMemberSerializer
	{
		/// <summary>
		/// Maps XML tag names of non-abstract descendant classes to their class info; null means
		/// the table has not been built yet, and TryCreateInstance builds it on the first tag it
		/// does not recognize.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of descendant classes to their class info; null until
		/// TryCreateMonikerInstance first needs it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public EntitySetPropertySerializer()
		{
		}

		/// <summary>
		/// Clears both lookup tables so they are rebuilt from the directories on their next use.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "entitySetProperty"; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "entitySetPropertyMoniker"; }
		}

		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}

		/// <summary>
		/// Same read sequence as the container serializer, but children go only to the base
		/// ReadElements, so any child the base does not consume is reported as unexpected and
		/// skipped.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					base.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// An exact tag match creates a plain entity set; any other tag is looked up in the derived
		/// class table, and the derived class's serializer creates the instance, so an element
		/// carrying a descendant's tag becomes an instance of that descendant.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			ModelElement result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					// An unknown tag, or one mapped to null, leaves the result null, which lets
					// ReadChildElements go on to try the element as a link.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						EntitySetPropertySerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EntitySetPropertySerializer;
						result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new EntitySetProperty(partition, new PropertyAssignment[0]);
		}

		/// <summary>
		/// Uses the same current-culture comparison as the string.Compare in TryCreateInstance. It
		/// covers all descendants, not only direct subclasses, but drops abstract implementation
		/// classes, descendants without a serializer, and descendants whose serializer reports an
		/// empty tag name.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(EntitySetProperty.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = thisClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					Type implementationClass = descendant.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							string descendantXmlTagName = descendantSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(descendantXmlTagName))
							{
								// Dictionary.Add throws ArgumentException if two descendants
								// report the same tag name.
								this.derivedClasses.Add(descendantXmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirrors TryCreateInstance for moniker tags: an exact match uses this serializer, and any
		/// other tag is resolved through the derived moniker table to the descendant's serializer.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						EntitySetPropertySerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as EntitySetPropertySerializer;
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same as the container version, except the moniker is aimed at the entity set domain
		/// class.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerString))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker result = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, EntitySetProperty.DomainClassId, monikerString, partition.Store);
			result.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			}
			return result;
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are kept here, since resolving a moniker
		/// creates a Moniker and never an instance of the descendant class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(EntitySetProperty.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = thisClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						string descendantMonikerTagName = descendantSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(descendantMonikerTagName))
						{
							this.derivedClassMonikers.Add(descendantMonikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Emits one moniker element whose name attribute holds the reference string from the
		/// relationship serializer, just as the container serializer does.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			string reference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, reference);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same write order as the container serializer, except that children are written only by
		/// the base WriteElements.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// The parent here is DomainContext, not the embedding element. An entity set "Orders"
		/// whose context has qualified name "P" becomes "P/Orders" if IsFullyQualified accepts "P",
		/// otherwise "/P/Orders", and "/Orders" when there is no context or its key is empty.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			EntitySetProperty entitySet = element as EntitySetProperty;
			string key = entitySet.Name;
			string parentKey = null;
			ModelElement parent = entitySet.DomainContext;
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				parentKey = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			if (string.IsNullOrEmpty(parentKey))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", key);
			}
			if (SimpleMonikerResolver.IsFullyQualified(parentKey))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentKey, key);
			}
			return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentKey, key);
		}

		/// <summary>
		/// Delegates to the DomainContext's serializer, so an entity set shares its context's
		/// qualifier; without a context the qualifier is empty.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			EntitySetProperty entitySet = element as EntitySetProperty;
			ModelElement parent = entitySet.DomainContext;
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
		}
	}
}
