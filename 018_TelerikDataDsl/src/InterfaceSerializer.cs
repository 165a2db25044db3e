/*
 * Reads and writes Interface model elements as XML for the Visual Studio modeling serialization
 * framework, including an "implementors" child element that holds Implementation links. Reading
 * runs Read, then attributes, extensions and ReadElements, which reaches
 * ReadImplementationInstances; that method turns each child into a link either from a moniker or
 * from a fully read relationship instance. Writing mirrors this: Write emits the tag, Id,
 * attributes and extensions, then WriteChildElements writes a moniker for each plain
 * Implementation link and passes derived link types to their own serializers. Two tag-to-class
 * tables are built lazily, shared across calls on this instance, and cleared by Reset. Qualified
 * names and moniker qualifiers come from recursing up through the embedding elements' serializers.
 */
#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region InterfaceSerializer class

	/// <summary>
	/// DomainClassInterfaceSerializer InterfaceSerializer.
	/// </summary>
	public class InterfaceSerializer : DomainTypeSerializer
	{
		/// <summary>
		/// Maps the XML tag names of non-abstract descendants of Interface to their class info, so
		/// TryCreateInstance can pick the right derived serializer; built on first need and cleared
		/// by Reset.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of descendants of Interface to their class info for
		/// TryCreateMonikerInstance; unlike derivedClasses it also includes abstract descendants.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		/// <summary>
		/// InterfaceSerializer Constructor.
		/// </summary>
		public InterfaceSerializer()
			: base()
		{
		}
		/// <summary>
		/// Invoked to clean up after a read or write
		/// </summary>
		public override void Reset()
		{
			// The base state is reset first, then both lookup tables are dropped, so the next read
			// rebuilds them from whatever serializer directory that read's context supplies.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		/// <summary>
		/// Return XML tag associated with element.
		/// </summary>
		public override string XmlTagName
		{
			// DebuggerStepThrough keeps the debugger from stepping into these constant getters.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Interface"; }
		}
		/// <summary>
		/// Return XML tag associated with element's moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "InterfaceMoniker"; }
		}
		/// <summary>
		/// Return the attribute name used to store the element's moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			// The moniker element keeps its reference text in this attribute, as in an
			// InterfaceMoniker element with a name attribute; CreateMonikerInstance reads it and
			// WriteMoniker writes it.
			[System.Diagnostics.DebuggerStepThrough]
			get { return "name"; }
		}
		/// <summary>
		/// InterfaceSerializer Read routine.
		/// </summary>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// All three arguments are checked before anything is read, so a null argument fails
			// before the reader is moved.
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Read in the attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read in the elements
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// The reader moves onto the first child, and extensions are read before any domain
				// child elements, which is the same order Write emits them in.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				// ReadElements consumes the children it recognizes, so an element still under the
				// reader afterwards is unknown; it is reported and skipped so the loop moves on
				// instead of stopping there.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// This runs in every case, including failure and empty elements, so the reader is
			// advanced past this element before returning to the caller.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Read Derived Element.
		/// </summary>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base class reads its own child elements first, and only then are the
			// Interface-specific children tried, so in the file base children must come before
			// "implementors".
			base.ReadElements(serializationContext, element, reader);

			var instance = element as Interface;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, instance, reader);
			}
		}

		private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Interface element, System.Xml.XmlReader reader)
		{
			// Only an element named "implementors" (culture-sensitive comparison) is consumed
			// here; any other element is left for Read's loop to report as unexpected.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element && string.Compare(reader.LocalName, "implementors", System.StringComparison.CurrentCulture) == 0)
			{
				// An empty implementors element holds no links, so Skip simply steps past it.
				if (reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
				else
				{
					// Enter the collection, read every link inside it, then skip past the
					// collection's closing tag.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					ReadImplementationInstances(serializationContext, element, reader);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1806")]
		private static void ReadImplementationInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Interface element, System.Xml.XmlReader reader)
		{
			// ImplementationInstances Collection
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The serializer registered for DomainClass is asked to parse the child as a
				// moniker for the implementor role player; it is fetched again for every child.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(DomainClass.DomainClassId);
				// A null result means the child is not a moniker this serializer recognizes, which
				// sends it to the full-form branch below.
				Microsoft.VisualStudio.Modeling.Moniker implementorMoniker = classSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Implementation.DomainClassId, element.Partition);
				if (implementorMoniker != null)
				{
					// We have a moniker, just do the fixup now.
					new Implementation(element.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(Implementation.ImplementDomainRoleId, element), new Microsoft.VisualStudio.Modeling.RoleAssignment(Implementation.ImplementorDomainRoleId, implementorMoniker) });
					// The moniker element carries no further content to read, so it is stepped
					// over.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
				else
				{
					// No Moniker, we'll need to create an instance of the relationship.
					System.Type instanceType = typeof(Implementation);
					// In the full form, the Implementation relationship serializer tries to create
					// a link instance from the child's tag.
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Implementation.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					Implementation instance = (relSerializer as Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer).TryCreateInstance(serializationContext, reader, element.Partition) as Implementation;
					if (instance != null)
					{
						// A plain Implementation in full form is still accepted but reported,
						// because WriteChildElements writes plain links only as monikers; derived
						// link types are expected in full form and raise no message.
						if (instance.GetType() == instanceType)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(Implementation));
						}
						// The Interface side of the link is set before the link's own serializer
						// reads the rest of the element.
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, Implementation.ImplementDomainRoleId, element);
						// The serializer is looked up by the instance's actual domain class, so a
						// derived link type is read by its own serializer.
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						elementSerializer.Read(serializationContext, instance, reader);
					}
					else
					{
						// Neither a moniker nor an instance came from this child, so it is skipped
						// without a message and the loop tries the next one.
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Try to create an instance of the element identified by the reader's LocalName. The LocalName must match either the
		/// XmlTagName for this element and create an element of this type, or match the XmlTag for a derived type
		/// and create an element of the derived type.
		/// </summary>
		/// <returns>Return null if the LocalName in the reader has no match.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// Stays null for a failed context, end of input, a non-element node or an unmatched
			// tag.
			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// Example: on an element named "Interface" this serializer creates the element
				// itself; on a tag registered by a descendant's serializer, that serializer's
				// CreateInstance builds the derived type; any other tag returns null.
				if (string.Compare(tag, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Create the lookup table if it doesn't exist.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag missing from the table leaves element null, which the caller takes as
					// no match.
					if (derivedClasses.TryGetValue(tag, out derivedClass) && null != derivedClass)
					{
						// The descendant's own serializer is used, so its CreateInstance builds
						// the derived type with that serializer's rules.
						InterfaceSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceSerializer;
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create a ModelElement from XML.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The Id attribute decides the new element's identity; a missing or empty value still
			// yields an element, with a freshly generated Guid and a MissingId message.
			string idString = reader.GetAttribute("Id");
			try
			{
				System.Guid id;
				if (string.IsNullOrEmpty(idString))
				{
					id = System.Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The text is parsed as a Guid, which accepts the "D" format that Write emits;
					// malformed text throws and is caught below.
					id = new System.Guid(idString);
				}
				// The Id is given as a property assignment at construction, so the element is
				// created with that identity from the start.
				return new Interface(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment[] { new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id) });
			}
			catch (System.ArgumentNullException)
			{
				// Each catch reports the bad Id value the same way; for example an Id of "abc"
				// raises FormatException, is reported, and the method then returns null.
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			// Reached only after one of the catches, so a malformed Id produces no element.
			return null;
		}
		/// <summary>
		/// Build a list of derived classes.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The table uses the same culture-sensitive comparison as the tag check in
			// TryCreateInstance.
			derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Only descendants are added; Interface itself is matched directly against XmlTagName
			// in TryCreateInstance.
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Interface.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
				{
					System.Type type = descendant.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no entry in the
					// creation table.
					if (type.IsAbstract)
						continue;

					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (classSerializer != null)
					{
						string tag = classSerializer.XmlTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							// Dictionary.Add throws ArgumentException if two descendant
							// serializers report the same tag.
							derivedClasses.Add(tag, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Try to create a moniker element of the type identified by the reader.
		/// </summary>
		/// <returns>Return null if the LocalName in the reader has no match.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker element = null;
			// Same guards as TryCreateInstance; element stays null when none of the branches
			// match.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				// Example: an element named "InterfaceMoniker" is handled here; a descendant's
				// moniker tag goes through the lookup table to that descendant's serializer; any
				// other tag returns null.
				if (string.Compare(tag, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Since we don't know what derived class corresponds to this tag, we create a dictionary that
					// will provide what we want to know based on the tag.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(tag, out derivedClass) && null != derivedClass)
					{
						InterfaceSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InterfaceSerializer;
						element = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create a Moniker from XML.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The helper reads the attribute named by MonikerAttributeName from the current
			// element, with the source role player passed along.
			string moniker = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(moniker))
			{
				// The moniker attribute is missing or empty
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				// Returning null makes TryCreateMonikerInstance return null for this element as
				// well.
				return null;
			}

			// create the moniker
			Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			// The relationship serializer turns the reference text into a moniker that targets the
			// Interface domain class and is taken relative to the source role player.
			Microsoft.VisualStudio.Modeling.Moniker result = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Interface.DomainClassId, moniker, partition.Store);
			// Remember where the moniker came from in the file.
			result.Location = serializationContext.Location;
			// Line and column are filled only when the reader exposes IXmlLineInfo; otherwise the
			// moniker keeps just the location.
			System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
			if (lineInfo != null)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			}
			return result;
		}
		/// <summary>
		/// Build a list of derived Monikers.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Built like the creation table, but abstract descendants are not skipped, because
			// making a moniker creates no element of that class.
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Interface.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = domainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in descendants)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (classSerializer != null)
					{
						string tag = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tag))
						{
							// As in the creation table, a duplicate tag among descendants makes
							// Add throw.
							derivedClassMonikers.Add(tag, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Moniker serialization routine for the InterfaceSerializer.
		/// </summary>						
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (writer == null)
				throw new System.ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");

			// The relationship serializer turns the target element into reference text as seen
			// from the source role player; CreateMonikerInstance reads that text back.
			string name = relSerializer.SerializeReference(serializationContext, sourceRolePlayer as Microsoft.VisualStudio.Modeling.ModelElement, element as Microsoft.VisualStudio.Modeling.ModelElement);

			// Write the moniker start tag.
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, name);
			writer.WriteEndElement();		 		//close the moniker start tag.
		}
		/// <summary>
		/// Serialization routine for the InterfaceSerializer.
		/// </summary>						
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)			
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// Write the start tag.
			if (rootElementSettings != null && rootElementSettings.SchemaTargetNamespace != null && rootElementSettings.SchemaTargetNamespace.Length > 0)
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write root element attributes
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write the Id attribute
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when root element settings are given, and only if
			// nothing has failed so far.
			if (null != rootElementSettings && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Child elements are skipped after a failure, but the end tag below is always written
			// so the XML stays balanced.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();			// Close the start tag.
		}
		/// <summary>
		/// Write any required inner XmlElements.
		/// </summary>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// Base children are written first, the same order ReadElements reads them back in.
			base.WriteElements(serializationContext, element, writer);
			Interface instance = element as Interface;
			if (!serializationContext.Result.Failed)
			{
				// The failure check is repeated because the base class may have failed while
				// writing.
				WriteChildElements(serializationContext, instance, writer);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Interface element, System.Xml.XmlWriter writer)
		{
			// Serialize the "ImplementationInstances" element
			System.Collections.ObjectModel.ReadOnlyCollection<Implementation> implementations = Implementation.GetLinksToImplementors(element);
			// With no links, no implementors element is written at all; ReadChildElements acts
			// only when that tag is present, so its absence reads back as no links.
			if (!serializationContext.Result.Failed && (0 < implementations.Count))
			{
				Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer implSerializer = serializationContext.Directory.GetSerializer(Implementation.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				writer.WriteStartElement("implementors");
				System.Type instanceType = typeof(Implementation);
				foreach (Implementation relElement in implementations)
				{
					// Breaking still reaches the WriteEndElement below, so the implementors
					// element is closed even on failure.
					if(serializationContext.Result.Failed)
						break;
					// Instances of derived relationship types are written out in full by their own serializer.
					if (relElement.GetType() != instanceType)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relDerivedSerializer = serializationContext.Directory.GetSerializer(relElement.GetDomainClass().Id);
						relDerivedSerializer.Write(serializationContext, relElement, writer);
						continue;
					}
					// A plain link is written as a moniker for its implementor, using the
					// implementor's own serializer, with this Interface as the source and the
					// Implementation serializer building the reference text.
					Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer = relElement.Implementor;
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
					rolePlayerSerializer.WriteMoniker(serializationContext, sourceRolePlayer, writer, element, implSerializer);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// The qualified name of element.
		/// </summary>
		/// The qualified name of element. Can be null.
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) 
		{
			if (null == directory)
				throw new System.ArgumentNullException("directory");
			if (null == element)
				throw new System.ArgumentNullException("element");

			Interface instance = element as Interface;
			// The element's Name becomes the last segment of the qualified name.
			string name = instance.Name;

			Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			string prefix = null;
			if (null != embeddingElement)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				// The prefix is the embedding element's own qualified name, computed by its
				// serializer, so the path gains one segment for each embedding level.
				prefix = classSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			// Example with Name "IFoo": an empty prefix gives "/IFoo"; a fully qualified prefix P
			// gives "P/IFoo"; any other prefix P gives "/P/IFoo".
			if (string.IsNullOrEmpty(prefix))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(prefix))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", prefix, name);
			}
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", prefix, name);
		}

		/// <summary>
		/// Return the qualifier to build a unique name.
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) 
		{
			if (null == directory)
				throw new System.ArgumentNullException("directory");
			if (null == element)
				throw new System.ArgumentNullException("element");

			Interface instance = element as Interface;
			// The qualifier is not computed here; it is taken from the embedding element's
			// serializer, which walks further up the embedding chain.
			Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(instance);
			if (null != embeddingElement)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return classSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			// An Interface with no embedding element gets the empty string as its qualifier.
			return string.Empty;
		}
	}
	#endregion
}
#pragma warning restore 1591
