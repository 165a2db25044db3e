/*
 * Defines the Interface model element of the entity diagram domain model, built on the Visual
 * Studio modeling framework. Its moniker is created once per element and cached; the calculated
 * DomainMoniker property reaches it through a singleton handler that the framework can also call
 * directly. Implementors and Comments read the elements joined to this interface by the
 * Implementation and CommentReferencesInterfaces links. The merge overrides let Property elements
 * be dropped onto an interface, linking them through DomainTypeHasProperties, and unlink them
 * again on disconnect.
 */
namespace Telerik.Data.Dsl {
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2280ff19-1445-4fff-9c31-17d749460899")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Interface.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Interface.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.InterfaceTypeDescriptionProvider))]
	#region Interface domain class
	/// <summary>
	/// DomainClass Interface.
	/// </summary>
	public  class Interface : DomainType {
		/// <summary>
		/// Cached moniker; it stays null until GetDomainMonikerValue first runs, after which that
		/// same instance is returned for the life of this object.
		/// </summary>
		private global::Telerik.Data.Dsl.InterfaceMoniker moniker;

		/// <summary>
		/// Returns the moniker of this interface, creating it on first use.
		/// </summary>
		public global::Telerik.Data.Dsl.InterfaceMoniker GetDomainMonikerValue() {
			// Creating the moniker lazily means an element that is never asked for its moniker
			// never builds one.
			if (moniker == null) {
				moniker = new global::Telerik.Data.Dsl.InterfaceMoniker(this);
			}
			return moniker;
		}

		#region Constructor, domain class Id
		/// <summary>
		/// Domain class Id for Interface.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x2280ff19, 0x1445, 0x4fff, 0x9c, 0x31, 0x17, 0xd7, 0x49, 0x46, 0x8, 0x99);
		
		/// <summary>
		/// Interface constructor.
		/// </summary>
		/// <param name="store">Store where new element is created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element is created.</param>
		public Interface(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments) {
		}
	
		/// <summary>
		/// Interface constructor.
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element is created.</param>
		public Interface(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments) {
		}
		#endregion
		#region Properties
		#region DomainMoniker domain property code

