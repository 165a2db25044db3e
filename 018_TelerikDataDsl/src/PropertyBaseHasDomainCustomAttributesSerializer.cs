namespace Telerik.Data.Dsl 
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;  // for StringCollection and BitVector32
	using System.Xml;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// DomainRelationship XML serializer for PropertyBaseHasDomainCustomAttributes.
	/// </summary>
	public class PropertyBaseHasDomainCustomAttributesSerializer : DomainRelationshipXmlSerializer 
	{
		#region Fields

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructor, Reset

		/// <summary>
		/// Initializes instance of the class.
		/// </summary>
		public PropertyBaseHasDomainCustomAttributesSerializer()
		{
		}

		/// <summary>
		/// Resets internal data structures used to recognize moniker and shortform names.
		/// </summary>
		public override void Reset()
		{
			// Clearing both tables makes them rebuild on next use, so they follow the serializer
			// directory in place at that time.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region XmlTagName, MonikerTagName, MonikerAttributeName
		
		/// <summary>
		/// Name of top-level tag for PropertyBaseHasDomainCustomAttributes instance.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "propertyBaseHasDomainCustomAttributes";
			}
		}

		/// <summary>
		/// Name of top-level tag for PropertyBaseHasDomainCustomAttributesMoniker instance.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "propertyBaseHasDomainCustomAttributesMoniker";
			}
		}

		/// <summary>
		/// Name of moniker XML attribute (mandatory).
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion

		#region Read methods

		/// <summary>
		/// Reads XML for a PropertyBaseHasDomainCustomAttributes and all its descendants creating appropriate
		/// model elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to deserialize into.</param>
		/// <param name="reader">XmlReader to read XML from.</param>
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

			// Read properties from XML
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Once the context has failed, nested content is not read, but the final Skip still
			// moves the reader past this element so the caller stays in step.
			if (serializationContext.Result.Failed == false)
			{
				// A link element needs at least its target child; an empty element is reported as
				// a dangling relationship since no target role player can be read.
				if (reader.IsEmptyElement == false)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the target role player, matching Write, which
					// puts them ahead of the target element.
					EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Read nested elements
					while ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);

						if ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PropertyBaseHasDomainCustomAttributes");
				}
			}
			// Runs on every path, including failure, leaving the reader after this element's end.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads XML for target role player of PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to deserialize into.</param>
		/// <param name="reader">XmlReader to read XML from.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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

			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainCustomAttribute.DomainClassId);
			// Elements before the first recognizable attribute element are reported and skipped;
			// reading stops after the first one that creates an instance, so only one target is
			// taken.
			while ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
			{
				// Try to create a DomainCustomAttribute instance
				targetRolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// The role is set before the attribute's own content is read, so that content
					// is read with the element already attached to this link.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId, targetRolePlayer);
					// The serializer is looked up by the created instance's actual class, so a
					// derived attribute type is read with its own serializer.
					DomainClassXmlSerializer serializerForType = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					serializerForType.Read(serializationContext, targetRolePlayer, reader);
					break;
				}
				else
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// Running out of elements, or failing, before any target was created leaves the link
			// without a target and is reported as dangling.
			if (targetRolePlayer == null)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PropertyBaseHasDomainCustomAttributes");
			}
		}

		/// <summary>
		/// Reads properties of an PropertyBaseHasDomainCustomAttributes instance serialized as XML attributes of current element.
		/// </summary>
		/// <remarks>Call base method and then read additional properies as needed.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element into which properties will be deserialized.</param>
		/// <param name="reader">XmlReader from which to read property values.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads any nested elements for this model relationship encountered during deserialization.
		/// </summary>
		/// <remarks>Call base method and then read stuff as needed.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element into which elements will be deserialized.</param>
		/// <param name="reader">XmlReader from which to read elements.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		#endregion

		#region Element instantiation during read

		/// <summary>
		/// Creates instance of PropertyBaseHasDomainCustomAttributes if serializer recognizes the current element and its semantics.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition in which the new model element is to be created.</param>
		/// <returns>Newly created PropertyBaseHasDomainCustomAttributes or null if element is unrecognized.</returns>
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates instance of PropertyBaseHasDomainCustomAttributes or any derived class if serializer recognizes the element and semantics.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition in which the new model element is to be created.</param>
		/// <returns>Newly created PropertyBaseHasDomainCustomAttributes or null if element is unrecognized.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// With derivedTypesOnly true, the relationship's own tag is never matched, so only tags
		/// registered by descendant serializers can produce an instance.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement createdInstance = null;
			if ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;

				// Tag matching is culture-sensitive and case-sensitive, so a tag differing only in
				// case is not taken as this relationship and falls through to the derived-class
				// lookup.
				if ((derivedTypesOnly == false) && (string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0))
				{
					createdInstance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The derived-tag table is built on first use and kept until Reset clears it,
					// so a tag miss here means no concrete descendant with a serializer uses that
					// tag.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClass = null;
					// An unknown tag leaves createdInstance null, which tells the caller this
					// serializer does not recognize the element; it is not reported as an error
					// here.
					if (this.derivedClasses.TryGetValue(elementName, out domainClass) && domainClass != null)
					{
						PropertyBaseHasDomainCustomAttributesSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as PropertyBaseHasDomainCustomAttributesSerializer;
						createdInstance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return createdInstance;
		}

		/// <summary>
		/// Creates an instance of PropertyBaseHasDomainCustomAttributes given an XmlReader positioned to our XML representation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader from which to read XML.</param>
		/// <param name="partition">Partition in which the new model element is to be created.</param>
		/// <returns>Newly created PropertyBaseHasDomainCustomAttributes instance or null if current element did not meet expecations. HasErrors()
		/// will return true if expecations were not met based on the setting of the failIfNotMet bool.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Read identifier (required; if not available generate new one)
			string idText = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// An absent Id does not fail the read: a fresh Guid is made and a warning records
				// it, so references written against the old id will not resolve to this link.
				if (String.IsNullOrEmpty(idText))
				{
					id = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(idText);
				}

				Partition newPartition = partition;

				// Both roles start as placeholders; the target is set once its element is read,
				// and the source is expected to be supplied by whoever reads the enclosing
				// element.
				RoleAssignment[] rolesAssignments = new RoleAssignment[] 
				{
					RoleAssignment.CreatePlaceholderRoleAssignment(PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(PropertyBaseHasDomainCustomAttributes.DomainCustomAttributeDomainRoleId),
				};

				PropertyAssignment[] propertyAssignments = new PropertyAssignment[] 
				{
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id),
				};

				// Create instance of model relationship
				return new PropertyBaseHasDomainCustomAttributes(newPartition, rolesAssignments, propertyAssignments);
			}
			catch (ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idText);
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idText);
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idText);
			}

			// If we get here, we didn't create the instance
			return null;
		}

		/// <summary>
		/// Builds the map from XML tag to concrete descendant class; it covers AllDescendants, so
		/// subclasses at any depth are found, not only direct ones.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Each tag may appear once: Add throws if two descendants share an XmlTagName, so
			// derived serializers must keep their tags distinct.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PropertyBaseHasDomainCustomAttributes.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassList = domainClass.AllDescendants;
			if (derivedClassList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassList)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTag = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								derivedClasses.Add(xmlTag, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstance instantiation during read

		/// <summary>
		/// Creates instance of PropertyBaseHasDomainCustomAttributesMoniker if serializer recognizes the current XML element and its semantics.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">Already deserialized source role player.</param>
		/// <param name="relDomainClassId">Domain class id for which instance is to be created</param>
		/// <param name="partition">Partition in which the new model element is to be created.</param>
		/// <returns>Newly created PropertyBaseHasDomainCustomAttributes or null if element is unrecognized.</returns>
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

			Moniker monikerInstance = null;
			if ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out domainClass) && domainClass != null)
					{
						PropertyBaseHasDomainCustomAttributesSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as PropertyBaseHasDomainCustomAttributesSerializer;
						monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return monikerInstance;
		}

		/// <summary>
		/// Creates an instance of PropertyBaseHasDomainCustomAttributesMoniker given an XmlReader positioned to our XML representation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader from which to read XML.</param>
		/// <param name="sourceRolePlayer">Already deserialized source role player.</param>
		/// <param name="relDomainClassId">Domain class id for which moniker is to be created</param>
		/// <param name="partition">Partition in which the new model element is to be created.</param>
		/// <returns>Newly created PropertyBaseHasDomainCustomAttributes instance or null if current element did not meet expecations. The result
		/// will be null if current element is not PropertyBaseHasDomainCustomAttributes.</returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer,
			Guid relDomainClassId, Partition partition)
		{
			// Read required value
			string uniqueReference = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty reference is reported and yields null rather than a moniker with
			// an empty key.
			if (string.IsNullOrEmpty(uniqueReference))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{
				// The Guid constructor accepts several textual forms; re-emitting with "D" means
				// two spellings of one id, such as braced or unbraced, give the same moniker key.
				Guid monikerKeyId = new Guid(uniqueReference);
				// Convert back to a string to verify it's well-formed and to normalize
				// the format before adding it to the target partition. Other parts of the
				// designer code trust that a known key format has already been verified. 
				uniqueReference = monikerKeyId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Moniker monikerInstance = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(uniqueReference, relDomainClassId, PropertyBaseHasDomainCustomAttributes.DomainClassId, partition.Store), partition.Store);

				// Location, line and column are recorded so a moniker that later fails to resolve
				// can be reported at its place in the file.
				monikerInstance.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					monikerInstance.Line = lineInfo.LineNumber;
					monikerInstance.Column = lineInfo.LinePosition;
				}

				return monikerInstance;
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), uniqueReference);
				return null;
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), uniqueReference);
				return null;
			}
		}

		/// <summary>
		/// Unlike the instance table, abstract descendants are kept here, since a moniker only
		/// names a link and creates no element of that class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PropertyBaseHasDomainCustomAttributes.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassList = domainClass.AllDescendants;
			if (derivedClassList != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClassList)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string xmlTag = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTag))
						{
							// As above, two descendants with the same moniker tag make Add throw.
							derivedClassMonikers.Add(xmlTag, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMoniker

		/// <summary>
		/// Computes XML representation for PropertyBaseHasDomainCustomAttributes
		/// in the context of the given model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element being monikerized.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">Already serialized element in the context of
		/// which element's moniker is to be written.</param>
		/// <param name="relSerializer">The serializer that will be used to persist references to the moniker element.</param>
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

			// Write opening tag
			string uniqueReference = this.CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, uniqueReference);
			writer.WriteEndElement();
		}
		#endregion

		#region Write methods

		/// <summary>
		/// Computes XML representation for a PropertyBaseHasDomainCustomAttributes
		/// and all its descendants in the context of a given model element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings">Values of persistence related settings for file storage.</param>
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

			// Write opening tag (with namespace if this is the root element as indicated by extra settings)
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Write additional namespace attributes if we are writing out the root element.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) needs all four parts set and throws otherwise, so the stored
				// version must carry major, minor, build and revision.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// The Id is always written, matching SerializesId, and uses the same "D" form
			// CalculateQualifiedName gives, so monikers and links agree.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when settings are given, so a call with null settings
			// writes none.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			PropertyBaseHasDomainCustomAttributes link = element as PropertyBaseHasDomainCustomAttributes;

			// The target is written inline after the attributes, in the order Read expects:
			// extensions, then target, then other nested elements.
			ModelElement targetRolePlayer = link.DomainCustomAttribute;
			// The serializer is chosen by the target's actual class, mirroring
			// ReadTargetRolePlayer.
			DomainClassXmlSerializer serializerForType = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
			serializerForType.Write(serializationContext, targetRolePlayer, writer);

			if (serializationContext.Result.Failed == false)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// Write closing tag
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes properties of PropertyBaseHasDomainCustomAttributes
		/// as XML attributes.
		/// </summary>
		/// <remarks>Call base method and then write additional properies as needed.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement whose properties will be serialized.</param>
		/// <param name="writer">XmlWriter to write XML to.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Writes any nested elements for this model relationship.
		/// </summary>
		/// <remarks>Call base method and then write stuff as needed.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to write XML to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion

		#region CalculateQualifiedName

		/// <summary>
		/// Computes a unique reference for a model element derived from PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory to use for calculating a qualified name for a root model element.</param>
		/// <param name="element">ModelElement whose XML element is to be qualified.</param>
		/// <returns>A string that can be used by a Moniker to locate this element.</returns>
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

			// The qualified name is just the link's Guid in "D" form, e.g.
			// "0f8fad5b-d9cb-469f-a165-70867728950e", and is the same value CreateMonikerInstance
			// normalizes to.
			PropertyBaseHasDomainCustomAttributes link = element as PropertyBaseHasDomainCustomAttributes;
			return link.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion

		#region GetMonikerQualifier

		/// <summary>
		/// Serializer might need to calculate an additional attribute value when storing names in
		/// a moniker. For example, when serializing a many-to-many relationship
		/// the serializer might need to name the local role and the type of the element
		/// on the the other side of the relationship. The serializer stores that extra piece
		/// of information in the BuildXmlMonikerQualifier method and uses it from
		/// methods CalculateQualifiedName, TryLocateReference to come up with the
		/// full qualified name.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory to use for locating serializer used to create a qualifier.</param>
		/// <param name="element">ModelElement for which qualifier is needed.</param>
		/// <returns>Always string.Empty for PropertyBaseHasDomainCustomAttributes.</returns>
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

			// References are keyed on the link Id alone, so no qualifier is needed.
			return string.Empty;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Always returns true.
		/// </summary>
		public override bool SerializesId
		{
			get { return true; }
		}

		/// <summary>
		/// Always returns true.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return true; }
		}

		#endregion
	}
}
