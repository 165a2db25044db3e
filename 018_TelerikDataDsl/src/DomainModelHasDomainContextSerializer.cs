namespace Telerik.Data.Dsl
{

	/// <summary>
	/// XML Serializer for DomainModelHasDomainContext.
	/// </summary>
	public class DomainModelHasDomainContextSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Lookup tables.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps moniker tag names of descendant relationship classes to their class info. It is
		/// built lazily in ConstructDerivedClassMonikersLookupTable and cleared by Reset.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DomainModelHasDomainContextSerializer()
			: base()
		{
		}

		/// <summary>
		/// Resets deserializer state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both lookup tables forces them to be rebuilt on the next read. A serializer
			// reused across stores does not keep class info from an earlier directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		
		/// <summary>
		/// Returns name of XML tag that represents the instance.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "domainModelHasDomainContext"; }
		}
		
		/// <summary>
		/// Returns name of XML tag that represents the moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "domainModelHasDomainContextMoniker"; }
		}

		/// <summary>
		/// Returns moniker name attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Read an embedding relationship, or abort deserialization if not possible.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element instance that represents the deserialization of the parent role.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the XmlTagName element. Upon return, the position will be the last child of the relationship element.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Read properties encoded as attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// If reading the attributes failed, all child content is left unread. The final Skip
			// below still moves the reader past the whole element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element has no target role player, so the link is reported as dangling
				// instead of being read.
				if (!reader.IsEmptyElement)
				{
					// An element is present. Step to first child node.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions.
					EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Deserialize target role player.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// ReadElements may stop at an element it does not recognize. That element is
					// reported and skipped, and the loop tries again with the next sibling. Every
					// pass either consumes content or ends the loop, so it cannot spin forever.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Read properties encoded as elements.
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// Reader still at element, report the unexpected element. The rest of the content will be ignored.
							EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping is what guarantees progress. Without it the loop would see
							// the same unexpected element again and never terminate.
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Report that we have a dangling embedding relationship.
					EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainModelHasDomainContext");
				}
			}

			// Step over the relationship element.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads a single element that serializes a role that this serializer is
		/// responsible for serializing (which is not scalar or embedding).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to deserialize into.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/>. Upon return, the position is unchanged.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Deserialize target role player.
			Microsoft.VisualStudio.Modeling.ModelElement child = null;
			// The DomainContainer serializer is used only to test and create the element. Reading
			// then switches to the serializer of the created class.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(global::Telerik.Data.Dsl.DomainContainer.DomainClassId);
			// Elements that cannot be created as a DomainContainer are reported and skipped one by
			// one. Only the first one that can be created becomes the target role player. The
			// break leaves any later siblings for the ReadElements loop in Read.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				child = childSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (child != null)
				{
					// The link was created with placeholder role assignments, so this fills in the
					// target role with the newly created container. The source role is not set
					// here.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer((element as Microsoft.VisualStudio.Modeling.ElementLink), global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId, child);
					// The serializer is looked up by the child's actual domain class, not by
					// DomainContainer. A derived container therefore reads its own properties and
					// children.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					serializer.Read(serializationContext, child, reader);
					break;
				}
				else
				{
					// Report that the element is unexpected. The rest of the content will be ignored.
					EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}

			// The child is still null when every candidate element was rejected or none was
			// present. The link then has no target and is reported as dangling.
			if (child == null)
			{
				// Report that we have a dangling embedding relationship.
				EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DomainModelHasDomainContext");
			}
		}

		/// <summary>
		/// Reads all attributes from the incoming XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element instance.</param>
		/// <param name="reader">XmlReader positioned at the XML element whose attributes are to be read.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads all elements that holds serialized properties or roles that this serializer is
		/// responsible for deserializing from the incoming XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to deserialize into.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> whose current element is expected to be the start XML element of the element to deserialize. Upon return, the position is unchanged.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Attempts to return an instance of the domain class that is being read by the current deserializer from the incoming XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the start of the incoming XML element.</param>
		/// <param name="partition">The partition in which to create the model element of the instance.</param>
		/// <returns>A valid <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> instance of the domain class or null if the reader is at a wrong position in the incoming XML.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// Passing false allows this class's own tag as well as descendant tags.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempts to directly create derived class instances based on the passed-in tag name.
		/// </summary>
		/// <remarks>This method operates on the assumption that there exists an element link with the given tag.</remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the start of the incoming XML element.</param>
		/// <param name="partition">The partition in which to create the model element of the instance.</param>
		/// <returns>A valid <see cref="Microsoft.VisualStudio.Modeling.ElementLink"/> instance of the domain class or null if the reader is at a wrong position in the incoming XML.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			
			// The result is cast to ElementLink because this overload promises a link. Anything
			// else comes back as null.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
		
		/// <summary>
		/// Attempts to create an instance of this class or one of its subclasses, based on the passed-in tag name and derivedTyesOnly flag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the start of the incoming XML element.</param>
		/// <param name="partition">The partition in which to create the model element of the instance.</param>
		/// <param name="derivedTypesOnly">If set, create only derived instances of the class.</param>
		/// <returns>A valid <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>instance of the domain class or null if the reader is at a wrong position in the incoming XML.</returns>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement result = null;
			// Nothing is created after an earlier failure, at end of input, or when the reader is
			// not on an element start.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// When derivedTypesOnly is set, this class's own tag is not accepted, and only
				// descendant tags found in the lookup table can produce an instance.
				if (!derivedTypesOnly && 
					string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// Create a DomainModelHasDomainContext instance.
					result = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on the first tag that does not match this class.
					// It is then reused until Reset clears it, which makes it reflect the
					// directory of the partition seen at that first lookup.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (this.derivedClasses.TryGetValue(localName, out domainClass))
					{
						// Unknown tags fall through with a null result. The caller then decides
						// whether the element is unexpected.
						if (domainClass != null)
						{
							// The descendant's serializer is cast to this serializer type so that
							// its protected CreateInstance can be called. The tag lookup decides
							// which concrete class gets created.
							DomainModelHasDomainContextSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as global::Telerik.Data.Dsl.DomainModelHasDomainContextSerializer;
							result = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Creates an instance of the class being deserialized from the incoming XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the start of the incoming XML element.</param>
		/// <param name="partition">The partition in which to create the model element of the instance.</param>
		/// <returns>A valid <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/> instance of the domain class that was deserialized from the specified incoming XML element.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string value = reader.GetAttribute("Id");
			try
			{
				System.Guid elementId;
				// A missing Id is not fatal. A fresh Guid is generated and a MissingId message is
				// recorded, so the link is still created but gets a new identity on every load of
				// such a file.
				if (string.IsNullOrEmpty(value))
				{
					elementId = System.Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// A malformed Id makes the Guid constructor throw. The catch blocks below turn
					// that into an InvalidPropertyValue message, and the method returns null
					// instead of aborting the whole load.
					elementId = new System.Guid(value);
				}
				return new global::Telerik.Data.Dsl.DomainModelHasDomainContext(partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainModelDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainContainerDomainRoleId) }, new Microsoft.VisualStudio.Modeling.PropertyAssignment[] { new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, elementId) });
			}
			catch (System.ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), value);
			}
			catch (System.FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), value);
			}
			catch (System.OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), value);
			}
			// Null is reached only after an invalid Id has been reported. Callers treat null as
			// "nothing created here".
			return null;
		}

		/// <summary>
		/// Construct a dictionary of derived class tags -> derived class info.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The comparer uses CurrentCulture to match the string.Compare in
			// InternalTryCreateInstance. Tag lookups and the direct tag test therefore agree on
			// what counts as equal.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Descendants are taken from the relationship class in the partition's domain data
			// directory. Classes not registered there never appear in the table.
			Microsoft.VisualStudio.Modeling.DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = parentClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					// If it's abstract, its tag isn't relevant to the serializer
					System.Type descendantType = descendant.ImplementationClass;
					// Abstract descendants cannot be instantiated, so their tags are left out of
					// the creation table. The moniker table below keeps them.
					if (!descendantType.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						// Descendants without a registered serializer are ignored, so their tags
						// are never recognized when reading.
						if (serializer != null)
						{
							string derivedClassTag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassTag))
							{
								// Dictionary.Add throws if two concrete descendants declare the
								// same XML tag name. Tags must be unique across the descendant
								// hierarchy.
								this.derivedClasses.Add(derivedClassTag, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create a moniker from the incoming XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the start of the incoming XML element.</param>
		/// <param name="sourceRolePlayer">Source role player for the relationship</param>
		/// <param name="relDomainClassId">The relationship's DomainClassId.</param>
		/// <param name="partition">The partition in which to create the model element of the instance.</param>
		/// <returns>A valid <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> object or null if the reader is at a wrong position in the incoming XML.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A moniker tag for this exact class is handled directly. Other tags are resolved
				// through the descendant moniker table.
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Like the creation table, this one is built on first need and kept until
					// Reset.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClass))
					{
						if (domainClass != null)
						{
							DomainModelHasDomainContextSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as global::Telerik.Data.Dsl.DomainModelHasDomainContextSerializer;
							result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Must create a moniker instance from the incoming XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="System.Xml.XmlReader"/> positioned at the start of the incoming XML element.</param>
		/// <param name="sourceRolePlayer">Source role player for the relationship</param>
		/// <param name="relDomainClassId">The relationship's DomainClassId.</param>
		/// <param name="partition">The partition in which to create the model element of the instance.</param>
		/// <returns>A valid <see cref="Microsoft.VisualStudio.Modeling.Moniker"/> object.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string monikerName = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// An empty or absent Id attribute cannot identify a link. It is reported as a missing
			// moniker and null is returned.
			if (string.IsNullOrEmpty(monikerName))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				System.Guid monikerGuid = new System.Guid(monikerName);
				// Normalizing to the "D" format makes the moniker key match the Id text that Write
				// and CalculateQualifiedName emit. For example, a braced value
				// "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}" or a 32-digit unhyphenated value both
				// become the bare 8-4-4-4-12 hyphenated form, so one link resolves the same way
				// however its reference was spelled.
				monikerName = monikerGuid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the normalized Id, the referencing relationship's class and
				// this link's class. Two references resolve to the same link only when all three
				// agree.
				Microsoft.VisualStudio.Modeling.Moniker newMoniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(monikerName, relDomainClassId, global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainClassId, partition.Store), partition.Store);
				newMoniker.Location = serializationContext.Location;
				// Position information is attached only when the reader can supply it. Otherwise
				// the moniker carries only the file location.
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					newMoniker.Line = lineInfo.LineNumber;
					newMoniker.Column = lineInfo.LinePosition;
				}
				return newMoniker;
			}
			catch (System.FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerName);
				return null;
			}
			catch (System.OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerName);
				return null;
			}
		}

		/// <summary>
		/// Construct a dictionary of derived class moniker tags -> derived class info.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainClassId);
			// The same descendant list feeds the moniker table, but abstract classes are kept
			// here, since references may name them.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = parentClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string derivedMonikerTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedMonikerTag))
						{
							// Dictionary.Add throws if two descendants share a moniker tag name,
							// so moniker tags must be unique among all descendants, abstract ones
							// included.
							this.derivedClassMonikers.Add(derivedMonikerTag, descendant);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a relationship as a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer"><see cref="System.Xml.XmlWriter"/> positioned to write the moniker.</param>
		/// <param name="sourceRolePlayer">Source role player for the relationship.</param>
		/// <param name="relSerializer">Serializer for the relationship.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (writer == null)
				throw new System.ArgumentNullException("writer");
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");

			// The moniker stores only the link's Id. Readers resolve it through
			// CreateMonikerInstance, which expects a Guid string.
			string monikerName = CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(this.MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write instance to the XML node.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer"><see cref="System.Xml.XmlWriter"/> positioned to write the element.</param>
		/// <param name="rootElementSettings">Root element settings if element is a root element, null if it's a non-root element.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			if (element == null)
				throw new System.ArgumentNullException("element");
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// The target namespace and domain model namespace declarations are written only on a
			// root element that has a namespace. Nested links are written without them.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Version.ToString(4) requires all four version components to be defined, so a
				// root version must carry major, minor, build and revision.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// The Id is always written as the first attribute in "D" format. CreateInstance reads
			// it back from the same "Id" attribute name.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			// Serialize properties as attributes.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Extensions are written only for root elements and only while no error has been
			// recorded.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write extensions.
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Serialize target role player as element.
			DomainModelHasDomainContext link = element as DomainModelHasDomainContext;
			// Write assumes the element is this link type. With a different type, link is null and
			// reading DomainContainer below fails.
			System.Diagnostics.Debug.Assert(link != null, "element is not a valid instance of DomainModelHasDomainContext.");
			// The target role player is written in full inside the link element, after any
			// extensions and before the other elements. Read expects exactly this order:
			// extensions, then ReadTargetRolePlayer, then ReadElements. Reordering these writes
			// would make saved files unreadable.
			Microsoft.VisualStudio.Modeling.ModelElement child = link.DomainContainer;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
			childSerializer.Write(serializationContext, child, writer);
			
			// Remaining elements are skipped once an error has been recorded. The end tag is still
			// written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				// Write elements.
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes properties as attributes to the current XML output item.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Existing element instance.</param>
		/// <param name="writer">XmlWriter positioned for writing the attribute content.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}


		/// <summary>
		/// Serializes all properties and roles that this serializer is responsible for serializing.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer"><see cref="System.Xml.XmlWriter"/> positioned to write the element.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		
		/// <summary>
		/// Returns the qualified name for an element. Used by the Write method to create
		/// a name for elements that are encoded as elements.
		/// </summary>
		/// <param name="directory">Serialization directory. Holds serializer lookup tables and other serializers.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>For domain relationships, this is the GUID of the moniker.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");

			global::Telerik.Data.Dsl.DomainModelHasDomainContext instance = element as global::Telerik.Data.Dsl.DomainModelHasDomainContext;
			// The qualified name is the link's Id in "D" format, which is exactly the text
			// CreateMonikerInstance normalizes incoming references to.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Determine the type name qualifier for a moniker.
		/// </summary>
		/// <param name="directory">Serialization directory. Holds serializer lookup tables and other serializers.</param>
		/// <param name="element">Element to serialize.</param>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			if (element == null)
				throw new System.ArgumentNullException("element");

			// Relationship monikers need no type qualifier, since the Id alone identifies the
			// link.
			return string.Empty;
		}
		
		/// <summary>
		/// Returns whether or not the serializer can generate the Id for the element.
		/// </summary>
		/// <value>True if the serializer can generate the Id from external data, for example
		/// by getting the Id from the embedding relationship parent.</value>
		/// <remarks>By default, the Moniker is the Id, so isn't required to be serialized.</remarks>
		public override bool SerializesId
		{
			// The Id is always written as an attribute by Write, so this returns true.
			get { return true; }
		}

		/// <summary>
		/// Returns whether or not the serializer serializes a full, non-moniker, form of the XML.
		/// </summary>
		/// <value>True if the serializer serializes the actual element for the instance.</value>
		public override bool UsesFullForm
		{
			// The link is written in full form, with its target container nested inside, not only
			// as a moniker.
			get { return true; }
		}
	}
}
