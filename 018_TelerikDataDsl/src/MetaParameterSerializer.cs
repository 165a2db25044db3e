namespace Telerik.Data.Dsl
{
	using System;
	using System.Xml;
	using System.Diagnostics;
	using System.Globalization;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics.CodeAnalysis;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializer MetaParameterSerializer for domain class Parameter.
	/// </summary>
	public class MetaParameterSerializer : DomainElementSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor(s)

		/// <summary>
		/// Constructor.
		/// </summary>
		public MetaParameterSerializer()
			: base()
		{
		}
		#endregion
		#region Serializer methods

		/// <summary>
		/// Reset cached serializer data.
		/// </summary>
		/// <remarks>Called by the base DomainClassXmlSerializer when it is getting reset itself.</remarks>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables forces them to be rebuilt from the next context's serializer
			// directory.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// XML tag name for serializing the element class 'MetaParameter'.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "metaParameter"; }
		}

		/// <summary>
		/// XML tag name for serializing a moniker of the element class 'MetaParameter'.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "metaParameterMoniker"; }
		}

		/// <summary>
		/// Attribute name for serializing a moniker of the element class 'MetaParameter'.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}

		/// <summary>
		/// Read the persisted elements and related information into the specified model element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext in which serialization is taking place..</param>
		/// <param name="element">Model element to target the read to.</param>
		/// <param name="reader">XmlReader to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check argument(s) that are passed in.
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
			#endregion
			#region Read attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			#endregion
			#region Read nested elements
			// Nested content is read only when reading so far has not failed and the tag has a
			// body. An empty element such as <metaParameter/> has no children to step into.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// Extensions
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					base.ReadElements(serializationContext, element, reader);
					// Anything the base reader left at an element node is something it did not
					// recognise. It is reported and skipped so the loop keeps moving forward and
					// cannot stall on the same node.
					if (!serializationContext.Result.Failed && !reader.EOF &&(reader.NodeType == XmlNodeType.Element))
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// Skip that element
						SerializationUtilities.Skip(reader);
					}
				}
			}
			#endregion
			#region Skip forwards to the next element.
			// This always runs, even after a failure, so that the reader ends up past this
			// element's end tag whatever state reading left it in.
			SerializationUtilities.Skip(reader);
			#endregion
		}

		/// <summary>
		/// Read the properties in the element tag (attributes).
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Base attributes, such as the name, are read first. Each later attribute is skipped
			// once the context has failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			MetaParameter instanceOfMetaParameter = element as MetaParameter; // cached typed version accessed in several property writes

			#region Read attribute 'Direction'.
			if (!serializationContext.Result.Failed)
			{
				string readPropertyInAttributeForm = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "direction");
				if (readPropertyInAttributeForm != null)
				{
					global::Telerik.Data.Dsl.ParameterDirection parameterDirectionToWrite;
					// A direction string that does not parse is reported and ignored, so the
					// property keeps its constructed value instead of the load aborting.
					if (SerializationUtilities.TryGetValue<global::Telerik.Data.Dsl.ParameterDirection>(serializationContext, readPropertyInAttributeForm, out parameterDirectionToWrite))
					{
						instanceOfMetaParameter.Direction = parameterDirectionToWrite;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "direction", typeof(global::Telerik.Data.Dsl.ParameterDirection), readPropertyInAttributeForm);
					}
				}
			}
			#endregion
			#region Read attribute 'DefaultValue'.
			if (!serializationContext.Result.Failed)
			{
				string readPropertyInAttributeForm = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "defaultValue");
				if (readPropertyInAttributeForm != null)
				{
					global::System.String defaultValueToWrite;
					if (SerializationUtilities.TryGetValue<global::System.String>(serializationContext, readPropertyInAttributeForm, out defaultValueToWrite))
					{
						instanceOfMetaParameter.DefaultValue = defaultValueToWrite;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultValue", typeof(global::System.String), readPropertyInAttributeForm);
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Read an element, returns null if the element has not been created.
		/// </summary>
		/// <returns>A ModelElement, null if the element has not been created.</returns>
		/// <remarks>If the current tag belongs to a derived class, the derived class serializer creates the instance.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check argument(s) that are passed in.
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
			#endregion
			ModelElement newElement = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The comparison follows the current culture. Both this check and the lookup
				// tables rely on exact tag text.
				if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Just create using the current element class
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Find the derived class, that supports the next element in the reader.
					if (derivedClasses == null)
					{
						// The table is built lazily on the first tag that is not this class's own,
						// and then kept until Reset clears it. It is keyed by the serializer tag
						// names found at that moment, so it depends on the serializer directory of
						// the first context that fills it.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedInfo = null;
					// An unknown tag, or one that maps to a null class info, leaves newElement
					// null. That tells the caller this serializer did not recognise the element.
					if (derivedClasses.TryGetValue(localName, out derivedInfo) && derivedInfo != null)
					{
						MetaParameterSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedInfo.Id) as MetaParameterSerializer;

						// Let that derived serializer create its instance.
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Create an instance of the serializer's element class.
		/// </summary>
		/// <returns>A ModelElement.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Properties are filled in later by Read, so the element starts with no assignments.
			return new MetaParameter(partition, new PropertyAssignment[0]);
		}

		/// <summary>
		/// Build the derived classes lookup table given a serialization context.
		///  <remarks>This lookup table is useful to find a derived class serializers.</remarks>
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// Get the meta-model element.
			DomainClassInfo parameterDomainClassInfo = domainDataDirectory.GetDomainClass(MetaParameter.DomainClassId);
			// Get the element class and all it's derived classes from the meta-model element.
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = parameterDomainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedInfo in allDerivedClasses)
				{
					Type implementationType = derivedInfo.ImplementationClass;
					// Abstract descendants are skipped because no instance of them can be created.
					// The moniker table below does not skip them, since a moniker only names an
					// element and does not create one.
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
						if (domainClassXmlSerializer != null)
						{
							string derivedTagName = domainClassXmlSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedTagName))
							{
								// Add the derived class tag name as a key and its related class info as a value.
								derivedClasses.Add(derivedTagName, derivedInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create a moniker to an element of type MetaParameter.
		/// </summary>
		/// <returns>A Moniker, null if the element has not been created.</returns>
		/// <remarks>A moniker that identifies the element of class 'MetaParameter' is created based-on the moniker tag, 'MonikerAttributeName', if exists.
		/// If not, a search through the derived monikers is carried based-on the reader.
		/// </remarks>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Check argument(s) that are passed in.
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
			Moniker monikerToElement = null;

			if (!serializationContext.Result.Failed
				&& !reader.EOF
				&& reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Just create using the current element class.
					monikerToElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Find the derived class, that supports the next element in the reader.
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedInfo) && derivedInfo != null)
					{
						MetaParameterSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedInfo.Id) as MetaParameterSerializer;

						// Let that derived serializer create its moniker.
						monikerToElement = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerToElement;
		}

		/// <summary>
		/// Create a moniker instance of an element class.
		/// </summary>
		/// <returns>A Moniker, null if the element has not been created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Auto-generated code
			string monikerValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty name attribute is reported, and no moniker is created. The caller
			// gets null, just as it would for an unrecognised tag.
			if (string.IsNullOrEmpty(monikerValue))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer monikerRelSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker returnMoniker = monikerRelSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, MetaParameter.DomainClassId, monikerValue, partition.Store);
			// The source location and, when the reader supplies them, the line and column are
			// stored on the moniker so that a later failure to resolve it can point at the place
			// in the file.
			returnMoniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				returnMoniker.Line = lineInfo.LineNumber;
				returnMoniker.Column = lineInfo.LinePosition;
			}
			return returnMoniker;
		}

		/// <summary>
		/// Build the derived classes moniker lookup table given a serialization context.
		/// <remarks>This lookup table is useful to find derived class monikers serializers.</remarks>
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// Get the meta-model element.
			DomainClassInfo parameterDomainClassInfo = domainDataDirectory.GetDomainClass(MetaParameter.DomainClassId);
			// Get the element class and all it's derived classes from the meta-model element.
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = parameterDomainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedInfo in allDerivedClasses)
				{
					DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
					if (domainClassXmlSerializer != null)
					{
						string derivedTagName = domainClassXmlSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedTagName))
						{
							// Add the derived class tag name as a key and its related class info as a value.
							derivedClassMonikers.Add(derivedTagName, derivedInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker that identifies a model element.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check argument(s) that are passed in.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}
			if (relSerializer == null)
			{
				throw new global::System.ArgumentNullException("relSerializer");
			}
			#endregion
			// Auto-generated code
			string monikerString = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		#region Main write methods
		/// <summary>
		/// Write the specified element to the specified writer.
		/// </summary>
		/// <param name="serializationContext">SerializationContext in which serialization is taking place.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter to write serialized XML to.</param>
		/// <param name="rootElementSettings">Serialization information used if this is the root element being serialized. Null otherwise.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check argument(s) that are passed in.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}
			#endregion
			#region Write the element's XML start tag.
			// The namespace and the domain model namespace declarations are written only on the
			// root element, when a target namespace is given. Nested elements inherit it.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Write out the start tag qualified with the namespace
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Write out the start tag
				writer.WriteStartElement(XmlTagName);
			}
			#endregion
			#region Write the dslVersion attribute for the root element.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			#endregion
			#region Write the element's properties as XML attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			#endregion
			#region Write the element's nested XML elements.
			// Extensions are written only for the root element. They come before the other nested
			// elements, which is the order Read expects them in.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			#endregion
			#region Close the element's XML tag.
			writer.WriteEndElement();
			#endregion
		}

		/// <summary>
		/// Write the element's properties as XML attributes.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			MetaParameter instanceOfMetaParameter = element as MetaParameter; // cached typed version accessed in several property writes

			#region Write attribute 'Direction' IFF different from default value 'In'.
			if (!serializationContext.Result.Failed)
			{
				global::Telerik.Data.Dsl.ParameterDirection localValue = instanceOfMetaParameter.Direction;
				string localValueStr = SerializationUtilities.GetString<global::Telerik.Data.Dsl.ParameterDirection>(serializationContext, localValue);
				if (!serializationContext.Result.Failed)
				{
					// according to the settings one can force writing the default on the attribute or just not to write it at all if the default isn't overridden.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(localValueStr, "In") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "direction", localValueStr);
					}
				}
			}
			#endregion
			#region Write attribute 'DefaultValue' IFF non-empty string.
			if (!serializationContext.Result.Failed)
			{
				global::System.String localValue = instanceOfMetaParameter.DefaultValue;
				// Null and empty are treated alike and nothing is written, so an empty default
				// value comes back on load as whatever the property held after construction, not
				// as an explicit empty string.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(localValue))
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "defaultValue", localValue);
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// Calculate the qualified name of the specified element (i.e. the qualified form of the moniker we would use to identity this element).
		/// This should take into account cases where the specified element implicitly assumes the moniker of another element (e.g. a port which implicitly mirrors the moniker of its node).
		/// </summary>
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
			MetaParameter thisInstance = element as MetaParameter;

			string qualifier;
			qualifier = null;
			ModelElement modelElementQualifier;
			modelElementQualifier = thisInstance.Operation;
			if (modelElementQualifier != null)
			{
				DomainClassXmlSerializer domainClassXmlSerializer = directory.GetSerializer(modelElementQualifier.GetDomainClass().Id);
				qualifier = domainClassXmlSerializer.CalculateQualifiedName(directory, modelElementQualifier);
			}

			if (string.IsNullOrEmpty(qualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", thisInstance.Name);
			}
			// A qualifier that is already fully qualified is joined with a single slash, e.g.
			// "/Op" and "id" give "/Op/id". Otherwise a leading slash is added, e.g. "Op" and "id"
			// give "/Op/id" too, so both paths produce the same form.
			if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, thisInstance.Name);
			}
			return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, thisInstance.Name);
		}

		/// <summary>
		/// Get the qualifier for the specified element. That is, the qualified name for the container of the element.
		/// </summary>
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
			MetaParameter thisInstance = element as MetaParameter;
			ModelElement modelElement;
			modelElement = thisInstance.Operation;
			// A parameter takes its moniker qualifier from its operation's serializer. Without an
			// operation the qualifier is empty, which matches the rooted form built in
			// CalculateQualifiedName.
			if (modelElement != null)
			{
				DomainClassXmlSerializer domainClassXmlSerializer = directory.GetSerializer(modelElement.GetDomainClass().Id);
				return domainClassXmlSerializer.CalculateQualifiedName(directory, modelElement);
			}
			return string.Empty;
		}
		#endregion
	}
}
