using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Serialization;
using Microsoft.VisualStudio.Modeling.Diagrams;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// This is the base serializer class for EntityDiagramsDiagram instances.
	/// </summary>
	/// <remarks>
	/// This class provides the outsourced serialization methods for EntityDiagramsDiagram static instances.
	/// Custom serialization behavior can go on EntityDiagramsDiagramSerializer class.
	/// </remarks>
	public abstract class EntityDiagramsDiagramSerializerBase : DiagramSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#region Constructor and finalizer

		/// <summary>
		/// Constructor for serialization helper classes.
		/// </summary>
		protected EntityDiagramsDiagramSerializerBase()
			: base()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Resets the serializer context.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cached per serializer; clearing them here forces a rebuild on
			// the next lookup, so descendants added to the directory after a reset are seen.
			base.Reset();
			// Reset DerivedClasses dictionaries
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Deserialization methods
		/// <summary>
		/// Gets the XML tag name used to match this type.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "entityDiagramsDiagram";
			}
		}

		/// <summary>
		/// Gets the XML tag name used to match the moniker for this type.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An empty moniker tag means this diagram kind is never referenced by moniker;
				// ConstructDerivedClassMonikersLookupTable skips serializers whose tag is empty,
				// so only derived kinds with their own tag can be found there.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the attribute name used to match this type's moniker in the enclosing reference.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Deserializes a stream and and recontructs the relevant member values of the 
		/// EntityDiagramsDiagram being deserialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of the object being deserialized.</param>
		/// <param name="reader">XmlReader positioned on the start tag of the element to read from.</param>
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

			// read the properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// read elements if any
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);

				// Extensions come first among the children, matching the order used by Write,
				// which emits extensions before the nested elements.
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);

					// the child can't handle the element it's meant to, lets try our parents
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Moves the reader past this element's end tag (or the empty element) so the caller
			// continues at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the attributes from the serialized data corresponding to the properties and deserializes them into
		/// the appropriate member values of the EntityDiagramsDiagram being deserialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of the object being deserialized.</param>
		/// <param name="reader">XmlReader positioned on the start tag of the element to read from.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// The cast is not checked; a non-EntityDiagramsDiagram element would throw at the
			// first property set.
			EntityDiagramsDiagram _entityDiagramsDiagram = element as EntityDiagramsDiagram;
			if (!serializationContext.Result.Failed)
			{
				string updatedFillColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "fillColor");
				if (updatedFillColor != null)
				{
					Color fillColor;
					// A value that cannot be converted is reported as ignored and the property
					// keeps its current value, rather than failing the whole load.
					if (SerializationUtilities.TryGetValue<Color>(serializationContext, updatedFillColor, out fillColor))
					{
						_entityDiagramsDiagram.FillColor = fillColor;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "fillColor", typeof(Color), updatedFillColor);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string updatedTextColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "textColor");
				if (updatedTextColor != null)
				{
					Color textColor;
					if (SerializationUtilities.TryGetValue<Color>(serializationContext, updatedTextColor, out textColor))
					{
						_entityDiagramsDiagram.TextColor = textColor;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "textColor", typeof(Color), updatedTextColor);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				string updatedIsDefault = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "isDefault");
				if (updatedIsDefault != null)
				{
					Boolean isDefault;
					if (SerializationUtilities.TryGetValue<Boolean>(serializationContext, updatedIsDefault, out isDefault))
					{
						_entityDiagramsDiagram.IsDefault = isDefault;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "isDefault", typeof(Boolean), updatedIsDefault);
					}
				}
			}
		}

		/// <summary>
		/// Reads the child elements from the serialized data and deserializes them into the appropriate member values of the EntityDiagramsDiagram being deserialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of the object being deserialized.</param>
		/// <param name="reader">XmlReader positioned on the start tag of the element to read from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Creates an instance of EntityDiagramsDiagram, or of a derived class, from the current element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>The created instance, or null if the element is not recognized.</returns>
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;

				// try create the instance from this serializer, in case this serializer is a derived serializer
				if (String.Compare(nodeName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct a lookup table that should contain all the derived classes 
					// Initialized the lookup table for derived classes if necessary
					if (this.derivedClasses == null)
					{
						// Initialized the lookup table for derived classes
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// see if we get back a domain class info
					DomainClassInfo derivedClassInfo = null;
					// A tag absent from the table leaves modelElement null, which tells the caller
					// the element is not recognised rather than raising an error.
					if (this.derivedClasses.TryGetValue(nodeName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// The cast yields null if the serializer registered for the derived class
						// does not derive from this base, and the next line would then throw.
						EntityDiagramsDiagramSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as EntityDiagramsDiagramSerializerBase;
						modelElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return modelElement;
		}
		
		/// <summary>
		/// Create the instance of the EntityDiagramsDiagram instance from the node information.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>An instance of an object created to represent the serialized data</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			EntityDiagramsDiagram instance = new EntityDiagramsDiagram(partition);
			return instance;
		}

		/// <summary>
		/// Builds a lookup table keyed by the derived classes XmlTagName.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// The table is built once per serializer and cleared by Reset; tags are compared with
			// the current culture, matching the String.Compare in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// for each of the derived classes...
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EntityDiagramsDiagramBase.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDescendants)
				{
					// if that class is abstract in the model, then we don't want to look for it as a serialized class
					Type derivedClassType = derivedClassInfo.ImplementationClass;
					// Abstract classes cannot be created from XML, so their tags are left out of
					// the creation table.
					if (!derivedClassType.IsAbstract)
					{
						// if we were able to construct the serializer...
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (derivedSerializer != null)
						{
							// we can index it by its XmlTagName
							string derivedClassXmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassXmlTagName))
							{
								// Add throws if two concrete descendants share the same
								// XmlTagName, so each derived diagram kind needs a distinct tag.
								this.derivedClasses.Add(derivedClassXmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Creates a moniker for EntityDiagramsDiagram, or for a derived class, from the current element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The rolePlayer from which we are getting the moniker</param>
		/// <param name="relDomainClassId">the relationship class type from which we are getting the moniker</param>
		/// <param name="partition">Partition</param>
		/// <returns>The created moniker, or null if the element is not recognized.</returns>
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string nodeName = reader.LocalName;

				// try create the instance from this serializer, in case this serializer is a derived serializer
				if (String.Compare(nodeName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct a lookup table that should contain all the derived classes 
					// Initialized the lookup table for derived classes if necessary
					if (this.derivedClassMonikers == null)
					{
						// Initialized the lookup table for derived classes
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// see if we get back a domain class info
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(nodeName, out derivedClassInfo) && derivedClassInfo != null)
					{
						EntityDiagramsDiagramSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as EntityDiagramsDiagramSerializerBase;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create the Moniker instance of the EntityDiagramsDiagram instance in the memory, you hook up the target model here.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The rolePlayer from which we are getting the moniker</param>
		/// <param name="relDomainClassId">the relationship class type from which we are getting the moniker</param>
		/// <param name="partition">Partition</param>
		/// <returns>An instance of an object created to represent the serialized data</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// If you have one instance MonikerTagName specified, the generated serializer cannot be reused to serialize any other instances.
			// This default version is not supported, please put the custom serialization behavior in EntityDiagramsDiagramSerializer
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds a lookup table keyed by the derived classes MonikerTagName.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory instance.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the creation table, abstract descendants are kept here, because a moniker
			// refers to an existing element rather than creating one.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// for each of the derived classes...
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EntityDiagramsDiagramBase.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDescendants)
				{
					// if we were able to construct the serializer...
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedSerializer != null)
					{
						// we can index it by its MonikerXmlTagName
						string derivedClassMonikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedClassMonikerTagName))
						{
							// Add throws on a duplicate moniker tag among descendants.
							this.derivedClassMonikers.Add(derivedClassMonikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Serialization methods

		/// <summary>
		/// Reports that a EntityDiagramsDiagram cannot be written as a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The ModelElement for which to calculate a moniker. </param>
		/// <param name="writer">The stream of data returned from the serialization process.</param>
		/// <param name="sourceRolePlayer">The rolePlayer from which we are getting the moniker</param>
		/// <param name="relSerializer">The relationship serializer for the relationship class type from which we 
		/// are getting the moniker.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// MonikerTagName of each custom generated diagram is different so this instance of serializer
			// cannot be reused for all serializations.
			EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EntityDiagramsDiagram");
		}

		/// <summary>
		/// Outsourced Write method that serializes a EntityDiagramsDiagram.
		/// </summary>
        /// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The EntityDiagramsDiagram serialized</param>
		/// <param name="writer">The stream of data returned from the serialization process.</param>
		/// <param name="rootElementSettings">The root element settings if the passed in element is serialized as a root element in the XML.</param>
		/// <remarks>
		/// We want the opportunity through the outsourced Write method to intercept the call and provide our dynamic serialization/deserialization
		/// support for this type.
		/// 
		/// 1) Process the EntityDiagramsDiagram class.
		/// </remarks>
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

			// write the XML start tag for this element
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null)
			{
				// store dslVersion if the version has been set
				if (rootElementSettings.Version != null)
				{
					// ToString(4) always writes all four version parts, e.g. 1.0.0.0.
					writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
				}
			}

			// write the properties
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for root elements, while Read looks for them on every
			// element with children.
			if (rootElementSettings != null)
			{
				// serialize type extensions
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
				}
			}

			// write the nested elements if any data required to write
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// write the XML end tag for this element
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the properties corresponding to attributes to the serialized data stream.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The EntityDiagramsDiagram serialized</param>
		/// <param name="writer">The stream of data returned from the serialization process.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			EntityDiagramsDiagram _entityDiagramsDiagram = element as EntityDiagramsDiagram;
			if (!serializationContext.Result.Failed)
			{
				Color value = _entityDiagramsDiagram.FillColor;
				string currentFillColor = SerializationUtilities.GetString<Color>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// The default is compared as the serialized string, so "Gainsboro" here must
					// match what GetString produces for the default fill colour; a mismatch would
					// write the attribute on every save. The attribute is omitted when it equals
					// that default unless the context asks for defaults to be written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(currentFillColor, "Gainsboro") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "fillColor", currentFillColor);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				Color value = _entityDiagramsDiagram.TextColor;
				string currentTextColor = SerializationUtilities.GetString<Color>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// Same rule as fill colour: "Black" is skipped unless defaults are requested,
					// so a loaded file without textColor must end up with Black from the model's
					// own default, not from this reader.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(currentTextColor, "Black") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "textColor", currentTextColor);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				Boolean value = _entityDiagramsDiagram.IsDefault;
				string currentIsDefault = SerializationUtilities.GetString<Boolean>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// Unlike the colours, isDefault has no default check and is always written
					// whenever serialization has not failed.
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "isDefault", currentIsDefault);
				}
			}
		}

		/// <summary>
		/// Writes the child elements to the serialized data stream. 
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">The EntityDiagramsDiagram serialized</param>
		/// <param name="writer">The stream of data returned from the serialization process.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculates a<see cref="String"/> representing the reference to the specified instance.  This value
		/// can be used to immediately retrieve the object in the model if it has already been loaded or
		/// it can be loaded later.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element for which to calculate the qualified name.</param>
		/// <returns>A<see cref="String"/> representing the reference.</returns>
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

			EntityDiagramsDiagram _entityDiagramsDiagram = element as EntityDiagramsDiagram;
			// If we have an embedding parent, let the serializer for the embedding parent determine the qualifier.
			ModelElement embeddingRolePlayer = DomainClassInfo.FindEmbeddingElement(_entityDiagramsDiagram);
			if (embeddingRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingRolePlayer.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, embeddingRolePlayer);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Calculates a<see cref="String"/> representing the qualifier for the MonikerTagName for the moniker of the specified instance.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element for which to get the moniker qualifier</param>
		/// <returns>A<see cref="String"/> representing the qualifier name for the MonikerTagName</returns>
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

			EntityDiagramsDiagram _entityDiagramsDiagram = element as EntityDiagramsDiagram;
			// If we have an embedding parent, let the serializer for the embedding parent get the monikerQualifier.
			ModelElement embeddingRolePlayer = DomainClassInfo.FindEmbeddingElement(_entityDiagramsDiagram);
			if (embeddingRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(embeddingRolePlayer.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, embeddingRolePlayer);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
	}

	/// <summary>
	/// This is the XML serializer subclass for EntityDiagramsDiagram instances.
	/// </summary>
	/// <remarks>
	/// This subclass of the base serializer class provides the plugged-in methods for EntityDiagramsDiagram static instances.
	/// </remarks>
	public class EntityDiagramsDiagramSerializer : EntityDiagramsDiagramSerializerBase
	{
	}
}
