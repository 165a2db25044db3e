using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;



namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainTypeReferencesDomainRolesSerializer serializes instances of DomainTypeReferencesDomainRoles.
	/// </summary>
	
	public class DomainTypeReferencesDomainRolesSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps an XML element tag to the non-abstract descendant class that owns it. It stays null
		/// until first needed.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag to the descendant class that owns it. It stays null until first
		/// needed.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructs a DomainTypeReferencesDomainRolesSerializer
		/// </summary>
		public DomainTypeReferencesDomainRolesSerializer()
		{
		}



		/// <summary>
		/// Reset the serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
            // Clearing the tables forces them to be rebuilt against the serializer directory in
            // use on the next read.
            derivedClasses = null;
			derivedClassMonikers = null;
		}


		/// <summary>
		/// Gets the XML element tag name for the serialized DomainTypeReferencesDomainRoles relationship.
		/// </summary>
		///<returns>The XML element tag name for the serialized DomainTypeReferencesDomainRoles relationship.</returns>
		///
		public override string XmlTagName { [DebuggerStepThrough] get { return "domainTypeReferencesDomainRoles"; } }

		/// <summary>
		/// Gets the XML element tag name for the serialized DomainTypeReferencesDomainRoles relationship moniker.
		/// </summary>
		///<returns>The XML element tag name for the serialized DomainTypeReferencesDomainRoles relationship moniker.</returns>
		///
		public override string MonikerTagName { [DebuggerStepThrough] get { return "domainTypeReferencesDomainRolesMoniker"; } }

		/// <summary>
		/// Gets the name of the moniker attribute for the serialized DomainTypeReferencesDomainRoles relationship moniker.
		/// </summary>
		///<returns>The name of the moniker attribute for the serialized DomainTypeReferencesDomainRoles relationship moniker.</returns>
		///
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "Id"; } }


		/// <summary>
		/// Read the inputElement. DomainTypeReferencesDomainRolesSerializer overrides this to avoid
		/// root element notification callbacks.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being read into.</param>
		/// <param name="reader">Reader to read XML from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if(!serializationContext.Result.Failed)
			{
				if(!reader.IsEmptyElement)
				{
					// Extensions are read first, then the target role player, then any remaining
					// elements. The calls depend on this order because each one expects the reader
					// to sit on the next child element.
					SerializationUtilities.SkipToFirstChild(reader);
					EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// ReadElements stops at an element it does not recognize. That element is
					// reported and skipped so the loop moves on instead of looping forever on the
					// same node.
					while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element has no child to name the target role player, so the link
					// cannot be completed.
					EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainTypeReferencesDomainRoles");
				}
			}
			// This runs on every path, including failure, and moves the reader past the end of
			// this element so the caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the targeting role player element in Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element being read into.</param>
		/// <param name="reader">Reader to read XML from.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// Holds the created role player so that after the loop a null value means no child
			// element could be turned into the link's target.
			ModelElement RolePlayer = null;    // To avoid compiler uninitialized variable warning
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(DomainRole.DomainClassId);
			// Each child that no DomainRole serializer recognizes is reported and skipped, and the
			// loop stops at the first one that is. If the children run out first, the link is left
			// without a target and reported as dangling below.
			// A reference link names its target by moniker; the moniker is resolved when the
			// serialization transaction commits.
			Moniker targetMoniker = null;
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				targetMoniker = rolePlayerSerializer.TryCreateMonikerInstance(serializationContext, reader, DomainRoleInfo.GetRolePlayer((ElementLink)element, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId), DomainTypeReferencesDomainRoles.DomainClassId, element.Partition);
				if(targetMoniker != null)
				{
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId, targetMoniker);
					SerializationUtilities.Skip(reader);
					RolePlayer = element;
					break;
				}
				else
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			if(RolePlayer == null)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainTypeReferencesDomainRoles");
			}
		}

		/// <summary>
		/// Reads the properties for the inputElement from the associated attributes.
		/// </summary>
		///<param name="serializationContext">Serialization context.</param>
		///<param name="element">Element being read into.</param>
		///<param name="reader">Reader to read XML from.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read any elements associated with the inputElement from the XML.
		/// </summary>
		///<param name="serializationContext">Serialization context.</param>
		///<param name="element">Element being read into.</param>
		///<param name="reader">Reader to read XML from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Tries to create a DomainTypeReferencesDomainRoles ModelElement instance from the inputted element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader to read XML from.</param>
		/// <param name="partition">The partition to place the reconstituted element.</param>
		/// <returns>The new ModelElement instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Tries to create a DomainTypeReferencesDomainRoles ElementLink instance from the inputted element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader to read XML from.</param>
		/// <param name="partition">The partition to place the reconstituted element.</param>
		/// <returns>The new ElementLink instance.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Tries to create a DomainTypeReferencesDomainRoles ElementLink or ModelElement instance from the inputted element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader to read XML from.</param>
		/// <param name="partition">The partition to place the reconstituted element.</param>
		/// <param name="derivedTypesOnly">If, true does not create an element of this type (only derived types).</param>
		/// <returns>The new DomainTypeReferencesDomainRoles instance.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement result = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// The exact tag creates this class only when derived types are allowed. Every
				// other tag, and every tag when only derived types are wanted, goes through the
				// derived-class table.
				if(!derivedTypesOnly && string.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					result = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on first use and cached until Reset clears it, so
					// a rebuild happens after every Reset.
					if(derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					// An unknown tag leaves result null, and the caller treats null as "not mine"
					// rather than as an error.
					if(derivedClasses.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						// This assumes each derived relationship's serializer derives from this
						// class. It calls CreateInstance on that serializer so the derived class's
						// own construction is used.
						var derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainTypeReferencesDomainRolesSerializer;
						result = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Create a DomainTypeReferencesDomainRoles model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader to read XML from.</param>
		/// <param name="partition">The partition to place the reconstituted element.</param>
		/// <returns>The new DomainTypeReferencesDomainRoles model element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idAsString = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing Id gets a fresh Guid, so the link is still created and only references
				// to it fail to resolve.
				if(string.IsNullOrEmpty(idAsString))
				{
					// This will cause all element referring to this element to be invalidated.
					// But there is certainly no way we could have successfully resolved these
					// references anyway without the Identity.
					id = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id raises FormatException or OverflowException, which are caught
					// below and reported. In that case null is returned and no element is created.
					id = new Guid(idAsString);
				}
				// Both roles start as placeholders. The target is filled in later by
				// ReadTargetRolePlayer, and the source is assigned by whatever reads this link.
				return new DomainTypeReferencesDomainRoles(partition,
					new RoleAssignment[]
					{
						RoleAssignment.CreatePlaceholderRoleAssignment(DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId),
						RoleAssignment.CreatePlaceholderRoleAssignment(DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId)
					},
					new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) }
				);
			}
			catch(ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAsString);
			}
			catch(FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAsString);
			}
			catch(OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAsString);
			}
			return null;
		}

		/// <summary>
		/// Constructs a dictionary lookup table of element type tag names and corresponding
		/// DomainClassInfo for all derived types of DomainTypeReferencesDomainRoles
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The comparer is culture-sensitive to match the string.Compare call used for this
			// class's own tag. Add throws if two non-abstract descendants share a tag name.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainTypeReferencesDomainRoles.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo descendant in allDescendants)
				{
					Type implClass = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance can be created for
					// them. The moniker table does not apply this filter.
					if(!implClass.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if(descendantSerializer != null)
						{
							string derivedClassTagName = descendantSerializer.XmlTagName;
							// Descendants with no serializer or an empty tag cannot be matched by
							// name, so they are omitted from the table.
							if(!string.IsNullOrEmpty(derivedClassTagName))
							{
								derivedClasses.Add(derivedClassTagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a DomainTypeReferencesDomainRolesMoniker model element from the inputted element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader to read XML from.</param>
		/// <param name="sourceRolePlayer">The moniker's source role player.</param>
		/// <param name="relDomainClassId">Relationship DomainClass.Id for the relationship moniker.</param>
		/// <param name="partition">The partition to place the reconstituted element.</param>
		/// <returns>The new DomainTypeReferencesDomainRolesMoniker instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			if(sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			Moniker moniker = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if(string.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This is the moniker counterpart of the element table. It is also built
					// lazily and cleared by Reset.
					if(derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					if(derivedClassMonikers.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
                        var derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainTypeReferencesDomainRolesSerializer;
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);

					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Tries to create a DomainTypeReferencesDomainRolesMoniker model element from the inputted element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader to read XML from.</param>
		/// <param name="sourceRolePlayer">The moniker's source role player.</param>
		/// <param name="relDomainClassId">Relationship DomainClass.Id for the relationship moniker.</param>
		/// <param name="partition">The partition to place the reconstituted element.</param>
		/// <returns>The new DomainTypeReferencesDomainRolesMoniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if(string.IsNullOrEmpty(monikerAttributeValue))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// The Id is parsed and then re-formatted in "D" form, which is the same format
				// CalculateQualifiedName writes, so keys match regardless of the input's casing or
				// bracing. For example, "{ABCDEF01-...}" becomes "abcdef01-...".
				Guid id = new Guid(monikerAttributeValue);
				// The moniker is keyed by this relationship's domain class, with relDomainClassId
				// recording the referring relationship.
				monikerAttributeValue = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerAttributeValue, relDomainClassId, DomainTypeReferencesDomainRoles.DomainClassId, partition.Store), partition.Store);
				// The file location, line and column are stored on the moniker so that an
				// unresolved reference can be reported at its source position.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if(xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}
				return moniker;
			}
			catch(FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
			catch(OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
				return null;
			}
		}

		/// <summary>
		/// Constructs a dictionary lookup table of moniker tag names and corresponding
		/// DomainClassInfo for all derived types of DomainTypeReferencesDomainRoles
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainTypeReferencesDomainRoles.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if(descendantSerializer != null)
					{
						string derivedMonikerTagName = descendantSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(derivedMonikerTagName))
						{
							derivedClassMonikers.Add(derivedMonikerTagName, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a element link moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Moniker to write.</param>
		/// <param name="writer">Writer.</param>
		/// <param name="sourceRolePlayer">Source to serialize this link from.</param>
		/// <param name="relSerializer">Serializer for relationshipClassInfo.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if(serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			if(writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if(sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if(relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}
			// The moniker carries only the link's Id, and no qualifier is written (see
			// GetMonikerQualifier).
			string fullMonikerValue = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, fullMonikerValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The serializer handles the root element and is capable of serializing and deserializing
		/// out of context, as a root element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The output writer to write to.</param>
		/// <param name="rootElementSettings">Settings for serialization.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// The link is written in full form under its source role player: its Id, its
			// attributes, then its target role player by its moniker, then its other elements.
			ElementLink link = (ElementLink)element;
			writer.WriteStartElement(XmlTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "Id", link.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			ModelElement rolePlayer = DomainRoleInfo.GetRolePlayer(link, DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId);
			if(!serializationContext.Result.Failed && rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				rolePlayerSerializer.WriteMoniker(serializationContext, rolePlayer, writer, DomainRoleInfo.GetRolePlayer(link, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId), this);
			}
			if(!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}


		/// <summary>
		/// Write the model element with the XML writer.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Writer to write this element.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write any elements associated with the inputElement.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The output writer to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}


		/// <summary>
		/// Calculate the qualified name used for the DomainTypeReferencesDomainRoles model element moniker.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <param name="element">The element to calculate the moniker for.</param>
		/// <returns>The model element's moniker.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			DomainTypeReferencesDomainRoles instance = element as DomainTypeReferencesDomainRoles;
			// The cast result is not checked, so element must be a DomainTypeReferencesDomainRoles.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the qualifier attribute for a moniker. The default implementation returns
		/// a string.Empty, indicating that DomainTypeReferencesDomainRoles does not require any qualification.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element to get the qualifier for.</param>
		/// <returns>String.Empty.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if(element == null)
			{
				throw new ArgumentNullException("element");
			}
			return String.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether or not the ID of the serialized DomainTypeReferencesDomainRoles
		/// element is serialized.
		/// </summary>
		/// <remarks>Only returns false if no element of this type uses the Guid Id mechanism.</remarks>
		///<returns>True.</returns>
		///
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// True to use longform of serialization -- otherwise the
		/// short form (targets only) is used. Default is false.
		/// </summary>
		///<returns>False.</returns>
		///
		public override bool UsesFullForm { get { return false; } }


	}
}
