namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainClassXmlSerializer for Telerik.Data.Dsl.Comment.
	/// </summary>
	public class CommentSerializer : DomainElementSerializer
	{
		/// <summary>
		/// Lookup table from XML tag name to derived domain class.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table from moniker tag name to derived domain class.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#region Constructor, destructor, finalizer 

	    /// <summary>
		/// CommentSerializer Constructor
		/// </summary>
		public CommentSerializer()
		{
		} 

		#endregion

		#region Public methods

		/// <summary>
		/// Resets the class serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// The lookup tables are built lazily from the domain data directory. Clearing them
			// here makes the next lookup rebuild them.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion
        
		
		#region Properties

		/// <summary>
		/// XML tag name of the serialized element.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "Comment"; }
		}

		/// <summary>
		/// XML tag name of a moniker.
		/// </summary>
		/// <value>Tag name.</value>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "CommentMoniker"; }
		}

		/// <summary>
		/// Moniker attribute name.
		/// </summary>
		/// <value>Moniker attribute name.</value>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "name"; }
		}

		#endregion

		#region Deserialization

		/// <summary>
		/// Read an instance of the domain class the serializer is implemented for.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">The existing instance of the class that is the serialization target.</param>
		/// <param name="reader">XmlReader.</param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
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

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading the attributes failed, the children are not read at all. The element is
			// still skipped at the end.
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <Comment Text="a" /> has no children and no separate
				// end tag, so child reading is left out.
				if (!reader.IsEmptyElement)
				{
					// Read child elements
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Extensions: Read xml element with extension serializer.
					global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);

						// If ReadElements returns while the reader is still on an element, that
						// element matched no known child. It is reported, skipped, and the loop
						// goes on with the next sibling, so one unknown element does not stop the
						// load.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// Unkown child element - Skip unknown nested elements
							global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
		    // This final Skip runs on every path, including failed reads and empty elements, and
		    // moves the reader past this element's end tag. The caller can then carry on at the
		    // next sibling; removing it would leave the reader inside the Comment element.
		    global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads property values assigned as XML attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">A instance of the class for which this serializer is implemented.</param>
		/// <param name="reader">XmlReader.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			global::Telerik.Data.Dsl.Comment targetElement = element as global::Telerik.Data.Dsl.Comment;

			#region Text

			if (!serializationContext.Result.Failed)
			{

				string xmlValue = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "Text");
				// A missing Text attribute leaves the property at its current value. That matches
				// the writer, which leaves empty text out.
				if (xmlValue != null)
				{
					string targetValue;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, xmlValue, out targetValue))
					{
						targetElement.Text = targetValue;
					}	
					else
					{
						// A value that cannot be converted is logged and ignored, and loading
						// continues. Result.Failed is not set by this call itself in the shown
						// code.
						global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "Text", typeof(string), xmlValue);
					}			
				}
			}
			#endregion
		}
		
		/// <summary>
		/// Read child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">A instance of the class for which this serializer is implemented.</param>
		/// <param name="reader">XmlReader.</param>
		protected override 
		
		
			
		void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			global::Telerik.Data.Dsl.Comment targetElement = element as global::Telerik.Data.Dsl.Comment;


			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, targetElement, reader);

			}
		}
		
		/// <summary>
		/// Reads all child elements specified for this element.
		/// </summary>
		private static void ReadChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Telerik.Data.Dsl.Comment element, global::System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					// The domainClass and interface children are matched inside a loop. They may
					// therefore appear in either order, and each may appear more than once (later
					// ones are skipped).
					case "domainClass":
						// An empty <domainClass /> wrapper carries no link and is only stepped
						// over.
						if (!reader.IsEmptyElement)
						{
							// The first call moves into the wrapper to its inner link or moniker
							// element. The skip after it leaves the wrapper.
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

							ReadCommentReferencesMetaClassesInstance(serializationContext, element, reader);

							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						} 
						else
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					case "interface":
						// An empty <interface /> wrapper carries no link and is only stepped over.
						if (!reader.IsEmptyElement)
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

							ReadCommentReferencesInterfacesInstance(serializationContext, element, reader);

							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						} 
						else
						{
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
						break;
					default:
						// An unknown tag ends this method without consuming it, so Read can report
						// and skip it.
						return;
				}
			}
		}
		
		/// <summary>
		/// Reads all child elements specified for this element.
		/// Deserializing CommentReferencesMetaClasses - instantiates instance of Telerik.Data.Dsl.CommentReferencesMetaClasses
		/// unless it already exists and is reachable from the source role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadCommentReferencesMetaClassesInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Telerik.Data.Dsl.Comment element, global::System.Xml.XmlReader reader)
		{	
			// First check if element already has a link to a Telerik.Data.Dsl.CommentReferencesMetaClasses reachable from target role.
			// This limits auto-create to at most one CommentReferencesMetaClasses
			// instance per source role player instance.  Since the CommentReferencesMetaClasses domain
			// relationship doesn't store source role instances this handles contained as well as reference
			// source roles. 
			// Obviously if more than one instance of the same child element is serialized the later instances will override those
			// read from the file.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.CommentReferencesMetaClasses> links =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesMetaClasses>(element, global::Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId);
			// Only the first link found for this comment is kept. Any later domainClass child is
			// skipped whole here, so a comment never gets a second CommentReferencesMetaClasses
			// link on load.
			if (links.Count > 0)
			{
				// Element already has one so skip this one.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}

			// Each pass tries the current child element, first as a full relationship and then as
			// a moniker. If both fail, that child is skipped and the next sibling is tried. The
			// loop ends when a link is made, reading fails, the input ends, or the reader is no
			// longer on an element.
			do
			{
				//Read the serializer information for Telerik.Data.Dsl.CommentReferencesMetaClasses since it does not have own XmlTag.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(global::Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassId);

				// Try create instance.
				global::Telerik.Data.Dsl.CommentReferencesMetaClasses instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::Telerik.Data.Dsl.CommentReferencesMetaClasses;
				if (instance != null)
				{
					// Set link to source role instance.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, global::Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId, element);

					// Deserialize element.
					serializer = serializationContext.Directory.GetSerializer((instance.GetDomainClass() as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
					serializer.Read(serializationContext, instance, reader);
					return;
				}
				else
				{
					// Instance was not resolved.
					// Serializer did not create an instance or partition being serialized into was not the partition identified by the element Id (indicating a cross-partition relationship)
					// Try and deserialize Moniker.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer monikerResolver = serializationContext.Directory.GetSerializer(global::Telerik.Data.Dsl.DomainClass.DomainClassId);

					// Create path to Moniker.
					global::Microsoft.VisualStudio.Modeling.Moniker moniker = monikerResolver.TryCreateMonikerInstance(serializationContext, reader, element, global::Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassId, element.Partition);
					// A null moniker means the child was neither a full relationship nor a known
					// moniker tag. It then falls through to the skip below.
					if (moniker != null)
					{
						// No instance but there is a relationship.
						global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(global::Telerik.Data.Dsl.CommentReferencesMetaClasses));

						// Create instance and configure it to resolve moniker later.
						new Telerik.Data.Dsl.CommentReferencesMetaClasses(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.CommentReferencesMetaClasses.CommentDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassDomainRoleId, moniker));
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						return;

					}
				}

				// The unrecognised child is skipped without a message, unlike unknown children in
				// Read.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				continue;
			}
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element);
		}
		
		/// <summary>
		/// Reads all child elements specified for this element.
		/// Deserializing CommentReferencesInterfaces - instantiates instance of Telerik.Data.Dsl.CommentReferencesInterfaces
		/// unless it already exists and is reachable from the source role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadCommentReferencesInterfacesInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Telerik.Data.Dsl.Comment element, global::System.Xml.XmlReader reader)
		{	
			// First check if element already has a link to a Telerik.Data.Dsl.CommentReferencesInterfaces reachable from target role.
			// This limits auto-create to at most one CommentReferencesInterfaces
			// instance per source role player instance.  Since the CommentReferencesInterfaces domain
			// relationship doesn't store source role instances this handles contained as well as reference
			// source roles. 
			// Obviously if more than one instance of the same child element is serialized the later instances will override those
			// read from the file.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Telerik.Data.Dsl.CommentReferencesInterfaces> links =
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::Telerik.Data.Dsl.CommentReferencesInterfaces>(element, global::Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId);
			// Only the first link found for this comment is kept. Any later interface child is
			// skipped whole here, so a comment never gets a second CommentReferencesInterfaces
			// link on load.
			if (links.Count > 0)
			{
				// Element already has one so skip this one.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}

			// This follows the same loop as for domainClass: try a full relationship, then a
			// moniker, otherwise skip and try the next sibling.
			do
			{
				//Read the serializer information for Telerik.Data.Dsl.CommentReferencesInterfaces since it does not have own XmlTag.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(global::Telerik.Data.Dsl.CommentReferencesInterfaces.DomainClassId);

				// Try create instance.
				global::Telerik.Data.Dsl.CommentReferencesInterfaces instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::Telerik.Data.Dsl.CommentReferencesInterfaces;
				if (instance != null)
				{
					// Set link to source role instance.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, global::Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId, element);

					// Deserialize element.
					serializer = serializationContext.Directory.GetSerializer((instance.GetDomainClass() as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
					serializer.Read(serializationContext, instance, reader);
					return;
				}
				else
				{
					// Instance was not resolved.
					// Serializer did not create an instance or partition being serialized into was not the partition identified by the element Id (indicating a cross-partition relationship)
					// Try and deserialize Moniker.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer monikerResolver = serializationContext.Directory.GetSerializer(global::Telerik.Data.Dsl.Interface.DomainClassId);

					// Create path to Moniker.
					global::Microsoft.VisualStudio.Modeling.Moniker moniker = monikerResolver.TryCreateMonikerInstance(serializationContext, reader, element, global::Telerik.Data.Dsl.CommentReferencesInterfaces.DomainClassId, element.Partition);
					// A null moniker means the child was neither a full relationship nor a known
					// moniker tag, so it is skipped below.
					if (moniker != null)
					{
						// No instance but there is a relationship.
						global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(global::Telerik.Data.Dsl.CommentReferencesInterfaces));

						// Create instance and configure it to resolve moniker later.
						new Telerik.Data.Dsl.CommentReferencesInterfaces(element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.CommentReferencesInterfaces.CommentDomainRoleId, element), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId, moniker));
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						return;

					}
				}

				// The unrecognised child is skipped without a message.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				continue;
			}
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element);
		}
		#endregion
		
		#region Deserialization helpers

		/// <summary>
		/// Attempts to create an instance in current partition that  has the same type as the type in serialized data.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition in which instance is to be created</param>
		/// <returns>New instance or null if an instance could not be created based on serialized data.</returns>
		
		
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

			global::Microsoft.VisualStudio.Modeling.ModelElement instance = null;

			if (!serializationContext.Result.Failed  && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// Tag names are compared with the current culture rather than ordinally. The
				// lookup tables use the same comparer, so both paths agree.
				if (string.Compare(tagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first tag that is not "Comment" and is reused
					// until Reset.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// A tag that belongs to no non-abstract descendant returns null. The caller
					// then tries the moniker form.
					if (this.derivedClasses.TryGetValue(tagName, out domainClass))
					{
						if (domainClass != null)
						{
							// Every registered descendant is expected to use a CommentSerializer
							// or a subclass of it, since CreateInstance is called on the cast
							// result.
							Telerik.Data.Dsl.CommentSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as Telerik.Data.Dsl.CommentSerializer;
							instance = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return instance;
		}

        /// <summary>
        /// Create an new instance of this domain class.
        /// </summary>
        /// <param name="serializationContext">SerializationContext.</param>
        /// <param name="reader">XmlReader.</param>
        /// <param name="partition">Partition in which instance is to be created</param>
        /// <returns>New instance.</returns>

        protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
            // The new element belongs to the given partition only. Properties and links are filled
            // in later by Read.
            return new global::Telerik.Data.Dsl.Comment(partition);
        }
        #endregion

        #region Derived classes lookup helper
            
		/// <summary>
		/// Construct lookup dictionary that matches element name to derived class type.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
            // Chain down through all inherited domain classes.
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo superClass = domainDataDirectory.GetDomainClass(global::Telerik.Data.Dsl.Comment.DomainClassId);
			// AllDescendants covers every level of inheritance, not just direct subclasses.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> rootDerivedClasses = superClass.AllDescendants;
			if (rootDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo directDerivedClass in rootDerivedClasses)
				{
					global::System.Type instanceType = directDerivedClass.ImplementationClass;
					// Abstract classes are left out because no instance can be created for them.
					if (!instanceType.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer((directDerivedClass as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Add throws if two descendants share a tag name, so XmlTagName
								// must be unique among them.
								this.derivedClasses.Add(tagName, directDerivedClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Moniker helpers
        
		
		/// <summary>
        /// Attempts to create a instance of a moniker.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">Modeling element for which we are resolving moniker.</param>
		/// <param name="relDomainClassId">Relationship domain class.</param>
		/// <param name="partition">Partition in which moniker is to be resolved.</param>
		/// <returns>Moniker</returns>
		/// <remarks>Monikers are not allowed for relationships with embedding link (sholdSerialize attribute False)</remarks>
		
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
            
		    global::Microsoft.VisualStudio.Modeling.Moniker instance = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// Only the tag name decides the match. The moniker's value comes from the "name"
				// attribute in CreateMonikerInstance.
				if (string.Compare(tagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This table is built separately from derivedClasses and is also cleared by
					// Reset.
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out domainClass))
					{
						if (domainClass != null)
						{
							Telerik.Data.Dsl.CommentSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as Telerik.Data.Dsl.CommentSerializer;
							instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
            return instance;
		}

        /// <summary>
        /// Create an instance of a moniker.
        /// </summary>
        /// <param name="serializationContext">SerializationContext.</param>
        /// <param name="reader">XmlReader.</param>
        /// <param name="sourceRolePlayer">Modeling element for which we are resolving moniker.</param>
        /// <param name="relDomainClassId">Relationship domain class.</param>
        /// <param name="partition">Partition in which moniker is to be resolved.</param>
        /// <returns>Moniker</returns>

        protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
            string monikerString = global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
            // A missing or empty name attribute is reported and gives null. The caller then treats
            // the child as not being a link.
            if (string.IsNullOrEmpty(monikerString))
            {
                global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
                return null;
            }

            global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
            // The relationship serializer turns the name into a moniker. That moniker is resolved
            // against the store after loading.
            global::Microsoft.VisualStudio.Modeling.Moniker instance = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, global::Telerik.Data.Dsl.Comment.DomainClassId, monikerString, partition.Store);
            // The file location, line and column are kept so that a moniker that later fails to
            // resolve can be reported at its place in the file.
            instance.Location = serializationContext.Location;

            // Set line and column number information
            global::System.Xml.IXmlLineInfo iInfo = reader as global::System.Xml.IXmlLineInfo;
            // Line information is set only when the reader provides it; otherwise Line and Column
            // keep their defaults.
            if (iInfo != null)
            {
                instance.Line = iInfo.LineNumber;
                instance.Column = iInfo.LinePosition;
            }
            return instance;
        }
        		
		/// <summary>
		/// Construct lookup dictionary that matches moniker tag to derived class type.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			// Chain down through all inherited domain classes.
            global::Microsoft.VisualStudio.Modeling.DomainClassInfo superClass = domainDataDirectory.GetDomainClass(global::Telerik.Data.Dsl.Comment.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> rootDerivedClasses = superClass.AllDescendants;
			if (rootDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo directDerivedClass in rootDerivedClasses)
				{
					// Unlike the instance table, abstract descendants are included here, since a
					// moniker can refer to any element by name.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer((directDerivedClass as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
					if (serializer != null)
					{
						string monikerTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTag))
						{
							// Add throws if two descendants share a moniker tag name.
							this.derivedClassMonikers.Add(monikerTag, directDerivedClass);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Serialize element as a moniker.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Element being serialized as moniker.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">Source element participating in relationship with element being serialized as moniker.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		/// <remarks>Monikers are not allowed for relationships with embedding link (sholdSerialize attribute False)</remarks>
		
		
		 public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		 {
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
            
            // The reference is computed by the relationship serializer from the source and target,
            // so it matches what MonikerizeReference reads back.
            string referenceString = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
            writer.WriteStartElement(this.MonikerTagName);
            global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, referenceString);
            writer.WriteEndElement();
		}
		#endregion

		#region Serialization
		
		/// <summary>
		/// Write an instance of the domain class this serializer is implemented for.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings">Additional information provided for serializing a root element (e.g. namespace declarations)</param>
		
		
		 public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		 {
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
            // Namespace declarations are written only when this element is the document root with
            // a target namespace.
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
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

			// Extensions: Write extension xml elements
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write qualified attributes to the current open element.
		/// </summary>
		/// <param name="serializationContext">Encapsulates information related to serialization.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			global::Telerik.Data.Dsl.Comment targetElement = element as global::Telerik.Data.Dsl.Comment;


			#region Text
			if (!serializationContext.Result.Failed)
			{
				string text = targetElement.Text;
				if (!serializationContext.Result.Failed && text != null)
				{
					// Empty text is left out unless optional defaults are requested. A null Text
					// is never written.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(text, string.Empty) != 0)
					{
						global::Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "Text", text);
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Write qualified child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">Element being serialized.</param>
		/// <param name="writer">XmlWriter.</param>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			global::Telerik.Data.Dsl.Comment targetElement = element as global::Telerik.Data.Dsl.Comment;


			if (!serializationContext.Result.Failed)
			{

				WriteChildElements(serializationContext, targetElement, writer);
			}
		}
		
		/// <summary>
		/// Write child elements specified for this element.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		private static void WriteChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Telerik.Data.Dsl.Comment element, global::System.Xml.XmlWriter writer)
		{
			#region Serialize domainClass
			// At most one link of each kind is written, domainClass first and then interface.
			global::Telerik.Data.Dsl.CommentReferencesMetaClasses relationship0 = global::Telerik.Data.Dsl.CommentReferencesMetaClasses.GetLinkToDomainClass(element);
			if (!serializationContext.Result.Failed && relationship0 != null)
			{
				// The wrapper tag must match the case labels in ReadChildElements, or the link is
				// lost on reload.
				writer.WriteStartElement("domainClass");
				// The serializer comes from the link's actual class, so derived relationship types
				// are written with their own serializer.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer0 = serializationContext.Directory.GetSerializer((relationship0.GetDomainClass() as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
				serializer0.Write(serializationContext, relationship0, writer);
				writer.WriteEndElement();
			}
			#endregion
			#region Serialize interface
			global::Telerik.Data.Dsl.CommentReferencesInterfaces relationship1 = global::Telerik.Data.Dsl.CommentReferencesInterfaces.GetLinkToInterface(element);
			if (!serializationContext.Result.Failed && relationship1 != null)
			{
				writer.WriteStartElement("interface");
				// The serializer comes from the link's actual class, so derived relationship types
				// are written with their own serializer.
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer1 = serializationContext.Directory.GetSerializer((relationship1.GetDomainClass() as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
				serializer1.Write(serializationContext, relationship1, writer);
				writer.WriteEndElement();
			}
			#endregion
		}
		#endregion

		#region SerializeID helpers
		
		/// <summary>
		/// Returns the qualified name of model element used as the ID attribute when serializing this object.
		/// </summary>
		/// <param name="directory">The directory that the serializer is part of.</param>
		/// <param name="element">A instance of the class for which this serializer is implemented.</param>
		/// <returns>String to be used as XML ID.</returns> 
		
		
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
			
			global::Telerik.Data.Dsl.Comment castedElement = element as global::Telerik.Data.Dsl.Comment;
			string elementName = castedElement.Name;

            // Get the model relative qualifier.
            global::Microsoft.VisualStudio.Modeling.ModelElement model = castedElement.DomainModel;
            string modelQualifier = null;
            // A comment without a model is qualified by its name alone.
            if (model != null)
            {
                global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer((model.GetDomainClass() as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
                modelQualifier = serializer.CalculateQualifiedName(directory, model);
            }

            // Combine the qualifiers.
            if (string.IsNullOrEmpty(modelQualifier))
            {
                return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}", elementName);
            }
            else
            {
                if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(modelQualifier))
                {
                    return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", modelQualifier, elementName);
                }
                else
                {
                    return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", modelQualifier, elementName);
                }
            }
        }

		/// <summary>
		/// Returns the qualified name of model element used as the qualifier for Moniker.
		/// NOTE: It does not return the easily resolved token "parent" for the parent element.
		/// </summary>
		/// <param name="directory">The directory that the serializer is part of.</param>
		/// <param name="element">A instance of the class for which this serializer is implemented.</param>
		/// <returns>Name to be used as element Moniker.</returns> 
	 
	 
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

			// Get qualifier of the model element.
            global::Telerik.Data.Dsl.Comment castedElement = element as global::Telerik.Data.Dsl.Comment;
            global::Microsoft.VisualStudio.Modeling.ModelElement model = castedElement.DomainModel;
            // The qualifier comes from the owning model. A comment without a model has an empty
            // qualifier.
            if (model != null)
            {
                global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer((model.GetDomainClass() as global::Microsoft.VisualStudio.Modeling.DomainObjectInfo).Id);
                return serializer.GetMonikerQualifier(directory, model);
            }
            return string.Empty;
		}
		#endregion
	}
}
