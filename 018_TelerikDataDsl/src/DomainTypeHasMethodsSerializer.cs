namespace Telerik.Data.Dsl
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics;

	#endregion

	/// <summary>
	/// DomainTypeHasMethods serializer.
	/// </summary>
	public class DomainTypeHasMethodsSerializer : DomainRelationshipXmlSerializer {
			#region Fields
			private Dictionary<string, DomainClassInfo> derivedClasses;
			private Dictionary<string, DomainClassInfo> derivedClassMonikers;
	
			#endregion
			#region Constructors
	
			public DomainTypeHasMethodsSerializer()
			{
			}
			#endregion
	
	        #region Reset override method
	        /// <summary>
	        /// Resets serializer state at the end of a serialization or deserialization operation.
	        /// </summary>
	        public override void Reset()
	        {
				base.Reset();
				derivedClasses = null;
				derivedClassMonikers = null;
			}
			#endregion

			#region Main serialization entry points

					#region XmlTagName method
					#region XmlTagNameCore override method
					/// <summary>
					/// The root element tag name to use when serializing an element of type <see cref="T:DomainTypeHasMethods" />.
					/// </summary>
					/// <value>
					/// Element tag name for root element.
					/// </value>
					public override string XmlTagName
					{
						[DebuggerStepThrough]
						get { return "domainTypeHasMethods"; }
					}
					#endregion
					#endregion 

					#region MonikerTagName method
					#region MonikerTagNameCore override method
					/// <summary>
					/// The element value to use when serializing an element of type <see cref="T:DomainTypeHasMethods" />
					/// when serializing a moniker to use when serializing an element of type <see cref="T:DomainTypeHasMethods" /> to
					/// represent either an element moniker or a link moniker.
					/// </summary>
					/// <value>Moniker tag name for root element.
					/// </value>
					public override string MonikerTagName
					{
						[DebuggerStepThrough]
						get { return "domainTypeHasMethodsMoniker"; }
					}
					#endregion
					#endregion 

					#region MonikerAttributeName method
					#region MonikerAttributeNameCore override method
					/// <summary>
					/// The attribute name to use when serializing the Name attribute in an instance of
					/// type <see cref="T:DomainTypeHasMethods" />
					/// whenserializing a moniker to use when serializing an element of type <see cref="T:DomainTypeHasMethods" />
					/// to represent either an element moniker or a link moniker.
					/// </summary>
					/// <value>Moniker attribute name.
					/// </value>
					public override string MonikerAttributeName
					{
						[DebuggerStepThrough]
						get { return "Id"; }
					}
					#endregion
					#endregion 

					#region Read method
					#region ReadCore override method
					/// <summary>
					/// Deserializes the <paramref name="element"/> from the <paramref name="reader" />.
					/// The <paramref name="reader"/> is assumed to be case-sensitive.
					/// This method is normally callec by the parent <see cref="DomainClassXmlSerializer"/>.
					/// Serialization and deserialization problems are reported through callbacks on
					/// <paramref name="serializationContext" />.
					/// </summary>
					/// <param name="serializationContext">Serialization context</param>
					/// <param name="element">Applies here.</param>
					/// <param name="reader">Input stream, the reader is positioned on the element
					/// corresponding to the current instance on entrance.</param>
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
		
						ReadPropertiesFromAttributes(serializationContext, element, reader);
						if (!serializationContext.Result.Failed)
						{
							// An empty link element has no child for the method, so the link can
							// have no target role player and is reported as dangling instead of
							// read.
							if (!reader.IsEmptyElement)
							{
								// Extensions are read before the role player, so any extension
								// elements in the file must come ahead of the method element.
								SerializationUtilities.SkipToFirstChild(reader);
								EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
								
								// Read TargetRolePlayer.
								ReadTargetRolePlayer(serializationContext, element, reader);
			
								// Each pass must move the reader forward or report an error; an
								// element nothing consumed is reported and skipped, so the loop
								// cannot spin on one node.
								while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
								{
									ReadElements(serializationContext, element, reader);
									if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
									{
										// We didn't read all of the subelements -- an subelement was read that didn't have a deserializer, or whose deserializer returned without reading.
										EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
										SerializationUtilities.Skip(reader);
									}
								}
							}
							else
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainTypeHasMethods");
							}
						}
						// This runs on every path, including failure and the empty element, so the
						// caller always gets the reader past this link element.
						SerializationUtilities.Skip(reader);
					}
					#endregion
					#region ReadTargetRolePlayer method
					/// <summary>
					/// Reads role player in target.
					/// This method is normally called by the parent <see cref="DomainRelationshipXmlSerializer.Read" /> method.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="element">The element.</param>
					/// <param name="reader">Input stream positioned at the relationship element corresponding to the current instance.</param>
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

						ModelElement modelElement = null;
						DomainClassXmlSerializer domainClassXmlSerializer = serializationContext.Directory.GetSerializer(Method.DomainClassId);
						// Elements that are not a method are reported and skipped until one method
						// element is created; only the first one is used, and the loop stops after
						// it.
						while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							modelElement = domainClassXmlSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
							if (modelElement != null)
							{
								// The method is bound to its role before its own content is read,
								// so the read happens on an element that is already attached to
								// this link.
								DomainRoleInfo.SetRolePlayer(element as ElementLink, DomainTypeHasMethods.MethodDomainRoleId, modelElement);
								// The serializer is looked up by the created element's actual
								// class, so a subclass of the method is read with its own
								// serializer and not the base one.
								DomainClassXmlSerializer localSerializer = serializationContext.Directory.GetSerializer((modelElement.GetDomainClass()).Id);
								localSerializer.Read(serializationContext, modelElement, reader);	
			
								break;
							}
							else
							{
								EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
								SerializationUtilities.Skip(reader);
							}
						}
						// This is still null when the loop ran out of elements or stopped on
						// failure without creating a method, so the link has no target.
						if (modelElement == null)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainTypeHasMethods");
						}
					}
					#endregion
	
					#region ReadPropertiesFromAttributes method
					/// <summary>
					/// Processes all of the attributes on <paramref name="reader"/> and updates the properties of <paramref name="element"/>.
					/// </summary>
					/// <param name="serializationContext">Serialization context (describes version being deserialized).</param>
					/// <param name="element">The element being deserialized.</param>
					/// <param name="reader">The <see cref="XmlReader"/> being used to read the input stream; the
					/// reader must be positioned at the element represented by the <paramref name="element"/>.</param>
					/// <remarks>
					/// After this method has returned successfully, <paramref name="reader"/> is still positioned
					/// on the same element, but its attribute properties can no longer be read.
					/// Once the deserailization reaches the top-level element for an element, it will call 
					/// <see cref="SerializationResult.Reset"/> in order to reset the serialization result.
					/// </remarks>
					[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
					protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
					{
						base.ReadPropertiesFromAttributes(serializationContext, element, reader);
					}
					#endregion 
	
					#region ReadElements method
					/// <summary>
					/// Reads properties in sub-elements.
					/// This method is normally called by the parent <see cref="SerializationUtilities.DomainClassXmlSerializer.Read" /> method.
					/// </summary>
					/// <remarks>
					/// Note that this implementation does nothing, because this element has no properties in sub-elements.
					/// However, as a courtesy to anyone who might subclass the serializer, this method does not seal itself.
					/// </remarks>
					/// <param name="serializationContext">Serialization Context.</param>
					/// <param name="element">Element.</param>
					/// <param name="reader">Input stream, the reader is positioned on the element corresponding to the
					/// current instance on entrance.</param>
					protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
					{
						base.ReadElements(serializationContext, element, reader);
					}
					#endregion 
					#endregion 

			#endregion
			#region Serialization/deserialization helpers

					#region TryCreateInstance method
					#region TryCreateInstanceCore method
					/// <summary>
					/// Creates a new instance.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="reader">Xml reader.</param>
					/// <param name="partition">Partition.</param>
					/// <returns>The instance.</returns>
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
					#endregion
					#region TryCreateDerivedInstanceCore method

					/// <summary>
					/// Creates a new derived instance.
					/// Unlike the method <see cref="M:TryCreateInstanceCore" />
					/// , this method also checks for whether the current element is describing a derived type of
					/// the current type.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="reader">Xml reader.</param>
					/// <param name="partition">Partition.</param>
					/// <returns>The instance.</returns>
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
					#endregion
					#region InternalTryCreateInstance method
					/// <summary>
					/// Creates a new instance.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="reader">Xml reader.</param>
					/// <param name="partition">Partition.</param>
					/// <param name="derivedTypesOnly">Derived types only.</param>
					/// <returns>The instance.</returns>
					private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
					{
						ModelElement modelElement = null;
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							string relName = reader.LocalName;
							// With derivedTypesOnly set, even an exact match on this link's own
							// tag is not created here; only tags of descendant link classes are
							// accepted.
							if (!derivedTypesOnly && string.Compare(relName, XmlTagName, StringComparison.CurrentCulture) == 0)
							{
								modelElement = CreateInstance(serializationContext, reader, partition);
							}
							else
							{
								// The table is built once on first need and kept until Reset
								// clears it, so later lookups do not walk the class hierarchy
								// again.
								if (this.derivedClasses == null)
								{
									ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
								}
			
								DomainClassInfo domainClassInfo = null;
								if (this.derivedClasses.TryGetValue(relName, out domainClassInfo) && domainClassInfo != null)
								{
									// This relies on every derived link's serializer being a
									// DomainTypeHasMethodsSerializer; the cast gives null for any
									// other serializer type.
									DomainTypeHasMethodsSerializer localSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DomainTypeHasMethodsSerializer;
									modelElement = localSerializer.CreateInstance(serializationContext, reader, partition);
								}
							}
						}
						// Null means the current node was not recognised or reading had already
						// failed; the caller treats that as "not this link".
						return modelElement;
					}
					#endregion 
					#region CreateInstance method
					/// <summary>
					/// Creates a new instance.
					/// This method is normally called by this class itself or <see cref="TryCreateInstance" /> method.
					/// This method performs instance creation but does not read attributes and contents.
					/// The <paramref name="reader" /> is positioned on the element on which to base instance creation.
					/// The serializer must never read ahead beyond its own elements.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="reader">Input stream.</param>
					/// <param name="partition">Partition to create elements in.</param>
					/// <returns>ModelElement created instance.</returns>
					protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
					{
						// ID attribute.
						String idAttributeValue = reader.GetAttribute("Id");
						try
						{
							Guid id;
							// A missing or empty Id does not stop loading: a new Guid is made and
							// the problem is only reported, so the link gets a fresh identity on
							// each load of such a file.
							if (string.IsNullOrEmpty(idAttributeValue))
							{
								id = Guid.NewGuid();
								EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
							}
							else
							{
								// The Guid constructor throws FormatException for text that is not
								// a Guid; the handlers below turn each of these into a reported
								// invalid value and a null result.
								id = new Guid(idAttributeValue);
							}
							// Both roles get placeholders here; the real role players are set
							// later, the method in ReadTargetRolePlayer, so the link is incomplete
							// until then.
							return new DomainTypeHasMethods(partition, new RoleAssignment[]{RoleAssignment.CreatePlaceholderRoleAssignment(DomainTypeHasMethods.DomainTypeDomainRoleId) , RoleAssignment.CreatePlaceholderRoleAssignment(DomainTypeHasMethods.MethodDomainRoleId) },
								new PropertyAssignment[] {new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
						}
 						catch (ArgumentNullException)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext,
								reader, "Id", typeof(Guid), idAttributeValue);
						}
 						catch (FormatException)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext,
								reader, "Id", typeof(Guid), idAttributeValue);
						}
 						catch (OverflowException)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext,
								reader, "Id", typeof(Guid), idAttributeValue);
						}
						// Reached only after one of the handlers has reported the bad Id, so
						// callers get null with the error already logged.
						return null;
					}
					#endregion 
					#region ConstructDerivedClassesLookupTable method
					/// <summary>
					///  Constructs the lookup table used to map root elements to respective
					///  instances of DomainClassXmlSerializer.
					///  </summary>
					///  <param name="serializationContext">The serialization context to use.<param>
					///  <param name="domainDataDirectory">The domain data directory to use.</param>
					private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
					{
						// Keys are compared with the current culture, the same rule the tag check
						// in InternalTryCreateInstance uses.
						derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
						DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(DomainTypeHasMethods.DomainClassId);
						// AllDescendants covers indirect subclasses too, so a tag of any depth in
						// the hierarchy can be resolved.
						ReadOnlyCollection<DomainClassInfo> derivedClassCollection = rootDomainClass.AllDescendants;
						if (derivedClassCollection != null)
						{
							foreach(DomainClassInfo derivedClass in derivedClassCollection)
							{
								// Skip abstract and mixin classes
								if (derivedClass.ImplementationClass.IsAbstract)
									continue;
								DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
		
								// We could assert here that classSerializer is not null, but we've checked it and produced an error in the validation code.
								if (classSerializer != null)
								{
									String relName = classSerializer.XmlTagName;
									// A serializer with no tag name cannot be matched against a
									// node, so it is left out. Two classes with the same tag make
									// Add throw.
									if (!string.IsNullOrEmpty(relName))
									{
										derivedClasses.Add(relName, derivedClass);
									}
								}
							}
						}
					}
					#endregion 
					#endregion 

			#endregion
			#region Custom moniker serialization methods
					#region TryCreateMonikerInstance method
					#region TryCreateMonikerInstanceCore method
					/// <summary>
					/// Deserializes an element moniker node.
					/// This should attempt to deserialize the moniker the reader is positioned at.
					/// If it does not recognize the element, it should simply return <see langword="null"/> and not modify the reader.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="reader">Xml reader.</param>
					/// <param name="sourceRolePlayer">The element in the source role player.</param>
					/// <param name="relDomainClassId">The id of the relationship domain class.</param>
					/// <param name="partition">Partition.</param>
					/// <returns>A new instance of the moniker (or <see langword="null"/> if the element is not recognized).</returns>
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

							string relName = reader.LocalName;
							// A moniker with this link's own tag is read directly; other tags go
							// through the table of derived moniker tags.
							if (string.Compare(relName, MonikerTagName, StringComparison.CurrentCulture) == 0)
							{
								moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
							}
							else
							{
								if (this.derivedClassMonikers == null)
								{
									ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
								}
			
								DomainClassInfo domainClassInfo = null;
								// A tag not in the table leaves the moniker null and the reader
								// unmoved, as the contract above requires for unknown elements.
								if (this.derivedClassMonikers.TryGetValue(relName, out domainClassInfo) && domainClassInfo != null)
								{
									DomainTypeHasMethodsSerializer localSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DomainTypeHasMethodsSerializer;
									moniker = localSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
								}
							}
						}
						return moniker;
					}
					#endregion

					#region CreateMonikerInstance method
					/// <summary>
					/// Deserializes an element moniker node.
					/// This method is normally called by the <see cref="M:TryCreateMonikerInstance"/> method.
					/// This method either deserializes the moniker to which the <paramref name="reader"/> is currently positioned
					/// and returns a new instance of the moniker or signals an error. The element moniker name is expected to be in an
					/// xml attribute.
					/// If the method is given an incorrect input stream, it may bubble up an unrecognized element error
					/// and return a <see langword="null" />.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="reader">Input stream.</param>
					/// <param name="sourceRolePlayer">The element in the source role player.</param>
					/// <param name="relDomainClassId">The id of the relationship domain class.</param>
					/// <param name="partition">Partition.</param>
					/// <returns>ModelElement created instance.</returns>
					protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
					{
						string monikerAttributeValue =
							EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
						// Without an Id there is nothing to resolve the reference against, so the
						// error is reported and no moniker is made.
						if (string.IsNullOrEmpty(monikerAttributeValue))
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
							return null;
						}
						try
						{
							Guid id = new Guid(monikerAttributeValue);
							// The Id is parsed and written back in "D" form so the key text
							// matches the form used when writing, whatever Guid format the file
							// used. For example, "{0A1B...}" in braces becomes the plain dashed
							// form with no braces.
							monikerAttributeValue = id.ToString("D", CultureInfo.CurrentCulture);
							// The key joins the Id text with the relationship id and this link's
							// class id, so the same Guid under a different relationship gives a
							// different moniker.
							Moniker monikerInstance = new Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerAttributeValue, relDomainClassId, DomainTypeHasMethods.DomainClassId, partition.Store), partition.Store);
							monikerInstance.Location = serializationContext.Location;
							// Line and column are kept only when the reader can give them, so a
							// moniker that cannot be resolved later can be reported at its place
							// in the file.
							IXmlLineInfo lineInfo = reader as IXmlLineInfo;
							if (lineInfo != null)
							{
								monikerInstance.Line = lineInfo.LineNumber;
								monikerInstance.Column = lineInfo.LinePosition;
							}
							return monikerInstance;
						}
						catch (FormatException)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext,
								reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
							return null;
						}
						catch (OverflowException)
						{
							EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
							return null;
						}
					}
					#endregion

					#region ConstructDerivedClassMonikersLookupTable method
					/// <summary>
					///  Constructs the lookup table used to map root monikers to respective
					///  instances of DomainClassXmlSerializer.
					///  </summary>
					///  <param name="serializationContext">The serialization context to use.<param>
					///  <param name="domainDataDirectory">The domain data directory to use.</param>
					private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
					{
						// Unlike the instance table, abstract classes are not skipped here: a
						// moniker only refers to an existing link, so an abstract class's moniker
						// tag can still be matched.
						derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
						DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(DomainTypeHasMethods.DomainClassId);
                        ReadOnlyCollection<DomainClassInfo> derivedClassCollection = rootDomainClass.AllDescendants;
						if (derivedClassCollection != null)
						{
							foreach (DomainClassInfo derivedClass in derivedClassCollection)
							{
								DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

								// We could assert here that classSerializer is not null, but we've checked it and produced an error in the validation code.
								if (classSerializer != null)
								{
									String relName = classSerializer.MonikerTagName;
									if (!string.IsNullOrEmpty(relName))
									{
										derivedClassMonikers.Add(relName, derivedClass);
									}
								}
							}
						}
					}
					#endregion 
					#endregion 

					#region WriteMoniker method

					/// <summary>
					/// Serializes a element moniker.
					/// This method is normally called by <see cref="SerializationUtilities.DomainClassXmlSerializer.WriteMoniker" /> method.
					/// Serialization results may be logged in<paramref name="serializationContext" />.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="element">The element.</param>
					/// <param name="writer">Output stream.</param>
					/// <param name="sourceRolePlayer">The element in the source role player.</param>
					/// <param name="relSerializer">Relationship xml serializer.</param>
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

						// The moniker holds only the link's own Id, matching
						// CalculateQualifiedName and the Id attribute CreateMonikerInstance reads
						// back.
						String attributeValue = CalculateQualifiedName(serializationContext.Directory, element);
						writer.WriteStartElement(MonikerTagName);
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, attributeValue);
						writer.WriteEndElement();
        
						// Note that this code intentionally bypasses calls on the serializers for any referenced elements.
						// We do this to avoid cascading deleting element monikers into the file, but also so that
						// element names and monikers are not inserted into the file except as needed.
					}
					#endregion 
			#endregion

			#region Main serialization entry points
					#region Write method
					/// <summary>
					/// See <see cref="DomainClassXmlSerializer.Write" />.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="element">The element.</param>
					/// <param name="writer">Xml writer.</param>
					/// <param name="rootElementSettings">The root element settings.</param>
					public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
					{
						// Links of this kind are written as part of their source element, never as
						// a root, so a direct Write is not supported.
						throw new NotSupportedException();
					}
					#endregion
					#region WritePropertiesAsAttributes method
					/// <summary>
					/// Write (into an <see cref="XmlWriter" />) all of element <paramref name="element" />'s properties.
					/// The writer must already be opened to the element's start.
					/// This method is normally called by the parent <see cref="DomainClassXmlSerializer.Write" /> method.
					/// </summary>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="element">The element to serializer.</param>
					/// <param name="writer">Xml writer.</param>
					[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
					protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
					{
						base.WritePropertiesAsAttributes(serializationContext, element, writer);
					}
					#endregion 
					#region WriteElements method
					/// <summary>
					/// Serializes properties in sub-elements.
					/// This method is normally called by the parent <see cref="DomainClassXmlSerializer.Write"/> method.
					/// </summary>
					/// <remarks>
					/// Note that this implementation does nothing, because this element has no properties to serialize in sub-elements.
					/// However, as a courtesy to anyone who might subclass the serializer, this method does not seal itself.
					/// </remarks>
					/// <param name="serializationContext">Serialization context.</param>
					/// <param name="element">The element to serialize.</param>
					/// <param name="writer">Xml writer.</param>
					protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
					{
						base.WriteElements(serializationContext, element, writer);
					}
					#endregion 
					#endregion 

			#region Serialization/deserialization helpers
					#region CalculateQualifiedName method
					/// <summary>
					/// Returns a string used to reference this element from other elements.
					/// This method is normally called by individual elements (via their serializers), namely
					/// individual links or the parent <see cref="DomainClassXmlSerializer.Write" />  method.
					/// </summary>
					/// <param name="directory">The directory which owns the serializer (provides access to extensions as well).</param>
					/// <param name="element">The element, if this <paramref name="element"/> is itself a link in a
					/// reference link requiring a qualified name.</param>
					/// <returns>A unique identifier for the element.</returns>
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

						DomainTypeHasMethods instance = element as DomainTypeHasMethods;
						// The "D" form here matches what CreateMonikerInstance builds from a read
						// Id, so written and read references compare equal.
						return instance.Id.ToString("D", CultureInfo.CurrentCulture);
					}
					#endregion 
		
					#region GetMonikerQualifier method
					/// <summary>
					/// Returns a string to be used as the root name for the elements unique id.
					/// This method is normally called by individual direct links (via their serializers), namely
					/// individual implementations of DomainRelationshipXmlSerializer.
					/// </summary>
					/// <param name="directory">The directory which owns the serializer (provides access to extensions as well).</param>
					/// <param name="element">The element.</param>
					/// <returns>A qualifier for the element's unique identifier.</returns>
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

						// An empty qualifier is returned because the link's Guid is unique by
						// itself and needs no root name in front of it.
						return string.Empty;
					}
					#endregion 
		
					#region SerializesId method
					/// <summary>
					/// Overridden to return true.
					/// </summary>
					public override bool SerializesId
					{
						get
						{
							// This makes the link's Id part of its written form, which
							// CreateInstance reads back and monikers refer to.
							return true;
						}
					}
		
					#endregion 
		
					#region UsesFullForm method
					/// <summary>
					/// See <see cref="DomainClassXmlSerializer.UsesFullForm">DomainClassXmlSerializer.UsesFullForm</see>.
					/// </summary>
					public override bool UsesFullForm
					{
						get
						{
							// Returning false tells the framework the short form is used for this
							// link rather than the full form.
							return false;
						}
					}
					#endregion 
			#endregion
	}
}
