/*
 * Converts the Association relationship, a link between a source and a target role player, to and
 * from XML through the modeling framework's relationship serializer base class. Read takes the
 * element's attributes first, then its extensions, then the target role player as a moniker, then
 * the optional targetNavigationalProperty and sourceNavigationalProperty wrappers, which hold
 * AssociationDefinesTargetProperty and AssociationDefinesSourceProperty links. Write emits the
 * same parts in the same order, so the two methods must change together. Element and moniker
 * creation match the current tag against this class's own tag, or else against tables of
 * descendant-class tags that are built on first use and kept in two fields until Reset. The define
 * keeps the SuppressMessage attributes on the members, because that attribute is conditional on
 * CODE_ANALYSIS.
 */
#define CODE_ANALYSIS
#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region AssociationSerializer
	
	/// <summary>
	/// Serializer AssociationSerializer for DomainRelationship Association.
	/// </summary>
	public class AssociationSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Constructor
		
		/// <summary>
		/// AssociationSerializer Constructor.
		/// </summary>
		public AssociationSerializer() : base()
		{
		}
		
		#endregion
		
		#region Private Data
		
		/// <summary>
		/// Maps the XML element tag of each non-abstract descendant of Association that has a
		/// serializer to its class info. It stays null until InternalTryCreateInstance meets a tag
		/// other than "Association", and Reset sets it back to null.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag of each descendant of Association that has a serializer, abstract
		/// ones included, to its class info. TryCreateMonikerInstance builds it on first use, and
		/// Reset clears it.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		
		#endregion
		
		#region Methods
		
		/// <summary>
		/// Reset the cached state associated with the serializer.
		/// </summary>
		public override void Reset()
		{
			// The base state is reset first, then both lookup tables are dropped, so the next
			// lookup rebuilds them from the directory in use at that time.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Returns the tag name of the element returned by XmlTagName.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Write uses this tag for the element, and InternalTryCreateInstance compares
				// incoming tags against it, so changing it changes which stored elements can be
				// read back.
				return "Association";
			}
		}
		
		/// <summary>
		/// Returns the tag name of the element returned by MonikerTagName.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// WriteMoniker writes this tag, and TryCreateMonikerInstance compares against it
				// to recognise a reference to an Association.
				return "AssociationMoniker";
			}
		}
		
		/// <summary>
		/// Returns the name of the attribute used for the moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The moniker carries the same Guid that Write stores in the element's "Id"
				// attribute, so a moniker and its element always share one value.
				return "Id";
			}
		}
		
		#endregion
		
		#region Read Methods
		
		/// <summary>
		/// Reads a DSL element from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="reader">Input reader.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
		// All three arguments are required. The checks run before anything is read, so a null
		// argument leaves the reader where it was.
		if (serializationContext == null)
		{
		throw new System.ArgumentNullException("serializationContext");
		}
		
		if (element == null)
		{
		throw new System.ArgumentNullException("element");
		}
		
		if (reader == null)
		{
		throw new System.ArgumentNullException("reader");
		}
		// Attributes must be read while the reader still sits on the start tag, before
		// SkipToFirstChild moves it into the content.
		this.ReadPropertiesFromAttributes(serializationContext, element, reader);
		
		if (!serializationContext.Result.Failed)
		{
			// An empty element has no child that could name the target, so the link cannot be
			// completed and is reported as dangling instead.
			if (!reader.IsEmptyElement)
			{
				// The order here matches Write: extensions first, then the target moniker, then
				// the navigational-property wrappers. A reordered file makes the target search
				// skip the elements that come before the moniker.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				this.ReadTargetRolePlayer(serializationContext, element, reader);
				// Each pass lets ReadElements consume the wrappers it knows. If the reader still
				// sits on an element afterwards, that element is unknown, so it is reported and
				// skipped. Without this the loop would never advance.
				while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))
				{
					this.ReadElements(serializationContext, element, reader);
					
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
			else
			{
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
			}
		}
			// This runs in every case, failure included. It moves the reader past the rest of the
			// Association element, so the caller continues at the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role from the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="reader">Input reader.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Same argument checks as Read, because this method is protected virtual and can be
			// called on its own.
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			// Stays null until some child is accepted as a target moniker. If it is still null
			// after the loop, the relationship is reported as dangling.
			Microsoft.VisualStudio.Modeling.Moniker targetMoniker = null;
			// The target role is played by a DomainClass, so its serializer decides which tags
			// count as a reference to the target.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(Telerik.Data.Dsl.DomainClass.DomainClassId);
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				// Every child is tried in turn. The Association's Source is passed as the source
				// role player, and the cast assumes that element really is an Association.
				targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Telerik.Data.Dsl.Association)(element)).Source, Telerik.Data.Dsl.Association.DomainClassId, element.Partition);
						
				if (targetMoniker != null)
				{
					// The target is stored as an unresolved moniker, not as an element, so it can
					// name a DomainClass that has not been read yet.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayerMoniker(element as Microsoft.VisualStudio.Modeling.ElementLink, Telerik.Data.Dsl.Association.TargetDomainRoleId, targetMoniker);
					// This steps past the moniker element, so ReadElements starts on the next
					// sibling. The break stops the search after the first match.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}

				// A child that is not a moniker is reported and discarded. For example, if
				// targetNavigationalProperty comes before the moniker, that wrapper and its link
				// are lost, and the loop goes on until it finds a moniker or runs out of elements.
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// This also covers the case where the reader was not on an element at all when the
			// method was entered.
			if (targetMoniker == null)
			{
					Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
			}
		}
		
		/// <summary>
		/// Reads metadata from Xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="reader">Input reader.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base class reads its own attributes first. Each block below then runs only while
			// no earlier step has failed.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			Association sourceElement = element as Association;
			if (!serializationContext.Result.Failed)
			{
				// A null value means the attribute is missing, and the property keeps whatever
				// value the new element already has.
				string value = Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "SourceMultiplicity");
				if (value != null)
				{
					Telerik.Data.Dsl.Multiplicity deserializedValue;
					
					// The text is converted to the Multiplicity enum. If conversion fails, a
					// warning is recorded and the property is left unchanged, and reading carries
					// on with the next attribute.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<Telerik.Data.Dsl.Multiplicity>(serializationContext, value, out deserializedValue))
					{
						((Telerik.Data.Dsl.Association)(element)).SourceMultiplicity = deserializedValue;
					}
					else
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "SourceMultiplicity", typeof(Telerik.Data.Dsl.Multiplicity), value);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				// Same handling as SourceMultiplicity. The writer leaves this attribute out when
				// its text is "ZeroMany", unless it is asked to write default values.
				string value = Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "TargetMultiplicity");
				if (value != null)
				{
					Telerik.Data.Dsl.Multiplicity deserializedValue;
					
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<Telerik.Data.Dsl.Multiplicity>(serializationContext, value, out deserializedValue))
					{
						((Telerik.Data.Dsl.Association)(element)).TargetMultiplicity = deserializedValue;
					}
					else
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "TargetMultiplicity", typeof(Telerik.Data.Dsl.Multiplicity), value);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				// The attribute name is lowercase "name". The writer leaves it out when Name is
				// null or empty, so a missing attribute just leaves Name unchanged.
				string value = Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (value != null)
				{
					string deserializedValue;
					
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.String>(serializationContext, value, out deserializedValue))
					{
						((Telerik.Data.Dsl.Association)(element)).Name = deserializedValue;
					}
					else
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(System.String), value);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				// Lowercase attribute name, read like "name". The writer leaves it out when empty.
				string value = Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourcePropertyName");
				if (value != null)
				{
					string deserializedValue;
					
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.String>(serializationContext, value, out deserializedValue))
					{
						((Telerik.Data.Dsl.Association)(element)).SourcePropertyName = deserializedValue;
					}
					else
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourcePropertyName", typeof(System.String), value);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				// Read the same way as sourcePropertyName.
				string value = Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetPropertyName");
				if (value != null)
				{
					string deserializedValue;
					
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.String>(serializationContext, value, out deserializedValue))
					{
						((Telerik.Data.Dsl.Association)(element)).TargetPropertyName = deserializedValue;
					}
					else
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetPropertyName", typeof(System.String), value);
					}
				}
			}
		}
		
		/// <summary>
		/// Reads embedded elements from Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="reader">Input reader.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base class gets the first chance at the child elements. Only the wrappers this
			// class knows are handled after it.
			base.ReadElements(serializationContext, element, reader);
			
			Association relElement = element as Association;
			// Nothing is done once reading has failed or the reader has left element content. The
			// return only ends the method.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, relElement, reader);
				return;
			}
		}
		
		/// <summary>
		/// Reads consecutive wrapper elements by local name, in any order and any number of times.
		/// An unrecognised name returns control with the reader still on that element, so Read can
		/// report it.
		/// </summary>
		private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Association element, System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType. Element))
			{
			switch (reader.LocalName)
			{
			case @"targetNavigationalProperty":
			{
				// An empty wrapper holds no link, so it is only stepped over.
				if (reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}
				// Moves into the wrapper, reads at most one link from it, then skips whatever
				// remains so the loop sees the wrapper's next sibling.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				ReadAssociationDefinesTargetPropertyInstance(serializationContext, element, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				break;
			}
			case @"sourceNavigationalProperty":
			{
				if (reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}
				// The source wrapper is handled the same way as the target wrapper.
				Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				ReadAssociationDefinesSourcePropertyInstance(serializationContext, element, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				break;
			}
			default:
			{
			// The unknown element is left for the caller. Read reports it as unexpected and skips
			// it.
			return;
			}
			}
			}
		}

		/// <summary>
		/// CA1806 is suppressed because the short-form branch below creates a link whose
		/// constructor result is not stored.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadAssociationDefinesTargetPropertyInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Association element, System.Xml.XmlReader reader)
		{
			// If the Association already has a target-property link, the content is skipped
			// unread. At most one such link per Association is kept, and any later wrapper in the
			// file is ignored without a message.
			if (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.AssociationDefinesTargetProperty>(element, Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId).Count > 0)
			{
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}
			// Scans the wrapper's children until one of them yields a link, either in full form or
			// in short form.
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))
			{
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Telerik.Data.Dsl.AssociationDefinesTargetProperty.DomainClassId);
			// Full form: the link serializer recognises its own element tag and creates the link
			// with its Id.
			Telerik.Data.Dsl.AssociationDefinesTargetProperty instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Telerik.Data.Dsl.AssociationDefinesTargetProperty;
			if (instance != null)
			{
				// The Association is assigned as the link's source role before the link's own Read
				// runs, so that Read only has to supply the other role.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, element);
				// The serializer is looked up by the created instance's actual domain class, which
				// may be a descendant of the link class.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer deserializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
				deserializer.Read(serializationContext, instance, reader);
				return;
			}
			else
			{
				// Short form: the child is tried as a plain NavigationalProperty moniker instead.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer moniker = serializationContext.Directory.GetSerializer(Telerik.Data.Dsl.NavigationalProperty.DomainClassId);
				Microsoft.VisualStudio.Modeling.Moniker rolePlayerMoniker = moniker.TryCreateMonikerInstance(serializationContext, reader, element, Telerik.Data.Dsl.AssociationDefinesTargetProperty.DomainClassId, element.Partition) as Microsoft.VisualStudio.Modeling.Moniker;
				if (rolePlayerMoniker != null)
				{
					// A warning is recorded that the full form was expected, but the link is still
					// built.
					Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Telerik.Data.Dsl.AssociationDefinesTargetProperty));
					// The link is created directly with the Association and the unresolved moniker
					// as its two role players. Its constructor places it in the partition, so the
					// new object is not kept in a variable.
					new Telerik.Data.Dsl.AssociationDefinesTargetProperty(element.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId, element), new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, rolePlayerMoniker));
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					return;
				}
				else
				{
					// Neither form matched, so the element is discarded and the loop tries the
					// next child.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
			}
		}

		/// <summary>
		/// Mirrors ReadAssociationDefinesTargetPropertyInstance for the source-side link. Any
		/// change to one should be made to the other.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadAssociationDefinesSourcePropertyInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Association element, System.Xml.XmlReader reader)
		{
			// Keeps at most one source-property link. Further wrappers are skipped without a
			// message.
			if (Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.AssociationDefinesSourceProperty>(element, Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId).Count > 0)
			{
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				return;
			}
			while (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))
			{
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId);
			// Full form: the link element creates the link, which is then read by its own class's
			// serializer.
			Telerik.Data.Dsl.AssociationDefinesSourceProperty instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Telerik.Data.Dsl.AssociationDefinesSourceProperty;
			if (instance != null)
			{
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(instance, Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, element);
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer deserializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
				deserializer.Read(serializationContext, instance, reader);
				return;
			}
			else
			{
				// Short form: a NavigationalProperty moniker is accepted with a warning and turned
				// into a link.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer moniker = serializationContext.Directory.GetSerializer(Telerik.Data.Dsl.NavigationalProperty.DomainClassId);
				Microsoft.VisualStudio.Modeling.Moniker rolePlayerMoniker = moniker.TryCreateMonikerInstance(serializationContext, reader, element, Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId, element.Partition) as Microsoft.VisualStudio.Modeling.Moniker;
				if (rolePlayerMoniker != null)
				{
					Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Telerik.Data.Dsl.AssociationDefinesSourceProperty));
					new Telerik.Data.Dsl.AssociationDefinesSourceProperty(element.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId, element), new Microsoft.VisualStudio.Modeling.RoleAssignment(Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, rolePlayerMoniker));
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					return;
				}
				else
				{
					// An element that is neither form is skipped, and the next child is tried.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
			}
		}
		
		#endregion
		
		#region TryCreateInstance
				
		/// <summary>
		/// Creates an instance of the DSL element and initialize the metadata.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="reader">Input reader.</param>
		/// <param name="partition">Partition instance in which the element instance should be created.</param>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The public entry points check their arguments here. InternalTryCreateInstance relies
			// on these checks and does not repeat them.
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			// Passing false lets the plain "Association" tag match as well as the tags of
			// descendant classes.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Helper function to create an instance of a derived DomainRelationship for an inheritance hierarchy.
		/// Used primarily for serializing relationships where more than one relationship exists between
		/// a given source role and.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="reader">Input reader.</param>
		/// <param name="partition">Partition instance in which the element instance should be created.</param>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			// Passing true matches only descendant tags. The result is cast to ElementLink, and
			// anything that is not a link comes back as null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
		
		/// <summary>
		/// Create an instance of a DSL element using the specified serializer context and xml reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="reader">Input reader.</param>
		/// <param name="partition">Partition instance in which the element instance should be created.</param>
		/// <param name="derivedTypesOnly">If set to true only instances of derived classes should be created; otherwise instances of all serializable classes in the hierarchy are created.</param>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement modelElement = null;
			
			// Returns null when reading has failed or the reader is not on an element. Callers use
			// null to mean "this element is not an Association".
			if (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// The comparison uses the current culture, the same as the lookup table's
				// comparer, so both checks treat tags alike.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built only when it is first needed and then reused until Reset.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;
					// A tag missing from the table gives null. For example, "AssociationMoniker"
					// is not an element tag of any entry unless some descendant uses it, so that
					// element is not created here.
					if (derivedClasses.TryGetValue(localName, out derivedDomainClass) && derivedDomainClass != null)
					{
						// The cast assumes that every descendant's serializer derives from
						// AssociationSerializer. Creation is handed to that serializer so the
						// descendant type is built.
						Telerik.Data.Dsl.AssociationSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as Telerik.Data.Dsl.AssociationSerializer;
						modelElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			return modelElement;
		}
		
		/// <summary>
		/// Create an instance using the metadata information found in the specified reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="reader">Input reader.</param>
		/// <param name="partition">Partition instance in which the element instance should be created.</param>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The Guid comes from the "Id" attribute, which Write emits right after the start tag.
			string id = reader.GetAttribute("Id");
			try
			{
				System.Guid Id;

				// If the Id is missing or empty, a fresh Guid is used and a warning records it, so
				// the element is still created.
				if (string.IsNullOrEmpty(id))
				{
					Id = System.Guid.NewGuid();
					Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, Id);
				}
				else
				{
					// The Guid constructor throws FormatException for text it cannot parse. That
					// exception is caught below and turned into an invalid-value message.
					Id = new System.Guid(id);
				}
				// Both role players start as placeholders. The target is filled in later when Read
				// calls ReadTargetRolePlayer, and the Id is fixed by the property assignment.
				return new Telerik.Data.Dsl.Association(partition,
					new Microsoft.VisualStudio.Modeling.RoleAssignment[] {Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(Telerik.Data.Dsl.Association.SourceDomainRoleId), 
					Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(Telerik.Data.Dsl.Association.TargetDomainRoleId)},
					new Microsoft.VisualStudio.Modeling.PropertyAssignment[] {new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, Id)});
			}
			catch (System.ArgumentNullException)
			{
				// In every catch the bad Id is reported and the method falls through to return
				// null, so no element is created.
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			catch (System.FormatException)
			{
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			catch (System.OverflowException)
			{
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), id);
			}
			return null;
		}
		
		/// <summary>
		/// Constructs the derived classes lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="domainDataDirectory">Domain Data Directory.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The comparer uses the current culture, like the string.Compare in
			// InternalTryCreateInstance, so lookups and direct matches agree.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo associationInfo = domainDataDirectory.GetDomainClass(Telerik.Data.Dsl.Association.DomainClassId);
			// AllDescendants includes every level below Association, not only its direct
			// subclasses.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfos = associationInfo.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClassInfos)
				{
					System.Type derivedClass = derivedClassInfo.ImplementationClass;
					// Abstract classes are left out because an element cannot be created for them.
					if (!derivedClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						// A descendant with no serializer or an empty tag cannot be recognised, so
						// it gets no entry.
						if (serializer != null)
						{
							string tag = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tag))
							{
								// Dictionary.Add throws ArgumentException if two descendants use
								// the same tag, so every element tag must be unique in the
								// hierarchy.
								this.derivedClasses.Add(tag, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		
		#endregion
		
		#region TryCreateMonikerInstance
		
		/// <summary>
		/// Creates an instance based on what's in the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="reader">Input reader.</param>
		/// <param name="sourceRolePlayer">source domain role player.</param>
		/// <param name="relDomainClassId">Relationship Domain Class Id.</param>
		/// <param name="partition">Target Model Partition.</param>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Argument checks for the public entry point. The lookup and creation below assume
			// they have passed.
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}
			// Stays null when the element is not a recognised moniker tag or when the Id turns out
			// to be invalid.
			Microsoft.VisualStudio.Modeling.Moniker internalMoniker = null;
			
			if (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// This serializer's own moniker tag is handled here, and any other tag goes to the
				// descendants' table.
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					internalMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on first use and kept until Reset, like the element-tag table.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedDomainClass) && derivedDomainClass != null)
					{
						// Same cast assumption as for element creation: the descendant's
						// serializer must derive from AssociationSerializer.
						Telerik.Data.Dsl.AssociationSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as Telerik.Data.Dsl.AssociationSerializer;
						internalMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return internalMoniker;
		}

		/// <summary>
		/// Create a Moniker using the metadata information in the specified reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="reader">Input reader.</param>
		/// <param name="sourceRolePlayer">source domain role player.</param>
		/// <param name="relDomainClassId">Relationship domain class Id.</param>
		/// <param name="partition">Target Model Partition.</param>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
		// The source role player is passed to the helper as the element being read. The attribute
		// read is "Id".
		string monikerString = Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			
			// A missing or empty Id produces a warning and null, and the caller treats the
			// reference as absent.
			if (string.IsNullOrEmpty(monikerString))
			{
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			
			try
			{
				// Parsing the Guid and writing it back in "D" form normalises the text. For
				// example, a braced or uppercase Guid becomes lowercase 8-4-4-4-12 digits, the
				// same form CalculateQualifiedName produces, so the key can match the element's
				// name.
				System.Guid monikerId = new System.Guid(monikerString);
				monikerString = monikerId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key joins the normalised Id with the relationship class id and the
				// Association class id within this partition's store.
				Microsoft.VisualStudio.Modeling.Moniker result = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, relDomainClassId, Telerik.Data.Dsl.Association.DomainClassId, partition.Store), partition.Store);
				// The file location and, when the reader supplies them, the line and column are
				// kept on the moniker so that later messages about it can point to its place in
				// the input.
				result.Location = serializationContext.Location;
				
				System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					result.Line = lineInfo.LineNumber;
					result.Column = lineInfo.LinePosition;
				}
				return result;
			}
			catch (System.FormatException)
			{
				// A Guid that cannot be parsed is reported with the original text, and the method
				// falls through to return null.
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerString);
			}
			catch (System.OverflowException)
			{
				Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerString);
			}
			return null;
		}
		
		/// <summary>
		/// Constructs the derived class moniker lookup table.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="domainDataDirectory">Domain Data Directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Uses the current-culture comparer, matching the string.Compare used for this class's
			// own moniker tag.
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo associationInfo = domainDataDirectory.GetDomainClass(Telerik.Data.Dsl.Association.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassInfos = associationInfo.AllDescendants;
			if (derivedClassInfos != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClassInfos)
				{
					// Unlike the element-tag table, abstract descendants are included here. Only
					// the serializer and a non-empty moniker tag are required.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
					string monikerTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTag))
						{
							// Add throws ArgumentException if two descendants share a moniker tag.
							this.derivedClassMonikers.Add(monikerTag, derivedClassInfo);
						}
					}
				}
			}
		}
		
		#endregion

		#region Write Methods
	
		/// <summary>
		/// Write element as moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">Output writer.</param>
		/// <param name="sourceRolePlayer">source domain role player.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// All five arguments are checked, although only element and writer are used to build
			// the output.
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}
			
			if (relSerializer == null)
			{
				throw new System.ArgumentNullException("relSerializer");
			}
            // The moniker value is the element's Id in "D" form, the same text
            // CreateMonikerInstance rebuilds when reading.
            string qualifiedMonikerName = CalculateQualifiedName(serializationContext.Directory, element);
			
			// Produces a single empty element with one "Id" attribute, the shape
			// TryCreateMonikerInstance expects.
			writer.WriteStartElement(this.MonikerTagName);
			Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedMonikerName);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write element as XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">Output writer.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}
			
			// A target namespace is used only when the root settings give a non-empty one. In that
			// case the domain model namespace declarations are also written on this element.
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
				// Version.ToString(4) throws ArgumentException if the version has fewer than four
				// parts. For example, a version of 1.0 is not accepted here.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));				
			}
				
			// The Id is written before any other attribute. CreateInstance reads it back, and a
			// missing Id would give the element a new Guid on the next load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when root settings are given, although Read always tries
			// to read them.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			// The element must be an Association with a Target set, because the target's domain
			// class is used to pick its serializer.
			Telerik.Data.Dsl.Association relationship = element as Telerik.Data.Dsl.Association; 
			Microsoft.VisualStudio.Modeling.ModelElement target = relationship.Target;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
			// The target moniker is written before the child wrappers, because
			// ReadTargetRolePlayer skips any children that come before the moniker.
			targetSerializer.WriteMoniker(serializationContext, target, writer, relationship.Source, this);
			
			if (!serializationContext.Result.Failed)
			{
				// The navigational-property wrappers are written after the target moniker, in the
				// order ReadElements expects, and only while no earlier step has failed.
				this.WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes metadata as attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">Output writer.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// The base class writes its own attributes first. Each property below is then written
			// only while no earlier step has failed.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			Association modelElement = element as Association;
			if (!serializationContext.Result.Failed)
			{
				Telerik.Data.Dsl.Multiplicity value = modelElement.SourceMultiplicity;
				
				// The enum is converted to text first, so that the default check below compares
				// strings.
				string str_value = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<Telerik.Data.Dsl.Multiplicity>(serializationContext, value);
				
				if (!serializationContext.Result.Failed)
				{
					// A value whose text is "ZeroMany" is left out unless the context asks for
					// defaults. On reading, a missing attribute leaves the property unchanged.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(str_value, "ZeroMany") != 0)
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "SourceMultiplicity", str_value);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				Telerik.Data.Dsl.Multiplicity value = modelElement.TargetMultiplicity;
				
				string str_value = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString<Telerik.Data.Dsl.Multiplicity>(serializationContext, value);
				
				if (!serializationContext.Result.Failed)
				{
					// Same default rule as SourceMultiplicity.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(str_value, "ZeroMany") != 0)
					{
						Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "TargetMultiplicity", str_value);
					}
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				string value = modelElement.Name;
				// Null and empty names are not written, and the reader leaves Name unchanged when
				// the attribute is missing.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
				{
					Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", value);
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				string value = modelElement.SourcePropertyName;
				// Empty values are left out, like Name.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
				{
					Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourcePropertyName", value);
				}
			}
			
			if (!serializationContext.Result.Failed)
			{
				string value = modelElement.TargetPropertyName;
				// Empty values are left out, like Name.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(value))
				{
					Telerik.Data.Dsl.EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetPropertyName", value);
				}
			}
		}
		
		/// <summary>
		/// Writes embedded elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">Output writer.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// The base class writes its own child elements first, and this class's wrappers
			// follow.
			base.WriteElements(serializationContext, element, writer);
			
			Association relElement = element as Association;
			if (!serializationContext.Result.Failed)
			{
				// The wrappers are written only while no earlier step has failed.
				WriteChildElements(serializationContext, relElement, writer);
			}
		}
		
		/// <summary>
		/// Writes the child elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="element">Model element instance being serialized.</param>
		/// <param name="writer">Output writer.</param>		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Association element, System.Xml.XmlWriter writer)
		{
			// Only the first target-property link is written even if more exist, which matches the
			// reader keeping at most one.
			System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.AssociationDefinesTargetProperty> targetLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.AssociationDefinesTargetProperty>(element, Telerik.Data.Dsl.AssociationDefinesTargetProperty.AssociationDomainRoleId);
			Telerik.Data.Dsl.AssociationDefinesTargetProperty targetMember = null;
			if (targetLinks.Count > 0)
			{
				targetMember = targetLinks[0];
			}
			
			if (!serializationContext.Result.Failed && targetMember != null)
			{
				// The link is wrapped in targetNavigationalProperty and written by the serializer
				// for its actual domain class, which may be a descendant link type.
				writer.WriteStartElement("targetNavigationalProperty");
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetMember.GetDomainClass().Id);
				serializer.Write(serializationContext, targetMember, writer);
				writer.WriteEndElement();
			}

			// The source-side link follows the same single-link rule and is written after the
			// target wrapper.
			System.Collections.ObjectModel.ReadOnlyCollection<Telerik.Data.Dsl.AssociationDefinesSourceProperty> sourceLinks = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<Telerik.Data.Dsl.AssociationDefinesSourceProperty>(element, Telerik.Data.Dsl.AssociationDefinesSourceProperty.AssociationDomainRoleId);
			Telerik.Data.Dsl.AssociationDefinesSourceProperty sourceMember = null;
			if (sourceLinks.Count > 0)
			{
				sourceMember = sourceLinks[0];
			}
			
			if (!serializationContext.Result.Failed && sourceMember != null)
			{
				writer.WriteStartElement("sourceNavigationalProperty");
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceMember.GetDomainClass().Id);
				serializer.Write(serializationContext, sourceMember, writer);
				writer.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Calculates the qualified name for an instance.
		/// </summary>
		/// <param name="directory">XmlSerializer Directory.</param>
		/// <param name="element">Model element instance being serialized.</param>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Both arguments are required, although the directory is not used to build the name.
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
			
			Telerik.Data.Dsl.Association modelElement = element as Telerik.Data.Dsl.Association;
			// The element must be an Association. Its qualified name is just its Id in "D" form,
			// with no namespace part.
			return modelElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Returns the moniker qualifier (namespace prefix)
		/// for the element 
		/// </summary>
		/// <param name="directory">XmlSerializer Directory.</param>
		/// <param name="element">Model element instance being serialized.</param>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}
			
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}
		
			// An empty qualifier means an Association has no namespace, so SerializeReference
			// returns its full qualified name unchanged.
			return string.Empty;
		}
		
		/// <summary>
		/// Resolve a moniker
		/// for the element 
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="sourceElement">Source element.</param>
		/// <param name="domainClassId">Domain Class Identity.</param>
		/// <param name="monikerString">Moniker string.</param>
		/// <param name="store">Model Store.</param>
		public override Microsoft.VisualStudio.Modeling.Moniker MonikerizeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, System.Guid domainClassId, string monikerString, Microsoft.VisualStudio.Modeling.Store store)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			
			if (sourceElement == null)
			{
				throw new System.ArgumentNullException("sourceElement");
			}
			
			// An empty moniker string is rejected with ArgumentNullException, the same as a null
			// one.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new System.ArgumentNullException("monikerString");
			}
			
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}
		
			Microsoft.VisualStudio.Modeling.MonikerKey key = null;
			// A fully qualified string is used as it stands. Otherwise the source element's
			// qualifier is put in front of it with a slash.
			if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, Telerik.Data.Dsl.Association.DomainClassId, domainClassId, store);
			}
			else
			{
				// The source element's own serializer supplies its qualifier, so a relative
				// reference is resolved against the namespace of the element that refers to it.
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);

				// default namespace for source of referencing element
				string defaultSourceNamespace = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// For example, a source qualifier of "Model" and a moniker string of "Orders" give
				// the key text "Model/Orders".
				key = new Microsoft.VisualStudio.Modeling.MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", defaultSourceNamespace, monikerString), Telerik.Data.Dsl.Association.DomainClassId, domainClassId, store);
			}
			
			return new Microsoft.VisualStudio.Modeling.Moniker(key, store);
		}
		
		/// <summary>
		/// Serialize a reference to another Element
		/// for the element 
		/// </summary>
		/// <param name="serializationContext">Serialization context (information about the ongoing serialization/deserialization process).</param>
		/// <param name="sourceElement">Source element.</param>
		/// <param name="targetElement">Target element.</param>
		public override string SerializeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ModelElement targetElement)
		{
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
			
			if (sourceElement == null)
			{
				throw new System.ArgumentNullException("sourceElement");
			}
			
			if (targetElement == null)
			{
				throw new System.ArgumentNullException("targetElement");
			}
			
			// we have to serialize the full qualified name only if the qualified symbol expressions 
			// don't refer to the same parent
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer ts = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			// The reference starts as the target's full qualified name, as computed by the
			// target's own serializer.
			string qualifiedName = ts.CalculateQualifiedName(serializationContext.Directory, targetElement);
			
			string targetNamespace = ts.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// A target with no namespace always keeps its full name. That is the case for
			// Association targets, whose qualifier is empty.
			if (!string.IsNullOrEmpty(targetNamespace))
			{

				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer ss = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceNamespace = ss.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Shortening is considered only when source and target share the same qualifier,
				// compared with the current culture.
				if (string.Compare(targetNamespace, sourceNamespace, System.StringComparison.CurrentCulture) == 0)
				{
					// The Length+1 skips the qualifier and its slash. For example, "Model/Orders"
					// with qualifier "Model" becomes "Orders".
					string symbolName = qualifiedName.Substring(targetNamespace.Length+1);
					// The short form is kept only if it is not itself fully qualified. Otherwise
					// the full name is returned, which avoids an ambiguous reference.
					if (!Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(symbolName))
					{
						// unqualified has higher precedence than moniker
						qualifiedName = symbolName;
					}
				}
			}
			
			return qualifiedName;
		}
		
		/// <summary>
		/// Gets a value indicating whether the element has serializable Id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// True means the Id is part of the stored form. Write emits it, and CreateInstance
				// relies on it when reading.
				return true;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the element should be
		/// written in full form. Relevant only if output file has
		/// a namespace, and this element is written in it.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// True means this relationship is written in full form, as its own element with
				// attributes and children, not as a bare moniker.
				return true;
			}
		}
		
		#endregion
	}
	
	#endregion
}

#pragma warning restore 1591
