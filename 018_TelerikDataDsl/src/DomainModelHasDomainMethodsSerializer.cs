#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Immutability;
using Microsoft.VisualStudio.Modeling.Validation;
namespace Telerik.Data.Dsl
{
    /// <summary>
    /// Serializes the "domainModelHasDomainMethods" domain relationship type.
    /// </summary>
    public class DomainModelHasDomainMethodsSerializer : DomainRelationshipXmlSerializer
    {
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainModelHasDomainMethodsSerializer"/> class.
        /// </summary>
        public DomainModelHasDomainMethodsSerializer()
            : base()
        {
        }

        /// <summary>
        /// Resets any internal state.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

        /// <summary>
        /// Gets the serialized form of the relationship.
        /// </summary>
        /// <value>An <see cref="System.String"/> representing the element.</value>
        public override string XmlTagName
        {
            [DebuggerStepThrough()]
            get
            {
                return "domainModelHasDomainMethods";
            }
        }

        /// <summary>
        /// Gets the serialized form of a reference to the relationship.
        /// </summary>
        /// <value>An <see cref="System.String"/> representing the moniker tag name.</value>
        public override string MonikerTagName
        {
            [DebuggerStepThrough()]
            get
            {
                return "domainModelHasDomainMethodsMoniker";
            }
        }

        /// <summary>
        /// Gets the serialized form of the identifier attribute for a moniker.
        /// </summary>
        /// <value>An <see cref="System.String"/> representing the moniker identifier tag name.</value>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough()]
            get
            {
                return "Id";
            }
        }

        /// <summary>
        /// Reads from serialized element content until the end element
        /// is encountered. All element content is read into the context element
        /// specified.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element that will receive the specified information.</param>
        /// <param name="reader">The <see cref="XmlReader"/> to be used to read element information. The reader is positioned on the content for the element to read.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            #region Check preconditions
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

