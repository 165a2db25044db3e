#define CODE_ANALYSIS
using Microsoft.VisualStudio.Modeling.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using System;

namespace Telerik.Data.Dsl
{	
	/// <summary>
	/// ModelElement NavigationalProperty.
	/// </summary>
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	[DescriptionResource("Telerik.Data.Dsl.NavigationalProperty.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Generated code.")]
	[DomainObjectId("2987576c-d82b-46a0-8613-5d42a7c80ac7")]
	[global::System.ComponentModel.TypeDescriptionProviderAttribute(typeof(NavigationalPropertyTypeDescriptionProvider))]
	public class NavigationalProperty : global::Telerik.Data.Dsl.PropertyBase
	{		
		/// <summary>
		/// The moniker is created lazily on first request and then cached, so every read of
		/// DomainMoniker returns the same instance for this element.
		/// </summary>
		NavigationalPropertyMoniker moniker;
		/// <summary>
		/// Backing fields for IsDependent and IsManaged. They are written only through the property
		/// handlers, so the store is notified whenever a value changes.
		/// </summary>
		bool isDependentPropertyStorage;
		bool isManagedPropertyStorage;
		#region NavigationalProperty specific code
		/// <summary>
		/// Get the moniker for a NavigationalProperty instance, this method will create a new moniker instance in case it does not exist.
		/// </summary>
		/// <returns>The unique moniker that identifies this instance.</returns>
		public NavigationalPropertyMoniker GetDomainMonikerValue() 
		{
			// This check is not synchronized. Two threads reading at the same moment could each
			// build a moniker, and only the one assigned last is kept.
			if (moniker == null) 
			{
				moniker = new NavigationalPropertyMoniker(this);
			}
			return moniker; 
		}
		/// <summary>
		/// Checks if SourceAssociation is not a null reference and returns SourceAssociation otherwise the value from TargetAssociation 
		/// </summary>
		/// <returns>Returns an instance of type Association</returns>
		public Association GetUnderlyingAssociation()
		{
			// The source role takes priority. If the property plays both roles, the target
			// association is ignored, and the result is null when neither is linked.
			return SourceAssociation ?? TargetAssociation;
		}
		/// <summary>
		/// Checks if SourceAssociation is not a null reference and return SourceAssociation.SourceMultiplicity otherwise return TargetAssociation.TargetMultiplicity  
		/// </summary>
		public Multiplicity GetMultiplicity()
		{
			// When SourceAssociation is null this reads TargetAssociation without a null check, so
			// it throws if the property is linked to no association at all.
			return SourceAssociation != null ? SourceAssociation.SourceMultiplicity : TargetAssociation.TargetMultiplicity;
		}
		/// <summary>
		/// Returns the matching NavigationalProperty instance in the association. 
		/// </summary>
		/// <returns>Null is returned if the properties association is Null</returns>
		public NavigationalProperty GetOppositeNavigationalProperty()
		{
			Association association = GetUnderlyingAssociation();
			if (association != null)
			{
				// The comparison is by reference. A property on the source side gets the target
				// property, and every other case, including a self-referencing association, gets
				// the source property.
				NavigationalProperty oppositeNavigationalProperty = association.SourceNavigationalProperty == this ?
					association.TargetNavigationalProperty :
					association.SourceNavigationalProperty;
				return oppositeNavigationalProperty;
			}
			return null;
		}
		#endregion
		#region Constructor, domain class Id
		/// <summary>
		/// NavigationalProperty domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x2987576c, 0xd82b, 0x46a0, 0x86, 0x13, 0x5d, 0x42, 0xa7, 0xc8, 0x0a, 0xc7);
	
		/// <summary>
		/// NavigationalProperty domain property id.
		/// </summary>
		public static readonly Guid DomainMonikerDomainPropertyId = new Guid(0xe551e4dd, 0x23a5, 0x4884, 0xae, 0xb2, 0xc2, 0x29, 0x3b, 0x4d, 0x8f, 0xde);

