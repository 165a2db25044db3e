using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Telerik.Data.Dsl
{
	#region ClassShapeSerializerBase class
	/// <summary>
	/// Serializer for ClassShape. The shape id and the fill, outline and text colors are serialized
	/// as attributes of the classShape element. Colors with default values are omitted unless
	/// optional properties with default values are requested.
	/// </summary>
	public abstract class ClassShapeSerializerBase : CompartmentShapeSerializer
	{
		#region Member variables
		/// <summary>
		/// XML tag name-to-DomainClassInfo lookup table for derived classes of ClassShape 
		/// (the Key is XmlTagName)
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Moniker tag name-to-DomainClassInfo lookup table for derived classes of ClassShape 
		/// (the Key is MonikerTagName)
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructors
		/// <summary>
		/// Protected constructor.
		/// </summary>
		protected ClassShapeSerializerBase()
			: base()
		{
		}
		#endregion

		#region Read methods
		/// <summary>
		/// Reset serializer state
		/// </summary>
		public override void Reset()
		{
			// Dropping both lookup tables makes them rebuild on next use, so serializers
			// registered after a reset are picked up by tag name.
			base.Reset();

			// Clear name-to-type lookup table
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// XML element tag name of the class shape element
		/// </summary>
		public override string XmlTagName
		{
			// Must match the tag that Write emits, or TryCreateInstance will not recognise shapes
			// this serializer wrote.
			get { return @"classShape"; }
		}

		/// <summary>
		/// XML element tag name used to find expected child moniker elements (if any)
		/// </summary>
		public override string MonikerTagName
		{
			// Moniker elements carry this tag; TryCreateMonikerInstance compares it with the
			// reader's local name to pick this serializer over a derived one.
			get { return @"classShapeMoniker"; }
		}

		/// <summary>
		/// XML attribute name holding the moniker of the element
		/// </summary>
		public override string MonikerAttributeName
		{
			// Holds the shape's Guid in "D" form on both the shape element and its moniker
			// element, so references resolve by plain string match.
			get { return @"Id"; }
		}

		/// <summary>
		/// Deserialize the class shape element and all its children.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="reader">XmlReader used for deserialization</param>
		/// <remarks>Deserializes this element and all the children recursively</remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Validate arguments
			// Arguments are checked before any reader movement, so a bad call never leaves the
			// reader partly advanced.
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Read properties serialized as attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// An empty element has no children, and SkipToFirstChild would move past it into the
			// next sibling, so child reading is skipped.
			if ((serializationContext.Result.Failed == false) && (reader.IsEmptyElement == false))
			{
				// Extensions are read first because they are expected as the first children; the
				// loop below then handles the rest in any order.
				SerializationUtilities.SkipToFirstChild(reader);

				// Read extensions
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// Read all other expected elements if present
				while ((serializationContext.Result.Failed == false)
					&& (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
				{
					// ReadElements advances the reader past any child it recognises; if the reader
					// still sits on an element afterwards, nothing matched it.
					ReadElements(serializationContext, element, reader);
					if ((serializationContext.Result.Failed == false)
						&& (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
					{
						// Not matched as expected child element, skip unknown element
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// Skipping the unknown element keeps the loop moving; without it the same
						// element would be offered to ReadElements forever.
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// Leaves the reader after this element's end tag so the caller's loop continues with
			// the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Restore class shape properties stored as XML attributes.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="reader">XML Reader used for deserialization</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base attributes are read first; a failure there stops the color reads below through
			// the Result.Failed checks.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			ClassShape classShape = element as ClassShape;

			// Each color is guarded on its own, so a failure while reading one attribute stops the
			// later ones but keeps values already set.
			if (serializationContext.Result.Failed == false)
			{
				string attrValueFillColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(
					serializationContext, element, reader, "fillColor");
				// An absent attribute leaves the property at the shape's current value; the writer
				// omits colors equal to their default, so absence is normal.
				if (attrValueFillColor != null)
				{
                    Color newValue;
					// A value that does not parse as a Color is reported and ignored rather than
					// failing the whole load.
					if (SerializationUtilities.TryGetValue(serializationContext, attrValueFillColor, out newValue))
					{
						classShape.FillColor = newValue;
					}
					else
					{
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
                            serializationContext, reader, "fillColor", typeof(Color), attrValueFillColor);
					}
				}
			}

			// Same pattern as fillColor: absent keeps the current value, unparsable is reported
			// and skipped.
			if (serializationContext.Result.Failed == false)
			{
				string attrValueOutlineColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(
					serializationContext, element, reader, "outlineColor");
				if (attrValueOutlineColor != null)
				{
                    Color newValue;
					if (SerializationUtilities.TryGetValue(serializationContext, attrValueOutlineColor, out newValue))
					{
						classShape.OutlineColor = newValue;
					}
					else
					{
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
                            serializationContext, reader, "outlineColor", typeof(Color), attrValueOutlineColor);
					}
				}
			}

			// Same pattern as fillColor for the text color.
			if (serializationContext.Result.Failed == false)
			{
				string attrValueTextColor = EntityDiagramsSerializationHelper.Instance.ReadAttribute(
					serializationContext, element, reader, "textColor");
				if (attrValueTextColor != null)
				{
                    Color newValue;
					if (SerializationUtilities.TryGetValue(serializationContext, attrValueTextColor, out newValue))
					{
						classShape.TextColor = newValue;
					}
					else
					{
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(
                            serializationContext, reader, "textColor", typeof(Color), attrValueTextColor);
					}
				}
			}
		}

		/// <summary>
		///  Read ClassShape element child elements
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="reader">XmlReader used for deserialization</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// ClassShape adds no child elements of its own; the override keeps the hook for
			// derived serializers.
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Try to create an instance of ClassShape or a derived type, given its serialization in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="reader">XmlReader used for deserialization</param>
		/// <param name="partition">The partition / namespace of the new element</param>
		/// <returns>The new element - if successfull; null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Validate arguments
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			// Stays null when the reader is not on an element or the tag belongs to no known shape
			// class, telling the caller to try another serializer.
			ModelElement newElement = null;
			if ((serializationContext.Result.Failed == false)
				&& (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
			{
				String localName = reader.LocalName;
				// The exact tag of this class is handled here; any other tag may belong to a
				// concrete class derived from ClassShape.
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Serializer Base XML tag name for this serializer
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
					{
						// Built lazily on first unknown tag and kept until Reset, so the
						// descendant walk runs once per session.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// A tag missing from the table yields null, which the caller treats as "not a
					// ClassShape".
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) == true)
					{
						if (derivedClass != null)
						{
							// Creation is delegated to the derived class's own serializer so its
							// CreateInstance builds the right type.
							ClassShapeSerializerBase derivedClassSerializer =
								serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassShapeSerializerBase;
							newElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return (newElement);
		}

		/// <summary>
		/// Create an instance of the element being read in.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="reader">XmlReader used for deserialization</param>
		/// <param name="partition">The partition / namespace of the new element</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The Id attribute becomes the new element's Guid, so references written as this Guid
			// resolve to the loaded shape.
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing or empty Id gets a fresh Guid and a warning, so the shape still loads,
				// though monikers written with an old Id will not find it.
				if (String.IsNullOrEmpty(idString))
				{
					id = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Throws FormatException or OverflowException for text that is not a Guid;
					// those are caught below and reported.
					id = new Guid(idString);
				}
				return new ClassShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
			}

			catch (ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, "Id", typeof(Guid), idString);
			}
			// Reached only after an invalid Id was reported; null means no element was created.
			return null;
		}

        /// <summary>
        /// Constructs DerivedClasses name-to-DomainClassInfo lookup table.
        /// </summary>
        /// <param name="serializationContext">The connection to the current serialization session</param>
        /// <param name="domainDataDirectory">The domain data directory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Tag comparison uses the current culture, as does the base-tag check in
			// TryCreateInstance, so both lookups agree.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(ClassShapeBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = rootDomainClass.AllDescendants;

			if (allDescendants != null)
			{
				foreach (DomainClassInfo dci in allDescendants)
				{
					Type domainClassImplementationType = dci.ImplementationClass;
					// Abstract classes are left out because they cannot be instantiated from XML.
					if (domainClassImplementationType.IsAbstract == false)
					{
						// We only want to add the concrete classes - don't expect to instantiate abstract classes
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dci.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (String.IsNullOrEmpty(xmlTagName) == false)
							{
								// Add throws on a duplicate key, so two concrete descendants may
								// not share one XML tag name.
								this.derivedClasses.Add(xmlTagName, dci);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Write methods
		/// <summary>
		/// Try to create an instance of the Moniker element for ClassShape or a derived type, 
		/// given its serialization in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="reader">XmlReader used for deserialization</param>
		/// <param name="sourceRolePlayer">The source element - also known as the RoleA or "whole" role of the relationship.</param>
		/// <param name="relDomainClassId">Role name we're looking for</param>
		/// <param name="partition">The partition / namespace of the new element.</param>
		/// <returns>The new moniker, if successfull; null otherwise</returns>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			#region Validate arguments
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (reader == null)
				throw new ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			Moniker newMoniker = null;
			if ((serializationContext.Result.Failed == false)
					&& (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
			{
				String localName = reader.LocalName;
				// The exact moniker tag of this class is handled here; other tags are looked up
				// among derived classes.
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Serializer Base XML tag name for this serializer
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						// Built lazily like the element table and cleared by Reset.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) == true)
					{
						if (derivedClass != null)
						{
							ClassShapeSerializerBase derivedClassSerializer =
								serializationContext.Directory.GetSerializer(derivedClass.Id) as ClassShapeSerializerBase;
							// The derived serializer builds the moniker so it carries that class's
							// own key rules.
							newMoniker = derivedClassSerializer.CreateMonikerInstance(
								serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return (newMoniker);
		}

		/// <summary>
		/// Create instance of ClassShape moniker.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="reader">XmlReader used for deserialization</param>
		/// <param name="sourceRolePlayer">The source element - also known as the RoleA or "whole" role of the relationship.</param>
		/// <param name="relDomainClassId">Relationship domain class ID.</param>
		/// <param name="partition">The partition / namespace of the new element.</param>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// An empty attribute is treated like a missing one: the moniker cannot be resolved, so
			// it is reported and null returned.
			string id = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext,
							sourceRolePlayer, reader, MonikerAttributeName);
			if (String.IsNullOrEmpty(id))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(
					serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				// Parsing and reformatting as "D" makes the key match what CalculateQualifiedName
				// writes, e.g. braces or upper-case hex in the file still resolve.
				Guid monikerForClass = new Guid(id);
				id = monikerForClass.ToString(@"D", CultureInfo.CurrentCulture);
				// The key names ClassShapeBase as the target class, so resolution looks among
				// ClassShape elements and their descendants.
				Moniker moniker = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(id, relDomainClassId, ClassShapeBase.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are attached only when the reader tracks them, so a failed
				// resolution can point at the file position.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(
					serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
		}

        /// <summary>
        /// Constructs DerivedClassMonikers name-to-DomainClassInfo lookup table.
        /// </summary>
        /// <param name="serializationContext">The connection to the current serialization session</param>
        /// <param name="domainDataDirectory">The domain data directory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are kept here, since a moniker only
			// names a target and creates nothing.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(ClassShapeBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = rootDomainClass.AllDescendants;

			if (allDescendants != null)
			{
				foreach (DomainClassInfo dci in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dci.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						if (String.IsNullOrEmpty(xmlTagName) == false)
						{
							// Add throws on a duplicate key, so moniker tag names must be unique
							// across descendants.
							this.derivedClassMonikers.Add(xmlTagName, dci);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker element for the given element.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="writer">XmlWriter used for serialization</param>
		/// <param name="sourceRolePlayer">Relationship role A player (whole shape of the part-whole relatioship)</param>
		/// <param name="relSerializer">Relationship dertermining moniker role</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element,
			XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Validate arguments
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion

			// The written Id is the Guid in "D" form, the same form CreateMonikerInstance rebuilds
			// when reading.
			String qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer,
				MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes an element
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="writer">XmlWriter used for serialization</param>
		/// <param name="rootElementSettings">Root element settings (schema targetnamespace, version). Non-null when the element is written as the root of a document,
		/// null if the element is part of a larger document as a subelement.</param>
		/// <remarks>Serializes this element and all the children recursively</remarks>
		public override void Write(SerializationContext serializationContext, ModelElement element,
			XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Validate arguments
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			// If we are a root element, write out the schema namespaces
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Only the root element carries the schema namespace and the domain model
				// namespace declarations.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null)
			{
				if (rootElementSettings.Version != null)
				{
					writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));
				}
			}

			// Id is written for every shape, root or not, because monikers and CreateInstance
			// depend on it.
			writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", System.Globalization.CultureInfo.CurrentCulture));

			// Write properties serialized as attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write extensions
			if ((rootElementSettings != null) && (serializationContext.Result.Failed == false))
			{
				// Extensions are written only for a root element, while Read accepts them on any
				// shape element.
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write additional child elements
			if (serializationContext.Result.Failed == false)
				WriteElements(serializationContext, element, writer);

			// Always closes the element, even after a failure, so the writer's nesting stays
			// balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write ClassShape propeties to the current XML file element attributes.
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="writer">XmlWriter used for serialization</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Base attributes come first; a failure there suppresses all color attributes below.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			ClassShape classShape = element as ClassShape;

			// FillColor
			if (serializationContext.Result.Failed == false)
			{
                Color currentValue = classShape.FillColor;
				string attrValueFillColor = SerializationUtilities.GetString(
					serializationContext, currentValue);
				if (!serializationContext.Result.Failed)
				{
					// The value is compared as text in its serialized form; only a value equal to
					// the default string is left out unless defaults are requested.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
							(String.CompareOrdinal(attrValueFillColor, "44, 177, 68") != 0))
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
							serializationContext, element, writer,
							"fillColor", attrValueFillColor);
					}
				}
			}

			// OutlineColor
			if (serializationContext.Result.Failed == false)
			{
                Color currentValue = classShape.OutlineColor;
				string attrValueOutlineColor = SerializationUtilities.GetString(
					serializationContext, currentValue);
				if (!serializationContext.Result.Failed)
				{
					// The outline color uses the same default string as the fill color.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
							(String.CompareOrdinal(attrValueOutlineColor, "44, 177, 68") != 0))
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
							serializationContext, element, writer,
							"outlineColor", attrValueOutlineColor);
					}
				}
			}

			// TextColor
			if (serializationContext.Result.Failed == false)
			{
                Color currentValue = classShape.TextColor;
				string attrValueTextColor = SerializationUtilities.GetString(
					serializationContext, currentValue);
				if (!serializationContext.Result.Failed)
				{
					// The text color default is compared by its serialized name rather than a
					// number triple.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
							(String.CompareOrdinal(attrValueTextColor, "White") != 0))
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
							serializationContext, element, writer,
							"textColor", attrValueTextColor);
					}
				}
			}
		}

		/// <summary>
		/// Serializes an element elements
		/// <remarks>Serializes this element's class elements and other sub-elements, if any exist.</remarks>
		/// </summary>
		/// <param name="serializationContext">The connection to the current serialization session</param>
		/// <param name="element">Model element</param>
		/// <param name="writer">XmlWriter used for serialization</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// ClassShape writes no child elements of its own; derived serializers may add them
			// here.
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculate the qualified name for the moniker for the given element.
		/// </summary>
		/// <param name="directory">The type to XML serializer lookup</param>
		/// <param name="element">The element we need a moniker for</param>
		/// <returns>The qualified name for the given element</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate arguments
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// The Guid in "D" form is the moniker text; it needs no qualifier, so
			// GetMonikerQualifier returns an empty string.
			ClassShape elem = element as ClassShape;
			return elem.Id.ToString(@"D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Get the moniker qualifier for the given element.
		/// </summary>
		/// <param name="directory">The type to XML serializer lookup</param>
		/// <param name="element">The element we need a moniker for</param>
		/// <returns>The qualifier for a given element</returns>
		/// <remarks>The empty string is returned if there is no qualifier for the given element</remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate arguments
			if (directory == null)
				throw new ArgumentNullException("directory");
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// No qualifier exists, because the Guid alone is unique within the store.
			return string.Empty;
		}
		#endregion
	}
	#endregion
}
