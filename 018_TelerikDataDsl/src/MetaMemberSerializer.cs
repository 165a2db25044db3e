namespace Telerik.Data.Dsl
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Telerik.Data.Dsl;
	using Microsoft.VisualStudio.Modeling.Design;
	
	
	/// <summary>
	/// Provides serialization services for instances of the MetaMember class.
	/// </summary>
	/// <seealso cref="Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer"/>
	public class MetaMemberSerializer : DomainElementSerializer
	{
				
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// Initializes a new instance of <see cref="MetaMemberSerializer"/>.
		/// </summary>
		public MetaMemberSerializer()
		{
		}
		
		/// <summary>
		/// Resets the serializer to a pristine state before Read or Write operations.
		/// </summary>
		/// <remarks>
		/// Discards members that are initialized lazily over the course of serialization operation.
		/// </remarks>
		public override void Reset()
		{
			base.Reset();
			// Clearing both lookup tables forces them to be rebuilt from the directory on the next
			// read, so a serializer reused across stores or directories does not resolve tags
			// against stale class info.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		
		/// <summary>
		/// The xml tag name used to serialize element.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get
			{ 
				// An empty tag means this abstract class is never written or read under its own
				// name; ConstructDerivedClassesLookupTable skips empty tags, so only concrete
				// descendants with their own tags are ever matched.
				return string.Empty; 
			}
		}
		
		/// <summary>
		/// The xml tag name used to serialize the element's moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get
			{ 
				// Empty, so this class contributes no entry to the moniker lookup table; only
				// descendants with a non-empty moniker tag can be resolved from a reference.
				return string.Empty; 
			}
		}
		
		/// <summary>
		/// The XML attribute name that stores the element's moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get
			{ 
				// Empty, so CreateMonikerInstance asks the helper to read an attribute with an
				// empty name. In that case it reports a missing moniker and returns null unless
				// the helper returns a value.
				return string.Empty; 
			}
		}
		
		/// <summary>
		/// Reads an element from its XML representation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement instance constructed by a call to the TryCreateInstance method.</param>
		/// <param name="reader">XmlReader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reading always goes through a concrete descendant's serializer, chosen by
			// TryCreateInstance; this class only contributes the shared attributes in
			// ReadPropertiesFromAttributes.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Reads XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element being processed.</param>
		/// <param name="reader">XmlReader.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Later blocks dereference instance without a null check, so element must be a
			// MetaMember.
			MetaMember instance = element as MetaMember;
			// Each attribute block runs only while the context has not already failed, so the
			// first failure stops any later property from being applied. An unparsable value is
			// reported as ignored and the property keeps its current value. A missing attribute is
			// simply skipped.
			if (!serializationContext.Result.Failed)
			{
				string xmlValue;
				xmlValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "accessModifier");
				if (xmlValue != null)
				{
					MemberAccessModifier value;
					if (SerializationUtilities.TryGetValue<MemberAccessModifier>(serializationContext, xmlValue, out value))
					{
						instance.AccessModifier = value;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "accessModifier", typeof(MemberAccessModifier), xmlValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string xmlValue;
				xmlValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "inheritanceModifier");
				if (xmlValue != null)
				{
					MemberInheritanceModifier value;
					if (SerializationUtilities.TryGetValue<MemberInheritanceModifier>(serializationContext, xmlValue, out value))
					{
						instance.InheritanceModifier = value;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "inheritanceModifier", typeof(MemberInheritanceModifier), xmlValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string xmlValue;
				xmlValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "label");
				if (xmlValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, xmlValue, out value))
					{
						instance.Label = value;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "label", typeof(string), xmlValue);
					}
				}
			}
		}
		
		/// <summary>
		/// Tries to construct a new instance by deserializing the XML representation using the current reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition into which the element is to go.</param>
		/// <returns>Newly created ModelElement instance</returns>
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
			if ((serializationContext.Result.Failed == false)
						&& (reader.EOF == false)
						&& (reader.NodeType == XmlNodeType.Element))
			{
				// Skip the node if its name does not match any element derived from this class.
				string name = reader.LocalName;
				// The table is built once on first use and kept until Reset clears it, so
				// descendant serializers registered after the first read are only seen after a
				// Reset.
				if (this.derivedClasses == null)
				{
					// Construct the mapping from XML tag to the DomainClassInfo that it represents.
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				DomainClassInfo domainClass = null;
				// A tag with no entry yields a null result, so the caller can offer the node to
				// other serializers. A match dispatches to the concrete descendant's serializer,
				// because this class never creates instances itself.
				if (this.derivedClasses.TryGetValue(name, out domainClass) && domainClass != null)
				{
					MetaMemberSerializer serializerInstance = serializationContext.Directory.GetSerializer(domainClass.Id) as MetaMemberSerializer;
					result = serializerInstance.CreateInstance(serializationContext, reader, partition);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Constructs a new instance by deserializing the XML representation 
		/// using the current reader (called from TryCreateInstance).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition into which the element is to go.</param>
		/// <returns>Newly created MetaMember instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// This is an abstract class.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Creates a hashtable mapping element xml element names to DomainClassInfo objects.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tag lookups use the current culture's comparer, so tag matching follows culture
			// comparison rules rather than plain ordinal equality; a tag absent from the table
			// leaves the node unrecognized and TryCreateInstance returns null.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(MetaMember.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendentInfo in allDescendants)
				{
					Type instanceType = descendentInfo.ImplementationClass;
					// Only concrete implementation classes can be created from a tag, so abstract
					// descendants are left out of the element table.
					if(instanceType.IsAbstract)
					{
						// Do NOT include abstract classes here - it's not possible to
						// instantiate them, so returning the serializer for the
						// abstract class would mean that the code below would return a
						// null 'result' and we would fail to create an instance for this
						// XML tag.
						continue;
					}
					DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(descendentInfo.Id); 
					if (instanceSerializer != null)
					{
						string tagName = instanceSerializer.XmlTagName;
						if (string.IsNullOrEmpty(tagName) == false)
						{
							// Add throws on a duplicate key, so two concrete descendants whose
							// serializers report the same XML tag make the table build fail rather
							// than silently pick one of them.
							this.derivedClasses.Add(tagName, descendentInfo);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Tries to construct a new Moniker instance from its XML representation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">Role player corresponding to the source role.</param>
		/// <param name="relDomainClassId">Id of relationship that ties this rolePlayer to its target.</param>
		/// <param name="partition">Partition into which the role player for this role is being loaded.</param>
		/// <returns>Newly created Moniker instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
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
			if ((serializationContext.Result.Failed == false)
						&& (reader.EOF == false)
						&& (reader.NodeType == XmlNodeType.Element))
			{				
				// Skip the node if its name does not match any element derived from this class.
				string name = reader.LocalName;
				if (this.derivedClassMonikers == null)
				{
					// Construct the mapping from moniker tag to the DomainClassInfo that it represents.
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				DomainClassInfo domainClass = null;
				if (this.derivedClassMonikers.TryGetValue(name, out domainClass) && domainClass != null)
				{
					// The cast assumes every descendant serializer derives from
					// MetaMemberSerializer; otherwise serializerInstance is null and the next call
					// throws.
					MetaMemberSerializer serializerInstance = serializationContext.Directory.GetSerializer(domainClass.Id) as MetaMemberSerializer;
					result = serializerInstance.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Creates a Moniker instance from its XML representation.
		/// This function assumes that 
		///		(a) This serializable element controls its own link element 
		///		(b) This serializable element does not handle serialization of its own moniker attribute (usually because it cannot be referenced).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">Role player corresponding to the source role.</param>
		/// <param name="relDomainClassId">Id of relationship that ties this rolePlayer to its target.</param>
		/// <param name="partition">Partition into which the role player for this role is being loaded.</param>
		/// <returns>Newly created Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			string monikerValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// Both a null and an empty attribute value are reported as a missing moniker, and the
			// reference is dropped by returning null.
			if (string.IsNullOrEmpty(monikerValue))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName); 
				return null;
			}
			DomainRelationshipXmlSerializer slotSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker roleMoniker;
			roleMoniker = slotSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, MetaMember.DomainClassId, monikerValue, partition.Store); 
			// The moniker records the file location, plus the line and column when the reader
			// tracks them, so a later failure to resolve it can point at the source position.
			// Readers without IXmlLineInfo leave the line and column unset.
			roleMoniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				roleMoniker.Line = lineInfo.LineNumber;
				roleMoniker.Column = lineInfo.LinePosition;
			}
			return roleMoniker;
		}
		
		/// <summary>
		/// Creates a hashtable mapping moniker xml element names to DomainClassInfo objects for role players.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(MetaMember.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendentInfo in allDescendants)
				{
					DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(descendentInfo.Id); 
					if (instanceSerializer != null)
					{
						string tagName = instanceSerializer.MonikerTagName;
						if (string.IsNullOrEmpty(tagName) == false)
						{
							// Add throws on a duplicate key, so two descendants sharing a moniker
							// tag make the table build fail. Unlike the element table, abstract
							// descendants are kept here, because a moniker only names an existing
							// element and never instantiates the class.
							this.derivedClassMonikers.Add(tagName, descendentInfo);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The serializer does not support serializing monikers of this element.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Members cannot be referenced by moniker, so writing a reference only records a
			// serialization message and emits nothing.
			EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "MetaMember"); 
		}
		
		/// <summary>
		/// Writes the XML representation of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings">Root elements settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// As with Read, only concrete descendants write whole elements; this class supplies
			// the shared attributes through WritePropertiesAsAttributes.
			throw new NotSupportedException();		
		}
		
		/// <summary>
		/// Writes XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			MetaMember instance = element as MetaMember;
			if (!serializationContext.Result.Failed)
			{
				MemberAccessModifier value = instance.AccessModifier;
				string xmlValue = SerializationUtilities.GetString<MemberAccessModifier>(serializationContext, value);
				if (!serializationContext.Result.Failed) 
				{
					// Public is treated as the default access and is omitted unless the context
					// asks for defaults, so a file without accessModifier is expected to read back
					// as Public.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(xmlValue, "Public") != 0) 
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "accessModifier", xmlValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				MemberInheritanceModifier value = instance.InheritanceModifier;
				string xmlValue = SerializationUtilities.GetString<MemberInheritanceModifier>(serializationContext, value);
				if (!serializationContext.Result.Failed) 
				{
					// None is likewise omitted by default, so an absent inheritanceModifier is
					// expected to mean None on read.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(xmlValue, "None") != 0) 
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "inheritanceModifier", xmlValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = instance.Label;
				string xmlValue = value;
				if (!serializationContext.Result.Failed)
				{
					// A null label writes no attribute. An empty label is still written, so on
					// read it comes back as empty rather than null.
					if (xmlValue != null)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "label", xmlValue);
					}
				}
			}
		}
		
		/// <summary>
		/// Calculates the qualified path (Xml 'id') for the specified element.  This identifier
		/// need not be globally unique, but need only be unique per XML document.
		/// </summary>
		/// <param name="directory">Domain data directory.</param>
		/// <param name="element">Model element to compute identifier for.</param>
		/// <returns>String representation of relative moniker.</returns>
		/// <remarks>
		/// The default implementation of this method generates a moniker relative to the elements in 
		/// the model via the element's parent walking heirarchy of parents.  Patterns relying on moniker
		/// resolution in the XML serializer must do on of the following:<br></br>
		/// 1) Override this method to provide an alternate scheme to generating monikers and override
		/// <see cref="DomainXmlSerializer.GetMonikerQualifier"/>.<br></br>
		/// 2) Provide a custom monikerizer and specify this monikerizer as the MonikerizerName on the
		/// relationship involved in the parent-child relationship of the model element.
		/// </remarks>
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
			
			// Locate the embedding prototype
			MetaMember instance = element as MetaMember;
			// Factor in the embedding element's prototype name
			string localValue = instance.Name;
			string embeddingPrototype = null;
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(instance);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingClassSerializer = (DomainClassXmlSerializer)directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				embeddingPrototype = embeddingClassSerializer.CalculateQualifiedName(directory, embeddingElement);
			}
			// A member with no embedding element, or whose parent yields an empty name, becomes
			// root-relative. For example, member "Id" gives "/Id". A fully qualified parent
			// "/Model/Customer" gives "/Model/Customer/Id". A relative parent "Customer" gives
			// "/Customer/Id".
			if (string.IsNullOrEmpty(embeddingPrototype))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", new object[] { localValue});
			}
			else if (SimpleMonikerResolver.IsFullyQualified(embeddingPrototype))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", new object[] { embeddingPrototype, localValue});
			}
			else
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", new object[] { embeddingPrototype, localValue});
			}
		}
		
		/// <summary>
		/// Retrieves the qualifier used for prepending to moniker when serializing and calculating the fully-qualified name.
		/// </summary>
		/// <param name="directory">Domain data directory.</param>
		/// <param name="element">Model element to compute serialization ancestor for.</param>
		/// <returns>Name of serialization section.</returns>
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
			
			// Locate the embedding prototype
			MetaMember instance = element as MetaMember;
			// The qualifier comes entirely from the embedding chain, so a member with no embedding
			// element gets the empty qualifier.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(instance);
			if (embeddingElement != null)
			{
				DomainClassXmlSerializer embeddingClassSerializer = (DomainClassXmlSerializer)directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return embeddingClassSerializer.GetMonikerQualifier(directory, embeddingElement);
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
