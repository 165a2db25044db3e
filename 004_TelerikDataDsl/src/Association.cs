using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	#region Association domain class

	/// <summary>
	/// DomainClass Association.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ffde5b19-644c-4af4-b15b-da384ec10d57")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[global::System.ComponentModel.TypeDescriptionProvider(typeof(AssociationDescriptionProvider))]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(AllowsDuplicates = true)]
	public partial class Association : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain properties

		/// <summary>
		/// Association domain class identifier.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xffde5b19U, 0x644c, 0x4af4, 0xb1, 0x5b, 0xda, 0x38, 0x4e, 0xc1, 0x0d, 0x57);

		/// <summary>
		/// Construct a link of type Association between two elements.
		/// </summary>
		/// <param name="source"> The instance that will play the Source role.</param>
		/// <param name="target"> The instance that will play the Target role.</param>
		public Association(global::Telerik.Data.Dsl.DomainClass source, global::Telerik.Data.Dsl.DomainClass target)
			: base((source != null ? source.Partition : null),
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment(SourceDomainRoleId, (global::Microsoft.VisualStudio.Modeling.ModelElement)source),
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment(TargetDomainRoleId, (global::Microsoft.VisualStudio.Modeling.ModelElement)target) },
				null)
		{
		}

		/// <summary>
		/// Construct a link of type Association with the supplied role assignments.
		/// </summary>
		/// <param name="store">The Store where the new element is to be created. This must not be null.</param>
		/// <param name="roleAssignments">The role assignments.</param>
		public Association(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
		}

		/// <summary>
		/// Construct a link of type Association with the supplied role assignments and property assignments.
		/// </summary>
		/// <param name="store">The Store where the new element is to be created. This must not be null.</param>
		/// <param name="roleAssignments">The role assignments.</param>
		/// <param name="propertyAssignments">The property assignments.</param>
        public Association(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Construct a link of type Association with the supplied role assignments.
		/// </summary>
		/// <param name="partition">The Partition where the new element is to be created. This must not be null.</param>
		/// <param name="roleAssignments">The role assignments.</param>
		public Association(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Construct a link of type Association with the supplied role assignments and property assignments.
		/// </summary>
		/// <param name="partition">The Partition where the new element is to be created. This must not be null.</param>
		/// <param name="roleAssignments">The role assignments.</param>
		/// <param name="propertyAssignments">The property assignments.</param>
        public Association(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
            : base(partition, roleAssignments, propertyAssignments)
		{
		}

		#region Domain roles

		/// <summary>
		/// DomainRole Source, which will play the role of target for elements of type DomainClass.
		/// </summary>
		public static readonly global::System.Guid SourceDomainRoleId = new global::System.Guid(0x2972b7a8U, 0xa126, 0x440b, 0x8b, 0x94, 0x46, 0x51, 0x8e, 0x71, 0x9e, 0xfe);

		/// <summary>
		/// Gets or sets the value of the Source domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Targets", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("2972b7a8-a126-440b-8b94-46518e719efe")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/Source.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/Source.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainClass Source
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return (global::Telerik.Data.Dsl.DomainClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Association.SourceDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Association.SourceDomainRoleId, value);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1011", Justification = "Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass> GetSources(global::Telerik.Data.Dsl.DomainClass element)
		{
			// Reads the opposite role: the classes that are Sources for this element are found by
			// treating the element as the Target player. Swapping this id for SourceDomainRoleId
			// would return the element's targets instead.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass>, global::Telerik.Data.Dsl.DomainClass>(element, global::Telerik.Data.Dsl.Association.TargetDomainRoleId);
		}

		/// <summary>
		/// DomainRole Target, which will play the role of source for elements of type DomainClass.
		/// </summary>
		public static readonly global::System.Guid TargetDomainRoleId = new global::System.Guid(0xa69e4e66U, 0x7253, 0x4627, 0xa8, 0x09, 0xf7, 0xf7, 0xfe, 0xbd, 0x5f, 0x08);

		/// <summary>
		/// Gets or sets the value of the Target domain role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "Sources", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("a69e4e66-7253-4627-a809-f7f7febd5f08")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("Telerik.Data.Dsl.Association/Target.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("Telerik.Data.Dsl.Association/Target.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::Telerik.Data.Dsl.DomainClass Target
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return (global::Telerik.Data.Dsl.DomainClass)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Association.TargetDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Association.TargetDomainRoleId, value);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1011", Justification = "Generated code.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass> GetTargets(global::Telerik.Data.Dsl.DomainClass element)
		{
			// Reads the opposite role: the classes that are Targets for this element are found by
			// treating the element as the Source player.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Telerik.Data.Dsl.DomainClass>, global::Telerik.Data.Dsl.DomainClass>(element, global::Telerik.Data.Dsl.Association.SourceDomainRoleId);
		}

		#endregion

		#endregion

		#region Methods

		#region Property handlers

		#region SourceMultiplicityPropertyHandler

		internal sealed partial class SourceMultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, global::Telerik.Data.Dsl.Multiplicity>
		{
			private SourceMultiplicityPropertyHandler()
			{
			}

			/// <summary>
			/// A single shared instance, since the private constructor allows no other. The
			/// property setter routes every write through it.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.Association.SourceMultiplicityPropertyHandler Instance = new global::Telerik.Data.Dsl.Association.SourceMultiplicityPropertyHandler();

			/// <summary>
			/// Gets the Id of the property whose value this handler is handling.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::Telerik.Data.Dsl.Association.SourceMultiplicityDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the property represented by this domain property handler on the specified
			/// element.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>The value of the property.</returns>
			public sealed override global::Telerik.Data.Dsl.Multiplicity GetValue(global::Telerik.Data.Dsl.Association element)
			{
				// A null element is rejected here instead of failing later on a field access.
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.sourceMultiplicityPropertyStorage;
			}

			/// <summary>
			/// Sets the property represented by this domain property handler to a specified new value on the
			/// specified element, and raises the appropriate events.
			/// </summary>
			/// <param name="element">The element on which to set the value.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::Telerik.Data.Dsl.Association element, global::Telerik.Data.Dsl.Multiplicity newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Compares the new value with the stored one so that ValueChanging and
				// ValueChanged are raised only for a real change; assigning the same value fires
				// no events.
				global::Telerik.Data.Dsl.Multiplicity oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					// ValueChanging must run before the field is written and ValueChanged after
					// it, so that listeners see the old value first and then the new one.
					this.ValueChanging(element, oldValue, newValue);
					element.sourceMultiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region SourceRoleNamePropertyHandler

		internal sealed partial class SourceRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private SourceRoleNamePropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.SourceRoleNamePropertyHandler Instance = new global::Telerik.Data.Dsl.Association.SourceRoleNamePropertyHandler();

			/// <summary>
			/// Gets the Id of the property whose value this handler is handling.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::Telerik.Data.Dsl.Association.SourceRoleNameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the property represented by this domain property handler on the specified
			/// element.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>The value of the property.</returns>
			public sealed override string GetValue(global::Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.sourceRoleNamePropertyStorage;
			}

			/// <summary>
			/// Sets the property represented by this domain property handler to a specified new value on the
			/// specified element, and raises the appropriate events.
			/// </summary>
			/// <param name="element">The element on which to set the value.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::Telerik.Data.Dsl.Association element, string newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				// The != operator on strings compares contents, so assigning an equal string does
				// not raise change events. Null and the empty string count as different.
				string oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourceRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region TargetMultiplicityPropertyHandler

		internal sealed partial class TargetMultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, global::Telerik.Data.Dsl.Multiplicity>
		{
			private TargetMultiplicityPropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.TargetMultiplicityPropertyHandler Instance = new global::Telerik.Data.Dsl.Association.TargetMultiplicityPropertyHandler();

			/// <summary>
			/// Gets the Id of the property whose value this handler is handling.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::Telerik.Data.Dsl.Association.TargetMultiplicityDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the property represented by this domain property handler on the specified
			/// element.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>The value of the property.</returns>
			public sealed override global::Telerik.Data.Dsl.Multiplicity GetValue(global::Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.targetMultiplicityPropertyStorage;
			}

			/// <summary>
			/// Sets the property represented by this domain property handler to a specified new value on the
			/// specified element, and raises the appropriate events.
			/// </summary>
			/// <param name="element">The element on which to set the value.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::Telerik.Data.Dsl.Association element, global::Telerik.Data.Dsl.Multiplicity newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::Telerik.Data.Dsl.Multiplicity oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetMultiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region TargetRoleNamePropertyHandler

		internal sealed partial class TargetRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private TargetRoleNamePropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.TargetRoleNamePropertyHandler Instance = new global::Telerik.Data.Dsl.Association.TargetRoleNamePropertyHandler();

			/// <summary>
			/// Gets the Id of the property whose value this handler is handling.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::Telerik.Data.Dsl.Association.TargetRoleNameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the property represented by this domain property handler on the specified
			/// element.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>The value of the property.</returns>
			public sealed override string GetValue(global::Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.targetRoleNamePropertyStorage;
			}

			/// <summary>
			/// Sets the property represented by this domain property handler to a specified new value on the
			/// specified element, and raises the appropriate events.
			/// </summary>
			/// <param name="element">The element on which to set the value.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::Telerik.Data.Dsl.Association element, string newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region NamePropertyHandler
		
		internal sealed partial class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private NamePropertyHandler()
			{
			}

			public static readonly Telerik.Data.Dsl.Association.NamePropertyHandler Instance = new Telerik.Data.Dsl.Association.NamePropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return Telerik.Data.Dsl.Association.NameDomainPropertyId;
				}
			}

			public sealed override string GetValue(Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}
			
			public sealed override void SetValue(Telerik.Data.Dsl.Association element, string newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Assigning the same name again raises no events; only a differing value passes
				// through ValueChanging, the write and ValueChanged, in that order.
				string oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
	
		#region SourcePropertyNamePropertyHandler

		internal sealed partial class SourcePropertyNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private SourcePropertyNamePropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.SourcePropertyNamePropertyHandler Instance = new global::Telerik.Data.Dsl.Association.SourcePropertyNamePropertyHandler();

			/// <summary>
			/// Gets the Id of the property whose value this handler is handling.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::Telerik.Data.Dsl.Association.SourcePropertyNameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the property represented by this domain property handler on the specified
			/// element.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>The value of the property.</returns>
			public sealed override string GetValue(global::Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.sourcePropertyNamePropertyStorage;
			}

			/// <summary>
			/// Sets the property represented by this domain property handler to a specified new value on the
			/// specified element, and raises the appropriate events.
			/// </summary>
			/// <param name="element">The element on which to set the value.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::Telerik.Data.Dsl.Association element, string newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourcePropertyNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
	
		#region TargetPropertyNamePropertyHandler

		internal sealed partial class TargetPropertyNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private TargetPropertyNamePropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.TargetPropertyNamePropertyHandler Instance = new global::Telerik.Data.Dsl.Association.TargetPropertyNamePropertyHandler();

			/// <summary>
			/// Gets the Id of the property whose value this handler is handling.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return global::Telerik.Data.Dsl.Association.TargetPropertyNameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets the value of the property represented by this domain property handler on the specified
			/// element.
			/// </summary>
			/// <param name="element">The element on which to get the property value.</param>
			/// <returns>The value of the property.</returns>
			public sealed override string GetValue(global::Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.targetPropertyNamePropertyStorage;
			}

			/// <summary>
			/// Sets the property represented by this domain property handler to a specified new value on the
			/// specified element, and raises the appropriate events.
			/// </summary>
			/// <param name="element">The element on which to set the value.</param>
			/// <param name="newValue">The new value.</param>
			public sealed override void SetValue(global::Telerik.Data.Dsl.Association element, string newValue)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if ((newValue != oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetPropertyNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion

		#region TargetMultiplicityDecoratorValuePropertyHandler
		
		internal sealed partial class TargetMultiplicityDecoratorValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private TargetMultiplicityDecoratorValuePropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.TargetMultiplicityDecoratorValuePropertyHandler Instance = new global::Telerik.Data.Dsl.Association.TargetMultiplicityDecoratorValuePropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return Telerik.Data.Dsl.Association.TargetMultiplicityDecoratorValueDomainPropertyId;
				}
			}

			public sealed override string GetValue(Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Calculated property: this handler has only a getter, and its value is derived
				// from TargetMultiplicity rather than stored in a field.
				return element.GetTargetMultiplicityDecoratorValueValue();
			}
		}

		#endregion
	
		#region SourceMultiplicityDecoratorValuePropertyHandler
		
		internal sealed partial class SourceMultiplicityDecoratorValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.Association, string>
		{
			private SourceMultiplicityDecoratorValuePropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.SourceMultiplicityDecoratorValuePropertyHandler Instance = new global::Telerik.Data.Dsl.Association.SourceMultiplicityDecoratorValuePropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return Telerik.Data.Dsl.Association.SourceMultiplicityDecoratorValueDomainPropertyId;
				}
			}

			public sealed override string GetValue(Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Calculated from SourceMultiplicity on each read; no storage field exists for
				// this value.
				return element.GetSourceMultiplicityDecoratorValueValue();
			}
		}

		#endregion

		#region DomainMonikerPropertyHandler
		
		internal sealed partial class DomainMonikerPropertyHandler : global::Microsoft.VisualStudio.Modeling.CalculatedPropertyValueHandler<global::Telerik.Data.Dsl.Association, global::Telerik.Data.Dsl.AssociationMoniker>
		{
			private DomainMonikerPropertyHandler()
			{
			}

			public static readonly global::Telerik.Data.Dsl.Association.DomainMonikerPropertyHandler Instance = new global::Telerik.Data.Dsl.Association.DomainMonikerPropertyHandler();
			
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return Telerik.Data.Dsl.Association.DomainMonikerDomainPropertyId;
				}
			}

			public sealed override global::Telerik.Data.Dsl.AssociationMoniker GetValue(Telerik.Data.Dsl.Association element)
			{
				if ((element == null)) 
				{
					throw new global::System.ArgumentNullException("element");
				}
				// Returns the cached moniker and creates it on the first read.
				return element.GetDomainMonikerValue();
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Backs the calculated TargetMultiplicityDecoratorValue property. It is computed from
		/// TargetMultiplicity on each read and never stored, so it cannot fall out of step with
		/// that property.
		/// </summary>
		internal string GetTargetMultiplicityDecoratorValueValue()
		{
			return CalculateMultiplicityDecoratorValue(this.TargetMultiplicity);
		}

		/// <summary>
		/// Backs the calculated SourceMultiplicityDecoratorValue property. It is derived from
		/// SourceMultiplicity on every read, for example ZeroOne gives "0..1".
		/// </summary>
		internal string GetSourceMultiplicityDecoratorValueValue()
		{
			return CalculateMultiplicityDecoratorValue(this.SourceMultiplicity);
		}

		/// <summary>
		/// Maps a multiplicity to its diagram label: ZeroMany gives "*", ZeroOne gives "0..1",
		/// OneMany gives "1..*". Every other value, including any value added to the enum later,
		/// falls to the default and shows as "1", so a new multiplicity needs its own case here or
		/// it is labelled as exactly one.
		/// </summary>
		private string CalculateMultiplicityDecoratorValue(Multiplicity multiplicity)
		{
			var toConvert = multiplicity;

			// The order of the cases does not matter because each returns at once; only the
			// default branch decides what unmatched values show.
			switch (toConvert)
			{
				case Multiplicity.ZeroMany:
					return "*";
				case Multiplicity.ZeroOne:
					return "0..1";
				case Multiplicity.OneMany:
					return "1..*";
				// The default branch is what yields "1" for the exactly-one multiplicity; removing
				// it would leave the method without a return on some paths and it would not
				// compile.
				default:
					return "1";
			}
		}
		
		/// <summary>
		/// Cached moniker, built on the first request and reused afterwards so that every read of
		/// DomainMoniker on this link returns the same instance.
		/// </summary>
		private AssociationMoniker moniker;

		/// <summary>
		/// Backs the calculated DomainMoniker property. The moniker is created lazily and never
		/// rebuilt, so it keeps the reference to this link that it was constructed with.
		/// </summary>
		public AssociationMoniker GetDomainMonikerValue()
		{
			// Only the first call creates the moniker; later calls return the cached object even
			// if this link's properties have since changed.
			if (this.moniker == null)
			{
				this.moniker = new AssociationMoniker(this);
			}
			return this.moniker;
		}

		#endregion
	}

	#endregion
}
