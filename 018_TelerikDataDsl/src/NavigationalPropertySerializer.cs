using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Microsoft.VisualStudio.Modeling;

namespace Telerik.Data.Dsl
{
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Generated code.")]
	public class NavigationalPropertySerializer : PropertyBaseSerializer
	{
		#region This code is common to all DomainSpecificSerializer implementations. When the interface for this template changes, you need to edit and commit all such serializers.
		#region Constructor, Reset
		/// <summary>
		/// NavigationalPropertySerializer Constructor.
		/// </summary>
		public NavigationalPropertySerializer()
		{
		}

		/// <summary>
		/// Cache mapping the XML tag of each concrete subclass of NavigationalProperty to its
		/// domain class, so that elements written by derived serializers can be created here. It is
		/// built lazily on first use and stays null until then.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Cache mapping the moniker tag of each subclass to its domain class. Unlike
		/// derivedClasses, this one also includes abstract subclasses, because a reference may name
		/// an abstract type.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Resets cached data between serializations
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both caches depend on the serializer directory of one serialization run. Clearing
			// them here makes the next run rebuild them against whatever directory it uses.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Public XML Schema Definition Properties

		/// <summary>
		/// Xml tag associated with the domain class being serialized
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "NavigationalProperty"; }
		}

		/// <summary>
		/// Xml tag associated with the domain class's moniker being serialized
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "NavigationalPropertyMoniker"; }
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
			ReadPropertiesFromAttributes(serializationContext, element, reader);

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
		/// Reads the properties from the attribute list based on the metadata provided
		/// in this class.
		/// It will log any error or warning messages to the serializationContext
		/// passed in.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Read base type properties
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// This is an "as" cast, so an element of another type gives null here. The property
			// setters below would then throw instead of logging a message.
			NavigationalProperty instance = element as NavigationalProperty;

			// Read IsDependent
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute returns null, and the property then keeps its current value,
				// which on load is the domain default. An unparsable value is logged as a warning
				// and is also left unapplied.
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "isDependent");
				if (attributeValue != null)
				{
					bool parsedValue;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attributeValue, out parsedValue))
					{
						instance.IsDependent = parsedValue;
					}
					else
					{
						// Wrong data format. Writing warning and skipping this invalid value.
						// '{0}' is an invalid value for the '{1}' attribute of the '{2}' element. The default value '{3}' is used and this may change the meaning of the model.
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isDependent", typeof(bool), attributeValue);
					}
				}
			}

			// Read IsManaged
			if (!serializationContext.Result.Failed)
			{
				// This follows the same rules as isDependent: a missing value leaves the default
				// in place, and a bad value gives a warning and is ignored. Loading continues in
				// both cases.
				string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "isManaged");
				if (attributeValue != null)
				{
					bool parsedValue;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attributeValue, out parsedValue))
					{
						instance.IsManaged = parsedValue;
					}
					else
					{
						// Wrong data format. Writing warning and skipping this invalid value.
						// '{0}' is an invalid value for the '{1}' attribute of the '{2}' element. The default value '{3}' is used and this may change the meaning of the model.
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isManaged", typeof(bool), attributeValue);
					}
				}
			}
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
				// The tag match is exact and case-sensitive, but it uses current-culture
				// comparison rather than ordinal. Only the base tag creates a NavigationalProperty
				// directly; any other tag is tried against the derived-class table.
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on first miss and reused for the rest of the run. It is
					// cleared only by Reset.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;
					// A tag that is unknown to both the base and the derived table returns null.
					// The caller then decides whether it is an unexpected element.
					if (derivedClasses.TryGetValue(localName, out derivedClassInfo) &&
						derivedClassInfo != null)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						NavigationalPropertySerializer derivedSerializer = serializer as NavigationalPropertySerializer;
						// The derived serializer is assumed to derive from
						// NavigationalPropertySerializer. If it does not, the "as" cast yields
						// null and this call throws.
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}

		/// <summary>
		/// Creates a model element based on the xml tag name
		/// </summary>
		/// <param name="serializationContext">The serialization state.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition where the element is created.</param>
		/// <returns>
		/// The created model element.
		/// </returns>
		/// <remarks>
		/// This method assumes the reader is positioned on an Element node and
		/// does not do any input validation.
		///
		/// This method does not read to the next element.
		/// </remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instantiate a domain element to read the data into.
			string id = reader.GetAttribute("Id");
			try
			{
				Guid newId;
				// An empty or absent Id does not fail the load. A fresh Guid is generated and a
				// warning is logged, so each load of such a file gives the element a different
				// identity.
				if (string.IsNullOrEmpty(id))
				{
					newId = Guid.NewGuid();

					// If we can't read an ID, silently generate one in the 1.0 implementation for backwards compat
					// '{0}' element was missing its required 'Id' attribute. This model element has been assigned a new unique identifier.
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
				}
				else
				{
					// The Guid constructor throws FormatException or OverflowException for
					// malformed text. These are caught below, and the method returns null without
					// creating an element.
					newId = new Guid(id);
				}

				return new NavigationalProperty(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, newId));
			}
			catch (ArgumentNullException)
			{
				// Invalid identifier - the specified string is not a guid
				// '{0}' is an invalid value for the '{1}' attribute of the '{2}' element. The default value '{3}' is used and this may change the meaning of the model.
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				// Invalid format - the identifier was not in a recognized format
				// '{0}' is an invalid value for the '{1}' attribute of the '{2}' element. The default value '{3}' is used and this may change the meaning of the model.
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				// Invalid length - the specified identifier was the wrong length
				// '{0}' is an invalid value for the '{1}' attribute of the '{2}' element. The default value '{3}' is used and this may change the meaning of the model.
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}

			// Reached only after an invalid Id has been reported. A null result tells the caller
			// that no element was created for this XML node.
			return null;
		}

		#endregion

		#region ConstructDerivedClasses
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Current-culture comparison matches the lookups in TryCreateInstance, so the keys are
			// found under the same rules that are used to test them.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(NavigationalProperty.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					Type classType = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are left out of the
					// creation table.
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer =
							serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string derivedXmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedXmlTagName))
							{
								// Dictionary.Add throws ArgumentException if two subclasses share
								// a tag. Tags must therefore be unique across the whole descendant
								// hierarchy.
								this.derivedClasses.Add(derivedXmlTagName, derivedClass);
							}
						}
					}
				}
			}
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
				// A reference element is accepted only under the moniker tag, never under the
				// element tag. An element tag here yields null.
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(
						serializationContext,
						reader,
						sourceRolePlayer,
						relDomainClassId,
						partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) &&
						derivedClassInfo != null)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						NavigationalPropertySerializer derivedSerializer = serializer as NavigationalPropertySerializer;
						// The derived serializer is cast with "as" and then used without a null
						// check. It must derive from this serializer type for this call to work.
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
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
			// Without a name the reference cannot be resolved. A warning is logged, null is
			// returned, and the link is dropped from the model.
			if (string.IsNullOrEmpty(monikerName))
			{
				// '{0}' element was missing its required '{1}' attribute. The model may be incomplete.
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// relDomainClassId must identify a relationship whose serializer is a
			// DomainRelationshipXmlSerializer. Otherwise relSerializer is null and the next line
			// throws.
			DomainRelationshipXmlSerializer relSerializer =
				serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;

			// Resolution is deferred: the moniker holds the name and the expected target class,
			// and it is bound to the actual element later by the moniker resolver.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, NavigationalProperty.DomainClassId, monikerName, partition.Store);

			// Record attributes for the location info provider
			moniker.Location = serializationContext.Location;
			// Line info is available only from readers that implement IXmlLineInfo. With other
			// readers the moniker keeps its default line and column.
			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				moniker.Line = xmlLineInfo.LineNumber;
				moniker.Column = xmlLineInfo.LinePosition;
			}

			return moniker;
		}

		#endregion

		#region ConstructDerivedClassMonikers
		private void ConstructDerivedClassMonikersLookupTable(
			SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(NavigationalProperty.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = baseClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					DomainClassXmlSerializer derivedSerializer =
						serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string derivedXmlTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedXmlTagName))
						{
							// Abstract descendants are included here because a reference may be
							// typed as an abstract class. Duplicate moniker tags make Add throw.
							this.derivedClassMonikers.Add(derivedXmlTagName, derivedClass);
						}
					}
				}
			}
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

			// The relationship serializer produces the reference text, so writing and
			// MonikerizeReference on load must use the same naming scheme for round-trips to
			// resolve.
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

			// Namespace declarations and dslVersion are written only when this element is the
			// document root, which is signalled by non-null rootElementSettings.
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

			// Write Element Id
			writer.WriteAttributeString(
				"Id",
				element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			//Write out properties stored as attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for root elements, and only if the attribute writing
			// above has not failed.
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

		/// <summary>
		/// Writes out the properties as attributes based on the metadata loaded into
		/// the serializer.
		/// It will log any error or warning messages to the serializationContext
		/// passed in.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			//Write out base class properties.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// The "as" cast gives null for other element types, and the property reads below would
			// then throw.
			NavigationalProperty instance = element as NavigationalProperty;

			//Write Property IsDependent of type System.Boolean
			if (!serializationContext.Result.Failed)
			{
				bool value = instance.IsDependent;
				// A failure during conversion is recorded in the context. It also suppresses this
				// attribute and every later write in the method.
				string serializedValue = SerializationUtilities.GetString<bool>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "isDependent", serializedValue);
				}
			}

			//Write Property IsManaged of type System.Boolean
			if (!serializationContext.Result.Failed)
			{
				bool value = instance.IsManaged;
				string serializedValue = SerializationUtilities.GetString<bool>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "isManaged", serializedValue);
				}
			}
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

			NavigationalProperty instance = element as NavigationalProperty;

			// The qualified name is built from the Name of this element and the path of its
			// containing domain class. Renaming either one changes every key that refers to it.
			string elementName = instance.Name;
			string containerRef = null;
			// The owning DomainClass is the container. A property with no owner produces a
			// root-style "/Name".
			ModelElement domainClassEmbedder = instance.DomainClass;

			if (domainClassEmbedder != null)
			{
				DomainClassXmlSerializer serializer =
					directory.GetSerializer(domainClassEmbedder.GetDomainClass().Id);
				containerRef = serializer.CalculateQualifiedName(directory, domainClassEmbedder);
			}

			// An unowned property, or an owner with no qualified name, gives "/Name". For example,
			// a property named Orders would give "/Orders".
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

			NavigationalProperty instance = element as NavigationalProperty;
			// The qualifier is taken from the owning domain class. A property with no owner
			// returns the empty string, meaning no root prefix.
			ModelElement domainClassEmbedder = instance.DomainClass;

			if (domainClassEmbedder != null)
			{
				DomainClassXmlSerializer serializer =
					directory.GetSerializer(domainClassEmbedder.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, domainClassEmbedder);
			}

			return string.Empty;
		}
		#endregion

		#endregion
	}
}
