#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	using System;
	using System.Xml;
	using System.Xml.XPath;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling;

	///<summary> 
	///Serializer class for PropertyBase.
	///</summary>
	public abstract class PropertyBaseSerializerBase : MetaMemberSerializer
	{
		/// <summary>
		/// Lazily built map from a derived class's XmlTagName to its DomainClassInfo; null means
		/// not yet built, and Reset clears it so the next load rebuilds it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lazily built map from a derived class's MonikerTagName to its DomainClassInfo, kept
		/// apart from derivedClasses because element tags and moniker tags are looked up
		/// separately.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor

		/// <summary>
		/// Serializer class for PropertyBase.
		/// </summary>
		protected PropertyBaseSerializerBase()
			: base()
		{
		}

		#endregion
		
		#region Reset

		/// <summary>
		/// Resets the amendment by removing extended content of the previous load.
		/// This must be called before loading a model.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			// Dropping the cached tables forces TryCreateInstance and TryCreateMonikerInstance to
			// rebuild them from the directory of the next load, so tag names from an earlier load
			// are never reused.
			this.derivedClasses = null;
			
			this.derivedClassMonikers = null;
		}

		#endregion
		
		#region XmlTagName

		/// <summary>
		/// Return the element name under which instances will be serialized.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty tag name keeps this abstract class out of any tag lookup table, because
				// ConstructDerivedClassesLookupTable skips serializers whose XmlTagName is null or
				// empty.
				return string.Empty;
			}
		}

		#endregion

		#region MonikerTagName

		/// <summary>
		/// Return the tag name of the element moniker for this model element.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty for the same reason as XmlTagName:
				// ConstructDerivedClassMonikersLookupTable only registers non-empty moniker tag
				// names.
				return string.Empty;
			}
		}

		#endregion
		
		#region MonikerAttributeName

		/// <summary>
		/// MonikerAttributeName is used by the default serializer for model references that need to store
		/// a moniker within the context of another moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		#endregion
		
		#region Read


		/// <summary>
		/// Read the XML and populate your domain model instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">The root model element owning the XML.</param>
		/// <param name="reader">XmlReader positioned on the root element.  Do not return with the reader in any other position, even in case of error.  Your serializer code is assumed to enter and leave positioned on the root element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reading is done by the serializer of the concrete derived class; this base only adds
			// the shared attribute and child-element steps through the overrides below.
			throw new System.NotSupportedException();
		}

		#region ReadPropertiesFromAttributes

		/// <summary>
		/// Helper for deserializing properties with custom rules for serialization,
		/// such as enums serialized as strings.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">The model element being deserialized.</param>
		/// <param name="reader">The XmlReader to read properties from.</param>
		/// <remarks>Used for deserializing properties with non-standard serialization rules.</remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base attributes are read first, and every block below is skipped once the
			// context has failed, so one failure stops all later assignments.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Each block below dereferences this cast without a null check, so the element passed
			// in must be a PropertyBase.
			PropertyBase instanceOfPropertyBase = element as PropertyBase;
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "nullable");
				// A missing attribute leaves the property at whatever value the element already
				// holds; the writer leaves out attributes that equal their defaults, so the two
				// have to agree.
				if (attributeValue != null)
				{
					
					// Deserializing property having Boolean type.
					bool nullableValueResolved;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out nullableValueResolved))
					{
						instanceOfPropertyBase.Nullable = nullableValueResolved;
					}
					else
					{
						// A value that does not parse is reported and ignored rather than failing
						// the load; the property keeps its current value.
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "nullable", typeof(bool), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "kind");
				if (attributeValue != null)
				{
					
					// Deserializing property having Enumeration type.
					PropertyKind kindValueResolved;
					// The enum is parsed from its name as written by
					// SerializationUtilities.GetString, so renaming a PropertyKind member breaks
					// files saved with the old name.
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out kindValueResolved))
					{
						instanceOfPropertyBase.Kind = kindValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "kind", typeof(PropertyKind), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "loadBehavior");
				if (attributeValue != null)
				{
					
					// Deserializing property having Enumeration type.
					LoadBehavior loadBehaviorValueResolved;
					// LoadBehavior is also stored by member name; a value that no longer matches a
					// member is reported and ignored.
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out loadBehaviorValueResolved))
					{
						instanceOfPropertyBase.LoadBehavior = loadBehaviorValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "loadBehavior", typeof(LoadBehavior), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "hasGetter");
				if (attributeValue != null)
				{
					
					// Deserializing property having Boolean type.
					bool hasGetterValueResolved;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out hasGetterValueResolved))
					{
						instanceOfPropertyBase.HasGetter = hasGetterValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "hasGetter", typeof(bool), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "hasSetter");
				if (attributeValue != null)
				{
					
					// Deserializing property having Boolean type.
					bool hasSetterValueResolved;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out hasSetterValueResolved))
					{
						instanceOfPropertyBase.HasSetter = hasSetterValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "hasSetter", typeof(bool), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "isNavigable");
				if (attributeValue != null)
				{
					
					// Deserializing property having Boolean type.
					bool isNavigableValueResolved;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out isNavigableValueResolved))
					{
						// IsNavigable is set through its DomainPropertyInfo, not a property
						// setter, unlike the other properties read here.
						DomainPropertyInfo domainPropertyInfo;
						domainPropertyInfo = instanceOfPropertyBase.Partition.DomainDataDirectory.GetDomainProperty(PropertyBase.IsNavigableDomainPropertyId);
						domainPropertyInfo.SetValue(instanceOfPropertyBase, isNavigableValueResolved);
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isNavigable", typeof(bool), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "identity");
				if (attributeValue != null)
				{
					
					// Deserializing property having Boolean type.
					bool identityValueResolved;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out identityValueResolved))
					{
						instanceOfPropertyBase.Identity = identityValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "identity", typeof(bool), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "fieldName");
				if (attributeValue != null)
				{
					
					// Deserializing property having String type.
					string fieldNameValueResolved;
					// For strings TryGetValue is still used so that every attribute goes through
					// one path; an empty attribute value is still assigned.
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out fieldNameValueResolved))
					{
						instanceOfPropertyBase.FieldName = fieldNameValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "fieldName", typeof(string), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "defaultValue");
				if (attributeValue != null)
				{
					
					// Deserializing property having String type.
					string defaultValueValueResolved;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out defaultValueValueResolved))
					{
						instanceOfPropertyBase.DefaultValue = defaultValueValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultValue", typeof(string), attributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "attributes");
				if (attributeValue != null)
				{
					
					// Deserializing property having String type.
					string attributesValueResolved;
					// The "attributes" XML attribute is plain text on the element and has no link
					// to the domainCustomAttributes child elements read in ReadElements.
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out attributesValueResolved))
					{
						instanceOfPropertyBase.Attributes = attributesValueResolved;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "attributes", typeof(string), attributeValue);
					}
				}
			}
		}

		#endregion

		#region ReadElements

		/// <summary>
		/// Reads child elements for a given <see cref="ModelElement"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">ModelElement whose child elements will be read.</param>
		/// <param name="reader">The XmlReader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base reads its own children first; the reader is then expected to sit on the
			// next element or on the end tag.
			base.ReadElements(serializationContext, element, reader);
			PropertyBase instanceOfPropertyBase = element as PropertyBase;
			// Child elements are only read when the reader is on a start element, so an element
			// with no content leaves the reader where it is.
			if (!serializationContext.Result.Failed && ((!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)))
			{
				ReadChildElements(serializationContext, instanceOfPropertyBase, reader);
			}
		}
		
		/// <summary>
		/// Reads child elements for a given <see cref="PropertyBase"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">PropertyBase whose child elements will be read.</param>
		/// <param name="reader">The XmlReader.</param>
		private static void ReadChildElements(SerializationContext serializationContext, PropertyBase element, XmlReader reader)
		{
			// Only a container named exactly "domainCustomAttributes" is handled here; any other
			// child element is left for other code and is not consumed.
			if (!serializationContext.Result.Failed && ((!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)) && string.Compare(reader.LocalName, "domainCustomAttributes", StringComparison.CurrentCulture) == 0)
			{
				// An empty container such as <domainCustomAttributes /> has no children and no end
				// tag, so it is skipped in one step.
				if (reader.IsEmptyElement) 
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					SerializationUtilities.SkipToFirstChild(reader);
					ReadPropertyBaseHasDomainCustomAttributesInstances(serializationContext, element, reader);
					// After the loop the reader is on the container's end tag, and this skip moves
					// past it so the caller continues with the next sibling.
					SerializationUtilities.Skip(reader); //skiping to end of container
				}
			}
		}
		
		/// <summary>
		/// Reads instances of PropertyBaseHasDomainCustomAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">PropertyBase parent instance.</param>
		/// <param name="reader">The XmlReader.</param>
		private static void ReadPropertyBaseHasDomainCustomAttributesInstances(SerializationContext serializationContext, PropertyBase element, XmlReader reader)
		{
			// Loops over sibling elements until it reaches the container's end tag, end of file,
			// or a failure; each pass consumes exactly one element.
			while ((!serializationContext.Result.Failed && ((!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))))
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(PropertyBaseHasDomainCustomAttributes.DomainClassId);
				// The short form is a relationship element wrapping the attribute;
				// TryCreateInstance returns null when the tag is not a relationship tag.
				PropertyBaseHasDomainCustomAttributes subElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as PropertyBaseHasDomainCustomAttributes;
				if (subElement != null)
				{
					// The owning role is assigned before the link is read, so the link is attached
					// to this PropertyBase before its content is processed.
					DomainRoleInfo.SetRolePlayer(subElement, PropertyBaseHasDomainCustomAttributes.PropertyBaseDomainRoleId, element);
					// The serializer is looked up from the created instance's own class, so a more
					// derived link type is read by its own serializer.
					DomainClassXmlSerializer subSerializer = serializationContext.Directory.GetSerializer(subElement.GetDomainClass().Id);
					subSerializer.Read(serializationContext, subElement, reader);
				}
				else
				{
					// Processing sub-element as full-form relationship.  
					DomainClassXmlSerializer attributeSerializer = serializationContext.Directory.GetSerializer(DomainCustomAttribute.DomainClassId);
					// Fallback for a bare DomainCustomAttribute written with no relationship
					// wrapper; it is still accepted, but a message is recorded first.
					DomainCustomAttribute newChild = attributeSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainCustomAttribute;
					if (newChild != null)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(PropertyBaseHasDomainCustomAttributes));
						// Adding it to the collection creates the embedding link implicitly,
						// before the attribute's own content is read.
						element.DomainCustomAttributes.Add(newChild);
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(newChild.GetDomainClass().Id);
						childSerializer.Read(serializationContext, newChild, reader);
					}
					else
					{
						// Unknown elements are skipped one at a time, so unexpected content does
						// not stop the loop or leave the reader inside the element.
						SerializationUtilities.Skip(reader); //skip obj
					}
				}
			}
		}
		
		#endregion
		
		#endregion

		#region TryCreateInstance

		/// <summary>
		/// Only to handle polymorphism.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="reader">An XML reader positioned on the start tag for this element.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>A ModelElement that is a new subclass of PropertyBase.</returns>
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
			
			ModelElement element = null;
			
			// When the context has already failed or the reader is not on a start element, null is
			// returned and nothing is read.
			if (!serializationContext.Result.Failed && ((!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))) 
			{
				string xmlLocalName = reader.LocalName;
				if (this.derivedClasses == null) 
				{
					// The table is built once per load using the given partition's directory and
					// then reused until Reset.
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				
				DomainClassInfo classInfo = null;
				// Tag lookup is case- and culture-sensitive, matching the CurrentCulture comparer
				// the table was built with; an unknown tag returns null so callers can try other
				// serializers.
				if (this.derivedClasses.TryGetValue(xmlLocalName, out classInfo) && classInfo != null) 
				{
					//It is a derived class of PropertyBase.
					PropertyBaseSerializerBase classInfoSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as PropertyBaseSerializerBase;
					// The derived serializer creates the element; this call never reaches this
					// class's own CreateInstance because abstract classes are never put in the
					// table.
					element = classInfoSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			
			return element;
		}
		
		/// <summary>
		/// Only to handle polymorphism.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="reader">An XML reader positioned on the start tag for this element.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>Throws System.NotSupportedException. (TryCreateInstance(..) is a generated API).</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Never reached by TryCreateInstance: only concrete descendants with their own
			// serializers are put in the lookup table.
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Constructs a lookup table from the local-name of xml-tags into derived-classes. 
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="domainDataDirectory">The domainDataDirectory hosting the domain classes (meta-model).</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Uses the same CurrentCulture comparer as the name checks in ReadChildElements, so
			// tag matching stays consistent.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(PropertyBase.DomainClassId);
			// AllDescendants covers every level of subclass, not only direct children, so deeper
			// subclasses can be created from their tags as well.
			ReadOnlyCollection<DomainClassInfo> domainClassInfoCollection = domainClassInfo.AllDescendants;
			if (domainClassInfoCollection != null) 
			{
				foreach (DomainClassInfo childInfo in domainClassInfoCollection)
				{
					Type implementationClassType = childInfo.ImplementationClass;
					// Abstract classes cannot be created, so they are left out; a derived class
					// without a serializer or tag name is also left out.
					if (!implementationClassType.IsAbstract) 
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInfo.Id);
						if (serializer != null) 
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName)) 
							{
								// Add throws if two descendants share a tag name, so tag names
								// must be unique across all subclasses.
								this.derivedClasses.Add(xmlTagName, childInfo);
							}
						}
					}
				}
			}
		}

		#endregion
		
		#region TryCreateMonikerInstance

		/// <summary>
		/// Creates and returns a model element moniker deserialized from the given XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="reader">An XML reader positioned on the start tag for this element.</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship being deserialized.</param>
		/// <param name="relDomainClassId">Domain class Id for the relationship being deserialized.</param>
		/// <param name="partition">Partition from which to lookup the moniker.</param>
		/// <returns>Moniker to the ModelElement.</returns>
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
			
			Moniker moniker = null;
			
			if (!serializationContext.Result.Failed && ((!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))) 
			{
				string xmlLocalName = reader.LocalName;
				if (this.derivedClassMonikers == null) 
				{
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				
				DomainClassInfo classInfo = null;
				// An unknown moniker tag gives a null moniker so the caller can try other
				// serializers.
				if (this.derivedClassMonikers.TryGetValue(xmlLocalName, out classInfo) && classInfo != null) 
				{ 
					//It is a derived class of PropertyBase.
					PropertyBaseSerializerBase classInfoSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as PropertyBaseSerializerBase;
					moniker = classInfoSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			
			return moniker;
		
		}
		
		/// <summary>
		/// Create an instance of this <see cref="Moniker"/> as it's needed.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="reader">XmlReader positioned at the start of the moniker to be deserialized.</param>
		/// <param name="sourceRolePlayer">Source RolePlayer of the containing relationship element.</param>
		/// <param name="relDomainClassId">Given DomainRelationship Id.</param>
		/// <param name="partition">The partition in which to create the moniker.</param>
		/// <returns>Moniker object</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Moniker result;
			// The moniker attribute is read in the context of the source role player, the element
			// holding the reference.
			string monikerName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty reference is reported and yields null instead of a moniker that
			// cannot be resolved.
			if (string.IsNullOrEmpty(monikerName))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// Resolution is left to the relationship serializer; the moniker records location,
			// line and column so later resolution errors can point at the file position.
			result = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, PropertyBase.DomainClassId, monikerName, partition.Store);
			result.Location = serializationContext.Location;
			// Line info is only set when the reader tracks positions; otherwise the moniker keeps
			// only the file location.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			}
			return result;
		}
		
		/// <summary>
		/// Constructs a lookup table from the XmlTagName of the domain-class serializers, to their DomainClassInfo instances.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="domainDataDirectory">The domainDataDirectory hosting the domain classes (meta-model).</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are not excluded here; they are only
			// left out when their MonikerTagName is empty.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(PropertyBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> domainClassInfoCollection = domainClassInfo.AllDescendants;
			if (domainClassInfoCollection != null) 
			{
				foreach (DomainClassInfo childInfo in domainClassInfoCollection)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInfo.Id);
					if (serializer != null) 
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName)) 
						{
							// Throws on a duplicate moniker tag, so moniker tag names must also be
							// unique among descendants.
							this.derivedClassMonikers.Add(monikerTagName, childInfo);
						}
					}
				}
			}
		}

		#endregion

		#region WriteMoniker

		/// <summary>
		/// Method to write serialized moniker for this domain class.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">Model element to be monikerized.</param>
		/// <param name="writer">Xml writer to which moniker will be written.</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship being serialized.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// PropertyBase does not support being referenced by moniker; a message is reported and
			// nothing is written.
			EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PropertyBase");
		}
		
		#endregion

		#region Write


		/// <summary>
		/// Write the start tag for this element and its attributes and content.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">ModelElement being serialized.</param>
		/// <param name="writer">XmlWriter positioned just after the schema start tag.</param>
		/// <param name="rootElementSettings">Defines namespace declarations to be written</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}

		#region WritePropertiesAsAttributes

		/// <summary> 
		/// Used for serializing properties with custom rules for serialization,
		/// 	such as enums serialized as strings.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">ModelElement being serialized.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		/// <remarks>The custom implementation of this method should not write any child elements
		/// -- that is done by WriteElements.</remarks>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Every write is guarded by the failure flag, so output stops at the first failure and
			// the attribute list may be partial.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			PropertyBase instanceOfPropertyBase = element as PropertyBase;
			if (!serializationContext.Result.Failed)
			{
				bool nullableToBeSerialized = instanceOfPropertyBase.Nullable;
				
				// Serializing property having Boolean type.
				string serializedNullable = SerializationUtilities.GetString(serializationContext, nullableToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					// Values equal to their defaults are left out unless
					// WriteOptionalPropertiesWithDefaultValue is set, for example nullable="false"
					// is not written, and a reader leaves the property unchanged when the
					// attribute is absent.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedNullable, "false"/* false */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "nullable", serializedNullable);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				PropertyKind kindToBeSerialized = instanceOfPropertyBase.Kind;
				
				// Serializing property having Enumeration type.
				string serializedKind = SerializationUtilities.GetString(serializationContext, kindToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedKind, "Default"/* Default */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "kind", serializedKind);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				LoadBehavior loadBehaviorToBeSerialized = instanceOfPropertyBase.LoadBehavior;
				
				// Serializing property having Enumeration type.
				string serializedLoadBehavior = SerializationUtilities.GetString(serializationContext, loadBehaviorToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedLoadBehavior, "Default"/* Default */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "loadBehavior", serializedLoadBehavior);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool hasGetterToBeSerialized = instanceOfPropertyBase.HasGetter;
				
				// Serializing property having Boolean type.
				string serializedHasGetter = SerializationUtilities.GetString(serializationContext, hasGetterToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					// The getter and setter default to "true", so only "false" is written by
					// default, which is the opposite of the other flags.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedHasGetter, "true"/* true */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "hasGetter", serializedHasGetter);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool hasSetterToBeSerialized = instanceOfPropertyBase.HasSetter;
				
				// Serializing property having Boolean type.
				string serializedHasSetter = SerializationUtilities.GetString(serializationContext, hasSetterToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedHasSetter, "true"/* true */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "hasSetter", serializedHasSetter);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool isNavigableToBeSerialized = instanceOfPropertyBase.IsNavigable;
				
				// Serializing property having Boolean type.
				string serializedIsNavigable = SerializationUtilities.GetString(serializationContext, isNavigableToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedIsNavigable, "false"/* false */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "isNavigable", serializedIsNavigable);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool identityToBeSerialized = instanceOfPropertyBase.Identity;
				
				// Serializing property having Boolean type.
				string serializedIdentity = SerializationUtilities.GetString(serializationContext, identityToBeSerialized);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(serializedIdentity, "false"/* false */) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "identity", serializedIdentity);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string fieldNameToBeSerialized = instanceOfPropertyBase.FieldName;
				if (!serializationContext.Result.Failed)
				{
					// Null and empty field names are both left out, so an empty name does not
					// survive a save and load as an attribute.
					if (!string.IsNullOrEmpty(fieldNameToBeSerialized))
					{ 
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "fieldName", fieldNameToBeSerialized);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string defaultValueToBeSerialized = instanceOfPropertyBase.DefaultValue;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(defaultValueToBeSerialized))
					{ 
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "defaultValue", defaultValueToBeSerialized);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributesToBeSerialized = instanceOfPropertyBase.Attributes;
				if (!serializationContext.Result.Failed)
				{
					// A null value is never written, even when optional values are requested; the
					// placeholder text "(edit settings)" is treated as the default and left out.
					if (attributesToBeSerialized != null)
					{ 
						if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(attributesToBeSerialized, "(edit settings)"/* (edit settings) */) != 0)
						{
							EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "attributes", attributesToBeSerialized);
						}
					}
				}
			}
		}

		#endregion

		#region WriteElements

		/// <summary>
		/// If you are overriding WritePropertiesAsAttributes to write any of your properties,
		/// then you must also override this method and write out your property values.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">ModelElement being serialized.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		/// <remarks>Used for writing properties with custom rules for serialization.</remarks>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			PropertyBase instanceOfPropertyBase = element as PropertyBase;
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instanceOfPropertyBase, writer);
			}
		}

		/// <summary>
		/// Write child elements for the given <see cref="ModelElement"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context as the result of the serialization operation.</param>
		/// <param name="element">ModelElement being serialized.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private static void WriteChildElements(SerializationContext serializationContext, PropertyBase element, XmlWriter writer)
		{
			// The container element is written only when at least one link exists, so an element
			// without custom attributes has no empty domainCustomAttributes tag.
			ReadOnlyCollection<PropertyBaseHasDomainCustomAttributes> linksToDomainCustomAttributesForElement = PropertyBaseHasDomainCustomAttributes.GetLinksToDomainCustomAttributes(element);
			if (!serializationContext.Result.Failed && (linksToDomainCustomAttributesForElement.Count > 0))
			{ 
				writer.WriteStartElement("domainCustomAttributes");
				foreach (PropertyBaseHasDomainCustomAttributes relInstance in linksToDomainCustomAttributesForElement)
				{
					// Stops at the first failed link but still closes the container, keeping the
					// XML well formed.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
					// Each link is written in full form through its own class's serializer, the
					// form ReadPropertyBaseHasDomainCustomAttributesInstances reads without a
					// message.
					serializer.Write(serializationContext, relInstance, writer);
				}
				writer.WriteEndElement();
			}
		}

		#endregion

		#region CalculateQualifiedName
		
		/// <summary>
		/// Calculate the qualified name for this element.
		/// </summary>
		/// <param name="directory">The ModelElement's XmlSerializerDirectory.</param>
		/// <param name="element">ModelElement being qualified.</param>
		/// <returns>String containing the qualified name path.</returns>
		/// <remarks>This is used for external monikers.</remarks>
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
			
			// Assumes the element is a PropertyBase; any other type gives a null reference when
			// Name is read.
			PropertyBase instance = element as PropertyBase;
			
			string nameToUse = instance.Name;
			
			string parentName = null;
			// Names are built from the embedding chain: with parent "Model" the result is
			// "/Model/Id", and a parent name that is already fully qualified, such as "/Model",
			// gives "/Model/Id".
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null) 
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				parentName = parentSerializer.CalculateQualifiedName(directory, parent);
			}
			// With no embedding parent, or a parent that has no name, the result is "/" plus this
			// element's name.
			if (string.IsNullOrEmpty(parentName)) 
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", nameToUse);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(parentName)) 
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentName, nameToUse);
			}
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentName, nameToUse);
		}

		#endregion
		
		#region GetMonikerQualifier

		/// <summary>
		/// Get the qualifier for this type moniker.
		/// </summary>
		/// <param name="directory">The ModelElement's XmlSerializerDirectory.</param>
		/// <param name="element">ModelElement to retrieve moniker for.</param>
		/// <returns>String containing the moniker qualifier.</returns>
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
			
			PropertyBase instance = element as PropertyBase;
			// The qualifier comes from the nearest embedding ancestor; an element with no parent
			// gets an empty qualifier.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null) 
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
		}

		#endregion

		#endregion
	}

	/// <summary>
	/// Domain class serializer class for PropertyBase.
	/// </summary>
	public class PropertyBaseSerializer : PropertyBaseSerializerBase
	{
		#region Constructor

		/// <summary>
		/// PropertyBase serializer constructor.
		/// </summary>
		public PropertyBaseSerializer()
			: base()
		{
		}

		#endregion
	}
}
#pragma warning restore 1591
