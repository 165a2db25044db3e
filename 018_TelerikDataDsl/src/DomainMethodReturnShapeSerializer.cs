namespace Telerik.Data.Dsl
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Xml;
    using Microsoft.VisualStudio.Modeling;

    /// <summary>
    /// Serializer for DomainMethodReturnShape in domain model EntityDiagram.
    /// </summary>
    public class DomainMethodReturnShapeSerializer : DomainTypeSerializer
    {
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #region Constructors
        /// <summary>
        /// DomainMethodReturnShapeSerializer
        /// </summary>
        public DomainMethodReturnShapeSerializer()
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Called when the SerializerDirectory is Reset so that the
        /// serializer is able to clear its state and use new directory.
        /// </summary>
        public override void Reset()
        {
            // Both derived-class tables are cleared here, so the next lookup rebuilds them from
            // the new directory instead of reusing serializers from the old one.
            base.Reset();
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        #endregion Public methods
        #region Protected method overrides

        #region XmlTagName
        /// <summary>
        /// Name of top-level XML tag for reading and writing.
        /// </summary>
        public override string XmlTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "domainMethodReturnShape";
            }
        }
        #endregion

        #region MonikerTagName
        /// <summary>
        /// Name of top-level XML tag for reading and writing a referenced moniker string.
        /// </summary>
        public override string MonikerTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "domainMethodReturnShapeMoniker";
            }
        }
        #endregion

        #region MonikerPropertyName
        /// <summary>
        /// XmlAttribute used for the moniker reference.
        /// </summary>
        public override string MonikerAttributeName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "name";
            }
        }
        #endregion

        #region Read
        /// <summary>
        /// Read this element from the given reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">In-memory element to full in.</param>
        /// <param name="reader">XmlReader to read in the information from.</param>
        /// <remarks>
        /// Post-conditions: The reader is left on the end element tag for this element.
        /// Callers should always read the contents first, and allow contents can only read if the attributes were read.
        /// The element is fully initialized - child elements/relationships have been read in.
        /// </remarks>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            #region Check Parameters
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
            #endregion

            // Read the element from its attributes.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            // When the attributes failed to read or the element has no body, the whole element is
            // skipped in one step, so the reader still ends past this element and no child is read
            // into a half-initialized shape.
            if (serializationContext.Result.Failed || reader.IsEmptyElement)
            {
                SerializationUtilities.Skip(reader);
                return;
            }
            // Extensions are read before the regular contents, so they must come first among the
            // children in the XML. WriteExtensions is called before WriteElements for the same
            // reason.
            SerializationUtilities.SkipToFirstChild(reader);

            // Read the element from its extensions
            EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

            // The loop runs while the reader sits on a child element start tag. ReadElements
            // consumes what it recognizes. Anything still on an element afterwards is reported as
            // unexpected and skipped, so an unknown child cannot stall the loop.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // Read the regular contents.
                this.ReadElements(serializationContext, element, reader);
                // This check repeats the loop condition after ReadElements, so an element that
                // ReadElements left unread is reported once and skipped instead of being passed to
                // ReadElements again.
                if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                {
                    EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                    SerializationUtilities.Skip(reader);
                }
            }

            // This final Skip moves the reader past the end tag of this element, so the caller's
            // loop resumes on the next sibling.
            SerializationUtilities.Skip(reader);
        }
        #endregion

        #region ReadPropertiesFromAttributes
        /// <summary>
        /// Read the property values to use in initializing an instance from the element's attributes and advance to the contents fo the element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="element">In-memory element being read.</param>
        /// <param name="reader">XmlReader</param>
        /// <remarks>
        /// Subclasses can overload this if they need to do per-attribute state setup (e.g. when external reads are performed)
        /// before other attributes are read.  A typical example is per-attribute xml version handling.
        /// The order in which properties is being read is the order in which they are written by the WritePropertiesAsAttributes method.
        /// Pre-condition: The XmlReader is on an element with IsAttributes = true.
        /// Post-condition: Methods exit with the XmlReader back on the element with IsAttributes = true.
        /// </remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void ReadPropertiesFromAttributes (SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadPropertiesFromAttributes (serializationContext, element, reader);
            // The element is cast without a type check, so callers must pass a
            // DomainMethodReturnShape.
            DomainMethodReturnShape targetElement = element as DomainMethodReturnShape;
            if (!serializationContext.Result.Failed)
            {
                // If the attribute is absent, DomainMethodType keeps the value it already had when
                // the element was created.
                string attr = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "domainMethodType");
                if (attr != null)
                {
                    DomainFunctionType val;
                    // A value that does not parse as DomainFunctionType is reported as ignored.
                    // The property stays unchanged and reading continues, without failing the
                    // load.
                    if (SerializationUtilities.TryGetValue(serializationContext, attr, out val))
                    {
                        targetElement.DomainMethodType = val; // DomainMethodType
                    }
                    else
                    {
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "domainMethodType", typeof(DomainFunctionType), attr);
                    }
                }
            }
        }
        #endregion

        #region TryCreateInstance
        /// <summary>
        /// Given XmlReader state, create a model element to be the target of XML deserialization.
        /// We return null if this is not the right serializer for the model element. 
        /// </summary>
        /// <param name="serializationContext">SerializationContext.</param>
        /// <param name="reader">XmlReader, with element tag already read, in IsAttributes mode.</param>
        /// <param name="partition">Partition to assign new element to.</param>
        /// <returns>new element of a derived class - we know that the reader is not empty (IsEmptyElement is false)</returns>
        /// <remarks>
        /// Implementations of TryCreateInstance should not read attributes and may only read as far as the local name, namespace URI, and NodeType.
        /// Pre-conditions: IsAttributes=true.
        /// Post-conditions: XmlReader should still be pointed at the top-level element start tag for this model element.
        /// </remarks>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            #region Check Parameters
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
            #endregion

            ModelElement newElement = null;
            if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element) return newElement;
            string tagName = reader.LocalName;

            // An exact, case-sensitive tag match means the element is of this class itself. Any
            // other tag may still belong to a derived shape class, which the lookup table below
            // resolves.
            if (string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
            {
                // The reader matches should be serializing a root element of exactly type DomainMethodReturnShape,
                // Otherwise it will be handled by one of the derived types below.
                newElement = this.CreateInstance(serializationContext, reader, partition);
            }
            else
            {
                // Lazily fill in a dictionary mapping all derived classes to their tag names
                if (null == derivedClasses)
                {
                    this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                // Check if this is a derived class of DomainMethodReturnShape and call the appropriate TryCreateInstance()
                DomainClassInfo derivedClass;
                // A tag that belongs to no derived class leaves newElement null. A null result
                // tells the caller that this serializer does not handle the element.
                if (derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
                {
                    DomainMethodReturnShapeSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainMethodReturnShapeSerializer;
                    // The derived serializer creates the instance, so the new element has the
                    // derived class's type and not DomainMethodReturnShape.
                    newElement = serializer.CreateInstance(serializationContext, reader, partition);
                }
            }
            return newElement;
        }
        #endregion

        #region CreateInstance
        /// <summary>
        /// Create a singleton element for this domain class in the given partition.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader.</param>
        /// <param name="partition">partition.</param>
        /// <returns>New element.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Each call creates a new element in the given partition. Its properties are filled in
            // afterwards by Read.
            return new DomainMethodReturnShape(partition);
        }
        #endregion

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // If we don't find the appropriate serializer we don't do any action, since the unknown class will be handled later
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo castClass = domainDataDirectory.GetDomainClass(DomainMethodReturnShape.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedClasses = castClass.AllDescendants;
            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    Type implementationClass = derivedClass.ImplementationClass;
                    // Abstract descendants are left out because no element can be created for
                    // them, so a tag of an abstract class never maps to a serializer here.
                    if (implementationClass.IsAbstract)
                    {
                        continue;
                    }

                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (null != serializer)
                    {
                        string tagName = serializer.XmlTagName;
                        if (!string.IsNullOrEmpty(tagName))
                        {
                            // Dictionary.Add throws if two concrete descendants report the same
                            // XmlTagName, so tag names must be unique across the hierarchy.
                            this.derivedClasses.Add(tagName, derivedClass);
                        }
                    }
                }
            }
        }

        #region Monikers
        /// <summary>
        /// Given XmlReader state, create a model element to be the target of a serialized moniker string.
        /// We return null if this is not the right serializer for the model element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext</param>
        /// <param name="reader">XmlReader</param>
        /// <param name="sourceRolePlayer">parent model element that has a moniker reference to this element.</param>
        /// <param name="relDomainClassId">parent embedding relationship with a moniker reference to this element.</param>
        /// <param name="partition">Partition in memory to store the element.</param>
        /// <returns>model element or null.  If null, outer loop will Skip() the reader.</returns>
        /// <remarks>
        /// Implementations of TryCreateMonikerInstance should not read attributes and may only read as far as the local name, namespace URI, and NodeType.
        /// Pre-conditions: IsAttributes=true.
        /// Post-conditions: XmlReader should still be pointed at the top-level element start tag for this moniker string.
        /// </remarks>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            #region Check Parameters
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
            #endregion

            Moniker newMoniker = null;
            if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element) return newMoniker;
            string tagName = reader.LocalName;

            if (string.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
            {
                // The reader matches should be serializing a reference of exactly type DomainMethodReturnShape,
                // Otherwise it will be handled by one of the derived types below.
                newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
            }
            else
            {
                // Lazily fill in a dictionary mapping all derived classes to their tag names
                if (null == derivedClassMonikers)
                {
                    this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                // Check if this is a derived class of DomainMethodReturnShape and call the appropriate TryCreateInstance()
                DomainClassInfo derivedClass;
                // An unknown moniker tag returns null, and the outer loop then skips the reader.
                if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
                {
                    DomainMethodReturnShapeSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainMethodReturnShapeSerializer;
                    newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
            }
            return newMoniker;
        }

        /// <summary>
        /// Create a singleton moniker for this domain class in the given partition.
        /// </summary>
        /// <param name="serializationContext">SerializationContext.</param>
        /// <param name="reader">XmlReader.</param>
        /// <param name="sourceRolePlayer">parent model element that has a moniker reference to this element</param>
        /// <param name="relDomainClassId">parent embedding relationship with a moniker reference to this element.</param>
        /// <param name="partition">Partition in memory to store the element.</param>
        /// <returns>new element.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string refval = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // A missing or empty name attribute gives no target to resolve. The problem is
            // reported and null is returned, so no moniker is created for the reference.
            if (string.IsNullOrEmpty(refval))
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }

            DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            // The relationship serializer turns the stored name into a moniker that is resolved
            // later against the store. The referenced element may not have been read yet at this
            // point.
            Moniker newMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainMethodReturnShape.DomainClassId, refval, partition.Store);

            // The file location and, when the reader provides it, the line and column are recorded
            // on the moniker, so a failed resolution can be reported at its position in the XML.
            newMoniker.Location = serializationContext.Location;
            IXmlLineInfo lineInfo = reader as IXmlLineInfo;
            if (null != lineInfo)
            {
                newMoniker.Line = lineInfo.LineNumber;
                newMoniker.Column = lineInfo.LinePosition;
            }
            return newMoniker;
        }

        /// <summary>
        /// This mirrors ConstructDerivedClassesLookupTable but keys on MonikerTagName. It keeps
        /// abstract descendants, because a reference may name an element whose declared type is
        /// abstract.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // If we don't find the appropriate serializer we don't do any action, since the unknown class will be handled later
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo castClass = domainDataDirectory.GetDomainClass(DomainMethodReturnShape.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedClasses = castClass.AllDescendants;
            if (derivedClasses != null)
            {
                foreach (DomainClassInfo derivedClass in derivedClasses)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
                    if (null != serializer)
                    {
                        string tagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(tagName))
                        {
                            // As in the element table, a duplicate moniker tag name among
                            // descendants makes Add throw.
                            this.derivedClassMonikers.Add(tagName, derivedClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write a moniker reference to the given element
        /// </summary>
        /// <param name="serializationContext">SerializationContext to use to report serialization messages</param>
        /// <param name="element">ModelElement instance being serialized</param>
        /// <param name="writer">XmlWriter to write element to.</param>
        /// <param name="sourceRolePlayer">parent model element that has a moniker reference to this element</param>
        /// <param name="relSerializer">parent embedding relationship with a moniker reference to this element.</param>
        /// <remarks>WriteMoniker performs the start tag and end tag.</remarks>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            #region Check Parameters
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
            #endregion

            // The relationship serializer decides the reference text. It must produce what
            // MonikerizeReference accepts on reading, or the reference will not resolve when
            // loaded.
            string refval = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);

            writer.WriteStartElement(MonikerTagName);

            // The reference is written under MonikerAttributeName, which is the same attribute
            // CreateMonikerInstance reads back.
            EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, refval);
            writer.WriteEndElement();
        }
        #endregion
        #region Write
        /// <summary>
        /// Full-depth write-out of an element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext to use to report serialization messages.</param>
        /// <param name="element">element instance to write.</param>
        /// <param name="writer">XmlWriter to write element to.</param>
        /// <param name="rootElementSettings">RootElementSettings.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            #region Check Parameters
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
            #endregion

            // With a target namespace, the element is written in that namespace and the domain
            // model namespaces are declared on it. This applies only when writing a root element.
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

            // Extensions are written only when root settings are given, so a nested shape written
            // without settings carries no extensions.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            // After a failure while writing attributes, the child elements are skipped. The end
            // tag is still written so the XML stays well formed.
            if (!serializationContext.Result.Failed)
            {
                this.WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();
        }
        #endregion
        #region WritePropertiesAsAttributes
        /// <summary>
        /// Write the properties out as serializable XmlAttributes.
        /// The derived class should override this method when it needs to write programmatically.
        /// </summary>
        /// <param name="serializationContext">SerializationContext to use to report serialization messages.</param>
        /// <param name="element">In-memory property bag containing values</param>
        /// <param name="writer">XmlWriter currently poised to write a new element.</param>
        /// <remarks>
        /// WritePropertiesAsAttributes happens before the start tag has been written.
        /// </remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            DomainMethodReturnShape targetElement = element as DomainMethodReturnShape;
            if (!serializationContext.Result.Failed)
            {
                DomainFunctionType attrVal = targetElement.DomainMethodType;
                // The value is converted to text the same way TryGetValue parses it on reading. If
                // the conversion fails, the attribute is omitted.
                string serializedVal = SerializationUtilities.GetString(serializationContext, attrVal);
                if (!serializationContext.Result.Failed)
                {
                    EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "domainMethodType", serializedVal);
                }
            }
        }
        #endregion

        #region CalculateQualifiedName
        /// <summary>
        /// Calculate the qualified name that this instance should be monikerized as.
        /// </summary>
        /// <param name="directory">Associated serializer directory for serializing monikers.</param>
        /// <param name="element">ModelElement to serialize.</param>
        /// <returns>Fully-qualifying moniker name that identifies the target element for out-of-scope references.</returns>
        /// <remarks>Overridden by derived classes with different monikerization schemes, which are relatively rare.</remarks>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check Parameters
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            #endregion

            DomainMethodReturnShape targetElement = element as DomainMethodReturnShape;
            // The moniker is built from Name plus the qualified name of the embedding element,
            // resolved recursively up the embedding chain.
            string eltKeyVal = targetElement.Name;
            string eltKeyQual = null;
            ModelElement container = DomainClassInfo.FindEmbeddingElement(targetElement);
            if (container != null)
            {
                DomainClassXmlSerializer qualProp = directory.GetSerializer(container.GetDomainClass().Id);
                eltKeyQual = qualProp.CalculateQualifiedName(directory, container);
            }
            // With no qualifier, for example for a top-level shape named R1, the result is "/R1".
            if (string.IsNullOrEmpty(eltKeyQual))
            {
                // ie. "/eltKeyVal"
                return string.Format(CultureInfo.CurrentCulture, "/{0}", eltKeyVal);
            }
            // When the qualifier is already fully qualified, for example "/M/D", the name is
            // appended as "/M/D/R1". Otherwise, for example with "M", a leading slash is added to
            // give "/M/R1".
            if (SimpleMonikerResolver.IsFullyQualified(eltKeyQual))
            {
                // ie. "qualifier/eltKeyVal"
                return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", eltKeyQual, eltKeyVal);
            }
            // ie. "/qualifier/eltKeyVal"
            return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", eltKeyQual, eltKeyVal);
        }
        #endregion

        #region GetMonikerQualifier
        /// <summary>
        /// Gets the moniker qualifier from the serializer of the embedding element.
        /// </summary>
        /// <param name="directory">Associated serializer directory for serializing monikers.</param>
        /// <param name="element">ModelElement to serialize.</param>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check Parameters
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            #endregion

            DomainMethodReturnShape targetElement = element as DomainMethodReturnShape;
            // The qualifier comes only from the embedding chain. A shape with no embedding element
            // gets an empty qualifier.
            ModelElement container = DomainClassInfo.FindEmbeddingElement(targetElement);
            if (container != null)
            {
                DomainClassXmlSerializer prop = directory.GetSerializer(container.GetDomainClass().Id);
                return prop.GetMonikerQualifier(directory, container);
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #endregion

    }
}
