namespace Telerik.Data.Dsl {
    /// <summary>
    /// DomainCustomAttribute domain element serializer.
    /// </summary>
    /// <remarks>
    /// This serializer can handle attributes and elements that are defined in the domain model, but it will
    /// not handle any custom attributes or child nodes.
    /// </remarks>
    public class DomainCustomAttributeSerializer : Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer {
        
        /// <summary>
        /// Lookup table for quick retrieval of non-abstract derived classes by xml tag name.
        /// </summary>
        /// <remarks>
        /// The table is null until the first time it gets used.
        /// </remarks>
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
        
        /// <summary>
        /// Lookup table for quick retrieval of non-abstract derived classes by moniker tag name.
        /// </summary>
        /// <remarks>
        /// The table is null until the first time it gets used.
        /// </remarks>
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
        
        /// <summary>
        /// Constructs a DomainCustomAttributeSerializer serializer.
        /// </summary>
        public DomainCustomAttributeSerializer() {
        }
        
        /// <summary>
        /// Resets the serializer to its default state.
        /// </summary>
        public override void Reset() {
            base.Reset();
            // Clearing both lookup tables forces them to be rebuilt from the current directory on
            // next use.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        
        /// <summary>
        /// Gets the root Xml tag name associated with DomainCustomAttribute.
        /// </summary>
        public override string XmlTagName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return "domainCustomAttribute";
            }
        }
        
