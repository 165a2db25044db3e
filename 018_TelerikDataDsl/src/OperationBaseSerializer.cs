namespace Telerik.Data.Dsl
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Telerik.OpenAccess;
    using Telerik.OpenAccess.MetaTree.Mapping;
    using System.Linq;
    using System.Xml;

    #region Operation class serializer
    /// <summary>
    /// Serializer for OperationBase and its derived classes.
    /// </summary>
    public class OperationBaseSerializer : MetaMemberSerializer
    {
    #region Construction and initialization

        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Constructor.
        /// </summary>
        public OperationBaseSerializer()
        {
        }

        /// <summary>
        /// Resets the serializer for another use.
        /// </summary>
        public override void Reset()
        {
            // The lookup tables depend on the serializer directory of the current load, so they
            // are dropped here and rebuilt lazily on the next TryCreateInstance or
            // TryCreateMonikerInstance.
            base.Reset();

            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

    #endregion

    #region Public properties

        /// <summary>
        /// Get the name of the xml element that corresponds to an OperationBase.
        /// </summary>
        /// <remarks>
        /// We do not serialize an OperationBase, so provide an empty string.
        /// </remarks>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get
            {
                // An empty tag keeps this abstract kind out of both derived-class lookup tables.
                // Only concrete subclasses supply real element names.
                return String.Empty;
            }
        }

        /// <summary>
        /// Get the name of the moniker element that corresponds to an OperationBase.
        /// </summary>
        /// <remarks>
        /// We do not serialize an OperationBase, so provide an empty string.
        /// </remarks>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Get the name of the moniker attribute that corresponds to an OperationBase.
        /// </summary>
        /// <remarks>
        /// We do not serialize an OperationBase, so provide an empty string.
        /// </remarks>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                return String.Empty;
            }
        }

    #endregion

    #region Read methods

        /// <summary>
        /// Read data that corresponds to OperationBase from an Xml stream and override the data in the specified element.
        /// </summary>
        /// <remarks>
        /// An OperationBase is not read directly, so this always throws.
        /// </remarks>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="element">ModelElement to update.</param>
        /// <param name="reader">XmlReader opened at the corresponding XmlElement.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Reading goes through the concrete subclass serializer chosen in TryCreateInstance,
            // never through this one.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Read attributes that correspond to OperationBase properties from an Xml stream and set the properties in the specified element.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="element">ModelElement to update.</param>
        /// <param name="reader">XmlReader opened at the corresponding XmlElements.</param>
        /// <remarks>The base class properties are read first.</remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            // The cast yields null for a non-OperationBase element, and the property setters below
            // would then throw. Callers must pass an OperationBase.
            OperationBase target = element as OperationBase;
            // Signature
            if (!serializationContext.Result.Failed)
            {
                string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "Signature");
                if (attributeValue != null)
                {
                    string propertyValue;
                    if (SerializationUtilities.TryGetValue<string>(serializationContext, attributeValue, out propertyValue))
                    {
                        target.Signature = propertyValue;
                    }
                    else
                    {
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "Signature", typeof(string), attributeValue);
                    }
                }
            }
            // Concurrency
            if (!serializationContext.Result.Failed)
            {
                string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "Concurrency");
                if (attributeValue != null)
                {
                    OperationConcurrency propertyValue;
                    if (SerializationUtilities.TryGetValue<OperationConcurrency>(serializationContext, attributeValue, out propertyValue))
                    {
                        target.Concurrency = propertyValue;
                    }
                    else
                    {
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "Concurrency", typeof(OperationConcurrency), attributeValue);
                    }
                }
            }
            // Partial
            if (!serializationContext.Result.Failed)
            {
                // The attribute names are case-sensitive in the file: "Signature" and
                // "Concurrency" are capitalized, while "partial" and "returnType" are not. Writing
                // uses the same spellings.
                string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "partial");
                if (attributeValue != null)
                {
                    bool propertyValue;
                    if (SerializationUtilities.TryGetValue<bool>(serializationContext, attributeValue, out propertyValue))
                    {
                        target.Partial = propertyValue;
                    }
                    else
                    {
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "partial", typeof(bool), attributeValue);
                    }
                }
            }
            // ReturnType
            if (!serializationContext.Result.Failed)
            {
                string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "returnType");
                if (attributeValue != null)
                {
                    string propertyValue;
                    if (SerializationUtilities.TryGetValue<string>(serializationContext, attributeValue, out propertyValue))
                    {
                        target.ReturnType = propertyValue;
                    }
                    else
                    {
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "returnType", typeof(string), attributeValue);
                    }
                }
            }
        }

        /// <summary>
        /// Read the elements that all instances of this class could contain.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="element">Element that owns the links and elements to create.</param>
        /// <param name="reader">XmlReader opened at the corresponding element.</param>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);
            OperationBase target = element as OperationBase;
            // The reader must sit on a child element. Text, an end tag or EOF means there are no
            // children to read.
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // ChildElements
                ReadChildElements(serializationContext, target, reader);
            }
        }

        private static void ReadChildElements(SerializationContext serializationContext, OperationBase element, XmlReader reader)
        {
            // OperationHasParameters
            // Note that we use reader.LocalName to determine the child element,
            // because it is possible for us to inherit these child items, and this
            // method will be called on all instances of this class.
            // For OperationHasParameters
            if (!serializationContext.Result.Failed && !reader.EOF &&
                reader.NodeType == XmlNodeType.Element &&
                String.Compare(reader.LocalName, "parameters", StringComparison.CurrentCulture) == 0)
            {
                // An empty <parameters/> has no children, and SkipToFirstChild would move past it.
                // It is skipped as a whole instead.
                if (reader.IsEmptyElement)
                {
                    // Nothing to read
                    SerializationUtilities.Skip(reader);
                    return;
                }

                // Read the containing elements
                SerializationUtilities.SkipToFirstChild(reader);

                ReadOperationHasParametersInstances(serializationContext, element, reader);

                // This moves past the closing </parameters> after the loop has consumed all child
                // elements.
                SerializationUtilities.Skip(reader);
            }
        }

        private static void ReadOperationHasParametersInstances(SerializationContext serializationContext, OperationBase element, XmlReader reader)
        {
            // Each iteration must consume one element, by Read or Skip. Otherwise the loop would
            // never end.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                // Create the child element
                DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(MetaParameter.DomainClassId);
                // The full form is tried first: a parameter element whose kind is found through
                // the MetaParameter serializer.
                MetaParameter target = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as MetaParameter;
                if (target != null)
                {
                    // OperationHasParameters should be the only thing in the elements collection
                    element.Parameters.Add(target);

                    // Dig out the serializer for the newly created class and have it deserialize
                    // into the new instance. The serializer itself will check for the subclass
                    // resolution attribute and call back if needed.
                    DomainClassXmlSerializer actualSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
                    actualSerializer.Read(serializationContext, target, reader);
                }
                else
                {
                    // We didn't find the actual element, so see if we have a relationship.

                    Type expectedType = typeof(OperationHasParameters);

                    // OperationHasParameters
                    DomainRelationshipXmlSerializer relationshipSerializer =
                        serializationContext.Directory.GetSerializer(OperationHasParameters.DomainClassId) as DomainRelationshipXmlSerializer;
                    OperationHasParameters link =
                        relationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as OperationHasParameters;
                    // When the element is not a parameter, it may be a relationship element. A
                    // null here means the element is unknown and gets skipped.
                    if (link != null)
                    {
                        // This is the shortened syntax for this relationship.  There should *not*
                        // be a target defined in the Xml.  If there is, discard it.

                        if (link.GetType() == expectedType) // not sub classed, and it should have been
                        {
                            EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(
                                serializationContext, reader, typeof(OperationHasParameters));
                        }

                        // Hook up the elements
                        DomainRoleInfo.SetRolePlayer(link, OperationHasParameters.OperationDomainRoleId, element);

                        // Dig out the serializer for the newly created class and have it deserialize
                        // into the new instance. The serializer itself will check for the subclass
                        // resolution attribute and call back if needed.
                        DomainClassXmlSerializer actualSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
                        actualSerializer.Read(serializationContext, link, reader);

                    }
                    else
                    {
                        // We didn't find a class or a relationship, so skip this one and deserialize
                        // the rest of the file.
                        SerializationUtilities.Skip(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Attempt to create an instance of OperationBase and attach it to the partition
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="reader">XmlReader opened at the corresponding XmlElement.</param>
        /// <param name="partition">partition that contains the element; the new return element should be added to this partition.</param>
        /// <returns>ModelElement with the type that corresponds to the XmlElement, or null if this Moniker represents a more derived class.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Null arguments throw at once. The other failure paths below return null instead.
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
            ModelElement retVal = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string xmlElementName = reader.LocalName;

                // First check to see if we have created our subclasses lookup table
                if (derivedClasses == null)
                {
                    // Create the hash table
                    ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                // Find the appropriate Domain Class
                DomainClassInfo domainClass = null;
                // A tag missing from the lookup leaves retVal null, which callers take as "not an
                // OperationBase kind" rather than as an error. The null check on domainClass
                // guards against stored null entries.
                if (derivedClasses.TryGetValue(xmlElementName, out domainClass) && domainClass != null)
                {
                    // Call back to the appropriate serializer to read the information
                    OperationBaseSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OperationBaseSerializer;
                    // The derived serializer is expected to be an OperationBaseSerializer. A
                    // serializer registered under another type makes this cast null and the call
                    // throw.
                    retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                }
            }
            return retVal;
        }

        /// <summary>
        /// CreateInstance is called internally to AttemptsToCreateInstance to cause the serializer to construct the instance.
        /// </summary>
        /// <remarks>
        /// All derived classes must override this method.
        /// </remarks>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="reader">XmlReader opened at the corresponding XmlElement.</param>
        /// <param name="partition">partition that contains the element; the new return element should be added to this partition.</param>
        /// <returns>ModelElement with the proper type.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // Concrete subclasses create the instances. This abstract kind never matches its own
            // empty tag, so this path is not reached through TryCreateInstance.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The table is built once per serializer and cleared by Reset. Only concrete descendants
        /// with a non-empty XmlTagName are listed, so this class, whose tag is empty, never maps to
        /// itself. Two descendants sharing a tag make Add throw.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Create the hash table
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo startClass = domainDataDirectory.GetDomainClass(OperationBase.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> subclasses = startClass.AllDescendants;
            if (subclasses != null)
            {
                foreach (DomainClassInfo subclass in subclasses)
                {
                    Type implementationClass = subclass.ImplementationClass;
                    if (!implementationClass.IsAbstract)
                    {
                        DomainClassXmlSerializer subclassSerializer = serializationContext.Directory.GetSerializer(subclass.Id);
                        if (subclassSerializer != null)
                        {
                            string subElementName = subclassSerializer.XmlTagName;
                            if (!String.IsNullOrEmpty(subElementName))
                            {
                                // Add throws ArgumentException on a duplicate tag, so every
                                // concrete operation kind needs its own element name.
                                this.derivedClasses.Add(subElementName, subclass);
                            }
                        }
                    }
                }
            }
        }

    #endregion

    #region Moniker Methods

        /// <summary>
        /// Attempt to create an instance of OperationBase and resolve its moniker.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="reader">XmlReader opened at the corresponding XmlElement.</param>
        /// <param name="sourceRolePlayer">ModelElement that will be the source rolePlayer for the link.</param>
        /// <param name="relDomainClassId">Domain class that corresponds to the relationship being loaded.</param>
        /// <param name="partition">partition that owns the sourceRolePlayer; the new return element should be added to this partition.</param>
        /// <returns>Moniker with the type that corresponds to the XmlElement, or null if this Moniker represents a more derived class.</returns>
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
            Moniker retVal = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string xmlElementName = reader.LocalName;

                // First check to see if we have created our subclasses lookup table
                if (derivedClassMonikers == null)
                {
                    // Create the hash table
                    ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                }

                // Find the appropriate Domain Class
                DomainClassInfo domainClass = null;
                if (derivedClassMonikers.TryGetValue(xmlElementName, out domainClass) && domainClass != null)
                {
                    // Call back to the appropriate serializer to read the information
                    OperationBaseSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as OperationBaseSerializer;
                    retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
            }
            return retVal;
        }

        /// <summary>
        /// CreateMonikerInstance is called internally to AttemptToCreateMonikerInstance
        /// to cause the serializer to construct the moniker instance.
        /// </summary>
        /// <remarks>
        /// All derived classes must override this method.
        /// </remarks>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="reader">XmlReader opened at the corresponding XmlElement.</param>
        /// <param name="sourceRolePlayer">ModelElement that will be the source rolePlayer for the link.</param>
        /// <param name="relDomainClassId">Domain class that corresponds to the relationship being loaded.</param>
        /// <param name="partition">partition that owns the sourceRolePlayer; the new return element should be added to this partition.</param>
        /// <returns>Moniker with the proper type or null on error.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string monikerAttributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // MonikerAttributeName is empty here, so only subclasses with a real attribute name
            // can produce a moniker. A missing or empty value is reported and yields null.
            if (String.IsNullOrEmpty(monikerAttributeValue))
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            // MonikerizeReference is given the moniker text and OperationBase.DomainClassId.
            // Resolution against the store happens later.
            Moniker retVal = relSerializer.MonikerizeReference(
                serializationContext, sourceRolePlayer,
                OperationBase.DomainClassId,
                monikerAttributeValue, partition.Store);
            // File, line and column are recorded so that a moniker which fails to resolve can be
            // reported at its place in the file.
            retVal.Location = serializationContext.Location;
            IXmlLineInfo lineInfo = reader as IXmlLineInfo;
            if (lineInfo != null)
            {
                retVal.Line = lineInfo.LineNumber;
                retVal.Column = lineInfo.LinePosition;
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the element table, abstract descendants are kept here, because a moniker can
        /// refer to any kind that has a MonikerTagName. Duplicate moniker tags also make Add throw.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Create the hash table
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
            DomainClassInfo startClass = domainDataDirectory.GetDomainClass(OperationBase.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> subclasses = startClass.AllDescendants;
            if (subclasses != null)
            {
                foreach (DomainClassInfo subclass in subclasses)
                {
                    DomainClassXmlSerializer subclassSerializer = serializationContext.Directory.GetSerializer(subclass.Id);
                    if (subclassSerializer != null)
                    {
                        string subElementName = subclassSerializer.MonikerTagName;
                        if (!String.IsNullOrEmpty(subElementName))
                        {
                            this.derivedClassMonikers.Add(subElementName, subclass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serialize the data that corresponds to OperationBase as a Moniker into the Xml stream.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="element">ModelElement being serialized; always the root of the tree.</param>
        /// <param name="writer">Open XmlWriter positioned at the appropriate XmlElement parent.</param>
        /// <param name="sourceRolePlayer">ModelElement owner - sourceRolePlayer.</param>
        /// <param name="relSerializer">Relationship serializer that is serializing the monikers.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // OperationBase cannot be referenced by moniker. Any attempt only adds a serialization
            // message and writes nothing.
            EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "OperationBase");
        }

    #endregion

    #region Write methods

        /// <summary>
        /// Write data that corresponds to OperationBase to an Xml stream.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the directory and any status reporting.</param>
        /// <param name="element">ModelElement being serialized; always the root of the tree.</param>
        /// <param name="writer">XmlWriter opened at the appropriate XmlElement parent.</param>
        /// <param name="rootElementSettings">The rootElementSettings parameter depends on the type of call. (For root elements, pass a reference to Store.RootElementSettings. For other elements, pass null.) See RootElementSettings.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // Writing is done by the concrete subclass serializers.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Write data that corresponds to OperationBase properties as xml attributes.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the serializer directory and any status reporting.</param>
        /// <param name="element">ModelElement to serialize data from.</param>
        /// <param name="writer">XmlWriter opened at the appropriate XmlElement parent to serialize as an attribute.</param>
        /// <remarks>The base class properties are written first.</remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            OperationBase target = element as OperationBase;
            #region Signature
            if (!serializationContext.Result.Failed)
            {
                string propertyValue = target.Signature;
                if (!serializationContext.Result.Failed && propertyValue != null)
                {
                    // An empty signature is written only when optional defaults are requested.
                    // Null is never written.
                    if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
                        String.CompareOrdinal(propertyValue, string.Empty) != 0)
                    {
                        EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
                                                            serializationContext, element, writer,
                                                            "Signature", propertyValue);
                    }
                }
            }
            #endregion
            #region Concurrency
            if (!serializationContext.Result.Failed)
            {
                OperationConcurrency propertyValue = target.Concurrency;
                String serializedPropertyValue = SerializationUtilities.GetString(serializationContext, propertyValue);
                if (!serializationContext.Result.Failed)
                {
                    if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
                        String.CompareOrdinal(serializedPropertyValue, "Sequential") != 0)
                    {
                        EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
                                                            serializationContext, element, writer,
                                                            "Concurrency", serializedPropertyValue);
                    }
                }
            }
            #endregion
            #region Partial
            if (!serializationContext.Result.Failed)
            {
                bool propertyValue = target.Partial;
                String serializedPropertyValue = SerializationUtilities.GetString(serializationContext, propertyValue);
                if (!serializationContext.Result.Failed)
                {
                    if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
                        String.CompareOrdinal(serializedPropertyValue, "true") != 0)
                    {
                        EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
                                                            serializationContext, element, writer,
                                                            "partial", serializedPropertyValue);
                    }
                }
            }
            #endregion
            #region ReturnType
            if (!serializationContext.Result.Failed)
            {
                string propertyValue = target.ReturnType;
                // Null and empty return types are both left out, so on reading they come back as
                // the property's default, not as an explicit empty string.
                if (!serializationContext.Result.Failed && !String.IsNullOrEmpty(propertyValue))
                {
                    EntityDiagramsSerializationHelper.Instance.WriteAttributeString(
                                                            serializationContext, element, writer,
                                                            "returnType", propertyValue);
                }
            }
            #endregion
        }

        /// <summary>
        /// Write the elements that all instances of this class could contain.
        /// </summary>
        /// <param name="serializationContext">SerializationContext that provides the serializer directory and any status reporting.</param>
        /// <param name="element">ModelElement to serialize data from.</param>
        /// <param name="writer">XmlWriter to write into.</param>
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);
            OperationBase owner = element as OperationBase;
            if (!serializationContext.Result.Failed)
            {
                WriteChildElements(serializationContext, owner, writer);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
        private static void WriteChildElements(SerializationContext serializationContext, OperationBase element, XmlWriter writer)
        {
            // Do parameters
            ReadOnlyCollection<OperationHasParameters> linkArray = OperationHasParameters.GetLinksToParameters(element);
            // No <parameters> wrapper is written when there are no links, so reading sees no child
            // and leaves Parameters empty.
            if (!serializationContext.Result.Failed && linkArray.Count > 0)
            {
                writer.WriteStartElement("parameters");
                Type expectedType = typeof(OperationHasParameters);

                // Iterate
                foreach (OperationHasParameters link in linkArray)
                {
                    // Stopping early on failure still falls through to WriteEndElement, so the
                    // wrapper element stays balanced.
                    if (serializationContext.Result.Failed)
                    {
                        break;
                    }
                    // Subclassed links are written in the long form with their own serializer.
                    // Plain links are written as the bare parameter element, which the reader
                    // turns back into a link by adding it to Parameters.
                    if (link.GetType() != expectedType)
                    {
                        DomainClassXmlSerializer deriveSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
                        deriveSerializer.Write(serializationContext, link, writer);
                    }
                    else
                    {
                        // No Type Attribute -- the type of the parent element
                        // disambiguates the xml element names.
                        ModelElement myTarget = link.Parameter;
                        DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(myTarget.GetDomainClass().Id);
                        classSerializer.Write(serializationContext, myTarget, writer);
                    }
                }
                writer.WriteEndElement();
            }

        }

        /// <summary>
        /// Calculate the "qualified name" of the ModelElement.
        /// </summary>
        /// <remarks>Generated TargetProperty that corresponds to the Name attribute on custom class.</remarks>
        /// <param name="directory">Directory to use to look up and generate serializers if needed.</param>
        /// <param name="element">element to use to create the qualified name.</param>
        /// <returns>Qualified name of the element.</returns>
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
            // A non-OperationBase element makes target null, and target.Name then throws
            // NullReferenceException.
            OperationBase target = element as OperationBase;
            // The qualified name is the chain of embedding owners' names. For example, with the
            // owner path "/M/E" and the name "Op", the result is "/M/E/Op". With no owner, it is
            // "/Op".
            string targetName = target.Name;
            string parentPath = null;
            ModelElement owner = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(target);
            if (owner != null)
            {
                DomainClassXmlSerializer parentSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
                parentPath = parentSerializer.CalculateQualifiedName(directory, owner);
            }

            if (String.IsNullOrEmpty(parentPath))
            {
                return string.Format(CultureInfo.CurrentCulture, "/{0}", targetName);
            }
            // A parent path that is already fully qualified is used as is. Otherwise a leading
            // slash is added to make it absolute.
            if (SimpleMonikerResolver.IsFullyQualified(parentPath))
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentPath, targetName);
            }
            return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentPath, targetName);
        }

        /// <summary>
        /// Get the namespace directive for this element.
        /// </summary>
        /// <remarks>Generated when ClassHasNamespace.</remarks>
        /// <param name="directory">Directory to use to find serializers.</param>
        /// <param name="element">ModelElement being serialized.</param>
        /// <returns>String containing a default directive for loading types in the absence of any other directives.</returns>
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
            OperationBase target = element as OperationBase;
            // The qualifier is inherited from the nearest embedding owner. An operation with no
            // owner gets an empty qualifier.
            ModelElement owner = Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(target);
            if (owner != null)
            {
                DomainClassXmlSerializer parentSerializer = directory.GetSerializer(owner.GetDomainClass().Id);
                return parentSerializer.GetMonikerQualifier(directory, owner);
            }
            return string.Empty;
        }
    #endregion
    }
    #endregion

}
