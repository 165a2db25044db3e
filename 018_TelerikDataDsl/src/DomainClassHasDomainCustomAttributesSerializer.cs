using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainRelationship Xml serializer for DomainClassHasDomainCustomAttributes
	/// </summary>
	public class DomainClassHasDomainCustomAttributesSerializer : DomainRelationshipXmlSerializer
	{
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Construction
		/// <summary>
		/// DomainClassHasDomainCustomAttributesSerializer Constructor
		/// </summary>
		public DomainClassHasDomainCustomAttributesSerializer()
			: base()
		{
		}
		#endregion

        #region Directory, other cleanup

        /// <summary>
        /// Cleanup serializer cache held by DomainDataDirectory
        /// </summary>
        public override void Reset()
        {
            // Both lookup tables are dropped so they are rebuilt from the current directory the
            // next time they are used.
            base.Reset();
            derivedClasses = null;
            derivedClassMonikers = null;
        }

        #endregion // Directory, other cleanup

        #region Xml Tags and Namespaces

		/// <summary>
		/// Returns DomainClassHasDomainCustomAttributes XmlTag name
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "domainClassHasDomainCustomAttributes"; }
		}

		/// <summary>
		/// Returns DomainClassHasDomainCustomAttributesMoniker MonikerTag name
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "domainClassHasDomainCustomAttributesMoniker"; }
		}

		/// <summary>
		/// Returns Moniker ID
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion
		#region Deserialization code

		/// <summary>
		/// deserialize a ModelElement
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="reader">XmlReader</param>
		public override void Read(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Attributes are read first; if that fails, the children are left unread and the
			// element is skipped as a whole.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// cursor to next non-whitespace element
					SerializationUtilities.SkipToFirstChild(reader);

					EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The nested custom attribute must come first after the extensions; anything
					// before it is skipped inside ReadTargetRolePlayer with a warning.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Loops so that every child element left over is either consumed by
					// ReadElements or reported and skipped; the skip ensures each pass advances
					// the reader and the loop ends.
					while (!serializationContext.Result.Failed
						&& !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed &&
							!reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Log an unexpected element warning and skip over the content
							EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A relationship with no roles assigned.
					EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainClassHasDomainCustomAttributes");
				}
			}
			// Move to the next sibling regardless of success to prevent infinite loop.
			SerializationUtilities.Skip(reader); //move to next tag or eof if failed.
		}

		/// <summary>
		/// Read TargetRolePlayer of Rel Element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="reader">XmlReader</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			ModelElement child = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainCustomAttribute.DomainClassId);
			// Tries each child element in turn until one creates a custom attribute; every
			// unrecognised element is reported and skipped, so stray elements before the attribute
			// are tolerated.
			while (!serializationContext.Result.Failed
				&& !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				child = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (child != null)
				{
					// The cast to ElementLink holds because only CreateInstance of this
					// serializer, or of a derived one, builds the element passed here.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, child);
					DomainClassXmlSerializer objectSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					objectSerializer.Read(serializationContext, child, reader);
					// Only one custom attribute is taken per link; any later child elements are
					// left for the ReadElements loop in Read, which reports and skips them.
					break; // Choice.
				}

				EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Reached when no child produced an attribute, including when the loop ended on a
			// failed result or at a non-element node; the link then has no attribute role player.
			if (child == null)
			{
				// No roles assigned.
				EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainClassHasDomainCustomAttributes");
			}
		}

		/// <summary>
		/// Read the Properties of the Element serialized as XmlAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="reader">XmlReader</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read the sub elemnets of the Element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="reader">XmlReader</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Create instance of DomainClassHasDomainCustomAttributes
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>ModelElement</returns>
		public override ModelElement TryCreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");

			// False also accepts the base tag, not just tags of derived classes.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Try to create an instance of a ModelElement of a type derived from the type associated with this serializer.  
		/// Used to provide POLS for deserialization of derivedTypes serialized in place of their base types.  
		/// If no match is found, or if the serializer does not handle derived types, return null.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>ModelElement</returns>
		public override ElementLink TryCreateDerivedInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Create an instance of a ModelElement of a type derived from the type associated with this serializer.  
		/// Used to provide POLS for deserialization of derivedTypes serialized in place of their base types.  
		/// If no match is found, or if the serializer does not handle derived types, return null.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <param name="derivedTypesOnly">derivedTypesOnly</param>
		/// <returns>ModelElement</returns>
		private ModelElement InternalTryCreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition,
			bool derivedTypesOnly)
		{
			ModelElement result = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string xmlTagName = reader.LocalName;
					// The base tag is matched only when derived types are not requested; for
					// TryCreateDerivedInstance the base tag falls through to the derived lookup,
					// which never holds the base class, so null is returned.
					if (!derivedTypesOnly && String.Compare(xmlTagName, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						result = CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// The derived lookup is built once, on first use, and kept until Reset
						// clears it.
						if (derivedClasses == null)
						{
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						DomainClassInfo derivedClass = null;
						// A tag unknown to both this class and its descendants yields null,
						// letting the caller report the element as unexpected.
						if (derivedClasses.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
						{
							// Each entry in the table is for a descendant of this link, so its
							// serializer is assumed to derive from this class; if it did not, the
							// cast would give null and the call would throw.
							DomainClassHasDomainCustomAttributesSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainClassHasDomainCustomAttributesSerializer;
							result = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Create an instance of the DomainClassHasDomainCustomAttributes
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>ModelElement</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			try
			{
				Guid elementId;
				// An element with a missing or empty Id still loads under a fresh Guid, after a
				// warning, so one bad entry does not stop the file from loading.
				if (string.IsNullOrEmpty(id))
				{
					// Missing Id, raise warning and use random Id
					elementId = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// A malformed Id throws FormatException or OverflowException; these are caught
					// below and turned into a warning, and the method returns null.
					elementId = new Guid(id);
				}
				Partition classPartition = partition;
				// Both roles are given placeholders here; the attribute role is set once the
				// nested element is read, and the class role is set by whatever is reading the
				// parent.
				RoleAssignment[] roleAssignements = new RoleAssignment[2];
				roleAssignements[0] = RoleAssignment.CreatePlaceholderRoleAssignment(DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId);
				roleAssignements[1] = RoleAssignment.CreatePlaceholderRoleAssignment(DomainClassHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId);
				PropertyAssignment[] propertyAssignments = new PropertyAssignment[1];
				// Sets the element's Id on creation so that monikers written earlier with this
				// Guid still resolve to it.
				propertyAssignments[0] = new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId);
				return new DomainClassHasDomainCustomAttributes(classPartition, roleAssignements, propertyAssignments);
			}
			catch (ArgumentNullException)
			{
				// Raise warning
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				// Raise warning
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				// Raise warning
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}

			return null;
		}

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo relationshipClass = domainDataDirectory.GetDomainClass(DomainClassHasDomainCustomAttributes.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> allDescendants = relationshipClass.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo info in allDescendants)
                {
                    Type implType = info.ImplementationClass;
                    if (!implType.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
                        if (serializer != null)
                        {
                            string xmlTag = serializer.XmlTagName;
                            if (!string.IsNullOrEmpty(xmlTag))
                            {
                                this.derivedClasses.Add(xmlTag, info);
                            }
                        }
                    }
                }
            }
        }
		#endregion
		#region Moniker Deserialization code
		/// <summary>
		/// deserialize a Moniker
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer</param>
		/// <param name="relDomainClassId">relDomainClassId</param>
		/// <param name="partition">Partition</param>
		/// <returns>Moniker</returns>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");

			Moniker moniker = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string xmlTagName = reader.LocalName;
					if (String.Compare(xmlTagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						if (derivedClassMonikers == null)
						{
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						DomainClassInfo derivedClass = null;
						if (derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
						{
							DomainClassHasDomainCustomAttributesSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainClassHasDomainCustomAttributesSerializer;
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create an instance of a Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer</param>
		/// <param name="relDomainClassId">relDomainClassId</param>
		/// <param name="partition">Partition</param>
		/// <returns>Moniker</returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			string id = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An empty Id and a missing Id are both reported as a missing moniker and return null,
			// so the reference is dropped and not left pointing at an empty key.
			if (String.IsNullOrEmpty(id))
			{
				// This case takes care of both the specified empty string and
				// missing attribute cases. In the latter case, the reader 
				// returns an empty string instaed of null.
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid guid = new Guid(id);

				// normalize guid string format
				id = guid.ToString("D", CultureInfo.CurrentCulture);
				// The moniker key pairs the Id with the relationship class, so resolving it finds
				// a link of this class with that Id in the store.
				Moniker moniker = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(id, relDomainClassId, DomainClassHasDomainCustomAttributes.DomainClassId, partition.Store), partition.Store);

				// Record the file location for moniker resolution error to report file:line
				moniker.Location = serializationContext.Location;

				// Line and column are recorded only when the reader supplies line information;
				// otherwise resolution errors show the file without a position.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
			}
			return null;
		}

        /// <summary>
        /// Builds the moniker-tag lookup for derived link classes. Unlike the element table,
        /// abstract descendants are included, since a moniker only names an id and needs no
        /// instance. A duplicate moniker tag makes Add throw.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo relationshipClass = domainDataDirectory.GetDomainClass(DomainClassHasDomainCustomAttributes.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> allDescendants = relationshipClass.AllDescendants;
            if (allDescendants != null)
            {
                foreach (DomainClassInfo info in allDescendants)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
                    if (serializer != null)
                    {
                        string monikerTag = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(monikerTag))
                        {
                            this.derivedClassMonikers.Add(monikerTag, info);
                        }
                    }
                }
            }
        }
		#endregion
		#region Serialization code

		/// <summary>
		/// Serialize moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="sourceRolePlayer">sourceRolePlayer</param>
		/// <param name="relSerializer">relSerializer</param>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");

			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize DomainClassHasDomainCustomAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="writer">XmlWriter</param>
		/// <param name="rootElementSettings">XmlRootElementSettings</param>
		public override void Write(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");

			// Begin writing XmlTag with corresponding target namespace
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Write dslVersion attribute now
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// The version is written with all four parts, for example 1.0.0.0.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// write out non-nullable ID attribute 
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Write out all attributes which map to Element Properties
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root-level write, that is when settings were
			// supplied, and only if nothing has failed so far.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write out subchild
			DomainClassHasDomainCustomAttributes relForSer = element as DomainClassHasDomainCustomAttributes;
			// The cast assumes the element is a DomainClassHasDomainCustomAttributes and that its
			// attribute role is set; a link with no attribute would throw here.
			ModelElement child = relForSer.DomainCustomAttribute;
			DomainClassXmlSerializer relatedclassSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
			// The nested attribute is written before the other elements, matching the order in
			// which Read expects it.
			relatedclassSerializer.Write(serializationContext, child, writer);

			// Write out roles which are serialized as elements.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write out all attributes which map to Element Properties
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="writer">XmlWriter</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write out all elements in the reltionship.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">ModelElement</param>
		/// <param name="writer">XmlWriter</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion

		/// <summary>
		/// This method is used for defining moniker key during elment
		/// reference in external repository.
		/// If the element is referenced from external repository then
		/// definining just the Id in the qualified name won't be sufficient
		/// as id will be non unique as the custom code will enable us to open
		/// relationship in multiple model files and does not allow cross model
		/// relationships. So we need fully qualified name whenever we are
		/// making reference to this element. (Element can be being referenced
		/// by either its parent element or from external repository in case
		/// if it is child element)
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory</param>
		/// <param name="element">ModelElement</param>
		/// <returns>Monika Name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");

			DomainClassHasDomainCustomAttributes relationship = element as DomainClassHasDomainCustomAttributes;
			// The moniker is the link's Id alone in "D" format, the same form
			// CreateMonikerInstance normalises to, so written and read keys compare equal.
			return relationship.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// This method is used for defining moniker qualifier in case no
		/// qualifier is being defined in the externalMoniker list then we
		/// make use of this method to generate qualifier.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory</param>
		/// <param name="element">ModelElement</param>
		/// <returns>Monika Loader</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");

			// An empty qualifier: these monikers are qualified only by the Id.
			return String.Empty;
		}

		/// <summary>
		/// Property returns whether the serializer serializes element id attribute
		/// </summary>
		public override bool SerializesId
		{
			get { return true; }
		}

		/// <summary>
		/// Property returns whether ther serializer serializes Relationship Using Long Form
		/// </summary>
		public override bool UsesFullForm
		{
			get { return true; }
		}
	}
}