        /// <summary>
        /// Gets the moniker Xml tag name associated with DomainCustomAttribute.
        /// </summary>
        public override string MonikerTagName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return "domainCustomAttributeMoniker";
            }
        }
        
        /// <summary>
        /// Gets the name of the moniker attribute associated with DomainCustomAttribute.
        /// </summary>
        public override string MonikerAttributeName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return "Id";
            }
        }
        
        /// <summary>
        /// Reads the element from the Xml. The method calls the protected methods ReadPropertiesAsAttributes and ReadElements to 
        /// associate the attributes and child elements correlating to domain properties and/or roles. Custom attributes can
        /// be handled by both attempting to get an instance of the child class directly, and by overriding
        /// the ReadAttributes and ReadElements methods.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Element to restore data in.</param>
        /// <param name="reader">Source of Xml data representing this element.</param>
        public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
            if ((serializationContext == null)) {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((element == null)) {
                throw new System.ArgumentNullException("element");
            }
            if ((reader == null)) {
                throw new System.ArgumentNullException("reader");
            }
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            // Child content is read only when the attributes were read without a failure. The
            // closing Skip still runs either way, so the reader position stays consistent.
            if (!serializationContext.Result.Failed) {
                if (!reader.IsEmptyElement) {
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                    // Extension data is read before the domain-defined child elements. So
                    // extension content is expected to come first under this element.
                    EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                    // Each pass lets ReadElements take the child elements it knows. If the reader
                    // is still on an element after that, the element is reported as unexpected and
                    // skipped. That way an unknown tag cannot stall the loop, because every pass
                    // either takes or skips at least one node.
                    while (((!serializationContext.Result.Failed 
                                && (!reader.EOF 
                                && (reader.NodeType == System.Xml.XmlNodeType.Element))))) {
                        this.ReadElements(serializationContext, element, reader);
                        if (((!serializationContext.Result.Failed 
                                    && (!reader.EOF 
                                    && (reader.NodeType == System.Xml.XmlNodeType.Element))))) {
                            EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            // Always advances past this element's end tag, even when reading failed or the element
            // was empty. This leaves the reader on the next sibling, so the caller's loop can go
            // on with the following node.
            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            DomainCustomAttribute subject = element as DomainCustomAttribute;
            if (!serializationContext.Result.Failed) {
                string valueName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
                if ((valueName != null)) {
                    string actualValueName;
                    if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueName, out actualValueName)){
                        subject.Name = actualValueName;
                    }
                    else{
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), valueName);
                    }
                }
            }
            if (!serializationContext.Result.Failed) {
                string valueNamespace = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "namespace");
                if ((valueNamespace != null)) {
                    string actualValueNamespace;
                    if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueNamespace, out actualValueNamespace)){
                        subject.Namespace = actualValueNamespace;
                    }
                    else{
                        EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "namespace", typeof(string), valueNamespace);
                    }
                }
            }
        }
        
        protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
            base.ReadElements(serializationContext, element, reader);
            DomainCustomAttribute subject = element as DomainCustomAttribute;
            if (((!serializationContext.Result.Failed 
                        && (!reader.EOF 
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))) {
                DomainCustomAttributeSerializer.ReadChildElements(serializationContext, subject, reader);
            }
        }
        
        private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, DomainCustomAttribute element, System.Xml.XmlReader reader) {
            if (((!serializationContext.Result.Failed 
                        && (!reader.EOF 
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))) {
                // Only the "domainCustomAttributeParameters" wrapper is taken here, matched
                // case-sensitively under the current culture. Any other tag is left for Read to
                // report as unexpected.
                if ((string.Compare(reader.LocalName, "domainCustomAttributeParameters", System.StringComparison.CurrentCulture) == 0)) {
                    if (!reader.IsEmptyElement) {
                        Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                        DomainCustomAttributeSerializer.ReadDomainCustomAttributeHasDomainCustomAttributeParametersInstances(serializationContext, element, reader);
                    }
                    // Skip runs for both the empty and the non-empty wrapper, so the reader always
                    // moves past the wrapper's end.
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                }
            }
        }
        
        private static void ReadDomainCustomAttributeHasDomainCustomAttributeParametersInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, DomainCustomAttribute element, System.Xml.XmlReader reader) {
            while (((!serializationContext.Result.Failed 
                        && (!reader.EOF 
                        && (reader.NodeType == System.Xml.XmlNodeType.Element))))) {
                Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainCustomAttributeHasDomainCustomAttributeParameters.DomainClassId);
                // Full form first: each child is expected to be the link element, which carries
                // its own Id and properties. The link's source role is set to this attribute
                // before the link's own serializer reads its body.
                DomainCustomAttributeHasDomainCustomAttributeParameters newDomainCustomAttributeHasDomainCustomAttributeParameters = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainCustomAttributeHasDomainCustomAttributeParameters;
                if ((newDomainCustomAttributeHasDomainCustomAttributeParameters != null)) {
                    Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newDomainCustomAttributeHasDomainCustomAttributeParameters, DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeDomainRoleId, element);
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(newDomainCustomAttributeHasDomainCustomAttributeParameters.GetDomainClass().Id);
                    childSerializer.Read(serializationContext, newDomainCustomAttributeHasDomainCustomAttributeParameters, reader);
                }
                else {
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer0 = serializationContext.Directory.GetSerializer(DomainCustomAttributeParameter.DomainClassId);
                    // Short form fallback: a bare parameter element without the link wrapper is
                    // still accepted. It is reported as "expecting full form" and linked by adding
                    // it to the collection, so any link properties keep their defaults.
                    DomainCustomAttributeParameter newDomainCustomAttributeParameter = serializer0.TryCreateInstance(serializationContext, reader, element.Partition) as DomainCustomAttributeParameter;
                    if ((newDomainCustomAttributeParameter != null)) {
                        EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DomainCustomAttributeHasDomainCustomAttributeParameters));
                        element.DomainCustomAttributeParameters.Add(newDomainCustomAttributeParameter);
                        Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer0 = serializationContext.Directory.GetSerializer(newDomainCustomAttributeParameter.GetDomainClass().Id);
                        childSerializer0.Read(serializationContext, newDomainCustomAttributeParameter, reader);
                    }
                    else {
                        // A tag that is neither a link nor a parameter is skipped without a
                        // message. This keeps the loop moving forward.
                        Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets an instance of the element being serialized.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Source of Xml data representing this element.</param>
        /// <param name="partition">The partition in which the new element will live.</param>
        /// <returns>An instance of the element being serialized.</returns>
        /// <remarks>
        /// Normally does not need not be overriden, but the base implementation can only create 
        /// instances of the exact type registered for this serializer. That is, if a serializer is
        /// registered for a class with derived classes, this method needs to be overriden in order to 
        /// handle the derived classes (the base implementation would create only instances of the base 
        /// class). The easiest way to handle derived classes is to place this method to derived classes
        /// where it calls the inherited method and then walks up the tree.
        /// </remarks>
        public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
            #region Validate parameters
            if ((serializationContext == null)) {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((reader == null)) {
                throw new System.ArgumentNullException("reader");
            }
            if ((partition == null)) {
                throw new System.ArgumentNullException("partition");
            }
            #endregion
            Microsoft.VisualStudio.Modeling.ModelElement element = null;
            if (!serializationContext.Result.Failed && (!reader.EOF) && (reader.NodeType == System.Xml.XmlNodeType.Element)) {
                string tagName = reader.LocalName;
                // An exact tag match creates this class itself. Any other tag is looked up among
                // concrete derived classes, and the result stays null if nothing matches.
                if (string.Compare(tagName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0) {
                    element = this.CreateInstance(serializationContext, reader, partition);
                }
                else {
                    // Create an instance of a derived class
                    if ((this.derivedClasses == null)) {
                        // Cache the available derived classes and their associated serializers for quick lookup
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
                    if ((this.derivedClasses.TryGetValue(tagName, out derivedClassInfo) && (derivedClassInfo != null))) {
                        // Found a serializer for the tag name, invoke it      
                        DomainCustomAttributeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DomainCustomAttributeSerializer;
                        element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }
        
        /// <summary>
        /// Creates an instance of the element. This method is called by TryCreateInstance, normally
        /// should not be called directly.
        /// </summary>
        protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
            string idString = reader.GetAttribute("Id");
            try {
                System.Guid id;
                // A missing or empty Id does not fail the load. A fresh Guid is generated and a
                // warning is logged, so the element gets a new identity that does not match any
                // earlier references to it.
                if (string.IsNullOrEmpty(idString)) {
                    id = System.Guid.NewGuid();
                    EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else {
                    // new Guid(string) throws FormatException or OverflowException for malformed
                    // text. The catches below turn those into an invalid-value message and a null
                    // result instead of an exception.
                    id = new System.Guid(idString);
                }
                return new DomainCustomAttribute(partition, new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
            }
            catch (System.ArgumentNullException ) {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
            }
            catch (System.FormatException ) {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
            }
            catch (System.OverflowException ) {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
            }
            // Reached only after a caught exception. The caller treats null as "could not create"
            // and skips the element.
            return null;
        }
        
        /// <summary>
        /// Constructs a dictionary of all accessible concrete derived classes and their serializers.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
            Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainCustomAttribute.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfos = domainClass.AllDescendants;
            // No point in constructing the serializer if there are no derived classes
            if ((derivedClassInfos != null)) {
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo info in derivedClassInfos) {
                    System.Type implClass = info.ImplementationClass;
                    // Abstract classes can not get instantiated by the serializer, no need to cache them
                    if ((implClass.IsAbstract == false)) {
                        Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
                        if ((serializer != null)) {
                            string tagName = serializer.XmlTagName;
                            if (!string.IsNullOrEmpty(tagName)) {
                                // Dictionary.Add throws ArgumentException if two derived classes
                                // share a tag name. Tag names must therefore be unique among the
                                // concrete descendants.
                                this.derivedClasses.Add(tagName, info);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets an instance of a moniker. The returned element will not have property values set but may be used
        /// in XLinks.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Source of Xml data representing this element.</param>
        /// <param name="sourceRolePlayer">Instance of the element on the source role of the relationship</param>
        /// <param name="relDomainClassId">GenerateDomainClassId of the relationship that live in sourceRolePlayer</param>
        /// <param name="partition">The partition in which the new element will live.</param>
        /// <returns>An instance of the monikerelement being serialized.</returns>
        public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition) {
            #region Validate parameters
            if ((serializationContext == null)) {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((reader == null)) {
                throw new System.ArgumentNullException("reader");
            }
            if ((sourceRolePlayer == null)) {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            if ((partition == null)) {
                throw new System.ArgumentNullException("partition");
            }
            #endregion
            Microsoft.VisualStudio.Modeling.Moniker moniker = null;
            if (!serializationContext.Result.Failed && (!reader.EOF) && (reader.NodeType == System.Xml.XmlNodeType.Element)) {
                string tagName = reader.LocalName;
                if (string.Compare(tagName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0) {
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else {
                    // Create an instance of a derived class
                    if (this.derivedClassMonikers == null) {
                        // Cache the available derived classes and their associated serializers for quick lookup
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
                    if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClassInfo) && derivedClassInfo != null) {
                        // Found a serializer for the tag name, invoke it      
                        DomainCustomAttributeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as DomainCustomAttributeSerializer;
                        moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return moniker;
        }

        /// <summary>
        /// Gets an instance of a moniker. The returned moniker element will not have property values set but may 
        /// be used in XLinks.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Source of Xml data representing this element.</param>
        /// <param name="sourceRolePlayer">Instance of the element on the source role of the relationship</param>
        /// <param name="relDomainClassId">GenerateDomainClassId of the relationship that live in sourceRolePlayer</param>
        /// <param name="partition">The partition in which the new element will live.</param>
        /// <returns>An instance of the element being serialized.</returns>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition) {
            string attributeValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // A reference with a missing or empty Id cannot be resolved. It is reported and null
            // is returned, so the link is dropped rather than pointing nowhere.
            if (string.IsNullOrEmpty(attributeValue)) {
                EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }
            try {
                // Parsing and reformatting to the "D" form normalises the key text. For example,
                // "{0A1B...}" in braces or upper case becomes lowercase hyphenated text, so it
                // matches the key produced by CalculateQualifiedName on write.
                System.Guid id = new System.Guid(attributeValue);
                // Make sure the string representation is the same, it may not be if the Xml document is corrupt
                attributeValue = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
                Microsoft.VisualStudio.Modeling.Moniker resultMoniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(attributeValue, relDomainClassId, DomainCustomAttribute.DomainClassId, partition.Store), partition.Store);
                // The location and line/column are stored so that an unresolved reference can
                // later be reported at its place in the file.
                resultMoniker.Location = serializationContext.Location;
                System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
                if ((lineInfo != null)) {
                    resultMoniker.Line = lineInfo.LineNumber;
                    resultMoniker.Column = lineInfo.LinePosition;
                }
                return resultMoniker;
            }
            catch (System.FormatException ) {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), attributeValue);
                return null;
            }
            catch (System.OverflowException ) {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), attributeValue);
                return null;
            }
        }

        /// <summary>
        /// Constructs a dictionary of all accessible concrete derived classes and their serializers.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
            Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(DomainCustomAttribute.DomainClassId);
            System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfos = domainClass.AllDescendants;
            // No point in constructing the serializer if there are no derived classes
            if ((derivedClassInfos != null)) {
                // Unlike the element table, abstract classes are kept here, since a moniker only
                // names an Id and never instantiates the class.
                foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo info in derivedClassInfos) {
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
                    if ((serializer != null)) {
                        string tagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(tagName)) {
                            this.derivedClassMonikers.Add(tagName, info);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Write procedure when inlining a reference to a DomainCustomAttribute.
        /// </summary>
        /// <remarks>
        /// In most cases this can use a simple default implementation.  For DomainClasses with
        /// non-property keys, a specific implementation is required.
        /// </remarks>
        public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer) {
            if ((serializationContext == null)) {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((element == null)) {
                throw new System.ArgumentNullException("element");
            }
            if ((writer == null)) {
                throw new System.ArgumentNullException("writer");
            }
            if ((sourceRolePlayer == null)) {
                throw new System.ArgumentNullException("sourceRolePlayer");
            }
            if ((relSerializer == null)) {
                throw new System.ArgumentNullException("relSerializer");
            }
            // The moniker text is the bare Id in "D" form, because GetMonikerQualifier returns an
            // empty string. CreateMonikerInstance relies on this when it parses the value back as
            // a Guid.
            string monikerName = this.CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(this.MonikerTagName);
            EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerName);
            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Write procedure when writing the element as the entry point into the XML document.
        /// </summary>
        public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings) {
            if ((serializationContext == null)) {
                throw new System.ArgumentNullException("serializationContext");
            }
            if ((element == null)) {
                throw new System.ArgumentNullException("element");
            }
            if ((writer == null)) {
                throw new System.ArgumentNullException("writer");
            }
            // The schema namespace and the domain model namespace declarations are written only
            // when this element is the document root with a target namespace set. Otherwise the
            // element is written without a namespace.
            if (((rootElementSettings != null) 
                        && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))) {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else {
                writer.WriteStartElement(this.XmlTagName);
            }
            if (((rootElementSettings != null) 
                        && (rootElementSettings.Version != null))) {
                // Version.ToString(4) throws if the version does not define all four components,
                // such as a Version built from only two numbers.
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }
            // Id is written before the other attributes so that CreateInstance can read it with
            // GetAttribute when loading.
            writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
            this.WritePropertiesAsAttributes(serializationContext, element, writer);
            // Extensions are written only for a root element. This mirrors Read, which reads
            // extensions ahead of the child elements.
            if (((rootElementSettings != null) 
                        && !serializationContext.Result.Failed)) {
                EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }
            if (!serializationContext.Result.Failed) {
                this.WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer) {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
            DomainCustomAttribute subject = element as DomainCustomAttribute;
            if (!serializationContext.Result.Failed) {
                string valueName = subject.Name;
                if ((!serializationContext.Result.Failed 
                            && !string.IsNullOrEmpty(valueName))) {
                    EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", ((string)(valueName)));
                }
            }
            if (!serializationContext.Result.Failed) {
                string valueNamespace = subject.Namespace;
                if ((!serializationContext.Result.Failed 
                            && !string.IsNullOrEmpty(valueNamespace))) {
                    EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "namespace", ((string)(valueNamespace)));
                }
            }
        }
        
        protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer) {
            base.WriteElements(serializationContext, element, writer);
            DomainCustomAttribute subject = element as DomainCustomAttribute;
            if (!serializationContext.Result.Failed) {
                DomainCustomAttributeSerializer.WriteChildElements(serializationContext, subject, writer);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
        private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, DomainCustomAttribute element, System.Xml.XmlWriter writer) {
            System.Collections.ObjectModel.ReadOnlyCollection<DomainCustomAttributeHasDomainCustomAttributeParameters> relationshipToWrite0 = DomainCustomAttributeHasDomainCustomAttributeParameters.GetLinksToDomainCustomAttributeParameters(element);
            // The wrapper element is written only when at least one link exists. An attribute
            // without parameters therefore has no "domainCustomAttributeParameters" node at all.
            if (((!serializationContext.Result.Failed 
                        && (relationshipToWrite0.Count > 0)))) {
                writer.WriteStartElement("domainCustomAttributeParameters");
                foreach (DomainCustomAttributeHasDomainCustomAttributeParameters relationship in relationshipToWrite0) {
                    // Stops after the first failure but still closes the wrapper below, so the XML
                    // stays well formed.
                    if (serializationContext.Result.Failed) {
                        break;
                    }
                    // Each link is written by the serializer for its own runtime class, which
                    // keeps derived link types intact.
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer0 = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
                    serializer0.Write(serializationContext, relationship, writer);
                }
                writer.WriteEndElement();
            }
        }
        
        /// <summary>
        /// Return a unique qualified name for element within the serializationContext namespace.
        /// This qualified name must be repeatable given the same file content unless the serializer's
        /// Reset() method is called.
        /// </summary>
        /// <returns>The qualifier is used during in-lining of elements to create a string that uniquely
        /// identifies each element. The result must be consistent given identical input. CalculateQualified name
        /// must return the same value as GetMonikerQualifier concatenated with XmlConvert.ToString(element.Id)</returns>
        public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) {
            if ((directory == null)) {
                throw new System.ArgumentNullException("directory");
            }
            if ((element == null)) {
                throw new System.ArgumentNullException("element");
            }
            DomainCustomAttribute instance = element as DomainCustomAttribute;
            return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
        }
        
        /// <summary>
        /// Provides the unique portion of the moniker id provided by this specific element.
        /// This module has been generated to provide the element GUID identifier
        /// for all domain element monikers.
        /// </summary>
        /// <remarks>
        /// MonikerId is the concatenation of the current file and the moniker qualifier. It
        /// is guaranteed unique for a particular element as long as the chain of parents back to the
        /// root element are unique
        /// </remarks>
        public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) {
            if ((directory == null)) {
                throw new System.ArgumentNullException("directory");
            }
            if ((element == null)) {
                throw new System.ArgumentNullException("element");
            }
            // An empty qualifier is what lets CalculateQualifiedName equal the qualifier followed
            // by the Id, as the contract above requires.
            return string.Empty;
        }
    }
}
