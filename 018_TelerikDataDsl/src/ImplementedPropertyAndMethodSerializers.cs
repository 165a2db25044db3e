using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	#region ImplementedPropertySerializer

	/// <summary>
	/// Serializer for ImplementedProperty.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Generated code.")]
	public sealed class ImplementedPropertySerializer : PropertyBaseSerializer
	{
		/// <summary>
		/// Main constructor.
		/// </summary>
		public ImplementedPropertySerializer()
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
			get { return "implementedProperty"; }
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
			get { return "implementedPropertyMoniker"; }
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

			// Move reader past closing tag of explicit implemented property instance.
			SerializationUtilities.Skip(reader);
		}

		#endregion

		#region ReadPropertiesFromAttributes

		/// <summary>
		/// Reads an explicit implemented property.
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
			// Base attributes are read first. Reading the providing type name is skipped once the
			// base has marked the result as failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			ImplementedProperty targetElement = element as ImplementedProperty;

			if (!serializationContext.Result.Failed)
			{
				// A null result means the attribute is absent, and the property keeps its default
				// value.
				string rawValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "providingTypeName");
				if (rawValue != null)
				{
					string parsedValue;
					// A value that fails conversion is reported as ignored rather than failing the
					// load, and the property stays unchanged.
					if (SerializationUtilities.TryGetValue<string>(serializationContext, rawValue, out parsedValue))
					{
						// The value is set through the domain property info instead of a CLR
						// setter, which keeps the assignment inside the store's domain property
						// mechanism.
						DomainPropertyInfo providingTypeNamePropertyInfo = targetElement.Partition.DomainDataDirectory.GetDomainProperty(ImplementedProperty.ProvidingTypeNameDomainPropertyId);
						providingTypeNamePropertyInfo.SetValue(targetElement, parsedValue);
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "providingTypeName", typeof(System.String), rawValue);
					}
				}
			}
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
				// "implementedProperty" creates an instance. Any other tag returns null.
				if (string.Compare(nodeName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
			}
			return newElement;
		}

		/// <summary>
		/// Actually creates and instance of this explicit implemented property, as reported by <see cref="TryCreateInstance"/>.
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
				return new ImplementedProperty(partition,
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
			// moniker is typed to ImplementedProperty and resolved later against the owning role
			// player.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ImplementedProperty.DomainClassId, monikerName, partition.Store);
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
		/// Called to serialize this explicit implemented property instance as a moniker reference, instead of a full-fledged Xml element.<para/>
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
		/// Called to handle serialization of this explicit implemented property instance.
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
		/// Called by <see cref="Write"/> to serialize the attributes of an explicit implemented property instance.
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
			ImplementedProperty targetElement = element as ImplementedProperty;
			if (!serializationContext.Result.Failed)
			{
				DomainPropertyInfo propertyInfo = targetElement.Partition.DomainDataDirectory.GetDomainProperty(ImplementedProperty.ProvidingTypeNameDomainPropertyId);
				System.String rawValue = (System.String)propertyInfo.GetValue(targetElement);
				// An empty or null providing type name writes no attribute. On read, the missing
				// attribute then leaves the property at its default value.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(rawValue))
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "providingTypeName", rawValue);
				}
			}
		}

		#endregion

		#region CalculateQualifiedName

		/// <summary>
		/// Produces a case-sensitive qualified name for this element's representative moniker within the given <see cref="DomainXmlSerializerDirectory"/>.<para/>
		/// This works independently of context, i.e. a fully qualified name is always produced and requires no further expansion.
		/// </summary>
		/// <param name="directory">Directory with which this serializer is associated.</param>
		/// <param name="element">The instance of this serialized element.</param>
		/// <returns>A fully qualified reference to the moniker of an explicit implemented property instance.</returns>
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
			ImplementedProperty targetElement = element as ImplementedProperty;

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
			ImplementedProperty targetElement = element as ImplementedProperty;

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

	#region MethodSerializer

	/// <summary>
	/// Serializer for Method.
	/// </summary>
	public class MethodSerializer : OperationBaseSerializer
	{
		/// <summary>
		/// These are lookup tables from XML tag to derived domain class: one keyed by element tag,
		/// the other by moniker tag. Both stay null until first needed and are cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Main constructor.
		/// </summary>
		public MethodSerializer()
		{
		}

		/// <summary>
		/// Reset any cached data for this instance.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables forces a rebuild from the directory in use at the next read, so
			// descendants registered since the last build are picked up.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#region XmlTagName

		/// <summary>
		/// The tag name used during serialization of this type.
		/// </summary>
		public override string XmlTagName
		{
			// Derived method serializers override this tag. The lookup table maps their tags back
			// to their domain classes.
			[DebuggerStepThrough]
			get { return "method"; }
		}

		#endregion

		#region MonikerTagName

		/// <summary>
		/// The tag name used during serialization of monikers for this type.
		/// </summary>
		public override string MonikerTagName
		{
			// Derived serializers override this tag, and the moniker lookup table is keyed by it.
			[DebuggerStepThrough]
			get { return "methodMoniker"; }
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
			// Method has no attributes of its own, so the base reader is called directly, without
			// a local override.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// Move reader position to first child element marking the beginning of the children collection.
				SerializationUtilities.SkipToFirstChild(reader);

				// Read in extensions
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// As for properties, every pass consumes or skips an element, which guarantees
				// progress until the closing tag.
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

			// Move reader past closing tag of method instance.
			SerializationUtilities.Skip(reader);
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;

				// The exact "method" tag always builds a plain Method. Every other tag goes
				// through the derived-class table.
				if (string.Compare(nodeName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// NOTE: we need to deserialize any derived method since this class
					// may be abstract, and therefore creating an instance is not possible - hence delegate
					// to actual serializer for derived class using their own tag name.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo classInfo = null;
					// The derived-class table is built lazily on the first tag that is not
					// "method" and then reused by this serializer instance until Reset clears it.
					// A tag absent from the table, or mapped to null, leaves newElement null, so
					// the caller sees the element as not recognised.
					if (derivedClasses.TryGetValue(nodeName, out classInfo) && classInfo != null)
					{
						// Retrieve serializer
						MethodSerializer targetSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as MethodSerializer;
						// Delegate actual deserialization to serializer and handle creation
						newElement = targetSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Actually creates and instance of this method, as reported by <see cref="TryCreateInstance"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="reader">An <see cref="XmlReader"/> targeted at the opening tag of the element to create.</param>
		/// <param name="partition">Partition used during instance creation.</param>
		/// <returns>The newly created element, or <see langword="null"/> if element was not created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new Method(partition);
		}

		/// <summary>
		/// Instantiate lookup for all descendants using their tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The comparer is StringComparer.CurrentCulture, matching the string.Compare with
			// CurrentCulture used on the exact-tag check. Lookup and direct match therefore treat
			// tag names the same way.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo methodClass = domainDataDirectory.GetDomainClass(Method.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = methodClass.AllDescendants;
			if (descendants != null)
			{
				Type test;
				DomainClassXmlSerializer derivedSerializer;
				string nodeName;
				foreach (DomainClassInfo descendant in descendants)
				{
					test = descendant.ImplementationClass;
					// Only concrete descendants are registered, because CreateInstance on the
					// matched serializer has to produce a real instance.
					if (!test.IsAbstract)
					{
						derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (derivedSerializer != null)
						{
							nodeName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(nodeName))
							{
								// Dictionary.Add throws ArgumentException if two non-abstract
								// descendants report the same XmlTagName under the current-culture
								// comparer. Descendants with an empty or null tag are left out, so
								// they can never be reached through this lookup.
								derivedClasses.Add(nodeName, descendant);
							}
						}
					}
				}
			}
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;

				// The exact "methodMoniker" tag is handled here. Other moniker tags are matched
				// against the derived-class moniker table built below.
				if (string.Compare(nodeName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// NOTE: we need to deserialize any derived element methods since this class
					// may be abstract, and therefore creating an instance is not possible - hence delegate
					// to actual serializer for derived class using their own tag name.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo classInfo = null;
					if (derivedClassMonikers.TryGetValue(nodeName, out classInfo) && classInfo != null)
					{
						// Retrieve serializer
						MethodSerializer targetSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as MethodSerializer;
						// Delegate actual deserialization to serializer and handle creation
						newElement = targetSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Called by <see cref="TryCreateMonikerInstance"/> to create a 'moniker' for Method.
		/// </summary>
		/// <remarks>
		/// The moniker is subsequently provided to the element's container to be resolved, presumably to an actual instance.
		/// </remarks>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="reader">An <see cref="XmlReader"/> targeted at the opening tag of the element to create.</param>
		/// <param name="sourceRolePlayer">The element holding the moniker.</param>
		/// <param name="relDomainClassId">The identifier of the relationship with which this moniker is associated.</param>
		/// <param name="partition">Partition used during instance creation.</param>
		/// <returns>A <see cref="Moniker"/> representing the serialized Method, or <see langword="null"/> if moniker could not be created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// An empty or missing name attribute reports MissingMoniker and returns null.
			if (string.IsNullOrEmpty(monikerName))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// The moniker is typed to the base Method class even when it was reached through a
			// derived moniker tag.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Method.DomainClassId, monikerName, partition.Store);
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

		/// <summary>
		/// Construct lookup for all descendants using their moniker tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo methodClass = domainDataDirectory.GetDomainClass(Method.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = methodClass.AllDescendants;
			if (descendants != null)
			{
				DomainClassXmlSerializer derivedSerializer;
				string nodeName;
				foreach (DomainClassInfo descendant in descendants)
				{
					// Unlike the element table, this loop keeps abstract descendants too, because
					// a moniker only names a reference and never instantiates the class. As a
					// result, a derived moniker tag can resolve even when its element tag cannot.
					derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (derivedSerializer != null)
					{
						nodeName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(nodeName))
						{
							// As with the element table, Add throws if two descendants share a
							// moniker tag name.
							derivedClassMonikers.Add(nodeName, descendant);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMoniker

		/// <summary>
		/// Called to serialize this method instance as a moniker reference, instead of a full-fledged Xml element.<para/>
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

			// The reference text comes from the relationship serializer and is stored under the
			// "name" attribute that moniker reading expects.
			string localName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, localName);

			writer.WriteEndElement();
		}

		#endregion

		#region Write

		/// <summary>
		/// Called to handle serialization of this method instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context containing information about the running serialization process.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> targeted at writing out a serialized representation of this method.</param>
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
				// As in the property serializer, the version must carry all four components, or
				// ToString(4) throws.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			// Only base attributes are written, mirroring Read, which reads only base attributes.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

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
		#endregion

		#region CalculateQualifiedName

		/// <summary>
		/// Produces a case-sensitive qualified name for this element's representative moniker within the given <see cref="DomainXmlSerializerDirectory"/>.<para/>
		/// This works independently of context, i.e. a fully qualified name is always produced and requires no further expansion.
		/// </summary>
		/// <param name="directory">Directory with which this serializer is associated.</param>
		/// <param name="element">The instance of this serialized element.</param>
		/// <returns>A fully qualified reference to the moniker of a method instance.</returns>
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
			Method targetElement = element as Method;

			string targetValue = targetElement.Name;
			string qualifierValue = null;

			// Find qualifier serializer, delegate production to that one if exists.
			ModelElement qualifierElement = targetElement.DomainType;
			if (qualifierElement != null)
			{
				DomainClassXmlSerializer qualifierSerializer = directory.GetSerializer(qualifierElement.GetDomainClass().Id);
				qualifierValue = qualifierSerializer.CalculateQualifiedName(directory, qualifierElement);
			}
			if (string.IsNullOrEmpty(qualifierValue))
			{
				// With no DomainType, or an empty qualifier, the name is rooted on its own, as in
				// "/Save".
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", targetValue);
			}
			else
			{
				// With qualifier "Customer" and name "Save", the result is "/Customer/Save". With
				// the fully qualified qualifier "/Model/Customer", it is "/Model/Customer/Save",
				// so no second leading slash is added.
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
		/// The invocation of this method occurs immediately before serialization of a method starts. During the serialization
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
			Method targetElement = element as Method;

			// Find qualifier serializer, delegate production to that one if exists.
			ModelElement qualifierElement = targetElement.DomainType;
			if (qualifierElement != null)
			{
				DomainClassXmlSerializer qualifierSerializer = directory.GetSerializer(qualifierElement.GetDomainClass().Id);
				return qualifierSerializer.GetMonikerQualifier(directory, qualifierElement);
			}

			// An empty string, rather than null, is returned when the method has no DomainType.
			return string.Empty;
		}
		#endregion
	}
	#endregion
}
