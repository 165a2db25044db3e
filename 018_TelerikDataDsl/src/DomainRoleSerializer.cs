using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;

using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Serializes DomainRole elements. Unlike NavigationalPropertySerializer, it writes no Id and
	/// keeps no derived-class tables, so only the exact "domainRole" and "domainRoleMoniker" tags
	/// are recognized.
	/// </summary>
	public sealed class DomainRoleSerializer : DomainElementSerializer
	{
		#region This code is common to all DomainSpecificSerializer implementations. When the interface for this template changes, you need to edit and commit all such serializers.
		#region Constructor, Reset

		/// <summary>
		/// DomainRoleSerializer Constructor.
		/// </summary>
		public DomainRoleSerializer()
		{
		}
		#endregion

		#region Public XML Schema Definition Properties

		/// <summary>
		/// Xml tag associated with the domain class being serialized
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "domainRole"; }
		}

		/// <summary>
		/// Xml tag associated with the domain class's moniker being serialized
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "domainRoleMoniker"; }
		}

		/// <summary>
		/// Returns any name associated with the class, null if no name is found
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}
		#endregion

		#region Element Deserialization

		/// <summary>
		/// This method parses a single element from the input stream.
		/// It reads in the properties from the current element and any contained child elements.
		/// It will consume an extra element in some circumstances.  If we encounter a child element which there is no serializer
		/// for (like an unrecognized extension) and it is not a leaf node then we read ahead to the next element.  In this case
		/// the serializer creates a new embedded element and returns it to the caller using the out parameter.
		/// </summary>
		/// <param name="serializationContext">Settings and utility functions for serializing.</param>
		/// <param name="element">A model element to contain the data from the xml.</param>
		/// <param name="reader">The Xml Reader object to read from.</param>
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

			//Read in properties stored by attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			//If we failed to read in the properties we don't bother to read in
			//elements since we won't have a valid domain element to place them in.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				//Read all child elements that we have serializers for.
				// Move to first child element
				SerializationUtilities.SkipToFirstChild(reader);

				// Read extensions first
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// Read normal, built-in serializers second
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);

					// Check for unexpected element
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Write warning that we got an unexpected element
						// '<LocalName>' is not supported. Support might be enabled by enlisting an additional DSL tool extension.
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

						// Skip it, looking for the next element we might recognize
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Ensure we're positioned at the next element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Attempts to create an instance of this class based on the current input stream from reader
		/// </summary>
		/// <remarks>This method does not advance the XML reader position.  The caller should do it instead.
		///	If the attempt to create the extension fails then the output value is null.
		/// If the current node type is not an element or the Xml tag name is unrecognized then the output
		/// value will be null.</remarks>
		/// <param name="serializationContext">
		///		Settings and utility functions for serializing.
		///	</param>
		///	<param name="reader">
		///		The XML reader to read data from.
		///	</param>
		///	<param name="partition">
		///		The partition for the new element if one is created.
		///	</param>
		/// <returns>
		///		The created ModelElement instance.
		/// </returns>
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

			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// There is no derived-class fallback. Any tag other than "domainRole" returns
				// null.
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a model element based on the domain model and Xml tag name
		/// </summary>
		/// <param name="serializationContext">The serialization state.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition where the element is created.</param>
		/// <remarks>
		/// This method assumes the reader is positioned on an Element node and
		/// does not do any input validation.
		///
		/// This method does not read to the next element.
		/// </remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The stored Id is not read, so every load gives the role a new Guid. References to a
			// role must therefore go by moniker name, not by Id.
			return new DomainRole(partition);
		}

		#endregion

		#region Moniker Deserialization

		/// <summary>
		/// Attempts to create a moniker object from the current input stream
		/// if the Xml element being read represents a moniker
		/// </summary>
		/// <remarks>This method does not advance the XML reader position.  The caller should do it instead.
		/// If the current node type is not an element or invalid format from what's expected then the output value will be null.</remarks>
		///	<param name="serializationContext">Settings and utility functions for serializing.</param>
		///	<param name="reader">The XML reader to read data from.</param>
		/// <param name="sourceRolePlayer">The source role player to resolve </param>
		/// <param name="relDomainClassId">The Id of the relationship the reference is being read for</param>
		/// <param name="partition">The parition for the new element if one is created.</param>
		/// <returns>The created Moniker instance.</returns>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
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

			Moniker moniker = null;
			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only the exact moniker tag is accepted, and derived moniker tags are not looked
				// up.
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(
						serializationContext,
						reader,
						sourceRolePlayer,
						relDomainClassId,
						partition);
				}
			}

			return moniker;
		}

		/// <summary>
		/// Attempts to create an instance of this class's <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> based on the current input stream from reader.
		/// This is for a class with <see cref="DomainClassInfo.ClassType"/> of <see cref="DomainClassType.ExternalReferenceMoniker"/>
		/// </summary>
		/// <remarks>This method does not advance the XML reader position.  The caller should do it instead.
		/// If the attempt to create the extension fails then the output value is null.
		/// If the attempted create the moniker fails due to format issues then the output will be null.</remarks>
		/// <param name="serializationContext">
		///		Settings and utility functions for serializing.
		///	</param>
		///	<param name="reader">
		///		The XML reader to read data from.
		///	</param>
		/// <param name="sourceRolePlayer">The other side of the relationship</param>
		/// <param name="relDomainClassId">The id of the relationship being read</param>
		/// <param name="partition">The partition for the new element if one is created.</param>
		/// <returns>
		///		The created Moniker instance.
		/// </returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			string monikerName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing name makes the reference unresolvable. A warning is logged, null is
			// returned, and the link is dropped.
			if (string.IsNullOrEmpty(monikerName))
			{
				// '{0}' element was missing its required '{1}' attribute. The model may be incomplete.
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// The relationship's serializer must be a DomainRelationshipXmlSerializer. Otherwise
			// the call below throws.
			DomainRelationshipXmlSerializer relSerializer =
				serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;

			// The moniker records the name and the DomainRole class, and it is bound to a concrete
			// role later when monikers are resolved.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainRole.DomainClassId, monikerName, partition.Store);

			// Record attributes for the location info provider
			moniker.Location = serializationContext.Location;
			// Position info is recorded only when the reader supports IXmlLineInfo.
			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				moniker.Line = xmlLineInfo.LineNumber;
				moniker.Column = xmlLineInfo.LinePosition;
			}

			return moniker;
		}

		#endregion

		#region Element Serialization

		/// <summary>
		/// Writes a moniker based on the Domain Class and Moniker Attributes.
		/// </summary>
		/// <param name="serializationContext">
		///		The SerializationContext - reports errors, gives access to stuff like the SchemaResolver
		///	</param>
		/// <param name="element">
		///		The ModelElement being written
		///	</param>
		/// <param name="writer">
		///		The Xml Writer with which to write the moniker
		///	</param>
		/// <param name="sourceRolePlayer">The participant on this side of the relationship</param>
		/// <param name="relSerializer">The serializer for the relationship being written</param>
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

			// The reference text must match what MonikerizeReference expects on load, or the
			// reference will not resolve when the file is reopened.
			string monikerName = relSerializer.SerializeReference(
				serializationContext, sourceRolePlayer, element);

			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes out the required Xml tags for this element
		/// </summary>
		/// <param name="serializationContext">
		///		The serialization state.
		///	</param>
		///	<param name="element">
		///		The ModelElement being written.
		///	</param>
		///	<param name="writer">
		///		The Xml Writer with which to write the element.
		///	</param>
		///		<param name="rootElementSettings">
		///		If the value is non-null then any schema namespace and version information should be written
		///		for the element as it is serialized. The passed settings structure encapsulates this information.
		/// </param>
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
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString(
					"dslVersion",
					rootElementSettings.Version.ToString(4));
			}

			//Write out properties stored as attributes
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element, and only if the attribute writing
			// has not failed.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write extensions
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			//Write out any properties stored as elements
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
		#endregion

		#region Reference Calculation

		/// <summary>
		/// Calculates a key which can refer to this object across models.
		/// Used to archive objects in local diagrams and enable a safer partial load mode.
		/// Default calculation matches the method to calculate monikers for this element, which
		/// should be reasonable given this is a moniker-based serializer.
		/// </summary>
		/// <param name="directory">Directory containing serializers to resolve type names with.</param>
		/// <param name="element">The element to calculate a qualified name for.</param>
		/// <returns>The relative reference or null if the reference cannot be calculated.</returns>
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

			// The "as" cast gives null for non-DomainRole elements, and reading Name would then
			// throw.
			DomainRole instance = element as DomainRole;

			string elementName = instance.Name;
			string containerRef = null;
			// The container is whatever element embeds this role, found generically through its
			// embedding relationship rather than through a typed property.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(instance);

			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer =
					directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				containerRef = serializer.CalculateQualifiedName(directory, embeddingElement);
			}

			// A role with no embedder, or whose embedder has no qualified name, gives "/Name", for
			// example "/Source".
			if (string.IsNullOrEmpty(containerRef))
			{
				// Unqualified
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", elementName);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(containerRef))
			{
				// Append, since current element is not a root element
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", containerRef, elementName);
			}

			// Current element is, or is contained in, a root element.
			// In either case, attach to the containing element reference
			// using the fully qualified format.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", containerRef, elementName);
		}

		/// <summary>
		/// Gets the model root dsl prefix for moniker targets
		/// of this DomainClass. In the 1.0 implementation this method is not
		/// respected for monikers which reside in a packaging part. The
		/// 1.0 implementation returns this (appropriate) root relative path.
		/// </summary>
		/// <remarks>Extensions implementing this must be careful to return /DslName/RootClass.
		/// If, for example, the tail was omitted, then the Model element would be treated as the
		/// target of the moniker and not this element.</remarks>
		/// <param name="directory">Directory containing serializers to resolve type names with.</param>
		/// <param name="element">Instance of this domain class calculate the moniker qualifier for</param>
		/// <returns>Fully qualified path</returns>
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

			DomainRole instance = element as DomainRole;
			// The qualifier comes from the embedding element. A role with no embedder returns the
			// empty string.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(instance);

			if (embeddingElement != null)
			{
				DomainClassXmlSerializer serializer =
					directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, embeddingElement);
			}

			return string.Empty;
		}
		#endregion

		#endregion
	}
}
