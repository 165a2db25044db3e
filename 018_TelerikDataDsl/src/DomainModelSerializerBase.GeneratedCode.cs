namespace Telerik.Data.Dsl
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Xml;
	using System.Text;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Telerik.OpenAccess.Metadata;
    
	#endregion


    /// <summary>
    /// DomainModel serializer
    /// </summary>
    public abstract class DomainModelSerializerBase : DomainTypeSerializer
    {
		/// <summary>
		/// This maps XML tag names of non-abstract descendant classes to their class info. It is
		/// built lazily on the first unknown tag and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		/// <summary>
		/// This maps moniker tag names of descendant classes to their class info. It is built
		/// lazily and cleared by Reset. Unlike derivedClasses, abstract descendants are not
		/// filtered out.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Custom members
		/// <summary>
		/// Each Custom member below delegates to its Default counterpart. The public overrides
		/// route through these members, so behaviour can be changed here without touching the
		/// overrides.
		/// </summary>
		private string CustomCalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return DefaultCalculateQualifiedName(directory, element);
		}

		private void CustomConstructor()
		{
			DefaultConstructor();
		}

		private ModelElement CustomCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return DefaultCreateInstance(serializationContext, reader, partition);
		}

		private string CustomGetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return DefaultGetMonikerQualifier(directory, element);
		}

		private Moniker CustomCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return DefaultCreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		}

		private string CustomMonikerAttributeName
		{
			get { return DefaultMonikerAttributeName; }
		}

		private string CustomMonikerTagName
		{
			get { return DefaultMonikerTagName; }
		}

		private void CustomRead(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DefaultRead(serializationContext, element, reader);
		}

		private ModelElement CustomTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return DefaultTryCreateInstance(serializationContext, reader, partition);
		}

		private Moniker CustomTryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return DefaultTryCreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		}

		private void CustomWrite(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			DefaultWrite(serializationContext, element, writer, rootElementSettings);
		}

		private void CustomWriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			DefaultWriteMoniker(serializationContext, element, writer, sourceRolePlayer, relSerializer);
		}

		private string CustomXmlTagName
		{
			get { return DefaultXmlTagName; }
		}

		private void CustomReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			DefaultReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Read the metadata and settings elements using their own serializers
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Root model element as DomainModel</param>
		/// <param name="reader">XmlReader</param>
		private static void CustomReadPropertiesFromElements(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			// Reads consecutive child elements while their local names are "orm" or
			// "ModelSettings", in any order. It stops at the first other name and leaves the
			// reader positioned there, so the caller's child-element pass starts on that element.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
				case "orm":
					{
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// The MetadataContainer and ModelSettings values are read straight
							// from the reader, so no element text is captured. This placeholder is
							// the only value that reaches the ignored-value message.
							string value = "<null>";
							try
							{
								// The metadata serializer consumes the "orm" element from the
								// reader itself. Only InvalidOperationException and
								// NotImplementedException are turned into a warning, and any other
								// exception propagates to the caller.
								MetadataContainer newValue = MetadataXmlSerializer.Instance.DeserializeFromReader(reader);
								element.OpenAccessMetadata = newValue;
							}
							catch (InvalidOperationException)
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "orm", typeof(MetadataContainer), value);
							}
							catch (NotImplementedException)
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "orm", typeof(MetadataContainer), value);
							}
							finally
							{
								// This runs in finally so the reader always moves past the "orm"
								// element, whether deserialization succeeded or failed. Without
								// it, the while loop could see the same element again.
								SerializationUtilities.SkipToNextElement(reader);
							}
						}
						// Using continue re-tests the loop condition. That lets "orm" and
						// "ModelSettings" appear in either order, and a repeated element
						// overwrites the earlier value.
						continue;
					}
				case "ModelSettings":
					{
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							string value = "<null>";
							try
							{
								// A thrown exception leaves element.Settings with its previous
								// value, because the assignment below it is skipped.
								ModelSettings newValue = ModelSettingsSerializer.Deserialize(reader);
								element.Settings = newValue;
							}
							catch (InvalidOperationException)
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "ModelSettings", typeof(ModelSettings), value);
							}
							catch (NotImplementedException)
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "ModelSettings", typeof(ModelSettings), value);
							}
							finally
							{
								// This advance also runs in finally, so a broken settings element
								// can't stall the loop.
								SerializationUtilities.SkipToNextElement(reader);
							}
						}
						continue;
					}
				// Any other element name ends property reading without consuming that element.
				default:
					// Property not found.
					return;
				}
			}
		}

		/// <summary>
		/// Write the metadata and settings elements using their own serializers
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Root Model element being serialized.</param>
		/// <param name="writer">XmlWriter</param>
		private static void CustomWritePropertiesAsElements(SerializationContext serializationContext, DomainModel element, XmlWriter writer)
		{
			// Both properties are written through their own serializers, not as string element
			// content. The Custom reader above therefore has to accept exactly what these
			// serializers produce.
			if (!serializationContext.Result.Failed)
			{
				MetadataContainer value = element.OpenAccessMetadata;
				if (!serializationContext.Result.Failed)
				{
					// The meaning of the final true argument is defined by MetadataXmlSerializer.
					// Whatever it is, the output must stay readable by DeserializeFromReader in
					// CustomReadPropertiesFromElements.
					MetadataXmlSerializer.Instance.SerializeToWriter(value, writer, true);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				ModelSettings value = element.Settings;
				if (!serializationContext.Result.Failed)
				{
					// The element name passed here must match the "ModelSettings" case label in
					// the reader, or settings are not read back on load.
					ModelSettingsSerializer.Serialize(serializationContext, value, writer, "ModelSettings");
				}
			}
		}

		private void CustomWriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			DefaultWriteElements(serializationContext, element, writer);
		}
		#endregion

		#region Constructor
		/// <summary>
		/// DomainModelSerializerBase Constructor
		/// </summary>
		protected DomainModelSerializerBase()
		{
			CustomConstructor();
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of constructor.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private void DefaultConstructor()
		{
		}
		#endregion
		
        /// <summary>
        /// Reset the serializer
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // The lookup tables depend on the serializer directory and the domain data directory
            // in use, so they must be rebuilt after a reset.
            derivedClasses = null;
            derivedClassMonikers = null;
        }
		
		#region XmlTagName property
		/// <summary>
		/// XML Tag Name
		/// </summary>
		public override string XmlTagName
		{
			get
			{
				return CustomXmlTagName;
			}
		}
		
		/// <summary>
		/// XML Tag Name
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomXmlTagName.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private string DefaultXmlTagName
		{
			// This is the element name for the root in the saved file. Changing it breaks reading
			// of files written under the old name.
			[DebuggerStepThrough]
			get { return "DomainModel"; }
		}
		#endregion

		#region MonikerTagName property
		/// <summary>
		/// Moniker Tag Name
		/// </summary>
		public override string MonikerTagName
		{
			get
			{
				return CustomMonikerTagName;
			}
		}
		
		/// <summary>
		/// Moniker Tag Name
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomMonikerTagName.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private string DefaultMonikerTagName
		{
			// TryCreateMonikerInstance matches references by this tag name.
			[DebuggerStepThrough]
			get { return "DomainModelMoniker"; }
		}
		#endregion

		#region MonikerAttributeName property
		/// <summary>
		/// Moniker XML attribute name
		/// </summary>
		public override string MonikerAttributeName
		{
			get
			{
				return CustomMonikerAttributeName;
			}
		}
		
		/// <summary>
		/// Moniker XML attribute name
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomMonikerAttributeName.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private string DefaultMonikerAttributeName
		{
			// Moniker elements carry the referenced name in this attribute, for example
			// name="Model1".
			[DebuggerStepThrough]
			get { return "name"; }
		}
		#endregion

        #region Read methods
		/// <summary>
		/// Read serializer
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">Element to deserialize</param>
		/// <param name="reader">XmlReader</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
			CustomRead(serializationContext, element, reader);
        }
	
        /// <summary>
        /// Read serializer
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Element to deserialize</param>
        /// <param name="reader">XmlReader</param>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
        private void DefaultRead(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            if (serializationContext == null)
                throw new ArgumentNullException("serializationContext");

            if (element == null)
                throw new ArgumentNullException("element");

            if (reader == null)
                throw new ArgumentNullException("reader");

            // Attributes are read first, while the reader is still on the start tag. After
            // SkipToFirstChild, the attributes can no longer be reached.
            ReadPropertiesFromAttributes(serializationContext, element, reader);
            // An empty root element has no children to read. The reader is still advanced past it
            // by the final Skip.
            if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
            {
                SerializationUtilities.SkipToFirstChild(reader);
                EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                // Each pass lets ReadElements consume every element it recognises. An element left
                // over is reported and skipped, so one unknown element does not abort the whole
                // load.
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
            // This consumes the end tag, or the empty element itself, so the caller continues at
            // the next sibling.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Process XML element serialization
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="reader">XmlReader</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			CustomReadElements(serializationContext, element, reader);
		}
		
        /// <summary>
        /// Process XML element serialization
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="reader">XmlReader</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private void DefaultReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Read element contents
			base.ReadElements(serializationContext, element, reader);
			// If element is not a DomainModel, typedElement is null. The property and child
			// readers then dereference it as soon as they meet a matching element.
			DomainModel typedElement = element as DomainModel;

			if (!serializationContext.Result.Failed)
			{
				// Properties have to come before child collections. ReadPropertiesFromElements
				// stops at the first unrecognised name, and ReadChildElements takes over from that
				// point.
				ReadPropertiesFromElements(serializationContext, typedElement, reader);
			}
			// The reader may already sit on an end tag or at EOF after the property elements. In
			// that case there are no children to read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, typedElement, reader);
			}
		}
        #endregion
        
		#region Custom ElementSpecific Serializers
		

		#region ReadPropertiesFromElements
		
        /// <summary>
        /// Read property from XML element serialization
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Root model element as DomainModel</param>
        /// <param name="reader">XmlReader</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private static void ReadPropertiesFromElements(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			CustomReadPropertiesFromElements(serializationContext, element, reader);
		}
		
        /// <summary>
        /// Read property from XML element serialization
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Root model element as DomainModel</param>
        /// <param name="reader">XmlReader</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		private static void DefaultReadPropertiesFromElements(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			// This is the string-content variant, where each property's value is parsed from
			// element text by TryGetValue. ReadPropertiesFromElements calls the Custom variant,
			// which reads structured XML instead.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
				case "orm":
					{
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							string value;
							#region Read element contents
							// The element text is read and passed through TryGetValue. Text that
							// can't be converted is reported as ignored, and the property keeps
							// its current value.
							value = EntityDiagramsSerializationHelper.Instance.ReadElementContentAsString(serializationContext, element, reader);
							#endregion
							MetadataContainer newValue;
							if (SerializationUtilities.TryGetValue<MetadataContainer>(serializationContext, value, out newValue))
							{
								element.OpenAccessMetadata = newValue;
							}
							else
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "orm", typeof(MetadataContainer), value);
							}
							SerializationUtilities.SkipToNextElement(reader);
						}
						continue;
					}
				case "ModelSettings":
					{
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							string value;
							#region Read element contents
							value = EntityDiagramsSerializationHelper.Instance.ReadElementContentAsString(serializationContext, element, reader);
							#endregion
							ModelSettings newValue;
							if (SerializationUtilities.TryGetValue<ModelSettings>(serializationContext, value, out newValue))
							{
								element.Settings = newValue;
							}
							else
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "ModelSettings", typeof(ModelSettings), value);
							}
							SerializationUtilities.SkipToNextElement(reader);
						}
						continue;
					}
				default:
					// Property not found.
					return;
				}
			}
		}
		#endregion
		#region ReadChildElements


        /// <summary>
        /// Read child elements from XML element serialization
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Root model element as DomainModel</param>
        /// <param name="reader">XmlReader</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		private static void ReadChildElements(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			// The collection wrappers may appear in any order and may repeat. The first
			// unrecognised name returns control to DefaultRead, which reports and skips it.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					// A wrapper element such as <Comments> holds the items. SkipToFirstChild
					// enters it, the item reader stops at its end tag, and Skip steps past that
					// end tag.
					case "Comments":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDomainModelHasCommentsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "Types":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDomainModelHasTypesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "domainContext":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDomainModelHasDomainContextInstance(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "domainMethods":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDomainModelHasDomainMethodsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					case "domainMethodReturnShapes":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadDomainModelHasDomainMethodReturnShapesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					default:
						// No child element found for this element
						return;
				}
			}
		}
		#endregion

        #region ElementsToReadSpecific
		private static void ReadDomainModelHasCommentsInstances(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The Comment serializer is tried first for the short form, where the element is
				// the comment itself. It falls back to the relationship serializer for the full
				// form, where the element is the link.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Comment.DomainClassId);
				Comment child = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Comment;
				if (child != null)
				{
					// Adding to Comments creates the embedding link before the child's content is
					// read. The child is then already attached to the model while its own
					// serializer runs.
					element.Comments.Add(child);

					// We assume that the domain class name for every element
					// that derives from this class is different from all other
					// elements. Hence we don't pass relationshipDomainClassId.
					DomainClassXmlSerializer subSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					subSerializer.Read(serializationContext, child, reader);
				}
				else
				{
					Type expectedType = typeof(DomainModelHasComments);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DomainModelHasComments.DomainClassId) as DomainRelationshipXmlSerializer;
					DomainModelHasComments relChild = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainModelHasComments;
					if (relChild != null)
					{
						// A link of exactly the base relationship type should have been written in
						// short form. A message is recorded, but the link is still read.
						if (relChild.GetType() == expectedType)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DomainModelHasComments));
						}

						// The model role is set before Read so the relationship has its source
						// role player while its content and target are read.
						DomainRoleInfo.SetRolePlayer(relChild, DomainModelHasComments.DomainModelDomainRoleId, element);

						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainClassXmlSerializer relSubSerializer = serializationContext.Directory.GetSerializer(relChild.GetDomainClass().Id);
						relSubSerializer.Read(serializationContext, relChild, reader);
					}
					else
					{
						// Elements matching neither form are skipped silently, so the loop always
						// makes progress.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		private static void ReadDomainModelHasTypesInstances(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// This follows the same short-form-then-full-form pattern as comments, applied to
				// DomainType children.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainType.DomainClassId);
				DomainType child = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainType;
				if (child != null)
				{
					element.Types.Add(child);

					// We assume that the domain class name for every element
					// that derives from this class is different from all other
					// elements. Hence we don't pass relationshipDomainClassId.
					DomainClassXmlSerializer subSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					subSerializer.Read(serializationContext, child, reader);
				}
				else
				{
					Type expectedType = typeof(DomainModelHasTypes);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DomainModelHasTypes.DomainClassId) as DomainRelationshipXmlSerializer;
					DomainModelHasTypes relChild = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainModelHasTypes;
					if (relChild != null)
					{
						if (relChild.GetType() == expectedType)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DomainModelHasTypes));
						}

						DomainRoleInfo.SetRolePlayer(relChild, DomainModelHasTypes.DomainModelDomainRoleId, element);

						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainClassXmlSerializer relSubSerializer = serializationContext.Directory.GetSerializer(relChild.GetDomainClass().Id);
						relSubSerializer.Read(serializationContext, relChild, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		[SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadDomainModelHasDomainContextInstance(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			// Only one instance is allowed; if it already exists, skip the content.
			if (DomainRoleInfo.GetElementLinks<DomainModelHasDomainContext>(element, DomainModelHasDomainContext.DomainModelDomainRoleId).Count > 0)
			{
				SerializationUtilities.Skip(reader);
				return;
			}

         	// This loop returns after the first child it can read, so any further items inside the
         	// wrapper are left for the caller's Skip to discard.
         	while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Reading a full-form relationship element element. The parser guaranteed
				// that the element name is unique among all elements that could appear here.
				{
					// For domainContext, the full-form relationship element is the expected
					// layout. This matches WriteChildElements, which always writes the link.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainModelHasDomainContext.DomainClassId);
					DomainModelHasDomainContext child = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainModelHasDomainContext;
					if (child != null)
					{
					   	DomainRoleInfo.SetRolePlayer(child, DomainModelHasDomainContext.DomainModelDomainRoleId, element);

						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						childSerializer.Read(serializationContext, child, reader);
						return;
					}
				}

				// Otherwise reading a full-form element. The parser guaranteed that the element
				// name is unique among all elements that could appear here.
				{
					// A bare DomainContainer is accepted as a fallback. A message records that the
					// full form was expected, and the link is built here explicitly.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainContainer.DomainClassId);
					DomainContainer child = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainContainer;
					if (child != null)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DomainModelHasDomainContext));
						// The link is created for its side effect of adding it to the store, so
						// its reference is not kept.
						new DomainModelHasDomainContext(
							element.Partition,
							new RoleAssignment(DomainModelHasDomainContext.DomainModelDomainRoleId, element),
							new RoleAssignment(DomainModelHasDomainContext.DomainContainerDomainRoleId, child));

						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						childSerializer.Read(serializationContext, child, reader);
						return;
					}
				}
				// When neither form matches, the element is skipped and the next sibling is tried.
				SerializationUtilities.Skip(reader);
			}
		}
		private static void ReadDomainModelHasDomainMethodsInstances(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			// For domain methods the full-form link is expected and tried first. A bare
			// DomainMethod is accepted with a message and attached through the DomainMethods
			// collection.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Reading a short-form relationship element element. Try recreating the relationship
				// and its target element.
				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DomainModelHasDomainMethods.DomainClassId);
				DomainModelHasDomainMethods child = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainModelHasDomainMethods;
				if (child != null)
				{

					DomainRoleInfo.SetRolePlayer(child, DomainModelHasDomainMethods.DomainModelDomainRoleId, element);

					// We assume that the domain class name for every element
					// that derives from this class is different from all other
					// elements. Hence we don't pass relationshipDomainClassId.
					DomainClassXmlSerializer relSubSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					relSubSerializer.Read(serializationContext, child, reader);
				}
				else
				{
					// Otherwise reading a full-form element. The parser guaranteed that the element
					// name is unique among all elements that could appear here.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainMethod.DomainClassId);
					DomainMethod elementChild = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainMethod;
					if (elementChild != null)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DomainModelHasDomainMethods));
						element.DomainMethods.Add(elementChild);

						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(elementChild.GetDomainClass().Id);
						childSerializer.Read(serializationContext, elementChild, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		private static void ReadDomainModelHasDomainMethodReturnShapesInstances(SerializationContext serializationContext, DomainModel element, XmlReader reader)
		{
			// This uses the same full-form-first pattern as domain methods, applied to return
			// shapes.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Reading a short-form relationship element element. Try recreating the relationship
				// and its target element.
				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DomainModelHasDomainMethodReturnShapes.DomainClassId);
				DomainModelHasDomainMethodReturnShapes child = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainModelHasDomainMethodReturnShapes;
				if (child != null)
				{

					DomainRoleInfo.SetRolePlayer(child, DomainModelHasDomainMethodReturnShapes.DomainModelDomainRoleId, element);

					// We assume that the domain class name for every element
					// that derives from this class is different from all other
					// elements. Hence we don't pass relationshipDomainClassId.
					DomainClassXmlSerializer relSubSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					relSubSerializer.Read(serializationContext, child, reader);
				}
				else
				{
					// Otherwise reading a full-form element. The parser guaranteed that the element
					// name is unique among all elements that could appear here.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainMethodReturnShape.DomainClassId);
					DomainMethodReturnShape elementChild = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainMethodReturnShape;
					if (elementChild != null)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DomainModelHasDomainMethodReturnShapes));
						element.DomainMethodReturnShapes.Add(elementChild);

						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(elementChild.GetDomainClass().Id);
						childSerializer.Read(serializationContext, elementChild, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion
		#region TryCreateInstance

        /// <summary>
        /// Try to create the ModelElement at the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="partition">Partition containing the root model element.</param>
        /// <returns>Created ModelElement instance or null.</returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return CustomTryCreateInstance(serializationContext, reader, partition);
		}
		
        /// <summary>
        /// Try to create the ModelElement at the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="partition">Partition containing the root model element.</param>
        /// <returns>Created ModelElement instance or null.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private ModelElement DefaultTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region serializationPreamble
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			if (reader == null)
				throw new ArgumentNullException("reader");

			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Check if the current element can be mapped to our domain class or one of the relationships we know about.
				// If we can't then search our list of known DomainClasses extended (or inherited) from this one for a match.
				string name = reader.LocalName;
				// An exact tag match creates this class. Otherwise the lookup table of derived
				// classes is consulted, so derived root types can be loaded through the base
				// serializer.
				if (string.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{

					// Ok, not our class, look for one of the derived classes
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo actualClass = null;
					// Tags matching neither this class nor a descendant give null, with nothing
					// consumed, which leaves the caller to decide what to do with them.
					if (derivedClasses.TryGetValue(name, out actualClass) && actualClass != null)
					{
						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainModelSerializerBase serializer = serializationContext.Directory.GetSerializer(actualClass.Id) as DomainModelSerializerBase;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
        #endregion

        #region CreateInstance

        /// <summary>
        /// Create the ModelElement at the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="partition">Partition containing the root model element.</param>
        /// <returns>Created ModelElement instance or null.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return CustomCreateInstance(serializationContext, reader, partition);
		}
		
        /// <summary>
        /// Create the ModelElement at the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="partition">Partition containing the root model element.</param>
        /// <returns>Created ModelElement instance or null.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomCreateInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "reader", Justification = "Matching the signature of CustomCreateInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "serializationContext", Justification = "Matching the signature of CustomCreateInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "partition", Justification = "Matching the signature of CustomCreateInstance.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private ModelElement DefaultCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A new root is created in the given partition. Attributes and content are filled in
			// later by Read.
			return new DomainModel(partition);
		}
		#endregion

		#region ConstructTables
        /// <summary>
        /// Lazily create a lookup table for all non-abstract derived DomainClasses this serializer knows about.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="domainDataDirectory">DomainDataDirectory used to construct the tables</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Keys use culture-sensitive comparison to match the string.Compare calls used in the
			// TryCreate methods.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainModelBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type implementationClass = descendant.ImplementationClass;
					// Abstract classes are excluded because CreateInstance could not instantiate
					// them.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								// Dictionary.Add throws if two descendants share an XML tag name.
								// Tag names must be unique across descendants.
								derivedClasses.Add(xmlTag, descendant);
							}
						}
					}
				}
			}
		}
		#endregion

        #region TryCreateMonikerInstance

        /// <summary>
        /// Try to create a Moniker for the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">Relationship source role player.</param>
        /// <param name="relDomainClassId">Id for the relationship domain class.</param>
        /// <param name="partition">Partition containing sourceRolePlayer.</param>
        /// <returns>Created Moniker instance or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return CustomTryCreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		}
		
        /// <summary>
        /// Try to create a Moniker for the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">Relationship source role player.</param>
        /// <param name="relDomainClassId">Id for the relationship domain class.</param>
        /// <param name="partition">Partition containing sourceRolePlayer.</param>
        /// <returns>Created Moniker instance or null.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private Moniker DefaultTryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region serializationPreamble
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			if (reader == null)
				throw new ArgumentNullException("reader");

			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");

			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			Moniker moniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
                // Check if the current element can be mapped to our domain class or one of the relationships we know about.
                // If we can't then search our list of known DomainClasses extended (or inherited) from this one for a match.
                string name = reader.LocalName;
                // Moniker elements are matched by MonikerTagName. Derived classes fall back to
                // their own moniker tags.
                if (string.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {

                    // Ok, not our class, look for one of the derived classes
                    if (derivedClassMonikers == null)
                    {
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo actualClass = null;
                    if (derivedClassMonikers.TryGetValue(name, out actualClass) && actualClass != null)
                    {
						// We assume that the domain class name for every element
						// that derives from this class is different from all other
						// elements. Hence we don't pass relationshipDomainClassId.
						DomainModelSerializerBase serializer = serializationContext.Directory.GetSerializer(actualClass.Id) as DomainModelSerializerBase;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
			}
			return moniker;
		}
        #endregion

        #region CreateMonikerInstance

        /// <summary>
        /// Create the Moniker at the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">Relationship source role player.</param>
        /// <param name="relDomainClassId">Id for the relationship domain class.</param>
        /// <param name="partition">Partition containing root model element.</param>
        /// <returns>Created Moniker instance or null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return CustomCreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		}
		
        /// <summary>
        /// Create the Moniker at the current element using the current reader state
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">Relationship source role player.</param>
        /// <param name="relDomainClassId">Id for the relationship domain class.</param>
        /// <param name="partition">Partition containing root model element.</param>
        /// <returns>Created Moniker instance or null.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomCreateMonikerInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "reader", Justification = "Matching the signature of CustomCreateMonikerInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "relDomainClassId", Justification = "Matching the signature of CustomCreateMonikerInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "serializationContext", Justification = "Matching the signature of CustomCreateMonikerInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "partition", Justification = "Matching the signature of CustomCreateMonikerInstance.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sourceRolePlayer", Justification = "Matching the signature of CustomCreateMonikerInstance.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private Moniker DefaultCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // The name attribute is read relative to the source role player. A missing or empty
            // value is reported and yields null, so no moniker is created.
            string monikerName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            if (string.IsNullOrEmpty(monikerName))
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// The raw name is turned into a reference for the relationship serializer to resolve
			// later, with DomainModelBase as the expected target class.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainModelBase.DomainClassId, monikerName, partition.Store);
			// Location, line and column are recorded so that messages about an unresolved
			// reference can point at the source position. Line info exists only if the reader
			// implements IXmlLineInfo.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
			}
		#endregion

		#region ConstructTables
        /// <summary>
        /// Lazily create a lookup table for all non-abstract derived DomainClasses this serializer knows about.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="domainDataDirectory">DomainDataDirectory used to construct the tables</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainModelBase.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string xmlTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTag))
						{
							// Add throws when two descendants share a moniker tag name.
							derivedClassMonikers.Add(xmlTag, descendant);
						}
					}
				}
			}
		}
		#endregion
        #endregion
            
        #region Write methods

		#region WriteMonikers
        /// <summary>
        /// Write a Moniker Serializer
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="writer">XmlWriter</param>
        /// <param name="sourceRolePlayer">Source role player for this serializer.</param>
        /// <param name="relSerializer">Serializer for the relationship playing the soureRolePlayer role.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			CustomWriteMoniker(serializationContext, element, writer, sourceRolePlayer, relSerializer);
		}
		
        /// <summary>
        /// Write a Moniker Serializer
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="writer">XmlWriter</param>
        /// <param name="sourceRolePlayer">Source role player for this serializer.</param>
        /// <param name="relSerializer">Serializer for the relationship playing the soureRolePlayer role.</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private void DefaultWriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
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

            // The relationship serializer produces the reference name, which must round-trip
            // through MonikerizeReference when it is read back.
            string monikerName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
            writer.WriteStartElement(MonikerTagName);
            EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerName);
            writer.WriteEndElement();
		}
		#endregion

		#region Write
        /// <summary>
        /// Write a Serializer
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="writer">XmlWriter</param>
        /// <param name="rootElementSettings">RootElementSettings</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			CustomWrite(serializationContext, element, writer, rootElementSettings);
		}
		
        /// <summary>
        /// Write a Serializer
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="writer">XmlWriter</param>
        /// <param name="rootElementSettings">RootElementSettings</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private void DefaultWrite(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region serializationPreamble
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			if (element == null)
				throw new ArgumentNullException("element");

			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion
            
            // The namespace is written only when root settings give a non-empty target namespace.
            // Without one, the root element is written in the empty namespace.
            if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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
				// ToString(4) requires all four version components to be defined, for example
				// 1.0.0.0. A version with fewer components throws.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			WritePropertiesAsAttributes(serializationContext, element, writer);
            // Extensions are written only for a true root, which is marked by non-null settings.
            // Nested writes pass null and skip them.
            if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
                EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
            if (!serializationContext.Result.Failed)
				{
					WriteElements(serializationContext, element, writer);
				}
			// The end element is written even after a failure, so the XML stays well formed.
			writer.WriteEndElement();
		}

        /// <summary>
        /// Write out Element Contents
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="writer">XmlWriter</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			CustomWriteElements(serializationContext, element, writer);
		}
		
        /// <summary>
        /// Write out Element Contents
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">ModelElement to serialize</param>
        /// <param name="writer">XmlWriter</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private void DefaultWriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Write base element contents
			base.WriteElements(serializationContext, element, writer);
			DomainModel typedElement = element as DomainModel;

			if (!serializationContext.Result.Failed)
			{
				// Property elements are written before the child collections, matching the order
				// in which DefaultReadElements expects them.
				WritePropertiesAsElements(serializationContext, typedElement, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, typedElement, writer);
			}
		}

		#region WritePropertiesAsElements

        /// <summary>
        /// Write properties as elements for these Domain Classes that cannot be serialized using attributes
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Root Model element being serialized.</param>
        /// <param name="writer">XmlWriter</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private static void WritePropertiesAsElements(SerializationContext serializationContext, DomainModel element, XmlWriter writer)
		{
			CustomWritePropertiesAsElements(serializationContext, element, writer);
		}
		
        /// <summary>
        /// Write properties as elements for these Domain Classes that cannot be serialized using attributes
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Root Model element being serialized.</param>
        /// <param name="writer">XmlWriter</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		private static void DefaultWritePropertiesAsElements(SerializationContext serializationContext, DomainModel element, XmlWriter writer)
		{
			if (!serializationContext.Result.Failed)
			{
				MetadataContainer value = element.OpenAccessMetadata;
				string serializedValue = SerializationUtilities.GetString<MetadataContainer>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteElementString(serializationContext, element, writer, "orm", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				ModelSettings value = element.Settings;
				string serializedValue = SerializationUtilities.GetString<ModelSettings>(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteElementString(serializationContext, element, writer, "ModelSettings", serializedValue);
				}
			}
		}
		#endregion
		#region WriteChildElements


        /// <summary>
        /// Write child elements for these Domain Classes that cannot be serialized using attributes
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">Root Model element being serialized.</param>
        /// <param name="writer">XmlWriter</param>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private static void WriteChildElements(SerializationContext serializationContext, DomainModel element, XmlWriter writer)
		{
			{
				ReadOnlyCollection<DomainModelHasComments> links = DomainModelHasComments.GetLinksToComments(element);
				// An empty collection writes no wrapper. On read, a missing wrapper leaves the
				// collection empty, so both round-trip the same way.
				if (!serializationContext.Result.Failed && links.Count > 0)
				{
					writer.WriteStartElement("Comments");
					Type expectedType = typeof(DomainModelHasComments);
					foreach (DomainModelHasComments link in links)
					{
						if (serializationContext.Result.Failed)
							break;
						// Derived link types are written in full form so the subtype survives.
						// Base links are written in short form as just the comment.
						if (link.GetType() != expectedType)
						{
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
							serializer.Write(serializationContext, link, writer);
						}
						else
						{
							ModelElement child = link.Comment;
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
							serializer.Write(serializationContext, child, writer);
						}
					}
					writer.WriteEndElement();
				}
			}
			{
				ReadOnlyCollection<DomainModelHasTypes> links = DomainModelHasTypes.GetLinksToTypes(element);
				if (!serializationContext.Result.Failed && links.Count > 0)
				{
					writer.WriteStartElement("Types");
					Type expectedType = typeof(DomainModelHasTypes);
					foreach (DomainModelHasTypes link in links)
					{
						if (serializationContext.Result.Failed)
							break;
						if (link.GetType() != expectedType)
						{
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
							serializer.Write(serializationContext, link, writer);
						}
						else
						{
							ModelElement child = link.Type;
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
							serializer.Write(serializationContext, child, writer);
						}
					}
					writer.WriteEndElement();
				}
			}
			{
				// At most one domain context link exists. It is always written in full form, which
				// the reader tries first.
				DomainModelHasDomainContext link = DomainModelHasDomainContext.GetLinkToDomainContext(element);
				if (!serializationContext.Result.Failed && link != null)
				{
					writer.WriteStartElement("domainContext");
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
					serializer.Write(serializationContext, link, writer);
					writer.WriteEndElement();
				}
			}
			{
				ReadOnlyCollection<DomainModelHasDomainMethods> links = DomainModelHasDomainMethods.GetLinksToDomainMethods(element);
				if (!serializationContext.Result.Failed && links.Count > 0)
				{
					writer.WriteStartElement("domainMethods");
					// Domain methods and return shapes are always written as full-form links,
					// whatever their runtime type.
					foreach (DomainModelHasDomainMethods link in links)
					{
						if (serializationContext.Result.Failed)
							break;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						serializer.Write(serializationContext, link, writer);
					}
					writer.WriteEndElement();
				}
			}
			{
				ReadOnlyCollection<DomainModelHasDomainMethodReturnShapes> links = DomainModelHasDomainMethodReturnShapes.GetLinksToDomainMethodReturnShapes(element);
				if (!serializationContext.Result.Failed && links.Count > 0)
				{
					writer.WriteStartElement("domainMethodReturnShapes");
					foreach (DomainModelHasDomainMethodReturnShapes link in links)
					{
						if (serializationContext.Result.Failed)
							break;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						serializer.Write(serializationContext, link, writer);
					}
					writer.WriteEndElement();
				}
			}
		}
		#endregion

        #region CalculateQualifiedName
        /// <summary>
        /// Calculate a fully qualified moniker name for this element
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory</param>
        /// <param name="element">ModelElement</param>
		/// <returns>Fully qualified moniker or string.Empty if the element name could not be calculated.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			return CustomCalculateQualifiedName(directory, element);
        }

        /// <summary>
        /// Calculate a fully qualified moniker name for this element
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory</param>
        /// <param name="element">ModelElement</param>
		/// <returns>Fully qualified moniker or string.Empty if the element name could not be calculated.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomCalculateQualifiedName.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private string DefaultCalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            // This calculates the name of a root element. Every root element type should provide this method unless its name relative to its partition embedding element can not be calculated by the ValidationController.
			#region serializationPreamble
			if (directory == null)
				throw new ArgumentNullException("directory");

			if (element == null)
				throw new ArgumentNullException("element");
			#endregion
			// If element is not a DomainModel, typedElement is null, and the Name access throws.
			DomainModel typedElement = element as DomainModel;

			// Get the partition embedding element name
			string Name = typedElement.Name;
			string partitionName = null;
			// A root embedded in another element takes its qualifier from the embedder's
			// serializer, which is called recursively.
			ModelElement embedder = DomainClassInfo.FindEmbeddingElement(typedElement);
			if (embedder != null)
			{
				// Call the serializer for this root element's partition embedding element
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedder.GetDomainClass().Id);
                // Have the embedding element serializer calculate a partition name
				partitionName = serializer.CalculateQualifiedName(directory, embedder);
			}

			// If there isn't a partition name use a moniker relative to the store
			if (string.IsNullOrEmpty(partitionName))
			{
				// Without an embedder name the result is relative to the store, for example Name
				// "Model1" gives "/Model1".
				return string.Format(CultureInfo.CurrentCulture, "/{0}", Name); // Use a moniker relative to the Store.
			}
			else if (SimpleMonikerResolver.IsFullyQualified(partitionName))
			{
				// If the partition name is "/Pkg", the result is "/Pkg/Model1".
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", partitionName, Name); // Full moniker
			}
			else // Partly qualified moniker missing a leading slash
			{
				// If the partition name is "Pkg", the result is "/Pkg/Model1". The leading slash
				// is added here.
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", partitionName, Name); // Use partition name to form moniker of root element: <partition embedding element moniker>/<name>
			}
			}

        /// <summary>
        /// Calculate a fully qualified moniker name for this element
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory</param>
        /// <param name="element">ModelElement</param>
        /// <returns>Fully qualified moniker or empty string if the element name could not be calculated.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            // This method returns the qualifier prefix of for the moniker name of a root element. This prefix is used to build the final moniker for the element. If an element domain class does not implement this method the ValidationController will use an xml based algorithm to build root element monikers. 
            return CustomGetMonikerQualifier(directory, element);
		}

        /// <summary>
        /// Calculate a fully qualified moniker name for this element
        /// </summary>
        /// <param name="directory">DomainXmlSerializerDirectory</param>
        /// <param name="element">ModelElement</param>
        /// <returns>Fully qualified moniker or empty string if the element name could not be calculated.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMethodsAsStatic", Justification = "Matching the signature of CustomGetMonikerQualifier.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Provided to help custom implementation")]
		private string DefaultGetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			#region serializationPreamble
			if (directory == null)
				throw new ArgumentNullException("directory");

			if (element == null)
				throw new ArgumentNullException("element");
			#endregion
			DomainModel typedElement = element as DomainModel;
			
			ModelElement embedder = DomainClassInfo.FindEmbeddingElement(typedElement);
			if (embedder != null)
			{
				// Call the serializer for this root element's partition embedding element
				DomainClassXmlSerializer serializer = directory.GetSerializer(embedder.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, embedder);
			}
			// A root with no embedder has an empty qualifier.
			return string.Empty;
		}
		#endregion
		#endregion
		#endregion
	}
}
