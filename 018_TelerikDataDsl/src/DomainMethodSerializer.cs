using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// An XmlSerializer for a relationship or element that uses NoMoniker, ReadWrite, or WriteOnly policy.
	/// This class handles properties, elements for relationships and embedded children, and elements and monikers for
	/// references.
	/// </summary>
	public class DomainMethodSerializer : DomainElementSerializer
	{
		#region Data

		/// <summary>
		/// Maps a tag name to a DomainClassInfo for all the types in the inheritance hierarchy
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps a moniker tag name to a DomainClassInfo for all the types in the inheritance hierarchy
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion Data

		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public DomainMethodSerializer()
		{
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Reset the serializer. This method is called at the end of every root-level
		/// read/write.  Use this method to clear any state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Tag name
		/// </summary>
		/// <value></value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "domainMethod"; }
		}

		/// <summary>
		/// Moniker tag name
		/// </summary>
		/// <value></value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "domainMethodMoniker"; }
		}

		/// <summary>
		/// Moniker attribute name
		/// </summary>
		/// <value></value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}

		/// <summary>
		/// Reads
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to be populated</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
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
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If we failed the serialization context because of an invalid property, exit early
			if (serializationContext.Result.Failed || reader.IsEmptyElement)
			{
				// Move to the next node, ready for a move to the next element
				SerializationUtilities.Skip(reader);
				return;
			}
			// Reading starts at the first child. The loop below only runs while the reader is on
			// an element, so text or end tags end it.
			SerializationUtilities.SkipToFirstChild(reader); // Move to first node within the element

			// Read any extension elements this instance has
			EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

			// Skip through unprocessed nodes until we find a node we recognize
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				this.ReadElements(serializationContext, element, reader);
				// If ReadElements moved the reader or failed, the loop is re-evaluated without
				// reporting an error. Only an element left untouched is reported as unexpected.
				if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element)
				{
					// We have done an operation sufficient to move us along to the next node, so continue
					continue;
				}

				// Error unexpected node
				EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				// Skipping the unrecognised element guarantees progress; without it the loop would
				// spin on the same node.
				SerializationUtilities.Skip(reader);
			}

			// Move to the next element, ready for the next serializer to continue
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads properties
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to be populated</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// The cast is not checked. A non-DomainMethod element would cause a
			// NullReferenceException on the first assignment below.
			DomainMethod domainMethod = element as DomainMethod;

			// Each attribute is read only while the context has not failed. A value that cannot be
			// parsed is reported as ignored, which leaves the element's current or default value
			// in place, and reading continues.
			if (!serializationContext.Result.Failed)
			{
				string serializedValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "storedProcedureName");
				// An absent attribute (null) leaves the property at its default. This pairs with
				// the writer, which leaves out default values.
				if (serializedValue != null)
				{
					string valueOfStoredProcedureName;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValue, out valueOfStoredProcedureName))
					{
						domainMethod.StoredProcedureName = valueOfStoredProcedureName;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "storedProcedureName", typeof(string), serializedValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string serializedValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "resultSetSequence");
				if (serializedValue != null)
				{
					int valueOfResultSetSequence;
					if (SerializationUtilities.TryGetValue<int>(serializationContext, serializedValue, out valueOfResultSetSequence))
					{
						domainMethod.ResultSetSequence = valueOfResultSetSequence;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "resultSetSequence", typeof(int), serializedValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string serializedValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "generateReturnValueOverload");
				if (serializedValue != null)
				{
					bool valueOfGenerateReturnValueOverload;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, serializedValue, out valueOfGenerateReturnValueOverload))
					{
						domainMethod.GenerateReturnValueOverload = valueOfGenerateReturnValueOverload;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "generateReturnValueOverload", typeof(bool), serializedValue);
					}
				}
			}
		}

		/// <summary>
		/// Reads elements
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element that contains the child row from which to obtain the serialized data</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			DomainMethod domainMethod = element as DomainMethod;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Read embedding relationships (which are not extensions). This code only gets
				// called if the current node might actually be one of these, so we don't have
				// to double check.
				ReadChildElements(serializationContext, domainMethod, reader);
			}
		}

		/// <summary>
		/// Reads child elements
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element that contains the child row from which to obtain the serialized data</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
		private static void ReadChildElements(SerializationContext serializationContext, DomainMethod element, XmlReader reader)
		{
			// The name match uses the current culture, so the tag must match the writer's literal
			// "domainMethodReturnShape" under that culture's rules.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element) && String.Compare(reader.LocalName, "domainMethodReturnShape", StringComparison.CurrentCulture) == 0)
			{
				// An empty wrapper carries no link, so it is stepped over and no relationship is
				// created.
				if (reader.IsEmptyElement)
				{
					SerializationUtilities.Skip(reader);
					return;
				}
				SerializationUtilities.SkipToFirstChild(reader); // Move to the first node within the element

				// The reader now sits inside the wrapper. The helper consumes at most one link
				// element, and the Skip that follows moves past the wrapper's end tag.
				ReadDomainMethodReferencesDomainMethodReturnShapeInstance(serializationContext, element, reader);

				SerializationUtilities.Skip(reader);
			}
		}

		/// <summary>
		/// Reads embedded child elements
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element that contains the child row from which to obtain the serialized data</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
		[SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadDomainMethodReferencesDomainMethodReturnShapeInstance(SerializationContext serializationContext, DomainMethod element, XmlReader reader)
		{
			// If we already have a link at the maximum multiplicity,
			// skip through this element without trying to store the information.
			if ((DomainRoleInfo.GetElementLinks<DomainMethodReferencesDomainMethodReturnShape>(element, DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId).Count > 0))
			{
				// Skipping here discards every remaining sibling inside the wrapper, not just the
				// current one.
				SerializationUtilities.Skip(reader);
				return;
			}

			// Read children
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainMethodReferencesDomainMethodReturnShape.DomainClassId);
				// TryCreateInstance returns null when the tag is not the relationship's own tag or
				// one of its derived tags, which routes the element to the moniker branch below.
				DomainMethodReferencesDomainMethodReturnShape relationshipInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainMethodReferencesDomainMethodReturnShape;
				if (relationshipInstance != null)
				{
					// The source role is assigned before the relationship serializer reads its
					// content, so the link is already attached to this method while its own
					// properties and target moniker are read.
					DomainRoleInfo.SetRolePlayer(relationshipInstance, DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId, element);
					// Read full-form relationship
					DomainClassXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
					relationshipSerializer.Read(serializationContext, relationshipInstance, reader);
					// Only the first matching link is read. Any later siblings are left for the
					// Skip in ReadChildElements to discard together with the wrapper.
					return;
				}

				// Monikerized
				DomainClassXmlSerializer monikerSerializer = serializationContext.Directory.GetSerializer(DomainMethodReturnShape.DomainClassId);
				// The relationship id is passed as the resolution scope so that the name is
				// resolved relative to this method's relationship rather than globally.
				Moniker roleInstanceMoniker = monikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, DomainMethodReferencesDomainMethodReturnShape.DomainClassId, element.Partition);
				if (roleInstanceMoniker != null)
				{
					// We always want to get in with the full form of the relationship, so emit a warning and fake it.
					EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DomainMethodReferencesDomainMethodReturnShape));
					// The constructor adds the link to the partition, which is why its result is
					// not kept. CA1806 is suppressed on the method for this reason.
					new DomainMethodReferencesDomainMethodReturnShape(element.Partition, new RoleAssignment(DomainMethodReferencesDomainMethodReturnShape.DomainMethodDomainRoleId, element), new RoleAssignment(DomainMethodReferencesDomainMethodReturnShape.DomainMethodReturnShapeDomainRoleId, roleInstanceMoniker));
					SerializationUtilities.Skip(reader);
					return;
				}

				SerializationUtilities.Skip(reader);
			}
		}

		/// <summary>
		/// Create an model element instance using the class that best matches the given XmlReader
		/// </summary>
		/// <param name="serializationContext">Context for this call</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="partition">Partition in which to place this instance</param>
		/// <returns>ModelElement matching the information in the given XmlReader</returns>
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
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Element is of the type for this serializer
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Element might be a different type in the inheritance hierarchy.
					// If we do not yet have the lookup table, need to construct it now.
					if (null == this.derivedClasses)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Attempt to find the right class for this element name
					DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The cast assumes every derived class's serializer derives from
						// DomainMethodSerializer. If it does not, serializer is null and the call
						// throws.
						DomainMethodSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainMethodSerializer;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Create an instance of a model element of the specific type for this serializer
		/// </summary>
		/// <param name="serializationContext">Context for this call</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="partition">Partition in which to place this instance</param>
		/// <returns>ModelElement matching the information in the given XmlReader</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The element is created with no initial property values. Attributes are applied
			// afterwards by ReadPropertiesFromAttributes.
			PropertyAssignment[] initialAssignments = new PropertyAssignment[0];
			return new DomainMethod(partition, initialAssignments);
		}

		/// <summary>
		/// Construct a lookup table that maps a tag name to a DomainClassInfo for all the types
		/// that can exist in the inheritance hierarchy of which this serializer is a member.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain Data Directory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Dictionary.Add throws if two non-abstract descendants share a tag name, so tag names
			// must be unique across the hierarchy.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Find each member of the inheritance hierarchy on the chosen reference relationship that can be embedded.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainMethod.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedTypesCollection = domainClass.AllDescendants;
			if (null != derivedTypesCollection)
			{
				foreach (DomainClassInfo derivedClass in derivedTypesCollection)
				{
					Type element = derivedClass.ImplementationClass;

					// Abstract classes cannot be instantiated, so they are left out of the element
					// table. The moniker table below keeps them, because a reference may point at
					// an element whose declared type is abstract.
					if (!element.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to resolve a moniker into the element it represents
		/// </summary>
		/// <param name="serializationContext">Rerialization context</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
		/// <param name="sourceRolePlayer">Element that will play the source role</param>
		/// <param name="relDomainClassId">Reference that will provide resolution scope - used today to disambiguate moniker lookup scope for the method deserializer</param>
		/// <param name="partition">partition in which the model element instance will be obtained</param>
		/// <returns>Moniker to be resolved by the caller, or null.</returns>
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
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Element is of the type for this serializer
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Element might be a different type in the inheritance hierarchy.
					// If we do not yet have the lookup table, need to construct it now.
					if (null == this.derivedClassMonikers)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					// Attempt to find the right class for this element name
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						DomainMethodSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainMethodSerializer;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a moniker that points to the given element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">Xml reader from which to obtain the serialized data</param>
		/// <param name="sourceRolePlayer">Element that will play the source role</param>
		/// <param name="relDomainClassId">Reference that will provide resolution scope - used today to disambiguate moniker lookup scope for the method deserializer</param>
		/// <param name="partition">Partition</param>
		/// <returns>A moniker to the given element. The caller must resolve the moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// Moniker was not found. The moniker string was required (that is how it is decided that this is a moniker and not a new object).
			// Fail out, either because we didn't find a moniker, or because we have inconsistent format.
			if (String.IsNullOrEmpty(monikerString))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			// Attempt to resolve.
			DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker moniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainMethod.DomainClassId, monikerString, partition.Store);
			// Location, line and column are recorded so that a reference that fails to resolve
			// later can be reported at its place in the file.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (null != lineInfo)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>
		/// Construct a lookup table that maps a moniker tag name to a DomainClassInfo for all the types
		/// that can exist in the inheritance hierarchy of which this serializer is a member.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain Data Directory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Find each member of the inheritance hierarchy on the chosen reference relationship that can be embedded.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainMethod.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedTypesCollection = domainClass.AllDescendants;
			if (null != derivedTypesCollection)
			{
				foreach (DomainClassInfo derivedClass in derivedTypesCollection)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							this.derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element</param>
		/// <param name="writer">Xml writer to which to emit serialized data</param>
		/// <param name="sourceRolePlayer">Source role player</param>
		/// <param name="relSerializer">Relationship serializer</param>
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

			// The relationship serializer decides the reference text, for example a name qualified
			// relative to sourceRolePlayer, which keeps it symmetric with MonikerizeReference on
			// read.
			string monikerToWrite = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerToWrite);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element</param>
		/// <param name="writer">Xml writer to which to emit serialized data</param>
		/// <param name="rootElementSettings">Determines whether the written element will be a root element in an Xml document.</param>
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
			// A namespace and the domain model namespaces are written only for a root element with
			// a target namespace. Nested elements inherit the namespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when rootElementSettings is non-null, although Read
			// always tries to read them.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write any extension elements this instance has
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all properties that have been stored as attributes on the Xml element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element that contains the attributes for properties to write</param>
		/// <param name="writer">Xml writer to which to emit serialized data</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			DomainMethod domainMethod = element as DomainMethod;

			if (!serializationContext.Result.Failed)
			{
				string valueOfStoredProcedureName = domainMethod.StoredProcedureName;
				// A null or empty procedure name is left out, and a missing attribute reads back
				// as the default.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(valueOfStoredProcedureName))
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "storedProcedureName", valueOfStoredProcedureName);
				}
			}

			if (!serializationContext.Result.Failed)
			{
				int valueOfResultSetSequence = domainMethod.ResultSetSequence;
				string valueOfResultSetSequenceString = SerializationUtilities.GetString<int>(serializationContext, valueOfResultSetSequence);
				if (!serializationContext.Result.Failed)
				{
					// Default values are left out unless the context asks for them. The check
					// compares the invariant string form, so 0 becomes "0" and is omitted, while 3
					// is written as "3".
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(valueOfResultSetSequenceString, "0") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "resultSetSequence", valueOfResultSetSequenceString);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				bool valueOfGenerateReturnValueOverload = domainMethod.GenerateReturnValueOverload;
				string valueOfGenerateReturnValueOverloadString = SerializationUtilities.GetString<bool>(serializationContext, valueOfGenerateReturnValueOverload);
				if (!serializationContext.Result.Failed)
				{
					// Only true is written by default. A missing attribute reads back as false.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(valueOfGenerateReturnValueOverloadString, "false") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "generateReturnValueOverload", valueOfGenerateReturnValueOverloadString);
					}
				}
			}
		}

		/// <summary>
		/// Writes all child elements
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element that contains the child row from which to obtain the serialized data</param>
		/// <param name="writer">Xml writer to which to emit serialized data</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			DomainMethod domainMethod = element as DomainMethod;
 
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, domainMethod, writer);
			}
		}

		/// <summary>
		/// Writes child elements
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element that contains the child row from which to obtain the serialized data</param>
		/// <param name="writer">Xml writer to which to emit serialized data</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private static void WriteChildElements(SerializationContext serializationContext, DomainMethod element, XmlWriter writer)
		{
			// There is at most one link, matching the multiplicity check on read. A method without
			// a return shape writes no wrapper.
			DomainMethodReferencesDomainMethodReturnShape domainMethodReferencesDomainMethodReturnShapeLink = DomainMethodReferencesDomainMethodReturnShape.GetLinkToDomainMethodReturnShape(element);
			if (!serializationContext.Result.Failed && null != domainMethodReferencesDomainMethodReturnShapeLink)
			{
				writer.WriteStartElement("domainMethodReturnShape");
				// The link's own class selects the serializer, mirroring the read path, so the
				// full relationship form is written rather than a bare moniker.
				DomainClassXmlSerializer domainMethodReferencesDomainMethodReturnShapeLinkSerializer = serializationContext.Directory.GetSerializer(domainMethodReferencesDomainMethodReturnShapeLink.GetDomainClass().Id);
				domainMethodReferencesDomainMethodReturnShapeLinkSerializer.Write(serializationContext, domainMethodReferencesDomainMethodReturnShapeLink, writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Calculate a fully qualified name for the given element. This is guaranteed to be a unique
		/// identifier although it does not stand as an identifier for the element when serialized for storage.
		/// </summary>
		/// <remarks>This function is a blend of <see cref="GetMonikerQualifier"/> and <see cref="SimpleMonikerResolver.GetElementName(ModelElement)"/>.
		/// The MonikerQualifier is usually direct relationship to the pertinent element, and must be surrounded with "/"s to impart an absolute instance.
		/// If the MonikerQualifier is itself a full moniker (containing both a qualifier and an instance), we join the two monikers with a join character.
		/// </remarks>
		/// <param name="directory">Domain model directory</param>
		/// <param name="element">Element to use to calculate qualified name</param>
		/// <returns>A string that represents a fully qualified name for the given element</returns>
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
			DomainMethod domainMethod = element as DomainMethod;

			string simpleName = domainMethod.Name;
			string qualifier = null;
			// The qualified name is built recursively through embedding parents. For example, a
			// method "Get" embedded in a parent whose qualified name is "/Model/Ctx" becomes
			// "/Model/Ctx/Get".
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(domainMethod);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				qualifier = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			// With no parent, or a parent with an empty qualifier, the name becomes absolute, as
			// in "/Get".
			if (string.IsNullOrEmpty(qualifier))
			{
				return String.Format(CultureInfo.CurrentCulture, "/{0}", simpleName);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, simpleName);
			}
			else
			{
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, simpleName);
			}
		}

		/// <summary>
		/// Determines a simple name qualifier to allow others to find the given element by its simple name
		/// </summary>
		/// <param name="directory">Domain model directory</param>
		/// <param name="element">Element for which to calculate an in scope qualifier</param>
		/// <returns>Qualifier to use in order to refer to the element using a simple name</returns>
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
			DomainMethod domainMethod = element as DomainMethod;

			// The qualifier is inherited from the embedding parent. A method with no parent is
			// qualified by the empty string.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(domainMethod);
			if (parent != null)
			{
				DomainClassXmlSerializer parentMonikerResolver = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentMonikerResolver.GetMonikerQualifier(directory, parent);
			}

			return string.Empty;
		}
		#endregion Methods
	}
}
