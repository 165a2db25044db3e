/*
 * Maps DomainType model elements to and from XML, and computes the path-style monikers used to
 * refer to them, though it never reads, writes or creates a DomainType element itself. Incoming
 * XML is routed by its element tag to the serializer of a concrete descendant class, through
 * lookup tables built lazily and cleared by Reset. That serializer's Read and Write call back into
 * the attribute and child-element overrides here. Child elements are read in a fixed order of
 * alternatives: Properties, Methods, the inheritors wrapper, then DomainRole references. Writing
 * emits them in a matching layout, so that a written file can be read back.
 */
namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainTypeSerializer Serializer
	/// </summary>
	public class DomainTypeSerializer : global::Telerik.Data.Dsl.DomainElementSerializer
	{
		/// <summary>
		/// Maps an XML element tag, taken from XmlTagName, to each non-abstract descendant of
		/// DomainType; null until TryCreateInstance first needs it.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag, taken from MonikerTagName, to each descendant of DomainType; null
		/// until TryCreateMonikerInstance first needs it.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// DomainTypeSerializer Constructor
		/// </summary>
		public DomainTypeSerializer()
			: base()
		{
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Reset the serializer.
		/// </summary>
		public override void Reset() 
		{
			base.Reset();
			// Dropping both tables makes the next TryCreateInstance or TryCreateMonikerInstance
			// rebuild them from the domain data directory current at that time.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region Moniker Calculation
		/// <summary>
		/// Generate the partially qualified moniker (/.../...) for an element.
		/// </summary>
		/// <returns>A string of 1 or more monikers. Example: /../elementname</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Generated code.")]
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			// The result is the element's Name, prefixed by the qualified name of whatever embeds
			// it, found by asking that parent's own serializer; this repeats up the embedding
			// chain.
			DomainType domainType = (element as DomainType);
			
			string tagName = domainType.Name;
			
			string embeddingTagName = null;
			
            // A null result means the element has no embedding parent, which leaves
            // embeddingTagName null and selects the plain "/Name" form below.
            global::Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(domainType);
			
            if (embeddingElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				
                embeddingTagName = embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
			}

			// With no parent, or a parent whose qualified name is empty, a type named Customer
			// yields "/Customer".
			if (string.IsNullOrEmpty(embeddingTagName))
			{
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}", tagName);
			}
			else if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(embeddingTagName))
			{
				// A parent name that SimpleMonikerResolver already treats as fully qualified is
				// used as is, so only "/Name" is appended to it.
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", embeddingTagName, tagName);
			}
			else
			{
				// Otherwise a leading slash is added, so a parent name Model and a type named
				// Customer give "/Model/Customer".
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", embeddingTagName, tagName);
			}
		}

		/// <summary>
		/// Get the partial moniker qualifier (/.../) for an element that can be used to located embedded elements.
		/// </summary>
		/// <returns>A string of 0 or more monikers. Example: /.../. If the element is not embedded will return string.Empty.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			DomainType domainType = (element as DomainType);
			
			// This uses the same parent lookup as CalculateQualifiedName but stops before
			// appending the element's own name, so it yields only the qualifier under which this
			// element's embedded children are located.
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingElement = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(domainType);
			
            if (embeddingElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingSerializer = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				
                return embeddingSerializer.CalculateQualifiedName(directory, embeddingElement);
            }

			// An element with no embedding parent has no qualifier at all.
			return string.Empty;
		}
		#endregion //Moniker Calculation

		#region Serialization Properties
		/// <summary>
		/// Return the XML tag name.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				// An empty tag means DomainType has no XML element of its own; the lookup tables
				// below drop serializers whose tag is empty, so only descendants with a real tag
				// can be matched.
				return string.Empty;
			}
		}

		/// <summary>
		/// Return the XML tag name for monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				// Empty for the same reason: a moniker tag can be matched only through a
				// descendant's serializer.
				return string.Empty;
			}
		}

		/// <summary>
		/// Return the XML moniker attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThroughAttribute]
			get
			{
				// CreateMonikerInstance reads the attribute with this name, so it depends on the
				// serializer instance that method is called on.
				return string.Empty;
			}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Read the element from file.
		/// </summary>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Loading always goes through TryCreateInstance, which hands the element to a
			// descendant's serializer; that serializer's Read then calls the protected overrides
			// below.
			throw new global::System.NotSupportedException();
		}
		
		/// <summary>
		/// Read the attributes of the element.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// The base serializer reads its own attributes first; each block below then runs only
			// while no earlier step has marked the context as failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			DomainType instance = (element as DomainType);
			string strValue;

			if (!serializationContext.Result.Failed)
			{				
				strValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "accessModifier");
	
				// A null value means the attribute is absent, and the property keeps the value it
				// already had.
				if (strValue != null)
				{
					TypeAccessModifier propValue;
					
					// A value that does not parse as a TypeAccessModifier is reported as ignored,
					// and the property is left unchanged rather than the read being aborted.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<TypeAccessModifier>(serializationContext, strValue, out propValue))
					{
						instance.AccessModifier = propValue;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "accessModifier", typeof(TypeAccessModifier), strValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{				
				strValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "inheritanceModifier");
	
				if (strValue != null)
				{
					TypeInheritanceModifier propValue;
					
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<TypeInheritanceModifier>(serializationContext, strValue, out propValue))
					{
						instance.InheritanceModifier = propValue;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "inheritanceModifier", typeof(TypeInheritanceModifier), strValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{				
				strValue = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "showPropertiesCompartment");
	
				if (strValue != null)
				{
					bool propValue;
					
					// For example, "true" sets ShowPropertiesCompartment, while a value that does
					// not convert to bool is only reported as ignored.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<bool>(serializationContext, strValue, out propValue))
					{
						instance.ShowPropertiesCompartment = propValue;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "showPropertiesCompartment", typeof(bool), strValue);
					}
				}
			}
		}

		/// <summary>
		/// Read the child elements of the element.
		/// </summary>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			DomainType instance = (element as DomainType);

			// The child loop starts only when the reader is on an element start, not at end of
			// file or on the closing tag of this element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, instance, reader);
			}
		}
			
		/// <summary>
		/// Read the child elements of the element.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Telerik.Data.Dsl.DomainTypeReferencesDomainRoles", Justification = "Creating a relationship has the side-effect of connecting up the role-players.")]
		private static void ReadChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, DomainType element, global::System.Xml.XmlReader reader)
		{
			// Each pass must leave the reader on the next sibling element, either through a child
			// serializer's Read or through Skip; the loop ends at the parent's end tag, at end of
			// file, or on failure.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Inheritance links are nested inside an "inheritors" wrapper element rather than
				// appearing directly among the other children.
				if (global::System.String.Compare(reader.LocalName, "inheritors", System.StringComparison.CurrentCulture) == 0)
				{
					// An empty wrapper holds no links and is stepped over whole.
					if (reader.IsEmptyElement)
					{
						//Skip the element by moving to the next sibling element.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
					{
						// Enter the wrapper, read each inheritance child, then Skip past the
						// wrapper's end so the outer loop resumes on the next sibling.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadInheritanceInstances(serializationContext, element, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
				else
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);
					
                    // TryCreateInstance returns null without moving the reader when the tag is not
                    // a Property tag, so each later alternative examines the same element.
                    Property newInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Property;
					
                    if (newInstance != null)
					{
						// Adding the Property to the Properties collection links it to this
						// DomainType before the Property's own Read consumes the XML element.
						element.Properties.Add(newInstance);
						
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newSerializer = serializationContext.Directory.GetSerializer(newInstance.GetDomainClass().Id);
						
                        newSerializer.Read(serializationContext, newInstance, reader);
					}
					else
					{
						global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DomainTypeHasProperties.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
						
                        // This alternative matches links derived from DomainTypeHasProperties that
                        // are written out in full rather than as a bare Property element.
                        DomainTypeHasProperties newRelInstance = relSerializer.TryCreateDerivedInstance(serializationContext, reader, element.Partition) as DomainTypeHasProperties;
						
                        if (newRelInstance != null)
						{
							// Only the DomainType end is set here; the link serializer's Read
							// fills in the rest of the link from the XML.
							global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newRelInstance, DomainTypeHasProperties.DomainTypeDomainRoleId, element);
							
                            global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newSerializer = serializationContext.Directory.GetSerializer(newRelInstance.GetDomainClass().Id);
							
                            newSerializer.Read(serializationContext, newRelInstance, reader);
						}
						else
						{
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer0 = serializationContext.Directory.GetSerializer(Method.DomainClassId);
							
                            // Methods follow the same two-step pattern as Properties: a bare
                            // Method element first, then a full derived DomainTypeHasMethods link.
                            Method newInstance0 = serializer0.TryCreateInstance(serializationContext, reader, element.Partition) as Method;
							
                            if (newInstance0 != null)
							{
								element.Methods.Add(newInstance0);
								
								global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newSerializer0 = serializationContext.Directory.GetSerializer(newInstance0.GetDomainClass().Id);
								
                                newSerializer0.Read(serializationContext, newInstance0, reader);
							}
							else
							{
								global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer0 = serializationContext.Directory.GetSerializer(DomainTypeHasMethods.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
								
                                DomainTypeHasMethods newRelInstance0 = relSerializer0.TryCreateDerivedInstance(serializationContext, reader, element.Partition) as DomainTypeHasMethods;
								
                                if (newRelInstance0 != null)
								{
									global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newRelInstance0, DomainTypeHasMethods.DomainTypeDomainRoleId, element);
									
                                    global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newSerializer0 = serializationContext.Directory.GetSerializer(newRelInstance0.GetDomainClass().Id);
									
                                    newSerializer0.Read(serializationContext, newRelInstance0, reader);
								}
								else
								{
									global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer1 = serializationContext.Directory.GetSerializer(DomainRole.DomainClassId);

									// A DomainRole reference appears as a moniker, not as a full
									// element, and is matched by the moniker tag table of the
									// DomainRole serializer.
									global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance1 = serializer1.TryCreateMonikerInstance(serializationContext, reader, element, DomainTypeReferencesDomainRoles.DomainClassId, element.Partition);

									if (monikerInstance1 != null)
									{
										// Constructing the link connects this DomainType to the
										// moniker, which stands in for the referenced DomainRole;
										// the reader is then moved past the reference element.
										DomainTypeReferencesDomainRoles relInstance1 = new DomainTypeReferencesDomainRoles(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(DomainTypeReferencesDomainRoles.DomainRoleDomainRoleId, monikerInstance1));

										//Skip the element by moving to the next sibling element.
										global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
									}
									else
									{
										global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer1 = serializationContext.Directory.GetSerializer(DomainTypeReferencesDomainRoles.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
										
                                        // The last alternative is a full derived
                                        // DomainTypeReferencesDomainRoles link.
                                        DomainTypeReferencesDomainRoles newRelInstance1 = relSerializer1.TryCreateDerivedInstance(serializationContext, reader, element.Partition) as DomainTypeReferencesDomainRoles;
										
                                        if (newRelInstance1 != null)
										{
											global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(newRelInstance1, DomainTypeReferencesDomainRoles.DomainTypeDomainRoleId, element);
											
                                            global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer newSerializer1 = serializationContext.Directory.GetSerializer(newRelInstance1.GetDomainClass().Id);
											
                                            newSerializer1.Read(serializationContext, newRelInstance1, reader);
										}
										else
										{
											// An element that matches no alternative ends the
											// whole child loop, leaving the reader on that element
											// for the caller to handle.
											return;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
        /// <summary>
		/// Read the child elements created by the serialization of an embedding link.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1806")]
		private static void ReadInheritanceInstances(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, DomainType element, global::System.Xml.XmlReader reader)
		{
			// Runs inside the "inheritors" wrapper; every child stands for an Inheritance link in
			// which this DomainType is the base type.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer deSerializer = serializationContext.Directory.GetSerializer(Inheritance.DomainClassId);
				
                // The preferred form is the full link element, whose serializer reads the
                // inheritor end.
                Inheritance instance = deSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Inheritance;
				
                if (instance != null)
				{
					// Setting the base-type role before Read means the link already points at this
					// DomainType when its own content is read.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, Inheritance.BaseTypeDomainRoleId, element);
					
                    global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					
                    serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(DomainType.DomainClassId);

					// Falls back to a bare DomainType moniker, matched by this serializer's own
					// moniker table.
					global::Microsoft.VisualStudio.Modeling.Moniker targetMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, Inheritance.DomainClassId, element.Partition);

					if (targetMoniker != null)
					{
						// The short form is reported through a serialization message but is still
						// accepted: a link is created with the moniker as the inheritor.
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Inheritance));

						Inheritance relInstance = new Inheritance(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(Inheritance.BaseTypeDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(Inheritance.InheritorDomainRoleId, targetMoniker));

						//Skip the element by moving to the next sibling element.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
					{
						//Skip the element by moving to the next sibling element.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		
        /// <summary>
		/// Attempt create an instance from the information contained in the reader.
		/// </summary>
		/// <param name="serializationContext">Serializer context.</param>
		/// <param name="reader">The XML reader ready to read from.</param>
		/// <param name="partition">Store partition to create the instance in.</param>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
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

			global::Microsoft.VisualStudio.Modeling.ModelElement result = null;

			// Without a readable element start, null is returned and the reader is left where it
			// was.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// The table is built once, from the first partition passed in, and kept until
				// Reset.
				if (this.derivedClasses == null)
				{
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;

				// A tag that is not in the table, such as one belonging to a Property or Method,
				// yields null, which lets ReadChildElements try its next alternative on the same
				// element.
				if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
				{
					DomainTypeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainTypeSerializer;

					// The descendant's serializer creates the element; CreateInstance on this
					// class only throws.
					result = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Serializer does not support the creation of an instance. The user must supply an implementation of this method for the serializer of the most derived ECA.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Always throws, so elements are created only by a descendant serializer that
			// TryCreateInstance has chosen through the tag table.
			throw new global::System.NotSupportedException();
		}

		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Tags are compared with the current culture's case-sensitive string rules.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo abstractDomainClass = domainDataDirectory.GetDomainClass(DomainType.DomainClassId);

			// The table is filled from every descendant of DomainType known to the domain data
			// directory.
			System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = abstractDomainClass.AllDescendants;

			if (allDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::System.Type implClass = derivedClass.ImplementationClass;
					
                    // Abstract implementation classes are left out, because an instance is created
                    // from whatever class a tag maps to.
                    if (!implClass.IsAbstract)//Skip abstract classes.
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						
                        if (derivedClassSerializer != null)
						{
							string tagName = derivedClassSerializer.XmlTagName;

							if (!string.IsNullOrEmpty(tagName))
							{
								// Dictionary.Add throws ArgumentException when two descendants
								// report the same XML tag.
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempt to parse a moniker from the xml and resolve it and if not do nothing.
		/// </summary>
		/// <param name="serializationContext">Serializer context.</param>
		/// <param name="reader">The XML reader ready to read from.</param>
		/// <param name="sourceRolePlayer">The role player the will need to be related to the Moniker.</param>
		/// <param name="relDomainClassId">The relationship that this moniker must be added to.</param>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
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

			global::Microsoft.VisualStudio.Modeling.Moniker result = null;

			// As with TryCreateInstance, a null result leaves the reader in place so that the
			// caller can try another reading.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Built on first use and kept until Reset, separately from the element table.
				if (derivedClassMonikers == null)
				{
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;

				// The matching descendant's serializer parses the moniker; unknown tags return
				// null.
				if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
				{
					DomainTypeSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as DomainTypeSerializer;

					result = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Serializer does not support the creation of an instance from a moniker. The user must supply an implementation of this method for the serializer of the most derived ECA.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute named by MonikerAttributeName on this serializer instance holds the
			// reference text.
			string monikerAttribute = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			
			// A missing or empty attribute is reported and no moniker is produced, so the caller
			// treats the element as unmatched.
			if (string.IsNullOrEmpty(monikerAttribute))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);

				return null;
			}
			
			global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			
            // The relationship serializer turns the reference text into a Moniker for a
            // DomainType, in the partition's store.
            global::Microsoft.VisualStudio.Modeling.Moniker result = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainType.DomainClassId, monikerAttribute, partition.Store);
			
            // Recording the file location, and below the line and column when the reader supplies
            // them, ties the moniker to the place where it was read.
            @result.Location = serializationContext.Location;
			
            global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
			
            if (lineInfo != null)
			{
				@result.Line = lineInfo.LineNumber;
				@result.Column = lineInfo.LinePosition;
			}

			return result;
		}

		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo abstractDomainClass = domainDataDirectory.GetDomainClass(DomainType.DomainClassId);
			
            System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = abstractDomainClass.AllDescendants;

			if (allDerivedClasses != null)
			{
				// Unlike the element table, abstract descendants are not excluded here; only a
				// non-empty MonikerTagName decides inclusion.
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					
                    if (derivedClassSerializer != null)
					{
						string tagName = derivedClassSerializer.MonikerTagName;

						if (!string.IsNullOrEmpty(tagName))
						{
							// A moniker tag shared by two descendants makes Dictionary.Add throw
							// ArgumentException.
							this.derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}
		
        /// <summary>
		/// Write an element as an external reference.
		/// </summary>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Writing a DomainType as a reference is not done: a serialization message is reported
			// and nothing is written.
			EntityDiagramsSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DomainType");
		}
		
        /// <summary>
		/// Write an element.
		/// </summary>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Saving always goes through a descendant's serializer, whose Write calls the
			// protected overrides below.
			throw new global::System.NotSupportedException();
		}
		
        /// <summary>
		/// Write the properties of the element as attributes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Each property is converted to text and written only while the context has not
			// failed, checked both before and after conversion.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			DomainType instance = (element as DomainType);

			if (!serializationContext.Result.Failed)
			{
				TypeAccessModifier propValue = instance.AccessModifier;
				
				string strValue = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<TypeAccessModifier>(serializationContext, propValue);

				if (!serializationContext.Result.Failed)
				{
					// The default "Public" is left out unless the context asks for defaults, so an
					// access modifier of Public writes no attribute, while any other value is
					// written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || System.String.CompareOrdinal(strValue, "Public") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "accessModifier", strValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				TypeInheritanceModifier propValue = instance.InheritanceModifier;
				
				string strValue = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<TypeInheritanceModifier>(serializationContext, propValue);

				if (!serializationContext.Result.Failed)
				{
					// Likewise "None" is treated as the default inheritance modifier and left out.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || System.String.CompareOrdinal(strValue, "None") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "inheritanceModifier", strValue);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				bool propValue = instance.ShowPropertiesCompartment;
				
				string strValue = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<bool>(serializationContext, propValue);

				if (!serializationContext.Result.Failed)
				{
					// ShowPropertiesCompartment has no default check and is written whenever
					// conversion succeeds.
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "showPropertiesCompartment", strValue);
				}
			}
		}

		/// <summary>
		/// Write the child elements of the element.
		/// </summary>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			DomainType instance = (element as DomainType);

			// Children are written only after the base serializer's elements, and only if nothing
			// has failed.
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, instance, writer);
			}
		}

		/// <summary>
		/// Write the child elements of the element.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		private static void WriteChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, DomainType element, global::System.Xml.XmlWriter writer)
		{
			{
				// Properties come first; the layout mirrors what ReadChildElements expects.
				System.Collections.ObjectModel.ReadOnlyCollection<DomainTypeHasProperties> existingRelInstances = DomainTypeHasProperties.GetLinksToProperties(element);

				if (!serializationContext.Result.Failed && existingRelInstances.Count > 0)
				{
					System.Type qsSerializerType = typeof(DomainTypeHasProperties);

					foreach (DomainTypeHasProperties relInstance in existingRelInstances)
					{
						if (serializationContext.Result.Failed)
							break;

						// A link whose runtime type is derived from DomainTypeHasProperties is
						// written in full by its own serializer, which matches the derived-link
						// branch on reading.
						if (relInstance.GetType() != qsSerializerType)
						{
							//Custom serializer for derived types.
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relInstanceSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);

							relInstanceSerializer.Write(serializationContext, relInstance, writer);
						}
						else
						{
							// A plain link is written as just the embedded Property element, which
							// reads back through the Property branch.
							global::Microsoft.VisualStudio.Modeling.ModelElement relatedElementInstance = relInstance.Property;

							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relatedElementSerializer = serializationContext.Directory.GetSerializer(relatedElementInstance.GetDomainClass().Id);

							relatedElementSerializer.Write(serializationContext, relatedElementInstance, writer);
						}
					}
				}
			}

			{
				System.Collections.ObjectModel.ReadOnlyCollection<DomainTypeHasMethods> existingRelInstances = DomainTypeHasMethods.GetLinksToMethods(element);

				if (!serializationContext.Result.Failed && existingRelInstances.Count > 0)
				{
					System.Type qsSerializerType = typeof(DomainTypeHasMethods);

					foreach (DomainTypeHasMethods relInstance in existingRelInstances)
					{
						if (serializationContext.Result.Failed)
							break;

						if (relInstance.GetType() != qsSerializerType)
						{
							//Custom serializer for derived types.
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relInstanceSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);

							relInstanceSerializer.Write(serializationContext, relInstance, writer);
						}
						else
						{
							// Methods use the same rule as Properties: derived links in full,
							// plain links as the bare Method element.
							global::Microsoft.VisualStudio.Modeling.ModelElement relatedElementInstance = relInstance.Method;

							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relatedElementSerializer = serializationContext.Directory.GetSerializer(relatedElementInstance.GetDomainClass().Id);

							relatedElementSerializer.Write(serializationContext, relatedElementInstance, writer);
						}
					}
				}
			}

			{
				System.Collections.ObjectModel.ReadOnlyCollection<Inheritance> existingRelInstances = Inheritance.GetLinksToInheritors(element);

				if (!serializationContext.Result.Failed && existingRelInstances.Count > 0)
				{
					// Inheritance links are always written in full inside an "inheritors" wrapper,
					// which ReadInheritanceInstances unwraps; the wrapper is omitted when there
					// are no links.
					writer.WriteStartElement("inheritors");

					foreach (Inheritance relInstance in existingRelInstances)
					{
						if (serializationContext.Result.Failed)
							break;

						// Each link is written by the serializer for its own runtime domain class.
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relatedElementSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);

						relatedElementSerializer.Write(serializationContext, relInstance, writer);
					}

					writer.WriteEndElement();
				}
			}

			{
				System.Collections.ObjectModel.ReadOnlyCollection<DomainTypeReferencesDomainRoles> existingRelInstances = DomainTypeReferencesDomainRoles.GetLinksToDomainRoles(element);

				if (!serializationContext.Result.Failed && existingRelInstances.Count > 0)
				{
					// The relationship serializer is looked up once and passed to every
					// WriteMoniker call below.
					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DomainTypeReferencesDomainRoles.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;

					System.Type qsSerializerType = typeof(DomainTypeReferencesDomainRoles);

					foreach (DomainTypeReferencesDomainRoles relInstance in existingRelInstances)
					{
						if (serializationContext.Result.Failed)
							break;

						if (relInstance.GetType() != qsSerializerType)
						{
							//Custom serializer for derived types.
							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relInstanceSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);

							relInstanceSerializer.Write(serializationContext, relInstance, writer);
						}
						else
						{
							global::Microsoft.VisualStudio.Modeling.ModelElement relatedElementInstance = relInstance.DomainRole;

							global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer relatedElementSerializer = serializationContext.Directory.GetSerializer(relatedElementInstance.GetDomainClass().Id);

							// A plain link writes only a moniker for the referenced DomainRole,
							// matching the moniker branch on reading; the DomainRole itself is not
							// written here.
							relatedElementSerializer.WriteMoniker(serializationContext, relatedElementInstance, writer, element, relSerializer);
						}
					}
				}
			}
		}
		#endregion

		#endregion
	}
}