		/// <summary>
		/// NavigationalProperty domain property id.
		/// </summary>
		public static readonly Guid IsDependentDomainPropertyId = new Guid(0x421e5db6, 0xcf89, 0x4481, 0x83, 0xce, 0x6a, 0x67, 0x92, 0x56, 0x39, 0xc2);

		/// <summary>
		/// NavigationalProperty domain property id.
		/// </summary>
		public static readonly Guid IsManagedDomainPropertyId = new Guid(0x8f0814be, 0x5c58, 0x45d0, 0xb7, 0x40, 0xd4, 0x65, 0x64, 0x53, 0x00, 0x41);

		/// <summary>
		/// Initializes a new instance of NavigationalProperty.
		/// </summary>
		/// <param name="store">Store where the element is to be initialized.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is initialized non-serialized default properties have to be passed. The list can be empty.</param>
		/// <remarks>Calls the corresponding constructor for the base class.</remarks>
		public NavigationalProperty(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
	
		/// <summary>
		/// Initializes a new instance of <see cref="NavigationalProperty"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be initialized.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is initialized non-serialized default properties have to be passed. The list can be empty.</param>
		/// <remarks>Calls the corresponding constructor for the base class.</remarks>
		public NavigationalProperty(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion		
		#region DomainPath, DomainProperty and DomainRole properties
		/// <summary>
		/// Gets or sets the value of DomainMoniker property.
		/// </summary>
		[Browsable(false)]
		[DomainProperty(Kind = DomainPropertyKind.Calculated)]
		[DomainObjectId("e551e4dd-23a5-4884-aeb2-c2293b4d8fde")]
		[ReadOnly(true)]
		[DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty/DomainMoniker.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.NavigationalProperty/DomainMoniker.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public NavigationalPropertyMoniker DomainMoniker
		{
			// DomainMoniker has no setter because it is a calculated property. The store never
			// holds its value; it is computed on every read.
			[DebuggerStepThrough]
			get { return DomainMonikerPropertyHandler.Instance.GetValue(this); }
		}
		
		/// <summary>
		/// Calculated-property handler, exposed as a singleton, that ties
		/// DomainMonikerDomainPropertyId to GetDomainMonikerValue.
		/// </summary>
		internal sealed class DomainMonikerPropertyHandler : CalculatedPropertyValueHandler<NavigationalProperty, NavigationalPropertyMoniker>
		{
			#region Constructor, domain property id
			private DomainMonikerPropertyHandler()
		    {
		    }
		
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return DomainMonikerDomainPropertyId; }
			}
			#endregion
			#region Value handler methods
		    public sealed override NavigationalPropertyMoniker GetValue(NavigationalProperty element)
		    {
	     		if (element == null)
				{
					throw new ArgumentNullException("element");
				}
			 	// The element hands back its cached moniker, so repeated reads do not allocate a
			 	// new one.
			 	return element.GetDomainMonikerValue();
		    }
			
		 	public static readonly DomainMonikerPropertyHandler Instance = new DomainMonikerPropertyHandler();
		
			#endregion
		}
		/// <summary>
		/// Gets or sets the value of IsDependent property.
		/// </summary>
		[DomainObjectId("421e5db6-cf89-4481-83ce-6a67925639c2")]
		[DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty/IsDependent.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.NavigationalProperty/IsDependent.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.NavigationalProperty/IsDependent.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool IsDependent
		{
			[DebuggerStepThrough]
			get
			{
				
				// The getter reads the field directly and skips the handler. Only the setter goes
				// through the handler, which is where change notification happens.
				return isDependentPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				 // Writes must pass through the handler so that ValueChanging and ValueChanged are
				 // raised inside the store's change tracking.
				 IsDependentPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Singleton handler that stores IsDependent in the element's private field and raises
		/// store events only when the value actually changes.
		/// </summary>
		internal sealed class IsDependentPropertyHandler : DomainPropertyValueHandler<NavigationalProperty, bool>
		{
			#region Constructor, domain property id
			private IsDependentPropertyHandler()
		    {
		    }
		
			/// <summary>
			/// Domain property Id for IsDependent.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return IsDependentDomainPropertyId; }
			}
			#endregion
			#region Value handler methods
		    public sealed override bool GetValue(NavigationalProperty element)
		    {
		        
	     		if (element == null)
				{
					throw new ArgumentNullException("element");
				}
		        return element.isDependentPropertyStorage;
		    }
			public sealed override void SetValue(NavigationalProperty element, bool newValue)
		    {
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
		        // Comparing with the old value means setting the same bool again raises no events.
		        bool oldValue = GetValue(element);
		        if (newValue != oldValue)
	            {
					// The order is required: ValueChanging sees the old field value, and
					// ValueChanged fires only after the new value has been stored.
					ValueChanging(element, oldValue, newValue);
					element.isDependentPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
	            }
		    }
			public static readonly IsDependentPropertyHandler Instance = new IsDependentPropertyHandler();
			#endregion
		}
		/// <summary>
		/// Gets or sets the value of IsManaged property.
		/// </summary>
		[DomainObjectId("8f0814be-5c58-45d0-b740-d46564530041")]
		[DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty/IsManaged.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[CategoryResource("Telerik.Data.Dsl.NavigationalProperty/IsManaged.Category", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.NavigationalProperty/IsManaged.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool IsManaged
		{
			[DebuggerStepThrough]
			get
			{
				
				return isManagedPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				 // Routed through the handler for the same reason as IsDependent, so the change is
				 // tracked and notified.
				 IsManagedPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Works the same way as IsDependentPropertyHandler, but for the IsManaged storage field.
		/// </summary>
		internal sealed class IsManagedPropertyHandler : DomainPropertyValueHandler<NavigationalProperty, bool>
		{
			#region Constructor, domain property id
			private IsManagedPropertyHandler()
		    {
		    }
		
			/// <summary>
			/// Domain property Id for IsManaged.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return IsManagedDomainPropertyId; }
			}
			#endregion
			#region Value handler methods
		    public sealed override bool GetValue(NavigationalProperty element)
		    {
		        
	     		if (element == null)
				{
					throw new ArgumentNullException("element");
				}
		        return element.isManagedPropertyStorage;
		    }
			public sealed override void SetValue(NavigationalProperty element, bool newValue)
		    {
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
		        bool oldValue = GetValue(element);
		        if (newValue != oldValue)
	            {
					// Changing, then storing, then Changed, matching the order used for
					// IsDependent.
					ValueChanging(element, oldValue, newValue);
					element.isManagedPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
	            }
		    }
			public static readonly IsManagedPropertyHandler Instance = new IsManagedPropertyHandler();
			#endregion
		}

		#endregion
		#region Role Accessors
		/// <summary>
		/// Gets or sets the value of the role ClassHasNavigationalProperties.DomainClass.
		/// </summary>
		public virtual DomainClass DomainClass
		{
			[DebuggerStepThrough]
			get
			{
				// Resolves the owning class through the ClassHasNavigationalProperties
				// relationship. The result is null when no link exists or when the linked element
				// is not a DomainClass.
				return DomainRoleInfo.GetLinkedElement(this, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId) as DomainClass;
			}
			[DebuggerStepThrough]
			set
			{
				// Assigning a value replaces the current link, and assigning null removes it.
				DomainRoleInfo.SetLinkedElement(this, ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the value of the role AssociationDefinesTargetProperty.TargetAssociation.
		/// </summary>
		internal virtual global::Telerik.Data.Dsl.Association TargetAssociation
		{
			[DebuggerStepThrough]
			get
			{
				// This property is on the target end of AssociationDefinesTargetProperty.
				// GetMultiplicity reads TargetMultiplicity through this role.
				return DomainRoleInfo.GetLinkedElement(this, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// Gets or sets the value of the role AssociationDefinesSourceProperty.SourceAssociation.
		/// </summary>
		internal virtual global::Telerik.Data.Dsl.Association SourceAssociation
		{
			[DebuggerStepThrough]
			get
			{
				// Source end of the association. GetUnderlyingAssociation and GetMultiplicity
				// check this role before the target role.
				return DomainRoleInfo.GetLinkedElement(this, AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, value);
			}
		}
		#endregion
	}
}
