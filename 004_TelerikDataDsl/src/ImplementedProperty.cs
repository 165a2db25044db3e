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
	/// ModelElement ImplementedProperty.
	/// </summary>
	[DomainObjectId("7ce98775-da34-4bd8-9f0a-2dd0ac792f42")]
	[DescriptionResource("Telerik.Data.Dsl.ImplementedProperty.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification="Generated code.")]
	[DomainModelOwner(typeof(EntityDiagramsDomainModel))]
	[DisplayNameResource("Telerik.Data.Dsl.ImplementedProperty.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.ComponentModel.TypeDescriptionProviderAttribute(typeof(ImplementedPropertyTypeDescriptionProvider))]
	public sealed class ImplementedProperty : global::Telerik.Data.Dsl.PropertyBase
	{		
		/// <summary>
		/// The moniker is cached lazily, in the same way as in NavigationalProperty.
		/// </summary>
		ImplementedPropertyMoniker moniker;
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification="Domain property custom storage")]
		public override string GetLabelValue()
		{
			return base.GetLabelValue();
		}
		#region ImplementedProperty specific code
		/// <summary>
		/// Get the moniker for a ImplementedProperty instance, this method will create a new moniker instance in case it does not exist.
		/// </summary>
		/// <returns>The unique moniker that identifies this instance.</returns>
		public ImplementedPropertyMoniker GetDomainMonikerValue() 
		{
			if (moniker == null) 
			{
				moniker = new ImplementedPropertyMoniker(this);
			}
			return moniker; 
		}
		string propertyDefiningTypeName;
		
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification="Domain property custom storage")]
		public string PropertyDefiningTypeName 
		{
			get
			{
				// Null and empty both trigger a new lookup. Because GetDefiningTypeName can return
				// null, a property with no defining type is searched for again on every read.
				if (string.IsNullOrEmpty(this.propertyDefiningTypeName))
				{
					// The lookup result is cached. If the base types or interfaces change later,
					// the stored name stays as it was until the setter clears or replaces it.
					this.propertyDefiningTypeName = GetDefiningTypeName();
				}
				return this.propertyDefiningTypeName;
			}
			set
			{
				this.propertyDefiningTypeName = value; 
			}
		}
		
		/// <summary>
		/// The base-type chain is searched first, from the nearest base outward, and interfaces
		/// only after that. When a name is found in both, the base type wins.
		/// </summary>
		private string GetDefiningTypeName()
		{
			// Implementor is not checked for null, so this throws if the property is not linked to
			// a class.
			DomainType currentType = this.Implementor.BaseType;
			// The loop ends only when it reaches a type with no BaseType, so a cycle in the
			// base-type chain would never stop.
			while (currentType != null)
			{
				foreach (Property property in currentType.Properties)
				{
					// Matching is by exact, case-sensitive name only; property types are not
					// compared. Example: Name "Id" found on a base class "Entity" returns
					// "Entity".
					if (property.Name == this.Name)
					{
						return currentType.Name;
					}
				}
				currentType = currentType.BaseType;
			}
			
			// Only the interfaces the class itself implements are searched. Interfaces that its
			// base types implement are not.
			foreach (Interface itface in this.Implementor.Implements)
			{
				foreach (Property property in itface.Properties)
				{
					if (property.Name == this.Name)
					{
						return itface.Name;
					}
				}
			}
			// Null means no ancestor or interface declares a property with this name.
			return null;
		}
		#endregion		
		#region Constructor, domain class Id
		/// <summary>
		/// ImplementedProperty domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x7ce98775, 0xda34, 0x4bd8, 0x9f, 0x0a, 0x2d, 0xd0, 0xac, 0x79, 0x2f, 0x42);
	
		/// <summary>
		/// ImplementedProperty domain property id.
		/// </summary>
		public static readonly Guid DomainMonikerDomainPropertyId = new Guid(0x187f5172, 0x9f64, 0x43d5, 0x9b, 0x7c, 0x8e, 0x5a, 0xad, 0x4c, 0xf1, 0x1c);

		/// <summary>
		/// ImplementedProperty domain property id.
		/// </summary>
		public static readonly Guid ProvidingTypeNameDomainPropertyId = new Guid(0x10bdcdec, 0x9f3a, 0x4c9c, 0xbf, 0xe2, 0x40, 0x05, 0x54, 0x02, 0x41, 0xb1);

		/// <summary>
		/// Initializes a new instance of ImplementedProperty.
		/// </summary>
		/// <param name="store">Store where the element is to be initialized.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is initialized non-serialized default properties have to be passed. The list can be empty.</param>
		/// <remarks>Calls the corresponding constructor for the base class.</remarks>
		public ImplementedProperty(Store store, params PropertyAssignment[] propertyAssignments)
            : this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
	
		/// <summary>
		/// Initializes a new instance of <see cref="ImplementedProperty"/>.
		/// </summary>
		/// <param name="partition">Partition where the element is to be initialized.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is initialized non-serialized default properties have to be passed. The list can be empty.</param>
		/// <remarks>Calls the corresponding constructor for the base class.</remarks>
		public ImplementedProperty(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion		
		#region DomainPath, DomainProperty and DomainRole properties
		/// <summary>
		/// Gets or sets the value of DomainMoniker property.
		/// </summary>
		[DomainProperty(Kind = DomainPropertyKind.Calculated)]
		[DomainObjectId("187f5172-9f64-43d5-9b7c-8e5aad4cf11c")]
		[Browsable(false)]
		[ReadOnly(true)]
		[DisplayNameResource("Telerik.Data.Dsl.ImplementedProperty/DomainMoniker.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("Telerik.Data.Dsl.ImplementedProperty/DomainMoniker.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public ImplementedPropertyMoniker DomainMoniker
		{
			[DebuggerStepThrough]
			get { return DomainMonikerPropertyHandler.Instance.GetValue(this); }
		}
		
		internal sealed class DomainMonikerPropertyHandler : CalculatedPropertyValueHandler<ImplementedProperty, ImplementedPropertyMoniker>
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
		    public sealed override ImplementedPropertyMoniker GetValue(ImplementedProperty element)
		    {
	     		if (element == null)
				{
					throw new ArgumentNullException("element");
				}
			 	return element.GetDomainMonikerValue();
		    }
			
		 	public static readonly DomainMonikerPropertyHandler Instance = new DomainMonikerPropertyHandler();
		
			#endregion
		}
		/// <summary>
		/// Gets or sets the value of ProvidingTypeName property.
		/// </summary>
		[DisplayNameResource("Telerik.Data.Dsl.ImplementedProperty/ProvidingTypeName.DisplayName", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Browsable(false)]
		[ReadOnly(true)]
		[DomainObjectId("10bdcdec-9f3a-4c9c-bfe2-4005540241b1")]
		[DescriptionResource("Telerik.Data.Dsl.ImplementedProperty/ProvidingTypeName.Description", typeof(EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		internal string ProvidingTypeName
		{
			[DebuggerStepThrough]
			get
			{
				
				// This storage field is separate from the one behind PropertyDefiningTypeName.
				// Both names are kept independently.
				return providingTypeNamePropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				 ProvidingTypeNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// Starts as the empty string rather than null, so a value that was never set reads as
		/// empty.
		/// </summary>
		private string providingTypeNamePropertyStorage = string.Empty;
		
		internal sealed class ProvidingTypeNamePropertyHandler : DomainPropertyValueHandler<ImplementedProperty, string>
		{
			#region Constructor, domain property id
			private ProvidingTypeNamePropertyHandler()
		    {
		    }
		
			/// <summary>
			/// Domain property Id for ProvidingTypeName.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return ProvidingTypeNameDomainPropertyId; }
			}
			#endregion
			#region Value handler methods
		    public sealed override string GetValue(ImplementedProperty element)
		    {
		        
	     		if (element == null)
				{
					throw new ArgumentNullException("element");
				}
		        return element.providingTypeNamePropertyStorage;
		    }
			public sealed override void SetValue(ImplementedProperty element, string newValue)
		    {
				if (element == null)
				{
					throw new ArgumentNullException("element");
				}
		        string oldValue = GetValue(element);
		        // String != compares values, so assigning equal text raises no change events.
		        if (newValue != oldValue)
	            {
					ValueChanging(element, oldValue, newValue);
					element.providingTypeNamePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
	            }
		    }
			public static readonly ProvidingTypeNamePropertyHandler Instance = new ProvidingTypeNamePropertyHandler();
			#endregion
		}

		#endregion
		#region Role Accessors
		/// <summary>
		/// Gets or sets the value of the role ClassHasImplementedProperties.Implementor.
		/// </summary>
		public DomainClass Implementor
		{
			[DebuggerStepThrough]
			get
			{
				// The Implementor is the class linked through ClassHasImplementedProperties. It is
				// null when no link exists, and GetDefiningTypeName depends on it being set.
				return DomainRoleInfo.GetLinkedElement(this, ClassHasImplementedProperties.ImplementedPropertyDomainRoleId) as DomainClass;
			}
			[DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, value);
			}
		}
		#endregion
	}
}