		/// <summary>
		/// Domain Property Id for DomainMoniker.
		/// </summary>
		public static readonly global::System.Guid DomainMonikerDomainPropertyId = new global::System.Guid(0x388914f, 0x74b5, 0x4a59, 0xbf, 0xa, 0x60, 0x8d, 0x0, 0xc2, 0x82, 0x73);
		/// <summary>
		/// Gets the DomainMoniker.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("0388914f-74b5-4a59-bf0a-608d00c28273")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.Interface/DomainMoniker.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.Interface/DomainMoniker.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind=global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::Telerik.Data.Dsl.InterfaceMoniker DomainMoniker {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				// The getter goes through the handler rather than the field, so that reads from
				// code and reads made by the framework through the handler take the same path and
				// return the same cached moniker.
				return global::Telerik.Data.Dsl.Interface.DomainMonikerPropertyHandler.Instance.GetValue(this);
			}
		}
		
		/// <summary>
		/// CalculatedPropertyValueHandler for DomainMoniker.
		/// </summary>
		internal sealed class DomainMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.Interface, global::Telerik.Data.Dsl.InterfaceMoniker> {
			/// <summary>
			/// With a private constructor, Instance is the only handler object, and the framework
			/// and the DomainMoniker getter share it.
			/// </summary>
			private DomainMonikerPropertyHandler(){}
		
			public sealed override global::System.Guid DomainPropertyId { 
				[global::System.Diagnostics.DebuggerStepThrough]
				get { 
					// This id ties the handler to the DomainMoniker property declared above, so it
					// must match DomainMonikerDomainPropertyId.
					return DomainMonikerDomainPropertyId; 
				} 
			}
			
			/// <summary>
			/// A null element throws before any moniker work; otherwise the handler simply defers
			/// to the element's own lazy cache.
			/// </summary>
			public sealed override global::Telerik.Data.Dsl.InterfaceMoniker GetValue(global::Telerik.Data.Dsl.Interface element) {
				if (element == null) {
					throw new global::System.ArgumentNullException("element");
				}
				return element.GetDomainMonikerValue();
			}
			
			public readonly static global::Telerik.Data.Dsl.Interface.DomainMonikerPropertyHandler Instance = new global::Telerik.Data.Dsl.Interface.DomainMonikerPropertyHandler();
		}
		
		#endregion // DomainMoniker domain property code

		#region Implementors opposite domain role accessor
		/// <summary>
		/// Gets the domain classes that implement this interface.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass> Implementors {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				// The Implement role id selects the links in which this interface is the
				// implemented end, and the collection holds the domain classes on the other end.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass>, global::Telerik.Data.Dsl.DomainClass>(global::Telerik.Data.Dsl.Implementation.ImplementDomainRoleId);
			}
		}
		#endregion
		#region Comments opposite domain role accessor
		/// <summary>
		/// Gets the comments that reference this interface.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment> Comments {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				// Comment links are found by this interface's role on CommentReferencesInterfaces;
				// the returned collection lists the comments at the opposite end.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.Comment>, global::Telerik.Data.Dsl.Comment>(global::Telerik.Data.Dsl.CommentReferencesInterfaces.InterfaceDomainRoleId);
			}
		}
		#endregion

		#endregion // Properties

		#region Methods
		#region Inherits methods
		/// <summary>
		/// A null prototype group throws; a null root element skips the Property check and leaves
		/// the answer to the base class.
		/// </summary>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype) {
			if (elementGroupPrototype == null) {
				throw new global::System.ArgumentNullException("elementGroupPrototype");
			}
			if ((rootElement != null)) {
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementInfo = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// The class of the dropped root is looked up in the partition's domain data
				// directory, so any class that IsDerivedFrom reports as deriving from Property is
				// accepted without asking the base class.
				if (rootElementInfo.IsDerivedFrom(global::Telerik.Data.Dsl.Property.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		/// <summary>
		/// Property elements are handled here; any other source falls through to the base merge,
		/// except extension elements in the case below.
		/// </summary>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup) {
			if (sourceElement == null) {
				throw new global::System.ArgumentNullException("sourceElement");
			}
			global::Telerik.Data.Dsl.Property sourceInstance = sourceElement as global::Telerik.Data.Dsl.Property;
			if (sourceInstance != null)
			{
				// Adding to Properties creates the DomainTypeHasProperties link, which makes the
				// dropped property belong to this interface.
				this.Properties.Add(sourceInstance);
				return;
			}
			// An extension element is left unrelated whenever the top-level transaction's context
			// info carries this key; without the key it goes to the base merge like any other
			// element.
			if (sourceElement is global::Microsoft.VisualStudio.Modeling.ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}
			base.MergeRelate(sourceElement, elementGroup);
		}
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement) {
			if (sourceElement == null) {
				throw new global::System.ArgumentNullException("sourceElement");
			}
			global::Telerik.Data.Dsl.Property sourceInstance = sourceElement as global::Telerik.Data.Dsl.Property;
			if (sourceInstance != null) {
				// GetLinks can return more than one link between this interface and the same
				// property, so each one is deleted in turn.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink linkToRemove in DomainTypeHasProperties.GetLinks(this, sourceInstance)) {
					// Both role ids of the DomainTypeHasProperties relationship are passed to
					// Delete for every link that is removed.
					linkToRemove.Delete(DomainTypeHasProperties.DomainTypeDomainRoleId, DomainTypeHasProperties.PropertyDomainRoleId);
				}
				return;
			}
			// Sources that are not Property elements keep the inherited disconnect behaviour.
			base.MergeDisconnect(sourceElement);
		}
		#endregion
		#endregion // Methods
	}
	#endregion // Interface domain class
}
