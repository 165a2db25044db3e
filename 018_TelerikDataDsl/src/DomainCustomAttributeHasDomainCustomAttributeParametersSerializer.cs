using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Serializer for the <see cref="DomainCustomAttributeHasDomainCustomAttributeParameters"/> relationship.
    /// </summary>
    public class DomainCustomAttributeHasDomainCustomAttributeParametersSerializer : DomainRelationshipXmlSerializer
    {
        /// <summary>
        /// This maps the XML element tag of each concrete descendant relationship to its domain
        /// class. It is null until the first lookup after construction or Reset.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// This maps the moniker tag of each descendant relationship to its domain class. It is
        /// null until the first moniker lookup after construction or Reset.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #region Constructors
        /// <summary>
        /// Constructs the serializer.
        /// </summary>
        public DomainCustomAttributeHasDomainCustomAttributeParametersSerializer()
        {
        }
        #endregion
        #region Helper methods
        /// <summary>
        /// Resets this instance members.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Both lookup tables are cleared here so the next read rebuilds them against the
            // directory and domain data then in use.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        /// <summary>
        /// Gets the XML tag name.
        /// </summary>
        /// <value>The XML tag name.</value>
        public override string XmlTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "domainCustomAttributeHasDomainCustomAttributeParameters";
            }
        }
        /// <summary>
        /// Gets the moniker tag name.
        /// </summary>
        /// <value>The moniker tag name.</value>
        public override string MonikerTagName
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "domainCustomAttributeHasDomainCustomAttributeParametersMoniker";
            }
        }
        /// <summary>
        /// Gets the moniker attribute name.
        /// </summary>
        /// <value>The moniker attribute name.</value>
        public override string MonikerAttributeName
        {
             [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "Id";
            }
        }
        #region Read methods
        /// <summary>
        /// Reads the specified element from the specified reader.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="reader">The reader.</param>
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

            // Attributes are read while the reader still sits on the start tag. After
            // SkipToFirstChild they can no longer be reached.
            ReadPropertiesFromAttributes(serializationContext, element, reader);

            // Once the context has failed, the body is not parsed. The final Skip still moves the
            // reader past this element, so the caller's loop keeps going.
            if (!serializationContext.Result.Failed)
            {
                // An empty element cannot hold the parameter target, so the link is reported as
                // dangling.
                if (!reader.IsEmptyElement)
                {
                    SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the target role player. The target must come
					// right after them, because ReadTargetRolePlayer consumes only the first
					// element it can create.
					EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// This order mirrors Write, which emits extensions first, then the target
					// parameter, then the remaining sub-elements.
					ReadTargetRolePlayer(serializationContext, element, reader);

                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        ReadElements(serializationContext, element, reader);

                        // was the element read?
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainCustomAttributeHasDomainCustomAttributeParameters");  
                }
            }
            // This consumes the rest of this element, leaving the reader on whatever follows it in
            // the parent. Callers depend on this in both the success path and the failure path.
            SerializationUtilities.Skip(reader);
        }
        /// <summary>
        /// Reads the target role player entity.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="reader">The reader.</param>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
            ModelElement relatedElement = null;

			 // The serializer for the base parameter class is used to try each element. Its
			 // TryCreateInstance also recognises tags of derived parameter classes.
			 DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainCustomAttributeParameter.DomainClassId);
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // Elements that cannot be made into a parameter are reported and skipped one at a
                // time until one is created, the context fails, or the children run out.
                relatedElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
                if (relatedElement != null)
                {
                    DomainRoleInfo.SetRolePlayer(element as ElementLink, DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId, relatedElement);

                    // The related element is read by the serializer of its actual class, which may
                    // be a derived one. The base serializer could miss properties that only the
                    // derived class has.
                    DomainClassXmlSerializer relatedSerializer = serializationContext.Directory.GetSerializer(relatedElement.GetDomainClass().Id);	
					relatedSerializer.Read(serializationContext, relatedElement, reader);
                    // Only the first parameter found is taken as the target. Any further elements
                    // are left for ReadElements in the caller's loop.
                    break;
                }
                else
                {
                    EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                    SerializationUtilities.Skip(reader);
                }
            }
            // If no child produced a parameter, the link has no target, and this is reported as
            // dangling.
            if (relatedElement == null)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainCustomAttributeHasDomainCustomAttributeParameters");
            }
        }
        /// <summary>
        /// Reads the properties from the attributes.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="reader">The reader.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
        	base.ReadPropertiesFromAttributes(serializationContext, element, reader);
        }
        /// <summary>
        /// Reads the XML sub-elements for the element.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="reader">The reader.</param>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
        	base.ReadElements(serializationContext, element, reader);
        }
        /// <summary>
        /// Reads the current element (and its sub-elements) and returns a corresponding <see cref = "ModelElement" />
        /// from the specified partition.
        /// </summary>
        /// <remarks>
        /// If either of the role players could not be read, then no <see cref = "ElementLink" /> is created, otherwise an
        /// <see cref = "ElementLink" /> with appropriate role assignments will be created and returned. 
        /// Use the <see cref = "SerializationContext" /> and the <see cref = "SerializationResult" /> for reporting any errors.
        /// </remarks>
        /// <param name = "serializationContext">The serialization context.</param>
        /// <param name = "reader">The reader.</param>
        /// <param name = "partition">The partition.</param>
        /// <returns>The instance of the ElementLink.</returns>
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
            return InternalTryCreateInstance(serializationContext, reader, partition, false);
        }
        /// <summary>
        /// Tries the create derived instance.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="partition">The partition.</param>
        /// <returns>The created element link instance.</returns>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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
            return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
        }
        /// <summary>
        /// Internal implementation for creating instances.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="partition">The partition.</param>
        /// <param name="derivedTypesOnly">The derived types only.</param>
        /// <returns>The created element instance.</returns>
        private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
        {
            ModelElement createdElement = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // The match on the tag name is exact and culture-sensitive, so a tag that differs
                // only in case is not taken as this relationship. When only derived types are
                // wanted, this class's own tag is skipped on purpose and falls through to the
                // derived lookup.
                string elementName = reader.LocalName;  
                if (!derivedTypesOnly && string.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    createdElement = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The derived-tag table is built on first use and then reused by every later
                    // call until Reset clears it. The first lookup therefore fixes the table
                    // against the serializer directory and the domain data seen at that moment.
                    if (derivedClasses == null)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo domainClass = null;
                    // A tag that is found but mapped to null is treated the same as a tag that is
                    // not present. In both cases nothing is created and null is returned to the
                    // caller.
                    if (derivedClasses.TryGetValue(elementName, out domainClass) && (DomainClassInfo)null != domainClass)
                    {
                        // The derived class's own serializer creates the instance, so the link
                        // gets that derived type and uses that serializer's CreateInstance.
                        DomainCustomAttributeHasDomainCustomAttributeParametersSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as DomainCustomAttributeHasDomainCustomAttributeParametersSerializer;
						createdElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return createdElement;
        }
        /// <summary>
        /// Creates the instance.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="partition">The partition.</param>
        /// <returns>The element link instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // A missing or empty Id does not stop loading. A fresh Guid is generated and a
            // MissingId message is recorded. A present but malformed Id is reported through the
            // catch blocks below, and null is returned.
            string idValue = reader.GetAttribute("Id");
            try
            {
                Guid id;
                if (string.IsNullOrEmpty(idValue))
                {
                    id = Guid.NewGuid();
                    EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else
                {
                    // The Guid constructor accepts several textual forms, such as plain hyphenated
                    // text or text wrapped in braces. Any of these become the same Id value.
                    id = new Guid(idValue);
                }
                Partition targetPartition = partition;
                // Both role players start as placeholders. The parameter role is filled later by
                // ReadTargetRolePlayer, and this method does not set the attribute role.
                RoleAssignment[] determinedRoles = new RoleAssignment[]
                {
                    RoleAssignment.CreatePlaceholderRoleAssignment(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId),
                    RoleAssignment.CreatePlaceholderRoleAssignment(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId)
                };
                PropertyAssignment[] determinedProperties = new PropertyAssignment[]
                {
                    new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
                };
                return new DomainCustomAttributeHasDomainCustomAttributeParameters(targetPartition, determinedRoles, determinedProperties);
            }
            catch (ArgumentNullException)
            {
                // id value ==> guid type.
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
            }
            catch (FormatException)
            {
                // id value ==> guid type.
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
            }
            catch (OverflowException)
            {
                // id value ==> guid type.
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
            }
            // This is reached only after one of the catches has recorded an invalid Id. The caller
            // then sees no instance.
            return null;
        }
        /// <summary>
        /// Constructs the derived classes lookup table.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Keys use the same culture-sensitive comparison as the tag match in
            // InternalTryCreateInstance, so a lookup succeeds exactly when that comparison would.
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
            if (null != allDerivedClasses)
            {
                Type implementationClassType;
                DomainClassXmlSerializer derivedSerializer;
                string derivedSerializerXmlTagName;
                foreach (DomainClassInfo derivedClass in allDerivedClasses)
                {
                    implementationClassType = derivedClass.ImplementationClass;
                    // Abstract descendants are left out because an element tag must lead to an
                    // instance that can be constructed.
                    if (implementationClassType.IsAbstract)
                    {
                        continue;
                    }
                    derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (null != derivedSerializer)
                    {
                        derivedSerializerXmlTagName = derivedSerializer.XmlTagName;
                        if (!string.IsNullOrEmpty(derivedSerializerXmlTagName))
                        {
                            // Dictionary.Add throws ArgumentException if two descendant
                            // serializers report the same tag, so each concrete descendant needs
                            // its own distinct tag. Descendants with a null or empty tag are never
                            // entered.
                            derivedClasses.Add(derivedSerializerXmlTagName, derivedClass);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Tries to create instances of monikers for this class.
        /// </summary>
        /// <remarks>Use either of the two overloads for creating the monikers: passing in a partition explicitly
        /// or using the store as partition/parent proxy.</remarks>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relDomainClassId">The relationship domain class id.</param>
        /// <param name="partition">The partition.</param>
        /// <returns>The created moniker.</returns>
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
            Moniker instance = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
				string elementName = reader.LocalName;
                if (string.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    if (derivedClassMonikers == null)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    DomainClassInfo domainClass = null;
                    if (derivedClassMonikers.TryGetValue(elementName, out domainClass) && (DomainClassInfo)null != domainClass)
                    {
                        DomainCustomAttributeHasDomainCustomAttributeParametersSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as DomainCustomAttributeHasDomainCustomAttributeParametersSerializer;
                        instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return instance;
        }
        /// <summary>
        /// Creates moniker instances for this class.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="reader">The reader.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relDomainClassId">The relationship domain class id.</param>
        /// <param name="partition">The partition.</param>
        /// <returns>The created moniker.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string monikerValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // An absent or empty moniker attribute is reported and yields null. No placeholder
            // moniker is invented, unlike the missing Id case in CreateInstance.
            if (string.IsNullOrEmpty(monikerValue))
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);   
                return null;
            }
            try
            {
                Guid id = new Guid(monikerValue);
                // The parsed Guid is rewritten in "D" form: 32 hex digits grouped 8-4-4-4-12 with
                // hyphens and no braces, 36 characters in all. A braced Id and a plain Id
                // therefore give the same moniker key, and that key matches the text WriteMoniker
                // emits through CalculateQualifiedName.
                monikerValue = id.ToString("D", CultureInfo.CurrentCulture);
                // The key combines the normalized Id with the relationship class id passed in and
                // this relationship's domain class id. It is resolved against the partition's
                // store.
                Moniker moniker = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerValue, relDomainClassId, DomainCustomAttributeHasDomainCustomAttributeParameters.DomainClassId, partition.Store), partition.Store);
                moniker.Location = serializationContext.Location;
                // Line and column are recorded only when the reader tracks positions. Otherwise
                // the moniker has just a location, and a resolution error cannot point to a spot
                // in the file.
                IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
                if (xmlLineInfo != null)
                {
                    moniker.Line = xmlLineInfo.LineNumber;
                    moniker.Column = xmlLineInfo.LinePosition;
                }
                return moniker;
            }
            catch (FormatException)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerValue);
                return null;
            }
            catch (OverflowException)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerValue);
                return null;
            }
        }
        /// <summary>
        /// Constructs the derived class monikers lookup table.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Unlike the element table, this table does not skip abstract descendants. A moniker
            // only names an existing link and does not construct one.
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
            if (null != allDerivedClasses)
            {
                DomainClassXmlSerializer derivedSerializer;
                string derivedSerializerMonikerTagName;
                foreach (DomainClassInfo derivedClass in allDerivedClasses)
                {
                    derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (null != derivedSerializer)
                    {
                        derivedSerializerMonikerTagName = derivedSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(derivedSerializerMonikerTagName))
                        {
                            // As with the element table, Add throws if two descendants share a
                            // moniker tag.
                            derivedClassMonikers.Add(derivedSerializerMonikerTagName, derivedClass);
                        }
                    }
                }
            }
        }
        #endregion
        #region Write methods
        /// <summary>
        /// Writes the moniker to the given writer.
        /// </summary>
        /// <remarks>Use <see cref = "SerializationContext" /> and <see cref = "SerializationResult" />
        /// for reporting errors.</remarks>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element for which to write the moniker.</param>
        /// <param name="writer">The XML writer to emit the moniker into.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relSerializer">The relationship serializer.</param>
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
            // The moniker value is the link's own Id in "D" form, which is the same form
            // CreateMonikerInstance normalizes to.
            string monikerValue = CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(MonikerTagName);
            // The value is written through the helper using the moniker attribute name "Id".
            // CreateMonikerInstance reads it back through the matching helper call.
            EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Write a ModelElement to XML.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="writer">The writer.</param>
        /// <param name="rootElementSettings">The root element settings.</param>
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
            // The namespace and model namespace declarations are written only when this link is
            // the root element and a target namespace is set. A nested link inherits its parent's
            // namespace.
            if ((null != rootElementSettings) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
            writer.WriteStartElement(XmlTagName);
            }
            if (null != rootElementSettings)
            {
                if (null != rootElementSettings.Version)
                {
                    writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
                }
            }
			// The Id is always written, in "D" form, so CreateInstance can restore the same
			// identity and not generate a new one.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when this link is the root and nothing has failed so
			// far.
			if ((null != rootElementSettings) && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			DomainCustomAttributeHasDomainCustomAttributeParameters link = element as DomainCustomAttributeHasDomainCustomAttributeParameters;
			// The target parameter is written nested inside the link and before the other
			// sub-elements. Read expects it in that position.
			ModelElement targetRolePlayer = link.DomainCustomAttributeParameter;
            // The serializer is chosen by the target's actual class, so a derived parameter writes
            // its derived tag and properties.
            DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);	
            targetSerializer.Write(serializationContext, targetRolePlayer, writer);
            // Sub-elements are skipped after a failure, but the end tag below is still written so
            // the XML stays well formed.
            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// Writes the properties from the attributes.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="writer">The writer.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
        	base.WritePropertiesAsAttributes(serializationContext, element, writer);
        }
        /// <summary>
        /// Writes the XML sub-elements for the element.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">The element.</param>
        /// <param name="writer">The writer.</param>
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);
        }
        #endregion
        #region Serialization related methods
        /// <summary>
        /// Calculates the qualified name for the instance of the obj type.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The calculated qualified name.
        /// </returns>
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
            DomainCustomAttributeHasDomainCustomAttributeParameters relationship = element as DomainCustomAttributeHasDomainCustomAttributeParameters;
            return relationship.Id.ToString("D", CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Gets the moniker qualifier.
        /// </summary>
        /// <param name="directory">The directory.</param>
        /// <param name="element">The element.</param>
        /// <returns>A string representing the qualified name.</returns>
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
            // An empty qualifier means monikers for this link carry no prefix; the Id alone
            // identifies the link.
            return string.Empty;
        }
        /// <summary>
        /// Serializes the id.
        /// </summary>
        /// <value>Should the ids be serialized.</value>
        public override bool SerializesId
        {
            get
            {
                // Each link instance carries its Id attribute, which monikers refer to.
                return true; 
            }
        }
        /// <summary>
        /// Uses the full form.
        /// </summary>
        /// <value>Should the ids be serialized as full path.</value>
        public override bool UsesFullForm
        {
            get
            {
                // A reference to this link is written as its complete Id and not as a relative
                // name.
                return true; 
            }
        }
        #endregion
        #endregion
    }
}
