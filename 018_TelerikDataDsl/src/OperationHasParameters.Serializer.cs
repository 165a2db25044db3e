#define CODE_ANALYSIS
#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	using Microsoft.VisualStudio.Modeling;

	#region OperationHasParametersSerializer
	/// <summary>
	/// Serializer class for OperationHasParameters.
	/// </summary>
	public partial class OperationHasParametersSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor(s)
		/// <summary>
		/// Creates a OperationHasParametersSerializer.
		/// </summary>
		public OperationHasParametersSerializer()
			: base()
		{
		}
		#endregion

		/// <summary>
		/// Reset the serializer between file loads and saves to clear cache. 
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// The lookup tables are built lazily from the domain data directory on first use.
			// Clearing them here makes the next load or save rebuild them against the directory
			// that is current then, rather than reusing entries from an earlier file.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#region Serialization routines

		#region Serialization properties

		/// <summary>
		/// If customizing serialization, override the TagName property in a derived
		/// Serializer class and specify XML element names for serialized class.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This name is matched against the element's local name when reading. Descendant
				// serializers use the same property to fill the derived-class lookup.
				return "operationHasParameters";
			}
		}

		/// <summary>
		/// If customizing serialization, override the MonikerTagName property in a derived
		/// Serializer class and specify Moniker element names for serialized class.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// If customizing serialization, override the MonikerAttributeName property in a derived
		/// Serializer class and specify Moniker attribute names for serialized class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion

		#region Reading methods

		/// <summary>
		/// Called from Read to load the attribute properties of the relationship, then read the relationship contents.
		/// 
		/// Upon entry:
		///		For a nested relationship, the reader is positioned at the first descendent.
		///		For a standalone relationship, the reader is positioned at the first descendent or the end tag.
		/// Upon exit,
		///		the reader must be positioned at the end tag. This is normally done by 
		///		calling SerializationUtilities.Skip in a finally block.
		/// </summary>
		/// <param name="serializationContext">Method maintained XmlSerializationHelper that encapsulates 
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="element">The element to serialize into.</param>
		/// <param name="reader">XmlReader positioned at the start element of the ModelElement.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			// Read properties
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// When reading the attributes marked the context as failed, the content is not read at
			// all. Only the final Skip still runs.
			if (!serializationContext.Result.Failed)
			{
				// A self-closing element has no child to carry the parameter, so the link could
				// never be completed.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// extensions come first, then role players
					EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Only the parameter side of the link is read from the XML here. The operation
					// side stays the placeholder set up in CreateInstance.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Loop through the children and handle any unrecognized XmlElements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							//report unknown XmlElement
							EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unknown element moves the reader forward, so the loop
							// cannot report the same element twice.
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Empty relationships are poorly formed as they don't provide enough information to establish the
					// desired link.
					EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "OperationHasParameters");
				}
			}
			// This runs on every path, including a failed attribute read or a dangling link. It
			// keeps the exit contract that the reader ends up past this element, so the parent
			// serializer resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role player of OperationHasParameters.
		/// </summary>
		/// <remarks>
		/// Called from: Read
		/// 
		/// Upon entry, the reader must be positioned at the start tag.
		/// Upon exit, the reader may be positioned at the next child node.
		/// </remarks>
		/// <param name="serializationContext">Method maintained XmlSerializationHelper that encapsulates 
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="element">The element to serialize into.</param>
		/// <param name="reader">XmlReader positioned at the start element of the ModelElement.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			ModelElement rolePlayer = null;
			// The serializer is looked up for the parameter base class, so its TryCreateInstance
			// can also produce a derived parameter type when the tag names one.
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(MetaParameter.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// A null result means the current element is not a parameter or a known derived
				// parameter. The element is then reported and skipped, and the next sibling is
				// tried.
				rolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer != null)
				{
					#region Set rolePlayer
					DomainRoleInfo.SetRolePlayer(element as ElementLink, OperationHasParameters.ParameterDomainRoleId, rolePlayer);
					#endregion

					#region Read rolePlayer

					// The serializer is looked up again from the created element's actual class,
					// so a derived parameter is read with its own serializer rather than the base
					// one.
					DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					rolePlayerSerializer.Read(serializationContext, rolePlayer, reader);
					#endregion

					// Only one parameter is taken per link. Any later child elements go back to
					// the loop in Read, where ReadElements gets a chance at them and anything
					// still unrecognised is reported as unexpected.
					break;
				}

				// report unknown XmlElement
				EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// This is reached when the loop ended without creating a parameter, for example on end
			// of input, on a non-element node, or after every child was skipped. The link then has
			// no parameter, and that is reported as dangling.
			if (rolePlayer == null)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "OperationHasParameters");
			}
		}

		/// <summary>
		/// Read the known properties of the serialized element from xml attributes representing serialized properties.
		/// </summary>
		/// <remarks>
		/// Called from: Read (at start)
		/// 
		/// Upon entry, the reader must be positioned at the end of the attributes. XmlReader.MoveToFirstAttribute()
		///		should initially be called to move the reader to the first attribute.  If the calling
		///		method does not need to support unknown XmlAttributes, then the reader can be positioned
		///		using XmlReader.MoveToNextAttribute().
		/// Upon exit, the reader should be positioned at the end of the attributes MoveToElement should be called
		///		before returning.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			// The link has no properties of its own to read from attributes, so reading them is
			// left to the base class.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read the child element contents of an OperationHasParameters instance.
		/// </summary>
		/// <remarks>
		/// Called from: Read
		/// 
		/// Upon entry, the reader should be positioned at the first element to be read.
		/// Upon exit, the reader is positioned on the next unread element.
		/// </remarks>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader)
		{
			// No child elements of its own are known, so the base class handles them. Anything it
			// leaves unread is reported by the loop in Read.
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Attempts to construct a matching ModelElement depending of the type of the current element.
		/// This method is mainly to be used when serializing unknown ModelElement types, for which the
		/// exact type is not known.
		/// </summary>
		/// <param name="serializationContext">Method maintained SerializationHelper that encapsulates
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="reader">XmlReader positioned at the ModelElement to construct.</param>
		/// <param name="partition">The Partition that the constructed element should reside in.</param>
		/// <returns>A constructed ModelElement if the def specified in the current element of
		/// reader is OperationHasParameters or a derived type.  Null if the def is neither OperationHasParameters
		/// nor one of its derived types.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			// Passing false lets the exact tag of this class match as well as the tags of derived
			// classes.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempts to construct a matching ModelElement depending of the type of the current element.
		/// This method is mainly to be used when serializing unknown ModelElement types, for which the
		/// exact type is not known. This method will only check for derived types.
		/// </summary>
		/// <param name="serializationContext">Method maintained SerializationHelper that encapsulates
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="reader">XmlReader positioned at the ModelElement to construct.</param>
		/// <param name="partition">The Partition that the constructed element should reside in.</param>
		/// <returns>A constructed ModelElement if the def specified in the current element of
		/// reader is a derived type of OperationHasParameters.  Null if the def is not
		/// a derived type.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			// Passing true allows only derived tags. The cast gives null when nothing was created.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Internal method that creates an instance of OperationHasParameters or
		/// a derived type of OperationHasParameters.
		/// </summary>
		/// <param name="serializationContext">Method maintained SerializationHelper that encapsulates
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="reader">XmlReader positioned at the ModelElement to construct.</param>
		/// <param name="partition">The Partition that the constructed element should reside in.</param>
		/// <param name="derivedTypesOnly">True if this method should only construct derived types of
		/// OperationHasParameters.  False otherwise.</param>
		/// <returns>A constructed ModelElement if the conditions were met.  Null if the conditions were not met.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string relativeRootElementName = reader.LocalName;
				// An exact tag match builds this class itself. When only derived types are wanted,
				// this branch is bypassed, so TryCreateDerivedInstance never returns a plain
				// instance of this class.
				if (!derivedTypesOnly && string.Compare(relativeRootElementName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is filled on the first lookup after construction or Reset, and is
					// then reused for the rest of the load.
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// An unknown tag leaves element null. Callers take that to mean the element is
					// not a link of this kind.
					if (derivedClasses.TryGetValue(relativeRootElementName, out derivedClass) && derivedClass != null)
					{
						OperationHasParametersSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as OperationHasParametersSerializer;
						// Creation is handed to the serializer of the matched derived class, so
						// that class's own CreateInstance decides the concrete type.
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Instantiate a OperationHasParameters as required during reserialization.
		/// </summary>
		/// <param name="serializationContext">Method maintained SerializationHelper that encapsulates
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="reader">XmlReader positioned at the ModelElement to construct.</param>
		/// <param name="partition">The Partition that the constructed element should reside in.</param>
		/// <returns>A constructed OperationHasParameters element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders, so the link can exist before its role players have
			// been read. ReadTargetRolePlayer later fills in the parameter role.
			return new OperationHasParameters(partition, new RoleAssignment[]
				{
					RoleAssignment.CreatePlaceholderRoleAssignment(OperationHasParameters.OperationDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(OperationHasParameters.ParameterDomainRoleId),
				});
		}
		#endregion

		#region Lookup tables for constructing derived elements

		/// <summary>
		/// Dictionary of fully qualified xml tag names and DomainClassInfos
		/// for all classes derived from this relationship class.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Construct the lookup table used for deserializing derived relationship elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to query.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Create the derived classes lookup table
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// Populate the table with all the derived classes.
			DomainClassInfo info = domainDataDirectory.GetDomainClass(OperationHasParameters.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> children = info.AllDescendants;
			if (children != null)
			{
				foreach (DomainClassInfo child in children)
				{
					// Abstract classes cannot be serialized
					global::System.Type type = child.ImplementationClass;
					// An abstract class cannot be instantiated, so a tag naming one is left out of
					// the table and is treated as unknown.
					if (type.IsAbstract)
					{
						continue;
					}

					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
					if (serializer != null)
					{
						string currentTagName = serializer.XmlTagName;
						// Classes whose serializer has no tag name cannot be recognised from XML,
						// so they are left out. Two descendants with the same tag name would make
						// Add throw an ArgumentException.
						if (!string.IsNullOrEmpty(currentTagName))
						{
							// Add to derived classes lookup tables.
							this.derivedClasses.Add(currentTagName, child);
						}
					}
				}
			}
		}
		#endregion

		#region Serializing Monikers
		/// <summary>
		/// Attempts to construct a matching Moniker depending of the type of the current element.
		/// This method is mainly to be used when serializing unknown Moniker types, for which the
		/// exact type is not known.
		/// </summary>
		/// <param name="serializationContext">Method maintained XmlSerializationHelper that encapsulates 
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="reader">XmlReader positioned at the Moniker to construct.</param>
		/// <param name="sourceRolePlayer">The source role player of the moniker.</param>
		/// <param name="relDomainClassId">Optional relationship domain class id, if the moniker was nested within a relationship.</param>
		/// <param name="partition">The Partition that the constructed element should reside in.</param>
		/// <returns>A constructed Moniker if the current element matches, otherwise null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A matching moniker tag is handled by this class. Its CreateMonikerInstance
				// always throws NotSupportedException.
				if (string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This table is built lazily, just like the element table, and Reset clears it
					// as well.
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// Creation of the moniker is handed to the serializer of the derived class
						// that declared the matching moniker tag.
						OperationHasParametersSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as OperationHasParametersSerializer;
						result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// OperationHasParameters instances cannot be referenced through monikers.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition)
		{
			// Links of this class are never referenced through monikers. Reaching this method on
			// this class always throws.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Construct the lookup table used for deserializing monikers of derived relationship elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to query.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Create the moniker lookup table
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// Populate the table with all the derived classes.
			DomainClassInfo info = domainDataDirectory.GetDomainClass(OperationHasParameters.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> children = info.AllDescendants;
			if (children != null)
			{
				foreach (DomainClassInfo child in children)
				{
					// Abstract classes are not excluded here, unlike in the element table. Only
					// the presence of a moniker tag name decides whether a class gets an entry.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
					if (serializer != null)
					{
						string currentMonikerTagName = serializer.MonikerTagName;
						// Descendants without a moniker tag name get no entry. Duplicate moniker
						// tags would make Add throw an ArgumentException.
						if (!string.IsNullOrEmpty(currentMonikerTagName))
						{
							// Add to derived classes lookup tables.
							this.derivedClassMonikers.Add(currentMonikerTagName, child);
						}
					}
				}
			}
		}

		/// <summary>
		/// Dictionary of fully qualified xml tag names and DomainClassInfos
		/// for all derived Monikers of relationships.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// OperationHasParameters instances cannot be serialized as monikers.
		/// </summary>
		/// <param name="serializationContext">Method maintained XmlSerializationHelper that encapsulates 
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="sourceRolePlayer">The role player of this on the source (parent) side.</param>
		/// <param name="relSerializer">Relationship serializer being used by caller.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Instead of writing anything, this records a message in the serialization context.
			// The element is left out of the output as a reference.
			EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OperationHasParameters");
		}

		#endregion

		/// <summary>
		/// OperationHasParameters does not implement Write
		/// </summary>
		/// <param name="serializationContext">Method maintained SerializationHelper that encapsulates
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="element">The element to serialize into.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="rootElementSettings">Information about the element being serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// This link is never written on its own through this entry point. Calling it always
			// throws.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Write the known properties of the serialized element as xml attributes representing serialized properties.
		/// </summary>
		/// <param name="serializationContext">Method maintained XmlSerializationHelper that encapsulates 
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// There are no attributes of its own to write beyond those the base class writes.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write the child element contents of an OperationHasParameters instance.
		/// </summary>
		/// <param name="serializationContext">Method maintained XmlSerializationHelper that encapsulates 
		/// the current Serialization context and provides help with serializing tasks.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// There are no child elements of its own to write beyond those the base class writes.
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Determine the qualified name of an element for its moniker.
		/// </summary>
		/// <param name="directory">The directory to get for other serializers.</param>
		/// <param name="element">Element with the moniker we're creating.</param>
		/// <returns>Return the string representing <paramref name="element"/>.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Used consistently in other serializers.")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			// The link has no name of its own, so its qualified name is taken from the operation
			// it belongs to, using that operation's serializer.
			OperationHasParameters @int = element as OperationHasParameters;
			ModelElement operation0Raw = @int.Operation;
			if (operation0Raw != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(operation0Raw.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, operation0Raw);
			}
			// A link without an operation has no qualified name, and the result is the empty
			// string.
			return string.Empty;
		}

		/// <summary>
		/// Get the qualified name of an element, allowing for nested unnamed elements.
		/// </summary>
		/// <param name="directory">The directory to use to get other serializers.</param>
		/// <param name="element">The element to get the moniker for.</param>
		/// <returns>Return the qualifier for <paramref name="element"/>.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			OperationHasParameters @int = element as OperationHasParameters;
			// The qualifier comes from the owning operation, in the same way as the qualified name
			// above.
			ModelElement operation0Raw = @int.Operation;
			if (operation0Raw != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(operation0Raw.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, operation0Raw);
			}
			// As with the qualified name, a link with no operation gives the empty string.
			return string.Empty;
		}

		/// <summary>
		/// Return whether this serializer serializes ids.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No id attribute is written or expected for these links.
				return false;
			}
		}

		/// <summary>
		/// Return whether the root element should contain all attribute namespaces, even if we're using the default one.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Only the attribute namespaces that are actually needed are emitted, not the full
				// set.
				return false;
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
