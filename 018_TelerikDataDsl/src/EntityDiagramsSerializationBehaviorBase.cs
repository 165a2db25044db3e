/*
 * Sets up XML serialization for the entity diagrams domain model. One list pairs each domain class
 * id with the serializer type that reads and writes it: fifty-three built-in pairs, followed by
 * any a subclass supplies through CustomSerializerTypes. A second list ties the model's XML
 * namespace to the domain model type. Both lists are static and built on first read, so every
 * instance and subclass shares the same contents. The moniker resolver takes a serializer
 * directory and asks it, per domain class, whether elements get monikers and what their qualified
 * names are. It reports moniker problems through the serialization message helpers.
 */
#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region EntityDiagramsSerializationBehaviorBase
	/// <summary>
	/// Serialization behavior class for the <see cref="T:Telerik.Data.Dsl.EntityDiagramsDomainModel"/>.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public abstract class EntityDiagramsSerializationBehaviorBase : global::Microsoft.VisualStudio.Modeling.DomainXmlSerializationBehavior
	{
		#region Constants
		/// <summary>
		/// The XmlNamespace associated with the domain model.
		/// </summary>
		public const string DomainModelXmlNamespace = @"http://www.telerik.com/ORM";
		#endregion

		#region Fields
		/// <summary>
		/// Static cache behind AllSerializers. It stays null until the first read and is then
		/// reused by every instance, so later changes to CustomSerializerTypes on another object
		/// are not picked up.
		/// </summary>
		private static global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> serializerTypes;
		/// <summary>
		/// Static cache behind AllNamespaces, built once on first read and shared by all instances.
		/// </summary>
		private static global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry> namespaceEntries;
		#endregion

		#region Constructor
		/// <summary>
		/// EntityDiagramsSerializationBehaviorBase Constructor
		/// </summary>
		protected EntityDiagramsSerializationBehaviorBase()
			: base()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Gets names and types of serializer classes.
		/// </summary>
		/// <returns>List of DomainXmlSerializerDirectoryEntry.</returns>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected virtual global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> CustomSerializerTypes
		{
			// The getter returns null, meaning no extra serializers. AllSerializers treats null
			// the same as an empty collection, so an override may return either null or an empty
			// list.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// In extended classes return customly defined classes.
				return null;
			}
		}

		#endregion

		#region Properties
		#region DomainXMLSerializationBehavior overrides
		/// <summary>
		/// Gets a list of serializers for this serialization behavior.
		/// This includes entries for any other serialization behaviors extended by this serialization behavior.
		/// 
		/// If overrifing do not forget to include
		///    - return base.AllSerializers + serializerTypes
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code."), 
		global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> AllSerializers
		{
			// Builds the directory once and hands out a read-only view of the cached list on every
			// call. Callers cannot add to it through the returned wrapper.
			get
			{
				// Only the first read does the work below. Every later read skips straight to the
				// return, even if it comes from a different instance or subclass.
				if (serializerTypes == null)
				{
					// Read once into a local, so the same custom collection is both counted and
					// appended. A getter that built a new collection on each call would otherwise
					// be invoked twice.
					global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry> customSerializers = this.CustomSerializerTypes;
					// A null custom collection counts as zero. This keeps the capacity sum valid
					// and skips the AddRange below.
					int customCount = customSerializers == null ? 0 : customSerializers.Count;
					// The capacity matches the fifty-three built-in entries added below plus the
					// custom ones. For example, if the custom collection holds 2 entries, the list
					// starts with room for 55 and never grows while being filled.
					serializerTypes = new global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry>(53 + customCount);
					// Each entry keys on the DomainClassId of the model class and names the
					// serializer type the directory uses for elements of that class. The order
					// here is the order the entries appear in AllSerializers.
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.NamedElement.DomainClassId, typeof(global::Telerik.Data.Dsl.NamedElementSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainModelBase.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainModelSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainClass.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainClassSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Property.DomainClassId, typeof(global::Telerik.Data.Dsl.PropertySerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Comment.DomainClassId, typeof(global::Telerik.Data.Dsl.CommentSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.OperationBase.DomainClassId, typeof(global::Telerik.Data.Dsl.OperationBaseSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Interface.DomainClassId, typeof(global::Telerik.Data.Dsl.InterfaceSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainType.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainTypeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainElement.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainElementSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.MetaParameter.DomainClassId, typeof(global::Telerik.Data.Dsl.MetaParameterSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.MetaMember.DomainClassId, typeof(global::Telerik.Data.Dsl.MetaMemberSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainContainer.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainContainerSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.EntitySetProperty.DomainClassId, typeof(global::Telerik.Data.Dsl.EntitySetPropertySerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.ImplementedProperty.DomainClassId, typeof(global::Telerik.Data.Dsl.ImplementedPropertySerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.PropertyBaseBase.DomainClassId, typeof(global::Telerik.Data.Dsl.PropertyBaseSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Method.DomainClassId, typeof(global::Telerik.Data.Dsl.MethodSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.NavigationalProperty.DomainClassId, typeof(global::Telerik.Data.Dsl.NavigationalPropertySerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainRole.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainRoleSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainMethod.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainMethodSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainMethodReturnShape.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainMethodReturnShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainCustomAttribute.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainCustomAttributeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainCustomAttributeParameter.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainCustomAttributeParameterSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Association.DomainClassId, typeof(global::Telerik.Data.Dsl.AssociationSerializer)));
					// From here on the keys are the ids of relationship classes linking model
					// elements, each paired with its own serializer, rather than the ids of the
					// elements themselves.
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainModelHasComments.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainModelHasCommentsSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainModelHasTypes.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainModelHasTypesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Implementation.DomainClassId, typeof(global::Telerik.Data.Dsl.ImplementationSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.OperationHasParameters.DomainClassId, typeof(global::Telerik.Data.Dsl.OperationHasParametersSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.MetadataContainerHasProperties.DomainClassId, typeof(global::Telerik.Data.Dsl.MetadataContainerHasPropertiesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainModelHasDomainContext.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainModelHasDomainContextSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.ClassHasImplementedProperties.DomainClassId, typeof(global::Telerik.Data.Dsl.ClassHasImplementedPropertiesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.CommentReferencesMetaClasses.DomainClassId, typeof(global::Telerik.Data.Dsl.CommentReferencesMetaClassesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.CommentReferencesInterfaces.DomainClassId, typeof(global::Telerik.Data.Dsl.CommentReferencesInterfacesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainTypeHasProperties.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainTypeHasPropertiesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainTypeHasMethods.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainTypeHasMethodsSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.Inheritance.DomainClassId, typeof(global::Telerik.Data.Dsl.InheritanceSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRoles.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainTypeReferencesDomainRolesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.ClassHasNavigationalProperties.DomainClassId, typeof(global::Telerik.Data.Dsl.ClassHasNavigationalPropertiesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.DomainClassId, typeof(global::Telerik.Data.Dsl.AssociationDefinesTargetPropertySerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.DomainClassId, typeof(global::Telerik.Data.Dsl.AssociationDefinesSourcePropertySerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainModelHasDomainMethods.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethodsSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapes.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainModelHasDomainMethodReturnShapesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShape.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainMethodReferencesDomainMethodReturnShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParametersSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributes.DomainClassId, typeof(global::Telerik.Data.Dsl.DomainClassHasDomainCustomAttributesSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributes.DomainClassId, typeof(global::Telerik.Data.Dsl.PropertyBaseHasDomainCustomAttributesSerializer)));
					// From here on the entries cover diagram presentation classes: shapes,
					// connectors and finally the diagram itself.
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.ClassShapeBase.DomainClassId, typeof(global::Telerik.Data.Dsl.ClassShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.InterfaceShapeBase.DomainClassId, typeof(global::Telerik.Data.Dsl.InterfaceShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.CommentBoxShapeBase.DomainClassId, typeof(global::Telerik.Data.Dsl.CommentBoxShapeSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.AssociationConnectorBase.DomainClassId, typeof(global::Telerik.Data.Dsl.AssociationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.GeneralizationConnector.DomainClassId, typeof(global::Telerik.Data.Dsl.GeneralizationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.ImplementationConnector.DomainClassId, typeof(global::Telerik.Data.Dsl.ImplementationConnectorSerializer)));
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.CommentConnectorBase.DomainClassId, typeof(global::Telerik.Data.Dsl.CommentConnectorSerializer)));
					// Last of the fifty-three built-in entries. Anything added after this point
					// comes from CustomSerializerTypes.
					serializerTypes.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectoryEntry(global::Telerik.Data.Dsl.EntityDiagramsDiagramBase.DomainClassId, typeof(global::Telerik.Data.Dsl.EntityDiagramsDiagramSerializer)));
					// Skipped when the custom collection is null or empty, because customCount is
					// 0 in both cases.
					if (customCount > 0)
					{
						// Custom entries are appended after the built-ins in the order the
						// collection yields them. They do not replace any built-in entry with the
						// same class id; both remain in the list.
						serializerTypes.AddRange(customSerializers);
					}
				}
				// Returns a new read-only wrapper over the shared cached list.
				return serializerTypes.AsReadOnly();
			}
		}
		/// <summary>
		/// Gets a list of XmlNamepaces to be used by all generated XML as a part of the serialization process.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry> AllNamespaces
		{
			// Builds the namespace list on first read and returns a read-only view of it on every
			// call.
			get
			{
				// As with serializerTypes, only the first read fills the list, and all instances
				// share the result.
				if (namespaceEntries == null)
				{
					// Holds exactly one entry. No subclass hook is consulted here, unlike
					// AllSerializers.
					namespaceEntries = new global::System.Collections.Generic.List<global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry>();
					// Maps the XML namespace constant declared above to the domain model type, so
					// elements of that model are written under that namespace.
					namespaceEntries.Add(new global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerNamespaceEntry(DomainModelXmlNamespace, typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel)));
				}
				// New read-only wrapper over the shared namespace list.
				return namespaceEntries.AsReadOnly();
			}
		}
		#endregion
		#endregion
	}
	#endregion

	#region EntityDiagramsSerializationBehaviorMonikerResolverBase
	/// <summary>
	/// Moniker resolver for models in the <see cref="EntityDiagramsDomainModel"/> domain model.
	/// </summary>
	public class EntityDiagramsSerializationBehaviorMonikerResolverBase : global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver
	{
		#region Fields
		/// <summary>
		/// Directory used to look up a serializer for a domain class id. It is set once in the
		/// constructor and is never null after construction succeeds.
		/// </summary>
		private global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory;
		#endregion

		#region Constructor
		/// <summary>
		/// EntityDiagramsSerializationBehaviorMonikerResolverBase Constuctor
		/// </summary>
		/// <param name="store">Store.</param>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		public EntityDiagramsSerializationBehaviorMonikerResolverBase(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory)
			: base(store)
		{
			// Rejecting null here means the directory checks in the methods below can only fail if
			// the field is changed some other way.
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			// The store itself is handed to SimpleMonikerResolver through the base constructor;
			// only the directory is kept here.
			this.directory = directory;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Indicates whether elements of the given domain class can be monikerized.
		/// </summary>
		/// <param name="domainClassInfo">DomainClassInfo of the element's domain class.</param>
		/// <returns>True if can be monikerized.</returns>
		protected override bool CanBeMonikerized(global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo)
		{
			// Returns false for a disposed resolver, a missing directory or a null class info, so
			// no moniker is produced in those cases.
			if (this.IsDisposed || this.directory == null || domainClassInfo == null)
				return false;
			// Looks up the serializer registered for this exact domain class id in the directory
			// built from entries such as those in AllSerializers.
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = this.directory.GetSerializer(domainClassInfo.Id);
			// An element can be monikerized only if its class has a serializer and that serializer
			// declares a non-empty moniker tag name. A null tag and an empty tag both give false.
			return (serializer != null && !string.IsNullOrEmpty(serializer.MonikerTagName));
		}

		/// <summary>
		/// Returns the qualified name used as moniker for the element, as calculated by the serializer of its domain class.
		/// </summary>
		/// <param name="mel">Model element to get the qualifier name.</param>
		/// <returns>String representing qualified name .</returns>
		protected override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.ModelElement mel)
		{
			// A disposed resolver, a missing directory or a null element all yield an empty string
			// rather than an exception.
			if (this.IsDisposed || this.directory == null || mel == null)
				return string.Empty;
			// Stays empty if no serializer is found for the element's class.
			string result = string.Empty;
			// The serializer is chosen by the element's own domain class id. Two elements of the
			// same class therefore always use the same serializer to compute their names.
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = this.directory.GetSerializer(mel.GetDomainClass().Id);
			if (serializer != null)
			{
				// The serializer gets the directory as well as the element, so it can look up
				// serializers for other elements it needs when building the name.
				result = serializer.CalculateQualifiedName(this.directory, mel);
			}
			// An empty string here means no qualified name could be computed for the element.
			return result;
		}

		/// <summary>
		/// Overrides the OnUnresolvedMoniker.
		/// </summary>
		/// <param name="serializationResult">SerializationResult.</param>
		/// <param name="moniker">Moniker that was unresolved.</param>
		protected override void OnUnresolvedMoniker(global::Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, global::Microsoft.VisualStudio.Modeling.Moniker moniker)
		{
			// With no result object there is nowhere to record the message, so nothing happens.
			// This override never calls the base implementation, so any base handling of an
			// unresolved moniker is skipped in both cases.
			if (serializationResult != null)
			{
				// Records the unresolved moniker on the serialization result through the message
				// helper.
				global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// Overrides the OnMonikerResolvedToDuplicateLink.
		/// </summary>
		/// <param name="serializationResult">SerializationResult.</param>
		/// <param name="moniker">Moniker that was duplicated.</param>
		protected override void OnMonikerResolvedToDuplicateLink(global::Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, global::Microsoft.VisualStudio.Modeling.Moniker moniker)
		{
			// The message is added only when a result object exists. The base call below runs
			// either way.
			if (serializationResult != null)
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}
			// Passes control on to SimpleMonikerResolver after any message has been recorded, so
			// the base handling of the duplicate link still runs.
			base.OnMonikerResolvedToDuplicateLink(serializationResult, moniker);
		}

		/// <summary>
		/// Overrides the OnAmbiguousMoniker.
		/// </summary>
		/// <param name="context">SerializationContext.</param>
		/// <param name="moniker">String name of moniker that is ambiguous.</param>
		/// <param name="element1">ModelElement</param>
		/// <param name="element2">ModelElement</param>
		protected override void OnAmbiguousMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext context, string moniker, global::Microsoft.VisualStudio.Modeling.ModelElement element1, global::Microsoft.VisualStudio.Modeling.ModelElement element2)
		{
			// The ambiguity is reported only when a serialization context is given. Both
			// conflicting elements are passed on so the message can name each of them.
			if (context != null)
			{
				global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			// Base handling runs after the report whether or not a context was given.
			base.OnAmbiguousMoniker(context, moniker, element1, element2);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the error message for unresolved monkier exception.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			// Looks up the text in the message helper's resource manager on each read; nothing is
			// cached.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// The text comes from the resource named CannotOpenDocument.
				// ResourceManager.GetString returns null if no such resource exists for the
				// current culture or its fallbacks.
				return global::Telerik.Data.Dsl.EntityDiagramsSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument");
			}
		}
		#endregion
	}
	#endregion

	#region EntityDiagramsSerializationBehaviorMonikerResolver
	/// <summary>
	/// Moniker resolver for the <see cref="EntityDiagramsDomainModel"/> domain model.
	/// </summary>
	public class EntityDiagramsSerializationBehaviorMonikerResolver : EntityDiagramsSerializationBehaviorMonikerResolverBase
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="store">Store.</param>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		public EntityDiagramsSerializationBehaviorMonikerResolver(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory)
			: base(store, directory)
		{
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
