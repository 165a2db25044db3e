using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// Serializer for DomainModelHasTypes.
	/// </summary>
	public class DomainModelHasTypesSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps a derived class's XML tag name to its class info; null until the first lookup that
		/// is not for this type's own tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a derived class's moniker tag name to its class info; built lazily like
		/// derivedClasses.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Intitializes a new instance of DomainModelHasTypesSerializer.
		/// </summary>
		public DomainModelHasTypesSerializer()
		{
		}
		/// <summary>
		/// Both lookup tables depend on the serialization directory in use, so they are dropped
		/// here and rebuilt lazily on the next read.
		/// </summary>
		public override void  Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#region XML Structure Methods

        /// <summary>
        /// Gets the XML tag name for this serializer.
        /// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return "DomainModelHasTypes";
			}
		}
        /// <summary>
        /// Gets the XML tag name of the moniker for this serializer.
        /// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get
			{
				return string.Empty;
			}
		}
        /// <summary>
        /// Gets the XML attribute name of the moniker pointing to elements of this type.
        /// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get
			{
				return string.Empty;
			}
		}


		/// <summary>
		/// Reads information about a DomainModelHasTypes from the given <paramref name="reader"/>.
		/// <para>
		/// This involves creating a DomainModelHasTypes element, setting its
		/// properties, and configuring it with respect to been rooted by the
		/// given <paramref name="element"/>.  Serialized instances of classes
		/// related to this one are generally also read.
		/// </para>
		/// <para>
		/// The given <paramref name="serializationContext"/> is populated with
		/// information about any errors that are encountered or resolution that
		/// needs to happen.
		/// </para>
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
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child content is only read if the attributes were read without failure; after a
			// failure the element is still skipped at the end.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
                    // The nested content must be entered before extensions and the role player are
                    // read; both expect the reader to sit on a child element, not on the link's
                    // own start tag.
                    SerializationUtilities.SkipToFirstChild(reader);
                    // Extension data is read before the target role player, so any extension
                    // markup has to come first among the children.
                    EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Anything left after the role player is handed to ReadElements; if that
					// leaves the reader still on an element, the element is reported and skipped
					// so the loop always advances and cannot spin on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing link tag has no nested type, so the link would have no
					// target; this is reported as a dangling relationship rather than thrown.
					EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, XmlTagName);
				}
			}
            // Always consumes the rest of this element, including its end tag, whether reading
            // succeeded, failed or the element was empty, so the caller's reader is left on the
            // next sibling.
            SerializationUtilities.Skip(reader);
		} // Read
		/// <summary>
		/// Helper method for reading the embedded target role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element.</param>
		/// <param name="reader">Reader.</param>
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
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(DomainType.DomainClassId);
			// Leading child elements that do not create a domain class are reported one by one and
			// skipped until a role player is found or the children run out.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Any domain class or descendant serialized here can become the target; the nested
				// type is created and then read in place as a child of the link.
				targetRolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// The link is created with placeholder role assignments, so the target role is
					// filled in here before the nested element is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DomainModelHasTypes.TypeDomainRoleId, targetRolePlayer);
					// The actual class of the created player picks the serializer, so a derived
					// type's own Read handles its own properties.
					DomainClassXmlSerializer targetPlayerSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					targetPlayerSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only the first matching element becomes the target; later children are left
					// for the caller's loop.
					break;
				}
				else
				{
					EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// No child created a role player (no children, or all were unexpected), so the link is
			// reported as dangling.
			if (targetRolePlayer == null)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, this.XmlTagName);
			}
		}

		/// <summary>
		/// Assigns any XML attributes for the given <paramref name="element"/>
		/// using data found in the given <paramref name="reader"/>.
		/// </summary>
		/// <param name="serializationContext">Stores information about any
		/// errors that are encountered or resolution that needs to happen.</param>
		/// <param name="element">The element to serialize, as a DomainModelHasTypes.</param>
		/// <param name="reader">The XmlReader to serialize from.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader); // Handles any inherited properties.
		} // ReadPropertiesFromAttributes


		/// <summary>
		/// Invokes the proper methods to parse the element.
		/// </summary>
		/// <param name="serializationContext">Provides serialization context, with information about
		/// any errors that are encountered or resolution that needs to happen.</param>
		/// <param name="element">The element to serialize, related via this relationship.</param>
		/// <param name="reader">The reader to read from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader); // Handles any inherited roles.
		} // ReadElements

		#endregion

		#region Non-serialization methods for use in template.
		/// <summary>
		/// Creates a DomainModelHasTypes if the element being read
		/// from the XMLReader is a DomainModelHasTypes element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader"/> being read.</param>
		/// <param name="partition">The DomainModelHasTypes will be created in this <see cref="Partition"/>.</param>
		/// <returns>A <see cref="ModelElement"/> or
		/// null, if the <see cref="XmlReader"/> is not showing any instance of this
		/// element type. If this instances is serialized with nested roles, the created
		/// element may contain other dangling elements that can be resolved with moniker.</returns>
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
			return InternalTryCreateInstance(serializationContext, reader, partition, false); // No derived types.
		} // TryCreateInstance

		/// <summary>
		/// Creates a derived type of the DomainModelHasTypes if the element being read
		/// from the XMLReader is a derived element; otherwise returns null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader"/> being read.</param>
		/// <param name="partition">The DomainModelHasTypes will be created in this <see cref="Partition"/>.</param>
		/// <returns>A <see cref="ElementLink"/> or
		/// null if the reader is not showing any instance of this
		/// element type. If this instances is serialized with nested roles, the created
		/// element may contain other dangling elements that can be resolved with moniker.</returns>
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
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink; // Derived types only.
		} // TryCreateDerivedInstance

		/// <summary>
		/// Creates either the DomainModelHasTypes type,
		/// based on the <paramref name="derivedTypesOnly"/> flag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The <see cref="XmlReader"/> being read.</param>
		/// <param name="partition">The new element is created in this <see cref="Partition"/>.</param>
		/// <param name="derivedTypesOnly">True if we only expect derived types of the DomainModelHasTypes type.</param>
		/// <returns>A <see cref="ModelElement"/> or
		/// null if the <paramref name="reader"/> is not showing any instance of a
		/// appropriate element type. If this instances is serialized with nested roles, the created
		/// element may contain other dangling elements that can be resolved with moniker.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement createdElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string eleName = reader.LocalName;
				// The tag comparison is case-sensitive and culture-dependent; a tag that differs
				// only in case is not recognised as this link.
				if (!derivedTypesOnly && String.Compare(eleName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = CreateInstance(serializationContext, reader, partition);
				}
				else // Just go for the derived ones.
				{
					// The lookup table is built once, on first use, and cleared again by Reset.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo className;
					// A tag that is neither this type's tag nor a registered derived tag yields
					// null, letting the caller report it as unexpected.
					if (derivedClasses.TryGetValue(eleName, out className) && className != null)
					{
						// The derived serializer is assumed to derive from this serializer; the
						// result of the cast is used without a null check.
						DomainModelHasTypesSerializer classSerializer = serializationContext.Directory.GetSerializer(className.Id) as DomainModelHasTypesSerializer;
						createdElement = classSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return createdElement;
		} // Create an instance of the DomainModelHasTypes.

		/// <summary>
		/// Call this in exported serializers to create the correct element,
		/// while reading a stream over a XML. This virtual methods
		/// must be called later in Create, and thus entire object model
		/// does not need to be aware of the DomainModelHasTypes serializers class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader to read from.</param>
		/// <param name="partition">The element is created in the given <see cref="Partition"/>.</param>
		/// <returns>A <see cref="ModelElement"/> based on the current state of the reader.
		/// null if this serializer's supporting class or any of its dervied class
		/// is not the one read by the reader.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders; the model side is set by whatever reads the
			// enclosing element, and the type side by ReadTargetRolePlayer.
			DomainModelHasTypes createdElement = new DomainModelHasTypes(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(DomainModelHasTypes.DomainModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DomainModelHasTypes.TypeDomainRoleId));
			return createdElement;
		} // CreateInstance

		/// <summary>
		/// Constructs a dictionary that looks up the derived
		/// types via their XML tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Data directory to be used to throuhgput the method.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo _info = domainDataDirectory.GetDomainClass(DomainModelHasTypes.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allPossibleTypes = _info.AllDescendants;
			if (allPossibleTypes != null)
			{
				Type instanceType;
				DomainClassXmlSerializer classSerializer;
				string xmlTagName;
				foreach (DomainClassInfo derivedClassInfo in allPossibleTypes)
				{
					instanceType = derivedClassInfo.ImplementationClass;
					// Abstract descendants are left out because CreateInstance could never be
					// called for them.
					if (!instanceType.IsAbstract) //Skip abstract classes; only instantiatable classes.
					{
						classSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (classSerializer != null)
						{
							xmlTagName = classSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(xmlTagName))
							{
								// Dictionary.Add throws if two concrete descendants share a tag
								// name, so tag names must be unique across descendants.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		} // ConstructDerivedClassesLookupTable

		/// <summary>
		/// Creates a instance of <see cref="Moniker"/> for this type.
		/// <para>
		/// Note that, this is absolutely optional.
		/// </para>
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="sourceRolePlayer">Element playing role prior to the link (source).</param>
		/// <param name="relDomainClassId">Domain class ID for this link.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A <see cref="Moniker"/> for this type or null.</returns>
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
			Moniker createdMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string eleName = reader.LocalName;
				// MonikerTagName is empty here, so this branch is taken only for an element with
				// an empty local name; normal tags fall through to the derived lookup.
				if (String.Compare(eleName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else // Just go for the derived ones.
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo className;
					if (derivedClassMonikers.TryGetValue(eleName, out className) && className != null)
					{
						DomainModelHasTypesSerializer classSerializer = serializationContext.Directory.GetSerializer(className.Id) as DomainModelHasTypesSerializer;
						createdMoniker = classSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return createdMoniker;
		} // TryCreateMonikerInstance.

		/// <summary>
		/// Creates a new instance of <see cref="Moniker"/> to this type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader.</param>
		/// <param name="sourceRolePlayer">Element playing role prior to the link (source).</param>
		/// <param name="relDomainClassId">Domain class ID for this link.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A <see cref="Moniker"/> for this type.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This type has no moniker form; reaching this throws instead of returning a null
			// moniker.
			throw new NotSupportedException();
		}// CreateMonikerInstance.

		/// <summary>
		/// Constructs a dictionary that looks up the derived
		/// moniker types via their XML tag name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Data directory to be used to throughput the method.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo _info = domainDataDirectory.GetDomainClass(DomainModelHasTypes.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allPossibleTypes = _info.AllDescendants;
			if (allPossibleTypes != null)
			{
				DomainClassXmlSerializer classSerializer;
				string xmlMonikerTagName;
				foreach (DomainClassInfo derivedClassInfo in allPossibleTypes)
				{
					classSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (classSerializer != null)
					{
						// Descendants with an empty moniker tag, such as this type, are not added,
						// so the table holds only derived types that declare a moniker tag.
						xmlMonikerTagName = classSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(xmlMonikerTagName))
						{
							// As with the element table, duplicate moniker tags among descendants
							// make Add throw.
							derivedClassMonikers.Add(xmlMonikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}// ConstructDerivedClassMonikersLookupTable.

		#endregion

		#region Serialization

		/// <summary>
		/// Serializes the given <paramref name="element"/> as-a moniker, to
		/// be rooted by the given <paramref name="sourceRolePlayer"/>,
		/// to the given <paramref name="writer"/>.
		/// <para>
		/// This relationship cannot be written as a moniker; an error is
		/// reported to the given <paramref name="serializationContext"/>.
		/// </para>
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// An error is reported through the context instead of throwing, so other elements can
			// still be written and the failure shows up in the result.
			EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, this.XmlTagName);
		}

		/// <summary>
		/// Serializes the given <paramref name="element"/>
		/// to the given <paramref name="writer"/>.
		/// <para>
		/// Writing this relationship is not supported.
		/// </para>
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// This serializer only loads; any attempt to save this link throws.
			throw new NotSupportedException();
		} // Write

		/// <summary>
		/// Assigns any XML attributes for the given <paramref name="element"/>
		/// to the given <paramref name="writer"/>.
		/// </summary>
		/// <param name="serializationContext">Stores information about any
		/// errors that are encountered or resolution that needs to happen.</param>
		/// <param name="element">The element to serialize, as a DomainModelHasTypes.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer); // Handles any inherited properties.
		} // WritePropertiesAsAttributes

		/// <summary>
		/// Invokes the proper methods to handle the given <paramref name="element"/>.
		/// </summary>
		/// <param name="serializationContext">Provides serialization context, with information about
		/// any errors that are encountered or resolution that needs to happen.</param>
		/// <param name="element">The element to serialize, related via this relationship.</param>
		/// <param name="writer">The writer to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer); // Handles any inherited roles.
		} // WriteElements

		#endregion

		#region Misc

		/// <summary>
		/// Calculates the fully qualified name for the element based on its qualifier.
		/// </summary>
		/// <param name="directory">Directory.</param>
		/// <param name="element">ModelElement instance, guaranteed to not be null.</param>
		/// <returns>Fully qualified name.</returns>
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
			// The element is assumed to be a DomainModelHasTypes; any other type makes the cast
			// null and the next line throws.
			DomainModelHasTypes domainModelHasTypes = element as DomainModelHasTypes;
			ModelElement domainModelDomainRolePlayer = domainModelHasTypes.DomainModel;
			if (domainModelDomainRolePlayer != null)
			{
				DomainClassXmlSerializer domainModelDomainRolePlayerSerializer = directory.GetSerializer(domainModelDomainRolePlayer.GetDomainClass().Id);
				return domainModelDomainRolePlayerSerializer.CalculateQualifiedName(directory, domainModelDomainRolePlayer);
			}
			// A link with no DomainModel role player has no qualified name, so an empty string is
			// returned.
			return string.Empty;
		} // CalculateQualifiedName

		/// <summary>
		/// Gets the moniker qualifier for the given <paramref name="element"/>,
		/// taken from the serializer of its DomainModel role player.
		/// </summary>
		/// <param name="directory">Directory.</param>
		/// <param name="element">Model element possibly being monikerized line this inner relationship.</param>
		/// <returns>Qualifer for the given <paramref name="element"/>.</returns>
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
			// As in CalculateQualifiedName, the element must be a DomainModelHasTypes for the
			// property access to succeed.
			DomainModelHasTypes domainModelHasTypes = element as DomainModelHasTypes;
			ModelElement domainModelDomainRolePlayer = domainModelHasTypes.DomainModel;
			if (domainModelDomainRolePlayer != null)
			{
				DomainClassXmlSerializer domainModelDomainRolePlayerSerializer = directory.GetSerializer(domainModelDomainRolePlayer.GetDomainClass().Id);
				return domainModelDomainRolePlayerSerializer.GetMonikerQualifier(directory, domainModelDomainRolePlayer);
			}
			// With no DomainModel role player there is nothing to take a qualifier from, so an
			// empty qualifier is returned.
			return string.Empty;
		} // GetMonikerQualifier

		/// <summary>
		/// Specifies whether this element should serialize with an ID.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Links of this type carry no Id attribute, so nothing can refer to them by Id.
				return false;
			}
		}

		/// <summary>
		/// Specifies whether this element should serialize with its full XML form (as opposed
		/// to nested form).
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// The link is always nested under its DomainModel, with the type written inside
				// it, rather than in full form.
				return false;
			}
		}

		#endregion 
    } // DomainModelHasTypesSerializer
}