            // Attributes are read first, while the reader is still on the start tag; moving to the
            // first child would make them unreachable.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            if (!serializationContext.Result.Failed)
            {
                // An empty element cannot hold the method element, so the link would have no
                // target; that case is reported as dangling instead of being read.
                if (!reader.IsEmptyElement)
                {
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Extension data is read straight after moving to the first child, so
                    // extensions must come before the role player element in the file.
                    EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    // The target role player must be read before any other child elements, because
                    // full form places the method element first, ahead of anything handled by
                    // ReadElements.
                    this.ReadTargetRolePlayer(serializationContext, element, reader);

                    // The loop runs until the context fails, the input ends, or the reader leaves
                    // element content (typically at this element's end tag). Each pass lets the
                    // base class consume child elements it recognizes; whatever element is still
                    // current afterwards is reported as unexpected and skipped, so one unknown
                    // child never stops the rest from loading.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                    {
                        this.ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        {
                            EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainModelHasDomainMethods");
                }
            }
            // Runs on every path, including failure, so the reader always ends past this element
            // and the caller can go on with the next sibling.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Reads the target role player element, creates it and sets it as the
        /// target role player of the relationship. If no target role player can be
        /// read, the relationship is reported as dangling.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element that will receive the specified information.</param>
        /// <param name="reader">An <see cref="XmlReader"/> to be used to read element information.</param>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            #region Check preconditions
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

            ModelElement rolePlayer = null;
            DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(DomainMethod.DomainClassId);
            // Candidate elements are tried in order until one yields a method instance. Each
            // element that is not a method is reported and skipped, so a leading unknown element
            // does not hide a later valid one.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                rolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
                if (rolePlayer != null)
                {
                    // Set the role player when we know that an object instantiated.
                    DomainRoleInfo.SetRolePlayer(element as ElementLink, DomainModelHasDomainMethods.DomainMethodDomainRoleId, rolePlayer);

                    // The serializer is looked up by the actual domain class of the created
                    // instance rather than DomainMethod, so a derived method type is read by its
                    // own serializer.
                    DomainClassXmlSerializer relRoleSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)rolePlayer.GetDomainClass()).Id);
                    relRoleSerializer.Read(serializationContext, rolePlayer, reader);
                    // Only one role player is read; any elements after it are left for the main
                    // loop in Read.
                    break;
                }
                
                EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                SerializationUtilities.Skip(reader);
            }
            
            // Also reached when the loop stops because the context failed or the element content
            // ended before a method element was found.
            if (rolePlayer == null)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainModelHasDomainMethods");
            }
        }

        /// <summary>
        /// Reads attribute information and uses it to set values for the element.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element that will receive the specified information.</param>
        /// <param name="reader">The <see cref="XmlReader"/> to be used to read element information.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
        }

        /// <summary>
        /// Reads in sub elements (such as role players) and links them to the given element.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element that will receive the specified information.</param>
        /// <param name="reader">The <see cref="XmlReader"/> to be used to read element information.</param>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);
        }

        /// <summary>
        /// Create the element instance for the matching tag name in the reader.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="reader">An <see cref="XmlReader"/> to be used to read element information. The reader is positioned on the tag for the element to instantiate.</param>
        /// <param name="partition">The partition into which the instance will be created.</param>
        /// <returns>If the xml is for this element or a derived element, then a new instance is returned.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            #region Check preconditions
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

            return InternalTryCreateInstance(serializationContext, reader, partition, false);
        }

        /// <summary>
        /// Create the element instance for the matching tag name in the reader.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="reader">An <see cref="XmlReader"/> to be used to read element information. The reader is positioned on the tag for the element to instantiate.</param>
        /// <param name="partition">The partition into which the instance will be created.</param>
        /// <returns>If the xml is for a derived element, then a new instance is returned.</returns>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            #region Check preconditions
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

            // The as cast returns null when the created element is not an ElementLink, which also
            // covers the case where nothing was created.
            return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
        }

        /// <summary>
        /// Creates an instance of element if the xml maps to actual class or one of its derived classes.
        /// </summary>
        private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
        {
            ModelElement newElement = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;

                // Tag names are matched with a culture-sensitive ordinal-less comparison, and the
                // lookup table below uses the same comparer, so both paths match tag names by the
                // same rule.
                if (!derivedTypesOnly && String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    newElement = this.CreateInstance(serializationContext, reader, partition);
                }
                else 
                {
                    // need to construct lookup table for derived class deserializers
                    if (this.derivedClasses == null)
                    {
                        this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    DomainClassInfo derivedClass = null;
                    // An unknown tag leaves derivedClass null, and the method returns null so the
                    // caller can try another serializer or report the element.
                    this.derivedClasses.TryGetValue(localName, out derivedClass);
                    if (derivedClass != null)
                    {
                        // Assumes every registered derived relationship serializer derives from
                        // this class; otherwise the cast yields null.
                        DomainModelHasDomainMethodsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)derivedClass).Id) as DomainModelHasDomainMethodsSerializer;
                        newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return newElement;
        }

        /// <summary>
        /// Create the element instance.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="reader">The <see cref="XmlReader"/> to be used to read element information. The reader is positioned on the tag for the element to instantiate.</param>
        /// <param name="partition">The partition into which the instance will be created.</param>
        /// <returns>A new instance of the current class.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            string id = reader.GetAttribute("Id");
            try
            {
                Guid elementId;
                // A missing or empty Id does not fail the load: a fresh identifier is generated
                // and the loss is reported as a message, so later references to the old identifier
                // cannot resolve.
                if (string.IsNullOrEmpty(id))
                {
                    // Ok, must assume a new ID was added at some point
                    elementId = Guid.NewGuid();
                    EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
                }
                else
                {
                    // Accepts any format the Guid string constructor supports; a malformed value
                    // throws FormatException or OverflowException and is reported below.
                    elementId = new Guid(id);
                }

                // create the element and return it
                return new DomainModelHasDomainMethods(partition,
                    new RoleAssignment[]
                    { 
                        RoleAssignment.CreatePlaceholderRoleAssignment(DomainModelHasDomainMethods.DomainModelDomainRoleId),
                        RoleAssignment.CreatePlaceholderRoleAssignment(DomainModelHasDomainMethods.DomainMethodDomainRoleId),
                    },
                    new PropertyAssignment[]
                    {
                        new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId),
                    });
            }
            catch (ArgumentNullException)
            {
                // "" can result in an ArgumentNullException from a guid, but it's actually an invalid guid string.
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            catch (FormatException)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            catch (OverflowException)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
            }
            // Reached only after an invalid Id was reported, so callers see null and treat the
            // element as not created.
            return null;
        }

        /// <summary>
        /// Maps the XML tag name of each concrete descendant of this relationship to its domain
        /// class info. Abstract classes are skipped because they cannot be instantiated from XML.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassRoot = domainDataDirectory.GetDomainClass(DomainModelHasDomainMethods.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedHierarchy = domainClassRoot.AllDescendants;

            if (derivedHierarchy != null)
            {
                foreach (DomainClassInfo derivedInfo in derivedHierarchy)
                {
                    if (derivedInfo.ImplementationClass.IsAbstract)
                    {
                        continue;
                    }
                    DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)derivedInfo).Id);
                    if (derivedSerializer != null)
                    {
                        string derivedTagName = derivedSerializer.XmlTagName;
                        if (!string.IsNullOrEmpty(derivedTagName))
                        {
                            // Add throws if two concrete descendants share a tag name, so tag
                            // names must be unique within the hierarchy.
                            this.derivedClasses.Add(derivedTagName, derivedInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Factory method for creating a Moniker (i.e., a symbolic, rather than formal, reference) instance 
        /// for this element type.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="reader">An <see cref="XmlReader"/> to be used to read element information.</param>
        /// <param name="sourceRolePlayer">ModelElement that needs this instance</param>
        /// <param name="relDomainClassId">GuId of the DomainClass that specifies the type of this 
        /// new instance. If this method can handle more than one type of instance, it will
        /// instantiate a more specific type corresponding to the id.</param>
        /// <param name="partition">Partition into which the moniker will be put.</param>
        /// <returns>Instance of the Moniker for this element type</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            #region Check preconditions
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
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else 
                {
                    // need to construct lookup table for derived class deserializers
                    if (this.derivedClassMonikers == null)
                    {
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }

                    DomainClassInfo derivedClass = null;
                    this.derivedClassMonikers.TryGetValue(localName, out derivedClass);
                    if (derivedClass != null)
                    {
                        DomainModelHasDomainMethodsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)derivedClass).Id) as DomainModelHasDomainMethodsSerializer;
                        newMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return newMoniker;
        }

        /// <summary>
        /// Creates the moniker instance.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="reader">The <see cref="XmlReader"/> to be used to read element information. The reader is positioned on the tag for the element to instantiate.</param>
        /// <param name="sourceRolePlayer">ModelElement that needs this instance</param>
        /// <param name="relDomainClassId">GuId of the DomainClass that specifies the type of this 
        ///     new moniker instance.</param>
        /// <param name="partition">Partition into which the moniker will be put.</param>
        /// <returns>Instance of the Moniker for this element type</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string monikerValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // A missing or empty Id attribute is reported and yields no moniker, so the reference
            // is dropped rather than resolved to a guessed identifier.
            if (string.IsNullOrEmpty(monikerValue))
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            try
            {
                Guid id = new Guid(monikerValue);

                // Always convert the id to the canonical format.
                monikerValue = id.ToString("D", CultureInfo.CurrentCulture);

                // create the moniker and return it
                Moniker newMoniker = new Moniker(
                    new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerValue, relDomainClassId, DomainModelHasDomainMethods.DomainClassId, partition.Store),
                    partition.Store);

                // Location, line and column let later resolution errors point to the place of the
                // reference in the file.
                newMoniker.Location = serializationContext.Location;
                // Not every XmlReader exposes line information, so position is recorded only when
                // available.
                IXmlLineInfo info = reader as IXmlLineInfo;
                if (info != null)
                {
                    newMoniker.Line = info.LineNumber;
                    newMoniker.Column = info.LinePosition;
                }

                return newMoniker;
            }
            catch (FormatException)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerValue);
                return null;
            }
            catch (OverflowException)
            {
                EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), monikerValue);
                return null;
            }
        }

        /// <summary>
        /// Unlike the element table, abstract descendants are kept here, since a moniker only
        /// refers to an element and creates no instance of it.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClassRoot = domainDataDirectory.GetDomainClass(DomainModelHasDomainMethods.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedHierarchy = domainClassRoot.AllDescendants;
            if (derivedHierarchy != null)
            {
                foreach (DomainClassInfo derivedInfo in derivedHierarchy)
                {
                    DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)derivedInfo).Id);
                    if (derivedSerializer != null)
                    {
                        string derivedTagName = derivedSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(derivedTagName))
                        {
                            // Add throws on duplicate moniker tag names among descendants.
                            this.derivedClassMonikers.Add(derivedTagName, derivedInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write a symbolic reference to an element into the XmlWriter.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">The <see cref="XmlWriter"/> into which the element should be serialized.</param>
        /// <param name="sourceRolePlayer">ModelElement at the source end of the relationship being serialized, who's asking for this element serialization</param>
        /// <param name="relSerializer">The <see cref="DomainRelationshipXmlSerializer"/> that is serializing the relationship.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            #region Check preconditions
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

            // The moniker value is the link's own identifier in "D" form, matching both the Id
            // attribute written by Write and the format CreateMonikerInstance normalizes to.
            string id = CalculateQualifiedName(serializationContext.Directory, element);
            writer.WriteStartElement(this.MonikerTagName);

            // No foreign Ids here.
            EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, id);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes out the given element instance.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="rootElementSettings">The RootElementSettings passed with the model being serialized, null if a serializer for an element other than the root element is being called on to serialize itself.</param>
        /// <param name="writer">The <see cref="XmlWriter"/> into which the element should be serialized.</param>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            #region Check preconditions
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

            // A schema namespace is written only when this relationship is the root element being
            // saved; nested writes pass null settings and use the default namespace.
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
                // Version.ToString(4) requires all four components to be defined, otherwise it
                // throws ArgumentException.
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            }
            // The Id is written before any other property attributes so that it always appears on
            // the element; CreateInstance reads it back as the link's identifier.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

            this.WritePropertiesAsAttributes(serializationContext, element, writer);

            // Extensions are written only for the root call and before the role player, matching
            // the order in which Read expects them.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            // element must be a DomainModelHasDomainMethods; any other type leaves domainRel null
            // and the next line throws.
            DomainModelHasDomainMethods domainRel = element as DomainModelHasDomainMethods;
            ModelElement rolePlayer = domainRel.DomainMethod;
            DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(((DomainObjectInfo)rolePlayer.GetDomainClass()).Id);

            // Full form nests the complete method element inside the link element, which is why
            // SerializesId and UsesFullForm both return true.
            rolePlayerSerializer.Write(serializationContext, rolePlayer, writer);

            // Further elements are written only if the role player was written without failure, so
            // a failed save does not keep adding content.
            if (!serializationContext.Result.Failed)
            {
                this.WriteElements(serializationContext, element, writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the attributes that are going to be local.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">The <see cref="XmlWriter"/> into which the element should be serialized.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
        }

        /// <summary>
        /// Writes out property and element XML.
        /// </summary>
        /// <param name="serializationContext">A <see cref="SerializationContext"/> for XmlSerializerDirectories to use during serialization.</param>
        /// <param name="element">The element to serialize.</param>
        /// <param name="writer">The <see cref="XmlWriter"/> into which the element should be serialized.</param>
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);
        }

        /// <summary>
        /// Calculates the fully-qualified name for the passed element.
        /// The resulting name will be used when monikers are read or
        /// written to indicate the specific element to reference.
        /// </summary>
        /// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/>.</param>
        /// <param name="element">The <see cref="ModelElement"/> instance.</param>
        /// <returns>An <see cref="System.String"/> of the qualified name.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check preconditions
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            #endregion

            DomainModelHasDomainMethods domainRelationship = element as DomainModelHasDomainMethods;
            // The qualified name is just the link's identifier, with no qualifier prefix, since
            // GetMonikerQualifier returns an empty string.
            return ((ModelElement)(domainRelationship)).Id.ToString("D", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Retrieves the required qualifier text to make monikers reference this element uniquely.
        /// If the element does not need to be uniquely referenced (the default) or if the element
        /// can never be uniquely referenced, then leave this method. If a derived class needs
        /// unique references, then override it to provide the necessary qualifier text. The
        /// qualifier will be placed in front of the qualified name, so any suitable separator,
        /// such as '.', must be provided by this method.
        /// </summary>
        /// <param name="directory">The object <see cref="DomainXmlSerializerDirectory"/> for this instance.</param>
        /// <param name="element">The element whose qualifier method is being called.</param>
        /// <returns>Qualifier text, such as codeModelName.namespaceName</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            #region Check preconditions
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            #endregion
            return String.Empty;
        }

        /// <summary>
        /// Indicates that this serializer calculates and uses the serialized ID attribute of embedded elements.
        /// </summary>
        public override bool SerializesId
        {
            get { return true; }
        }

        /// <summary>
        /// Return true to have the relationship serialized in full form, as its own
        /// element containing the target role player. Return false to have the relationship
        /// information serialized in a shorter form.
        /// </summary>
        public override bool UsesFullForm
        {
            get { return true; }
        }
    }
}
