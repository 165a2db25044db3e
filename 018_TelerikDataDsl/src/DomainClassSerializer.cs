using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Globalization;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace Telerik.Data.Dsl
{
	public class DomainClassSerializer : DomainTypeSerializer
	{
		#region Fields
		/// <summary>
		/// A Dictionary from the name of an element that may be retrieved from the Xml element name to the DomainClassInfo
		/// object representing the element.
		/// </summary>
		/// <remarks>This just accelerates the process of mapping from the element name to the DomainClassInfo at
		/// read time.</remarks>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// A Dictionary from the name of an element that may be retrieved from the Xml element name to the DomainClassInfo
		/// object representing the element.
		/// </summary>
		/// <remarks>This just accelerates the process of mapping from the element name to the DomainClassInfo at
		/// read time.</remarks>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion //Fields

		#region Constructors
		/// <summary>
		/// DomainClassSerializer Constructor
		/// </summary>
		public DomainClassSerializer()
			: base()
		{
		}
		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Reset members associated with a particular partition
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables depend on the partition's directory, so they are cleared here and
			// rebuilt lazily on the next read.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// The XML element name that represents this element.
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough]get { return "DomainClass"; } }

		/// <summary>
		/// The XML element name that represents this element when monikerized.
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough]get { return "DomainClassMoniker"; } }

		/// <summary>
		/// The XML attribute name that holds the moniker resolution string.
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough]get { return "name"; } }

		/// <summary>
		/// Read XML serialized instance.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> used by the <see cref="DomainXmlSerializer"/>.</param>
		/// <param name="element">The model element hosting the <paramref name="reader"/> content.</param>
		/// <param name="reader">
		/// An <see cref="XmlReader"/> positioned at the first element representing this instance (usually a matching
		/// Element for the model element instance). If the method returns a value not equal to <see langword="null"/>,
		/// this <see cref="XmlReader">XmlReader's</see> Position will be after the end of the instance representation
		/// upon return.<br /><br />
		/// To support generic XML deserialization, derived class implementations should read at most one XML element.
		/// If the XML representation of the class will consist of more than one XML element, the class should override
		/// the <see cref="DomainXmlSerializer.Read(SerializationContext,ModelElement,XmlReader,SerializerLocation)"/>
		/// method instead.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		///  <exception cref="ArgumentNullException">If <paramref name="element"/> is <see langword="null"/>.</exception>
		///  <exception cref="ArgumentNullException">If <paramref name="reader"/> is <see langword="null"/>.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Parameter checking
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			if(null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			#endregion // Parameter checking
			bool noChildren;
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// noChildren is assigned as a side effect of the test; children are read only when the
			// attributes were read without failure and the element is not self-closing.
			if (!serializationContext.Result.Failed && (noChildren = reader.IsEmptyElement) == false)
			{
				// Extensions are read before the regular children, so they are expected to come
				// first within the element.
				SerializationUtilities.SkipToFirstChild(reader);
				//This method is responsible for moving the reader to the next element.
				EntityDiagramsSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				// Reading stops as soon as the context records a failure, so a partly read element
				// may be left with only some of its children.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					// Whatever ReadElements leaves on an element was not recognised; it is
					// reported and skipped so that the loop always advances and cannot spin on the
					// same node.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			// This runs whether the element was empty, fully read or abandoned after a failure,
			// and moves the reader past the end of this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read XML serialized member properties for the specified instance. Owned element members are
		/// not processed in this method, see <see cref="ReadElements"/>.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> used by the <see cref="DomainXmlSerializer"/>.</param>
		/// <param name="element">The model element hosting the <see cref="XmlReader"/> content.</param>
		/// <param name="reader">
		/// An <see cref="XmlReader"/> positioned at the first element representing this instance (usually a matching
		/// Element for the model element instance).<br /><br />
		/// To support generic XML deserialization, derived class implementations should read at most one XML element.
		/// If the XML representation of the class will consist of more than one XML element, the class should override
		/// the <see cref="DomainXmlSerializer.Read(SerializationContext,ModelElement,XmlReader,SerializerLocation)"/>
		/// method instead.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// This cast assumes the element is a DomainClass; every property below is read only
			// while no failure has been recorded.
			DomainClass actualElement = element as DomainClass;

			#region Property Kind
			if (!serializationContext.Result.Failed)
			{
				string attribKindString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "Kind");
				if (null != attribKindString)
				{
					ClassBehaviourKind valueOfKind;
					if (SerializationUtilities.TryGetValue<ClassBehaviourKind>(serializationContext, attribKindString, out valueOfKind))
					{
						actualElement.Kind = valueOfKind;
					}
					else
					{
						// A value that cannot be parsed is reported and ignored, so the property
						// keeps its current value and reading carries on.
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "Kind", typeof(ClassBehaviourKind), attribKindString);
					}
				}
			}
			#endregion //Property Kind
			#region Property HasCustomConstructor
			if (!serializationContext.Result.Failed)
			{
				string attribHasCustomConstructorString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "hasCustomConstructor");
				if (null != attribHasCustomConstructorString)
				{
					bool valueOfHasCustomConstructor;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attribHasCustomConstructorString, out valueOfHasCustomConstructor))
					{
						actualElement.HasCustomConstructor = valueOfHasCustomConstructor;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "hasCustomConstructor", typeof(bool), attribHasCustomConstructorString);
					}
				}
			}
			#endregion //Property HasCustomConstructor
			#region Property DoubleDerived
			if (!serializationContext.Result.Failed)
			{
				string attribDoubleDerivedString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "doubleDerived");
				if (null != attribDoubleDerivedString)
				{
					bool valueOfDoubleDerived;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attribDoubleDerivedString, out valueOfDoubleDerived))
					{
						actualElement.DoubleDerived = valueOfDoubleDerived;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "doubleDerived", typeof(bool), attribDoubleDerivedString);
					}
				}
			}
			#endregion //Property DoubleDerived
			#region Property CachePolicy
			if (!serializationContext.Result.Failed)
			{
				string attribCachePolicyString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "cachePolicy");
				if (null != attribCachePolicyString)
				{
					CachePolicy valueOfCachePolicy;
					if (SerializationUtilities.TryGetValue<CachePolicy>(serializationContext, attribCachePolicyString, out valueOfCachePolicy))
					{
						actualElement.CachePolicy = valueOfCachePolicy;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "cachePolicy", typeof(CachePolicy), attribCachePolicyString);
					}
				}
			}
			#endregion //Property CachePolicy
			#region Property IdentityMechanism
			if (!serializationContext.Result.Failed)
			{
				string attribIdentityMechanismString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "identityMechanism");
				if (null != attribIdentityMechanismString)
				{
					IdentityMechanism valueOfIdentityMechanism;
					if (SerializationUtilities.TryGetValue<IdentityMechanism>(serializationContext, attribIdentityMechanismString, out valueOfIdentityMechanism))
					{
						actualElement.IdentityMechanism = valueOfIdentityMechanism;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "identityMechanism", typeof(IdentityMechanism), attribIdentityMechanismString);
					}
				}
			}
			#endregion //Property IdentityMechanism
			#region Property ConcurrencyMode
			if (!serializationContext.Result.Failed)
			{
				string attribConcurrencyModeString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "concurrencyMode");
				if (null != attribConcurrencyModeString)
				{
					ConcurrencyMode valueOfConcurrencyMode;
					if (SerializationUtilities.TryGetValue<ConcurrencyMode>(serializationContext, attribConcurrencyModeString, out valueOfConcurrencyMode))
					{
						actualElement.ConcurrencyMode = valueOfConcurrencyMode;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "concurrencyMode", typeof(ConcurrencyMode), attribConcurrencyModeString);
					}
				}
			}
			#endregion //Property ConcurrencyMode
			#region Property ConcurrencyMember
			if (!serializationContext.Result.Failed)
			{
				string attribConcurrencyMemberString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "concurrencyMember");
				if (null != attribConcurrencyMemberString)
				{
					string valueOfConcurrencyMember;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribConcurrencyMemberString, out valueOfConcurrencyMember))
					{
						actualElement.ConcurrencyMember = valueOfConcurrencyMember;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "concurrencyMember", typeof(string), attribConcurrencyMemberString);
					}
				}
			}
			#endregion //Property ConcurrencyMember
			#region Property UpdateSchema
			if (!serializationContext.Result.Failed)
			{
				string attribUpdateSchemaString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "updateSchema");
				if (null != attribUpdateSchemaString)
				{
					bool valueOfUpdateSchema;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attribUpdateSchemaString, out valueOfUpdateSchema))
					{
						actualElement.UpdateSchema = valueOfUpdateSchema;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "updateSchema", typeof(bool), attribUpdateSchemaString);
					}
				}
			}
			#endregion //Property UpdateSchema
			#region Property ActiveDomainRole
			if (!serializationContext.Result.Failed)
			{
				string attribActiveDomainRoleString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "activeDomainRole");
				if (null != attribActiveDomainRoleString)
				{
					string valueOfActiveDomainRole;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribActiveDomainRoleString, out valueOfActiveDomainRole))
					{
						actualElement.ActiveDomainRole = valueOfActiveDomainRole;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "activeDomainRole", typeof(string), attribActiveDomainRoleString);
					}
				}
			}
			#endregion //Property ActiveDomainRole
			#region Property ShowNavigationCompartment
			if (!serializationContext.Result.Failed)
			{
				string attribShowNavigationCompartmentString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "showNavigationCompartment");
				if (null != attribShowNavigationCompartmentString)
				{
					bool valueOfShowNavigationCompartment;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attribShowNavigationCompartmentString, out valueOfShowNavigationCompartment))
					{
						actualElement.ShowNavigationCompartment = valueOfShowNavigationCompartment;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "showNavigationCompartment", typeof(bool), attribShowNavigationCompartmentString);
					}
				}
			}
			#endregion //Property ShowNavigationCompartment
			#region Property ShowImplementationCompartment
			if (!serializationContext.Result.Failed)
			{
				string attribShowImplementationCompartmentString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "showImplementationCompartment");
				if (null != attribShowImplementationCompartmentString)
				{
					bool valueOfShowImplementationCompartment;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, attribShowImplementationCompartmentString, out valueOfShowImplementationCompartment))
					{
						actualElement.ShowImplementationCompartment = valueOfShowImplementationCompartment;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "showImplementationCompartment", typeof(bool), attribShowImplementationCompartmentString);
					}
				}
			}
			#endregion //Property ShowImplementationCompartment
			#region Property UseCascadeDelete
			if (!serializationContext.Result.Failed)
			{
				string attribUseCascadeDeleteString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "useCascadeDelete");
				if (null != attribUseCascadeDeleteString)
				{
					global::Telerik.OpenAccess.Metadata.CascadeDeleteOption valueOfUseCascadeDelete;
					if (SerializationUtilities.TryGetValue<global::Telerik.OpenAccess.Metadata.CascadeDeleteOption>(serializationContext, attribUseCascadeDeleteString, out valueOfUseCascadeDelete))
					{
						actualElement.UseCascadeDelete = valueOfUseCascadeDelete;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "useCascadeDelete", typeof(global::Telerik.OpenAccess.Metadata.CascadeDeleteOption), attribUseCascadeDeleteString);
					}
				}
			}
			#endregion //Property UseCascadeDelete
			#region Property IdentityMechanismMember
			if (!serializationContext.Result.Failed)
			{
				string attribIdentityMechanismMemberString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "identityMechanismMember");
				if (null != attribIdentityMechanismMemberString)
				{
					string valueOfIdentityMechanismMember;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribIdentityMechanismMemberString, out valueOfIdentityMechanismMember))
					{
						actualElement.IdentityMechanismMember = valueOfIdentityMechanismMember;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "identityMechanismMember", typeof(string), attribIdentityMechanismMemberString);
					}
				}
			}
			#endregion //Property IdentityMechanismMember
			#region Property Attributes
			if (!serializationContext.Result.Failed)
			{
				string attribAttributesString = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "attributes");
				if (null != attribAttributesString)
				{
					string valueOfAttributes;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, attribAttributesString, out valueOfAttributes))
					{
						actualElement.Attributes = valueOfAttributes;
					}
					else
					{
						EntityDiagramsSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "attributes", typeof(string), attribAttributesString);
					}
				}
			}
			#endregion //Property Attributes
		}

		/// <summary>
		/// Read XML serialized elements for the specified model element.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> used by the <see cref="DomainXmlSerializer"/>.</param>
		/// <param name="element">The model element hosting the reader content.</param>
		/// <param name="reader">
		/// An <see cref="XmlReader"/> positioned at the first element representing this instance (usually a matching
		/// Element for the model element instance).<br /><br />
		/// To support generic XML deserialization, derived class implementations should read at most one XML element.
		/// If the XML representation of the class will consist of more than one XML element, the class should override
		/// the <see cref="DomainXmlSerializer.Read(SerializationContext,ModelElement,XmlReader,SerializerLocation)"/>
		/// method instead.
		/// </param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			DomainClass actualElement = element as DomainClass;

			if (!serializationContext.Result.Failed &&
				!reader.EOF /* Top-level ReadElements call is responsible for moving beyond current element */ &&
				reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, actualElement, reader);
			}
		}
			
		private static void ReadChildElements(SerializationContext serializationContext, DomainClass element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "AssociationTargets":
						// A self-closing wrapper holds no children; it is skipped here because
						// SkipToFirstChild would otherwise move into the next sibling.
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							continue;
						}
						// Entering the wrapper, reading its items and then skipping its end tag
						// leaves the reader on the element that follows the wrapper.
						SerializationUtilities.SkipToFirstChild(reader);
						ReadAssociationInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						continue;
					case "navigationalProperties":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							continue;
						}
						SerializationUtilities.SkipToFirstChild(reader);
						ReadClassHasNavigationalPropertiesInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						continue;
					case "domainCustomAttributes":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							continue;
						}
						SerializationUtilities.SkipToFirstChild(reader);
						ReadDomainClassHasDomainCustomAttributesInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						continue;
				}
				// Any child that is not one of the three wrappers is tried first as a bare
				// implemented property and then as a derived link; if neither matches, the loop
				// returns and leaves the reader on that element so the caller can report it as
				// unexpected.
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(ImplementedProperty.DomainClassId);
				ImplementedProperty newPropertyBag1 = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ImplementedProperty;
				if (newPropertyBag1 != null)
				{
					// The bare form carries no link data, so the link is created here between this
					// class and the new property before the property reads its own content.
					new ClassHasImplementedProperties(element.Partition, new RoleAssignment[] { new RoleAssignment(ClassHasImplementedProperties.DomainClassDomainRoleId, element), new RoleAssignment(ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, newPropertyBag1) });
					elementSerializer = serializationContext.Directory.GetSerializer((newPropertyBag1.GetDomainClass()).Id);
					elementSerializer.Read(serializationContext, newPropertyBag1, reader);
				}
				else
				{
					DomainRelationshipXmlSerializer relationSerializer = serializationContext.Directory.GetSerializer(ClassHasImplementedProperties.DomainClassId) as DomainRelationshipXmlSerializer;
					ClassHasImplementedProperties cachipat = relationSerializer.TryCreateDerivedInstance(serializationContext, reader, element.Partition) as ClassHasImplementedProperties;
					if (cachipat != null)
					{
						DomainRoleInfo.SetRolePlayer(cachipat, ClassHasImplementedProperties.DomainClassDomainRoleId, element);
						elementSerializer = serializationContext.Directory.GetSerializer((cachipat.GetDomainClass()).Id);
						elementSerializer.Read(serializationContext, cachipat, reader);
					}
					else
					{
						// Returning rather than skipping hands the unknown element back to Read,
						// which reports UnexpectedXmlElement, skips it and calls ReadElements
						// again.
						return;
					}
				}
			}
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806")]
		private static void ReadAssociationInstances(SerializationContext serializationContext, DomainClass element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(Association.DomainClassId);
				Association newAssocInstance = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Association;
				if (newAssocInstance != null)
				{
					DomainRoleInfo.SetRolePlayer(newAssocInstance, Association.SourceDomainRoleId, element);
					elementSerializer = serializationContext.Directory.GetSerializer((newAssocInstance.GetDomainClass()).Id);
					elementSerializer.Read(serializationContext, newAssocInstance, reader);
				}
				else
				{
					elementSerializer = serializationContext.Directory.GetSerializer(DomainClass.DomainClassId);
					// Falling back to a moniker accepts a short-form association that only names
					// its target; the target is resolved by name later, so it may point to a class
					// defined further on in the file.
					Moniker monikerInstance = elementSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Association.DomainClassId, element.Partition) ;
					if (monikerInstance != null)
					{
						// The short form is accepted but reported, because it cannot carry the
						// association's own properties.
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Association));
						new Association(element.Partition, new RoleAssignment[] { new RoleAssignment(Association.SourceDomainRoleId, element), new RoleAssignment(Association.TargetDomainRoleId, monikerInstance) });
						// The moniker element has been consumed only as a reference, so the reader
						// still has to be moved past it.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// An unrecognised item inside the wrapper is skipped silently, so that
						// reading carries on with its siblings.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		private static void ReadClassHasNavigationalPropertiesInstances(SerializationContext serializationContext, DomainClass element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(ClassHasNavigationalProperties.DomainClassId);
				ClassHasNavigationalProperties newLinkInstance = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ClassHasNavigationalProperties;
				if (newLinkInstance != null)
				{
					DomainRoleInfo.SetRolePlayer(newLinkInstance, ClassHasNavigationalProperties.DomainClassDomainRoleId, element);
					elementSerializer = serializationContext.Directory.GetSerializer((newLinkInstance.GetDomainClass()).Id);
					elementSerializer.Read(serializationContext, newLinkInstance, reader);
				}
				else
				{
					elementSerializer = serializationContext.Directory.GetSerializer(NavigationalProperty.DomainClassId);
					NavigationalProperty newChild = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as NavigationalProperty;
					if (newChild != null)
					{
						// A bare navigational property is accepted and attached through the
						// collection, but reported because the link's own data is lost.
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(ClassHasNavigationalProperties));
						element.NavigationalProperties.Add(newChild);
						elementSerializer = serializationContext.Directory.GetSerializer((newChild.GetDomainClass()).Id);
						elementSerializer.Read(serializationContext, newChild, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		private static void ReadDomainClassHasDomainCustomAttributesInstances(SerializationContext serializationContext, DomainClass element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(DomainClassHasDomainCustomAttributes.DomainClassId);
				DomainClassHasDomainCustomAttributes newLinkInstance = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainClassHasDomainCustomAttributes;
				if (newLinkInstance != null)
				{
					DomainRoleInfo.SetRolePlayer(newLinkInstance, DomainClassHasDomainCustomAttributes.DomainClassDomainRoleId, element);
					elementSerializer = serializationContext.Directory.GetSerializer((newLinkInstance.GetDomainClass()).Id);
					elementSerializer.Read(serializationContext, newLinkInstance, reader);
				}
				else
				{
					elementSerializer = serializationContext.Directory.GetSerializer(DomainCustomAttribute.DomainClassId);
					DomainCustomAttribute newChild = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DomainCustomAttribute;
					if (newChild != null)
					{
						// A bare custom attribute is handled like a bare navigational property: it
						// is added to the collection and reported, since the link's data is lost.
						EntityDiagramsSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(DomainClassHasDomainCustomAttributes));
						element.DomainCustomAttributes.Add(newChild);
						elementSerializer = serializationContext.Directory.GetSerializer((newChild.GetDomainClass()).Id);
						elementSerializer.Read(serializationContext, newChild, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Try to create a ModelElement instance by analyzing the current Xml content.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used by the DomainXmlSerializer.</param>
		/// <param name="reader">
		/// An XmlReader positioned at the start of the Xml content that represents the correct type (either the derived type or
		/// the abstract type to create). The Xml tag name is evaluating to decide whether to create an instance. If a non-null
		/// ModelElement instance is created then upon successfult return from this method the reader will be positioned after
		/// the element instance signalling that the caller should not attempt to read more Xml content (note that
		/// ModelElement::ReadXml will still be called on the result of this method and that will read Xml until the end of the
		/// element associated with the instance being created here.
		/// </param>
		/// <param name="partition">Target partition for element.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		///  <exception cref="ArgumentNullException">If <paramref name="reader"/> is <see langword="null"/>.</exception>
		///  <exception cref="ArgumentNullException">If <paramref name="partition"/> is <see langword="null"/>.</exception>
		/// <returns>An instance of the model element or else null if the Xml content doesn't match the XmlTagName.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Parameter checking
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}
			#endregion //Parameter checking
			ModelElement retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// Tag names are compared with the current culture, the same comparer used for the
				// lookup tables, so matching can vary by culture.
				if (String.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					DomainClassInfo baseInfo;
					// The derived-tag table is built once and kept until Reset clears it, so it
					// reflects the directory as it was on first use within a partition.
					if (null == derivedClasses)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Only concrete descendants with a non-empty tag are in the table, so a
					// matched tag always maps to a class that can be created.
					if (derivedClasses.TryGetValue(elementName, out baseInfo) && baseInfo != null)
					{
						// The derived serializer is expected to be a DomainClassSerializer; a
						// descendant whose serializer is of another type is not handled here.
						DomainClassSerializer ds = serializationContext.Directory.GetSerializer(baseInfo.Id) as DomainClassSerializer;
						retVal = ds.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Create an instance of the current serializer class and perform any type-specific reads.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used by the DomainXmlSerializer.</param>
		/// <param name="reader">XmlReader positioned at an element corresponding to this instance</param>
		/// <param name="partition">Target partition for element.</param>
		/// <returns>An instance of the current serializer class, or null if no instance was created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid id;
				// A missing or empty Id does not fail the read; a new Guid is generated and
				// reported, so the element gets a different identity each time such a file is
				// loaded.
				if (string.IsNullOrEmpty(idString))
				{
					id = Guid.NewGuid();
					EntityDiagramsSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id is caught below, reported as an invalid value, and leads to a
					// null return, so the element is not created.
					id = new Guid(idString);
				}
				return new DomainClass(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			// Null is reached only after an Id error has been reported.
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo myInfo = domainDataDirectory.GetDomainClass(DomainClass.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerived = myInfo.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDerived)
				{
					Type t = derivedClassInfo.ImplementationClass;
					// Abstract descendants are left out because they cannot be instantiated from a
					// tag.
					if (!t.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (null != derivedSerializer)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Add throws if two descendants share a tag name, so tag names
								// must be unique among concrete descendants.
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Determine if an element tag represents a model element or its moniker and try to instantiate it or its moniker.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used by the DomainXmlSerializer.</param>
		/// <param name="reader">XmlReader positioned at an element representing this type</param>
		/// <param name="sourceRolePlayer">The ModelElement establishing the context of the current monikerized reference.</param>
		/// <param name="relDomainClassId">Id for the relationship domain class in case the sourceRolePlayer does not reference the this instance via a moniker. Used to perform a reverse search for a relationship.</param>
		/// <param name="partition">Partition that is the target of the read.</param>
		/// <returns>A model or moniker instance, or null if no instance was created.</returns>
		/// <exception cref="ArgumentNullException">If <paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="reader"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="sourceRolePlayer"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="partition"/> is <see langword="null"/>.</exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Parameter checking
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}
			if (null == sourceRolePlayer)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}
			#endregion //Parameter checking
			Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (String.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					DomainClassInfo baseInfo;
					if (null == derivedClassMonikers)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					if (derivedClassMonikers.TryGetValue(elementName, out baseInfo) && baseInfo != null)
					{
						DomainClassSerializer ds = serializationContext.Directory.GetSerializer(baseInfo.Id) as DomainClassSerializer;
						retVal = ds.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Create an instance of the current serializer class and perform any type-specific reads.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used by the DomainXmlSerializer.</param>
		/// <param name="reader">XmlReader positioned at an element corresponding to this instance's moniker.</param>
		/// <param name="sourceRolePlayer">The ModelElement establishing the context of the current monikerized reference.</param>
		/// <param name="relDomainClassId">Id for the relationship domain class in case the sourceRolePlayer does not reference the this instance via a moniker. Used to perform a reverse search for a relationship.</param>
		/// <param name="partition">Partition that is the target of the read.</param>
		/// <returns>An instance of the current serializer class, or null if no instance was created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Obtain the moniker attribute.
			string reference = EntityDiagramsSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A moniker with a missing or empty name attribute is reported and yields null; the
			// caller then skips the element.
			if (string.IsNullOrEmpty(reference))
			{
				EntityDiagramsSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			// Resolution is delegated to the relationship's serializer, which knows how references
			// are scoped for this role; the Moniker cast relies on that serializer returning one.
			Moniker moniker = (Moniker)relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainClass.DomainClassId, reference, partition.Store);
			// The source location and line position are recorded so that a reference that cannot
			// be resolved later can be reported at its place in the file.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo xrli = reader as IXmlLineInfo;
			if (xrli != null)
			{
				moniker.Line = xrli.LineNumber;
				moniker.Column = xrli.LinePosition;
			}
			return moniker;
		}
		/// <summary>
		/// Unlike the instance table, this one includes abstract descendants, since a moniker only
		/// refers to an element and does not create one.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo myInfo = domainDataDirectory.GetDomainClass(DomainClass.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerived = myInfo.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDerived)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (null != derivedSerializer)
					{
						string xmlTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// A moniker tag shared by two descendants makes Add throw.
							derivedClassMonikers.Add(xmlTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		/// <summary>
		/// Write a moniker representation of a monikerizable element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used by the DomainXmlSerializer.</param>
		/// <param name="element">Instance of the model element to monikerize.</param>
		/// <param name="writer">Xml writer</param>
		/// <param name="sourceRolePlayer">The ModelElement establishing the context of the current monikerized reference.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer associated with the monikerized role</param>
		/// <exception cref="ArgumentNullException">If <paramref name="serializationContext"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="element"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="writer"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="sourceRolePlayer"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="relSerializer"/> is <see langword="null"/>.</exception>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Parameter checking
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			if (null == writer)
			{
				throw new ArgumentNullException("writer");
			}
			if (null == sourceRolePlayer)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			if (null == relSerializer)
			{
				throw new ArgumentNullException("relSerializer");
			}
			#endregion //Parameter checking
			string moniker = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(MonikerTagName);
			EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, moniker);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Write XML serialized instance.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> used by the <see cref="DomainXmlSerializer"/>.</param>
		/// <param name="element">The root model element to serialize.</param>
		/// <param name="writer">
		/// An <see cref="XmlWriter"/> positioned where an element representing this instance should be written
		/// to serialize this element instance. Upon return from the method, the XmlWriter must still be positioned within
		/// the element representing the instance and at a location to enable additional attributes to be written to
		/// the XmlWriter.
		/// </param>
		/// <param name="rootElementSettings">
		/// An instance of the <see cref="RootElementSettings"/> type, holding settings to use
		/// when serializing elements.
		/// </param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Parameter checking
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			if (null == writer)
			{
				throw new ArgumentNullException("writer");
			}
			#endregion //Parameter checking
			// A target namespace is written only when settings are given, which marks this call as
			// writing the root element; nested writes pass null and inherit the namespace.
			if (rootElementSettings != null
				&& !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Write the root namespace
				writer.WriteStartElement(
									XmlTagName,
									rootElementSettings.SchemaTargetNamespace);

				// Write all the domain model namespaces in the directory
				SerializationUtilities.WriteDomainModelNamespaces(
									serializationContext.Directory,
									writer,
									rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (rootElementSettings != null &&
				rootElementSettings.Version != null)
			{
				// The version is written with all four components, e.g. 1.0.0.0.
				writer.WriteAttributeString(
					"dslVersion",
					rootElementSettings.Version.ToString(4));
			}
			// The Id is always written as "D" format, e.g. 8-4-4-4-12 hex digits with hyphens,
			// which is the form CreateInstance parses back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for the root element, because only a root write passes
			// settings.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				EntityDiagramsSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write XML serialized member properties for the specified instance. Owned element members are
		/// not processed in this method, see <see cref="WriteElements"/>.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> used by the <see cref="DomainXmlSerializer"/>.</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">XmlWriter  positioned within the element representing this instance.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			DomainClass actualElement = element as DomainClass;

			#region Property Kind serialization
			if (!serializationContext.Result.Failed)
			{
				global::Telerik.Data.Dsl.ClassBehaviourKind propValue = actualElement.Kind;
				string stringValue = SerializationUtilities.GetString(serializationContext, (global::Telerik.Data.Dsl.ClassBehaviourKind)(propValue));
				if (!serializationContext.Result.Failed)
				{
					// A value equal to its default is left out unless the context asks for
					// defaults, so files stay small; the reader then keeps the element's current
					// value.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "Default") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "Kind", stringValue);
					}
				}
			}
			#endregion //Property Kind
			#region Property HasCustomConstructor serialization
			if (!serializationContext.Result.Failed)
			{
				bool propValue = actualElement.HasCustomConstructor;
				string stringValue = SerializationUtilities.GetString(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "false") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "hasCustomConstructor", stringValue);
					}
				}
			}
			#endregion //Property HasCustomConstructor
			#region Property DoubleDerived serialization
			if (!serializationContext.Result.Failed)
			{
				bool propValue = actualElement.DoubleDerived;
				string stringValue = SerializationUtilities.GetString(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "false") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "doubleDerived", stringValue);
					}
				}
			}
			#endregion //Property DoubleDerived
			#region Property CachePolicy serialization
			if (!serializationContext.Result.Failed)
			{
				global::Telerik.Data.Dsl.CachePolicy propValue = actualElement.CachePolicy;
				string stringValue = SerializationUtilities.GetString(serializationContext, (global::Telerik.Data.Dsl.CachePolicy)(propValue));
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "Default") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "cachePolicy", stringValue);
					}
				}
			}
			#endregion //Property CachePolicy
			#region Property IdentityMechanism serialization
			if (!serializationContext.Result.Failed)
			{
				global::Telerik.Data.Dsl.IdentityMechanism propValue = actualElement.IdentityMechanism;
				string stringValue = SerializationUtilities.GetString(serializationContext, (global::Telerik.Data.Dsl.IdentityMechanism)(propValue));
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "Default") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "identityMechanism", stringValue);
					}
				}
			}
			#endregion //Property IdentityMechanism
			#region Property ConcurrencyMode serialization
			if (!serializationContext.Result.Failed)
			{
				global::Telerik.Data.Dsl.ConcurrencyMode propValue = actualElement.ConcurrencyMode;
				string stringValue = SerializationUtilities.GetString(serializationContext, (global::Telerik.Data.Dsl.ConcurrencyMode)(propValue));
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "Default") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "concurrencyMode", stringValue);
					}
				}
			}
			#endregion //Property ConcurrencyMode
			#region Property ConcurrencyMember serialization
			if (!serializationContext.Result.Failed)
			{
				string propValue = actualElement.ConcurrencyMember;
				if (!serializationContext.Result.Failed && null != propValue)
				{
					// "(AUTO)" is the value omitted for this member; null is never written, so a
					// null member reads back as the element's default.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValue, "(AUTO)") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "concurrencyMember", propValue);
					}
				}
			}
			#endregion //Property ConcurrencyMember
			#region Property UpdateSchema serialization
			if (!serializationContext.Result.Failed)
			{
				bool propValue = actualElement.UpdateSchema;
				string stringValue = SerializationUtilities.GetString(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "false") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "updateSchema", stringValue);
					}
				}
			}
			#endregion //Property UpdateSchema
			#region Property ActiveDomainRole serialization
			if (!serializationContext.Result.Failed)
			{
				string propValue = actualElement.ActiveDomainRole;
				// An empty or null role is never written, even when defaults are requested.
				if (!serializationContext.Result.Failed && !string.IsNullOrEmpty(propValue))
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "activeDomainRole", propValue);
				}
			}
			#endregion //Property ActiveDomainRole
			#region Property ShowNavigationCompartment serialization
			if (!serializationContext.Result.Failed)
			{
				bool propValue = actualElement.ShowNavigationCompartment;
				string stringValue = SerializationUtilities.GetString(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					// Both compartment flags are always written, with no default check, so they
					// round-trip even when false.
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "showNavigationCompartment", stringValue);
				}
			}
			#endregion //Property ShowNavigationCompartment
			#region Property ShowImplementationCompartment serialization
			if (!serializationContext.Result.Failed)
			{
				bool propValue = actualElement.ShowImplementationCompartment;
				string stringValue = SerializationUtilities.GetString(serializationContext, propValue);
				if (!serializationContext.Result.Failed)
				{
					EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "showImplementationCompartment", stringValue);
				}
			}
			#endregion //Property ShowImplementationCompartment
			#region Property UseCascadeDelete serialization
			if (!serializationContext.Result.Failed)
			{
				global::Telerik.OpenAccess.Metadata.CascadeDeleteOption propValue = actualElement.UseCascadeDelete;
				string stringValue = SerializationUtilities.GetString(serializationContext, (global::Telerik.OpenAccess.Metadata.CascadeDeleteOption)(propValue));
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(stringValue, "Default") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "useCascadeDelete", stringValue);
					}
				}
			}
			#endregion //Property UseCascadeDelete
			#region Property IdentityMechanismMember serialization
			if (!serializationContext.Result.Failed)
			{
				string propValue = actualElement.IdentityMechanismMember;
				if (!serializationContext.Result.Failed && null != propValue)
				{
					// An empty member name is omitted unless defaults are requested.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValue, string.Empty) != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "identityMechanismMember", propValue);
					}
				}
			}
			#endregion //Property IdentityMechanismMember
			#region Property Attributes serialization
			if (!serializationContext.Result.Failed)
			{
				string propValue = actualElement.Attributes;
				if (!serializationContext.Result.Failed && null != propValue)
				{
					// "(edit settings)" is omitted unless defaults are requested.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propValue, "(edit settings)") != 0)
					{
						EntityDiagramsSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "attributes", propValue);
					}
				}
			}
			#endregion //Property Attributes
		}

		/// <summary>
		/// Write XML serialized elements for the specified model element.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> used by the <see cref="DomainXmlSerializer"/>.</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">
		/// An <see cref="XmlWriter"/> positioned within the element representing this instance.<br /><br />
		/// To support generic XML deserialization, derived class implementations should write an element representing the single
		/// element instance (if required by the derived class), and then write any nested element values. This allows the consumer
		/// to position the XmlWriter before calling this method if they would like a different element used to represent this
		/// instance; for example if a different namespace would be appropriate. If the XML representation of this class includes
		/// more than one XML element, the class should override the
		/// <see cref="O:DslModeling::DomainXmlSerializer.Write(SerializationContext,ModelElement,XmlWriter,RootElementSettings)"/> method instead.
		/// </param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			DomainClass actualElement = element as DomainClass;

			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, actualElement, writer);
			}
		}
		/// <summary>
		/// Write elements owned by the model element
		/// </summary>
		/// <param name="serializationContext">The SerializationContext used by the DomainXmlSerializer.</param>
		/// <param name="element">The model element being serialized.</param>
		/// <param name="writer">XmlWriter positioned within the element representing this instance.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private static void WriteChildElements(SerializationContext serializationContext, DomainClass element, XmlWriter writer)
		{
			ReadOnlyCollection<Association> linksToTargetsToIterate = Association.GetLinksToTargets(element);
			// A wrapper element is written only when there is at least one link, so an empty
			// collection produces no element, which the reader also tolerates.
			if (!serializationContext.Result.Failed && linksToTargetsToIterate.Count > 0)
			{
				writer.WriteStartElement("AssociationTargets");
				foreach (Association linkElement in linksToTargetsToIterate)
				{
					// A failure part way through still closes the wrapper, so the writer stays
					// balanced.
					if (serializationContext.Result.Failed) break;
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(((linkElement).GetDomainClass()).Id);
					elementSerializer.Write(serializationContext, linkElement, writer);
				}
				writer.WriteEndElement();
			}
			// Implemented properties are written directly inside the class element with no
			// wrapper, which is why ReadChildElements tries them only after the named wrapper
			// cases fail to match.
			ReadOnlyCollection<ClassHasImplementedProperties> linksWithImplPropsToIterate = DomainRoleInfo.GetElementLinks<ClassHasImplementedProperties>(element, ClassHasImplementedProperties.DomainClassDomainRoleId);
			if (!serializationContext.Result.Failed && linksWithImplPropsToIterate.Count > 0)
			{
				Type unadornedLinkType = typeof(ClassHasImplementedProperties);
				foreach (ClassHasImplementedProperties actualLink in linksWithImplPropsToIterate)
				{
					if (serializationContext.Result.Failed) break;
					// A link of exactly ClassHasImplementedProperties is written in short form as
					// the bare property element, while a derived link type is written in full form
					// through its own serializer; ReadChildElements accepts both forms.
					if (actualLink.GetType() != unadornedLinkType)
					{
						DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer((actualLink.GetDomainClass()).Id);
						linkSerializer.Write(serializationContext, actualLink, writer);
					}
					else
					{
						ModelElement monikeredChild = actualLink.ImplementedProperty;
						DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer((monikeredChild.GetDomainClass()).Id);
						elementSerializer.Write(serializationContext, monikeredChild, writer);
					}
				}
			}
			ReadOnlyCollection<ClassHasNavigationalProperties> linksWithNavPropsToIterate = ClassHasNavigationalProperties.GetLinksToNavigationalProperties(element);
			if (!serializationContext.Result.Failed && linksWithNavPropsToIterate.Count > 0)
			{
				writer.WriteStartElement("navigationalProperties");
				foreach (ClassHasNavigationalProperties linkElement in linksWithNavPropsToIterate)
				{
					if (serializationContext.Result.Failed) break;
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(((linkElement).GetDomainClass()).Id);
					elementSerializer.Write(serializationContext, linkElement, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<DomainClassHasDomainCustomAttributes> linksToChildrenToIterate = DomainClassHasDomainCustomAttributes.GetLinksToDomainCustomAttributes(element);
			if (!serializationContext.Result.Failed && linksToChildrenToIterate.Count > 0)
			{
				writer.WriteStartElement("domainCustomAttributes");
				foreach (DomainClassHasDomainCustomAttributes linkElement in linksToChildrenToIterate)
				{
					if (serializationContext.Result.Failed) break;
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(((linkElement).GetDomainClass()).Id);
					elementSerializer.Write(serializationContext, linkElement, writer);
				}
				writer.WriteEndElement();
			}
		}
		/// <summary>
		/// Given an element type and instance, calculate an identifier for the element that will be unique within the Xml file
		/// </summary>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/> where this serializer instance was found.</param>
		/// <param name="element">Model element instance.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="directory"/> is <see langword="null"/>.</exception>
		/// <exception cref="ArgumentNullException">If <paramref name="element"/> is <see langword="null"/>.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Parameter checking
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			#endregion //Parameter checking
			DomainClass actualElement = element as DomainClass;
			// The name is taken as it stands; a null or empty Name still yields a path ending in
			// "/".
			String name = actualElement.Name;
			String containerQName = null;
			// The qualified name is built recursively from the embedding chain, so each
			// container's serializer supplies its own prefix before this element's name is
			// appended.
			ModelElement container = DomainClassInfo.FindEmbeddingElement(actualElement);
			if (container != null)
			{
				DomainClassXmlSerializer containerSerializer = directory.GetSerializer(container.GetDomainClass().Id);
				containerQName = containerSerializer.CalculateQualifiedName(directory, container);
			}
			if (string.IsNullOrEmpty(containerQName))
			{
				// With no container, or a container whose name is empty, the name is rooted
				// directly, e.g. Name "Customer" gives "/Customer".
				return String.Format(CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(containerQName))
			{
				// A container name that is already fully qualified is used as the prefix
				// unchanged, e.g. "/Model" and "Customer" give "/Model/Customer".
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", containerQName, name);
			}
			else
			{
				// A container name that is not fully qualified gets a leading slash, e.g. "Model"
				// and "Customer" give "/Model/Customer".
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", containerQName, name);
			}
		}
		/// <summary>
		/// Return a string used to qualify a moniker that will be serialized in a secondary XML file.
		/// Qualifiers optimize moniker resolution because DSL validation needs to look only in model XML files
		/// having the same qualifier as the moniker.
		/// </summary>
		/// <returns>Empty string if the qualifier is not known.</returns>
		public override String GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Parameter checking
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}
			#endregion //Parameter checking
			DomainClass actualElement = element as DomainClass;
			// The qualifier comes from the outermost container that supplies one; a class with no
			// container gives an empty qualifier.
			ModelElement container = DomainClassInfo.FindEmbeddingElement(actualElement);
			if (container != null)
			{
				DomainClassXmlSerializer containerSerializer = directory.GetSerializer(container.GetDomainClass().Id);
				return containerSerializer.GetMonikerQualifier(directory, container);
			}
			return string.Empty;
		}
		#endregion //Methods
	}
}
