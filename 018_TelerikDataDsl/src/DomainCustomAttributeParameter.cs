/*
 * Stores one parameter of a custom attribute as an element in a Visual Studio modeling store, with
 * two string properties (Name and Value) and a bool (IsConstructor). Each property keeps its value
 * in a private field and has a nested singleton handler identified by the matching property id.
 * Reads go straight to the field, but every public setter calls its handler's SetValue. SetValue
 * compares the old and new values and, only on a real change, runs ValueChanging, writes the
 * field, then runs ValueChanged. The DomainCustomAttribute property reaches the owning attribute
 * through the parameter's role in DomainCustomAttributeHasDomainCustomAttributeParameters rather
 * than through a stored field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System.Drawing.Design;
using Telerik.Data.Dsl;

#pragma warning disable 1591

namespace Telerik.Data.Dsl
{
	/// <summary>
	/// DomainClass DomainCustomAttributeParameter.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("9f0cb62d-5ca4-4c83-93e8-dc7c72e62e94")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeParameter.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeParameter.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public class DomainCustomAttributeParameter : ModelElement
	{
		#region Constructor, domain class Id
		/// <summary>
		/// DomainCustomAttributeParameter domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x9f0cb62d, 0x5ca4, 0x4c83, 0x93, 0xe8, 0xdc, 0x7c, 0x72, 0xe6, 0x2e, 0x94);
		#endregion
		#region Domain Properties
		/// <summary>
		/// DomainCustomAttributeParameter.Name domain property Id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xeaab3ad2, 0xa6c1, 0x48b5, 0x82, 0x42, 0xf9, 0xf6, 0xb7, 0xdc, 0x9e, 0x69);

		/// <summary>
		/// DomainCustomAttributeParameter.Name domain property handler.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttributeParameter, string>
		{
			/// <summary>
			/// Private, so the static Instance field is the only handler object, and every Name
			/// change made through the public property goes through it.
			/// </summary>
			private NamePropertyHandler()
			{
			}

			/// <summary>
			/// Handler instance.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttributeParameter.NamePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttributeParameter.NamePropertyHandler();

			/// <summary>
			/// DomainCustomAttributeParameter.Name domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Returns the class-level NameDomainPropertyId, which ties this handler to the
				// Name property carrying the same id in its DomainObjectId attribute.
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return NameDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value for DomainCustomAttributeParameter.Name domain property.
			/// </summary>
			public sealed override string GetValue(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element)
			{
				// Rejects a null element before its storage is touched, so the caller gets an
				// ArgumentNullException naming the parameter.
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Reads the private field directly, which works because the handler is nested
				// inside the element class.
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Sets the value for DomainCustomAttributeParameter.Name domain property.
			/// </summary>
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Reads the old value through GetValue, so the comparison sees exactly what a read
				// would return.
				string oldValue = GetValue(element);
				// String inequality compares contents. Assigning "id" over an existing "id" skips
				// both notifications and the write. Assigning null over the initial empty string
				// counts as a change.
				if (newValue != oldValue)
				{
					// ValueChanging runs while the field still holds oldValue, and ValueChanged
					// runs only after the new value is stored. Reordering these three steps would
					// let either notification observe the wrong stored value.
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#region Name domain property initialization
		/// <summary>
		/// Starts as the empty string, so a newly created parameter reports "" for Name until
		/// something assigns it.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		#endregion

		/// <summary>
		/// Gets or sets the value for DomainCustomAttributeParameter.Name domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeParameter/Name.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeParameter/Name.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("eaab3ad2-a6c1-48b5-8242-f9f6b7dc9e69")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returns the field without going through the handler, so reading Name raises no
				// change notifications.
				return this.namePropertyStorage;
			}

			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Sends direct assignment through the handler, so the compare-then-notify rules in
				// SetValue also apply to code that sets Name on the element.
				global::Telerik.Data.Dsl.DomainCustomAttributeParameter.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// DomainCustomAttributeParameter.Value domain property Id.
		/// </summary>
		public static readonly global::System.Guid ValueDomainPropertyId = new global::System.Guid(0xb489495a, 0x4b11, 0x435c, 0x80, 0xb7, 0x68, 0x4c, 0x35, 0x8a, 0xcc, 0x27);

		/// <summary>
		/// DomainCustomAttributeParameter.Value domain property handler.
		/// </summary>
		internal sealed class ValuePropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttributeParameter, string>
		{
			/// <summary>
			/// Private, for the same reason as the Name handler: the static Instance is the only
			/// object that handles Value changes.
			/// </summary>
			private ValuePropertyHandler()
			{
			}

			/// <summary>
			/// Handler instance.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttributeParameter.ValuePropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttributeParameter.ValuePropertyHandler();

			/// <summary>
			/// DomainCustomAttributeParameter.Value domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Identifies the Value property by ValueDomainPropertyId, the same id that appears
				// on the Value property's DomainObjectId attribute.
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return ValueDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value for DomainCustomAttributeParameter.Value domain property.
			/// </summary>
			public sealed override string GetValue(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element)
			{
				// Null check comes before the storage read, as in the Name handler.
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Direct field read, so this handler and the Value getter always agree.
				return element.valuePropertyStorage;
			}

			/// <summary>
			/// Sets the value for DomainCustomAttributeParameter.Value domain property.
			/// </summary>
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// Same content comparison as Name. Setting Value to "" on a new element changes
				// nothing, because the field already holds string.Empty.
				if (newValue != oldValue)
				{
					// Same order as Name: notify while the old value is stored, write the field,
					// then notify with the new value in place.
					this.ValueChanging(element, oldValue, newValue);
					element.valuePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#region Value domain property initialization
		/// <summary>
		/// Initial Value is the empty string, independent of Name.
		/// </summary>
		private string valuePropertyStorage = string.Empty;
		#endregion

		/// <summary>
		/// Gets or sets the value for DomainCustomAttributeParameter.Value domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeParameter/Value.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeParameter/Value.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b489495a-4b11-435c-80b7-684c358acc27")]
		public string Value
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Plain field read with no notification.
				return this.valuePropertyStorage;
			}

			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Delegates to the Value handler so that assignments through the property get
				// change detection and notifications.
				global::Telerik.Data.Dsl.DomainCustomAttributeParameter.ValuePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// DomainCustomAttributeParameter.IsConstructor domain property Id.
		/// </summary>
		public static readonly global::System.Guid IsConstructorDomainPropertyId = new global::System.Guid(0xa8813d7d, 0xdacc, 0x445f, 0x9e, 0xe9, 0xd8, 0x4f, 0x08, 0x3d, 0xf9, 0x27);

		/// <summary>
		/// DomainCustomAttributeParameter.IsConstructor domain property handler.
		/// </summary>
		internal sealed class IsConstructorPropertyHandler : DomainPropertyValueHandler<global::Telerik.Data.Dsl.DomainCustomAttributeParameter, bool>
		{
			/// <summary>
			/// Private constructor keeps the IsConstructor handler a singleton, reached through
			/// Instance.
			/// </summary>
			private IsConstructorPropertyHandler()
			{
			}

			/// <summary>
			/// Handler instance.
			/// </summary>
			public static readonly global::Telerik.Data.Dsl.DomainCustomAttributeParameter.IsConstructorPropertyHandler Instance = new global::Telerik.Data.Dsl.DomainCustomAttributeParameter.IsConstructorPropertyHandler();

			/// <summary>
			/// DomainCustomAttributeParameter.IsConstructor domain property Id.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				// Links this handler to IsConstructorDomainPropertyId.
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return IsConstructorDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value for DomainCustomAttributeParameter.IsConstructor domain property.
			/// </summary>
			public sealed override bool GetValue(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				#region IsConstructor get
				// Returns the bool field, which is false on a new element because it has no
				// initializer.
				return element.isConstructorPropertyStorage;
				#endregion
			}

			/// <summary>
			/// Sets the value for DomainCustomAttributeParameter.IsConstructor domain property.
			/// </summary>
			public sealed override void SetValue(global::Telerik.Data.Dsl.DomainCustomAttributeParameter element, bool newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The old value comes from GetValue, so the null check there also covers this
				// path.
				bool oldValue = GetValue(element);
				#region IsConstructor set
				// For a bool, only a flip counts as a change. Setting false on a new parameter, or
				// true twice in a row, leaves the field alone and raises no notifications.
				if (newValue != oldValue)
				{
					// Same three-step order as the string handlers, with bool old and new values
					// passed to the notifications.
					this.ValueChanging(element, oldValue, newValue);
					element.isConstructorPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
				#endregion
			}
		}

		/// <summary>
		/// DomainCustomAttributeParameter.IsConstructor domain property storage.
		/// </summary>
		private bool isConstructorPropertyStorage;

		/// <summary>
		/// Gets or sets the value for DomainCustomAttributeParameter.IsConstructor domain property.
		/// </summary>
		[DescriptionResource("Telerik.Data.Dsl.DomainCustomAttributeParameter/IsConstructor.Description", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("Telerik.Data.Dsl.DomainCustomAttributeParameter/IsConstructor.DisplayName", typeof(global::Telerik.Data.Dsl.EntityDiagramsDomainModel), "Telerik.Data.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("a8813d7d-dacc-445f-9ee9-d84f083df927")]
		public bool IsConstructor
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the field directly. Only writes go through the handler.
				return this.isConstructorPropertyStorage;
			}

			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Routes assignment through the IsConstructor handler so that an unchanged value
				// is ignored.
				global::Telerik.Data.Dsl.DomainCustomAttributeParameter.IsConstructorPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Domain Roles
		#region DomainCustomAttribute link relationship

		/// <summary>
		/// DomainCustomAttributeParameter.DomainCustomAttribute domain role.
		/// </summary>
		public virtual global::Telerik.Data.Dsl.DomainCustomAttribute DomainCustomAttribute
		{
			// Looks up the element on the far side of this parameter's role in the
			// attribute-to-parameters relationship. The as cast yields null whenever the linked
			// element is not a DomainCustomAttribute.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return DomainRoleInfo.GetLinkedElement(this, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId) as global::Telerik.Data.Dsl.DomainCustomAttribute; }
			// Sets the linked element through the parameter's own role id. The link is changed
			// through DomainRoleInfo, and this class keeps no field for the owner.
			[global::System.Diagnostics.DebuggerStepThrough]
			set { DomainRoleInfo.SetLinkedElement(this, global::Telerik.Data.Dsl.DomainCustomAttributeHasDomainCustomAttributeParameters.DomainCustomAttributeParameterDomainRoleId, value); }
		}
		#endregion
		#endregion
		#region Constructor
		/// <summary>
		/// DomainCustomAttributeParameter domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainCustomAttributeParameter(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(global::Telerik.Data.Dsl.DomainCustomAttributeParameter.DomainClassId)), propertyAssignments)
		{
		}

		/// <summary>
		/// DomainCustomAttributeParameter domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public DomainCustomAttributeParameter(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
}
#pragma warning restore 1591
