#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region PropertyBase domain base class

	[global::System.CLSCompliant(true)]
	public abstract class PropertyBase : global::Telerik.Data.Dsl.PropertyBaseBase
	{
		protected PropertyBase(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}
	#endregion

	#region NavigationalProperty domain class

	/// <summary>
	/// Metaclass for NavigationalProperty. 
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2987576c-d82b-46a0-8613-5d42a7c80ac7")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.NavigationalProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.NavigationalPropertyTypeDescriptionProvider))]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Generated code.")]
	public class NavigationalProperty : global::Telerik.Data.Dsl.PropertyBase
	{
		private global::Telerik.Data.Dsl.NavigationalPropertyMoniker moniker;
		private bool isDependentPropertyStorage;
		private bool isManagedPropertyStorage;

		#region Constructor, domain properties
		/// <summary>
		/// DomainClass NavigationalProperty.GetDomainMonikerValue()
		/// </summary>
		public global::Telerik.Data.Dsl.NavigationalPropertyMoniker GetDomainMonikerValue()
		{
			// Created on first request and then reused, so every caller gets the same moniker
			// instance for this element.
			if (this.moniker == null)
			{
				this.moniker = new NavigationalPropertyMoniker(this);
			}
			return this.moniker;
		}
		/// <summary>
		/// Returns the source association, or the target association when there is no source association.
		/// </summary>
		public global::Telerik.Data.Dsl.Association GetUnderlyingAssociation()
		{
			// Source wins when both links exist; null only when the property is linked to neither
			// end of an association.
			return this.SourceAssociation ?? this.TargetAssociation;
		}
		/// <summary>
		/// The Domain-Specific model analyzes that exactly one of the SourceAssociation and TargetAssociation will not be a null reference. Throws a NullReferenceException if both returned Associations are null.
		/// </summary>
		public global::Telerik.Data.Dsl.Multiplicity GetMultiplicity()
		{
			// Source end is checked first, so a property linked at both ends reports the source
			// multiplicity. When neither link exists, the dereference of TargetAssociation throws
			// NullReferenceException.
			if (this.SourceAssociation != null)
			{
				return this.SourceAssociation.SourceMultiplicity;
			}
			return this.TargetAssociation.TargetMultiplicity;
		}
		/// <summary>
		/// Returns the navigational property at the other end of the underlying association, or null if there is no association.
		/// </summary>
		public global::Telerik.Data.Dsl.NavigationalProperty GetOppositeNavigationalProperty()
		{
			global::Telerik.Data.Dsl.Association association = this.GetUnderlyingAssociation();
			if (association != null)
			{
				// Reference comparison picks the other end; if this property sits at both ends of
				// the same association, the source property is returned.
				return (association.SourceNavigationalProperty == this ? association.TargetNavigationalProperty : association.SourceNavigationalProperty);
			}

			return null;
		}
		/// <summary>
		/// This constructor exists to enforce allocation of elements through a DomainClassInfo.
		/// </summary>
		public NavigationalProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// This constructor exists to enforce allocation of elements through a DomainClassInfo.
		/// </summary>
		public NavigationalProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainMetaModel NavigationalProperty/DomainMoniker.DisplayName Value Handler.
		/// </summary>
		internal sealed class DomainMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.NavigationalProperty, global::Telerik.Data.Dsl.NavigationalPropertyMoniker>
		{
			private DomainMonikerPropertyHandler() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.NavigationalProperty.DomainMonikerDomainPropertyId; }
			}

			public sealed override global::Telerik.Data.Dsl.NavigationalPropertyMoniker GetValue(global::Telerik.Data.Dsl.NavigationalProperty element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.GetDomainMonikerValue();
			}

			/// <summary>
			/// One shared stateless instance; the private constructor prevents any others.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.NavigationalProperty.DomainMonikerPropertyHandler Instance = new global::Telerik.Data.Dsl.NavigationalProperty.DomainMonikerPropertyHandler();
		}


		/// <summary>
		/// DomainMetaModel NavigationalProperty/DomainMoniker.DisplayName.
		/// </summary>
		/// <summary>
		/// DomainMetaModel NavigationalProperty/DomainMoniker.DisplayName Accessor.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty/DomainMoniker.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.NavigationalProperty/DomainMoniker.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e551e4dd-23a5-4884-aeb2-c2293b4d8fde")]
		[global::Microsoft.VisualStudio.Modeling.DomainProperty(Kind = global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::Telerik.Data.Dsl.NavigationalPropertyMoniker DomainMoniker
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Telerik.Data.Dsl.NavigationalProperty.DomainMonikerPropertyHandler.Instance.GetValue(this);
			}
		}

		/// <summary>
		/// Must hold the same GUID as the DomainObjectId on DomainMoniker, because the handler
		/// looks the property up by this id.
		/// </summary>
		public static readonly global::System.Guid DomainMonikerDomainPropertyId = new global::System.Guid(0xe551e4dd, 0x23a5, 0x4884, 0xae, 0xb2, 0xc2, 0x29, 0x3b, 0x4d, 0x8f, 0xde);

		/// <summary>
		/// DomainMetaModel NavigationalProperty/IsDependent
		/// </summary>

		/// <summary>
		/// DomainMetaModel NavigationalProperty/IsDependent Value Handler.
		/// </summary>
		internal sealed class IsDependentPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.NavigationalProperty, bool>
		{
			private IsDependentPropertyHandler() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.NavigationalProperty.IsDependentDomainPropertyId; }
			}

		public sealed override bool GetValue(global::Telerik.Data.Dsl.NavigationalProperty element)
		{
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			return element.isDependentPropertyStorage;
		}

		/// <summary>
		/// Events fire only when the value actually changes. ValueChanging runs before the field is
		/// written and ValueChanged after, so listeners see the old value, then the new.
		/// </summary>
		public sealed override void SetValue(global::Telerik.Data.Dsl.NavigationalProperty element, bool newValue)
		{
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			bool oldValue = this.GetValue(element);
			if (newValue != oldValue)
			{
				this.ValueChanging(element, oldValue, newValue);
				element.isDependentPropertyStorage = newValue;
				this.ValueChanged(element, oldValue, newValue);
			}
		}

			/// <summary>
			/// One shared stateless instance; the private constructor prevents any others.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.NavigationalProperty.IsDependentPropertyHandler Instance = new global::Telerik.Data.Dsl.NavigationalProperty.IsDependentPropertyHandler();
		}


		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("421e5db6-cf89-4481-83ce-6a67925639c2")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.NavigationalProperty/IsDependent.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty/IsDependent.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.NavigationalProperty/IsDependent.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool IsDependent
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.isDependentPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler so the store is notified of the change; assigning the
				// field directly would skip the change events.
				global::Telerik.Data.Dsl.NavigationalProperty.IsDependentPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Must hold the same GUID as the DomainObjectId on IsDependent.
		/// </summary>
		public static readonly global::System.Guid IsDependentDomainPropertyId = new global::System.Guid(0x421e5db6, 0xcf89, 0x4481, 0x83, 0xce, 0x6a, 0x67, 0x92, 0x56, 0x39, 0xc2);

		/// <summary>
		/// DomainMetaModel NavigationalProperty/IsManaged
		/// </summary>

		/// <summary>
		/// DomainMetaModel NavigationalProperty/IsManaged Value Handler.
		/// </summary>
		internal sealed class IsManagedPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.NavigationalProperty, bool>
		{
			private IsManagedPropertyHandler() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.NavigationalProperty.IsManagedDomainPropertyId; }
			}

		public sealed override bool GetValue(global::Telerik.Data.Dsl.NavigationalProperty element)
		{
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			return element.isManagedPropertyStorage;
		}

		/// <summary>
		/// Events fire only when the value actually changes. ValueChanging runs before the field is
		/// written and ValueChanged after, so listeners see the old value, then the new.
		/// </summary>
		public sealed override void SetValue(global::Telerik.Data.Dsl.NavigationalProperty element, bool newValue)
		{
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			bool oldValue = this.GetValue(element);
			if (newValue != oldValue)
			{
				this.ValueChanging(element, oldValue, newValue);
				element.isManagedPropertyStorage = newValue;
				this.ValueChanged(element, oldValue, newValue);
			}
		}

			public static readonly global::Telerik.Data.Dsl.NavigationalProperty.IsManagedPropertyHandler Instance = new global::Telerik.Data.Dsl.NavigationalProperty.IsManagedPropertyHandler();
		}


		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8f0814be-5c58-45d0-b740-d46564530041")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResource("Telerik.Data.Dsl.NavigationalProperty/IsManaged.Category", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.NavigationalProperty/IsManaged.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.NavigationalProperty/IsManaged.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public bool IsManaged
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.isManagedPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler so the store is notified of the change; assigning the
				// field directly would skip the change events.
				global::Telerik.Data.Dsl.NavigationalProperty.IsManagedPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Must hold the same GUID as the DomainObjectId on IsManaged.
		/// </summary>
		public static readonly global::System.Guid IsManagedDomainPropertyId = new global::System.Guid(0x8f0814be, 0x5c58, 0x45d0, 0xb7, 0x40, 0xd4, 0x65, 0x64, 0x53, 0x00, 0x41);
		#endregion

		#region Constants
		/// <summary>
		/// DomainClass NavigationalProperty.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x2987576c, 0xd82b, 0x46a0, 0x86, 0x13, 0x5d, 0x42, 0xa7, 0xc8, 0x0a, 0xc7);
		#endregion

		#region Role links
		#region NavigationalPropertyHasDomainClass domain role link.
		/// <summary>
		/// Opposite Domain Role Property Telerik.Data.Dsl.ClassHasNavigationalProperties.Class 
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainClass DomainClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null when no class is linked, or when the linked element is not a DomainClass.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.ClassHasNavigationalProperties.NavigationalPropertyDomainRoleId, value);
			}
		}
		#endregion
		#region AssociationDefinesTargetProperty domain role link.
		/// <summary>
		/// Opposite Domain Role Property Telerik.Data.Dsl.AssociationDefinesTargetProperty.Association 
		/// </summary>
		internal virtual global::Telerik.Data.Dsl.Association TargetAssociation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null when this property is not the target end of an association.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesTargetProperty.NavigationalPropertyDomainRoleId, value);
			}
		}
		#endregion
		#region AssociationDefinesSourceProperty domain role link.
		/// <summary>
		/// Opposite Domain Role Property Telerik.Data.Dsl.AssociationDefinesSourceProperty.Association 
		/// </summary>
		internal virtual global::Telerik.Data.Dsl.Association SourceAssociation
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null when this property is not the source end of an association.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId) as global::Telerik.Data.Dsl.Association;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.AssociationDefinesSourceProperty.NavigationalPropertyDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}
	#endregion

	#region ImplementedProperty domain class

	/// <summary>
	/// Metaclass for ImplementedProperty. 
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("7ce98775-da34-4bd8-9f0a-2dd0ac792f42")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ImplementedProperty.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ImplementedProperty.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(global::Telerik.Data.Dsl.ImplementedPropertyTypeDescriptionProvider))]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Generated code.")]
	public sealed class ImplementedProperty : global::Telerik.Data.Dsl.PropertyBase
	{
		private global::Telerik.Data.Dsl.ImplementedPropertyMoniker moniker;
		private string propertyDefiningTypeName;
		/// <summary>
		/// Starts empty rather than null, so readers of ProvidingTypeName see an empty string until
		/// a value is assigned.
		/// </summary>
		private string providingTypeNamePropertyStorage = string.Empty;

		#region Constructor, domain properties
		/// <summary>
		/// DomainClass ImplementedProperty.GetLabelValue()
		/// <para>Overrides the GetLabelValue().</para>
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
		public override string GetLabelValue()
		{
			return base.GetLabelValue();
		}
		/// <summary>
		/// DomainClass ImplementedProperty.GetDomainMonikerValue()
		/// </summary>
		public global::Telerik.Data.Dsl.ImplementedPropertyMoniker GetDomainMonikerValue()
		{
			// Created on first request and then reused, so every caller gets the same moniker
			// instance for this element.
			if (this.moniker == null)
			{
				this.moniker = new ImplementedPropertyMoniker(this);
			}
			return this.moniker;
		}
		/// <summary>
		/// DomainClass ImplementedProperty.PropertyDefiningTypeName
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Domain property custom storage")]
		public string PropertyDefiningTypeName
		{
			get
			{
				// A null or empty cached value is recomputed on every read, so a lookup that finds
				// no defining type is retried each time instead of being cached. Assigning an
				// empty string through the setter therefore only forces a recompute on the next
				// read.
				if (string.IsNullOrEmpty(this.propertyDefiningTypeName))
				{
					this.propertyDefiningTypeName = GetDefiningTypeName();
				}
				return propertyDefiningTypeName;
			}
			set
			{
				// Writes the field directly, bypassing the store, so the value raises no change
				// events and is not part of the persisted model.
				propertyDefiningTypeName = value;
			}
		}

		/// <summary>
		/// Walks the base type chain from the nearest base outward, then the implemented interfaces
		/// in order, matching by exact, case-sensitive name. The first match wins, so a base class
		/// declaring the name hides any interface that also declares it. Returns null when nothing
		/// matches. Implementor must be set, or the first line throws NullReferenceException.
		/// </summary>
		private string GetDefiningTypeName()
		{
			global::Telerik.Data.Dsl.DomainType domainType = this.Implementor.BaseType;

			while (domainType != null)
			{
				foreach (Property p in domainType.Properties)
				{
					if (p.Name == this.Name)
					{
						return domainType.Name;
					}
				}
				domainType = domainType.BaseType;
			}

			foreach (Interface i in this.Implementor.Implements)
			{
				foreach (Property p in i.Properties)
				{
					if (p.Name == this.Name)
					{
						return i.Name;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// This constructor exists to enforce allocation of elements through a DomainClassInfo.
		/// </summary>
		public ImplementedProperty(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// This constructor exists to enforce allocation of elements through a DomainClassInfo.
		/// </summary>
		public ImplementedProperty(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		/// <summary>
		/// DomainMetaModel ImplementedProperty/DomainMoniker.DisplayName Value Handler.
		/// </summary>
		internal sealed class DomainMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.ImplementedProperty, global::Telerik.Data.Dsl.ImplementedPropertyMoniker>
		{
			private DomainMonikerPropertyHandler() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.ImplementedProperty.DomainMonikerDomainPropertyId; }
			}

			public sealed override global::Telerik.Data.Dsl.ImplementedPropertyMoniker GetValue(global::Telerik.Data.Dsl.ImplementedProperty element)
			{
				if (element == null)
					throw new global::System.ArgumentNullException("element");
				return element.GetDomainMonikerValue();
			}

			public static readonly global::Telerik.Data.Dsl.ImplementedProperty.DomainMonikerPropertyHandler Instance = new global::Telerik.Data.Dsl.ImplementedProperty.DomainMonikerPropertyHandler();
		}


		/// <summary>
		/// DomainMetaModel ImplementedProperty/DomainMoniker.DisplayName.
		/// </summary>
		/// <summary>
		/// DomainMetaModel ImplementedProperty/DomainMoniker.DisplayName Accessor.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ImplementedProperty/DomainMoniker.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ImplementedProperty/DomainMoniker.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("187f5172-9f64-43d5-9b7c-8e5aad4cf11c")]
		[global::Microsoft.VisualStudio.Modeling.DomainProperty(Kind = global::Microsoft.VisualStudio.Modeling.DomainPropertyKind.Calculated)]
		public global::Telerik.Data.Dsl.ImplementedPropertyMoniker DomainMoniker
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Telerik.Data.Dsl.ImplementedProperty.DomainMonikerPropertyHandler.Instance.GetValue(this);
			}
		}

		/// <summary>
		/// Must hold the same GUID as the DomainObjectId on DomainMoniker.
		/// </summary>
		public static readonly global::System.Guid DomainMonikerDomainPropertyId = new global::System.Guid(0x187f5172, 0x9f64, 0x43d5, 0x9b, 0x7c, 0x8e, 0x5a, 0xad, 0x4c, 0xf1, 0x1c);

		/// <summary>
		/// DomainMetaModel ImplementedProperty/ProvidingTypeName
		/// </summary>

		/// <summary>
		/// DomainMetaModel ImplementedProperty/ProvidingTypeName Value Handler.
		/// </summary>
		internal sealed class ProvidingTypeNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.ImplementedProperty, string>
		{
			private ProvidingTypeNamePropertyHandler() { }
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return global::Telerik.Data.Dsl.ImplementedProperty.ProvidingTypeNameDomainPropertyId; }
			}

		public sealed override string GetValue(global::Telerik.Data.Dsl.ImplementedProperty element)
		{
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			return element.providingTypeNamePropertyStorage;
		}

		/// <summary>
		/// Uses string value equality, so assigning an equal string raises no events. Null and
		/// empty count as different values.
		/// </summary>
		public sealed override void SetValue(global::Telerik.Data.Dsl.ImplementedProperty element, string newValue)
		{
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			string oldValue = this.GetValue(element);
			if (newValue != oldValue)
			{
				this.ValueChanging(element, oldValue, newValue);
				element.providingTypeNamePropertyStorage = newValue;
				this.ValueChanged(element, oldValue, newValue);
			}
		}

			public static readonly global::Telerik.Data.Dsl.ImplementedProperty.ProvidingTypeNamePropertyHandler Instance = new global::Telerik.Data.Dsl.ImplementedProperty.ProvidingTypeNamePropertyHandler();
		}


		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.ImplementedProperty/ProvidingTypeName.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.ImplementedProperty/ProvidingTypeName.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("10bdcdec-9f3a-4c9c-bfe2-4005540241b1")]
		[global::System.ComponentModel.Browsable(false)]
		internal string ProvidingTypeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.providingTypeNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Goes through the handler so the store is notified of the change; assigning the
				// field directly would skip the change events.
				global::Telerik.Data.Dsl.ImplementedProperty.ProvidingTypeNamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Must hold the same GUID as the DomainObjectId on ProvidingTypeName.
		/// </summary>
		public static readonly global::System.Guid ProvidingTypeNameDomainPropertyId = new global::System.Guid(0x10bdcdec, 0x9f3a, 0x4c9c, 0xbf, 0xe2, 0x40, 0x05, 0x54, 0x02, 0x41, 0xb1);
		#endregion

		#region Constants
		/// <summary>
		/// DomainClass ImplementedProperty.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x7ce98775, 0xda34, 0x4bd8, 0x9f, 0x0a, 0x2d, 0xd0, 0xac, 0x79, 0x2f, 0x42);
		#endregion

		#region Role links
		#region ClassHasImplementedProperties domain role link.
		/// <summary>
		/// Opposite Domain Role Property Telerik.Data.Dsl.ClassHasImplementedProperties.Class 
		/// </summary>
		public DomainClass Implementor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Null when no class is linked. PropertyDefiningTypeName depends on this link
				// being set.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId) as global::Telerik.Data.Dsl.DomainClass;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.ClassHasImplementedProperties.ImplementedPropertyDomainRoleId, value);
			}
		}
		#endregion
		#endregion
	}
	#endregion

	#region AssociationDescriptionProvider
	/// <summary>
	/// Localizable version of ElementTypeDescriptionProvider. 
	/// </summary>
	internal class AssociationDescriptionProvider : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptionProvider
	{
		#region Methods
		protected override Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor CreateTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// Property grid descriptions for an association come from AssociationTypeDescriptor.
			return new AssociationTypeDescriptor(parent, element);
		}
		#endregion
	}
	#endregion

	#region CommentTypeDescriptor

	/// <summary>
	/// This is the type descriptor for the Comment which is used for populating
	/// the PropertyGrid with the correct labels and descriptors.
	/// It is also responsible for defining which properties are visible/read-only.
	/// </summary>
	public class CommentTypeDescriptor : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor
	{
		#region Fields

		#endregion

		#region Methods
		/// <summary>
		/// Returns the filtered properties according to attributes
		/// </summary>
		/// <param name="attributes">attributes</param>
		/// <returns>The filtered properties based on the input attributes</returns>
		public global::System.ComponentModel.PropertyDescriptorCollection GetCustomProperties(global::System.Attribute[] attributes)
		{
			// The attribute filter is applied by the base first, and the name filter runs on that
			// result.
			global::System.ComponentModel.PropertyDescriptorCollection filteredProperties = this.FilterProperties(base.GetProperties(attributes));
			return filteredProperties;
		}

		private System.ComponentModel.PropertyDescriptorCollection FilterProperties(System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection)
		{
			global::System.Collections.Generic.List<global::System.ComponentModel.PropertyDescriptor> filteredDescriptors = new global::System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>();
			foreach (global::System.ComponentModel.PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				// Drops Type and Namespace from the comment's property grid; names are matched
				// exactly and case-sensitively.
				if (propertyDescriptor.Name.Equals("Type") || propertyDescriptor.Name.Equals("Namespace"))
				{
					continue;
				}
				filteredDescriptors.Add(propertyDescriptor);
			}
			return new System.ComponentModel.PropertyDescriptorCollection(filteredDescriptors.ToArray());
		}

		#endregion


		#region Constructors
		/// <summary>
		/// Constructor that uses the selected model element to obtain the type descriptor.
		/// </summary>
		/// <param name="parent">Parent type descriptor. It will be used to delegate all member methods implementation.</param>
		/// <param name="selectedElement">A ModelElement for the currently selected item.</param>
		public CommentTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}
		/// <summary>
		/// Constructor that uses the Model Element Type to obtain the type descriptor.
		/// </summary>
		/// <param name="parent">Parent type descriptor. It will be used to delegate all member methods implementation.</param>
		/// <param name="modelElementType">A ModelElement type.</param>
		public CommentTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::System.Type modelElementType)
			: base(parent, modelElementType)
		{
		}
		#endregion

		#region ICustomTypeDescriptor Overrides

		/// <summary>
		/// Returns the properties for this instance of a component.
		/// </summary>
		/// <param name="attributes">An attributes array used as a filter.</param>
		/// <returns>A System.ComponentModel.PropertyDescriptorCollection that represents the filtered properties for this component instance.</returns>
		public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.Attribute[] attributes)
		{
			// Routed through the name filter so the hidden properties never reach the grid.
			return this.GetCustomProperties(attributes);
		}
		#endregion
	}
	#endregion
	#region DomainClassTypeDescriptor

	/// <summary>
	/// This is the type descriptor for the DomainClass which is used for populating
	/// the PropertyGrid with the correct labels and descriptors.
	/// It is also responsible for defining which properties are visible/read-only.
	/// </summary>
	public class DomainClassTypeDescriptor : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor
	{
		#region Fields

		#endregion

		#region Methods
		/// <summary>
		/// Returns the filtered properties according to attributes
		/// </summary>
		/// <param name="attributes">attributes</param>
		/// <returns>The filtered properties based on the input attributes</returns>
		public global::System.ComponentModel.PropertyDescriptorCollection GetCustomProperties(global::System.Attribute[] attributes)
		{
			global::System.ComponentModel.PropertyDescriptorCollection filteredProperties = this.FilterProperties(base.GetProperties(attributes));
			return filteredProperties;
		}

		private System.ComponentModel.PropertyDescriptorCollection FilterProperties(System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection)
		{
			global::System.Collections.Generic.List<global::System.ComponentModel.PropertyDescriptor> filteredDescriptors = new global::System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>();
			foreach (global::System.ComponentModel.PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				// Drops BaseType and Type from the class's property grid.
				if (propertyDescriptor.Name.Equals("BaseType") || propertyDescriptor.Name.Equals("Type"))
				{
					continue;
				}
				filteredDescriptors.Add(propertyDescriptor);
			}
			return new System.ComponentModel.PropertyDescriptorCollection(filteredDescriptors.ToArray());
		}

		#endregion

		/// <summary>
		/// <para>Used to make changes to the read-only state of properties.</para>
		/// <para>Called from all the Microsoft.VisualStudio.Modeling.Design.PropertyDescriptor Change Attribute methods.</para>
        /// <para>The content is hooked up as part of the PropertyBagGenerationStrategy.</para>
		/// </summary>
		protected override bool IsPropertyDescriptorReadOnly(global::Microsoft.VisualStudio.Modeling.Design.ElementPropertyDescriptor propertyDescriptor)
		{
			// Only IdentityMechanismMember gets custom logic; every other property keeps the base
			// read-only rule.
			if (propertyDescriptor.Name == "IdentityMechanismMember")
				return this.IsIdentityMechanismMemberReadOnly(propertyDescriptor);
			else
				return base.IsPropertyDescriptorReadOnly(propertyDescriptor);
		}

		/// <summary>
		/// Editable only when the class has a persistent type with at least one identity member and
		/// a non-default identity mechanism. Every other case, including a non-DomainClass element
		/// or no persistent type, is read-only.
		/// </summary>
		private bool IsIdentityMechanismMemberReadOnly(global::Microsoft.VisualStudio.Modeling.Design.ElementPropertyDescriptor propertyDescriptor)
		{
			global::Telerik.Data.Dsl.DomainClass domainClass = propertyDescriptor.ModelElement as global::Telerik.Data.Dsl.DomainClass;

			if (domainClass != null)
			{
				Telerik.OpenAccess.Metadata.MetaPersistentType persistentType = domainClass.DomainModel.Bridge.GetPersistentTypeForClass(domainClass);

				if (persistentType != null)
				{
					System.Collections.Generic.List<Telerik.OpenAccess.Metadata.MetaPrimitiveMember> identityMembers = Telerik.OpenAccess.Metadata.MetadataWorker.GetIdentityMembers(persistentType);

					// Example: two identity members with the Default mechanism gives read-only;
					// the same members with any other mechanism gives editable.
					if (identityMembers.Count > 0 && domainClass.IdentityMechanism != IdentityMechanism.Default)
						return false;
				}
			}
			return true;
		}

		#region Constructors
		/// <summary>
		/// Constructor that uses the selected model element to obtain the type descriptor.
		/// </summary>
		/// <param name="parent">Parent type descriptor. It will be used to delegate all member methods implementation.</param>
		/// <param name="selectedElement">A ModelElement for the currently selected item.</param>
		public DomainClassTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}
		/// <summary>
		/// Constructor that uses the Model Element Type to obtain the type descriptor.
		/// </summary>
		/// <param name="parent">Parent type descriptor. It will be used to delegate all member methods implementation.</param>
		/// <param name="modelElementType">A ModelElement type.</param>
		public DomainClassTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::System.Type modelElementType)
			: base(parent, modelElementType)
		{
		}
		#endregion

		#region ICustomTypeDescriptor Overrides

		/// <summary>
		/// Returns the properties for this instance of a component.
		/// </summary>
		/// <param name="attributes">An attributes array used as a filter.</param>
		/// <returns>A System.ComponentModel.PropertyDescriptorCollection that represents the filtered properties for this component instance.</returns>
		public override global::System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.Attribute[] attributes)
		{
			// Routed through the name filter so the hidden properties never reach the grid.
			return this.GetCustomProperties(attributes);
		}
		#endregion
	}
	#endregion
	#region DomainContainerTypeDescriptor

	/// <summary>
	/// This is the type descriptor for the DomainContainer which is used for populating
	/// the PropertyGrid with the correct labels and descriptors.
	/// It is also responsible for defining which properties are visible/read-only.
	/// </summary>
	public class DomainContainerTypeDescriptor : global::Microsoft.VisualStudio.Modeling.Design.ElementTypeDescriptor
	{
		#region Fields

		#endregion

		#region Methods
		/// <summary>
		/// Returns the filtered properties according to attributes
		/// </summary>
		/// <param name="attributes">attributes</param>
		/// <returns>The filtered properties based on the input attributes</returns>
		public global::System.ComponentModel.PropertyDescriptorCollection GetCustomProperties(global::System.Attribute[] attributes)
		{
			global::System.ComponentModel.PropertyDescriptorCollection filteredProperties = this.FilterProperties(base.GetProperties(attributes));
			return filteredProperties;
		}

		private System.ComponentModel.PropertyDescriptorCollection FilterProperties(System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection)
		{
			global::System.Collections.Generic.List<global::System.ComponentModel.PropertyDescriptor> filteredDescriptors = new global::System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>();
			foreach (global::System.ComponentModel.PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
			{
				// Drops Type and BaseType from the container's property grid.
				if (propertyDescriptor.Name.Equals("Type") || propertyDescriptor.Name.Equals("BaseType"))
				{
					continue;
				}
				filteredDescriptors.Add(propertyDescriptor);
			}
			return new System.ComponentModel.PropertyDescriptorCollection(filteredDescriptors.ToArray());
		}

		#endregion


		#region Constructors
		/// <summary>
		/// Constructor that uses the selected model element to obtain the type descriptor.
		/// </summary>
		/// <param name="parent">Parent type descriptor. It will be used to delegate all member methods implementation.</param>
		/// <param name="selectedElement">A ModelElement for the currently selected item.</param>
		public DomainContainerTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::Microsoft.VisualStudio.Modeling.ModelElement selectedElement)
			: base(parent, selectedElement)
		{
		}
		/// <summary>
		/// Constructor that uses the Model Element Type to obtain the type descriptor.
		/// </summary>
		/// <param name="parent">Parent type descriptor. It will be used to delegate all member methods implementation.</param>
		/// <param name="modelElementType">A ModelElement type.</param>
		public DomainContainerTypeDescriptor(global::System.ComponentModel.ICustomTypeDescriptor parent, global::System.Type modelElementType)
			: base(parent, modelElementType)
		{
		}
		#endregion

		#region ICustomTypeDescriptor Overrides

		/// <summary>
		/// Returns the properties for this instance of a component.
		/// </summary>
		/// <param name="attributes">An attributes array used as a filter.</param>
		/// <returns>A System.ComponentModel.PropertyDescriptorCollection that represents the filtered properties for this component instance.</returns>
		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(global::System.Attribute[] attributes)
		{
			// Routed through the name filter so the hidden properties never reach the grid.
			return this.GetCustomProperties(attributes);
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
