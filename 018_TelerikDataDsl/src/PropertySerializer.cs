using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	#region PropertySerializer

	/// <summary>
	/// Serializer for Property.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Generated code.")]
	public class PropertySerializer : PropertyBaseSerializer
	{
		/// <summary>
		/// Main constructor.
		/// </summary>
		public PropertySerializer()
		{
		}

		#region XmlTagName

		/// <summary>
		/// The tag name used during serialization of this type.
		/// </summary>
		public override string XmlTagName
		{
			// This tag must stay the same in Write and TryCreateInstance, or saved files stop
			// loading.
			[DebuggerStepThrough]
			get { return "property"; }
		}

		#endregion

		#region MonikerTagName

		/// <summary>
		/// The tag name used during serialization of monikers for this type.
		/// </summary>
		public override string MonikerTagName
		{
			// Moniker elements use this tag. WriteMoniker and TryCreateMonikerInstance both depend
			// on it.
			[DebuggerStepThrough]
			get { return "propertyMoniker"; }
		}

		#endregion

		#region MonikerAttributeName

		/// <summary>
		/// The attribute name that is used when serializing this element as a moniker
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}

		#endregion

		#region Read

		/// <summary>
		/// Reads an instance of the element that was written using the <see cref="Write"/> method.
		/// </summary>        
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="element">New instance of this property's containing type that was already created from its own Xml element.</param>
		/// <param name="reader">An <see cref="XmlReader"/> used to iterate through the Xml representation of this element.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <see langword="null"/>.</exception>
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
			// Attributes are read before any child element, because the reader is still positioned
			// on the start tag here.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// For an empty element the child loop is skipped entirely, and the final Skip alone
			// moves past the self-closing tag.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move reader position to first child element marking the beginning of the children collection.
				SerializationUtilities.SkipToFirstChild(reader);

				// Read in extensions
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// Each pass either lets the base consume known children or reports and skips one
				// unknown element. The reader therefore always advances, and the loop ends at the
				// closing tag, at end of file, or on failure.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					base.ReadElements(serializationContext, element, reader);
					// if none of the subelement types were found, then bad news
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Move reader past closing tag of explicit property instance.
			SerializationUtilities.Skip(reader);
		}

		#endregion

		#region ReadPropertiesFromAttributes

		/// <summary>
		/// Reads an explicit property.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="element">New instance of this element's containing type that was already created from its own Xml element.</param>
		/// <param name="reader">An <see cref="XmlReader"/> used to iterate through the Xml representation of this element.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <see langword="null"/>.</exception>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		#endregion

		#region TryCreateInstance

		/// <summary>
		/// Creates a new instance of this element from Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="reader">An <see cref="XmlReader"/> targeted at the opening tag of the element to create.</param>
		/// <param name="partition">Partition used during instance creation.</param>
		/// <returns>
		/// A valid instance of this element, or <see langword="null"/> if the element could not be created based on the Xml or if the
		/// <paramref name="serializationContext"/> has its result set to failed.
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="partition"/> is <see langword="null"/>.</exception>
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
			ModelElement newElement = null;

			// Nothing is read when the context has already failed or the reader is not on an
			// element start, and null is returned.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;

				// The tag comparison is culture-sensitive, and only an exact match with
				// "property" creates an instance. Any other tag returns null.
				if (string.Compare(nodeName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
			}
			return newElement;
		}

		/// <summary>
		/// Actually creates and instance of this explicit property, as reported by <see cref="TryCreateInstance"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="reader">An <see cref="XmlReader"/> targeted at the opening tag of the element to create.</param>
		/// <param name="partition">Partition used during instance creation.</param>
		/// <returns>The newly created element, or <see langword="null"/> if element was not created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Id handling: a missing or empty Id attribute gets a fresh Guid and a MissingId
			// message, so the element still loads. A malformed Id reports InvalidPropertyValue and
			// returns null, so no element is created.
			Guid id = Guid.Empty;
			String idString = reader.GetAttribute("Id");
			try
			{
				if (String.IsNullOrEmpty(idString))
				{
					id = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts the "D" format that Write produces, for example
					// 8-4-4-4-12 hexadecimal digits with hyphens. Other Guid string formats are
					// accepted as well.
					id = new Guid(idString);
				}
				// The element is created with the read Id, so monikers and references that point
				// to this Id keep resolving after load.
				return new Property(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
			}
			catch (ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			return null;
		}

		#endregion

		#region CreateMonikerInstance

		/// <summary>
		/// Creates a new instance of this element from Xml. This moniker is
		/// subsequently provided to the element's container to be resolved, presumably to an actual instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="reader">An <see cref="XmlReader"/> targeted at the opening tag of the element to create.</param>
		/// <param name="sourceRolePlayer">The element holding the moniker.</param>
		/// <param name="relDomainClassId">The identifier of the relationship with which this moniker is associated.</param>
		/// <param name="partition">Partition used during instance creation.</param>
		/// <returns>
		/// A valid instance of this element, or <see langword="null"/> if the element could not be created based on the Xml or if the
		/// <paramref name="serializationContext"/> has its result set to failed.
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="sourceRolePlayer"/> is <see langword="null"/>.</exception>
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
			Moniker newElement = null;

			// A failed context or a reader not positioned on an element yields null without
			// reading anything.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;

				if (string.Compare(nodeName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return newElement;
		}

		/// <summary>
		/// Called by <see cref="TryCreateMonikerInstance"/> to create a 'moniker' for property.
		/// </summary>
		/// <remarks>
		/// The moniker is subsequently provided to the element's container to be resolved, presumably to an actual instance.
		/// </remarks>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="reader">An <see cref="XmlReader"/> targeted at the opening tag of the element to create.</param>
		/// <param name="sourceRolePlayer">The element holding the moniker.</param>
		/// <param name="relDomainClassId">The identifier of the relationship with which this moniker is associated.</param>
		/// <param name="partition">Partition used during instance creation.</param>
		/// <returns>A <see cref="Moniker"/> representing the serialized property, or <see langword="null"/> if moniker could not be created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// An empty or missing name attribute reports MissingMoniker and yields null, so no
			// reference is created.
			if (string.IsNullOrEmpty(monikerName))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// The relationship serializer is looked up by the relationship id passed in. The
			// moniker is typed to Property and resolved later against the owning role
			// player.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Property.DomainClassId, monikerName, partition.Store);
			// The moniker records the file location so resolution errors can name the file.
			moniker.Location = serializationContext.Location;

			// Cache the line and column numbers for this moniker creation (will override auto life-proc cached 
			// moniker line/col numbers).
			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				moniker.Line = xmlLineInfo.LineNumber;
				moniker.Column = xmlLineInfo.LinePosition;
			}
			return moniker;
		}

		#endregion

		#region WriteMoniker

		/// <summary>
		/// Called to serialize this explicit property instance as a moniker reference, instead of a full-fledged Xml element.<para/>
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="element">A non-null instance of serialized element.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> targeted at the parent of this element.</param>
		/// <param name="sourceRolePlayer">The other role player of the relationship with which this element is associated.</param>
		/// <param name="relSerializer">The serializer handling the relationship with which this element is associated.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="sourceRolePlayer"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="relSerializer"/> is <see langword="null"/>.</exception>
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

			// The relationship serializer decides the reference text, which may be qualified or a
			// local name. It is written as the "name" attribute that CreateMonikerInstance reads
			// back.
			string localName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, localName);

			writer.WriteEndElement();
		}

		#endregion

		#region Write

		/// <summary>
		/// Called to handle serialization of this explicit property instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> targeted at writing out a serialized representation of this property.</param>
		/// <param name="rootElementSettings">[Optional] Information about root serialized element. Provided on a best-effort basis during the serialization process.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langword="null"/>.</exception>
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
				// The namespace is written only when root settings carry a target namespace.
				// Nested elements take their namespace from the enclosing root.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Serialize all namespaces against this quintessential root element.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Serialize version
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write out type identifying Id (_notation to persist Guid_)
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Serialize all extensions before inner elements, if this is the root element.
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
		/// Called by <see cref="Write"/> to serialize the attributes of an explicit property instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> targeted at writing out a serialized representation of this property.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <see langword="null"/>.</exception>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		#endregion

		#region CalculateQualifiedName

		/// <summary>
		/// Produces a case-sensitive qualified name for this element's representative moniker within the given <see cref="DomainXmlSerializerDirectory"/>.<para/>
		/// This works independently of context, i.e. a fully qualified name is always produced and requires no further expansion.
		/// </summary>
		/// <param name="directory">Directory with which this serializer is associated.</param>
		/// <param name="element">The instance of this serialized element.</param>
		/// <returns>A fully qualified reference to the moniker of an explicit property instance.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="directory"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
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
			Property targetElement = element as Property;

			string targetValue = targetElement.Name;
			string qualifierValue = null;

			// Find qualifier serializer, delegate production to that one if exists.
			// qualifier serializer and property are embedded, but qualifier IS IN FACT embedder,
			// hence we need to delegate CalculateQualifiedName to that one to be able to find the
			// root of the sub-graph.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(targetElement);
			// The embedding element is found through the store's embedding relationship, so the
			// qualifier is the property's owner whatever that owner's class is. Its own serializer
			// produces the qualifier, which lets the name chain up to the root.
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer qualifierSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				qualifierValue = qualifierSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			if (string.IsNullOrEmpty(qualifierValue))
			{
				// With no embedding element, or an empty qualifier, the property is rooted
				// directly, as in "/Total".
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", targetValue);
			}
			else
			{
				// With embedder qualifier "Order" and property name "Total", the result is
				// "/Order/Total". If the qualifier is already fully qualified, as in
				// "/Model/Order", it becomes "/Model/Order/Total".
				return SimpleMonikerResolver.IsFullyQualified(qualifierValue) ?
					string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifierValue, targetValue) :
					string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", qualifierValue, targetValue);
			}
		}

		#endregion

		#region GetMonikerQualifier

		/// <summary>
		/// Optionally provides information about the serialized candidate element that should be used to construct 
		/// part of the qualified name. This can be done only in case this serialized type knows about the containment
		/// structure of its associated element.
		/// </summary>
		/// <remarks>
		/// The invocation of this method occurs immediately before serialization of an element starts. During the serialization
		/// process of the element itself, some references to other elements may need to be serialized is qualified form. However
		/// the monikers associated with such elements are not readily available. In such case a serializer may choose to
		/// provide fine clues regarding the structure of a package that could yield a qualified name of such element. For instance
		/// in case of an element that is contained via relationship serializer could return such serialized element in order to assist 
		/// as a context used to produce a qualified name.
		/// </remarks>
		/// <param name="directory">A directory instance that is associated with the serialized type.</param>
		/// <param name="element">Instance of the element that is the candidate for serialization. The instance is guaranteed not to be
		/// rooted, however there may not be a container association.</param>
		/// <returns>Serialized element that identifies the container of the element, or <see langword="null"/> if element does not know the 
		/// identity of its container and therefore is unable to serialize it qualified form (only fully qualified form will be used instead).</returns>
		/// <exception cref="ArgumentNullException"><paramref name="directory"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element"/> is <see langword="null"/>.</exception>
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
			Property targetElement = element as Property;

			// Find qualifier serializer, delegate production to that one if exists.
			// qualifier serializer and property are embedded, but qualifier IS IN FACT embedder,
			// hence we need to delegate CalculateQualifiedName to that one to be able to find the
			// root of the sub-graph.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(targetElement);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer qualifierSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return qualifierSerializer.GetMonikerQualifier(directory, embeddingElement);
			}

			// An empty string, rather than null, is returned when nothing embeds the property.
			return string.Empty;
		}

		#endregion
	}
	#endregion

}
